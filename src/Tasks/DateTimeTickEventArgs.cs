namespace MaskFit.Tasks
{
    /// <summary>
    /// Handlers run on the thread that constructed the DateTimeTask.
    /// </summary>
    public delegate void DateTimeTickEventHandler(object sender, DateTimeTickEventArgs e);

    public class DateTimeTickEventArgs : System.EventArgs
    {
        /// <summary>
        /// The date in the DateAndTime setting's format, a space, then HH:mm.
        /// </summary>
        public string DateTime { get; set; }
    }
}
