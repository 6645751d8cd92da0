/*
 * Lists button sets for a message panel; OK through RetryCancel take values 0 to 5, and YesCancel
 * is set to 16.
 */
namespace MaskFit.Forms.Common
{
    public enum MessagePanelButtons
    { 
        OK,
        OKCancel,
        AbortRetryIgnore,
        YesNoCancel,
        YesNo,
        RetryCancel,
        YesCancel = 16
    }
}
