namespace MaskFit.Tasks
{
    /// <summary>
    /// The argument type is NebulizerWillShudDownEventArgs, spelled differently from this delegate.
    /// </summary>
    public delegate void NebulizerWillShutDownEventHandler(object sender, NebulizerWillShudDownEventArgs e);

    /// <summary>
    /// Carries no data. Raised before the idle timer switches the generator off.
    /// </summary>
    public class NebulizerWillShudDownEventArgs : System.EventArgs
    {
    }
}
