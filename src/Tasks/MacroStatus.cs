/*
 * Holds the shared progress of a macro run and turns it into one comma-separated line that starts
 * with AREPORT. The runner writes the exercise index, state and phase while holding a lock on this
 * object, and ToString takes the same lock so that a report sees all three from one moment. A
 * report holds the state code, the 1-based exercise number, the phase code, the latest density,
 * exactly 13 ambient/mask density pairs and the error flag.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;

namespace MaskFit.Tasks
{
    public class MacroStatus
    {
        /// <summary>
        /// ToString always writes this many ambient/mask pairs; exercises beyond the 13th never
        /// appear in the report.
        /// </summary>
        public const int MaxExerciseCount = 13;

        // Internal property, always access with lock.
        internal volatile int _exerciseIndex = 0;
        internal volatile MacroState _state = MacroState.InProgress;
        internal volatile MacroPhase _phase = MacroPhase.Initial;
        
        public double RecentValue { get; set; }
        public string ErrorFlg { get; set; }
        public List<MacroExercise> Exercises { get; set; }

        /// <summary>
        /// The index is 0-based, so the first exercise reports as 1.
        /// </summary>
        public int CurrentExercise { get => _exerciseIndex + 1; }
        public string StateString
        {
            get
            {
                // Any state value without its own case is reported as "P", the same as InProgress.
                switch (_state)
                {
                    case MacroState.InProgress:
                        return "P";
                    case MacroState.Finished:
                        return "F";
                    case MacroState.Terminated:
                        return "T";
                    default:
                        return "P";
                }
            }
        }
        public string PhaseString
        {
            get
            {
                // Initial is reported like AmbientPurge and Finished like MaskSample, so the phase
                // field only ever holds AP, AS, MP or MS.
                switch (_phase)
                {
                    case MacroPhase.Initial:
                    case MacroPhase.AmbientPurge:
                        return "AP";
                    case MacroPhase.AmbientSample:
                        return "AS";
                    case MacroPhase.MaskPurge:
                        return "MP";
                    case MacroPhase.MaskSample:
                    case MacroPhase.Finished:
                        return "MS";
                    default:
                        return "AP";
                }
            }
            
        }

        public MacroStatus()
        {
            Exercises = new List<MacroExercise>();
        }

        public override string ToString()
        {
            lock (this)
            {
                var builder = new StringBuilder("AREPORT");
                builder.Append(" ");
                builder.Append(this.StateString);
                builder.Append(",");
                builder.Append(this.CurrentExercise);
                builder.Append(",");
                builder.Append(this.PhaseString);
                builder.Append(",");
                builder.Append(Density.ReportFormat(this.RecentValue));

                // Missing exercises are padded with -1.0. Example: with 2 exercises the loop
                // writes 2 real pairs and then 11 pairs of -1.0, which gives 26 density fields.
                for (var i = 0; i < MaxExerciseCount; i++)
                {
                    if (i < this.Exercises.Count)
                    {
                        var exercise = this.Exercises[i];
                        builder.Append(",");
                        builder.Append(Density.ReportFormat(exercise.AmbientSampleDensity));
                        builder.Append(",");
                        builder.Append(Density.ReportFormat(exercise.MaskSampleDensity));
                    }
                    else
                    {
                        builder.Append(",");
                        builder.Append(Density.ReportFormat(-1.0));
                        builder.Append(",");
                        builder.Append(Density.ReportFormat(-1.0));
                    }
                }

                builder.Append(",");
                // StringBuilder.Append adds nothing for a null string, so a null flag leaves the
                // line ending in a comma.
                builder.Append(this.ErrorFlg);

                return builder.ToString();
            }
        }
    }

    /// <summary>
    /// Settings and results of one exercise. In MacroTask a duration of 0 skips that phase, and the
    /// two densities are overwritten with sampler averages once their phase finishes.
    /// </summary>
    public class MacroExercise
    {
        public string StatusMessage { get; set; }

        public int AmbientPurgeSeconds { get; set; }
        public int AmbientSampleSeconds { get; set; }

        public int MaskPurgeSeconds { get; set; }
        public int MaskSampleSeconds { get; set; }

        /// <summary>
        /// Interval for calculation and calibration
        /// </summary>
        public int RealtimeIntervalMSec { get; set; }

        public bool FCommandFlg { get; set; }

        public double AmbientSampleDensity { get; set; }
        public double MaskSampleDensity { get; set; }
    }
}
