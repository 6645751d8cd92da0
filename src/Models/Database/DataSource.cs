/*
 * Names three data sources: a demo database, an internal SD card and USB storage.
 */
namespace MaskFit.Models.Database
{
    public enum DataSource
    {
        DemoDatabase,
        InternalSdCard,
        UsbStorage
    }
}
