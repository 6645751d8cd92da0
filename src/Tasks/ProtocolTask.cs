/*
 * Runs a respirator fit-test protocol one exercise pass per startTask call, sampling ambient and
 * in-mask particle concentration over the serial link and storing the readings in per-exercise
 * arrays. Pass 0 initializes, passes 1 to N-1 each pick up the previous exercise's closing ambient
 * reading, and pass N, with no step of its own, finishes the test. Fit factors written into the
 * FitTest record by CalcFitFactor or RecalcFitFactor feed CalcOverallFitFactor, whose result
 * DoesPassOverall and AllPassed then judge. Listeners learn of progress through events raised with
 * InvokeAsync, and N95 respirators switch to separate generator thresholds and an N95 mode.
 */
using System;
using System.Linq;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;
using System.Threading;
using MaskFit.Properties;

namespace MaskFit.Tasks
{
    /// <summary>
    /// Each instance serves a single fit test: the exercise index only moves forward, and the
    /// FitTest record is built once in the constructor.
    /// </summary>
    public class ProtocolTask : CommandTask
    {
        /// <summary>
        /// Ambient concentration taken before each exercise, indexed by exercise;
        /// _ambientConcentrationB holds the reading taken after it.
        /// </summary>
        private double[] _ambientConcentrationA = new double[Protocol.MaxExerciseCount];
        private double[] _ambientConcentrationB = new double[Protocol.MaxExerciseCount];
        /// <summary>
        /// In-mask concentration for each exercise; excluded steps are never written here, so they
        /// keep whatever value they already held.
        /// </summary>
        private double[] _maskConcentration = new double[Protocol.MaxExerciseCount];

        #region Events
        public event ProtocolWillStartEventHandler ProtocolWillStart;
        public event ProtocolDidFinishEventHandler ProtocolDidFinish;
        public event ExerciseWillStartEventHandler ExerciseWillStart;
        public event ExerciseDidRecalcEventHandler ExerciseDidRecalc;
        public event ExerciseDidAbortEventHandler ExerciseDidAbort;
        public event ExerciseDidFinishEventHandler ExerciseDidFinish;
        #endregion Events

        /// <summary>
        /// Becomes true only after the finishing pass has run, because that pass uses index
        /// ValidExerciseCount and increments it once more.
        /// </summary>
        public bool HasFinished
        {
            get { return _exerciseIndex > this.ValidExerciseCount; }
        }

        public int ValidExerciseCount
        {
            get { return _protocol.ValidExerciseCount; }
        }

        /// <summary>
        /// Despite the name, gives the index of the next pass to run, which is also the number of
        /// passes completed.
        /// </summary>
        public int ExerciseCount
        {
            get { return _exerciseIndex; }
        }

        /// <summary>
        /// Data Storage for Fit Factor
        /// </summary>
        MaskFit.Models.Database.Protocol _protocol;
        MaskFit.Models.Database.People _people;
        MaskFit.Models.Database.Respirator _respirator;
        string _maskSize;
        string _operator;
        string _dueDate;
        MaskFit.Models.Database.FitTest _fitTest;
        /// <summary>
        /// The first, second and mask samplers are reset at the start of every pass; the average
        /// sampler never is, so it gathers every ambient sample of the whole test.
        /// </summary>
        ConcentrationSampler _firstAmbientSampler, _secondAmbientSampler;
        ConcentrationSampler _maskSampler, _averageAmbientSampler;
        int _exerciseIndex;
        bool _progressTaskStarted;
        /// <summary>
        /// Set only when the model selection flag is on, otherwise it stays at its default value;
        /// GetN95Mode exposes it.
        /// </summary>
        bool _N95Class;

        //For N95 Testing
        ValidationCheckSettings AF9Model = Settings.Instance.ValidationCheckSettings;
        NebulizerTask Nebtask = NebulizerTask.Instance;

        /// <summary>
        /// Constructor for Protocol Task
        /// </summary>
        /// <param name="status"></param>
        public ProtocolTask(AppStatus status)
        {
            // Copies the current selections from status, so later changes to status do not affect
            // a test already built.
            _protocol = status.SelectedProtocol;
            _people = status.SelectedPeople;
            _respirator = status.SelectedRespirator;
            _maskSize = status.MaskSize;
            _operator = status.Operator;
            _dueDate = status.DueDate;

            // The progress maximum set here is replaced at the start of every pass with the length
            // of that exercise.
            this.ProgressTask = new ProgressTask(1, 99999999, 1000);
            this.Priority = ThreadPriority.Highest;

            // The FitTest record carries person, respirator, protocol and operator details;
            // per-step fit factors and overall results are filled in later by the Calc and
            // DoesPass methods.
            _fitTest = new FitTest();
            _fitTest.CopyFrom(_people);
            _fitTest.CopyFrom(_respirator);
            _fitTest.CopyFrom(_protocol);
            _fitTest.MaskSize = _maskSize;
            _fitTest.Operator = _operator;
            _fitTest.DueDate = status.DueDate;
            _fitTest.SerialNumber = status.SelectedDatabase.GenerateFitTestSerialNumber();

            _firstAmbientSampler = new ConcentrationSampler();
            _secondAmbientSampler = new ConcentrationSampler();
            _maskSampler = new ConcentrationSampler();
            _averageAmbientSampler = new ConcentrationSampler();
        }

        /// <summary>
        /// Runs one pass: optional initial phase, ambient purge and sample, mask purge and sample,
        /// then, for algorithms 0 and 1, a second ambient purge and sample, before advancing
        /// _exerciseIndex. Which phases run depends on the protocol's Does* checks for the current
        /// index.
        /// </summary>
        protected override void startTask()
        {
            ProtocolStep currStep = null;
            if (_exerciseIndex < this.ValidExerciseCount)
            {
                // currStep stays null on the finishing pass, where the index equals
                // ValidExerciseCount and no protocol step remains.
                currStep = _protocol.Step[_exerciseIndex];
            }
            _serialCommand.FlushBuffers(3, 10);
            int steps = _protocol.ValidExerciseCount;
            bool isInitializing = _exerciseIndex == 0;
            // With N valid exercises, passes 0 to N run, so pass N is the finishing pass; for N =
            // 1 the single pass 0 is initializing, and pass 1 is finishing.
            bool isFinishing = _exerciseIndex == steps;

            _firstAmbientSampler.Reset();
            _secondAmbientSampler.Reset();
            _maskSampler.Reset();

            #region ProtocolWillStart
            if (isInitializing && ProtocolWillStart != null)
            {
                InvokeAsync(() =>
                {
                    ProtocolWillStartEventArgs e = new ProtocolWillStartEventArgs();
                    this.ProtocolWillStart(this, e);
                });
            }
            #endregion ProtocolWillStart

            #region ExerciseWillStart
            if (this.ExerciseWillStart != null)
            {
                InvokeAsync(() =>
                {
                    ExerciseWillStartEventArgs e = new ExerciseWillStartEventArgs();
                    e.ExerciseIndex = _exerciseIndex;
                    if (currStep != null)
                    {
                        e.ExerciseName = currStep.Exercise;
                    }
                    else
                    {
                        e.ExerciseName = Resources.Finishing;
                    }
                    e.IsFinishing = isFinishing;
                    // On the finishing pass no step exists at this index, so Exclude is read only
                    // for real exercises.
                    if (!isFinishing)
                    {
                        e.Exclude = _protocol.Step[_exerciseIndex].Exclude;
                    }
                    this.ExerciseWillStart(this, e);
                });
            }
            #endregion ExerciseWillStart

            // Cleared so the first setProgressState of this pass starts the progress task again
            // after the previous pass stopped it.
            _progressTaskStarted = false;
            this.ProgressTask.Maximum = _protocol.GetExerciseSeconds(_exerciseIndex, _protocol.Uses2AmbientSamples);

            #region N95 Check
            // Generator thresholds are reset to the normal values every pass, then replaced with
            // the N95 values only for an N95-class respirator on the selected model.
            Settings.Instance.GlobalSettings.GeneratorON_Test = Settings.Instance.GlobalSettings.GeneratorONValue;
            Settings.Instance.GlobalSettings.GeneratorOFF_Test = Settings.Instance.GlobalSettings.GeneratorOFFValue;
            if (AF9Model.ModelSel)
            {
                _N95Class = _respirator.Class;
                if (_respirator.Class)
                {
                    _serialCommand.SetN95On();
                    Settings.Instance.GlobalSettings.GeneratorON_Test = Settings.Instance.GlobalSettings.GeneratorONValueN95;
                    Settings.Instance.GlobalSettings.GeneratorOFF_Test = Settings.Instance.GlobalSettings.GeneratorOFFValueN95;
                }
            }
            #endregion N95 Check

            if (_protocol.DoesInitial(_exerciseIndex))
            {
                setProgressState(Phase.Initial);
                doInitial(5);
            }

            if (_protocol.DoesAmbientPurge1(_exerciseIndex))
            {
                setProgressState(Phase.AmbientPurge1);
                doAmbientPurge(_protocol.AmbientPurge);
            }

            if (_protocol.DoesAmbientSample1(_exerciseIndex))
            {
                setProgressState(Phase.AmbientSample1);
                doAmbientSample(_protocol.AmbientSample, _firstAmbientSampler);
                // Feeds the test-wide ambient average that CalcAverageAmbient reports.
                _averageAmbientSampler.AddSamples(_firstAmbientSampler);
                double concent = _firstAmbientSampler.ParticleConcentration;

                #region Excluded Ambient Code
                // In single-ambient mode, an excluded exercise's mask time is spent on more
                // ambient sampling instead: the leftover time is the mask sample minus the ambient
                // purge and the ambient sample. For example, a mask sample of 60 with purge 4 and
                // sample 5 leaves 51 more units of ambient sampling; a result of zero or less adds
                // none.
                if (!_protocol.Uses2AmbientSamples && !isInitializing && !isFinishing && _protocol.Step[_exerciseIndex].Exclude)
                {
                    int ambientSampleLeftOver = _protocol.Step[_exerciseIndex].MaskSample - _protocol.AmbientPurge - _protocol.AmbientSample;
                    if (ambientSampleLeftOver > 0)
                    {
                        setProgressState(Phase.AmbientSample1);
                        doAmbientSample(ambientSampleLeftOver, _firstAmbientSampler);
                        _averageAmbientSampler.AddSamples(_firstAmbientSampler);
                        concent = _firstAmbientSampler.ParticleConcentration;
                    }
                }
                #endregion Excluded Ambient Code

                #region N95 Concentration Check
                // The ambient reading is compared with a minimum, the N95 minimum for an N95-class
                // respirator on the selected model and the normal minimum otherwise. A low reading
                // raises ExerciseDidAbort with that concentration, while this method goes on with
                // the pass; the check is skipped once a stop is requested.
                if (AF9Model.ModelSel)
                {
                    if (_respirator.Class)
                    {
                        if (!_shouldStop && concent < Settings.Instance.DailyCheckSettings.MinimumAmbientParticleN95)
                        {
                            #region Ambient Concentration Too Low
                            ExerciseDidAbortEventArgs e = new ExerciseDidAbortEventArgs();
                            e.ExerciseIndex = _exerciseIndex;
                            e.AmbientConcentration = concent;
                            InvokeAsync(() =>
                            {
                                if (this.ExerciseDidAbort != null)
                                {
                                    this.ExerciseDidAbort(this, e);
                                }
                            });
                            #endregion Concentration Too Low
                        }
                    }
                    else
                    {
                        if (!_shouldStop && concent < Settings.Instance.DailyCheckSettings.MinimumAmbientParticle)
                        {
                            #region Ambient Concentration Too Low
                            ExerciseDidAbortEventArgs e = new ExerciseDidAbortEventArgs();
                            e.ExerciseIndex = _exerciseIndex;
                            e.AmbientConcentration = concent;
                            InvokeAsync(() =>
                            {
                                if (this.ExerciseDidAbort != null)
                                {
                                    this.ExerciseDidAbort(this, e);
                                }
                            });
                            #endregion Concentration Too Low
                        }
                    }
                }
                else if (!_shouldStop && concent < Settings.Instance.DailyCheckSettings.MinimumAmbientParticle)
                {
                    #region Ambient Concentration Too Low
                    ExerciseDidAbortEventArgs e = new ExerciseDidAbortEventArgs();
                    e.ExerciseIndex = _exerciseIndex;
                    e.AmbientConcentration = concent;
                    InvokeAsync(() =>
                    {
                        if (this.ExerciseDidAbort != null)
                        {
                            this.ExerciseDidAbort(this, e);
                        }
                    });
                    #endregion Concentration Too Low
                }
                #endregion N95 Concentration Check

                // In two-ambient mode the ambient reading from pass 0 serves as the before value
                // of every non-excluded exercise, and the after values come from the finishing
                // pass.
                if (_protocol.Uses2AmbientSamples && isInitializing)
                {
                    #region 2 Ambient Samples Code
                    for (int i = 0; i < steps; i++)
                    {
                        if (!_protocol.Step[i].Exclude)
                        {
                            _ambientConcentrationA[i] = concent;
                        }
                    }
                    #endregion 2 Ambient Samples Code
                }
                else
                {
                    #region 1 Ambient Sample (Interlaced) Code
                    // In interlaced mode one reading serves twice: it is the before value of this
                    // exercise and the after value of the exercise just completed.
                    if (!isFinishing)
                    {
                        _ambientConcentrationA[_exerciseIndex] = concent;
                    }

                    int prevStepIndex = _exerciseIndex - 1;
                    // On pass 0 the short-circuit stops the read at index -1. Once the previous
                    // exercise has both ambient values, its fit factor is recalculated and
                    // reported with ExerciseDidRecalc.
                    if (!isInitializing && !_protocol.Step[prevStepIndex].Exclude)
                    {
                        _ambientConcentrationB[prevStepIndex] = concent;
                        double fitFactor = RecalcFitFactor(prevStepIndex);
                        if (this.ExerciseDidRecalc != null)
                        {
                            ExerciseDidRecalcEventArgs e = new ExerciseDidRecalcEventArgs();
                            e.ExerciseIndex = prevStepIndex;
                            e.FitFactor = fitFactor;
                            InvokeAsync(() =>
                            {
                                this.ExerciseDidRecalc(this, e);
                            });
                        }
                    }
                    #endregion 1 Ambient Sample (Interlaced) Code
                }
                #region N95 Model Gen Control
                //Gen ON
                if (concent <= Settings.Instance.GlobalSettings.GeneratorON_Test)
                {
                    Nebtask.GeneratorON();
                }
                //Gen OFF
                else if (concent >= Settings.Instance.GlobalSettings.GeneratorOFF_Test)
                {
                    Nebtask.GeneratorOFF();
                }
                #endregion N95 Model Gen Control
            }
            GC.Collect();

            if (_protocol.DoesMaskPurge(_exerciseIndex))
            {
                setProgressState(Phase.MaskPurge);
                doMaskPurge(_protocol.MaskPurge);
            }

            if (_protocol.DoesMaskSample(_exerciseIndex))
            {
                setProgressState(Phase.MaskSample);
                doMaskSample(_protocol.Step[_exerciseIndex].MaskSample, _maskSampler);
                if (!_protocol.Step[_exerciseIndex].Exclude)
                {
                    _maskConcentration[_exerciseIndex] = _maskSampler.ParticleConcentration;
                }
            }

            #region Post Exercise Ambient Sample
            // The closing ambient purge and sample run only for algorithms 0 and 1, and only where
            // the protocol's Does checks allow them for this index.
            if (_protocol.Algorithm == 0 || _protocol.Algorithm == 1)
            {
                if (_protocol.DoesAmbientPurge2(_exerciseIndex))
                {
                    setProgressState(Phase.AmbientPurge2);
                    doAmbientPurge(_protocol.AmbientPurge);
                }

                if (_protocol.DoesAmbientSample2(_exerciseIndex))
                {
                    setProgressState(Phase.AmbientSample2);
                    doAmbientSample(_protocol.AmbientSample, _secondAmbientSampler);
                    _averageAmbientSampler.AddSamples(_secondAmbientSampler);
                    double concent = _secondAmbientSampler.ParticleConcentration;

                    if (_protocol.Uses2AmbientSamples && isFinishing)
                    {
                        #region 2 Ambient Samples Code
                        for (int i = 0; i < steps; i++)
                        {
                            if (!_protocol.Step[i].Exclude)
                            {
                                _ambientConcentrationB[i] = concent;
                            }
                        }
                        #endregion 2 Ambient Samples Code
                    }
                    else
                    {
                        #region 1 Ambient Sample (Interlaced) Code
                        // Outside the two-ambient finishing pass, the closing reading becomes the
                        // after value of the last exercise, since no later pass supplies it.
                        if (!_protocol.Step[steps - 1].Exclude)
                        {
                            _ambientConcentrationB[steps - 1] = concent;
                        }
                        #endregion 1 Ambient Sample (Interlaced) Code
                    }
                    #region N95 Model Gen Control
                    //Gen ON
                    if (concent <= Settings.Instance.GlobalSettings.GeneratorON_Test)
                    {
                        Nebtask.GeneratorON();
                    }
                    //Gen OFF
                    else if (concent >= Settings.Instance.GlobalSettings.GeneratorOFF_Test)
                    {
                        Nebtask.GeneratorOFF();
                    }
                    #endregion N95 Model Gen Control
                }
            }
            #endregion Post Exercise Ambient Sample
            GC.Collect();

            // Stops the progress task and waits for it before the index advances, so the next pass
            // begins with no progress task still running.
            this.ProgressTask.Stop();
            this.ProgressTask.Wait();
            _exerciseIndex++;

            #region ExerciseDidFinish
            // The index has already been incremented, so the finished exercise is _exerciseIndex -
            // 1; nothing is raised after the finishing pass, which has no exercise of its own.
            if (this.ExerciseDidFinish != null && !isFinishing)
            {
                InvokeAsync(() =>
                {
                    ExerciseDidFinishEventArgs e = new ExerciseDidFinishEventArgs();
                    e.ExerciseIndex = _exerciseIndex - 1;
                    e.ExercizeAborted = _shouldStop;
                    e.Exclude = _protocol.Step[_exerciseIndex - 1].Exclude;
                    this.ExerciseDidFinish(this, e);
                });
            }
            #endregion ExerciseDidFinish

            #region ProtocolDidFinish
            // The protocol ends on a stop request or after the finishing pass; in either case N95
            // mode is switched off if it applies, and ProtocolDidFinish reports whether the run
            // was stopped.
            if (_shouldStop || isFinishing)
            {
                if (AF9Model.ModelSel && _respirator.Class)
                {
                    //Make sure N95 is turned off
                    _serialCommand.SetN95Off();
                }
                if (this.ProtocolDidFinish != null)
                {
                    InvokeAsync(() =>
                    {
                        ProtocolDidFinishEventArgs e = new ProtocolDidFinishEventArgs();
                        e.ExercizeAborted = _shouldStop;
                        this.ProtocolDidFinish(this, e);
                    });
                }

            }
            #endregion ProtocolDidFinish
            GC.Collect();
        }

        /// <summary>
        /// Sets the phase shown by the progress task, and starts that task on the first call of
        /// each pass only.
        /// </summary>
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
        /// Calculates fit factor by index of exercise performed.
        /// The range is 0 ~ Protocol.ValidExerciseCount.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public double CalcFitFactor(int index)
        {
            // Single-ambient formula: uses only the before-exercise ambient value and stores the
            // result in the FitTest step at the same index.
            double Ca = _ambientConcentrationA[index];
            double Cm = _maskConcentration[index];
            double ff = FitFactor.Calc(Cm, Ca);
            _fitTest.Step[index].FitFactor = ff;
            return ff;
        }

        /// <summary>
        /// Tests pass / fail for the exercise.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="fitFactor"></param>
        /// <returns></returns>
        public bool DoesPass(int index, double fitFactor)
        {
            // A fit factor equal to the respirator's pass level counts as a pass; the result is
            // saved on the FitTest step.
            bool passed = fitFactor >= _respirator.FitFactorPassLevel;
            _fitTest.Step[index].Pass = passed;
            return passed;
        }

        public bool IsExcluded(int index)
        {
            // Indexes at or past ValidExerciseCount count as excluded, which also keeps the step
            // lookup inside the valid steps.
            return index >= this.ValidExerciseCount || _protocol.Step[index].Exclude;
        }

        public double RecalcFitFactor(int index)
        {
            // Uses the ambient values before and after the exercise together with the mask value;
            // CalcOverallFitFactor later reads the stored result.
            double Ca = _ambientConcentrationA[index];
            double Cb = _ambientConcentrationB[index];
            double Cm = _maskConcentration[index];
            double ff = FitFactor.Calc(Cm, Ca, Cb);
            _fitTest.Step[index].FitFactor = ff;
            return ff;
        }

        /// <summary>
        /// OSHA formula - revised for MASK HITER, latest memo states that a > passes provided >FFpass. The average check is no longer required. 
        /// </summary>
        /// <returns></returns>
        public double CalcOverallFitFactor()
        {
            // Stays 0 when any non-excluded step still has fit factor 0, so a test with a missing
            // exercise result gets an overall value of 0.
            double ff = 0;

            double ffESum = 0;
            double ffSSum = 0;
            double i = 0;

            int numOfExercises = _protocol.ValidExerciseCount; 

            if (!_fitTest.Step.Take(numOfExercises).Any(ex => (ex.Exclude == false) && (ex.FitFactor == 0)))
            {
                // Computes a harmonic mean, the count of non-excluded steps divided by the sum of
                // their reciprocal fit factors. For example, steps of 100 and 200 give 2 / (0.01 +
                // 0.005) = 133.3.
                ffESum = _fitTest.Step.Take(numOfExercises).Count(ex => ex.Exclude == false);
                ffSSum = _fitTest.Step.Take(numOfExercises).Count(ex => (ex.Exclude == false) && ex.FitFactor >= FitFactor.Infinity);
                double ffNESum = _fitTest.Step.Take(numOfExercises).Where(ex => (ex.Exclude == false) && ex.FitFactor < FitFactor.Infinity).Sum(ex => 1.0 / ex.FitFactor);

                // Fit factors at or above FitFactor.Infinity have that value subtracted before
                // their reciprocal is added, while lower values add their plain reciprocal.
                if (ffSSum > 0)
                {
                    i = _fitTest.Step.Take(numOfExercises).Where(ex => (ex.Exclude == false) && ex.FitFactor >= FitFactor.Infinity).Sum(ex => 1.0 / (ex.FitFactor - FitFactor.Infinity));
                }
                else
                {
                    i = 0;
                }

                ff = ffESum / (ffNESum + i);
                // The overall result is capped at FitFactor.Infinity.
                if (ff > FitFactor.Infinity)
                {
                    ff = FitFactor.Infinity;
                }
            }
            _fitTest.OverallFitFactor = ff;
            // Result_s reads per exercise the ambient and mask concentrations (pairs) from Custom1Data,
            // the leak rate (%) from Custom2Data and the fit factor from Custom3Data.
            _fitTest.Custom1Data = string.Join(",", Enumerable.Range(0, numOfExercises).Select(x => ((_ambientConcentrationA[x] + _ambientConcentrationB[x]) / 2) + "," + _maskConcentration[x]).ToArray());
            // Leak rate per exercise is 100 divided by its fit factor, so a fit factor of 200
            // gives 0.5; a zero fit factor is written as 0 to avoid dividing by it.
            _fitTest.Custom2Data = string.Join(",", _fitTest.Step.Take(numOfExercises).Select(ex => (ex.FitFactor > 0 ? 100.0 / ex.FitFactor : 0).ToString()).ToArray());
            _fitTest.Custom3Data = string.Join(",", _fitTest.Step.Take(numOfExercises).Select(ex => ex.FitFactor.ToString()).ToArray());
            return ff;
        }

        /// <summary>
        /// Returns how far the overall fit factor falls short of the pass level; for example, a
        /// pass level of 100 and 80 give 20, and a negative value means the level was exceeded.
        /// </summary>
        public double CalcOverallFitFactor_Ex(double oaff)
        {
            return _respirator.FitFactorPassLevel - oaff;
       
        }

        /// <summary>
        /// Tests pass / fail for overall FIT (OAFF BLUE) - OSHA formula 
        /// </summary>
        /// <param name="oaff"></param>
        /// <returns></returns>
        public bool DoesPassOverall(double oaff)
        {
            // Stores the overall pass result on the FitTest, which AllPassed later reads.
            bool passed = oaff >= _respirator.FitFactorPassLevel;
            _fitTest.OverallPass = passed;
            return passed;
        }

        /// <summary>
        /// Tests pass / fail for overall FIT (OAFF BLUE) - OSHA formula revised for MASK HITER, latest memo states that a > passes provided >FFpass. The average check is no longer required.
        /// </summary>
        /// <param name="oaff"></param>
        /// <returns></returns>
        public bool DoesPassOverall_Ex(double oaff)
        {
            int numOfExercises = _protocol.ValidExerciseCount;

            // The threshold is 10 percent of the pass level for each non-excluded exercise, so 8
            // exercises at pass level 100 need more than 80. The result is not written to the
            // FitTest.
            bool passed = oaff > (_fitTest.Step.Take(numOfExercises).Count(ex => ex.Exclude == false)) * _respirator.FitFactorPassLevel*(0.10);
            return passed;

        }

        /// <summary>
        /// Calculate the average of ambient concentration.
        /// </summary>
        /// <returns></returns>
        public double CalcAverageAmbient()
        {
            // Reflects every ambient sample added over the whole test, including the second
            // ambient samples.
            return _averageAmbientSampler.ParticleConcentration;
        }

        /// <summary>
        /// Returns the fit test model with all its result data.
        /// </summary>
        /// <returns></returns>
        public FitTest GetFitTest()
        {
            return _fitTest;
        }

        public bool GetN95Mode()
        {
            return _N95Class;
        }

        /// <summary>
        /// Reads only the stored overall pass flag, so it reports whatever DoesPassOverall last
        /// recorded on the FitTest.
        /// </summary>
        public bool AllPassed()
        {
            if (!_fitTest.OverallPass)
            {
                return false;
            }
            return true;
        }
    }
}
