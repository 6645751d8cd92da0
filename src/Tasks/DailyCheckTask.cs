using System;
using System.Threading;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;

namespace MaskFit.Tasks
{
    /// <summary>
    /// Runs one test of the daily (validation) check per startTask call: 0 minimum particle check
    /// (mask line, HEPA filter off), 1 zero check (mask line, HEPA filter on), 2 maximum fit
    /// factor check (ambient line, then mask line through the filter). Phase times come from
    /// ValidationCheckSettings. A test that ends without a stop moves on to the next index; the
    /// form calls Start again for it. The results go into the one Daily that GetDaily returns.
    /// </summary>
    public class DailyCheckTask : CommandTask
    {
        public const int MinParticleCheck = 0;
        public const int ZeroCheck = 1;
        public const int MaxFitFactorCheck = 2;

        public event DailyCheckWillStartEventHandler DailyCheckWillStart;
        public event DailyCheckDidFinishEventHandler DailyCheckDidFinish;
        public event DailyCheckTestWillStartEventHandler TestWillStart;
        public event DailyCheckTestDidFinishEventHandler TestDidFinish;

        ConcentrationSampler _ambientSampler, _maskSampler;
        /// <summary>
        /// The test the next startTask runs, and the one it ran last.
        /// </summary>
        int _testIndex;
        int _lastTestIndex;
        bool _progressTaskStarted;
        Daily _daily;

        /// <summary>
        /// Readings of the last run of each test, in particles/cc.
        /// </summary>
        double _minParticleConcentration;
        double _zeroConcentration;
        double _maxFitFactorAmbientConcentration;
        double _maxFitFactorMaskConcentration;

        public DailyCheckTask()
        {
            // Maximum is replaced for each test in startTask before any phase starts.
            this.ProgressTask = new ProgressTask(1, 99999999, 1000);
            this.Priority = ThreadPriority.Highest;

            _ambientSampler = new ConcentrationSampler();
            _maskSampler = new ConcentrationSampler();
            _daily = new Daily();
        }

        protected override void startTask()
        {
            int testIndex = _testIndex;
            _lastTestIndex = testIndex;
            ValidationCheckSettings times = Settings.Instance.ValidationCheckSettings;

            _serialCommand.FlushBuffers(3, 10);
            _ambientSampler.Reset();
            _maskSampler.Reset();

            if (testIndex == MinParticleCheck && DailyCheckWillStart != null)
            {
                InvokeAsync(() =>
                {
                    var e = new DailyCheckWillStartEventArgs();
                    this.DailyCheckWillStart(this, e);
                });
            }

            if (TestWillStart != null)
            {
                InvokeAsync(() =>
                {
                    var e = new DailyCheckTestWillStartEventArgs();
                    e.TestIndex = testIndex;
                    this.TestWillStart(this, e);
                });
            }

            _progressTaskStarted = false;
            switch (testIndex)
            {
                case MinParticleCheck:
                    this.ProgressTask.Maximum = times.MinMaskPurgeTime + times.MinMaskSampleTime;
                    setProgressState(Phase.MaskPurge);
                    doMaskPurge(times.MinMaskPurgeTime);
                    setProgressState(Phase.MaskSample);
                    doMaskSample(times.MinMaskSampleTime, _maskSampler);
                    _minParticleConcentration = _maskSampler.ParticleConcentration;
                    break;
                case ZeroCheck:
                    this.ProgressTask.Maximum = times.ZeroMaskPurgeTime + times.ZeroMaskSampleTime;
                    setProgressState(Phase.MaskPurge);
                    doMaskPurge(times.ZeroMaskPurgeTime);
                    setProgressState(Phase.MaskSample);
                    doMaskSample(times.ZeroMaskSampleTime, _maskSampler);
                    _zeroConcentration = _maskSampler.ParticleConcentration;
                    break;
                case MaxFitFactorCheck:
                    this.ProgressTask.Maximum = times.MaxAmbientPurgeTime + times.MaxAmbientSampleTime + times.MaxMaskPurgeTime + times.MaxMaskSampleTime;
                    setProgressState(Phase.AmbientPurge1);
                    doAmbientPurge(times.MaxAmbientPurgeTime);
                    setProgressState(Phase.AmbientSample1);
                    doAmbientSample(times.MaxAmbientSampleTime, _ambientSampler);
                    _maxFitFactorAmbientConcentration = _ambientSampler.ParticleConcentration;
                    setProgressState(Phase.MaskPurge);
                    doMaskPurge(times.MaxMaskPurgeTime);
                    setProgressState(Phase.MaskSample);
                    doMaskSample(times.MaxMaskSampleTime, _maskSampler);
                    _maxFitFactorMaskConcentration = _maskSampler.ParticleConcentration;
                    break;
            }
            GC.Collect();

            // The progress task is stopped and waited for before the test is reported.
            this.ProgressTask.Stop();
            this.ProgressTask.Wait();

            bool aborted = _shouldStop;
            if (!aborted)
            {
                _testIndex = testIndex + 1;
            }

            if (this.TestDidFinish != null)
            {
                InvokeAsync(() =>
                {
                    var e = new DailyCheckTestDidFinishEventArgs();
                    e.TestIndex = testIndex;
                    e.TestAborted = aborted;
                    this.TestDidFinish(this, e);
                });
            }

            // Posted after TestDidFinish, whose handler judges the last test first.
            if (!aborted && testIndex == MaxFitFactorCheck && this.DailyCheckDidFinish != null)
            {
                InvokeAsync(() =>
                {
                    var e = new DailyCheckDidFinishEventArgs();
                    this.DailyCheckDidFinish(this, e);
                });
            }
        }

        private void setProgressState(Phase phase)
        {
            this.ProgressTask.Phase = (int)phase;
            if (!_progressTaskStarted)
            {
                this.ProgressTask.Start();
                _progressTaskStarted = true;
            }
        }

        /// <summary>
        /// Clears a stop request. true goes back to test 0 with a new Daily record; false makes the
        /// next Start run the last test again (a retry after a failure).
        /// </summary>
        public void Reset(bool restart)
        {
            _shouldStop = false;
            if (restart)
            {
                _testIndex = MinParticleCheck;
                _daily = new Daily();
            }
            else
            {
                _testIndex = _lastTestIndex;
            }
        }

        /// <summary>
        /// The same object until Reset(true).
        /// </summary>
        public Daily GetDaily()
        {
            return _daily;
        }

        public double CalcMinParticleCheckValue()
        {
            double value = _minParticleConcentration;
            _daily.Particle = value;
            return value;
        }

        public double CalcZeroCheckValue()
        {
            double value = _zeroConcentration;
            _daily.Zero = value;
            return value;
        }

        /// <summary>
        /// Ambient over mask concentration. A mask reading of 0 gives a value above
        /// FitFactor.Infinity (see FitFactor.Calc).
        /// </summary>
        public double CalcMaxFitFactorCheckValue()
        {
            double value = FitFactor.Calc(_maxFitFactorMaskConcentration, _maxFitFactorAmbientConcentration);
            _daily.MaximumFitFactor = value;
            return value;
        }
    }
}
