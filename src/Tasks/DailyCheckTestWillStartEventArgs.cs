namespace MaskFit.Tasks
{
    public delegate void DailyCheckTestWillStartEventHandler(object sender, DailyCheckTestWillStartEventArgs e);
}
