/*
 * Holds the four custom-field labels plus company and location text, and converts them to and from
 * a JSON Object. The JSON constructor checks the "#Type" entry against the runtime class name,
 * passes each value through Utils.Cap with its length limit, then assigns the properties.
 * JsonObject writes the same keys back, including "#Type", so its output can be read by that
 * constructor.
 */
using System;
using MaskFit.Models.Json;
using MaskFit.Models.Settings;
using MaskFit.Common;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Database {
	public class Custom: ObjectConvertible {
		public const string ListKey = "Custom_Data";
		public string Custom1Label { get; set; }
		public string Custom2Label { get; set; }
		public string Custom3Label { get; set; }
		public string Custom4Label { get; set; }
		public string Companies { get; set; }
		public string Locations { get; set; }

		public const string Custom1LabelKey = "Custom1Label";
		public const string Custom2LabelKey = "Custom2Label";
		public const string Custom3LabelKey = "Custom3Label";
		public const string Custom4LabelKey = "Custom4Label";
		public const string CompaniesKey = "Companies";
		public const string LocationsKey = "Locations";
		/// <summary>
		/// This is not a const because Math.Max is not a constant expression. With both People
		/// limits at 32, it evaluates to 32.
		/// </summary>
		public static readonly int CustomLabel_MaxLen = Math.Max(People.CustomLabel_MaxLen, People.CustomData_MaxLen);

		public const int Companies_MaxLen = 32;
		public const int Locations_MaxLen = 32;

		/// <summary>
		/// Starts every text property as an empty string rather than null.
		/// </summary>
		public Custom() {
			Custom1Label = "";
			Custom2Label = "";
			Custom3Label = "";
			Custom4Label = "";
			Companies = "";
			Locations = "";
		}

		public Custom(Object jObj): base() {
			string type = jObj["#Type"].AsString;
			// GetType() gives the runtime type, so data written by a subclass only reads back into
			// that same subclass.
			if (this.GetType().FullName != type) {
				throw new ArgumentException("Invalid", "#Type");
			}
			string custom1Label = Utils.Cap(jObj[Custom1LabelKey].AsString, CustomLabel_MaxLen);
			string custom2Label = Utils.Cap(jObj[Custom2LabelKey].AsString, CustomLabel_MaxLen);
			string custom3Label = Utils.Cap(jObj[Custom3LabelKey].AsString, CustomLabel_MaxLen);
			string custom4Label = Utils.Cap(jObj[Custom4LabelKey].AsString, CustomLabel_MaxLen);
			string companies = Utils.Cap(jObj[CompaniesKey].AsString, Companies_MaxLen);
			string locations = Utils.Cap(jObj[LocationsKey].AsString, Locations_MaxLen);
			Custom1Label = custom1Label;
			Custom2Label = custom2Label;
			Custom3Label = custom3Label;
			Custom4Label = custom4Label;
			Companies = companies;
			Locations = locations;
		}

		public Object JsonObject {
			get {
				Object jObj = new Object();
				jObj.Set("#Type", this.GetType().FullName);
				jObj.Set(Custom1LabelKey, Custom1Label);
				jObj.Set(Custom2LabelKey, Custom2Label);
				jObj.Set(Custom3LabelKey, Custom3Label);
				jObj.Set(Custom4LabelKey, Custom4Label);
				jObj.Set(CompaniesKey, Companies);
				jObj.Set(LocationsKey, Locations);
				return jObj;
			}
		}
	}
}
