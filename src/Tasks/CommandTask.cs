/*
 * Base for tasks that drive the instrument through timed phases over SerialCommand. Each phase
 * method points the valve at ambient air or at the mask and makes one GetData call to drop
 * buffered data. It then wakes on a 500 ms grid until its seconds run out or Stop sets
 * _shouldStop, keeping the latest density and error flag in shared fields. Sample phases also feed
 * every reading to a ConcentrationSampler and publish its result to the attached ProgressTask, and
 * the overloads that take a list append density strings as they go.
 */
using System.Collections.Generic;
using System.Diagnostics;
using MaskFit.Common;

namespace MaskFit.Tasks
{
    public abstract class CommandTask : BaseTask
    {
        /// <summary>
        /// The numeric values match the int overload of GetPhaseLabel. The two ambient purge phases
        /// share one label, as do the two ambient sample phases.
        /// </summary>
        public enum Phase
        {
            Initial = 0,
            AmbientPurge1 = 1,
            AmbientSample1 = 2,
            MaskPurge = 3,
            MaskSample = 4,
            AmbientPurge2 = 5,
            AmbientSample2 = 6,
        }

        public const char InputClearCommand = (char)0x1b;
        /// <summary>
        /// Set by Stop and tested by every phase loop. Nothing here clears it, so after Stop any
        /// further phase call on this instance skips its polling loop.
        /// </summary>
        protected bool _shouldStop = false;

        protected Stopwatch _stopWatch = new Stopwatch();
        protected SerialCommand _serialCommand = SerialCommand.Instance;
        /// <summary>
        /// Stays -1 until a reading with a positive Count arrives. Readings with Count 0 leave both
        /// this value and the error flag unchanged.
        /// </summary>
        protected double _recentDensity = -1;
        protected string _errorFlg = "00000000";

        /// <summary>
        /// Optional; each use below checks it for null first.
        /// </summary>
        public ProgressTask ProgressTask
        {
            get;
            set;
        }

        /// <summary>
        /// A value outside 0 to 6 has no Phase member and falls through to the default label
        /// "*****".
        /// </summary>
        public static string GetPhaseLabel(int iPhase)
        {
            return GetPhaseLabel((Phase)iPhase);
        }

        public static string GetPhaseLabel(Phase phase)
        {
            switch (phase)
            {
                case Phase.Initial:
                    return Properties.Resources.Initial;
                case Phase.AmbientPurge1:
                    return Properties.Resources.AmbientPurge;
                case Phase.AmbientSample1:
                    return Properties.Resources.AmbientSample;
                case Phase.MaskPurge:
                    return Properties.Resources.MaskPurge;
                case Phase.MaskSample:
                    return Properties.Resources.MaskSample;
                case Phase.AmbientPurge2:
                    return Properties.Resources.AmbientPurge;
                case Phase.AmbientSample2:
                    return Properties.Resources.AmbientSample;
                default:
                    return "*****";
            }
        }

        /// <summary>
        /// Only waits: this phase changes no valve and takes no reading.
        /// </summary>
        protected void doInitial(int sec)
        {
            _stopWatch.Reset();
            _stopWatch.Start();

            // Deadlines advance in fixed 500 ms steps from the stopwatch start, not from each
            // wake, so a late wake shortens the next sleep instead of adding drift. If the loop is
            // already past a deadline, it does not sleep. With sec = 3 the loop wakes at 500,
            // 1000, ... 3000 ms, six times, then ends; sec = 0 skips the loop.
            int nextTimeoutMilliSec = 500;
            int interval = sec * MilliSecPerSec;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < interval)
            {
                long interval2 = nextTimeoutMilliSec - _stopWatch.ElapsedMilliseconds;
                if (interval2 > 0)
                {
                    Sleep((int)interval2);
                }
                nextTimeoutMilliSec += 500;
            }
            _stopWatch.Stop();
        }
        /// <summary>
        /// Keeps the latest density and error flag current while the valve draws ambient air, and
        /// records nothing else.
        /// </summary>
        protected virtual void doAmbientPurge(int sec)
        {
            _serialCommand.ValveToAmbient();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();   // clear current data

            int nextTimeoutMilliSec = 500;
            int interval = sec * MilliSecPerSec;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < interval)
            {
                long interval2 = nextTimeoutMilliSec - _stopWatch.ElapsedMilliseconds;
                if (interval2 > 0)
                {
                    Sleep((int)interval2);
                }
                nextTimeoutMilliSec += 500;

                // One reading is taken per step after the sleep, so a phase of sec seconds takes
                // up to 2 × sec readings.
                SerialCommand.FData fData = _serialCommand.GetData();
                if (fData.Count > 0)
                {
                    _recentDensity = fData.Density;
                    _errorFlg = fData.ErrorFlag;
                }
            }
            _stopWatch.Stop();
        }
        /// <summary>
        /// Adds one density string for each 500 ms step whose reading has a positive Count. Steps
        /// without data add nothing, so the list can have fewer entries than steps. Density is
        /// formatted with the current culture.
        /// </summary>
        protected virtual void doAmbientPurge(int sec, ref List<string> Data)
        {
            _serialCommand.ValveToAmbient();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();   // clear current data

            int nextTimeoutMilliSec = 500;
            int interval = sec * MilliSecPerSec;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < interval)
            {
                long interval2 = nextTimeoutMilliSec - _stopWatch.ElapsedMilliseconds;
                if (interval2 > 0)
                {
                    Sleep((int)interval2);
                }
                nextTimeoutMilliSec += 500;

                SerialCommand.FData fData = _serialCommand.GetData();
                if (fData.Count > 0)
                {
                    _recentDensity = fData.Density;
                    if (fData.Count != 0)
                        Data.Add(fData.Density.ToString());
                    else
                        Data.Add("0");

                    _errorFlg = fData.ErrorFlag;
                }
            }
            _stopWatch.Stop();
        }

        /// <summary>
        /// Unlike the purge phases, each wake comes 5 ms after the 500 ms boundary. Every reading
        /// goes to the sampler, including readings with Count 0.
        /// </summary>
        protected virtual void doAmbientSample(int sec, ConcentrationSampler sampler)
        {
            _serialCommand.ValveToAmbient();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();   // clear current data

            int nextTimeoutMilliSec = 500;
            int interval = sec * MilliSecPerSec;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < interval)
            {
                long interval2 = nextTimeoutMilliSec - _stopWatch.ElapsedMilliseconds;
                if (interval2 > 0)
                {
                    // The extra 5 ms is added only when a sleep is needed; a late step reads
                    // immediately.
                    Sleep((int)interval2 + 5);
                }
                nextTimeoutMilliSec += 500;

                SerialCommand.FData fData = _serialCommand.GetData();
                if (fData.Count > 0)
                {
                    _recentDensity = fData.Density;
                    _errorFlg = fData.ErrorFlag;
                }
                // With a null sampler, this phase only tracks the density and the error flag.
                if (sampler != null)
                {
                    sampler.AddData(fData);
                    if (this.ProgressTask != null)
                    {
                        this.ProgressTask.Concentration = sampler.LastSample;
                        this.ProgressTask.setErrorType(sampler.Errors);
                        // Re-evaluated on every step, so the flag clears again once the sample
                        // drops below GlobalSettings.HighConcWarningLevel.
                        this.ProgressTask.WarnsHighAmbientConcentration = this.ProgressTask.Concentration >= Models.Settings.Settings.Instance.GlobalSettings.HighConcWarningLevel;
                    }
                }
            }
        }

        protected virtual void doAmbientSample(int sec, ConcentrationSampler sampler, ref List<string> Data)
        {
            _serialCommand.ValveToAmbient();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();   // clear current data

            int nextTimeoutMilliSec = 500;
            int interval = sec * MilliSecPerSec;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < interval)
            {
                long interval2 = nextTimeoutMilliSec - _stopWatch.ElapsedMilliseconds;
                if (interval2 > 0)
                {
                    Sleep((int)interval2 + 5);
                }
                nextTimeoutMilliSec += 500;

                SerialCommand.FData fData = _serialCommand.GetData();
                if (fData.Count > 0)
                {
                    _recentDensity = fData.Density;
                    _errorFlg = fData.ErrorFlag;
                }
                if (sampler != null)
                {
                    sampler.AddData(fData);
                    // Here the list gets one entry per step while a sampler is given: the density,
                    // or "0" when the reading has Count 0. Without a sampler, nothing is added.
                    if (fData.Count != 0)
                        Data.Add(fData.Density.ToString());
                    else
                        Data.Add("0");
                    if (this.ProgressTask != null)
                    {
                        this.ProgressTask.Concentration = sampler.LastSample;
                        this.ProgressTask.setErrorType(sampler.Errors);
                        this.ProgressTask.WarnsHighAmbientConcentration = this.ProgressTask.Concentration >= Models.Settings.Settings.Instance.GlobalSettings.HighConcWarningLevel;
                    }
                }
            }
        }

        /// <summary>
        /// Same as the ambient purge, but with the valve set to the mask.
        /// </summary>
        protected virtual void doMaskPurge(int sec)
        {
            _serialCommand.ValveToMask();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();   // clear current data

            int nextTimeoutMilliSec = 500;
            int interval = sec * MilliSecPerSec;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < interval)
            {
                long interval2 = nextTimeoutMilliSec - _stopWatch.ElapsedMilliseconds;
                if (interval2 > 0)
                {
                    Sleep((int)interval2);
                }
                nextTimeoutMilliSec += 500;

                SerialCommand.FData fData = _serialCommand.GetData();
                if (fData.Count > 0)
                {
                    _recentDensity = fData.Density;
                    _errorFlg = fData.ErrorFlag;
                }
            }
            _stopWatch.Stop();
        }
        /// <summary>
        /// Builds its list exactly as the ambient purge overload does: one entry per step that had
        /// data.
        /// </summary>
        protected virtual void doMaskPurge(int sec, ref List<string> Data)
        {
            _serialCommand.ValveToMask();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();   // clear current data

            int nextTimeoutMilliSec = 500;
            int interval = sec * MilliSecPerSec;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < interval)
            {
                long interval2 = nextTimeoutMilliSec - _stopWatch.ElapsedMilliseconds;
                if (interval2 > 0)
                {
                    Sleep((int)interval2);
                }
                nextTimeoutMilliSec += 500;

                SerialCommand.FData fData = _serialCommand.GetData();
                if (fData.Count > 0)
                {
                    _recentDensity = fData.Density;
                    if (fData.Count != 0)
                        Data.Add(fData.Density.ToString());
                    else
                        Data.Add("0");

                    _errorFlg = fData.ErrorFlag;
                }
            }
            _stopWatch.Stop();
        }

        /// <summary>
        /// Same polling and ProgressTask updates as the ambient sample phase, but with the valve
        /// set to the mask. The high-concentration flag is still computed from the current sample
        /// against the same level.
        /// </summary>
        protected virtual void doMaskSample(int sec, ConcentrationSampler sampler)
        {
            _serialCommand.ValveToMask();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();   // clear current data

            int nextTimeoutMilliSec = 500;
            int interval = sec * MilliSecPerSec;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < interval)
            {
                long interval2 = nextTimeoutMilliSec - _stopWatch.ElapsedMilliseconds;
                if (interval2 > 0)
                {
                    Sleep((int)interval2 + 5);
                }
                nextTimeoutMilliSec += 500;

                SerialCommand.FData fData = _serialCommand.GetData();
                if (fData.Count > 0)
                {
                    _recentDensity = fData.Density;
                    _errorFlg = fData.ErrorFlag;
                }
                if (sampler != null)
                {
                    sampler.AddData(fData);
                    if (this.ProgressTask != null)
                    {
                        this.ProgressTask.Concentration = sampler.LastSample;
                        this.ProgressTask.setErrorType(sampler.Errors);
                        this.ProgressTask.WarnsHighAmbientConcentration = this.ProgressTask.Concentration >= Models.Settings.Settings.Instance.GlobalSettings.HighConcWarningLevel;
                    }
                }
            }
            _stopWatch.Stop();
        }

        /// <summary>
        /// Like the ambient sample overload that takes a list: one entry per step while a sampler
        /// is given.
        /// </summary>
        protected virtual void doMaskSample(int sec, ConcentrationSampler sampler, ref List<string> Data)
        {
            _serialCommand.ValveToMask();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();   // clear current data

            int nextTimeoutMilliSec = 500;
            int interval = sec * MilliSecPerSec;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < interval)
            {
                long interval2 = nextTimeoutMilliSec - _stopWatch.ElapsedMilliseconds;
                if (interval2 > 0)
                {
                    Sleep((int)interval2 + 5);
                }
                nextTimeoutMilliSec += 500;

                SerialCommand.FData fData = _serialCommand.GetData();
                if (fData.Count > 0)
                {
                    _recentDensity = fData.Density;
                    _errorFlg = fData.ErrorFlag;
                }
                if (sampler != null)
                {
                    sampler.AddData(fData);
                    if (fData.Count != 0)
                        Data.Add(fData.Density.ToString());
                    else
                        Data.Add("0");
                    if (this.ProgressTask != null)
                    {
                        this.ProgressTask.Concentration = sampler.LastSample;
                        this.ProgressTask.setErrorType(sampler.Errors);
                        this.ProgressTask.WarnsHighAmbientConcentration = this.ProgressTask.Concentration >= Models.Settings.Settings.Instance.GlobalSettings.HighConcWarningLevel;
                    }
                }
            }
            _stopWatch.Stop();
        }

        /// <summary>
        /// Stops the ProgressTask first, then sets the flag. The running phase notices the flag at
        /// its next loop test, after at most one sleep of about half a second. This method does not
        /// wait; call Wait for that.
        /// </summary>
        public void Stop()
        {
            if (this.ProgressTask != null)
            {
                this.ProgressTask.Stop();
            }
            _shouldStop = true;
        }

        /// <summary>
        /// Joins the ProgressTask before this task's own thread, so both have finished when this
        /// returns.
        /// </summary>
        public override void Wait()
        {
            if (this.ProgressTask != null)
            {
                this.ProgressTask.Wait();
            }

            base.Wait();
        }
    }
}
