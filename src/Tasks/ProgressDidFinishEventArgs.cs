/*
 * Declares the handler signature for ProgressDidFinish events, taking a sender and
 * ProgressDidFinishEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void ProgressDidFinishEventHandler(object sender, ProgressDidFinishEventArgs e);
}
