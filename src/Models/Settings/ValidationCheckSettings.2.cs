/*
 * Holds eight purge and sample time limits plus a model selection flag, and converts them to and
 * from a Json Object tagged with "#Type". Reading validates each time value in turn and throws
 * ArgumentException naming the first bad key. ModelSel is taken from the board version reported by
 * SerialCommand where one is known, and Databases.GetDemoDatabase uses it to choose between the
 * normal and N95 demo resources. JsonObject writes back every value, including a ModelSel forced
 * by the board.
 */
using System;
using MaskFit.Models.Json;
using MaskFit.Common;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Settings
{
    public class ValidationCheckSettings : ObjectConvertible
    {
        public const string Key = "ValidationCheckSettings";

        public string MinMaskPurgeKey = "MinMaskPurgeTime";
        public string MinMaskSampleKey = "MinMaskSampleTime";
        public string ZeroMaskPurgeKey = "ZeroMaskPurgeTime";
        public string ZeroMaskSampleKey = "ZeroMaskSampleTime";
        public string MaxAmbientPurgeKey = "MaxAmbientPurgeTime";
        public string MaxAmbientSampleKey = "MaxAmbientSampleTime";
        public string MaxMaskPurgeKey = "MaxMaskPurgeTime";
        public string MaxMaskSampleKey = "MaxMaskSampleTime";
        public string ModelSelKey = "ModelSel";


        public int MinMaskPurgeTime { get; set; }
        public int MinMaskSampleTime { get; set; }
        public int ZeroMaskPurgeTime { get; set; }
        public int ZeroMaskSampleTime { get; set; }
        public int MaxAmbientPurgeTime { get; set; }
        public int MaxAmbientSampleTime { get; set; }
        public int MaxMaskPurgeTime { get; set; }
        public int MaxMaskSampleTime { get; set; }
        public bool ModelSel { get; set; }

        public ValidationCheckSettings(Object jObj)
        {

            // The type tag is checked first, so a mismatched object fails before any value is
            // read.
            if (GetType().FullName != jObj["#Type"].AsString)
            {
                throw new ArgumentException("Invalid", "#Type");
            }


            // Each time is read as a double, truncated to int, and rejected when missing or above
            // 100. For example, 100.9 truncates to 100 and is kept, while 101 throws. Only the
            // upper bound is checked, so -5 is stored as -5.
            double? MinMaskPurgeTimeKey = jObj[MinMaskPurgeKey].AsDouble;
            if ((!MinMaskPurgeTimeKey.HasValue) || (((int)MinMaskPurgeTimeKey.Value) > 100))
            {
                throw new ArgumentException("Invalid", MinMaskPurgeKey);
            }

            MinMaskPurgeTime = (int)MinMaskPurgeTimeKey.Value;

            double? MinMaskSampleTimeKey = jObj[MinMaskSampleKey].AsDouble;
            if ((!MinMaskSampleTimeKey.HasValue) || (((int)MinMaskSampleTimeKey.Value) > 100))
            {
                throw new ArgumentException("Invalid", MinMaskSampleKey);
            }
            MinMaskSampleTime = (int)MinMaskSampleTimeKey.Value;

            double? ZeroMaskPurgeTimeKey = jObj[ZeroMaskPurgeKey].AsDouble;
            if ((!ZeroMaskPurgeTimeKey.HasValue) || (((int)ZeroMaskPurgeTimeKey.Value) > 100))
            {
                throw new ArgumentException("Invalid", ZeroMaskPurgeKey);
            }

            ZeroMaskPurgeTime = (int)ZeroMaskPurgeTimeKey.Value;

            double? ZeroMaskSampleTimeKey = jObj[ZeroMaskSampleKey].AsDouble;
            if ((!ZeroMaskSampleTimeKey.HasValue) || (((int)ZeroMaskSampleTimeKey.Value) > 100))
            {
                throw new ArgumentException("Invalid", ZeroMaskSampleKey);
            }
            ZeroMaskSampleTime = (int)ZeroMaskSampleTimeKey.Value;

            double? MaxAmbientPurgeTimeKey = jObj[MaxAmbientPurgeKey].AsDouble;
            if ((!MaxAmbientPurgeTimeKey.HasValue) || (((int)MaxAmbientPurgeTimeKey.Value) > 100))
            {
                throw new ArgumentException("Invalid", MaxAmbientPurgeKey);
            }

            MaxAmbientPurgeTime = (int)MaxAmbientPurgeTimeKey.Value;

            double? MaxAmbientSampleTimeKey = jObj[MaxAmbientSampleKey].AsDouble;
            if ((!MaxAmbientSampleTimeKey.HasValue) || (((int)MaxAmbientSampleTimeKey.Value) > 100))
            {
                throw new ArgumentException("Invalid", MaxAmbientSampleKey);
            }
            MaxAmbientSampleTime = (int)MaxAmbientSampleTimeKey.Value;

            double? MaxMaskPurgeTimeKey = jObj[MaxMaskPurgeKey].AsDouble;
            if ((!MaxMaskPurgeTimeKey.HasValue) || (((int)MaxMaskPurgeTimeKey.Value) > 100))
            {
                throw new ArgumentException("Invalid", MaxMaskPurgeKey);
            }

            MaxMaskPurgeTime = (int)MaxMaskPurgeTimeKey.Value;

            double? MaxMaskSampleTimeKey = jObj[MaxMaskSampleKey].AsDouble;
            if ((!MaxMaskSampleTimeKey.HasValue) || (((int)MaxMaskSampleTimeKey.Value) > 100))
            {
                throw new ArgumentException("Invalid", MaxMaskSampleKey);
            }
            MaxMaskSampleTime = (int)MaxMaskSampleTimeKey.Value;

            // For AF9_1A and AF9_1B the stored value is ignored and ModelSel is false; for AF9_3A
            // it is true. Any other board version uses the stored value, and a missing or non-bool
            // ModelSel then throws InvalidOperationException.
            bool? modelSelValue = jObj[ModelSelKey].AsBool;
            switch (SerialCommand.Instance.GetBoardVersion())
            {
                case ((long) PartsVersion.AF9_1A):
                case ((long) PartsVersion.AF9_1B):
                    ModelSel = false;
                    break;

                case ((long)PartsVersion.AF9_3A):
                    ModelSel = true;
                    break;

                default:
                    ModelSel = modelSelValue.Value;
                    break;
            }
        }


        /// <summary>
        /// The times are written as ints and read back through AsDouble. Saving right after loading
        /// stores the board-forced ModelSel in place of the original value.
        /// </summary>
        public Object JsonObject
        {
            get
            {
                Object jObj = new Object();

                jObj.Set("#Type", GetType().FullName);

                jObj.Set(MinMaskPurgeKey, MinMaskPurgeTime);
                jObj.Set(MinMaskSampleKey, MinMaskSampleTime);
                jObj.Set(ZeroMaskPurgeKey, ZeroMaskPurgeTime);
                jObj.Set(ZeroMaskSampleKey, ZeroMaskSampleTime);
                jObj.Set(MaxAmbientPurgeKey, MaxAmbientPurgeTime);
                jObj.Set(MaxAmbientSampleKey, MaxAmbientSampleTime);
                jObj.Set(MaxMaskPurgeKey, MaxMaskPurgeTime);
                jObj.Set(MaxMaskSampleKey, MaxMaskSampleTime);
                jObj.Set(ModelSelKey, ModelSel);

                return jObj;
            }
        }

    }
}
