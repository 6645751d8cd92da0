/*
 * Holds one person's record and converts it to and from a Json.Object. The record covers names, ID
 * number, company, location, note, four custom label/data pairs, an inactive flag, a medical
 * clearance flag, and test and due dates. JsonObject writes a "#Type" entry, plus one entry per
 * property under the Key constants. The Json.Object constructor checks "#Type", reads text entries
 * through Utils.Cap with their MaxLen limits, falls back to false for the two flags, and passes
 * the two dates through Utils.CapDateTime. DisplayName and DisplayMedicalClearance build display
 * text from the stored values without changing them.
 */
using System;
using MaskFit.Models.Json;
using MaskFit.Common;
namespace MaskFit.Models.Database
{
    /// <summary>
    /// 利用者情報クラス
    /// </summary>
    public class People : ObjectConvertible
    {
        /// <summary>
        /// 設定ファイルセクション名
        /// </summary>
        public const string ListKey = "People_Data";

        /// <summary>
        /// チェックボックスにチェック時の表示内容
        /// </summary>
        public const string DisplayTrue = "    v";

        /// <summary>
        /// チェックボックスに未チェック時の表示内容
        /// </summary>
        public const string DisplayFalse = "";

        // インスタンス変数(MaxLen)
        public const int FirstName_MaxLen = 32;
        /// <summary>
        /// Each limit is passed to Utils.Cap for the matching key in the Json.Object constructor.
        /// PeopleNote allows 128, and the other text limits here are 32.
        /// </summary>
        public const int LastName_MaxLen = 32;
        public const int IdNumber_MaxLen = 32;
        public const int Company_MaxLen = 32;
        public const int Location_MaxLen = 32;
        public const int PeopleNote_MaxLen = 128;
        /// <summary>
        /// Custom.CustomLabel_MaxLen is Math.Max of this value and 32. Raising this above 32 raises
        /// Custom's label limit too, while lowering it leaves Custom at 32.
        /// </summary>
        public const int CustomLabel_MaxLen = 32;
        public const int CustomData_MaxLen = 32;
        public const int MiddleName_MaxLen = 32;

        // インスタンス変数(Key)
        public const string FirstNameKey = "FirstName";
        /// <summary>
        /// JsonObject and the Json.Object constructor both use these keys. Renaming one changes the
        /// entry name, so existing stored entries under the old name would no longer be found by
        /// the constructor.
        /// </summary>
        public const string LastNameKey = "LastName";
        public const string IdNumberKey = "IdNumber";
        public const string CompanyKey = "Company";
        public const string LocationKey = "Location";
        public const string PeopleNoteKey = "PeopleNote";
        public const string Custom1LabelKey = "Custom1Label";
        public const string Custom1DataKey = "Custom1Data";
        public const string Custom2LabelKey = "Custom2Label";
        public const string Custom2DataKey = "Custom2Data";
        public const string Custom3LabelKey = "Custom3Label";
        public const string Custom3DataKey = "Custom3Data";
        public const string Custom4LabelKey = "Custom4Label";
        public const string Custom4DataKey = "Custom4Data";
        public const string InactiveKey = "Inactive";
        public const string MiddleNameKey = "MiddleName";
        public const string MedicalClearanceKey = "MedicalClearance";
        public const string TestDateKey = "TestDate";
        public const string DueDateKey = "DueDate";

        /// <summary>
        /// The text fields have no initializer, so a People built by the default constructor holds
        /// null strings until they are set. DisplayName copes with this through
        /// string.IsNullOrEmpty.
        /// </summary>
        private string firstName;

        /// <summary>
        /// 名前
        /// </summary>
        public string FirstName
        {
            get { return firstName; }
            set { firstName = value; }
        }

        private string lastName;

        /// <summary>
        /// 苗字
        /// </summary>
        public string LastName
        {
            get { return lastName; }
            set { lastName = value; }
        }

        private string idNumber;

        /// <summary>
        /// ID番号
        /// </summary>
        public string IdNumber
        {
            get { return idNumber; }
            set { idNumber = value; }
        }

        private string company;

        /// <summary>
        /// 所属
        /// </summary>
        public string Company
        {
            get { return company; }
            set { company = value; }
        }

        private string location;

        /// <summary>
        /// 所在地
        /// </summary>
        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        private string peopleNote;

        /// <summary>
        /// 備考
        /// </summary>
        public string PeopleNote
        {
            get { return peopleNote; }
            set { peopleNote = value; }
        }

        private string custom1Label;

        /// <summary>
        /// 任意 1 ラベル
        /// </summary>
        public string Custom1Label
        {
            get { return custom1Label; }
            set { custom1Label = value; }
        }

        private string custom1Data;

        /// <summary>
        /// 任意 1 データ
        /// </summary>
        public string Custom1Data
        {
            get { return custom1Data; }
            set { custom1Data = value; }
        }

        private string custom2Label;

        /// <summary>
        /// 任意 2 ラベル
        /// </summary>
        public string Custom2Label
        {
            get { return custom2Label; }
            set { custom2Label = value; }
        }

        private string custom2Data;

        /// <summary>
        /// 任意 2 データ
        /// </summary>
        public string Custom2Data
        {
            get { return custom2Data; }
            set { custom2Data = value; }
        }

        private string custom3Label;

        /// <summary>
        /// 任意 3 ラベル
        /// </summary>
        public string Custom3Label
        {
            get { return custom3Label; }
            set { custom3Label = value; }
        }

        private string custom3Data;

        /// <summary>
        /// 任意 3 データ
        /// </summary>
        public string Custom3Data
        {
            get { return custom3Data; }
            set { custom3Data = value; }
        }

        private string custom4Label;

        /// <summary>
        /// 任意 4 ラベル
        /// </summary>
        public string Custom4Label
        {
            get { return custom4Label; }
            set { custom4Label = value; }
        }

        private string custom4Data;

        /// <summary>
        /// 任意 4 データ
        /// </summary>
        public string Custom4Data
        {
            get { return custom4Data; }
            set { custom4Data = value; }
        }

        /// <summary>
        /// The flags default to false, which matches the fallback the Json.Object constructor uses
        /// when an entry yields no bool.
        /// </summary>
        private bool inactive = false;

        /// <summary>
        /// 失効状態
        /// </summary>
        public bool Inactive
        {
            get { return inactive; }
            set { inactive = value; }
        }

        private string middleName;

        /// <summary>
        /// ミドルネーム
        /// </summary>
        public string MiddleName
        {
            get { return middleName; }
            set { middleName = value; }
        }

        private bool medicalClearance = false;

        /// <summary>
        /// 医療許可状態
        /// </summary>
        public bool MedicalClearance
        {
            get { return medicalClearance; }
            set { medicalClearance = value; }
        }

        /// <summary>
        /// The dates are kept as strings, not DateTime values. The Json.Object constructor passes
        /// them through Utils.CapDateTime rather than Utils.Cap, so no MaxLen constant governs
        /// them.
        /// </summary>
        private string testDate;

        /// <summary>
        /// 最終試験日
        /// </summary>
        public string TestDate
        {
            get { return testDate; }
            set { testDate = value; }
        }

        private string dueDate;

        /// <summary>
        /// 次回診断期日
        /// </summary>
        public string DueDate
        {
            get { return dueDate; }
            set { dueDate = value; }
        }

        /// <summary>
        ///  医療許可状態のチェックマーク
        /// </summary>
        public string DisplayMedicalClearance
        {
            get
            {
                // Returns DisplayTrue, a padded "v", only when the clearance flag is set;
                // otherwise it returns the empty DisplayFalse, for a checkbox-style display.
                if (!medicalClearance)
                    return DisplayFalse;
                return DisplayTrue;
            }
        }

        /// <summary>
        /// 表示用名前
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Joins the non-empty parts in the order last name, first name with middle
                // initial, then ID number. Example: LastName "Last", FirstName "First", MiddleName
                // "Middle" and IdNumber "ID1" give "Last, First M., ID1". With only FirstName
                // "First" and IdNumber "ID1", the result is "First, ID1". When every part is
                // empty, the result is "".
                string s = "";

                if (!string.IsNullOrEmpty(LastName))
                {
                    s += LastName;
                }

                if (!string.IsNullOrEmpty(FirstName))
                {
                    // The separator is added only when something precedes it, so the result never
                    // starts with ", ".
                    if (s != "")
                    {
                        s += ", ";
                    }
                    s += FirstName;
                    // The middle name appears only inside the first-name branch, as its first
                    // character plus "." With an empty FirstName, the middle name is dropped
                    // entirely.
                    if (!string.IsNullOrEmpty(MiddleName))
                        s += " " + MiddleName.Substring(0, 1) + ".";
                }

                // The ID number is always appended last when present, after the same conditional
                // separator.
                if (!string.IsNullOrEmpty(IdNumber))
                {
                    if (s != "")
                    {
                        s += ", ";
                    }
                    s += IdNumber;
                }

                return s;
            }
        }

        /// <summary>
        /// JSONオブジェクト
        /// </summary>
        public Json.Object JsonObject
        {
            get
            {
                Json.Object jObj = new Json.Object();
                // The Json.Object constructor requires this "#Type" value to equal the class's
                // full name.
                jObj.Set("#Type", GetType().FullName);
                jObj.Set(FirstNameKey, FirstName);
                jObj.Set(LastNameKey, LastName);
                jObj.Set(IdNumberKey, IdNumber);
                jObj.Set(CompanyKey, Company);
                jObj.Set(LocationKey, Location);
                jObj.Set(PeopleNoteKey, PeopleNote);
                jObj.Set(Custom1LabelKey, Custom1Label);
                jObj.Set(Custom1DataKey, Custom1Data);
                jObj.Set(Custom2LabelKey, Custom2Label);
                jObj.Set(Custom2DataKey, Custom2Data);
                jObj.Set(Custom3LabelKey, Custom3Label);
                jObj.Set(Custom3DataKey, Custom3Data);
                jObj.Set(Custom4LabelKey, Custom4Label);
                jObj.Set(Custom4DataKey, Custom4Data);
                // The two flags are written as bools, and the constructor reads them back with
                // AsBool.
                jObj.Set(InactiveKey, Inactive);
                jObj.Set(MiddleNameKey, MiddleName);
                jObj.Set(MedicalClearanceKey, MedicalClearance);
                jObj.Set(TestDateKey, TestDate);
                jObj.Set(DueDateKey, DueDate);
                return jObj;
            }
        }

        #region コンストラクタ

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public People()
        {

        }

        /// <summary>
        /// JSONからのコンストラクタ
        /// </summary>
        /// <param name="jObj">JSONオブジェクト</param>
        /// <exception cref="ArgumentException">不正な値です</exception>
        public People(Json.Object jObj)
        {
            // Checks the type first, so a Json.Object for another class throws ArgumentException
            // with parameter name "#Type" before any entry is read.
            string type = jObj["#Type"].AsString;
            if (GetType().FullName != type)
            {
                throw new ArgumentException("Invalid", "#Type");
            }

            // 設定ファイルより取得
            string firstName_Str = Utils.Cap(jObj[FirstNameKey].AsString, FirstName_MaxLen);
            string lastName_Str = Utils.Cap(jObj[LastNameKey].AsString, LastName_MaxLen);
            string idNumber_Str = Utils.Cap(jObj[IdNumberKey].AsString, IdNumber_MaxLen);
            string company_Str = Utils.Cap(jObj[CompanyKey].AsString, Company_MaxLen);
            string location_Str = Utils.Cap(jObj[LocationKey].AsString, Location_MaxLen);
            string peopleNote_Str = Utils.Cap(jObj[PeopleNoteKey].AsString, PeopleNote_MaxLen);
            string custom1Label_Str = Utils.Cap(jObj[Custom1LabelKey].AsString, CustomLabel_MaxLen);
            string custom1Data_Str = Utils.Cap(jObj[Custom1DataKey].AsString, CustomData_MaxLen);
            string custom2Label_Str = Utils.Cap(jObj[Custom2LabelKey].AsString, CustomLabel_MaxLen);
            string custom2Data_Str = Utils.Cap(jObj[Custom2DataKey].AsString, CustomData_MaxLen);
            string custom3Label_Str = Utils.Cap(jObj[Custom3LabelKey].AsString, CustomLabel_MaxLen);
            string custom3Data_Str = Utils.Cap(jObj[Custom3DataKey].AsString, CustomData_MaxLen);
            string custom4Label_Str = Utils.Cap(jObj[Custom4LabelKey].AsString, CustomLabel_MaxLen);
            string custom4Data_Str = Utils.Cap(jObj[Custom4DataKey].AsString, CustomData_MaxLen);
            // AsBool yields a nullable bool, and a null result becomes false, so a missing or
            // non-bool flag entry reads as inactive = false.
            bool inactive_bool = jObj[InactiveKey].AsBool ?? false;
            string middleName_Str = Utils.Cap(jObj[MiddleNameKey].AsString, MiddleName_MaxLen);
            bool medicalClearance_bool = jObj[MedicalClearanceKey].AsBool ?? false;
            // The dates go through Utils.CapDateTime with an empty second argument instead of a
            // MaxLen value.
            string testDate_Str = Utils.CapDateTime(jObj[TestDateKey].AsString, "");
            string dueDate_Str = Utils.CapDateTime(jObj[DueDateKey].AsString, "");

            // プロパティへ設定する
            this.FirstName = firstName_Str;
            this.LastName = lastName_Str;
            this.IdNumber = idNumber_Str;
            this.Company = company_Str;
            this.Location = location_Str;
            this.PeopleNote = peopleNote_Str;
            this.Custom1Label = custom1Label_Str;
            this.Custom1Data = custom1Data_Str;
            this.Custom2Label = custom2Label_Str;
            this.Custom2Data = custom2Data_Str;
            this.Custom3Label = custom3Label_Str;
            this.Custom3Data = custom3Data_Str;
            this.Custom4Label = custom4Label_Str;
            this.Custom4Data = custom4Data_Str;
            this.Inactive = inactive_bool;
            this.MiddleName = middleName_Str;
            this.MedicalClearance = medicalClearance_bool;
            this.TestDate = testDate_Str;
            this.DueDate = dueDate_Str;
        }
        #endregion
    }
}
