/*
 * Declares the handler signature for ProgressTick events, taking a sender and
 * ProgressTickEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void ProgressTickEventHandler(object sender, ProgressTickEventArgs e);
}
