namespace MaskFit.Tasks
{
    public delegate void DailyCheckTestWillStartEventHandler(object sender, DailyCheckTestWillStartEventArgs e);

    public class DailyCheckTestWillStartEventArgs : System.EventArgs
    {
        /// <summary>
        /// 0 minimum particle check, 1 zero check, 2 maximum fit factor check.
        /// </summary>
        public int TestIndex { get; set; }
    }
}
