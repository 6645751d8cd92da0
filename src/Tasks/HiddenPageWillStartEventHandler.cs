/*
 * Declares the handler signature for HiddenPageWillStart events, taking a sender and
 * HiddenPageWillStartEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void HiddenPageWillStartEventHandler(object sender, HiddenPageWillStartEventArgs e);
}
