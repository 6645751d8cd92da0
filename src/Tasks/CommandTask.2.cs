/*
 * Runs the timed phases of a mask fit test over a shared serial link and stopwatch: an idle wait,
 * then purge and sample phases that switch a valve to the ambient air or mask line and read one
 * measurement per 500 ms tick. Each phase method resets the shared stopwatch and loops until its
 * duration is reached or Stop sets _shouldStop. Every reading that carries data updates
 * _recentDensity and _errorFlg. Sample phases also feed a ConcentrationSampler and push its latest
 * result to the optional ProgressTask. Overloads with a string list also append each density as
 * text.
 */
using System.Collections.Generic;
using System.Diagnostics;

using MaskFit.Common;
using MaskFit.Properties;

namespace MaskFit.Tasks
{
    /// <summary>
    /// Abstract base for tasks that drive the measurement sequence, and subclasses call the
    /// protected phase methods in whatever order they need; the phase methods share one stopwatch
    /// and one stop flag, so they are meant to run one at a time on the task's own thread.
    /// </summary>
    public abstract class CommandTask : BaseTask
    {
        public const char InputClearCommand = (char) 27;

        /// <summary>
        /// Purge and sample each occur twice for ambient air, before and after the mask phases,
        /// with the mask phases between them.
        /// </summary>
        public enum Phase {Initial, AmbientPurge1, AmbientSample1, MaskPurge, MaskSample, AmbientPurge2, AmbientSample2};

        /// <summary>
        /// Casts the integer straight to Phase, so a value outside 0 to 6 is not rejected here but
        /// falls to the default label.
        /// </summary>
        public static string GetPhaseLabel(int iPhase)
        {
            return GetPhaseLabel((Phase) iPhase);
        }

        /// <summary>
        /// Both ambient purges share one label and both ambient samples share another, so the label
        /// alone cannot tell the first pass from the second.
        /// </summary>
        public static string GetPhaseLabel(Phase phase)
        {
            switch (phase)
            {
                case Phase.Initial:
                    return Resources.Initial;
                case Phase.AmbientPurge1:
                    return Resources.AmbientPurge;
                case Phase.AmbientSample1:
                    return Resources.AmbientSample;
                case Phase.MaskPurge:
                    return Resources.MaskPurge;
                case Phase.MaskSample:
                    return Resources.MaskSample;
                case Phase.AmbientPurge2:
                    return Resources.AmbientPurge;
                case Phase.AmbientSample2:
                    return Resources.AmbientSample;
                default:
                    // Reached only for values outside the enum, such as an int cast from the
                    // overload above.
                    return "*****";
            }
        }

        /// <summary>
        /// タスク実行側のフラグ
        /// </summary>
        protected bool _shouldStop = false;

        /// <summary>
        /// Shared by every phase method, and each one resets and restarts it on entry, so the
        /// elapsed time always counts from the start of the current phase.
        /// </summary>
        protected Stopwatch _stopWatch = new Stopwatch();

        /// <summary>
        /// Held as a reference to the shared SerialCommand instance, so valve position and data
        /// reads are common to every task that uses it.
        /// </summary>
        protected SerialCommand _serialCommand = SerialCommand.Instance;

        /// <summary>
        /// 最後に受信したデータ
        /// </summary>
        protected double _recentDensity = -1;

        /// <summary>
        /// Holds the error flag of the latest reading with data, and keeps this all-zero text until
        /// the first such reading arrives.
        /// </summary>
        protected string _errorFlg = "00000000";

        protected CommandTask()
        {
        }

        /// <summary>
        /// Optional; when null the phases still run and sample, but no concentration, error or
        /// warning is reported.
        /// </summary>
        public ProgressTask ProgressTask { get; set; }

        /// <summary>
        /// 空運転を行う
        /// </summary>
        protected void doInitial(int sec)
        {
            // Restarting here makes the loop condition and the 500 ms schedule below measure from
            // this call.
            _stopWatch.Reset();
            _stopWatch.Start();
            // Absolute deadline of the next tick in ms, raised by 500 each pass rather than
            // sleeping a fixed 500, so time spent outside Sleep does not push later ticks back.
            var timing = 500;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < sec*MilliSecPerSec)
            {
                // Sleeps only up to the deadline: if 520 ms have passed when timing is 500, diff
                // is negative, no sleep happens, and the next pass at deadline 1000 sleeps about
                // 480 ms, so the loop catches up.
                var diff = timing - _stopWatch.ElapsedMilliseconds;
                if (diff > 0)
                {
                    Sleep((int) diff);
                }
                timing += 500;

            }
            _stopWatch.Stop();
        }

        /// <summary>
        /// The loop runs until sec multiplied by MilliSecPerSec ms have passed or Stop is called,
        /// whichever comes first.
        /// </summary>
        protected virtual void doAmbientPurge(int sec)
        {
            _serialCommand.ValveToAmbient();

            _stopWatch.Reset();
            _stopWatch.Start();
            // The value from this read is ignored, so the first reading the loop uses is the one
            // taken after the first tick.
            _serialCommand.GetData();
            var timing = 500;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < sec*MilliSecPerSec)
            {
                var diff = timing - _stopWatch.ElapsedMilliseconds;
                if (diff > 0)
                {
                    Sleep((int) diff);
                }
                timing += 500;
                // A reading with Count of zero leaves _recentDensity and _errorFlg at their
                // previous values.
                var d = _serialCommand.GetData();
                if (d.Count > 0)
                {
                    _recentDensity = d.Density;
                    _errorFlg = d.ErrorFlag;

                }
              
            }
            _stopWatch.Stop();
        }
        /// <summary>
        /// Same timing and reads as the overload above, but it also appends to Data, one text entry
        /// for each reading with data.
        /// </summary>
        protected virtual void doAmbientPurge(int sec, ref List<string> Data)
        {
            _serialCommand.ValveToAmbient();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();
            var timing = 500;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < sec * MilliSecPerSec)
            {
                var diff = timing - _stopWatch.ElapsedMilliseconds;
                if (diff > 0)
                {
                    Sleep((int)diff);
                }
                timing += 500;
                var d = _serialCommand.GetData();
                if (d.Count > 0)
                {
                    _recentDensity = d.Density;
                    if (d.Count != 0)
                    {
                        // Density is written with ToString under the current culture, so the
                        // decimal separator follows the machine's settings.
                        Data.Add(d.Density.ToString());
                    }
                    else
                    {
                        Data.Add("0");
                    }

                    _errorFlg = d.ErrorFlag;

                }

            }
            _stopWatch.Stop();
        }

        /// <summary>
        /// Unlike the purges, every reading, even one with no data, is handed to the sampler, and
        /// its running result is shown on the progress task on each tick.
        /// </summary>
        protected virtual void doAmbientSample(int sec, ConcentrationSampler sampler)
        {
            _serialCommand.ValveToAmbient();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();
            var timing = 500;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < sec*MilliSecPerSec)
            {
                var diff = timing - _stopWatch.ElapsedMilliseconds;
                if (diff > 0)
                {
                    // The extra 5 ms puts each read a little after the tick deadline. With a
                    // timing of 1000 and 990 ms elapsed, the sleep is 15 ms.
                    Sleep((int) diff + 5);
                }
                timing += 500;
                var d = _serialCommand.GetData();

                if (d.Count > 0)
                {
                  

                    _recentDensity = d.Density;

                   _errorFlg = d.ErrorFlag;

                }

                // With a null sampler this phase only refreshes _recentDensity and _errorFlg, and
                // nothing is sampled or reported.
                if (sampler != null)
                {
                    sampler.AddData(d);

                    if (ProgressTask != null)
                    {
                        ProgressTask.Concentration = sampler.LastSample;
                        ProgressTask.setErrorType(sampler.Errors);

                        // The warning flag is recomputed on every tick, so it clears again once
                        // the sampler's last sample drops below HighConcWarningLevel.
                        ProgressTask.WarnsHighAmbientConcentration = (ProgressTask.Concentration >=
                                                                      Models.Settings.Settings.Instance.GlobalSettings.
                                                                          HighConcWarningLevel);
                    }
                }
            }
        }
        /// <summary>
        /// Adds to the sampling above one Data entry per tick, written only when a sampler is
        /// given.
        /// </summary>
        protected virtual void doAmbientSample(int sec, ConcentrationSampler sampler, ref List<string> Data)
        {
            _serialCommand.ValveToAmbient();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();
            var timing = 500;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < sec * MilliSecPerSec)
            {
                var diff = timing - _stopWatch.ElapsedMilliseconds;
                if (diff > 0)
                {
                    Sleep((int)diff + 5);
                }
                timing += 500;
                var d = _serialCommand.GetData();

                if (d.Count > 0)
                {

                    _recentDensity = d.Density;
                    _errorFlg = d.ErrorFlag;

                }

                if (sampler != null)
                {
                    sampler.AddData(d);


                    // A tick with no reading still adds "0", so Data keeps one entry per tick and
                    // its index follows elapsed time in 500 ms steps.
                    if (d.Count != 0)
                    {
                        Data.Add(d.Density.ToString());
                    }
                    else
                    {
                        Data.Add("0");
                    }

                    if (ProgressTask != null)
                    {
                        ProgressTask.Concentration = sampler.LastSample;
                        ProgressTask.setErrorType(sampler.Errors);

                        ProgressTask.WarnsHighAmbientConcentration = (ProgressTask.Concentration >=
                                                                      Models.Settings.Settings.Instance.GlobalSettings.
                                                                          HighConcWarningLevel);
                    }
                }
            }
        }

 

        /// <summary>
        /// Same loop as the ambient purge, but the valve is set to the mask line first, so readings
        /// come from inside the mask.
        /// </summary>
        protected virtual void doMaskPurge(int sec)
        {
            _serialCommand.ValveToMask();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();
            var timing = 500;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < sec*MilliSecPerSec)
            {
                var diff = timing - _stopWatch.ElapsedMilliseconds;
                if (diff > 0)
                {
                    Sleep((int) diff);
                }
                timing += 500;
                var d = _serialCommand.GetData();
                if(d.Count> 0)
                {
                    _recentDensity = d.Density;
                    _errorFlg = d.ErrorFlag;

                }
            }
            _stopWatch.Stop();
        }

        /// <summary>
        /// Appends Data entries only for readings with data, so unlike the sample overloads its
        /// count can be less than the number of ticks.
        /// </summary>
        protected virtual void doMaskPurge(int sec, ref List<string> Data)
        {
            _serialCommand.ValveToMask();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();
            var timing = 500;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < sec * MilliSecPerSec)
            {
                var diff = timing - _stopWatch.ElapsedMilliseconds;
                if (diff > 0)
                {
                    Sleep((int)diff);
                }
                timing += 500;
                var d = _serialCommand.GetData();
                if (d.Count > 0)
                {
                    _recentDensity = d.Density;
                    if (d.Count != 0)
                    {
                        Data.Add(d.Density.ToString());
                    }
                    else
                    {
                        Data.Add("0");
                    }

                    _errorFlg = d.ErrorFlag;

                }
            }
            _stopWatch.Stop();
        }

        /// <summary>
        /// サンプリングを行う。
        /// </summary>
        protected virtual void doMaskSample(int sec, ConcentrationSampler sampler)
        {
            // Sets the valve to the mask line and then samples exactly as the ambient sample does,
            // including the 5 ms offset per tick and passing readings with no data to the sampler.
            _serialCommand.ValveToMask();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();
            var timing = 500;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < sec*MilliSecPerSec)
            {
                var diff = timing - _stopWatch.ElapsedMilliseconds;
                if (diff > 0)
                {
                    Sleep((int) diff + 5 );
                }
                timing += 500;
                var d = _serialCommand.GetData();
                if (d.Count > 0)
                {
                    _recentDensity = d.Density;
                    _errorFlg = d.ErrorFlag;

                }
              
              
                if (sampler != null)
                {
                    sampler.AddData(d);

                    if (ProgressTask != null)
                    {
                        ProgressTask.Concentration = sampler.LastSample;
                        ProgressTask.setErrorType(sampler.Errors);
                        ProgressTask.WarnsHighAmbientConcentration = (ProgressTask.Concentration >=
                                                                      Models.Settings.Settings.Instance.GlobalSettings.
                                                                          HighConcWarningLevel);
                    }
                }
            }
            _stopWatch.Stop();
        }

        /// <summary>
        /// Data receives one entry per tick, "0" when a reading has no data, and only while a
        /// sampler is given.
        /// </summary>
        protected virtual void doMaskSample(int sec, ConcentrationSampler sampler, ref List<string> Data)
        {
            _serialCommand.ValveToMask();

            _stopWatch.Reset();
            _stopWatch.Start();
            _serialCommand.GetData();
            var timing = 500;

            while (!_shouldStop && _stopWatch.ElapsedMilliseconds < sec * MilliSecPerSec)
            {
                var diff = timing - _stopWatch.ElapsedMilliseconds;
                if (diff > 0)
                {
                    Sleep((int)diff + 5);
                }
                timing += 500;
                var d = _serialCommand.GetData();
                if (d.Count > 0)
                {
                    _recentDensity = d.Density;
                    _errorFlg = d.ErrorFlag;

                }


                if (sampler != null)
                {
                    sampler.AddData(d);


                    // Uses the raw reading, not the sampler's result, so Data records per-tick
                    // densities while the progress task shows sampler.LastSample.
                    if (d.Count != 0)
                    {
                        Data.Add(d.Density.ToString());
                    }
                    else
                    {
                        Data.Add("0");
                    }

                    if (ProgressTask != null)
                    {
                        ProgressTask.Concentration = sampler.LastSample;
                        ProgressTask.setErrorType(sampler.Errors);
                        ProgressTask.WarnsHighAmbientConcentration = (ProgressTask.Concentration >=
                                                                      Models.Settings.Settings.Instance.GlobalSettings.
                                                                          HighConcWarningLevel);
                    }
                }
            }
            _stopWatch.Stop();
        }

        /// <summary>
        /// 実行を止める。
        /// </summary>
        public void Stop()
        {
            // The progress task is stopped first, and then the flag is set that the phase loops
            // check at the top of each pass. A running phase can therefore finish its current
            // sleep and read before it returns.
            if (ProgressTask != null)
            {
                ProgressTask.Stop();
            }
            // Nothing in this class sets the flag back to false, so after Stop any later phase
            // method still switches the valve and makes its first read, but it skips its loop.
            _shouldStop = true;
        }

        
 

        /// <summary>
        /// 実行が終わっていなかったら、待つ。
        /// </summary>
        public override void Wait()
        {
            // Waits for the progress task to end before the base wait, so both are done when this
            // returns.
            if (ProgressTask != null)
            {
                ProgressTask.Wait();
            }
            base.Wait();
        }
    }
}
