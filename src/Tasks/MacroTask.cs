/*
 * Runs a macro: a list of exercises that each go through ambient purge, ambient sample, mask purge
 * and mask sample, while status is published through events and the shared MacroStatus. startTask
 * wraps executeTask so that MacroDidFinish is raised even when the run throws. Each phase override
 * records its phase under the status lock and then calls the base CommandTask method. The realtime
 * and F-command loops keep sampling on a fixed timer and push an AREPORT string through
 * SendUDPReport until _shouldStop is set.
 */
using System;
using MaskFit.Common;
using MaskFit.Properties;

namespace MaskFit.Tasks
{
    public class MacroDidFinishEventArgs : EventArgs
    { }

    public class DidUpdateStatusEventArgs : EventArgs
    {
        public string Status { get; set; }
        public string ExNo { get; set; }
        public string ProgressLabel { get; set; }
    }

    public class MacroTask : CommandTask
    {
        /// <summary>
        /// CreateInstance wraps numbers at this value, so they cycle through 0 to 9.
        /// </summary>
        public const int MaxManagementNumber = 9;

        private MacroStatus _status;

        public int ManagementNumber { get; set; }
        public event SendUDPReportEventHandler SendUDPReport;
        public event MacroDidFinishEventHandler MacroDidFinish;
        public event DidUpdateStatusEventHandler DidUpdateStatus;

        #region フィット用
        /// <summary>
        /// Read by doFCommandSampleForever; while it is true the loop keeps its timing but reads no
        /// data and sends no reports.
        /// </summary>
        public bool FCommandStop { get; set; }
        #endregion

        #region Task
        protected override void startTask()
        {
            try
            {
                executeTask();
            }
            finally
            {
                if (this.MacroDidFinish != null)
                {
                    var e = new MacroDidFinishEventArgs();
                    this.MacroDidFinish(this, e);
                }
            }
        }

        #region Buzz
        private BuzzerTask _buzzerTask = null;

        private void buzz(params int[] periods)
        {
            // Waits for the previous buzzer pattern to end before starting the next, so patterns
            // never overlap; on the first call there is nothing to wait for.
            if (_buzzerTask != null) _buzzerTask.Wait();
            _buzzerTask = new BuzzerTask();
            _buzzerTask.SetPeriods(periods);
            _buzzerTask.Start();
        }
        #endregion

        #region executeTask
        private void executeTask()
        {
            _serialCommand.FlushBuffers(3, 25);
            GC.Collect();  // Collect garbage to avoid gc thread's touching spectrometer.

            // Each sampler is Reset before its phase, so an average covers only the current
            // exercise.
            var ambientSampler = new ConcentrationSampler();
            var maskSampler = new ConcentrationSampler();

            // One args object serves every status event, so a field that is not set in an
            // iteration keeps the value from an earlier one.
            var statusUpdateEventArgs = new DidUpdateStatusEventArgs();

            var pcToolTask = PCToolTask.Instance;

            var global = Models.Settings.Settings.Instance.GlobalSettings;
            var hasNoMaskSampleTask = false; // Realtime is the latest exercise

            for (var i = 0; i < _status.Exercises.Count; i++)
            {
                // Checked here only between exercises; the do* methods check it again inside each
                // exercise.
                if (_shouldStop) break;

                lock (_status)
                {
                    _status._exerciseIndex = i;
                }

                var exercise = _status.Exercises[i];

                // That loop returns only after _shouldStop is set, so the check at the top of the
                // next iteration ends the macro and no later exercise runs.
                if(exercise.FCommandFlg)
                {
                    //Fコマンドは実行せず、シリアルポートを監視してフライト受信したらレポート送信する。
                    doFCommandSampleForever(exercise.RealtimeIntervalMSec);
                }
                else
                {
                    var ambientPurgeSeconds = exercise.AmbientPurgeSeconds;
                    var ambientSampleSeconds = exercise.AmbientSampleSeconds;
                    var maskPurgeSeconds = exercise.MaskPurgeSeconds;
                    var maskSampleSeconds = exercise.MaskSampleSeconds;
                    var versionSetting = Models.Settings.Settings.Instance.ValidationCheckSettings;
                    // When ModelSel is on and the exercise has no ambient time (purge plus sample
                    // is 0), the valve is switched to ambient and then back to mask before the
                    // exercise starts.
                    if (versionSetting.ModelSel)
                    {
                        if (exercise.AmbientPurgeSeconds + exercise.AmbientSampleSeconds == 0)
                        {
                            Common.SerialCommand.Instance.ValveToAmbient();
                            Common.SerialCommand.Instance.ValveToMask();
                        }
                    }

                    if (this.DidUpdateStatus != null)
                    {
                        statusUpdateEventArgs.Status = _status.Exercises[i].StatusMessage;
                        // ExNo is set only for timed exercises, and only when there are more than
                        // 2. Example with 4: the first three show 1, 2 and 3 out of 3, and the
                        // last shows Finishing.
                        if (exercise.RealtimeIntervalMSec <= 0)
                        {
                            if( i == _status.Exercises.Count-1 )
                            {
                                if (_status.Exercises.Count != 1 && _status.Exercises.Count != 2)
                                {
                                    statusUpdateEventArgs.ExNo = Resources.Finishing;
                                }
                            }
                            else
                            {
                                if (_status.Exercises.Count != 1 && _status.Exercises.Count != 2)
                                {
                                    statusUpdateEventArgs.ExNo = string.Format(Resources.FMT2_ExerciseNumber, i + 1, _status.Exercises.Count - 1);
                                }
                            }
                        }
                        this.DidUpdateStatus(this, statusUpdateEventArgs);
                    }

                    // Timed exercises buzz at their start. A realtime exercise sets the flag that
                    // later suppresses the final buzz.
                    if (exercise.RealtimeIntervalMSec <= 0)
                    {
                        if (!_shouldStop && global.BuzzerSound)
                        {
                            buzz(Globals.StartingBuzz);
                        }
                    }
                    else
                    {
                        // Realtime is the latest exercise
                        hasNoMaskSampleTask = true;
                    }

                    // The total of all four phases. Example: 5 + 10 + 5 + 30 gives 50. Phases 1 to
                    // 4 are then set in order as each part begins.
                    pcToolTask.ProgressTask.Maximum = ambientPurgeSeconds + ambientSampleSeconds + maskPurgeSeconds + maskSampleSeconds;
                    pcToolTask.ProgressTask.Start();
                    pcToolTask.ProgressTask.Phase = 1;
                    doAmbientPurge(ambientPurgeSeconds);

                    pcToolTask.ProgressTask.Phase = 2;
                    ambientSampler.Reset();
                    doAmbientSample(ambientSampleSeconds, ambientSampler);
                    // Read even when the phase was skipped, so the value then comes from a freshly
                    // reset sampler.
                    exercise.AmbientSampleDensity = ambientSampler.AverageRawDensity;

                    pcToolTask.ProgressTask.Phase = 3;
                    doMaskPurge(maskPurgeSeconds);

                    pcToolTask.ProgressTask.Phase = 4;
                    // A realtime exercise samples until stopped and leaves MaskSampleDensity
                    // untouched.
                    if (exercise.RealtimeIntervalMSec > 0)
                    {
                        if (this.DidUpdateStatus != null)
                        {
                            statusUpdateEventArgs.ProgressLabel = Resources.MaskSample;
                            this.DidUpdateStatus(this, statusUpdateEventArgs);
                        }
                        doRealtimeMaskSample(exercise.RealtimeIntervalMSec);
                        if (this.DidUpdateStatus != null)
                        {
                            // After realtime sampling, the status text is replaced with
                            // PCToolTask's status string and the progress label is cleared.
                            statusUpdateEventArgs.Status = PCToolTask.Instance._StatusStr;
                            statusUpdateEventArgs.ProgressLabel = "";
                            this.DidUpdateStatus(this, statusUpdateEventArgs);
                        }
                    }
                    else
                    {
                        maskSampler.Reset();
                        doMaskSample(maskSampleSeconds, maskSampler);
                        exercise.MaskSampleDensity = maskSampler.AverageRawDensity;
                    }

                    // Stop and then Wait, so the progress task has ended before the next exercise
                    // starts it again.
                    pcToolTask.ProgressTask.Stop();
                    pcToolTask.ProgressTask.Wait();
                }
            }

            // When the run completes normally, a last event clears the exercise number and
            // progress label.
            if (!_shouldStop && this.DidUpdateStatus != null)
            {
                statusUpdateEventArgs.ExNo = "";
                statusUpdateEventArgs.ProgressLabel = "";
                this.DidUpdateStatus(this, statusUpdateEventArgs);
            }

            lock (_status)
            {
                // Terminated if a stop was requested, otherwise Finished with the valve left on
                // mask.
                if (_shouldStop)
                {
                    _status._state = MacroState.Terminated;
                }
                else
                {
                    _status._state = MacroState.Finished;
                    Common.SerialCommand.Instance.ValveToMask();
                }

                // Buzzes at the end only if no realtime exercise ran, whether the run finished or
                // was terminated.
                if (!hasNoMaskSampleTask && global.BuzzerSound)
                {
                    buzz(Globals.StartingBuzz);
                }
            }
        }
        #endregion
        #endregion

        #region Management Number
        /// <summary>
        /// The number CreateInstance hands out next; one counter is shared by every MacroTask.
        /// </summary>
        internal static int _nextManagementNumber = 0;
        #endregion

        #region Constructor

        /// <summary>
        /// Private, so every task gets a management number through CreateInstance.
        /// </summary>
        private MacroTask(MacroStatus macroStatus)
        {
            _status = macroStatus;
        }

        public static MacroTask CreateInstance(MacroStatus macroStatus) {
            var task = new MacroTask(macroStatus);
            task.ManagementNumber = _nextManagementNumber;
            // Example: after 9 is handed out, (9 + 1) % 10 gives 0 for the next task.
            _nextManagementNumber = (_nextManagementNumber + 1) % (MaxManagementNumber + 1);
            return task;
        }
        #endregion

        #region doXxx

        /// <summary>
        /// This and the other phase overrides skip the phase when seconds &lt;= 0 or a stop is
        /// pending, and then leave the reported phase unchanged.
        /// </summary>
        protected override void doAmbientPurge(int seconds)
        {
            if (seconds > 0 && !_shouldStop)
            {
                lock (_status)
                {
                    _status._phase = MacroPhase.AmbientPurge;
                }
                base.doAmbientPurge(seconds);
            }
        }

        protected override void doAmbientSample(int seconds, ConcentrationSampler sampler)
        {
            if (seconds > 0 && !_shouldStop)
            {
                lock (_status)
                {
                    _status._phase = MacroPhase.AmbientSample;
                }
                base.doAmbientSample(seconds, sampler);
            }
        }

        protected override void doMaskPurge(int seconds)
        {
            if (seconds > 0 && !_shouldStop)
            {
                lock (_status)
                {
                    _status._phase = MacroPhase.MaskPurge;
                }
                base.doMaskPurge(seconds);
            }
        }

        protected override void doMaskSample(int seconds, ConcentrationSampler sampler)
        {
            if (seconds > 0 && !_shouldStop)
            {
                lock (_status)
                {
                    _status._phase = MacroPhase.MaskSample;
                }
                base.doMaskSample(seconds, sampler);
            }
        }

        /// <summary>
        /// Takes no duration: the phase is set to MaskSample and sampling runs until _shouldStop.
        /// </summary>
        private void doRealtimeMaskSample(int intervalMSec)
        {
            if (!_shouldStop)
            {
                lock (_status)
                {
                    _status._phase = MacroPhase.MaskSample;
                }
                doMaskSampleForever(intervalMSec);
            }
        }

        /// <summary>
        /// Fit test to measure Ccs.
        /// e.g.Cs:950ppt Ts:45sec Cs:950ppt Ts:15sec
        /// </summary>
        private void doMaskSampleForever(int intervalMSec)
        {
           _serialCommand.ValveToMask();

           _stopWatch.Reset();
           _stopWatch.Start();

            //PC-TK has echo back of command,so wait time is needed.
           _serialCommand.GetData();

           // remainTime is the next deadline in ms from the stopwatch start, and each pass adds
           // one interval, so a slow pass does not push later deadlines back. Example with 1000
           // ms: if a pass ends at 1305 ms, it sleeps 2000 - 1305 + 5 = 700 ms; if it is already
           // past a deadline, it skips the sleep and catches up.
           int remainTime = intervalMSec;

           while (!_shouldStop)
           {
                long sleepTime = remainTime - _stopWatch.ElapsedMilliseconds;

                if (sleepTime > 0)
                {
                    // Adds 5 ms so the wake-up lands just after the deadline.
                    Sleep((int)sleepTime + 5);
                }

                remainTime += intervalMSec;

                //PC-TK has echo back of command,so wait time is needed.

                var data = _serialCommand.GetData();

                // An empty read keeps the previous density in the report.
                if (data.Count > 0)
                {
                    _recentDensity = data.Density;
                }

                // Sent every interval, even when no new data arrived.
                var report = CreateReport();

                if (this.SendUDPReport != null)
                {
                    var e = new SendUDPReportEventArgs();
                    e.Report = report;
                    this.SendUDPReport(this, e);
                }
            }

            _stopWatch.Stop();
        }

        /// <summary>
        /// Same fixed-interval loop as doMaskSampleForever, but it leaves the valve alone and can
        /// be muted through FCommandStop.
        /// </summary>
        private void doFCommandSampleForever(int intervalMSec)
        {
            _stopWatch.Reset();
            _stopWatch.Start();

            //PC-TK has echo back of command,so wait time is needed.
            _serialCommand.GetData();

            int remainTime = intervalMSec;

            while (!_shouldStop)
            {
                long sleepTime = remainTime - _stopWatch.ElapsedMilliseconds;

                if (sleepTime > 0)
                {
                    Sleep((int)sleepTime + 5);
                }

                remainTime += intervalMSec;

                //PC-TK has echo back of command,so wait time is needed.
                if (FCommandStop == false)
                {
                    var data = _serialCommand.GetData();

                    if (data.Count > 0)
                    {
                        _recentDensity = data.Density;
                    }

                    // Checked again after the read, so a stop set while GetData was running stops
                    // this report.
                    if (FCommandStop == false)
                    {
                        var report = CreateReport();
                        if (this.SendUDPReport != null)
                        {
                            var e = new SendUDPReportEventArgs();
                            e.Report = report;
                            this.SendUDPReport(this, e);
                        }
                    }
                }
            }

            _stopWatch.Stop();
        }

        #endregion

        #region CreateReport

        /// <summary>
        /// Copies the latest density and error flag into the status and formats it in one lock;
        /// ToString locks the same object again, which the monitor allows on the same thread.
        /// </summary>
        public string CreateReport()
        {
            lock (_status)
            {
                _status.RecentValue = _recentDensity;
                _status.ErrorFlg = _errorFlg;
                return _status.ToString();
            }
        }

        #endregion
    }

    public class RealtimeWillStartEventArgs : EventArgs
    { }

    public class RealtimeTestWillStartEventArgs : EventArgs
    {
        public RealtimeTask.Test TestIndex { get; set; }
    }

    public class RealtimeTestDidFinishEventArgs : EventArgs
    {
        public RealtimeTask.Test TestIndex { get; set; }
        public bool TestAborted { get; set; }
    }

    /// <summary>
    /// Holds the AREPORT line built by CreateReport for SendUDPReport handlers.
    /// </summary>
    public class SendUDPReportEventArgs : EventArgs
    {
        public string Report { get; set; }
    }

    public class SendFCommandEventArgs : EventArgs
    {
        public string Report { get; set; }
    }
}
