namespace MaskFit.Models.Device
{
    /// <summary>
    /// GPIO port numbers read through Common.Gpio; each value is the matching Gpio constant.
    /// </summary>
    public enum GpioPort
    {
        PowSW = MaskFit.Common.Gpio.PowSW
    }
}
