/*
 * Holds the four custom-field labels and the company and location list strings as one record, and
 * converts it to and from a Json.Object. JsonObject writes a "#Type" entry with the class's full
 * name, plus one entry per property under the Key constants. The Json.Object constructor checks
 * that "#Type", then reads each entry back through Utils.Cap with its MaxLen value. Both sides
 * must therefore use the same key for each property.
 */
using MaskFit.Common;
using MaskFit.Models.Json;
using System;

namespace MaskFit.Models.Database
{
    /// <summary>
    /// 任意項目情報クラス
    /// </summary>
    public class Custom : ObjectConvertible
    {
        /// <summary>
        /// 設定ファイルセクション名
        /// </summary>
        public const string ListKey = "Custom_Data";

        // インスタンス変数(MaxLen)
        public static readonly int CustomLabel_MaxLen = Math.Max(People.CustomLabel_MaxLen, 32);
        /// <summary>
        /// Companies and Locations are each one string, so each limit applies to the whole stored
        /// text and not to single entries within it.
        /// </summary>
        public const int Companies_MaxLen = 32;
        public const int Locations_MaxLen = 32;

        // インスタンス変数(Key)
        public const string Custom1LabelKey = "Custom1Label";
        /// <summary>
        /// These label key strings are identical to People's Custom1LabelKey to Custom4LabelKey
        /// values.
        /// </summary>
        public const string Custom2LabelKey = "Custom2Label";
        public const string Custom3LabelKey = "Custom3Label";
        public const string Custom4LabelKey = "Custom4Label";
        public const string CompaniesKey = "Companies";
        public const string LocationsKey = "Locations";

        /// <summary>
        /// The text fields start as empty strings, whereas People's text fields start as null.
        /// </summary>
        private string custom1Label = "";

        /// <summary>
        /// 任意 1 ラベル
        /// </summary>
        public string Custom1Label
        {
            get { return custom1Label; }
            set { custom1Label = value; }
        }

        private string custom2Label = "";

        /// <summary>
        /// 任意 2 ラベル
        /// </summary>
        public string Custom2Label
        {
            get { return custom2Label; }
            set { custom2Label = value; }
        }

        private string custom3Label = "";

        /// <summary>
        /// 任意 3 ラベル
        /// </summary>
        public string Custom3Label
        {
            get { return custom3Label; }
            set { custom3Label = value; }
        }

        private string custom4Label = "";

        /// <summary>
        /// 任意 4 ラベル
        /// </summary>
        public string Custom4Label
        {
            get { return custom4Label; }
            set { custom4Label = value; }
        }

        private string companies = "";

        /// <summary>
        /// 所属リスト
        /// </summary>
        public string Companies
        {
            get { return companies; }
            set { companies = value; }
        }

        private string locations = "";

        /// <summary>
        /// 所在地リスト
        /// </summary>
        public string Locations
        {
            get { return locations; }
            set { locations = value; }
        }

        /// <summary>
        /// JSONオブジェクト
        /// </summary>
        public Json.Object JsonObject
        {
            get
            {
                Json.Object jObj = new Json.Object();
                // The constructor compares "#Type" with the full type name and throws on any other
                // value.
                jObj.Set("#Type", GetType().FullName);
                jObj.Set(Custom1LabelKey, Custom1Label);
                jObj.Set(Custom2LabelKey, Custom2Label);
                jObj.Set(Custom3LabelKey, Custom3Label);
                jObj.Set(Custom4LabelKey, Custom4Label);
                jObj.Set(CompaniesKey, Companies);
                jObj.Set(LocationsKey, Locations);
                return jObj;
            }
        }

        #region コンストラクタ

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public Custom()
        {
            // These assignments repeat the field initializers, so every text property reads as an
            // empty string after construction.
            Custom1Label = "";
            Custom2Label = "";
            Custom3Label = "";
            Custom4Label = "";
            Companies = "";
            Locations = "";
        }

        /// <summary>
        /// JSONからのコンストラクタ
        /// </summary>
        /// <param name="jObj">JSONオブジェクト</param>
        /// <exception cref="ArgumentException">不正な値です</exception>
        public Custom(Json.Object jObj)
        {
            // The type check runs before any entry is read. A Json.Object written for another
            // class therefore throws ArgumentException, with parameter name "#Type", instead of
            // producing a partly filled record.
            string type = jObj["#Type"].AsString;
            if (GetType().FullName != type)
            {
                throw new ArgumentException("Invalid", "#Type");
            }

            // 設定ファイルより取得
            string custom1Label_Str = Utils.Cap(jObj[Custom1LabelKey].AsString, CustomLabel_MaxLen);
            string custom2Label_Str = Utils.Cap(jObj[Custom2LabelKey].AsString, CustomLabel_MaxLen);
            string custom3Label_Str = Utils.Cap(jObj[Custom3LabelKey].AsString, CustomLabel_MaxLen);
            string custom4Label_Str = Utils.Cap(jObj[Custom4LabelKey].AsString, CustomLabel_MaxLen);
            // The list strings use their own limits, 32 each, instead of CustomLabel_MaxLen.
            string companies_Str = Utils.Cap(jObj[CompaniesKey].AsString, Companies_MaxLen);
            string locations_Str = Utils.Cap(jObj[LocationsKey].AsString, Locations_MaxLen);

            this.Custom1Label = custom1Label_Str;
            this.Custom2Label = custom2Label_Str;
            this.Custom3Label = custom3Label_Str;
            this.Custom4Label = custom4Label_Str;
            this.Companies = companies_Str;
            this.Locations = locations_Str;
        }
        #endregion
    }
}
