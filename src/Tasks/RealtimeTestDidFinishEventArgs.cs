/*
 * Declares the handler signature for RealtimeTestDidFinish events, taking a sender and
 * RealtimeTestDidFinishEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void RealtimeTestDidFinishEventHandler(object sender, RealtimeTestDidFinishEventArgs e);
}
