/*
 * Declares the handler signature for ARTSDidDisconnect events, taking a sender and their args.
 */
namespace MaskFit.Tasks
{
    public delegate void ARTSDidDisconnectEventHandler(object sender, ARTSDidDisconnectEventArgs e);
}
