/*
 * Declares the handler signature for SendFCommand events, which reuse SendUDPReportEventArgs as
 * their args.
 */
namespace MaskFit.Tasks
{
    public delegate void SendFCommandEventHandler(object sender, SendUDPReportEventArgs e);
}
