/*
 * Wraps one PeopleName string stored under the JSON key "People" and converts it to and from a
 * JSON Object tagged with "#Type". Input whose tag differs from the runtime class name is
 * rejected, and the name is stored as read, without a length cap.
 */
using System;
using MaskFit.Models.Json;
using MaskFit.Models;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Settings {
	public class PeopleSettings: ObjectConvertible {
		public string PeopleName { get; set; }

		public string PeopleNameKey = "People";

		public PeopleSettings(Object jObj): base() {
			string type = jObj["#Type"].AsString;
			if (this.GetType().FullName != type) {
				throw new ArgumentException("Invalid", "#Type");
			}
			string peopleName = jObj[PeopleNameKey].AsString;
			PeopleName = peopleName;
		}

		public Object JsonObject {
			get {
				Object jObj = new Object();
				jObj.Set("#Type", this.GetType().FullName);
				jObj.Set(PeopleNameKey, PeopleName);
				return jObj;
			}
		}
		public const string Key = "PeopleSettings";
	}
}
