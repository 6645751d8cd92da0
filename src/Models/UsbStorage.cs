using System;
using System.Collections.Generic;
using System.IO;

namespace MaskFit.Models
{
    /// <summary>
    /// A USB mass-storage volume, the removable counterpart of StorageCard. Path is the volume's
    /// root folder, e.g. "\Hard Disk"; Databases rebuilds file names from that first segment.
    /// </summary>
    public class UsbStorage : StorageInfo
    {
        private const string StorageCard1 = "Storage_Card";
        private const string UsbStorage1 = "Hard Disk";

        /// <summary>
        /// The root folders that are mounted volumes (flagged Temporary) other than the SD card,
        /// plus the fixed "\Hard Disk" folder, which is where a USB stick appears first. Hosts
        /// whose file system has no Temporary flag (Mono maps "\Hard Disk" to "/Hard Disk") find
        /// only that one. Never null; an empty array when nothing is connected.
        /// </summary>
        public static UsbStorage[] AllUsbStorages()
        {
            List<UsbStorage> storages = new List<UsbStorage>();
            try
            {
                DirectoryInfo root = new DirectoryInfo("\\");
                foreach (DirectoryInfo dir in root.GetDirectories())
                {
                    if (dir.Name == StorageCard1)
                    {
                        continue;
                    }
                    if (((dir.Attributes & FileAttributes.Temporary) != 0) || (dir.Name == UsbStorage1))
                    {
                        storages.Add(new UsbStorage("\\" + dir.Name));
                    }
                }
            }
            catch (Exception)
            {
            }
            return storages.ToArray();
        }

        /// <summary>
        /// The first connected storage whose MaskFit folder can be written, or null. Probing it
        /// creates the MaskFit folder if it is missing.
        /// </summary>
        public static UsbStorage GetWritableDatabase()
        {
            foreach (UsbStorage storage in AllUsbStorages())
            {
                if (storage.IsDatabaseWritable)
                {
                    return storage;
                }
            }
            return null;
        }

        public static bool IsConnectUsbStorages()
        {
            return AllUsbStorages().Length > 0;
        }

        /// <summary>
        /// Private, so instances come only from AllUsbStorages.
        /// </summary>
        private UsbStorage(string path)
        {
            this.Path = path;
        }

        public override string ToString()
        {
            return this.Path;
        }
    }
}
