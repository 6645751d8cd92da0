namespace MaskFit.Tasks
{
    /// <summary>
    /// The argument type name is NebulizerDidStopEventHandlerEventArgs, exactly as written.
    /// </summary>
    public delegate void NebulizerDidStopEventHandler(object sender, NebulizerDidStopEventHandlerEventArgs e);

    /// <summary>
    /// Carries no data. Raised after the off command has gone to the generator.
    /// </summary>
    public class NebulizerDidStopEventHandlerEventArgs : System.EventArgs
    {
    }
}
