namespace MaskFit.Tasks
{
    /// <summary>
    /// This fires per test and is paired with DailyCheckTestWillStartEventHandler below.
    /// </summary>
    public delegate void DailyCheckTestDidFinishEventHandler(object sender, DailyCheckTestDidFinishEventArgs e);

    public class DailyCheckTestDidFinishEventArgs : System.EventArgs
    {
        public int TestIndex { get; set; }
        /// <summary>
        /// True when Stop ended the test early; its readings are then incomplete.
        /// </summary>
        public bool TestAborted { get; set; }
    }
}
