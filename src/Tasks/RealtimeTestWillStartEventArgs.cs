/*
 * Declares the handler signature for RealtimeTestWillStart events, taking a sender and
 * RealtimeTestWillStartEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void RealtimeTestWillStartEventHandler(object sender, RealtimeTestWillStartEventArgs e);
}
