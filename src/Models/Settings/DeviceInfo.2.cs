/*
 * Holds the device's calibration date, due date and a calibration flag, and converts them to and
 * from a Json Object tagged with "#Type" set to the full type name, which the constructor checks
 * before reading.
 */
using System;
using MaskFit.Models.Json;
using MaskFit.Properties;
using MaskFit.Common;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Settings
{
    public class DeviceInfo : ObjectConvertible
    {
        public const string Key = "DeviceInfo";

        public string CalibrationDateKey = "CalibrationDate";
        public string CalibrationDueDateKey = "CalibrationDueDate";
        public string CalibrationDateFlgKey = "CalibrationDateFlg";


        public string CalibrationDate { get; set; }
        public string CalibrationDueDate { get; set; }
        public bool CalibrationDateFlg { get; set; }

        private void setSystemInfo()
        {
        }

        /// <summary>
        /// "#Type" is written as the full type name, which is the value the constructor requires
        /// when this object is read back.
        /// </summary>
        public Object JsonObject
        {
            get
            {
                Object obj = new Object();

                obj.Set("#Type", GetType().FullName);
                obj.Set(CalibrationDueDateKey, CalibrationDueDate);
                obj.Set(CalibrationDateFlgKey, CalibrationDateFlg);
                obj.Set(CalibrationDateKey, CalibrationDate);

                return obj;
            }
        }


        public DeviceInfo(Object jObj)
        {
            string type = jObj["#Type"].AsString;
            // A missing or different "#Type" throws ArgumentException before any field is read.
            if (GetType().FullName != type)
            {
                throw new ArgumentException("Invalid", "#Type");
            }

            string calibDueDate = jObj[CalibrationDueDateKey].AsString;
            CalibrationDueDate = calibDueDate;

            bool? calibDateReset = jObj[CalibrationDateFlgKey].AsBool;
            // A missing or non-bool CalibrationDateFlg makes .Value throw
            // InvalidOperationException; the two date strings may be null.
            CalibrationDateFlg = calibDateReset.Value;

            string calibDate = jObj[CalibrationDateKey].AsString;
            CalibrationDate = calibDate;

            
            setSystemInfo();
        }

    }
}
