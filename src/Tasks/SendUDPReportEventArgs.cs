/*
 * Declares the handler signature for SendUDPReport events, taking a sender and
 * SendUDPReportEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void SendUDPReportEventHandler(object sender, SendUDPReportEventArgs e);
}
