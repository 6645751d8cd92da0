/*
 * Holds two calibration date strings and a calibration flag and converts them to and from a
 * Json.Object. The constructor accepts only an object whose "#Type" equals this class's full name.
 * JsonObject writes that name plus the same three keys, so its output can be read back by the
 * constructor.
 */
using System;

using MaskFit.Common;
using MaskFit.Models.Json;

namespace MaskFit.Models.Settings {
    public class DeviceInfo : ObjectConvertible {

        public const string Key = "DeviceInfo";

        public string CalibrationDate { get; set; }
        public string CalibrationDueDate { get; set; }
        public bool   CalibrationDateFlg { get; set; }

        /// <summary>
        /// The constructor and JsonObject both use these fields, so changing a key here changes
        /// reading and writing together.
        /// </summary>
        public string CalibrationDateKey = "CalibrationDate";
        public string CalibrationDueDateKey = "CalibrationDueDate";
        public string CalibrationDateFlgKey = "CalibrationDateFlg";

        public DeviceInfo(Json.Object jObj) {
            // type check first
            var type = jObj["#Type"].AsString;
            // The match is on the exact full name, so any other type name throws ArgumentException
            // before a field is read.
            if (this.GetType().FullName != type)
                throw new ArgumentException("Invalid", "#Type");

            // read and set values
            var calibrationDueDate = jObj[CalibrationDueDateKey].AsString;
            CalibrationDueDate = calibrationDueDate;

            var calibrationDateFlg = jObj[CalibrationDateFlgKey].AsBool;
            CalibrationDateFlg = calibrationDateFlg.Value;
     
            var calibrationDate = jObj[CalibrationDateKey].AsString;
            CalibrationDate = calibrationDate;

            setSystemInfo();
        }

        private void setSystemInfo() {
        }

        public Json.Object JsonObject {
            get {
                var jObj = new Json.Object();
                jObj.Set("#Type", GetType().FullName);
                jObj.Set(CalibrationDueDateKey, CalibrationDueDate);
                jObj.Set(CalibrationDateFlgKey, CalibrationDateFlg);
                jObj.Set(CalibrationDateKey, CalibrationDate);

                return jObj;
            }
        }

    }
}
