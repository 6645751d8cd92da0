using System;
using System.Collections.Generic;

namespace MaskFit.Models.Database {
	/// <summary>
	/// A list row copied from a People at construction, so later edits to that People do not reach
	/// it. DisplayName repeats People.DisplayName and must stay in step with it.
	/// </summary>
	public class DisplayPeople {
		public int OriginalIndex { get; set; }
		public string FirstName { get; set; }
		public string MiddleName { get; set; }
		public string LastName { get; set; }
		public string IdNumber { get; set; }
		public string Company { get; set; }
		public string DisplayMedicalClearance { get; set; }
		public string DueDate { get; set; }
		public string TestDate { get; set; }
		public string PeopleNote { get; set; }
		public string DisplayName {
			get {
				string displayName = "";
				if (!string.IsNullOrEmpty(LastName)) { displayName += LastName; }
				if (!string.IsNullOrEmpty(FirstName)) {
					if (displayName != "") { displayName += ", "; }
					displayName += FirstName;
					if (!string.IsNullOrEmpty(MiddleName)){ displayName += " " + MiddleName.Substring(0, 1) + "."; }
				}
				if (!string.IsNullOrEmpty(IdNumber)) {
					if(displayName != "") { displayName += ", "; }
					displayName += IdNumber;
				}
				return displayName;
			}
		}
		public DisplayPeople(int index, People p, List<FitTest> fitTestList) {
			OriginalIndex = index;
			FirstName = p.FirstName;
			MiddleName = p.MiddleName;
			LastName = p.LastName;
			IdNumber = p.IdNumber;
			Company = p.Company;
			DisplayMedicalClearance = p.DisplayMedicalClearance;
			PeopleNote = p.PeopleNote;
			// The last matching entry in list order wins, not the latest by date. A row with a
			// null IdNumber matches nothing and gets empty dates.
			FitTest ft = fitTestList.FindLast(obj => (obj != null && IdNumber != null && IdNumber == obj.IdNumber));
			if(ft == null) {
				DueDate = String.Empty;
				TestDate = String.Empty;
			} else {
				// Dates are formatted with the date format current at construction, so rows built
				// earlier keep the old format.
				Settings.Settings settings = Settings.Settings.Instance;
				DueDate = DateTimeUtil.MFDateToDisplayDate(ft.DueDate, settings.DateAndTime.DateFormat);
				TestDate = DateTimeUtil.MFDateToDisplayDate(ft.TestDate, settings.DateAndTime.DateFormat);
			}
		}
		public DisplayPeople() {
			// -1 is not a valid list index, and every string starts empty rather than null.
			OriginalIndex = -1;
			FirstName = "";
			MiddleName = "";
			LastName = "";
			IdNumber = "";
			Company = "";
			DisplayMedicalClearance = "";
			DueDate = "";
			TestDate = "";
			PeopleNote = "";
		}
	}
}
