/*
 * Declares the handler signature for DidReceiveStatus events, taking a sender and
 * DidReceiveStatusEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void DidReceiveStatusEventHandler(object sender, DidReceiveStatusEventArgs e);
}
