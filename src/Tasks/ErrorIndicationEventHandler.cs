/*
 * Declares the handler signature for error indication events, taking a sender and
 * ErrorIndicationEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void ErrorIndicationEventHandler(object sender, ErrorIndicationEventArgs e);
}
