using System;
using MaskFit.Models.Json;
using MaskFit.Models;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Settings {
	public class ProtocolSettings: ObjectConvertible {
		private string protocolName = "";

		/// <summary>
		/// Never null: a missing name, or null assigned, reads back as "".
		/// </summary>
		public string ProtocolName {
			get { return protocolName; }
			set { protocolName = value ?? ""; }
		}

		public string ProtocolNameKey = "Protocol";

		/// <summary>
		/// Loading throws ArgumentException unless "#Type" equals this runtime type's full name,
		/// which JsonObject writes. The name is stored without a length cap.
		/// </summary>
		public ProtocolSettings(Object jObj): base() {
			string type = jObj["#Type"].AsString;
			if (this.GetType().FullName != type) {
				throw new ArgumentException("Invalid", "#Type");
			}
			string protocolName = jObj[ProtocolNameKey].AsString;
			ProtocolName = protocolName;
		}

		public Object JsonObject {
			get {
				Object jObj = new Object();
				jObj.Set("#Type", this.GetType().FullName);
				jObj.Set(ProtocolNameKey, ProtocolName);
				return jObj;
			}
		}
		public const string Key = "ProtocolSettings";
	}
}
