namespace MaskFit.Tasks
{
    public delegate void DailyCheckWillStartEventHandler(object sender, DailyCheckWillStartEventArgs e);
}
