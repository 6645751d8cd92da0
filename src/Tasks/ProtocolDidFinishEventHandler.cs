/*
 * Declares the handler signature for ProtocolDidFinish events, taking a sender and
 * ProtocolDidFinishEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void ProtocolDidFinishEventHandler(object sender, ProtocolDidFinishEventArgs e);
}
