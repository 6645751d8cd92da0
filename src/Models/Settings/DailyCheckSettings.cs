/*
 * Holds the limits a daily check must meet, in a standard set and an N95 set, and converts them to
 * and from a JSON Object. The constructor checks the "#Type" tag, then reads each limit as a
 * double, truncates it to int and validates it, throwing an ArgumentException that names the first
 * bad key. JsonObject writes the same keys back. Passes picks one set from the global ModelSel
 * flag and the Daily record's N95Compliant flag, and requires all three checks of that set to
 * hold.
 */
using System;
using MaskFit.Models.Json;
using MaskFit.Models.Database;
using MaskFit.Common;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Settings
{
    public class DailyCheckSettings : ObjectConvertible
    {
        public const string Key = "DailyCheckSettings";

        public int MinimumAmbientParticle { get; set; }
        public int MinimumAmbientParticleN95 { get; set; }
        public int ZeroCheckThreshold { get; set; }
        public int ZeroCheckThresholdN95 { get; set; }
        public int MaximumFitFactor { get; set; }
        public int MaximumFitFactorN95 { get; set; }

        /// <summary>
        /// These are instance fields rather than constants. Field initializers run before the
        /// constructor body, so they are already set when the constructor reads them.
        /// </summary>
        public string MinimumAmbientParticleKey = "MinimumAmbientParticle";
        public string MinimumAmbientParticleN95Key = "MinimumAmbientParticleN95";
        public string ZeroCheckThresholdKey = "ZeroCheckThreshold";
        public string ZeroCheckThresholdN95Key = "ZeroCheckThresholdN95";
        public string MaximumFitFactorKey = "MaximumFitFactor";
        public string MaximumFitFactorN95Key = "MaximumFitFactorN95";

        public DailyCheckSettings(Object jObj)
        {
            var type = jObj["#Type"].AsString;
            if (this.GetType().FullName != type)
            {
                throw new ArgumentException("Invalid", "#Type");
            }

            // The cast truncates toward zero before the range test: 349.9 becomes 349 and throws,
            // while 350.7 becomes 350 and is stored as 350.
            var minimumAmbientParticle = jObj[MinimumAmbientParticleKey].AsDouble;
            if (!minimumAmbientParticle.HasValue || (int)minimumAmbientParticle.Value < 350)
            {
                throw new ArgumentException("Invalid", MinimumAmbientParticleKey);
            }
            MinimumAmbientParticle = (int)minimumAmbientParticle.Value;

            var zeroCheckThreshold = jObj[ZeroCheckThresholdKey].AsDouble;
            // Both zero thresholds must lie between 1 and 30 inclusive. The other four limits have
            // only a lower bound.
            if (!zeroCheckThreshold.HasValue ||
                (int)zeroCheckThreshold.Value < 1 || (int)zeroCheckThreshold.Value > 30)
            {
                throw new ArgumentException("Invalid", ZeroCheckThresholdKey);
            }
            ZeroCheckThreshold = (int)zeroCheckThreshold.Value;

            var maximumFitFactor = jObj[MaximumFitFactorKey].AsDouble;
            if (!maximumFitFactor.HasValue || (int)maximumFitFactor.Value < 10000)
            {
                throw new ArgumentException("Invalid", MaximumFitFactorKey);
            }
            MaximumFitFactor = (int)maximumFitFactor.Value;

            var minimumAmbientParticleN95 = jObj[MinimumAmbientParticleN95Key].AsDouble;
            // The N95 floors are lower than the standard ones: at least 1 for ambient particles
            // and 10 for the maximum fit factor, against 350 and 10000 for the standard set.
            if (!minimumAmbientParticleN95.HasValue || (int)minimumAmbientParticleN95.Value < 1)
            {
                throw new ArgumentException("Invalid", MinimumAmbientParticleN95Key);
            }
            MinimumAmbientParticleN95 = (int)minimumAmbientParticleN95.Value;

            var zeroCheckThresholdN95 = jObj[ZeroCheckThresholdN95Key].AsDouble;
            if (!zeroCheckThresholdN95.HasValue ||
                (int)zeroCheckThresholdN95.Value < 1 || (int)zeroCheckThresholdN95.Value > 30)
            {
                throw new ArgumentException("Invalid", ZeroCheckThresholdN95Key);
            }
            ZeroCheckThresholdN95 = (int)zeroCheckThresholdN95.Value;

            var maximumFitFactorN95 = jObj[MaximumFitFactorN95Key].AsDouble;
            if (!maximumFitFactorN95.HasValue || (int)maximumFitFactorN95.Value < 10)
            {
                throw new ArgumentException("Invalid", MaximumFitFactorN95Key);
            }
            MaximumFitFactorN95 = (int)maximumFitFactorN95.Value;
        }

        public Object JsonObject
        {
            get
            {
                var obj = new Object();
                obj.Set("#Type", this.GetType().FullName);
                obj.Set(MinimumAmbientParticleKey, MinimumAmbientParticle);
                obj.Set(ZeroCheckThresholdKey, ZeroCheckThreshold);
                obj.Set(MaximumFitFactorKey, MaximumFitFactor);
                obj.Set(MinimumAmbientParticleN95Key, MinimumAmbientParticleN95);
                obj.Set(ZeroCheckThresholdN95Key, ZeroCheckThresholdN95);
                obj.Set(MaximumFitFactorN95Key, MaximumFitFactorN95);
                return obj;
            }
        }

        /// <summary>
        /// The ambient and fit-factor checks pass at or above the stored limit. The zero checks
        /// below pass at or below it, so with a threshold of 5 a reading of 5.0 passes and 5.1
        /// fails.
        /// </summary>
        public bool PassesMinimumAmbientParticleCheck(double minimumAmbientParticle)
        {
            return minimumAmbientParticle >= MinimumAmbientParticle;
        }

        public bool PassesMinimumAmbientParticleN95Check(double minimumAmbientParticleN95)
        {
            return minimumAmbientParticleN95 >= MinimumAmbientParticleN95;
        }

        public bool PassesZeroCheck(double zeroCheck)
        {
            return zeroCheck <= ZeroCheckThreshold;
        }

        public bool PassesZeroN95Check(double zeroCheckN95)
        {
            return zeroCheckN95 <= ZeroCheckThresholdN95;
        }

        public bool PassesMaximumFitFactorCheck(double fitFactor)
        {
            return fitFactor >= MaximumFitFactor;
        }

        public bool PassesMaximumFitFactorN95Check(double fitFactorN95)
        {
            return fitFactorN95 >= MaximumFitFactorN95;
        }

        /// <summary>
        /// The &amp;&amp; chain stops at the first failing check. The N95 limits apply only when
        /// ModelSel is on and the record is N95 compliant; every other case, including ModelSel
        /// off, uses the standard limits.
        /// </summary>
        public bool Passes(Daily daily)
        {
            // Read from the global settings on each call, so a changed ModelSel affects the next
            // evaluation.
            var validationCheckSettings = Settings.Instance.ValidationCheckSettings;
            if (validationCheckSettings.ModelSel)
            {
                if (daily.N95Compliant)
                {
                    return PassesMinimumAmbientParticleN95Check(daily.Particle) &&
                        PassesZeroN95Check(daily.Zero) && PassesMaximumFitFactorN95Check(daily.MaximumFitFactor);
                }
                else
                {
                    return PassesMinimumAmbientParticleCheck(daily.Particle) &&
                      PassesZeroCheck(daily.Zero) && PassesMaximumFitFactorCheck(daily.MaximumFitFactor);
                }    
            }
            return PassesMinimumAmbientParticleCheck(daily.Particle) &&
                PassesZeroCheck(daily.Zero) && PassesMaximumFitFactorCheck(daily.MaximumFitFactor);
        }
    }
}
