/*
 * Declares the handler signature for HiddenPageReport events, taking a sender and
 * HiddenPageReportEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void HiddenPageReportEventHandler(object sender, HiddenPageReportEventArgs e);
}
