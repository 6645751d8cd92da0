/*
 * Lazily created singleton that finds and loads databases from three sources: a demo database
 * embedded as a JSON resource, .mfdb files on USB storage, and .mfdb files on storage cards.
 * Listing reads the default demo resource for its name, then adds file names from the first USB
 * device and the first storage card that hold any .mfdb files. Get returns the demo database when
 * the name matches; otherwise LoadDatabase looks on USB first, then SD, parses the file through
 * GetRawDatabse, copies USB files into a Restore folder and records source, sizes and write date.
 * _demoDatabaseName is rewritten by both listing and GetDemoDatabase, so whichever ran last
 * decides its value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MaskFit.Common;
using MaskFit.Models.Json;
using MaskFit.Properties;
using MaskFit.Models.Settings;
using String = System.String;

namespace MaskFit.Models.Database
{
    public class Databases
    {
        public const string DatabaseFileExtension = "mfdb";
        /// <summary>
        /// Read once when the singleton is built, so this keeps pointing at the settings object
        /// current at that moment; GetDemoDatabase uses its ModelSel to pick the demo resource.
        /// </summary>
        private MaskFit.Models.Settings.ValidationCheckSettings AF9Model =
                MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings;

        private static Databases _instance;
        private string _demoDatabaseName;

        public static Databases Instance
        {
            get
            {
                // Created on first access; the private constructor means this is the only way to
                // get an instance.
                if (_instance == null)
                {
                    _instance = new Databases();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Null until GetListOfDatabaseNames or GetDemoDatabase has run.
        /// </summary>
        public string DemoDatabaseName
        {
            get
            {
                return _demoDatabaseName;
            }
        }

        private Databases()
        {

        }

        public List<string> AllDatabaseNames()
        {
            return GetListOfDatabaseNames(false);
        }

        public List<string> AllDatabaseNamesWithStorage()
        {
            return GetListOfDatabaseNames(true);
        }

        /// <summary>
        /// Order is demo first, then USB names, then SD names, with duplicates kept. Names lose
        /// their extension, so "Fit1.mfdb" becomes "Fit1". With withStorage true, each name is
        /// passed with its source to Database.GetDatabaseNameWithStorage.
        /// </summary>
        private List<string> GetListOfDatabaseNames(bool withStorage)
        {
            List<string> databaseNames = new List<string>();

            byte[] bytes = Resources.DemoDatabase;
            string jsonStr = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);

            Models.Json.Value jsonValue = Models.Json.Value.Parse(jsonStr);
            string databaseName;

            // If the default demo resource has no DatabaseName string, the demo entry is left out
            // and _demoDatabaseName is not updated.
            if (jsonValue["DatabaseName"].AsString != null)
            {
                _demoDatabaseName = jsonValue["DatabaseName"].AsString;

                if (withStorage == true)
                {
                    databaseName = Database.GetDatabaseNameWithStorage(_demoDatabaseName, DataSource.DemoDatabase);
                    databaseNames.Add(databaseName);
                }
                else
                {
                    databaseNames.Add(_demoDatabaseName);
                }
            }

            // Only the first USB device with at least one .mfdb file contributes; null means none
            // were found.
            FileInfo[] files = GetUsbStorageDatabaseFiles();

            if (files != null)
            {
                string fileNameWithoutExtension;

                foreach (FileInfo file in files)
                {
                    fileNameWithoutExtension = Path.GetFileNameWithoutExtension(file.Name);

                    if (withStorage == true)
                    {
                        databaseName = Database.GetDatabaseNameWithStorage(fileNameWithoutExtension, DataSource.UsbStorage);
                        databaseNames.Add(databaseName);
                    }
                    else
                    {
                        databaseNames.Add(fileNameWithoutExtension);
                    }
                }
            }

            // Same rule for storage cards: only the first card that holds .mfdb files is listed.
            FileInfo[] files2 = GetSdStorageDatabaseFiles();

            if (files2 != null)
            {
                string fileNameWithoutExtension;

                foreach (FileInfo file in files2)
                {
                    fileNameWithoutExtension = Path.GetFileNameWithoutExtension(file.Name);

                    if (withStorage == true)
                    {
                        databaseName = Database.GetDatabaseNameWithStorage(fileNameWithoutExtension, DataSource.InternalSdCard);
                        databaseNames.Add(databaseName);
                    }
                    else
                    {
                        databaseNames.Add(fileNameWithoutExtension);
                    }
                }
            }

            return databaseNames;
        }

        /// <summary>
        /// ModelSel true selects the N95 variants. LocalId "1041" selects the Jpn resource and
        /// "2052" the Cn one; any other id keeps the default resource for that model.
        /// </summary>
        public Database GetDemoDatabase()
        {
            byte[] bytes = Resources.DemoDatabase;
	      

            if (AF9Model.ModelSel)
            {
                bytes = Resources.DemoDatabase_N95;
                if (AppStatus.Current.LocalId == "1041")
                {
                    bytes = Resources.DemoDatabaseJpn_N95;
                }
                else if (AppStatus.Current.LocalId == "2052")
                {
                    bytes = Resources.DemoDatabaseCn_N95;
                }
            }
            else
            {
                bytes = Resources.DemoDatabase;

                if (AppStatus.Current.LocalId == "1041")
                {
                    bytes = Resources.DemoDatabaseJpn;
                }
                else if (AppStatus.Current.LocalId == "2052")
                {
                    bytes = Resources.DemoDatabaseCn;
                }
            }
	      
            string jsonStr = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            
            // A parse result that is not a JSON object, or any exception from the Database
            // constructor, makes this method return null.
            Models.Json.Object jsonObj = Models.Json.Value.Parse(jsonStr).ObjectValue;
            if (jsonObj == null)
            {
                return null;
            }

            try
            {
                Database database = new Database(jsonObj, true);
                database.DataSource = DataSource.DemoDatabase;
                // The demo size is the byte count of the chosen resource and is recorded as
                // internal size.
                database.InternalFileSize = bytes.Length;
                _demoDatabaseName = database.DatabaseName;

                return database;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Looks only at the first storage card and returns null when there is none.
        /// </summary>
        public FileInfo[] GetSDCardDatabaseFiles()
        {
            StorageCard[] cards = StorageCard.AllStorageCards();

            if (cards.Length == 0)
            {
                return null;
            }

            return cards[0].GetMaskFitFiles("*." + DatabaseFileExtension);
        }

        /// <summary>
        /// Matches the exact file name databaseName plus ".mfdb" on StorageCard.First; returns the
        /// first match, or null if there is no card or no match.
        /// </summary>
        public FileInfo GetSdCardDatabaseFile(string databaseName)
        {
            StorageCard card = StorageCard.First;
            if (card == null) {
                return null;
            }

            FileInfo[] files = card.GetMaskFitFiles(databaseName + "." + DatabaseFileExtension);
            if (files.Length == 0) {
                return null;
            }

            return files[0];
        }

        /// <summary>
        /// Devices are searched in order and the search stops at the first one with any .mfdb
        /// files, so files on later devices are not returned.
        /// </summary>
        public FileInfo[] GetUsbStorageDatabaseFiles()
        {
            UsbStorage[] usbStorages = UsbStorage.AllUsbStorages();

            if (usbStorages == null || usbStorages.Length == 0)
            {
                return null;
            }

            FileInfo[] files;

            foreach (UsbStorage usb in usbStorages)
            {
                files = usb.GetMaskFitFiles("*." + DatabaseFileExtension);

                if (files != null && files.Length > 0)
                {
                    return files;
                }
            }

            return null;
        }

        public FileInfo[] GetSdStorageDatabaseFiles()
        {
            StorageCard[] sdstorages = StorageCard.AllStorageCards();

            if (sdstorages == null || sdstorages.Length == 0)
            {
                return null;
            }

            FileInfo[] files;

            foreach (StorageCard usb in sdstorages)
            {
                files = usb.GetMaskFitFiles("*." + DatabaseFileExtension);

                if (files != null && files.Length > 0)
                {
                    return files;
                }
            }

            return null;
        }

        /// <summary>
        /// Tries each USB device in turn for the exact file name and returns the first hit, or
        /// null.
        /// </summary>
        public FileInfo GetUsbStorageDatabaseFile(string databaseName)
        {
            UsbStorage[] usbStorages = UsbStorage.AllUsbStorages();

            if (usbStorages == null || usbStorages.Length == 0)
            {
                return null;
            }

            FileInfo[] files;

            foreach (UsbStorage usb in usbStorages)
            {
                files = usb.GetMaskFitFiles(databaseName + "." + DatabaseFileExtension);
                if (files != null && files.Length > 0)
                {
                    return files[0];
                }
            }

            return null;
        }

        public FileInfo GetSdStorageDatabaseFile(string databaseName)
        {
            StorageCard[] sdStorages = StorageCard.AllStorageCards();

            if (sdStorages == null || sdStorages.Length == 0)
            {
                return null;
            }

            FileInfo[] files;

            foreach (StorageCard sd in sdStorages)
            {
                files = sd.GetMaskFitFiles(databaseName + "." + DatabaseFileExtension);
                if (files != null && files.Length > 0)
                {
                    return files[0];
                }
            }

            return null;
        }

        /// <summary>
        /// USB wins over SD when both hold a file with this name. Flg is passed on to the Database
        /// constructor through GetRawDatabse. Null means the file was not found or did not parse.
        /// </summary>
        public Database LoadDatabase(string databaseName, bool Flg)
        {
            DataSource datasource = DataSource.UsbStorage;
            FileInfo file = GetUsbStorageDatabaseFile(databaseName);
            if(file == null)
            {
                datasource = DataSource.InternalSdCard;
                file = GetSdStorageDatabaseFile(databaseName);
                if (file == null)
                {
                    return null;
                }
            }

            // Size and write time are taken before parsing; the write time is formatted with the
            // current culture.
            long fileSize = file.Length;
            string writeDate = file.LastWriteTime.ToString();

            Database database = GetRawDatabse(file, Flg);
            
            if (database == null)
            {
                return null;
            }

            if (datasource == DataSource.UsbStorage)
            {
                // The backup path is rebuilt from the second segment of the directory. For
                // DirectoryName "\\USB\\MaskFit" and Name "Fit1.mfdb", File1 is
                // "\\USB\\MaskFit\\Fit1.mfdb" and File2 is "\\USB\\MaskFit\\Restore\\Fit1" plus
                // the Utils.DateTimeStr text plus ".mfdb". Name[0] is the text before the first
                // dot.
                String[] directory = file.DirectoryName.Split('\\', '/');
                String[] Name = file.Name.Split('.');
                String File1 = "\\" + directory[1] + "\\MaskFit\\" + file.Name;
                String File2 = "\\" + directory[1] + "\\MaskFit\\Restore\\" + Name[0] + Utils.DateTimeStr() + ".mfdb";
                try
                {
                    // Overwrites an existing backup; any copy failure is swallowed so that loading
                    // still succeeds.
                    System.IO.File.Copy(File1, File2, true);
                }
                catch
                {
                }
            }
            // Replaces the UsbStorage value that GetRawDatabse set.
            database.DataSource = datasource;
            // Only the size slot for the actual source gets the file length and the other is
            // zeroed; ExternalWriteDate is set for both sources.
            if (datasource == DataSource.InternalSdCard)
            {
                database.ExternalFileSize = 0;
                database.InternalFileSize = fileSize;
            }
            else
            {
                database.ExternalFileSize = fileSize;
                database.InternalFileSize = 0;
            }
            database.ExternalWriteDate = writeDate;
            
            return database;
        }

        /// <summary>
        /// Reads the whole file as text. Errors from reading or from Json parsing propagate to the
        /// caller; only a non-object result or a Database constructor exception yields null.
        /// DataSource is set to UsbStorage here regardless of where the file came from.
        /// </summary>
        public Database GetRawDatabse(FileInfo fileInfo, bool Flg)
        {
            string jsonStr;
            using (StreamReader reader = new StreamReader(fileInfo.FullName))
            {
                jsonStr = reader.ReadToEnd();
            }

            Models.Json.Object jsonObj = Models.Json.Value.Parse(jsonStr).ObjectValue;
            if (jsonObj == null)
            {
                return null;
            }

            try
            {
                Database database = new Database(jsonObj, Flg);
                database.DataSource = DataSource.UsbStorage;

                return database;
            }
            catch (Exception)
            {
                return null;
            }
            
        }

        /// <summary>
        /// Return a database object of the specified database name.
        /// </summary>
        /// <param name="databaseName">The name of the database to load.</param>
        /// <returns></returns>
        public Database Get(string databaseName)
        {
            Databases databases = Databases.Instance;
            // The demo resource is parsed on every call to compare against its name.
            Database demoDatabase = databases.GetDemoDatabase();

            // Names are compared in lower case, so "fit1" matches "Fit1". Otherwise the lookup
            // falls through to storage with Flg true.
            if (demoDatabase.DatabaseName.ToLower() == databaseName.ToLower())
            {
                return demoDatabase;
            }

            return databases.LoadDatabase(databaseName, true);
        }



    }
}
