/*
 * Declares the handler signature for PowerSwitchDidPress events, taking a sender and
 * PowerSwitchDidPressEventArgs.
 */
namespace MaskFit.Tasks
{
    public delegate void PowerSwitchDidPressEventHandler(object sender, PowerSwitchDidPressEventArgs e);
}
