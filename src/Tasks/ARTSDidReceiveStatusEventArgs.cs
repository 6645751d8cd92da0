/*
 * Declares the handler signature for ARTSDidReceiveStatus events, taking a sender and their args.
 */
namespace MaskFit.Tasks
{
    public delegate void ARTSDidReceiveStatusEventHandler(object sender, ARTSDidReceiveStatusEventArgs e);
}
