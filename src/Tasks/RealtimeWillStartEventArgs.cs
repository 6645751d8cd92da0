/*
 * Declares the handler signature for RealtimeWillStart events, taking a sender and
 * RealtimeWillStartEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void RealtimeWillStartEventHandler(object sender, RealtimeWillStartEventArgs e);
}
