namespace MaskFit.Tasks
{
    /// <summary>
    /// The whole daily check uses a different argument type than each individual test.
    /// </summary>
    public delegate void DailyCheckDidFinishEventHandler(object sender, DailyCheckDidFinishEventArgs e);
}
