/*
 * Models one person record and converts it to and from a JSON Object. The record holds names, an
 * ID, company, location, a note, four custom label/data pairs, inactive and medical-clearance
 * flags, and test and due dates. The JSON constructor rejects input whose "#Type" differs from the
 * runtime class name. It then runs each text value through Utils.Cap or Utils.CapDateTime, turns
 * null flags into false and assigns the properties. JsonObject writes every key back along with
 * "#Type". DisplayName, FullName and DisplayMedicalClearance build display strings from the stored
 * fields.
 */
using System;
using System.Collections.Generic;
using MaskFit.Models.Json;
using MaskFit.Models.Settings;
using MaskFit.Common;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Database {
	public class People: ObjectConvertible {
		public const string ListKey = "People_Data";
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string IdNumber { get; set; }
		public string Company { get; set; }
		public string Location { get; set; }
		public string PeopleNote { get; set; }
		public string Custom1Label { get; set; }
		public string Custom1Data { get; set; }
		public string Custom2Label { get; set; }
		public string Custom2Data { get; set; }
		public string Custom3Label { get; set; }
		public string Custom3Data { get; set; }
		public string Custom4Label { get; set; }
		public string Custom4Data { get; set; }
		public bool Inactive { get; set; }
		public string MiddleName { get; set; }
		public bool MedicalClearance { get; set; }
		public string TestDate { get; set; }
		public string DueDate { get; set; }

		public const string FirstNameKey = "FirstName";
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

		public const int FirstName_MaxLen = 32;
		public const int LastName_MaxLen = 32;
		public const int IdNumber_MaxLen = 32;
		public const int Company_MaxLen = 32;
		public const int Location_MaxLen = 32;
		public const int PeopleNote_MaxLen = 128;
		/// <summary>
		/// Custom.CustomLabel_MaxLen takes the larger of these two limits, so changing either one
		/// can change the Custom label cap too.
		/// </summary>
		public const int CustomLabel_MaxLen = 32;
		public const int CustomData_MaxLen = 32;
		public const int MiddleName_MaxLen = 32;

		/// <summary>
		/// Unlike Custom's parameterless constructor, this leaves every string property null. The
		/// display properties test with IsNullOrEmpty, so they cope with that.
		/// </summary>
		public People() {}

		public People(Object jObj): base() {
			string type = jObj["#Type"].AsString;
			// Only an exact match with the runtime class's full name is accepted; otherwise an
			// ArgumentException naming "#Type" is thrown.
			if (this.GetType().FullName != type) {
				throw new ArgumentException("Invalid", "#Type");
			}
			string firstName = Utils.Cap(jObj[FirstNameKey].AsString, FirstName_MaxLen);
			string lastName = Utils.Cap(jObj[LastNameKey].AsString, LastName_MaxLen);
			string idNumber = Utils.Cap(jObj[IdNumberKey].AsString, IdNumber_MaxLen);
			string company = Utils.Cap(jObj[CompanyKey].AsString, Company_MaxLen);
			string location = Utils.Cap(jObj[LocationKey].AsString, Location_MaxLen);
			string peopleNote = Utils.Cap(jObj[PeopleNoteKey].AsString, PeopleNote_MaxLen);
			string custom1Label = Utils.Cap(jObj[Custom1LabelKey].AsString, CustomLabel_MaxLen);
			string custom1Data = Utils.Cap(jObj[Custom1DataKey].AsString, CustomData_MaxLen);
			string custom2Label = Utils.Cap(jObj[Custom2LabelKey].AsString, CustomLabel_MaxLen);
			string custom2Data = Utils.Cap(jObj[Custom2DataKey].AsString, CustomData_MaxLen);
			string custom3Label = Utils.Cap(jObj[Custom3LabelKey].AsString, CustomLabel_MaxLen);
			string custom3Data = Utils.Cap(jObj[Custom3DataKey].AsString, CustomData_MaxLen);
			string custom4Label = Utils.Cap(jObj[Custom4LabelKey].AsString, CustomLabel_MaxLen);
			string custom4Data = Utils.Cap(jObj[Custom4DataKey].AsString, CustomData_MaxLen);
			// A null from AsBool becomes false, so the flag always ends up with a definite value.
			bool inactive = jObj[InactiveKey].AsBool ?? false;
			string middleName = Utils.Cap(jObj[MiddleNameKey].AsString, MiddleName_MaxLen);
			bool medicalClearance = jObj[MedicalClearanceKey].AsBool ?? false;
			// Dates go through Utils.CapDateTime instead of a length cap, with an empty string as
			// its second argument.
			string testDate = Utils.CapDateTime(jObj[TestDateKey].AsString, "");
			string dueDate = Utils.CapDateTime(jObj[DueDateKey].AsString, "");
			FirstName = firstName;
			LastName = lastName;
			IdNumber = idNumber;
			Company = company;
			Location = location;
			PeopleNote = peopleNote;
			Custom1Label = custom1Label;
			Custom1Data = custom1Data;
			Custom2Label = custom2Label;
			Custom2Data = custom2Data;
			Custom3Label = custom3Label;
			Custom3Data = custom3Data;
			Custom4Label = custom4Label;
			Custom4Data = custom4Data;
			Inactive = inactive;
			MiddleName = middleName;
			MedicalClearance = medicalClearance;
			TestDate = testDate;
			DueDate = dueDate;
		}

		public Object JsonObject {
			get {
				Object jObj = new Object();
				jObj.Set("#Type", this.GetType().FullName);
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
				// Booleans are written as booleans, matching the AsBool reads in the constructor.
				jObj.Set(InactiveKey, Inactive);
				jObj.Set(MiddleNameKey, MiddleName);
				jObj.Set(MedicalClearanceKey, MedicalClearance);
				jObj.Set(TestDateKey, TestDate);
				jObj.Set(DueDateKey, DueDate);
				return jObj;
			}
		}

		public const string DisplayTrue = "        ✓";
		public const string DisplayFalse = "";

		/// <summary>
		/// Shows DisplayTrue for a cleared person and an empty string otherwise.
		/// </summary>
		public string DisplayMedicalClearance { get { return MedicalClearance ? DisplayTrue : DisplayFalse; } }
		/// <summary>
		/// Builds "Last, First M., Id", skipping empty parts and their separators. The middle
		/// initial appears only when FirstName is present. For LastName "Doe", FirstName "Jane",
		/// MiddleName "Ann" and IdNumber "42", the result is "Doe, Jane A., 42". With only IdNumber
		/// "42", it is "42".
		/// </summary>
		public string DisplayName {
			get {
				string displayName = "";
				if (!string.IsNullOrEmpty(LastName)) { displayName += LastName; }
				if (!string.IsNullOrEmpty(FirstName)) {
					if (displayName != "") { displayName += ", "; }
					displayName += FirstName;
					if (!string.IsNullOrEmpty(MiddleName)){
						// The IsNullOrEmpty check guarantees at least one character for
						// Substring(0, 1).
						displayName += " " + MiddleName.Substring(0, 1) + ".";
					}
				}
				if (!string.IsNullOrEmpty(IdNumber)) {
					if(displayName != "") { displayName += ", "; }
					displayName += IdNumber;
				}
				return displayName;
			}
		}
		/// <summary>
		/// Joins first, middle and last name with single spaces, then trims, so a missing first
		/// name leaves no leading space. For example, FirstName empty, MiddleName "Ann" and
		/// LastName "Doe" gives "Ann Doe". An empty middle or last name adds nothing.
		/// </summary>
		public string FullName {
			get {
				string name = "";
				if (!string.IsNullOrEmpty(FirstName)) { name += FirstName; }
				if (!string.IsNullOrEmpty(MiddleName)){ name += " " + MiddleName; }
				if (!string.IsNullOrEmpty(LastName)) { name += " " + LastName; }
				return name.Trim();
			}
		}
	}
}
