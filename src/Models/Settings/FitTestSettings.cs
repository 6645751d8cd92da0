/*
 * Stores the last fit-test date as a string and converts it to and from a JSON Object, rejecting
 * input whose "#Type" is not this class's full name.
 */
using System;
using MaskFit.Models.Json;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Settings
{
    public class FitTestSettings : ObjectConvertible
    {
        public const string Key = "FitTestSettings";

        //Field
        public string LastFitTestDate { get; set; }

        //Key
        public string LastFitTestDateKey = "LastFitTestDate";

        //constructor
        public FitTestSettings(Object jObj)
        {
            //base
            {
                var type = jObj["#Type"].AsString;
                if (this.GetType().FullName != type)
                {
                    throw new ArgumentException("Invalid", "#Type");
                }
            }

            {
                // The string is stored exactly as read, with no parsing, length limit or default.
                var lastFitTestDateLabel = jObj[LastFitTestDateKey].AsString;
                this.LastFitTestDate = lastFitTestDateLabel;
            }
        }

        public Object JsonObject
        {
            get
            {
                Object jObj = new Object();
                jObj.Set("#Type", this.GetType().FullName);
                jObj.Set(LastFitTestDateKey, LastFitTestDate);
                return jObj;
            }
        }
    }
}
