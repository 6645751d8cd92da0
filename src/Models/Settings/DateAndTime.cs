/*
 * Date format setting stored as one of six display tokens, read and written as a JSON object
 * tagged with its full type name. ToActualDateFormat turns a token into a .NET pattern.
 * DateFormatChg picks a pattern from AppStatus.Current.LocalId alone, without looking at the
 * stored setting.
 */
namespace MaskFit.Models.Settings {

    using System;
    using System.Linq;
    using MaskFit.Models.Json;
    using Object = MaskFit.Models.Json.Object;

    public class DateAndTime : ObjectConvertible {

        public const string Key = "DateAndTime";
        public const string DateFormatKey = "DateFormat";
        private static string[] ValidDateFormats = { "MM/DD/YYYY", "DD/MM/YYYY", "YYYY/DD/MM", "YYYY/MM/DD", "MMM DD,YYYY", "DD MMM YYYY" };

        public string DateFormat { get; set; }

        public Object JsonObject {
            get {
                var jObj = new Object();
                jObj.Set("#Type", this.GetType().FullName);
                jObj.Set(DateFormatKey, this.DateFormat);
                return jObj;
            }
        }

        /// <summary>
        /// Throws ArgumentException when #Type is not this class or when DateFormat is not one of
        /// the six tokens, which matches exactly.
        /// </summary>
        public DateAndTime(Object jObj) {
            var type = jObj["#Type"].AsString;
            if (this.GetType().FullName != type) {
                throw new ArgumentException("Invalid", "#Type");
            }

            string dateFormat = jObj[DateFormatKey].AsString;
            if (!ValidDateFormats.Contains(dateFormat)) {
                throw new ArgumentException("Invalid", DateFormatKey);
            }

            this.DateFormat = dateFormat;
        }

        public DateAndTime() {
            this.DateFormat = ValidDateFormats[0];
        }

        /// <summary>
        /// The "MMM" tokens add a literal period after the abbreviated month name. Unknown tokens
        /// fall back to "dd/MM/yyyy".
        /// </summary>
        public static string ToActualDateFormat(string dateFormat) {
            switch (dateFormat) {
                case "MM/DD/YYYY": return "MM/dd/yyyy";
                case "DD/MM/YYYY": return "dd/MM/yyyy";
                case "YYYY/DD/MM": return "yyyy/dd/MM";
                case "YYYY/MM/DD": return "yyyy/MM/dd";
                case "MMM DD,YYYY": return "MMM. dd, yyyy";
                case "DD MMM YYYY": return "dd MMM. yyyy";
                default: return "dd/MM/yyyy";
            }
        }

        /// <summary>
        /// Ids not listed return an empty string.
        /// </summary>
        public static string DateFormatChg() {
            string ret = "";

            switch (AppStatus.Current.LocalId) {
                case "1033": ret = "MM/dd/yyyy"; break;
                case "3082": ret = "MM/dd/yyyy"; break;
                case "1036": ret = "MM/dd/yyyy"; break;
                case "1046": ret = "dd/MM/yyyy"; break;
                case "1041": return "yyyy/MM/dd";
                case "2052": return "yyyy/MM/dd";
            }
            return ret;
        }
    }
}
