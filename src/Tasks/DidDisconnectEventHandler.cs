/*
 * Declares the handler signature for DidDisconnect events, taking a sender and
 * DidDisconnectEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void DidDisconnectEventHandler(object sender, DidDisconnectEventArgs e);
}
