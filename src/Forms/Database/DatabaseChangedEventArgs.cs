using MaskFit.Models.Database;

namespace MaskFit.Forms.Database
{
    /// <summary>
    /// Delegate types are distinct, so a plain EventHandler cannot be assigned here.
    /// </summary>
    public delegate void DatabaseChangedEventHandler(object sender, DatabaseChangedEventArgs e);

    /// <summary>
    /// Carries the database that has just been loaded and selected.
    /// </summary>
    public class DatabaseChangedEventArgs : System.EventArgs
    {
        public Models.Database.Database Database { get; set; }
    }
}
