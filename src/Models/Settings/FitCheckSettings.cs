using MaskFit.Models.Json;
using System;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Settings
{
    /// <summary>
    /// Setting that is stored into AppSetting
    /// and is used on test.
    /// </summary>
    public class FitCheckSettings : ObjectConvertible
    {
        /// <summary>
        /// These key names are used both to write and to read the stored JSON, so renaming one
        /// makes settings already saved under the old name unreadable.
        /// </summary>
        public const string Key = "FitCheckSettings";
        public string APTimeKey = "APTime";
        public string ASTimeKey = "ASTime";
        public string MPTimeKey = "MPTime";
        public string MSTimeKey = "MSTime";
        public string PassLevelKey = "PassLevel";

        /// <summary>
        /// Keep APTime as string for simplicity
        /// unlike AMPM field.
        /// </summary>
        public string APTime { get; set;}
        /// <summary>
        /// Keep ASTime as string for simplicity
        /// unlike AMPM field.
        /// </summary>
        public string ASTime { get; set; }
        /// <summary>
        /// Keep MPTime as string for simplicity
        /// unlike AMPM field.
        /// </summary>
        public string MPTime { get; set; }
        /// <summary>
        /// Keep MSTime as string for simplicity
        /// unlike AMPM field.
        /// </summary>
        public string MSTime { get; set; }
        /// <summary>
        /// Value for DB PassLevelKey
        /// </summary>
        public string PassLevel { get; set; }

        /// <summary>
        /// Write an object state to a JSON.Object
        /// </summary>
        public Object JsonObject
        {
            get
            {
                Object jObj = new Object();
                // The full type name is stored so the constructor can reject objects of another
                // type; renaming or moving this class also invalidates settings already stored.
                jObj.Set("#Type", this.GetType().FullName);
                jObj.Set(this.APTimeKey, this.APTime);
                jObj.Set(this.ASTimeKey, this.ASTime);
                jObj.Set(this.MPTimeKey, this.MPTime);
                jObj.Set(this.MSTimeKey, this.MSTime);
                jObj.Set(this.PassLevelKey, this.PassLevel);
                return jObj;
            }
        }

        public FitCheckSettings(Object jObj)
        {
            // Throws ArgumentException when "#Type" is not this class's full name, before any
            // field is read.
            string classType = jObj["#Type"].AsString;
            if (this.GetType().FullName != classType)
            {
                throw new ArgumentException("Invalid", "#Type");
            }
            // All five values are read as strings with no defaulting, so the stored object must
            // carry every key.
            string aPTime = jObj[this.APTimeKey].AsString;
            string aSTime = jObj[this.ASTimeKey].AsString;
            string mPTime = jObj[this.MPTimeKey].AsString;
            string mSTime = jObj[this.MSTimeKey].AsString;
            string passLevel = jObj[this.PassLevelKey].AsString;
            APTime = aPTime;
            ASTime = aSTime;
            MPTime = mPTime;
            MSTime = mSTime;
            PassLevel = passLevel;
        }
    }
}
