/*
 * Holds one mask-fit database in memory: six record lists, a name, a read-only flag, the storage
 * it came from, and two change flags. It converts to a Json.Object and back, and the reverse
 * constructor checks the "#Type" tag before it reads the lists. Synchronize writes pending changes
 * to the SD card or to USB storage, chosen by DataSource, and clears the change flags only after a
 * write succeeds. Save and Delete build on the same storage rules. Row 0 of Custom_Data holds
 * default labels, so the Update methods only search and fill rows from index 1 onward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MaskFit.Models.Json;
using String = System.String;
using MaskFit.Common;

namespace MaskFit.Models.Database
{
	public class Database : ObjectConvertible
	{
		public const string DatabaseNameKey = "DatabaseName";

		/// <summary>
		/// Each prefix ends in ": " because GetDatabaseNameWithoutStorage strips everything up to
		/// the colon plus one more character.
		/// </summary>
		public const string StoragePrefixDemo = "DEMO: ";
		public const string StoragePrefixUSB = "USB: ";
		public const string StoragePrefixSD = "SD: ";

		public const string ReadOnlyKey = "ReadOnly";

		public string DatabaseName { get; set; }
		public bool ReadOnly { get; set; }

		public List<People> People_Data
		{
			get;
			set;
		}

		public List<Respirator> Respirator_Data
		{
			get;
			set;
		}

		public List<Protocol> Protocol_Data
		{
			get;
			set;
		}

		public List<FitTest> FitTest_Data
		{
			get;
			set;
		}

		public List<Daily> Daily_Data
		{
			get;
			set;
		}

		public List<Custom> Custom_Data
		{
			get;
			set;
		}

		public string DatabaseNameWithStorage
		{
			get
			{
				return GetDatabaseNameWithStorage(DatabaseName, DataSource);
			}
		}

		/// <summary>
		/// A source outside the three cases gets no prefix; e.g. ("Plant", InternalSdCard) gives
		/// "SD: Plant".
		/// </summary>
		public static string GetDatabaseNameWithStorage(string dbName, DataSource storageSource)
		{
			string ret = "";
			switch (storageSource)
			{
			case DataSource.DemoDatabase:
				ret += StoragePrefixDemo;
				break;

			case DataSource.InternalSdCard:
				ret += StoragePrefixSD;
				break;

			case DataSource.UsbStorage:
				ret += StoragePrefixUSB;
				break;
			}

			ret += dbName;
			return ret;
		}

		/// <summary>
		/// Cuts at the first colon and skips it and the following space: "USB: Plant" has the colon
		/// at 3, so Substring(5) returns "Plant".
		/// </summary>
		public static string GetDatabaseNameWithoutStorage(string dbNameWithStorage)
		{
			string ret = "";
			if (dbNameWithStorage.Contains(":"))
			{
				int i = dbNameWithStorage.IndexOf(":");
				ret = dbNameWithStorage.Substring(i + 2);
			}
			else
			{
				ret = dbNameWithStorage;
			}
			return ret;
		}

		public DataSource DataSource
		{
			get;
			set;
		}

		public long InternalFileSize
		{
			get;
			set;
		}

		public long ExternalFileSize
		{
			get;
			set;
		}

		public string ExternalWriteDate
		{
			get;
			set;
		}

		/// <summary>
		/// Synchronize reads both flags to decide what to write and clears them after a successful
		/// write; UpdateCompanies, UpdateLocations and setDefaultCustomData set DataTouched.
		/// </summary>
		public bool DataTouched
		{
			get;
			set;
		}

		public bool DefsTouched
		{
			get;
			set;
		}

		/// <summary>
		/// Starts read-only on USB with empty lists, so JsonObject and the loops over the lists
		/// never meet a null list.
		/// </summary>
		public Database()
		{
			ReadOnly = true;
			People_Data = new List<People>();
			Respirator_Data = new List<Respirator>();
			Protocol_Data = new List<Protocol>();
			FitTest_Data = new List<FitTest>();
			Daily_Data = new List<Daily>();
			Custom_Data = new List<Custom>();
			DataSource = DataSource.UsbStorage;
			InternalFileSize = 0;
			ExternalFileSize = 0;
			ExternalWriteDate = "";
			DataTouched = false;
			DefsTouched = false;

		}

		/// <summary>
		/// Builds a new object on every get; "#Type" holds the runtime type's full name, which the
		/// Json.Object constructor requires to match.
		/// </summary>
		public Json.Object JsonObject {
			get {
				Json.Object obj = new Json.Object ();

				obj.Set ("#Type", GetType ().FullName);
				obj.Set (DatabaseNameKey, DatabaseName);
				obj.Set (ReadOnlyKey, ReadOnly);

				Json.Array People_Array = new Json.Array();
				foreach (People people in People_Data)
				{
					People_Array.Add(people.JsonObject);
				}
				obj["People_Data"] = People_Array;

				Json.Array Respirator_Array = new Json.Array();
				foreach (Respirator respirator in Respirator_Data)
				{
					Respirator_Array.Add(respirator.JsonObject);
				}
				obj["Respirator_Data"] = Respirator_Array;


				Json.Array Protocol_Array = new Json.Array();
				foreach (Protocol protocol in Protocol_Data)
				{
					Protocol_Array.Add(protocol.JsonObject);
				}
				obj["Protocol_Data"] = Protocol_Array;

				Json.Array FitTest_Array = new Json.Array();
				foreach (FitTest fittest in FitTest_Data)
				{
					FitTest_Array.Add(fittest.JsonObject);
				}
				obj["FitTest_Data"] = FitTest_Array;

				Json.Array Daily_Array = new Json.Array();
				foreach (Daily daily in Daily_Data)
				{
					Daily_Array.Add(daily.JsonObject);
				}
				obj["Daily_Data"] = Daily_Array;

				Json.Array Custom_Array = new Json.Array();
				foreach (Custom custom in Custom_Data)
				{
					Custom_Array.Add(custom.JsonObject);
				}
				obj["Custom_Data"] = Custom_Array;

				return obj;
			}
		}


		/// <summary>
		/// With Flg false only the name and read-only flag are read; the six lists are left null
		/// and DataSource keeps its default enum value.
		/// </summary>
		public Database (Json.Object jObj,bool Flg)
		{
			string type = jObj["#Type"].AsString;
			// The full type name must match exactly, so JSON written for any other type is
			// rejected.
			if (GetType ().FullName != type) {
				throw new ArgumentException ("Invalid", "#Type");
			}

			string databaseName = jObj [DatabaseNameKey].AsString;
			if (databaseName == null) {
				throw new ArgumentException ("Missing", DatabaseNameKey);
			}
			DatabaseName = databaseName;

			{
				bool? readOnly = jObj [ReadOnlyKey].AsBool;
				if (readOnly == null) {
					throw new ArgumentException ("Missing", ReadOnlyKey);
				}
				ReadOnly = readOnly.Value;
			}

			if (Flg) {
				List<Value> People_Array = jObj["People_Data"].AsList;
				if (People_Array == null)
				{
					throw new ArgumentException("Missing", "People_Data");
				}
				People_Data = new List<People>();
				foreach (Value value in People_Array)
				{
					// Each list is capped at 1,000,000 entries: at Count 999999 one more is added,
					// and the next element throws.
					if (People_Data.Count < 1000000)
					{
						People_Data.Add(new People(value.ObjectValue));
					}
					else
					{
						throw new ArgumentException("Too many", "People_Data");
					}
				}

				List<Value> Respirator_Array = jObj["Respirator_Data"].AsList;
				if (Respirator_Array == null)
				{
					throw new ArgumentException("Missing", "Respirator_Data");
				}
				Respirator_Data = new List<Respirator>();
				foreach (Value value in Respirator_Array)
				{
					if (Respirator_Data.Count < 1000000)
					{
						Respirator_Data.Add(new Respirator(value.ObjectValue));
					}
					else
					{
						throw new ArgumentException("Too many", "Respirator_Data");
					}
				}

				List<Value> Protocol_Array = jObj["Protocol_Data"].AsList;
				if (Protocol_Array == null)
				{
					throw new ArgumentException("Missing", "Protocol_Data");
				}
				Protocol_Data = new List<Protocol>();
				foreach (Value value in Protocol_Array)
				{
					if (Protocol_Data.Count < 1000000)
					{
						Protocol_Data.Add(new Protocol(value.ObjectValue));
					}
					else
					{
						throw new ArgumentException("Too many", "Protocol_Data");
					}
				}
				List<Value> FitTest_Array = jObj["FitTest_Data"].AsList;
				if (FitTest_Array == null)
				{
					throw new ArgumentException("Missing", "FitTest_Data");
				}
				FitTest_Data = new List<FitTest>();
				foreach (Value value in FitTest_Array)
				{
					if (FitTest_Data.Count < 1000000)
					{
						FitTest_Data.Add(new FitTest(value.ObjectValue));
					}
					else
					{
						throw new ArgumentException("Too many", "FitTest_Data");
					}
				}

				List<Value> Daily_Array = jObj["Daily_Data"].AsList;
				if (Daily_Array == null)
				{
					throw new ArgumentException("Missing", "Daily_Data");
				}
				Daily_Data = new List<Daily>();
				foreach (Value value in Daily_Array)
				{
					if (Daily_Data.Count < 1000000)
					{
						Daily_Data.Add(new Daily(value.ObjectValue));
					}
					else
					{
						throw new ArgumentException("Too many", "Daily_Data");
					}
				}

				List<Value> Custom_Array = jObj["Custom_Data"].AsList;
				if (Custom_Array == null)
				{
					throw new ArgumentException("Missing", "Custom_Data");
				}
				Custom_Data = new List<Custom>();
				foreach (Value value in Custom_Array)
				{
					if (Custom_Data.Count < 1000000)
					{
						Custom_Data.Add(new Custom(value.ObjectValue));
					}
					else
					{
						throw new ArgumentException("Too many", "Custom_Data");
					}
				}
			}
		}

		/// <summary>
		/// For USB, data writability depends only on a writable USB storage being present and
		/// ignores ReadOnly; IsDefsWritable checks only ReadOnly, and IsWritable needs both.
		/// </summary>
		public bool IsDataWritable
		{
			get
			{
				switch (DataSource)
				{
					case DataSource.DemoDatabase:
						return false;
					case DataSource.InternalSdCard:
						return !ReadOnly;
					case DataSource.UsbStorage:
						UsbStorage usbStorage = UsbStorage.GetWritableDatabase();
						return usbStorage != null;
					default:
						return false;
				}
			}
		}

		public bool IsDefsWritable
		{
			get
			{
				switch (DataSource)
				{
					case DataSource.DemoDatabase:
						return false;
					case DataSource.InternalSdCard:
					case DataSource.UsbStorage:
						return !ReadOnly;
					default:
						return false;
				}
			}
		}
		public bool IsWritable
		{
			get
			{
				switch (DataSource)
				{
					case DataSource.DemoDatabase:
						return false;
					case DataSource.InternalSdCard:
						return !ReadOnly;
					case DataSource.UsbStorage:
						UsbStorage usbStorage = UsbStorage.GetWritableDatabase();
						return (!ReadOnly) && (usbStorage != null);
					default:
						return false;
				}
			}
		}

		/// <summary>
		/// Deletion is allowed in exactly the cases where IsWritable is true.
		/// </summary>
		public bool IsDeletable
		{
			get
			{
				return IsWritable;
			}
		}

		public bool Synchronize()
		{
			return Synchronize(false);
		}
		/// <summary>
		/// An SD card is required even for a USB database, because definitions are written to the
		/// SD card; with no card this returns false.
		/// </summary>
		public bool Synchronize(bool doesClean)
		{
			bool ret = true;
			StorageCard sdCard = StorageCard.First;
			if (sdCard == null)
			{
				return false;
			}

			switch (DataSource)
			{
				case DataSource.DemoDatabase:
					return false;
				case DataSource.InternalSdCard:
					// If nothing was touched, no write happens and ret stays true.
					if (DataTouched || DefsTouched)
					{
						if (ReadOnly)
						{
							return false;
						}
						if (sdCard.IsDatabaseWritable)
						{
							Database sdDatabase = this;
							if (doesClean)
							{
								// MemberwiseClone is shallow, so cleanData replaces only the
								// clone's FitTest list and leaves this instance's results in
								// memory.
								sdDatabase = this.MemberwiseClone() as Database;
								sdDatabase.cleanData();
							}
							// The file is named DatabaseName plus ".mfdb" in the card's MaskFit
							// directory; the flags are cleared only when Write succeeds.
							ret &= sdCard.Write(sdCard.GetMaskFitDirectory(), DatabaseName + ".mfdb", sdDatabase.JsonObject);
							if (ret)
							{
								DataTouched = false;
								DefsTouched = false;
							}
						}
						else
						{
							ret = false;
						}
					}
					return ret;
				case DataSource.UsbStorage:
					// Record data goes to USB storage first; definitions are then written to the
					// SD card in the DefsTouched block below.
					if (DataTouched)
					{
						// とりあえず、お行儀は無視してデータベースを上書き。

						try
						{
							UsbStorage usbCard = UsbStorage.GetWritableDatabase();
							if (usbCard == null)
							{
								return false;
							}

							// The lists below are shared by reference, not copied, so cleanData on
							// this object swaps only its own FitTest reference.
							Database usbDatabase = new Database();

							//检查Data的USB版本是否与现有版本有变化
							if (AppStatus.Current.SelectedDatabase != null){
								Database currDB = AppStatus.Current.SelectedDatabase;
								if(DatabaseName == currDB.DatabaseName){
									// -1 means the name was not found on reload, 0 means the
									// stored write date matches ours, and 1 means it differs.
									int usbCopyCheck = -1;
									//写入前先读取最新的数据库，若相同继续写入；若不同弹出提示继续写入；跳出循环
									while (usbCopyCheck == -1)
									{
										// Loops until a reload finds this name. A pass that finds
										// no match shows the warning, waits one second and tries
										// again; a different ExternalWriteDate shows the warning
										// once and the write goes on.
										List<string> AllDBData = new List<string>();
										//判断数据库是否相同
										AllDBData = Databases.Instance.AllDatabaseNames();
										foreach (string DBName in AllDBData)
										{
											// Each name is loaded before its name is compared, so
											// every database listed ahead of the match is loaded
											// too.
											Database UsbDB = Databases.Instance.LoadDatabase(DBName,false);
											if (DBName == DatabaseName)
											{
												if (UsbDB.ExternalWriteDate == ExternalWriteDate)
												{
													usbCopyCheck = 0;
													break;
												}
												else
												{
													usbCopyCheck = 1;
													break;
												}
											}
										}
										string caption = Properties.Resources.CAP_BrandName;
										string waring = "";
										switch (usbCopyCheck)
										{
											case -1:
												waring = string.Format(MaskFit.Properties.Resources.MSG_DataBaseNotFound, DatabaseName);
												waring += string.Format(MaskFit.Properties.Resources.MSG_USBStorageChange, DatabaseName);
												MessageBox.Show(waring, caption);
												// The sleep and the modal MessageBox block the
												// calling thread on every unmatched pass.
												System.Threading.Thread.Sleep(1000);
												break;
											case 1:
												waring = string.Format(MaskFit.Properties.Resources.MSG_DataBaseNotFound, DatabaseName);
												waring += string.Format(MaskFit.Properties.Resources.MSG_USBStorageChange, DatabaseName);
												MessageBox.Show(waring, caption);
												System.Threading.Thread.Sleep(1000);
												break;
											default:
												break;
										}
									}
								}
							}

							usbDatabase.DatabaseName = DatabaseName;
							usbDatabase.ReadOnly = false;
							usbDatabase.Custom_Data = Custom_Data;
							usbDatabase.Daily_Data = Daily_Data;
							usbDatabase.FitTest_Data = FitTest_Data;
							usbDatabase.People_Data = People_Data;
							usbDatabase.Respirator_Data = Respirator_Data;
							usbDatabase.Protocol_Data = Protocol_Data;

							if (doesClean)
							{
								usbDatabase.cleanData();
							}
							// After a good write the database is reloaded so ExternalWriteDate
							// matches the file, and the next check at the write-date comparison
							// finds the same date.
							ret &= usbCard.Write(usbCard.GetMaskFitDirectory(), usbDatabase.DatabaseName + ".mfdb", usbDatabase.JsonObject);
							if (ret)
							{
								Database usbDatabase2 = Databases.Instance.LoadDatabase(usbDatabase.DatabaseName, true);
								ExternalWriteDate = usbDatabase2.ExternalWriteDate;
								DataTouched = false;
							}
						}
						catch (Exception)
						{
							return false;
						}
					}
					if (DefsTouched)
					{
						if (ReadOnly)
						{
							return false;
						}
						// The SD copy keeps the respirator and protocol lists but empties the four
						// record lists, so the SD file carries definitions only.
						Database sdDatabase = this.MemberwiseClone() as Database;
						sdDatabase.Custom_Data = new List<Custom>();
						sdDatabase.Daily_Data = new List<Daily>();
						sdDatabase.FitTest_Data = new List<FitTest>();
						sdDatabase.People_Data = new List<People>();

						if (doesClean)
						{
							sdDatabase.cleanData();
						}
						ret &= sdCard.Write(sdCard.GetMaskFitDirectory(), sdDatabase.DatabaseName + ".mfdb", sdDatabase.JsonObject);
						if (ret)
						{
							DefsTouched = false;
						}
					}
					return ret;
			}
			// A DataSource outside the handled cases writes nothing.
			return false;
		}

		public bool Save(string databaseName)
		{
			return Save(databaseName, DataSource.UsbStorage, false);
		}

		public bool Save(string databaseName, DataSource dataSource)
		{
			return Save(databaseName, dataSource, false);
		}

		/// <summary>
		/// Works on a shallow clone with DataTouched true and DefsTouched false, so the record data
		/// is written while this instance's name, source and flags stay unchanged.
		/// </summary>
		public bool Save(string databaseName, DataSource dataSource, bool doesClean)
		{
			Database database = this.MemberwiseClone() as Database;

			database.DatabaseName = databaseName;
			database.ReadOnly = false;
			database.DataSource = dataSource;
			database.DataTouched = true;
			database.DefsTouched = false;
			return database.Synchronize(doesClean);
		}

		/// <summary>
		/// Drops only the fit test results; all other lists are kept.
		/// </summary>
		private void cleanData()
		{
			this.FitTest_Data = new List<FitTest>();
		}

		/// <summary>
		/// Needs a writable SD card even for USB; a USB database is removed from both USB and SD,
		/// and the result is the AND of both deletes.
		/// </summary>
		public bool Delete()
		{
			bool ret = true;
			if (ReadOnly)
			{
				return false;
			}
			StorageCard sdCard = StorageCard.First;
			if (sdCard == null || !sdCard.IsDatabaseWritable)
			{
				return false;
			}

			switch (DataSource)
			{
				case DataSource.DemoDatabase:
					return false;
				case DataSource.InternalSdCard:
					ret &= sdCard.Delete(sdCard.GetMaskFitDirectory(), DatabaseName + ".mfdb");
					return ret;
				case DataSource.UsbStorage:
					UsbStorage usbCard = UsbStorage.GetWritableDatabase();
					if (usbCard == null)
					{
						return false;
					}
					ret &= usbCard.Delete(usbCard.GetMaskFitDirectory(), DatabaseName + ".mfdb");
					ret &= sdCard.Delete(sdCard.GetMaskFitDirectory(), DatabaseName + ".mfdb");
					return ret;
			}
			return false;
		}
		/// <summary>
		/// 修改成数据库的会社数据，并返回是否成功
		/// </summary>
		public bool UpdateCompanies(string company)
		{
			// Three passes: a row already holding this company returns true with no change;
			// otherwise the first empty slot is filled; otherwise a new row is appended. E.g. rows
			// [labels, {A}, {""}] with "B" fills row 2.
			setDefaultCustomData();
			for (int i = 1; i < Custom_Data.Count; i++)
			{
				Custom C = Custom_Data[i];
				if (C.Companies == company)
				{
					return true;
				}
			}

			for (int i = 1; i < Custom_Data.Count; i++)
			{
				Custom C = Custom_Data[i];
				if (String.IsNullOrEmpty(C.Companies))
				{
					C.Companies = company;
					DataTouched = true;
					return true;
				}
			}

			if (Custom_Data.Count < 1000000)
			{
				Custom NewCustom = new Custom();
				NewCustom.Companies = company;
				Custom_Data.Add(NewCustom);
				DataTouched = true;
				return true;
			}
			return false;
		}

		public bool UpdateLocations(string location)
		{
			// Same three passes as UpdateCompanies, applied to the Locations field.
			setDefaultCustomData();
			for (int i = 1; i < Custom_Data.Count; i++)
			{
				Custom C = Custom_Data[i];
				if (C.Locations == location)
				{
					return true;
				}
			}

			for (int i = 1; i < Custom_Data.Count; i++)
			{
				Custom C = Custom_Data[i];
				if (String.IsNullOrEmpty(C.Locations))
				{
					C.Locations = location;
					DataTouched = true;
					return true;
				}
			}

			if (Custom_Data.Count < 1000000)
			{
				Custom NewCustom = new Custom();
				NewCustom.Locations = location;
				Custom_Data.Add(NewCustom);
				DataTouched = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Creates the label row 0 only when the list is empty, and marks the data as touched so
		/// the row gets saved.
		/// </summary>
		private void setDefaultCustomData()
		{
			if (Custom_Data.Count >= 1)
			{
				return;
			}
			Custom NewCustom = new Custom();
			//Label名存储到数据库
			NewCustom.Custom1Label = Properties.Resources.DFLT_Custom1Label;
			NewCustom.Custom2Label = Properties.Resources.DFLT_Custom2Label;
			NewCustom.Custom3Label = Properties.Resources.DFLT_Custom3Label;
			NewCustom.Custom4Label = Properties.Resources.DFLT_Custom4Label;
			NewCustom.Companies = Properties.Resources.DFLT_CompaniesLabel;
			NewCustom.Locations = Properties.Resources.DFLT_LocationsLabel;
			Custom_Data.Add(NewCustom);
			DataTouched = true;
		}

		public bool IsNewProtocolName(string protocolName)
		{
			foreach (Protocol protocol in Protocol_Data)
			{
				if (protocol.ProtocolName == protocolName)
				{
					return false;
				}
			}
			return true;
		}

		public bool HasDaily(string dateString, bool needsPassed)
		{
			MaskFit.Models.Settings.DailyCheckSettings dailyCheckSettings = MaskFit.Models.Settings.Settings.Instance.DailyCheckSettings;
			// Matches records whose Date starts with dateString, so a shorter prefix covers a
			// wider span; with needsPassed false the pass result is ignored.
			return Daily_Data.Any(daily => daily.Date.StartsWith(dateString) && (!needsPassed
				|| dailyCheckSettings.Passes(daily)));
		}

		/// <summary>
		/// フィットテストのシリアルNo.生成
		/// </summary>
		public string GenerateFitTestSerialNumber()
		{
			// Both generators return SerialCommand's GetSerialNumber unchanged; they differ only
			// in name.
			SerialCommand sc = SerialCommand.Instance;
			return sc.GetSerialNumber();
		}

		/// <summary>
		/// 日常点検のシリアルNo.生成
		/// </summary>
		public string GenerateDailySerialNumber()
		{
			SerialCommand sc = SerialCommand.Instance;
			return sc.GetSerialNumber();
		}
	}
}
