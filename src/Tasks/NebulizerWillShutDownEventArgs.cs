namespace MaskFit.Tasks
{
    /// <summary>
    /// The argument type is NebulizerWillShudDownEventArgs, spelled differently from this delegate.
    /// </summary>
    public delegate void NebulizerWillShutDownEventHandler(object sender, NebulizerWillShudDownEventArgs e);
}
