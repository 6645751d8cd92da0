namespace MaskFit.Tasks
{
    /// <summary>
    /// The whole daily check uses a different argument type than each individual test.
    /// </summary>
    public delegate void DailyCheckDidFinishEventHandler(object sender, DailyCheckDidFinishEventArgs e);

    /// <summary>
    /// Carries no data. Raised after test 2 has finished without a stop.
    /// </summary>
    public class DailyCheckDidFinishEventArgs : System.EventArgs
    {
    }
}
