/*
 * Holds eight whole-number purge and sample times plus a ModelSel flag, read from and written to a
 * JSON object whose keys are the public string fields. The constructor checks the "#Type" entry
 * against this class's full name. It then reads each time as a double, truncates it to int, and
 * throws ArgumentException when a time is missing or above 100. The board version from
 * SerialCommand.Instance can override the stored ModelSel. JsonObject writes the same keys back
 * along with the type name.
 */
using System;
using MaskFit.Common;
using MaskFit.Models.Json;
 

namespace MaskFit.Models.Settings
{
    public class ValidationCheckSettings : ObjectConvertible
    {
        public const string Key = "ValidationCheckSettings";      
        
        public int MinMaskPurgeTime { set; get; }
        public int MinMaskSampleTime { set; get; }
        public int ZeroMaskPurgeTime { set; get; }
        public int ZeroMaskSampleTime { set; get; }
        public int MaxAmbientPurgeTime { set; get; }
        public int MaxAmbientSampleTime { set; get; }
        public int MaxMaskPurgeTime { set; get; }
        public int MaxMaskSampleTime { set; get; }        

        public bool ModelSel { set; get; } 

        //Keys for the Test Settings.
        public string MinMaskPurgeKey = "MinMaskPurgeTime";
        public string MinMaskSampleKey = "MinMaskSampleTime";
        public string ZeroMaskPurgeKey = "ZeroMaskPurgeTime";
        public string ZeroMaskSampleKey = "ZeroMaskSampleTime";
        public string MaxAmbientPurgeKey = "MaxAmbientPurgeTime";
        public string MaxAmbientSampleKey = "MaxAmbientSampleTime";
        public string MaxMaskPurgeKey = "MaxMaskPurgeTime";
        public string MaxMaskSampleKey = "MaxMaskSampleTime";                         
        public string ModelSelKey = "ModelSel";
      
        public ValidationCheckSettings(Models.Json.Object jObj)
        {
            // GetType() gives the runtime type, so an instance of a subclass rejects data written
            // by this exact class, and the reverse.
            if (GetType().FullName != jObj["#Type"].AsString)
                throw new ArgumentException("Invalid", "#Type");
            // AsDouble is null for any kind that does not override it, such as Invalid, Boolean or
            // Null, so a wrong kind fails like a missing key.
            var MinMaskPurgeTime = jObj[MinMaskPurgeKey].AsDouble;           
            // The cast truncates before the limit check: 100.9 becomes 100 and passes, 101 fails.
            // There is no lower limit, so -5 is kept.
            if (MinMaskPurgeTime == null || (int)MinMaskPurgeTime > 100)
                throw new ArgumentException("Invalid", MinMaskPurgeKey);
            this.MinMaskPurgeTime = (int)MinMaskPurgeTime;

            var MinMaskSampleTime = jObj[MinMaskSampleKey].AsDouble;
            if (MinMaskSampleTime == null || (int)MinMaskSampleTime > 100)
                throw new ArgumentException("Invalid", MinMaskSampleKey);
            this.MinMaskSampleTime = (int)MinMaskSampleTime;

            var ZeroMaskPurgeTime = jObj[ZeroMaskPurgeKey].AsDouble;
            if (ZeroMaskPurgeTime == null || (int)ZeroMaskPurgeTime > 100)
                throw new ArgumentException("Invalid", ZeroMaskPurgeKey);
            this.ZeroMaskPurgeTime = (int)ZeroMaskPurgeTime;

            var ZeroMaskSampleTime = jObj[ZeroMaskSampleKey].AsDouble;
            if (ZeroMaskSampleTime == null || (int)ZeroMaskSampleTime > 100)
                throw new ArgumentException("Invalid", ZeroMaskSampleKey);
            this.ZeroMaskSampleTime = (int)ZeroMaskSampleTime;

            var MaxAmbientPurgeTime = jObj[MaxAmbientPurgeKey].AsDouble;
            if (MaxAmbientPurgeTime == null || (int)MaxAmbientPurgeTime > 100)
                throw new ArgumentException("Invalid", MaxMaskPurgeKey);
            this.MaxAmbientPurgeTime = (int)MaxAmbientPurgeTime;

            var MaxAmbientSampleTime = jObj[MaxAmbientSampleKey].AsDouble;
            if (MaxAmbientSampleTime == null || (int)MaxAmbientSampleTime > 100)
                throw new ArgumentException("Invalid", MaxMaskSampleKey);
            this.MaxAmbientSampleTime = (int)MaxAmbientSampleTime;

            var MaxMaskPurgeTime = jObj[MaxMaskPurgeKey].AsDouble;
            if (MaxMaskPurgeTime == null || (int)MaxMaskPurgeTime > 100)
                throw new ArgumentException("Invalid", MaxMaskPurgeKey);
            this.MaxMaskPurgeTime = (int)MaxMaskPurgeTime;

            var MaxMaskSampleTime = jObj[MaxMaskSampleKey].AsDouble;
            if (MaxMaskSampleTime == null || (int)MaxMaskSampleTime > 100)
                throw new ArgumentException("Invalid", MaxMaskSampleKey);
            this.MaxMaskSampleTime = (int)MaxMaskSampleTime;
           
            // Read before the switch, but used only in the default case.
            var modelSel = jObj[ModelSelKey].AsBool;
            // GetBoardVersion is called on every construction, so building these settings depends
            // on SerialCommand.Instance.
            long board_version = SerialCommand.Instance.GetBoardVersion();

            // Versions 0 and 1 force ModelSel to false and version 11 forces it to true, whatever
            // the JSON says; any other version uses the stored flag.
            switch (board_version)
            {
                case 0:
                case 1:
                    ModelSel = false;
                    break;
                case 11:
                    ModelSel = true;
                    break;
                default:
                    // If the entry is missing or is not a Boolean, modelSel is null and this cast
                    // throws InvalidOperationException.
                    ModelSel = (bool)modelSel;
                    break;
            }                      

        }

        /// <summary>
        /// Builds a new object on each get, so edits to the result do not change these settings. It
        /// writes ModelSel as currently held, which may be the board-forced value.
        /// </summary>
        public Models.Json.Object JsonObject
        {
            get
            {
                var jObj = new Models.Json.Object();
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
