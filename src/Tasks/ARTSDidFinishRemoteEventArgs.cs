/*
 * Declares the handler signature for ARTSDidFinishRemote events, taking a sender and their args.
 */
namespace MaskFit.Tasks
{
    public delegate void ARTSDidFinishRemoteEventHandler(object sender, ARTSDidFinishRemoteEventArgs e);
}
