/*
 * Holds a fit-test protocol: ambient purge, ambient sample and mask purge times, plus up to twelve
 * exercise steps. Each step has a name, a mask sample time and an exclude flag. The numbered
 * properties are views onto the shared _step array, and ValidExerciseCount scans that array to
 * find where the exercise list ends. The Does* predicates decide, from the step index and
 * Algorithm, which phases run, and GetExerciseSeconds adds those phases up into seconds.
 * JsonObject and the Json.Object constructor convert to and from the stored form, and the
 * constructor passes each loaded value through Utils.Cap with its limits.
 */
using System;
using MaskFit.Properties;
using MaskFit.Models.Json;
using MaskFit.Common;

namespace MaskFit.Models.Database {
	public class Protocol : ObjectConvertible {
		public const string ListKey = "Protocol_Data";

		public string ProtocolName { get; set; }
		public string Model { get; set; }
		public int AmbientPurge { get; set; }
		public int AmbientSample { get; set; }
		public int MaskPurge { get; set; }

		public const int MaxExerciseCount = 12;
		/// <summary>
		/// Returns the twelve-element array itself. Indexes 0 to 11 back the ExerciseN, MaskSampleN
		/// and ExcludeN properties, so writes through either path change the same step objects.
		/// </summary>
		public ProtocolStep[] Step {
			get { return _step; }
		}

		public string Exercise1 {
			get {
				return _step[0].Exercise;
			}
			set {
				_step[0].Exercise = value;
			}
		}

		public int MaskSample1 {
			get {
				return _step[0].MaskSample;
			}
			set {
				_step[0].MaskSample = value;
			}
		}

		public bool Exclude1 {
			get {
				return _step[0].Exclude;
			}
			set {
				_step[0].Exclude = value;
			}
		}

		public string Exercise2 {
			get {
				return _step[1].Exercise;
			}
			set {
				_step[1].Exercise = value;
			}
		}

		public int MaskSample2 {
			get {
				return _step[1].MaskSample;
			}
			set {
				_step[1].MaskSample = value;
			}
		}

		public bool Exclude2 {
			get {
				return _step[1].Exclude;
			}
			set {
				_step[1].Exclude = value;
			}
		}

		public string Exercise3 {
			get {
				return _step[2].Exercise;
			}
			set {
				_step[2].Exercise = value;
			}
		}

		public int MaskSample3 {
			get {
				return _step[2].MaskSample;
			}
			set {
				_step[2].MaskSample = value;
			}
		}

		public bool Exclude3 {
			get {
				return _step[2].Exclude;
			}
			set {
				_step[2].Exclude = value;
			}
		}

		public string Exercise4 {
			get {
				return _step[3].Exercise;
			}
			set {
				_step[3].Exercise = value;
			}
		}

		public int MaskSample4 {
			get {
				return _step[3].MaskSample;
			}
			set {
				_step[3].MaskSample = value;
			}
		}

		public bool Exclude4 {
			get {
				return _step[3].Exclude;
			}
			set {
				_step[3].Exclude = value;
			}
		}

		public string Exercise5 {
			get {
				return _step[4].Exercise;
			}
			set {
				_step[4].Exercise = value;
			}
		}

		public int MaskSample5 {
			get {
				return _step[4].MaskSample;
			}
			set {
				_step[4].MaskSample = value;
			}
		}

		public bool Exclude5 {
			get {
				return _step[4].Exclude;
			}
			set {
				_step[4].Exclude = value;
			}
		}

		public string Exercise6 {
			get {
				return _step[5].Exercise;
			}
			set {
				_step[5].Exercise = value;
			}
		}

		public int MaskSample6 {
			get {
				return _step[5].MaskSample;
			}
			set {
				_step[5].MaskSample = value;
			}
		}

		public bool Exclude6 {
			get {
				return _step[5].Exclude;
			}
			set {
				_step[5].Exclude = value;
			}
		}

		public string Exercise7 {
			get {
				return _step[6].Exercise;
			}
			set {
				_step[6].Exercise = value;
			}
		}

		public int MaskSample7 {
			get {
				return _step[6].MaskSample;
			}
			set {
				_step[6].MaskSample = value;
			}
		}

		public bool Exclude7 {
			get {
				return _step[6].Exclude;
			}
			set {
				_step[6].Exclude = value;
			}
		}

		public string Exercise8 {
			get {
				return _step[7].Exercise;
			}
			set {
				_step[7].Exercise = value;
			}
		}

		public int MaskSample8 {
			get {
				return _step[7].MaskSample;
			}
			set {
				_step[7].MaskSample = value;
			}
		}

		public bool Exclude8 {
			get {
				return _step[7].Exclude;
			}
			set {
				_step[7].Exclude = value;
			}
		}

		public string Exercise9 {
			get {
				return _step[8].Exercise;
			}
			set {
				_step[8].Exercise = value;
			}
		}

		public int MaskSample9 {
			get {
				return _step[8].MaskSample;
			}
			set {
				_step[8].MaskSample = value;
			}
		}

		public bool Exclude9 {
			get {
				return _step[8].Exclude;
			}
			set {
				_step[8].Exclude = value;
			}
		}

		public string Exercise10 {
			get {
				return _step[9].Exercise;
			}
			set {
				_step[9].Exercise = value;
			}
		}

		public int MaskSample10 {
			get {
				return _step[9].MaskSample;
			}
			set {
				_step[9].MaskSample = value;
			}
		}

		public bool Exclude10 {
			get {
				return _step[9].Exclude;
			}
			set {
				_step[9].Exclude = value;
			}
		}

		/// <summary>
		/// MaskSample_Min is 10, so this addresses index 10, the eleventh step, in line with the
		/// neighbouring properties.
		/// </summary>
		public string Exercise11 {
			get {
				return _step[MaskSample_Min].Exercise;
			}
			set {
				_step[MaskSample_Min].Exercise = value;
			}
		}

		public int MaskSample11 {
			get {
				return _step[MaskSample_Min].MaskSample;
			}
			set {
				_step[MaskSample_Min].MaskSample = value;
			}
		}

		public bool Exclude11 {
			get {
				return _step[MaskSample_Min].Exclude;
			}
			set {
				_step[MaskSample_Min].Exclude = value;
			}
		}

		/// <summary>
		/// MaskPurge_Min is 11, so this addresses index 11, the twelfth and last step.
		/// </summary>
		public string Exercise12 {
			get {
				return _step[MaskPurge_Min].Exercise;
			}
			set {
				_step[MaskPurge_Min].Exercise = value;
			}
		}

		public int MaskSample12 {
			get {
				return _step[MaskPurge_Min].MaskSample;
			}
			set {
				_step[MaskPurge_Min].MaskSample = value;
			}
		}

		public bool Exclude12 {
			get {
				return _step[MaskPurge_Min].Exclude;
			}
			set {
				_step[MaskPurge_Min].Exclude = value;
			}
		}

		public int Period { get; set; }
		public bool EndOnExFitFactorFail { get; set; }
		public int Algorithm { get; set; }

		/// <summary>
		/// Every slot is filled at construction, so the properties and the JSON constructor can
		/// write into any step directly. A step counts as unused when its Exercise is null or
		/// empty.
		/// </summary>
		private ProtocolStep[] _step = new ProtocolStep[] {
			new ProtocolStep(), new ProtocolStep(), new ProtocolStep(), new ProtocolStep(),
			new ProtocolStep(), new ProtocolStep(), new ProtocolStep(), new ProtocolStep(),
			new ProtocolStep(), new ProtocolStep(), new ProtocolStep(), new ProtocolStep()
		};

		/// <summary>
		/// Counts the leading steps that have a non-empty Exercise and stops at the first gap. For
		/// example, names in steps 1, 2 and 4 give 2, and all twelve filled gives 12.
		/// </summary>
		public int ValidExerciseCount {
			get {
				for(int i = 0; i < MaxExerciseCount; i++) {
					if(string.IsNullOrEmpty(Step[i].Exercise)) {
						return i;
					}
				}
				return MaxExerciseCount;
			}
		}

		/// <summary>
		/// index may equal ValidExerciseCount, the finishing phase after the last exercise, which
		/// adds only the second ambient purge and sample. Without two ambient samples, an ordinary
		/// step costs AmbientPurge + AmbientSample + MaskPurge + its MaskSample. With two ambient
		/// samples, the first step costs all four and later steps cost only their MaskSample.
		/// </summary>
		public int GetExerciseSeconds(int index, bool Uses2AmbientSamples) {
			int s = 0;
			if(DoesInitial(index)) {
				s += 5;
			}
			if(DoesAmbientPurge1(index)) {
				s += AmbientPurge;
			}
			if(DoesAmbientSample1(index)) {
				s += AmbientSample;
			}
			if(DoesMaskPurge(index)) {
				s += MaskPurge;
			}
			if(DoesMaskSample(index)) {
				s += Step[index].MaskSample;
			}
			if(DoesAmbientPurge2(index)) {
				s += AmbientPurge;
			}
			if(DoesAmbientSample2(index)) {
				s += AmbientSample;
			}
			// index reaches 12 when all twelve steps are valid and the finishing phase is
			// requested, so this guard keeps Step[index] in range.
			if(index < MaxExerciseCount) {
				// An excluded step skips mask purge and mask sample but still lasts at least its
				// MaskSample. With MaskSample 40, AmbientPurge 4 and AmbientSample 5, s is 9, so
				// 31 is added, giving 40.
				if(!Uses2AmbientSamples && Step[index].Exclude && Step[index].MaskSample - AmbientPurge - AmbientSample > 0) {
					s += Step[index].MaskSample - AmbientPurge - AmbientSample;
				}
			}
			return s;
		}

		public bool DoesInitial(int index) {
			return (false);
		}

		private bool isFirst(int index) {
			return (index == 0);
		}

		private bool isLast(int index) {
			return (index == (ValidExerciseCount - 1));
		}

		/// <summary>
		/// The finishing phase sits at the index one past the last valid exercise, which is
		/// ValidExerciseCount itself.
		/// </summary>
		private bool isFinishing(int index) {
			return (index == ValidExerciseCount);
		}

		public bool DoesAmbientPurge1(int index) {
			return (!Uses2AmbientSamples && !isFinishing(index) || Uses2AmbientSamples && isFirst(index));
		}

		public bool DoesAmbientSample1(int index) {
			return (!Uses2AmbientSamples && !isFinishing(index) || Uses2AmbientSamples && isFirst(index));
		}

		public bool DoesMaskPurge(int index) {
			// isFinishing is tested before Step[index] is read, so a finishing index of 12
			// short-circuits before the array access.
			return (!Uses2AmbientSamples && !isFinishing(index) && !Step[index].Exclude || Uses2AmbientSamples && isFirst(index));
		}

		public bool DoesMaskSample(int index) {
			return (!Uses2AmbientSamples && !isFinishing(index) && !Step[index].Exclude || Uses2AmbientSamples && !isFinishing(index));
		}

		public bool DoesAmbientPurge2(int index) {
			return (isFinishing(index));
		}

		public bool DoesAmbientSample2(int index) {
			return (isFinishing(index));
		}

		/// <summary>
		/// True only when Algorithm equals Algorithm_Use2Samples (1); every Does* predicate
		/// branches on it.
		/// </summary>
		public bool Uses2AmbientSamples {
			get { return (Algorithm == Algorithm_Use2Samples); }
		}

		/// <summary>
		/// Writes the type name under TypeKey, which the JSON constructor compares before reading
		/// anything else. All twelve steps are written, empty ones included, under keys made of a
		/// prefix plus a 1-based number, such as Exercise1. Integer fields are stored through
		/// Set(string, double).
		/// </summary>
		public Json.Object JsonObject {
			get {
				Json.Object obj = new Json.Object();
				obj.Set(Json.Object.TypeKey, this.GetType().FullName);
				obj.Set(ProtocolNameKey, ProtocolName);
				obj.Set(ModelKey, Model);
				obj.Set(AmbientPurgeKey, AmbientPurge);
				obj.Set(AmbientSampleKey, AmbientSample);
				obj.Set(MaskPurgeKey, MaskPurge);
				for(int i = 1; i <= MaxExerciseCount; ++i) {
					obj.Set(ExerciseNKey + i, Step[i - 1].Exercise);
					obj.Set(MaskSampleNKey + i, Step[i - 1].MaskSample);
					obj.Set(ExcludeNKey + i, Step[i - 1].Exclude);
				}
				obj.Set(PeriodKey, Period);
				obj.Set(EndOnExFitFactorFailKey, EndOnExFitFactorFail);
				obj.Set(AlgorithmKey, Algorithm);
				return obj;
			}
		}

		public const int ProtocolName_MaxLen = 35;
		public const int Model_MaxLen = 32;
		public const int AmbientPurge_Min = 4;
		public const int AmbientPurge_Max = 25;
		public const int AmbientSample_Min = 5;
		public const int AmbientSample_Max = 99;
		public const int MaskPurge_Min = 11;
		public const int MaskPurge_Max = 25;

		public const string ProtocolNameKey = "ProtocolName";
		public const string ModelKey = "Model";
		public const string AmbientPurgeKey = "AmbientPurge";
		public const string AmbientSampleKey = "AmbientSample";
		public const string MaskPurgeKey = "MaskPurge";
		public const string ExerciseNKey = "Exercise";
		public const string MaskSampleNKey = "MaskSample";
		public const string ExcludeNKey = "Exclude";

		public const int Exercise_MaxLen = 32;
		public const int MaskSample_Min = 10;
		public const int MaskSample_Max = 99;

		public const string Exercise1Key = "Exercise1";
		public const string MaskSample1Key = "MaskSample1";
		public const string Exclude1Key = "Exclude1";
		public const string Exercise2Key = "Exercise2";
		public const string MaskSample2Key = "MaskSample2";
		public const string Exclude2Key = "Exclude2";
		public const string Exercise3Key = "Exercise3";
		public const string MaskSample3Key = "MaskSample3";
		public const string Exclude3Key = "Exclude3";
		public const string Exercise4Key = "Exercise4";
		public const string MaskSample4Key = "MaskSample4";
		public const string Exclude4Key = "Exclude4";
		public const string Exercise5Key = "Exercise5";
		public const string MaskSample5Key = "MaskSample5";
		public const string Exclude5Key = "Exclude5";
		public const string Exercise6Key = "Exercise6";
		public const string MaskSample6Key = "MaskSample6";
		public const string Exclude6Key = "Exclude6";
		public const string Exercise7Key = "Exercise7";
		public const string MaskSample7Key = "MaskSample7";
		public const string Exclude7Key = "Exclude7";
		public const string Exercise8Key = "Exercise8";
		public const string MaskSample8Key = "MaskSample8";
		public const string Exclude8Key = "Exclude8";
		public const string Exercise9Key = "Exercise9";
		public const string MaskSample9Key = "MaskSample9";
		public const string Exclude9Key = "Exclude9";
		public const string Exercise10Key = "Exercise10";
		public const string MaskSample10Key = "MaskSample10";
		public const string Exclude10Key = "Exclude10";
		public const string Exercise11Key = "Exercise11";
		public const string MaskSample11Key = "MaskSample11";
		public const string Exclude11Key = "Exclude11";
		public const string Exercise12Key = "Exercise12";
		public const string MaskSample12Key = "MaskSample12";
		public const string Exclude12Key = "Exclude12";

		public const int Period_Min = 1;
		public const int Period_Max = 99;

		/// <summary>
		/// Algorithm can only be 0 or 1, and the JSON constructor passes these bounds to Utils.Cap.
		/// </summary>
		public const int Algorithm_Min = Algorithm_NotUse2Samples;
		public const int Algorithm_Max = Algorithm_Use2Samples;
		public const int Algorithm_Use2Samples = 1;
		public const int Algorithm_NotUse2Samples = 0;
		public const string PeriodKey = "Period";
		public const string EndOnExFitFactorFailKey = "EndOnExFitFactorFail";
		public const string AlgorithmKey = "Algorithm";

		public Protocol() {
		}

		/// <summary>
		/// Rebuilds a protocol from an object in the shape JsonObject writes; a different #Type
		/// raises ArgumentException. Each field goes through Utils.Cap with its length or range
		/// constants before it is assigned.
		/// </summary>
		public Protocol(Json.Object jObj) {
			string type = jObj[Json.Object.TypeKey].AsString;
			if(this.GetType().FullName != type)
				throw new ArgumentException("Invalid", "#Type");

			string protocolName = Utils.Cap(jObj[ProtocolNameKey].AsString, ProtocolName_MaxLen);
			string model = Utils.Cap(jObj[ModelKey].AsString, Model_MaxLen);
			int ambientPurge = Utils.Cap(jObj[AmbientPurgeKey].AsDouble, AmbientPurge_Min, AmbientPurge_Max);
			int ambientSample = Utils.Cap(jObj[AmbientSampleKey].AsDouble, AmbientSample_Min, AmbientSample_Max);
			int maskPurge = Utils.Cap(jObj[MaskPurgeKey].AsDouble, MaskPurge_Min, MaskPurge_Max);

			int i = 0;
			// Steps load in order until the first null or empty exercise name, so a gap in the
			// JSON drops every step after it. Steps that are not loaded keep the values they were
			// created with.
			for(i = 1; i <= MaxExerciseCount; ++i) {
				string exercise = Utils.Cap(jObj[ExerciseNKey + i].AsString, Exercise_MaxLen);
				int maskSample = Utils.Cap(jObj[MaskSampleNKey + i].AsDouble, MaskSample_Min, MaskSample_Max);
				bool exclude = jObj[ExcludeNKey + i].AsBool ?? false;
				if((exercise == null) || (exercise.Length == 0))
					break;
				Step[i - 1].Exercise = exercise;
				Step[i - 1].MaskSample = maskSample;
				Step[i - 1].Exclude = exclude;
			}
			int period = Utils.Cap(jObj[PeriodKey].AsDouble, Period_Min, Period_Max);
			bool endOnExFitFactorFail = jObj[EndOnExFitFactorFailKey].AsBool ?? false;
			int algorithm = Utils.Cap(jObj[AlgorithmKey].AsDouble, Algorithm_Min, Algorithm_Max);

			// Only the protocol name falls back to a default resource; Model is assigned whatever
			// Utils.Cap returned.
			if(protocolName == null)
				protocolName = Resources.DFLT_ProtocolName;

			this.ProtocolName = protocolName;
			this.Model = model;
			this.AmbientPurge = ambientPurge;
			this.AmbientSample = ambientSample;
			this.MaskPurge = maskPurge;
			this.Period = period;
			this.EndOnExFitFactorFail = endOnExFitFactorFail;
			this.Algorithm = algorithm;
		}

		/// <summary>
		/// Computes one step's length from plain arguments rather than instance state. The first
		/// step, or a non-excluded step without two ambient samples, takes all four phases. With
		/// two ambient samples, later steps take only the mask sample, and an excluded step takes
		/// only the ambient purge and sample. Example: a first step with 4, 5, 11 and 30 gives 50.
		/// </summary>
		public static int CalcDuration(bool isFirst, int ambientPurge, int ambientSample, int maskPurge, int maskSample, bool excludes, bool uses2Ambients) {
			if(isFirst) {
				return (ambientPurge + ambientSample + maskPurge + maskSample);
			}
			if(uses2Ambients) {
				return (maskSample);
			}
			return (excludes ? ambientPurge + ambientSample : ambientPurge + ambientSample + maskPurge + maskSample);
		}
	}
}
