/*
 * Holds daily-check limits for ambient particle level, zero check and maximum fit factor, each in
 * a standard and an N95 variant, and judges a Daily record against them. The constructor reads a
 * JSON object and range-checks every value, throwing ArgumentException at the first bad one;
 * JsonObject writes "#Type" and the same six keys back, so its output is valid input for the
 * constructor. Passes chooses the N95 or standard limits from the global
 * ValidationCheckSettings.ModelSel and the record's N95Compliant flag.
 */
using System;
using MaskFit.Models.Database;
using MaskFit.Models.Json;
using MaskFit.Tasks;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Settings {
	public class DailyCheckSettings : ObjectConvertible {
		public const string Key = "DailyCheckSettings";

		public int MinimumAmbientParticle {
			get;
			set;
		}

		public int MinimumAmbientParticleN95 {
			get;
			set;
		}

		public int ZeroCheckThreshold {
			get;
			set;
		}

		public int ZeroCheckThresholdN95 {
			get;
			set;
		}

		public int MaximumFitFactor {
			get;
			set;
		}

		public int MaximumFitFactorN95 {
			get;
			set;
		}

		/// <summary>
		/// These strings are the JSON keys for both reading and writing; the constructor and
		/// JsonObject must keep using the same ones.
		/// </summary>
		public string MinimumAmbientParticleKey = "MinimumAmbientParticle";
		public string MinimumAmbientParticleN95Key = "MinimumAmbientParticleN95";
		public string ZeroCheckThresholdKey = "ZeroCheckThreshold";
		public string ZeroCheckThresholdN95Key = "ZeroCheckThresholdN95";
		public string MaximumFitFactorKey = "MaximumFitFactor";
		public string MaximumFitFactorN95Key = "MaximumFitFactorN95";

		public DailyCheckSettings( Object jObj ) {
			// The object must name this exact type in "#Type", otherwise it is rejected before any
			// value is read.
			if (GetType().FullName != jObj["#Type"].AsString) { throw new ArgumentException( "Invalid", "#Type" ); }
			// Each value is read as a number and truncated toward zero before its range check, so
			// 349.9 becomes 349 and is rejected, while 350.7 passes and is stored as 350; a value
			// with no HasValue throws as well.
			var MinimumAmbientParticle = jObj[MinimumAmbientParticleKey].AsDouble;
			if (!MinimumAmbientParticle.HasValue || (int)MinimumAmbientParticle.Value < 350) { throw new ArgumentException( "Invalid", MinimumAmbientParticleKey ); }
			this.MinimumAmbientParticle = (int)MinimumAmbientParticle.Value;

			var zeroCheckThreshold = jObj[ZeroCheckThresholdKey].AsDouble;
			// Accepts 1 through 30 inclusive after truncation; 30.9 becomes 30 and passes.
			if (!zeroCheckThreshold.HasValue || (int)zeroCheckThreshold.Value < 1 || (int)zeroCheckThreshold.Value > 30) { throw new ArgumentException( "Invalid", ZeroCheckThresholdKey ); }
			this.ZeroCheckThreshold = (int)zeroCheckThreshold.Value;

			var maximumFitFactor = jObj[MaximumFitFactorKey].AsDouble;
			// The standard maximum fit factor must be at least 10000, while the N95 one below only
			// needs 10.
			if (!maximumFitFactor.HasValue || (int)maximumFitFactor.Value < 10000) { throw new ArgumentException( "Invalid", MaximumFitFactorKey ); }
			this.MaximumFitFactor = (int)maximumFitFactor.Value;

			var MinimumAmbientParticleN95 = jObj[MinimumAmbientParticleN95Key].AsDouble;
			// The N95 particle limit only has to be positive, unlike the standard minimum of 350.
			if (!MinimumAmbientParticleN95.HasValue || (int)MinimumAmbientParticleN95.Value < 1) { throw new ArgumentException( "Invalid", MinimumAmbientParticleN95Key ); }
			this.MinimumAmbientParticleN95 = (int)MinimumAmbientParticleN95.Value;

			var zeroCheckThresholdN95 = jObj[ZeroCheckThresholdN95Key].AsDouble;
			if (!zeroCheckThresholdN95.HasValue || (int)zeroCheckThresholdN95.Value < 1 || (int)zeroCheckThresholdN95.Value > 30) { throw new ArgumentException( "Invalid", ZeroCheckThresholdN95Key ); }
			this.ZeroCheckThresholdN95 = (int)zeroCheckThresholdN95.Value;

			var maximumFitFactorN95 = jObj[MaximumFitFactorN95Key].AsDouble;
			if (!maximumFitFactorN95.HasValue || (int)maximumFitFactorN95.Value < 10) { throw new ArgumentException( "Invalid", MaximumFitFactorN95Key ); }
			this.MaximumFitFactorN95 = (int)maximumFitFactorN95.Value;
		}

		public Object JsonObject {
			get {
				var jsonObj = new Object();
				jsonObj.Set( "#Type", GetType().FullName );
				jsonObj.Set( MinimumAmbientParticleKey, MinimumAmbientParticle );
				jsonObj.Set( ZeroCheckThresholdKey, ZeroCheckThreshold );
				jsonObj.Set( MaximumFitFactorKey, MaximumFitFactor );
				jsonObj.Set( MinimumAmbientParticleN95Key, MinimumAmbientParticleN95 );
				jsonObj.Set( ZeroCheckThresholdN95Key, ZeroCheckThresholdN95 );
				jsonObj.Set( MaximumFitFactorN95Key, MaximumFitFactorN95 );
				return jsonObj;
			}
		}

		#region Pured methods
		/// <summary>
		/// Particle and fit-factor checks pass when the measured value reaches the limit; zero
		/// checks pass when the measured value stays at or below the threshold, so with
		/// ZeroCheckThreshold 10 a zero of 10 passes and 10.5 fails.
		/// </summary>
		public bool PassesMinimumAmbientParticleCheck( double minimumAmbientParticle ) {
			return MinimumAmbientParticle <= minimumAmbientParticle;
		}

		public bool PassesMinimumAmbientParticleN95Check( double minimumAmbientParticleN95 ) {
			return MinimumAmbientParticleN95 <= minimumAmbientParticleN95;
		}

		public bool PassesZeroCheck( double zeroCheck ) {
			return zeroCheck <= ZeroCheckThreshold;
		}

		public bool PassesZeroN95Check( double zeroCheckN95 ) {
			return zeroCheckN95 <= ZeroCheckThresholdN95;
		}

		public bool PassesMaximumFitFactorCheck( double fitFactor ) {
			return MaximumFitFactor <= fitFactor;
		}

		public bool PassesMaximumFitFactorN95Check( double fitFactorN95 ) {
			return MaximumFitFactorN95 <= fitFactorN95;
		}

		/// <summary>
		/// Each branch uses &amp;&amp; so evaluation stops at the first failing check.
		/// </summary>
		public bool Passes( Database.Daily daily ) {
			ValidationCheckSettings vset = Settings.Instance.ValidationCheckSettings;
			if (vset.ModelSel) {//20150918bug　NIOSH-10輸送時のチェックエラー対応
				// N95Compliant only matters when ModelSel is on; with it off, N95 records are
				// judged by the standard limits too.
				if (daily.N95Compliant) {
					return PassesMinimumAmbientParticleN95Check( daily.Particle ) && PassesZeroN95Check( daily.Zero ) && PassesMaximumFitFactorN95Check( daily.MaximumFitFactor );
				} else {
					return PassesMinimumAmbientParticleCheck( daily.Particle ) && PassesZeroCheck( daily.Zero ) && PassesMaximumFitFactorCheck( daily.MaximumFitFactor );
				}
			} else {
				return PassesMinimumAmbientParticleCheck( daily.Particle ) && PassesZeroCheck( daily.Zero ) && PassesMaximumFitFactorCheck( daily.MaximumFitFactor );
			}
		}
		#endregion
	}
}
