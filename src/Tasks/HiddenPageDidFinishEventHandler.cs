/*
 * Declares the handler signature for HiddenPageDidFinish events, taking a sender and
 * HiddenPageDidFinishEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void HiddenPageDidFinishEventHandler(object sender, HiddenPageDidFinishEventArgs e);
}
