/*
 * Declares the handler signature for DidTerminate events, whose args type is
 * TaskDidTerminateEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void DidTerminateEventHandler(object sender, TaskDidTerminateEventArgs e);
}
