/*
 * Declares the handler signature for ProgressWillStart events, taking a sender and
 * ProgressWillStartEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void ProgressWillStartEventHandler(object sender, ProgressWillStartEventArgs e);
}
