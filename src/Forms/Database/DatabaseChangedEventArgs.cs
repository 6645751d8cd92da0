using MaskFit.Models.Database;

namespace MaskFit.Forms.Database
{
    /// <summary>
    /// Delegate types are distinct, so a plain EventHandler cannot be assigned here.
    /// </summary>
    public delegate void DatabaseChangedEventHandler(object sender, DatabaseChangedEventArgs e);
}
