/*
 * Declares the handler signature for PowerWillShutDown events, whose args type is
 * PowerWillShudDownEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void PowerWillShutDownEventHandler(object sender, PowerWillShudDownEventArgs e);
}
