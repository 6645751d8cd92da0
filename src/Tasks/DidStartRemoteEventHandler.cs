/*
 * Declares the handler signature for DidStartRemote events, taking a sender and
 * DidStartRemoteEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void DidStartRemoteEventHandler(object sender, DidStartRemoteEventArgs e);
}
