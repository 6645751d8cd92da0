/*
 * Declares the handler signature for DidFinishRemote events, taking a sender and
 * DidFinishRemoteEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void DidFinishRemoteEventHandler(object sender, DidFinishRemoteEventArgs e);
}
