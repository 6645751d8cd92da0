/*
 * Wraps a single last-fit-test date string and converts it to and from a JSON Object tagged with
 * "#Type". Input whose tag differs from the runtime class name is rejected, and the date is read
 * without any cap.
 */
using System;
using MaskFit.Models.Json;
using MaskFit.Models;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Settings {
	public class FitTestSettings: ObjectConvertible {
		public string LastFitTestDate { get; set; }

		public string LastFitTestDateKey = "LastFitTestDate";

		public FitTestSettings(Object jObj): base() {
			string type = jObj["#Type"].AsString;
			if (this.GetType().FullName != type) {
				throw new ArgumentException("Invalid", "#Type");
			}
			string lastFitTestDate = jObj[LastFitTestDateKey].AsString;
			LastFitTestDate = lastFitTestDate;
		}

		public Object JsonObject {
			get {
				Object jObj = new Object();
				jObj.Set("#Type", this.GetType().FullName);
				jObj.Set(LastFitTestDateKey, LastFitTestDate);
				return jObj;
			}
		}
		public const string Key = "FitTestSettings";
	}
}
