using System;
using MaskFit.Models.Json;
using MaskFit.Models;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Settings {
	public class VersionSettings: ObjectConvertible {
		public string VersionName { get; set; }

		public string VersionNameKey = "VersionName";

		/// <summary>
		/// Loading throws ArgumentException unless "#Type" equals this runtime type's full name,
		/// which JsonObject writes, and also when the name is missing, so that Settings treats a
		/// file without it as one from an older version.
		/// </summary>
		public VersionSettings(Object jObj): base() {
			string type = jObj["#Type"].AsString;
			if (this.GetType().FullName != type) {
				throw new ArgumentException("Invalid", "#Type");
			}
			string versionName = jObj[VersionNameKey].AsString;
			if (versionName == null) {
				throw new ArgumentException("Missing", VersionNameKey);
			}
			VersionName = versionName;
		}

		public Object JsonObject {
			get {
				Object jObj = new Object();
				jObj.Set("#Type", this.GetType().FullName);
				jObj.Set(VersionNameKey, VersionName);
				return jObj;
			}
		}
		public const string Key = "VersionSettings";
	}
}
