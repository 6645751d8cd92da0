/*
 * Represents one respirator entry and converts it to and from a JSON Object. The JSON constructor
 * first requires the "#Type" value to equal this class's full name. It then reads each key, passes
 * the strings and the pass level through Utils.Cap with the matching limit constants, fills any
 * unset boolean with a default, and only then assigns the properties. JsonObject writes the same
 * keys back under the same "#Type", so its output is what the JSON constructor expects.
 * DisplayName builds a one-line label from the stored fields.
 */
using System;
using MaskFit.Common;
using MaskFit.Models.Json;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Database
{
    public class Respirator : ObjectConvertible
    {
        //データベースの table name
        public const string ListKey = "Respirator_Data";

        //各フィールドの数
        public const int Manufacturer_MaxLen = 32;
        public const int Model_MaxLen = 32;
        public const int MaskStyle_MaxLen = 32;
        public const int Approval_MaxLen = 32;

        /// <summary>
        /// Lower and upper bounds handed to Utils.Cap, together with the pass level, in the JSON
        /// constructor.
        /// </summary>
        public const double FitFactorPassLevel_Min = 1.0;
        public const double FitFactorPassLevel_Max = 99999990.0;

        public const int Description_MaxLen = 128;
        public const int DbInfo_MaxLen = 32;
        public const int Future2_MaxLen = 32;

        //各フィールドのラベル
        public const string ManufacturerKey = "Manufacturer";
        public const string ModelKey = "Model";
        public const string MaskStyleKey = "MaskStyle";
        public const string ApprovalKey = "Approval";
        public const string FitFactorPassLevelKey = "FitFactorPassLevel";
        public const string DescriptionKey = "Description";
        public const string DbInfoKey = "DbInfo";
        public const string AutoDescriptionKey = "AutoDescription";
        public const string Future2Key = "Future2";
        public const string ClassKey = "Class";

        //各データのプロパティ
        public string Manufacturer { get; set; }
        public string Model { get; set; }
        public string MaskStyle { get; set; }
        public string Approval { get; set; }
        public double FitFactorPassLevel { get; set; }
        public string Description { get; set; }
        public string DbInfo { get; set; }
        public bool AutoDescription { get; set; }
        public string Future2 { get; set; }
        public bool Class { get; set; }
        
        /// <summary>
        /// Empty whenever Manufacturer is null or empty, even if the other fields are set.
        /// Otherwise, with Manufacturer "A", Model "B", MaskStyle "C" and a pass level of 100, the
        /// result is "A B C [100]".
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(this.Manufacturer))
                {
                    return "";
                }

                return this.Manufacturer + " " + this.Model + " " + this.MaskStyle +
                     " [" + this.FitFactorPassLevel + "]";
            }
        }

        public Object JsonObject
        {
            get
            {
                var obj = new Object();
                obj.Set("#Type", this.GetType().FullName);
                // These literal keys equal the *Key constants the constructor reads. Renaming only
                // one side would leave that field unread when the object comes back in.
                obj.Set("Manufacturer", this.Manufacturer);
                obj.Set("Model", this.Model);
                obj.Set("MaskStyle", this.MaskStyle);
                obj.Set("Approval", this.Approval);
                obj.Set("FitFactorPassLevel", this.FitFactorPassLevel);
                obj.Set("Description", this.Description);
                obj.Set("DbInfo", this.DbInfo);
                obj.Set("AutoDescription", this.AutoDescription);
                obj.Set("Future2", this.Future2);
                obj.Set("Class", this.Class);
                return obj;
            }
        }

        public Respirator()
        {
        }

        public Respirator(Object jObj)
        {
            //base
            {
                var type = jObj["#Type"].AsString;
                // GetType gives the runtime type, so the tag must match the exact class that
                // JsonObject wrote. Any other value throws ArgumentException before a property is
                // set.
                if (this.GetType().FullName != type)
                {
                    throw new ArgumentException("Invalid", "#Type");
                }
            }

            var manufacturer = Utils.Cap(jObj[ManufacturerKey].AsString, Manufacturer_MaxLen);
            var model = Utils.Cap(jObj[ModelKey].AsString, Model_MaxLen);
            var maskStyle = Utils.Cap(jObj[MaskStyleKey].AsString, MaskStyle_MaxLen);
            var approval = Utils.Cap(jObj[ApprovalKey].AsString, Approval_MaxLen);
            var fitFactorPassLevel = Utils.Cap(jObj[FitFactorPassLevelKey].AsDouble,
                FitFactorPassLevel_Min, FitFactorPassLevel_Max);
            var description = Utils.Cap(jObj[DescriptionKey].AsString, Description_MaxLen);
            var dbInfo = Utils.Cap(jObj[DbInfoKey].AsString, DbInfo_MaxLen);
            // AsBool yields a nullable value here. When it has none, AutoDescription defaults to
            // true and, further down, Class defaults to false.
            var autoDescription = jObj[AutoDescriptionKey].AsBool ?? true;
            var future2 = Utils.Cap(jObj[Future2Key].AsString, Future2_MaxLen);
            var isClass = jObj[ClassKey].AsBool ?? false;

            this.Manufacturer = manufacturer;
            this.Model = model;
            this.MaskStyle = maskStyle;
            this.Approval = approval;
            this.FitFactorPassLevel = fitFactorPassLevel;
            this.Description = description;
            this.DbInfo = dbInfo;
            this.AutoDescription = autoDescription;
            this.Future2 = future2;
            this.Class = isClass;
        }
    }
}
