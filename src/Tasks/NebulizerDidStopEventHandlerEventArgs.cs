namespace MaskFit.Tasks
{
    /// <summary>
    /// The argument type name is NebulizerDidStopEventHandlerEventArgs, exactly as written.
    /// </summary>
    public delegate void NebulizerDidStopEventHandler(object sender, NebulizerDidStopEventHandlerEventArgs e);
}
