/*
 * Declares the handler signature for ProtocolWillStart events, taking a sender and
 * ProtocolWillStartEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void ProtocolWillStartEventHandler(object sender, ProtocolWillStartEventArgs e);
}
