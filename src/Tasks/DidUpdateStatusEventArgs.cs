/*
 * Declares the handler signature for DidUpdateStatus events, taking a sender and
 * DidUpdateStatusEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void DidUpdateStatusEventHandler(object sender, DidUpdateStatusEventArgs e);
}
