namespace MaskFit.Tasks
{
    /// <summary>
    /// Handlers run on whichever thread raises the tick.
    /// </summary>
    public delegate void DateTimeTickEventHandler(object sender, DateTimeTickEventArgs e);
}
