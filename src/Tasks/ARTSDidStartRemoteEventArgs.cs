/*
 * Declares the handler signature for ARTSDidStartRemote events, taking a sender and their args.
 */
namespace MaskFit.Tasks
{
    public delegate void ARTSDidStartRemoteEventHandler(object sender, ARTSDidStartRemoteEventArgs e);
}
