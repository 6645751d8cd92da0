namespace MaskFit.Tasks
{
    public delegate void DailyCheckWillStartEventHandler(object sender, DailyCheckWillStartEventArgs e);

    /// <summary>
    /// Carries no data. Raised once, before test 0.
    /// </summary>
    public class DailyCheckWillStartEventArgs : System.EventArgs
    {
    }
}
