namespace MaskFit.Tasks
{
    /// <summary>
    /// This fires per test and is paired with DailyCheckTestWillStartEventHandler below.
    /// </summary>
    public delegate void DailyCheckTestDidFinishEventHandler(object sender, DailyCheckTestDidFinishEventArgs e);
}
