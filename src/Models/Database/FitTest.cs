/*
 * Holds one respirator fit test record: who was tested, with which respirator and protocol, the
 * results of up to twelve exercise steps, and overall results. The record is written to a flat
 * Json.Object by JsonObject and rebuilt by the Json.Object constructor. The constructor checks a
 * type tag, bounds or length-caps most fields through Utils.Cap, and fills defaults for missing
 * values. The three CopyFrom overloads fill groups of fields from People, Respirator and Protocol
 * records. DisplayName, FullName and CreateDigest build text for the user from the same fields.
 * The numbered step properties and the loops all share the private _step array.
 */
using System;
using System.Text;
using MaskFit.Common;
using MaskFit.Models.Settings;
using MaskFit.Tasks;
using MaskFit.Properties;

namespace MaskFit.Models.Database
{
    /// <summary>
    /// Persistence is a round trip through this class: JsonObject writes every field under the key
    /// constants below, and the Json.Object constructor reads them back by the same keys. A new
    /// field needs a key constant, a line in JsonObject and a read in the constructor, or it is
    /// lost on reload.
    /// </summary>
    public class FitTest : Json.ObjectConvertible
    {
        public const string ListKey = "FitTest_Data";

        /// <summary>
        /// Length limits take effect only when a record is loaded through the Json constructor,
        /// where each string passes through Utils.Cap with its limit. Property setters and CopyFrom
        /// assign values without checking them against these limits.
        /// </summary>
        public const int Operator_MaxLen = 32;
        public const int FirstName_MaxLen = 32;
        public const int LastName_MaxLen = 32;
        public const int IdNumber_MaxLen = 32;
        public const int Company_MaxLen = 32;
        public const int Location_MaxLen = 32;
        public const int PeopleNote_MaxLen = 128;
        public const int Manufacturer_MaxLen = 32;
        public const int Model_MaxLen = 32;
        public const int MaskStyle_MaxLen = 32;
        public const int MaskSize_MaxLen = 32;
        public const int Approval_MaxLen = 32;
        public const int Description_MaxLen = 128;
        public const int ProtocolName_MaxLen = 35;
        public const int ProtocolModel_MaxLen = 32;
        /// <summary>
        /// Each Min/Max pair is passed as the bounds to Utils.Cap when the matching integer field
        /// is read from JSON. For example, AmbientPurge is read with bounds 4 and 25. Values set
        /// directly on the properties are not checked against these bounds.
        /// </summary>
        public const int AmbientPurge_Min = 4;
        public const int AmbientPurge_Max = 25;
        public const int AmbientSample_Min = 5;
        public const int AmbientSample_Max = 99;
        public const int MaskPurge_Min = 11;
        public const int MaskPurge_Max = 25;

        public const int MiddleName_MaxLen = 32;


        /// <summary>
        /// These strings are the JSON property names of stored records. Renaming one means existing
        /// stored records no longer supply that field, and the constructor falls back to its
        /// default for it.
        /// </summary>
        public const string TestDateKey = "TestDate";
        public const string TestTimeKey = "TestTime";
        public const string DueDateKey = "DueDate";
        public const string OperatorKey = "Operator";
        public const string FirstNameKey = "FirstName";
        public const string LastNameKey = "LastName";
        public const string IdNumberKey = "IdNumber";
        public const string CompanyKey = "Company";
        public const string LocationKey = "Location";
        public const string PeopleNoteKey = "PeopleNote";
        public const string ManufacturerKey = "Manufacturer";
        public const string ModelKey = "Model";
        public const string MaskStyleKey = "MaskStyle";
        public const string MaskSizeKey = "MaskSize";
        public const string ApprovalKey = "Approval";
        public const string FitFactorPassLevelKey = "FitFactorPassLevel";
        public const string DescriptionKey = "Description";
        public const string ProtocolNameKey = "ProtocolName";
        public const string ProtocolModelKey = "ProtocolModel";
        public const string AmbientPurgeKey = "AmbientPurge";
        public const string AmbientSampleKey = "AmbientSample";
        public const string MaskPurgeKey = "MaskPurge";



        public const string MiddleNameKey = "MiddleName";
        /// <summary>
        /// Prefixes for the per-step keys. JsonObject and the constructor join a prefix with a
        /// 1-based step number, so ExerciseNKey plus 1 gives "Exercise1". That is why the prefixes
        /// must stay in step with the numbered key constants below.
        /// </summary>
        public const string ExerciseNKey = "Exercise";
        public const string MaskSampleNKey = "MaskSample";
        public const string ExcludeNKey = "Exclude";
        public const string FitFactorNKey = "FitFactor";
        public const string PassNKey = "Pass";

        /// <summary>
        /// A step's MaskSample is read from JSON with bounds 10 and 99. Its Exercise name is capped
        /// at 32 characters.
        /// </summary>
        public const int Exercise_MaxLen = 32;
        public const int MaskSample_Min = 10;
        public const int MaskSample_Max = 99;
        /// <summary>
        /// Each numbered key spells out a prefix plus a step number: Exercise1Key equals
        /// ExerciseNKey + "1". The loops in JsonObject and the constructor build the same strings
        /// at run time, so these constants and the prefixes must agree.
        /// </summary>
        public const string Exercise1Key = "Exercise1";
        public const string MaskSample1Key = "MaskSample1";
        public const string Exclude1Key = "Exclude1";
        public const string FitFactor1Key = "FitFactor1";
        public const string Pass1Key = "Pass1";

        public const string Exercise2Key = "Exercise2";
        public const string MaskSample2Key = "MaskSample2";
        public const string Exclude2Key = "Exclude2";
        public const string FitFactor2Key = "FitFactor2";
        public const string Pass2Key = "Pass2";
        public const string Exercise3Key = "Exercise3";
        public const string MaskSample3Key = "MaskSample3";
        public const string Exclude3Key = "Exclude3";
        public const string FitFactor3Key = "FitFactor3";
        public const string Pass3Key = "Pass3";
        public const string Exercise4Key = "Exercise4";
        public const string MaskSample4Key = "MaskSample4";
        public const string Exclude4Key = "Exclude4";
        public const string FitFactor4Key = "FitFactor4";
        public const string Pass4Key = "Pass4";
        public const string Exercise5Key = "Exercise5";
        public const string MaskSample5Key = "MaskSample5";
        public const string Exclude5Key = "Exclude5";
        public const string FitFactor5Key = "FitFactor5";
        public const string Pass5Key = "Pass5";
        public const string Exercise6Key = "Exercise6";
        public const string MaskSample6Key = "MaskSample6";
        public const string Exclude6Key = "Exclude6";
        public const string FitFactor6Key = "FitFactor6";
        public const string Pass6Key = "Pass6";
        public const string Exercise7Key = "Exercise7";
        public const string MaskSample7Key = "MaskSample7";
        public const string Exclude7Key = "Exclude7";
        public const string FitFactor7Key = "FitFactor7";
        public const string Pass7Key = "Pass7";
        public const string Exercise8Key = "Exercise8";
        public const string MaskSample8Key = "MaskSample8";
        public const string Exclude8Key = "Exclude8";
        public const string FitFactor8Key = "FitFactor8";
        public const string Pass8Key = "Pass8";
        public const string Exercise9Key = "Exercise9";
        public const string MaskSample9Key = "MaskSample9";
        public const string Exclude9Key = "Exclude9";
        public const string FitFactor9Key = "FitFactor9";
        public const string Pass9Key = "Pass9";
        public const string Exercise10Key = "Exercise10";
        public const string MaskSample10Key = "MaskSample10";
        public const string Exclude10Key = "Exclude10";
        public const string FitFactor10Key = "FitFactor10";
        public const string Pass10Key = "Pass10";
        public const string Exercise11Key = "Exercise11";
        public const string MaskSample11Key = "MaskSample11";
        public const string Exclude11Key = "Exclude11";
        public const string FitFactor11Key = "FitFactor11";
        public const string Pass11Key = "Pass11";
        public const string Exercise12Key = "Exercise12";
        public const string MaskSample12Key = "MaskSample12";
        public const string Exclude12Key = "Exclude12";
        public const string FitFactor12Key = "FitFactor12";
        public const string Pass12Key = "Pass12";

        /// <summary>
        /// Period is read with bounds 1 and 99. SerialNumber is capped at 9 characters. Custom
        /// labels and data are each capped at 32 characters.
        /// </summary>
        public const int Period_Min = 1;
        public const int Period_Max = 99;
        public const int SerialNumber_MaxLen = 9;
        public const int CustomLabel_MaxLen = 32;
        public const int CustomData_MaxLen = 32;

        /// <summary>
        /// Algorithm is read with bounds 0 and 1. Uses2AmbientSamples compares the stored value
        /// with Protocol.Algorithm_Use2Samples.
        /// </summary>
        public const int Algorithm_Min = 0;
        public const int Algorithm_Max = 1;

        /// <summary>
        /// Keys for the summary and custom fields. They are written after the twelve steps in
        /// JsonObject and read after them in the constructor.
        /// </summary>
        public const string PeriodKey = "Period";
        public const string AverageAmbientKey = "AverageAmbient";
        public const string OverallFitFactorKey = "OverallFitFactor";
        public const string OverallPassKey = "OverallPass";
        public const string SerialNumberKey = "SerialNumber";
        public const string ClassKey = "Class";
        public const string Custom1LabelKey = "Custom1Label";
        public const string Custom1DataKey = "Custom1Data";
        public const string Custom2LabelKey = "Custom2Label";
        public const string Custom2DataKey = "Custom2Data";
        public const string Custom3LabelKey = "Custom3Label";
        public const string Custom3DataKey = "Custom3Data";
        public const string Custom4LabelKey = "Custom4Label";
        public const string Custom4DataKey = "Custom4Data";
        public const string AlgorithmKey = "Algorithm";


        // Time and Date
        public string TestDate{ get; set; }
        
        /// <summary>
        /// When loaded, TestTime passes through Utils.CapTime with a fixed default time string.
        /// TestDate likewise passes through Utils.CapDateTime with a fixed default date-time
        /// string.
        /// </summary>
        public string TestTime{ get; set; }
        
        /// <summary>
        /// When loaded, DueDate passes through Utils.CapDate with a fixed default date string.
        /// CreateDigest formats it with the user's date format through
        /// DateTimeUtil.MFDateToDisplayDate.
        /// </summary>
        public string DueDate{ get; set; }

        // Operator
        public string Operator{ get; set; }

        // People
        public string FirstName{ get; set; }
        
        /// <summary>
        /// LastName comes first in DisplayName and FullName, ahead of FirstName and a comma.
        /// </summary>
        public string LastName{ get; set; }
        
        public string IdNumber{ get; set; }
        
        public string Company{ get; set; }
        
        public string Location{ get; set; }
        
        public string PeopleNote{ get; set; }

        // Respirator
        public string Manufacturer{ get; set; }
        
        public string Model{ get; set; }
        
        public string MaskStyle{ get; set; }
        
        public string MaskSize{ get; set; }
        
        public string Approval{ get; set; }
        
        /// <summary>
        /// FitFactorPassLevel is copied from a Respirator by CopyFrom. It reads as 0 when the JSON
        /// value is missing.
        /// </summary>
        public double FitFactorPassLevel{ get; set; }
        
        public string Description{ get; set; }

        // Protocol
        public string ProtocolName{ get; set; }

        public string ProtocolModel{ get; set; }

        /// <summary>
        /// AmbientPurge, AmbientSample and MaskPurge are copied from a Protocol. They are written
        /// to JSON as doubles and read back as integers within their Min/Max bounds.
        /// </summary>
        public int AmbientPurge{ get; set; }

        public int AmbientSample{ get; set; }

        public int MaskPurge{ get; set; }



        /// <summary>
        /// DisplayName and FullName use only the first character of MiddleName as an initial.
        /// CreateDigest prints it in full.
        /// </summary>
        public string MiddleName{ get; set; }

        // We modify the children's content not the list itself.
        // Only the getter method is defined.
        public FitTestStep[] Step {
            // The returned array is the same _step instance that Exercise1…Pass12 read and write.
            // Editing Step[0].Exercise is therefore the same as setting Exercise1.
            get { return _step; }
        }

        /// <summary>
        /// Exercise1 through Pass12 forward to fields of _step[0] through _step[11]. They give each
        /// step value a flat, numbered property name that matches the flat JSON keys.
        /// </summary>
        public string Exercise1 {
            get{ return _step[0].Exercise; }
            set{ _step[0].Exercise = value; }
        }

        public int MaskSample1 {
            get{ return _step[0].MaskSample; }
            set{ _step[0].MaskSample = value; }
        }

        public bool Exclude1 {
            get{ return _step[0].Exclude; }
            set{ _step[0].Exclude = value; }
        }

        public double FitFactor1 {
            get{ return _step[0].FitFactor; }
            set{ _step[0].FitFactor = value; }
        }

        public bool Pass1 {
            get{ return _step[0].Pass; }
            set{ _step[0].Pass = value; }
        }


        /// <summary>
        /// Second step, at _step index 1. Each numbered group N uses index N−1.
        /// </summary>
        public string Exercise2 {
            get{ return _step[1].Exercise; }
            set{ _step[1].Exercise = value; }
        }

        public int MaskSample2 {
            get{ return _step[1].MaskSample; }
            set{ _step[1].MaskSample = value; }
        }

        public bool Exclude2 {
            get{ return _step[1].Exclude; }
            set{ _step[1].Exclude = value; }
        }

        public double FitFactor2 {
            get{ return _step[1].FitFactor; }
            set{ _step[1].FitFactor = value; }
        }

        public bool Pass2 {
            get{ return _step[1].Pass; }
            set{ _step[1].Pass = value; }
        }

        public string Exercise3 {
            get{ return _step[2].Exercise; }
            set{ _step[2].Exercise = value; }
        }

        public int MaskSample3 {
            get{ return _step[2].MaskSample; }
            set{ _step[2].MaskSample = value; }
        }

        public bool Exclude3 {
            get{ return _step[2].Exclude; }
            set{ _step[2].Exclude = value; }
        }

        public double FitFactor3 {
            get{ return _step[2].FitFactor; }
            set{ _step[2].FitFactor = value; }
        }

        public bool Pass3 {
            get{ return _step[2].Pass; }
            set{ _step[2].Pass = value; }
        }

        public string Exercise4 {
            get{ return _step[3].Exercise; }
            set{ _step[3].Exercise = value; }
        }

        public int MaskSample4 {
            get{ return _step[3].MaskSample; }
            set{ _step[3].MaskSample = value; }
        }

        public bool Exclude4 {
            get{ return _step[3].Exclude; }
            set{ _step[3].Exclude = value; }
        }

        public double FitFactor4 {
            get{ return _step[3].FitFactor; }
            set{ _step[3].FitFactor = value; }
        }

        public bool Pass4 {
            get{ return _step[3].Pass; }
            set{ _step[3].Pass = value; }
        }

        public string Exercise5 {
            get{ return _step[4].Exercise; }
            set{ _step[4].Exercise = value; }
        }

        public int MaskSample5 {
            get{ return _step[4].MaskSample; }
            set{ _step[4].MaskSample = value; }
        }

        public bool Exclude5 {
            get{ return _step[4].Exclude; }
            set{ _step[4].Exclude = value; }
        }

        public double FitFactor5 {
            get{ return _step[4].FitFactor; }
            set{ _step[4].FitFactor = value; }
        }

        public bool Pass5 {
            get{ return _step[4].Pass; }
            set{ _step[4].Pass = value; }
        }

        public string Exercise6 {
            get{ return _step[5].Exercise; }
            set{ _step[5].Exercise = value; }
        }

        public int MaskSample6 {
            get{ return _step[5].MaskSample; }
            set{ _step[5].MaskSample = value; }
        }

        public bool Exclude6 {
            get{ return _step[5].Exclude; }
            set{ _step[5].Exclude = value; }
        }

        public double FitFactor6 {
            get{ return _step[5].FitFactor; }
            set{ _step[5].FitFactor = value; }
        }

        public bool Pass6 {
            get{ return _step[5].Pass; }
            set{ _step[5].Pass = value; }
        }

        public string Exercise7 {
            get{ return _step[6].Exercise; }
            set{ _step[6].Exercise = value; }
        }

        public int MaskSample7 {
            get{ return _step[6].MaskSample; }
            set{ _step[6].MaskSample = value; }
        }

        public bool Exclude7 {
            get{ return _step[6].Exclude; }
            set{ _step[6].Exclude = value; }
        }

        public double FitFactor7 {
            get{ return _step[6].FitFactor; }
            set{ _step[6].FitFactor = value; }
        }

        public bool Pass7 {
            get{ return _step[6].Pass; }
            set{ _step[6].Pass = value; }
        }

        public string Exercise8 {
            get{ return _step[7].Exercise; }
            set{ _step[7].Exercise = value; }
        }

        public int MaskSample8 {
            get{ return _step[7].MaskSample; }
            set{ _step[7].MaskSample = value; }
        }

        public bool Exclude8 {
            get{ return _step[7].Exclude; }
            set{ _step[7].Exclude = value; }
        }

        public double FitFactor8 {
            get{ return _step[7].FitFactor; }
            set{ _step[7].FitFactor = value; }
        }

        public bool Pass8 {
            get{ return _step[7].Pass; }
            set{ _step[7].Pass = value; }
        }

        public string Exercise9 {
            get{ return _step[8].Exercise; }
            set{ _step[8].Exercise = value; }
        }

        public int MaskSample9 {
            get{ return _step[8].MaskSample; }
            set{ _step[8].MaskSample = value; }
        }

        public bool Exclude9 {
            get{ return _step[8].Exclude; }
            set{ _step[8].Exclude = value; }
        }

        public double FitFactor9 {
            get{ return _step[8].FitFactor; }
            set{ _step[8].FitFactor = value; }
        }

        public bool Pass9 {
            get{ return _step[8].Pass; }
            set{ _step[8].Pass = value; }
        }

        public string Exercise10 {
            get{ return _step[9].Exercise; }
            set{ _step[9].Exercise = value; }
        }

        public int MaskSample10 {
            get{ return _step[9].MaskSample; }
            set{ _step[9].MaskSample = value; }
        }

        public bool Exclude10 {
            get{ return _step[9].Exclude; }
            set{ _step[9].Exclude = value; }
        }

        public double FitFactor10 {
            get{ return _step[9].FitFactor; }
            set{ _step[9].FitFactor = value; }
        }

        public bool Pass10 {
            get{ return _step[9].Pass; }
            set{ _step[9].Pass = value; }
        }

        public string Exercise11 {
            get{ return _step[10].Exercise; }
            set{ _step[10].Exercise = value; }
        }

        public int MaskSample11 {
            get{ return _step[10].MaskSample; }
            set{ _step[10].MaskSample = value; }
        }

        public bool Exclude11 {
            get{ return _step[10].Exclude; }
            set{ _step[10].Exclude = value; }
        }

        public double FitFactor11 {
            get{ return _step[10].FitFactor; }
            set{ _step[10].FitFactor = value; }
        }

        public bool Pass11 {
            get{ return _step[10].Pass; }
            set{ _step[10].Pass = value; }
        }

        public string Exercise12 {
            get{ return _step[11].Exercise; }
            set{ _step[11].Exercise = value; }
        }

        public int MaskSample12 {
            get{ return _step[11].MaskSample; }
            set{ _step[11].MaskSample = value; }
        }

        public bool Exclude12 {
            get{ return _step[11].Exclude; }
            set{ _step[11].Exclude = value; }
        }

        public double FitFactor12 {
            get{ return _step[11].FitFactor; }
            set{ _step[11].FitFactor = value; }
        }

        public bool Pass12 {
            get{ return _step[11].Pass; }
            set{ _step[11].Pass = value; }
        }


        /// <summary>
        /// Period is copied from a Protocol. It is read from JSON with bounds 1 and 99.
        /// </summary>
        public int Period{ get; set; }
        public double AverageAmbient{ get; set; }
        public double OverallFitFactor{ get; set; }
        public bool OverallPass{ get; set; }
        public string SerialNumber{ get; set; }
        /// <summary>
        /// Class is copied from a Respirator. CreateDigest passes it to FitFactor.SimpleFormat when
        /// AF9Model is true.
        /// </summary>
        public bool Class{ get; set; }

        /// <summary>
        /// If a stored record lacks a custom label, the constructor uses the key name itself, such
        /// as "Custom1Label", as the label.
        /// </summary>
        public string Custom1Label{ get; set; }

        public string Custom1Data{ get; set; }

        public string Custom2Label{ get; set; }

        public string Custom2Data{ get; set; }

        public string Custom3Label{ get; set; }

        public string Custom3Data{ get; set; }

        public string Custom4Label{ get; set; }

        public string Custom4Data{ get; set; }

        /// <summary>
        /// Algorithm is copied from a Protocol and drives Uses2AmbientSamples.
        /// </summary>
        public int Algorithm{ get; set; }



        // This is the string displayed to the user. Not stored in the database. No need to call
        // a method to update the DB when changing a subfield.
        public string DisplayName {
            // The text is built from up to three parts joined by ", ": the last name, then the
            // first name with a middle initial, then the test date and time. Empty parts and their
            // separators are skipped. For example, LastName "Lee", FirstName "Ann" and MiddleName
            // "Marie" give "Lee, Ann M., " followed by the date. With only TestDate set, the
            // result is just the date with no leading comma.
            get {
            	string displayName = "";
            	
            	if(!string.IsNullOrEmpty(LastName)) {
            		displayName = LastName;
            	}
            	
            	if(!string.IsNullOrEmpty(FirstName)) {
            		if(displayName != "") {
            			displayName += ", ";
            		}
            		
            		displayName += FirstName;
            		
            		if(!string.IsNullOrEmpty(MiddleName)) {
            			// The IsNullOrEmpty check just above guarantees MiddleName has at least
            			// one character for Substring(0,1). The middle initial is added only when
            			// FirstName is present.
            			displayName += " " + MiddleName.Substring(0,1) + ".";
            		}
            	}
            	
            	if(!string.IsNullOrEmpty(TestDate)) {
            		// The date format is read from the global settings on each get. A change to
            		// the setting shows up the next time DisplayName is read, because nothing is
            		// cached.
            		string dateFormat = Settings.Settings.Instance.DateAndTime.DateFormat;
            		
            		if(displayName != "") {
            			displayName += ", ";
            		}
            		
            		// The time part uses "HH:mm", so seconds are dropped here. CreateDigest shows
            		// them with "HH:mm:ss".
            		displayName += DateTimeUtil.MFDateTimeToDisplayDateTime(TestDate, dateFormat, "HH:mm");
            	}
                	
                return displayName;
            }
        }


        public string FullName {
            // Builds the same name text as DisplayName, without the date. It returns an empty
            // string when both FirstName and LastName are empty, even if MiddleName is set.
            get {
            	string fullName = "";
            	
            	if(!string.IsNullOrEmpty(LastName)) {
            		fullName = LastName;
            	}
            	
            	if(!string.IsNullOrEmpty(FirstName)) {
            		if(fullName != "") {
            			fullName += ", ";
            		}
            		
            		fullName += FirstName;
            		
            		if(!string.IsNullOrEmpty(MiddleName)) {
            			fullName += " " + MiddleName.Substring(0,1) + ".";
            		}
            	}

                return fullName;
            }
        }

        public int ValidExerciseCount{
            // Counts steps up to the first one with an empty or null Exercise. For example, if
            // steps 1–3 have exercises and step 4 is empty, the result is 3, and any exercise in
            // steps 5–12 is ignored. It returns Protocol.MaxExerciseCount when no step is empty.
            get{
                // This loop, like the others over Step, relies on Protocol.MaxExerciseCount not
                // exceeding the twelve entries of _step.
                for(int i = 0; i < Protocol.MaxExerciseCount; i++){
                    if(string.IsNullOrEmpty(Step[i].Exercise)){
                        return i;
                    }
                }
                return Protocol.MaxExerciseCount;
            }
        }

        public Json.Object JsonObject {
            get {
                // A new Json.Object is built on each get, so changes made to the returned object
                // do not affect this record.
                Json.Object jObj = new Json.Object();

                // The "#Type" tag holds the runtime type's full name. The Json constructor rejects
                // any object whose tag differs from its own type's full name.
                jObj.Set("#Type", this.GetType().FullName);

                jObj.Set(TestDateKey, TestDate);
                jObj.Set(TestTimeKey, TestTime);
                jObj.Set(DueDateKey, DueDate);

                jObj.Set(OperatorKey, Operator);

                jObj.Set(FirstNameKey, FirstName);
                jObj.Set(MiddleNameKey, MiddleName);
                jObj.Set(LastNameKey, LastName);
                jObj.Set(IdNumberKey, IdNumber);
                jObj.Set(CompanyKey, Company);
                jObj.Set(LocationKey, Location);
                jObj.Set(PeopleNoteKey, PeopleNote);

                jObj.Set(ManufacturerKey, Manufacturer);
                jObj.Set(ModelKey, Model);
                jObj.Set(MaskStyleKey, MaskStyle);
                jObj.Set(MaskSizeKey, MaskSize);
                jObj.Set(ApprovalKey, Approval);
                jObj.Set(FitFactorPassLevelKey, FitFactorPassLevel);
                jObj.Set(DescriptionKey, Description);

                jObj.Set(ProtocolNameKey, ProtocolName);
                jObj.Set(ProtocolModelKey, ProtocolModel);
                // Integer fields are stored as doubles. The constructor reads them back with
                // AsDouble and passes them through Utils.Cap with their bounds to get ints.
                jObj.Set(AmbientPurgeKey, (double)AmbientPurge);
                jObj.Set(AmbientSampleKey, (double)AmbientSample);
                jObj.Set(MaskPurgeKey, (double)MaskPurge);

                // Flattens the steps into numbered keys, from 1 for Step[0] up to MaxExerciseCount
                // for the last step. All five values of each step are written, including FitFactor
                // and Pass.
                for (int i = 1; i <= Protocol.MaxExerciseCount; i++) {
                    jObj.Set(ExerciseNKey + i.ToString(), Step[i - 1].Exercise);
                    jObj.Set(MaskSampleNKey + i.ToString(), (double)Step[i - 1].MaskSample);
                    jObj.Set(ExcludeNKey + i.ToString(), Step[i - 1].Exclude);
                    jObj.Set(FitFactorNKey + i.ToString(), Step[i -1 ].FitFactor);
                    jObj.Set(PassNKey + i.ToString(), Step[i - 1].Pass);
                }

                jObj.Set(PeriodKey, (double)Period);
                jObj.Set(AverageAmbientKey, AverageAmbient);
                jObj.Set(OverallFitFactorKey, OverallFitFactor);
                jObj.Set(OverallPassKey, OverallPass);
                jObj.Set(SerialNumberKey, SerialNumber);
                jObj.Set(ClassKey, Class);

                jObj.Set(Custom1LabelKey, Custom1Label);
                jObj.Set(Custom1DataKey, Custom1Data);
                jObj.Set(Custom2LabelKey, Custom2Label);
                jObj.Set(Custom2DataKey, Custom2Data);
                jObj.Set(Custom3LabelKey, Custom3Label);
                jObj.Set(Custom3DataKey, Custom3Data);
                jObj.Set(Custom4LabelKey, Custom4Label);
                jObj.Set(Custom4DataKey, Custom4Data);

                jObj.Set(AlgorithmKey, (double)Algorithm);

                return jObj;
            }
        }

        /// <summary>
        /// The twelve step objects are created with the instance and never replaced. Both
        /// constructors and the CopyFrom(Protocol) overload change their contents in place.
        /// </summary>
        private FitTestStep[] _step = new FitTestStep[] {
            new FitTestStep(), new FitTestStep(), new FitTestStep(), new FitTestStep(),
            new FitTestStep(), new FitTestStep(), new FitTestStep(), new FitTestStep(),
            new FitTestStep(), new FitTestStep(), new FitTestStep(), new FitTestStep()
        };
        
        // Constructor
        public FitTest(){
        	
        }

        /// <summary>
        /// Rebuilds a record from JSON written by JsonObject. Each value is read into a local and
        /// fitted to its limit or default first; the properties are assigned at the end. Steps are
        /// the exception and are written into _step inside the loop.
        /// </summary>
        public FitTest(Json.Object jObj){
            // The type check runs before any field is read. A mismatched tag throws
            // ArgumentException naming "#Type", and no field is assigned.
            string type = jObj["#Type"].AsString;
            if(this.GetType().FullName != type){
                throw new ArgumentException("Invalid", "#Type");
            }

            // The date and time fields go through the Cap helpers with fixed default strings, used
            // for a missing or unacceptable stored value.
            string testDate = Utils.CapDateTime(jObj[TestDateKey].AsString, "1970-01-01 00:00:00");
            string testTime = Utils.CapTime(jObj[TestTimeKey].AsString, "00:00");
            string dueDate = Utils.CapDate(jObj[DueDateKey].AsString, "1970-01-01");

            string _Operator = Utils.Cap(jObj[OperatorKey].AsString, Operator_MaxLen);

            string firstName =Utils.Cap(jObj[FirstNameKey].AsString, FirstName_MaxLen);
            string middleName = Utils.Cap(jObj[MiddleNameKey].AsString, MiddleName_MaxLen);
            string lastName = Utils.Cap(jObj[LastNameKey].AsString, LastName_MaxLen);
            string idNumber = Utils.Cap(jObj[IdNumberKey].AsString, IdNumber_MaxLen);
            string company = Utils.Cap(jObj[CompanyKey].AsString, Company_MaxLen);
            string location = Utils.Cap(jObj[LocationKey].AsString, Location_MaxLen);
            string peopleNote = Utils.Cap(jObj[PeopleNoteKey].AsString, PeopleNote_MaxLen);

            string manufacturer = Utils.Cap(jObj[ManufacturerKey].AsString, Manufacturer_MaxLen);
            string model = Utils.Cap(jObj[ModelKey].AsString, Model_MaxLen);
            string maskStyle = Utils.Cap(jObj[MaskStyleKey].AsString, MaskStyle_MaxLen);
            string maskSize = Utils.Cap(jObj[MaskSizeKey].AsString, MaskSize_MaxLen);
            string approval = Utils.Cap(jObj[ApprovalKey].AsString, Approval_MaxLen);
            // Unbounded numbers and flags use ?? to replace a missing value with 0 or false.
            double fitFactorPassLevel = jObj[FitFactorPassLevelKey].AsDouble ?? 0;
            string description = Utils.Cap(jObj[DescriptionKey].AsString, Description_MaxLen);

            string protocolName = Utils.Cap(jObj[ProtocolNameKey].AsString, ProtocolName_MaxLen);
            string protocolModel = Utils.Cap(jObj[ProtocolModelKey].AsString, ProtocolModel_MaxLen);
            int ambientPurge = Utils.Cap(jObj[AmbientPurgeKey].AsDouble, AmbientPurge_Min, AmbientPurge_Max);
            int ambientSample = Utils.Cap(jObj[AmbientSampleKey].AsDouble, AmbientSample_Min, AmbientSample_Max);
            int maskPurge = Utils.Cap(jObj[MaskPurgeKey].AsDouble, MaskPurge_Min, MaskPurge_Max); 

            // Reads the numbered step keys in the same order JsonObject wrote them, with the same
            // 1-based numbering.
            for (int i = 1; i <= Protocol.MaxExerciseCount; i++) {
                string exercise = Utils.Cap(jObj[ExerciseNKey + i.ToString()].AsString, Exercise_MaxLen);
                int maskSampleTime = Utils.Cap(jObj[MaskSampleNKey + i.ToString()].AsDouble, MaskSample_Min, MaskSample_Max);
                bool exclude = jObj[ExcludeNKey + i.ToString()].AsBool ?? false;
                double fitFactor = jObj[FitFactorNKey + i.ToString()].AsDouble ?? 0;
                bool pass = jObj[PassNKey + i.ToString()].AsBool ?? false;
                // A missing exercise name becomes "" rather than null. That empty value ends the
                // count in ValidExerciseCount.
                Step[i - 1].Exercise = exercise ?? "";
                Step[i-1].MaskSample = maskSampleTime;
                Step[i-1].Exclude = exclude;
                Step[i - 1].FitFactor = fitFactor;
                Step[i-1].Pass = pass;
            }

            int period = Utils.Cap(jObj[PeriodKey].AsDouble, Period_Min, Period_Max);
            double averageAmbient = jObj[AverageAmbientKey].AsDouble ?? 0;
            double overallFitFactor = jObj[OverallFitFactorKey].AsDouble ?? 0;
            bool overallPass = jObj[OverallPassKey].AsBool ?? false;
            string serialNumber = Utils.Cap(jObj[SerialNumberKey].AsString, SerialNumber_MaxLen);
            bool _class = jObj[ClassKey].AsBool ?? false;
            string custom1Label = Utils.Cap(jObj[Custom1LabelKey].AsString, CustomLabel_MaxLen);
            // When the capped label is null, the key name is used in its place. For example,
            // custom1Label becomes "Custom1Label".
            if(custom1Label == null){
                custom1Label = Custom1LabelKey;
            }
            string custom1Data = Utils.Cap(jObj[Custom1DataKey].AsString, CustomData_MaxLen);
            // A null data value is replaced with a fixed placeholder literal.
            if(custom1Data == null){
                custom1Data = "Custom1DataA";
            }
            string custom2Label = Utils.Cap(jObj[Custom2LabelKey].AsString, CustomLabel_MaxLen);
            if(custom2Label == null){
                custom2Label = Custom2LabelKey;
            }
            string custom2Data = Utils.Cap(jObj[Custom2DataKey].AsString, CustomData_MaxLen);
            if(custom2Data == null){
                custom2Data = "Custom2DataA";
            }

            string custom3Label = Utils.Cap(jObj[Custom3LabelKey].AsString, CustomLabel_MaxLen);
            if(custom3Label == null){
                custom3Label = Custom3LabelKey;
            }
            string custom3Data = Utils.Cap(jObj[Custom3DataKey].AsString, CustomData_MaxLen);
            if(custom3Data == null){
                custom3Data = "Custom3DataA";
            }

            string custom4Label = Utils.Cap(jObj[Custom4LabelKey].AsString, CustomLabel_MaxLen);
            if(custom4Label == null){
                custom4Label = Custom4LabelKey;
            }
            string custom4Data = Utils.Cap(jObj[Custom4DataKey].AsString, CustomData_MaxLen);
            if(custom4Data == null){
                custom4Data = "Custom4DataA";
            }

            int algorithm = Utils.Cap(jObj[AlgorithmKey].AsDouble, Algorithm_Min, Algorithm_Max);

            // The properties are assigned only after every field has been read.
            this.TestDate = testDate;
            this.TestTime = testTime;
            this.DueDate = dueDate;

            this.Operator = _Operator;

            this.FirstName = firstName;
            this.MiddleName = middleName;
            this.LastName = lastName;
            this.IdNumber = idNumber;
            this.Company = company;
            this.Location = location;
            this.PeopleNote = peopleNote;

            this.Manufacturer = manufacturer;
            this.Model = model;
            this.MaskStyle = maskStyle;
            this.MaskSize = maskSize;
            this.Approval = approval;
            this.FitFactorPassLevel = fitFactorPassLevel;
            this.Description = description;

            this.ProtocolName = protocolName;
            this.ProtocolModel = protocolModel;
            this.AmbientPurge = ambientPurge;
            this.AmbientSample = ambientSample;
            this.MaskPurge = maskPurge;

            this.Period= period;
            this.AverageAmbient = averageAmbient;
            this.OverallFitFactor = overallFitFactor;
            this.OverallPass = overallPass;
            this.SerialNumber = serialNumber;
            this.Class = _class;
            this.Custom1Label = custom1Label;
            this.Custom1Data = custom1Data;
            this.Custom2Label = custom2Label;
            this.Custom2Data = custom2Data;
            this.Custom3Label = custom3Label;
            this.Custom3Data = custom3Data;
            this.Custom4Label = custom4Label;
            this.Custom4Data = custom4Data;
            this.Algorithm = algorithm;
       }
        
        /// <summary>
        /// Copies the person fields and all four custom label/data pairs from a People record. The
        /// values are not checked against the MaxLen limits here.
        /// </summary>
        public void CopyFrom(People pp) {
        	this.FirstName = pp.FirstName;
        	this.MiddleName = pp.MiddleName;
        	this.LastName = pp.LastName;
        	this.IdNumber = pp.IdNumber;
        	this.Company = pp.Company;
        	this.Location = pp.Location;
        	this.PeopleNote = pp.PeopleNote;
        	this.Custom1Label = pp.Custom1Label;
        	this.Custom1Data = pp.Custom1Data;
        	this.Custom2Label = pp.Custom2Label;
        	this.Custom2Data = pp.Custom2Data;
        	this.Custom3Label = pp.Custom3Label;
        	this.Custom3Data = pp.Custom3Data;
        	this.Custom4Label = pp.Custom4Label;
        	this.Custom4Data = pp.Custom4Data;
        }
        
        /// <summary>
        /// Copies the respirator fields, FitFactorPassLevel and the Class flag from a Respirator
        /// record. MaskSize is not among the fields assigned here.
        /// </summary>
        public void CopyFrom(Respirator r) {
        	this.Manufacturer = r.Manufacturer;
        	this.Model = r.Model;
        	this.MaskStyle = r.MaskStyle;
        	this.Approval = r.Approval;
        	this.FitFactorPassLevel = r.FitFactorPassLevel;
        	this.Description = r.Description;
        	this.Class = r.Class;
        }
        
        /// <summary>
        /// Copies a Protocol's settings, its step definitions, its period and its algorithm.
        /// ProtocolModel is taken from the protocol's Model property.
        /// </summary>
        public void CopyFrom(Protocol pr) {
        	this.ProtocolName = pr.ProtocolName;
        	this.ProtocolModel = pr.Model;
        	this.AmbientPurge = pr.AmbientPurge;
        	this.AmbientSample = pr.AmbientSample;
        	this.MaskPurge = pr.MaskPurge;
        	
        	// Only each step's Exercise, MaskSample and Exclude are copied. FitFactor and Pass in
        	// _step keep whatever values they already held.
        	for(int i = 1; i <= Protocol.MaxExerciseCount; i++) {
        		this.Step[i-1].Exercise = pr.Step[i-1].Exercise;
        		this.Step[i-1].MaskSample = pr.Step[i-1].MaskSample;
        		this.Step[i-1].Exclude = pr.Step[i-1].Exclude;
        	}
        	
        	this.Period = pr.Period;
        	this.Algorithm = pr.Algorithm;
       }

        public string CreateDigest(bool AF9Model){
            // Builds a plain-text summary with one "label: value" line each, ending with CRLF.
            // Labels come from localized Resources. A section follows for each exercise counted by
            // ValidExerciseCount, and the average ambient line comes last.
            StringBuilder dest = new StringBuilder();
            dest.Append(Resources.Name);
            // Unlike FullName, the name line prints the middle name in full and always includes
            // the comma and spaces, even when fields are empty.
            dest.AppendFormat(": {0}, {1} {2}\r\n", LastName, FirstName, MiddleName);
            dest.Append(Resources.IDNumber);
            dest.AppendFormat(": {0}\r\n", IdNumber);
            dest.Append(Resources.Company);
            dest.AppendFormat(": {0}\r\n", Company);
            dest.Append(Resources.TestDate);
            string dateFormat = Settings.Settings.Instance.DateAndTime.DateFormat;
            // TestDate is shown with seconds ("HH:mm:ss"), in the date format from the current
            // settings.
            dest.AppendFormat(": {0}\r\n",  DateTimeUtil.MFDateTimeToDisplayDateTime(TestDate, dateFormat, "HH:mm:ss"));
            dest.Append(Resources.DueDate);
            dest.AppendFormat(": {0}\r\n", DateTimeUtil.MFDateToDisplayDate(DueDate, dateFormat));
            dest.Append(Resources.HEAD_PassOrFail);
            dest.AppendFormat(": {0}\r\n", OverallPass ? Resources.PASS : Resources.FAIL);
            dest.Append(Resources.Note);
            dest.AppendFormat(": {0}\r\n", PeopleNote);
            dest.Append(Resources.Mask);
            dest.AppendFormat(": {0}\r\n", Description);
            dest.Append(Resources.MaskSize);
            dest.AppendFormat(": {0}\r\n", MaskSize);
            dest.Append(Resources.Protocol);
            dest.AppendFormat(": {0}\r\n", ProtocolName);
            dest.Append(Resources.Operator);
            dest.AppendFormat(": {0}\r\n", Operator);
            dest.Append(Resources.OverallFitFactor);
            dest.AppendFormat(": {0}\r\n", OverallFitFactor);

            // Only steps before the first empty exercise are listed. Each step gets a numbered
            // heading, counted from 1, with indented name, pass/fail and fit factor lines.
            for (int i = 0; i < this.ValidExerciseCount; i++) {
                dest.AppendFormat("{0} {1}:\r\n", Resources.Exercise, i + 1);
                if (!String.IsNullOrEmpty(Step[i].Exercise)) {
                    string n = MaskFit.Tasks.Exercise.DisplayNameForExercise(Step[i].Exercise);
                    dest.AppendFormat("\t{0}: {1}\r\n", Resources.Name, n);
                }

                dest.AppendFormat("\t{0}: {1}\r\n", Resources.HEAD_PassOrFail, Step[i].Pass ? Resources.PASS : Resources.FAIL);

                // When AF9Model is true, the record's Class flag is passed to
                // FitFactor.SimpleFormat. Otherwise false is passed in its place. The last
                // argument is false in both cases.
                if (AF9Model) {
                    dest.AppendFormat("\t{0}: {1}\r\n", Resources.FitFactor, MaskFit.Tasks.FitFactor.SimpleFormat(Step[i].FitFactor, this.Class, false));
                }
                else {
                    dest.AppendFormat("\t{0}: {1}\r\n", Resources.FitFactor, MaskFit.Tasks.FitFactor.SimpleFormat(this.Step[i].FitFactor, false, false));
                }
            }

            // AverageAmbient is printed with the default double formatting from AppendFormat, not
            // through FitFactor.SimpleFormat.
            dest.Append(Resources.HEAD_AvgAmbientConcentration);
            dest.AppendFormat(": {0}\r\n", AverageAmbient);

            return dest.ToString();
        }

        public bool Uses2AmbientSamples {
            // True only when Algorithm equals Protocol.Algorithm_Use2Samples. Algorithm is read
            // from JSON with bounds 0 and 1.
            get {
                return Algorithm == Protocol.Algorithm_Use2Samples;
            }
        }
    }
}
