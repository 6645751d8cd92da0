/*
 * Runs one of three open-ended measurements on the task's thread: a fit-factor test, an
 * ambient-particle monitor or a realtime mask-particle monitor. startTask resets both samplers,
 * raises the start events through InvokeAsync, then moves ProgressTask through numbered phases,
 * each a timed or endless loop that reads the serial device every 500 ms and publishes
 * concentration, fit factor, error flags and a high-concentration warning. The endless loops end
 * only when _shouldStop is set; after that the progress task is stopped and waited on, and
 * TestDidFinish reports whether the run was aborted. Reset prepares the same instance for another
 * run.
 */
using System;
using System.Threading;
using MaskFit.Models;
using Settings = MaskFit.Models.Settings;

namespace MaskFit.Tasks {
	public class RealtimeTask : CommandTask {
		public enum Test {
			FitFactor = 0,
			AmbientParticle = 1,
			RealtimeParticle = 2
		}

		/// <summary>
		/// ProgressTask.Phase values that startTask sets for each test.
		/// </summary>
		public static class FFPhase {
			public const int AmbientPurge = 1, AmbientOne = 2, MaskPurge = 3, MaskSample = 4;
		}
		public static class APPhase {
			public const int AmbientPurge = 5, AmbientSample = 6;
		}
		public static class RTPPhase {
			public const int MaskPurge = 3, MaskSample = 4;
		}

		public event RealtimeWillStartEventHandler RealtimeWillStart;
		public event RealtimeTestWillStartEventHandler TestWillStart;
		public event RealtimeTestDidFinishEventHandler TestDidFinish;

		ConcentrationSampler _ambientSampler;
		ConcentrationSampler _maskSampler;
		Test _testIndex;
        /// <summary>
        /// The shared nebulizer is switched on or off from ambient readings in the fit-factor and
        /// ambient tests.
        /// </summary>
        private NebulizerTask Nebtask = NebulizerTask.Instance;


		public Test GetTest() {
			return _testIndex;
		}

		/// <summary>
		/// Moving average=ON/OFF
		/// </summary>
		public bool movingaverage {
			get;
			set;
		}

		public RealtimeTask( Test testIndex )
			: base() {
			_testIndex = testIndex;
			ProgressTask = new ProgressTask( 1, 99999999, 500 );
			Priority = ThreadPriority.Highest;
			movingaverage = false;

			_ambientSampler = new ConcentrationSampler();
			_maskSampler = new ConcentrationSampler();
		}

		protected override void startTask() {
			_serialCommand.FlushBuffers( 3, 25 );
			_ambientSampler.Reset();
			_maskSampler.Reset();
			if (RealtimeWillStart != null) {
				InvokeAsync( () => {
					var eventArgs = new RealtimeWillStartEventArgs();
					RealtimeWillStart( this, eventArgs );
				} );
			}
			if (TestWillStart != null) {
				InvokeAsync( () => {
					var eventArgs = new RealtimeTestWillStartEventArgs();
					eventArgs.TestIndex = _testIndex;
					TestWillStart( this, eventArgs );
				} );
			}
			ProgressTask.Start();
			switch (_testIndex) {
				// Fit-factor sequence: 5 s ambient purge, 15 s ambient sample, 10 s mask purge,
				// then mask sampling until stopped.
				case Test.FitFactor:
					_ambientSampler.Reset();
					ProgressTask.Phase = 1;
					doAmbientPurge( 5 );
					ProgressTask.Phase = 2;
					doAmbientSample(15,_ambientSampler);
                    // The ON check comes first; between the two thresholds the generator is left
                    // as it is. With an ON level of 1000 and an OFF level of 3000, 800 turns it
                    // on, 2000 changes nothing and 3500 turns it off.
                    if(_ambientSampler.ParticleConcentration <= Settings.Settings.Instance.GlobalSettings.GeneratorON_Test)
                    {
                     Nebtask.GeneratorON();
                    }
                    else if (_ambientSampler.ParticleConcentration >= Settings.Settings.Instance.GlobalSettings.GeneratorOFF_Test)
                    {
                     Nebtask.GeneratorOFF();
                    }
					// This ambient average is passed as Ca to both mask phases, so it stays fixed
					// for the rest of the test.
					ProgressTask.AmbientConcentration = _ambientSampler.ParticleConcentration;
                    
					_maskSampler.Reset();
					ProgressTask.Phase = 3;
					doMaskPurgeForRealtime(10, _maskSampler, ProgressTask.AmbientConcentration);
					ProgressTask.Phase = 4;
					// Clearing again keeps the purge readings out of the averages and window of
					// the endless phase.
					_maskSampler.Reset();
					doMaskSampleForever( _maskSampler, ProgressTask.AmbientConcentration );
					break;
				case Test.AmbientParticle:
					// The first 5 s of ambient readings are dropped by the Reset before the
					// endless phase.
					_ambientSampler.Reset();
					ProgressTask.Phase = 5;
					doAmbientSample( 5, _ambientSampler );
					ProgressTask.Phase = 6;
					_ambientSampler.Reset();
					doAmbientSampleForever( _ambientSampler );
					break;
				case Test.RealtimeParticle:
					_maskSampler.Reset();
					ProgressTask.Phase = 3;
					doMaskSample( 10, _maskSampler );
					ProgressTask.Phase = 4;
					_maskSampler.Reset();
					doRespiratorSampleForever(_maskSampler);
                   
					break;
			}
			// Reached only after the selected phase loop has ended.
			ProgressTask.Stop();
			ProgressTask.Wait();
			if (TestDidFinish != null) {
				InvokeAsync( () => {
					var eventArgs = new RealtimeTestDidFinishEventArgs();
					eventArgs.TestIndex = _testIndex;
					// Reports the stop flag as it stands here, so a user stop shows up as an
					// aborted test.
					eventArgs.TestAborted = _shouldStop;
					TestDidFinish( this, eventArgs );
				} );
			}
		}

		public void Reset( Test testIndex ) {
			_testIndex = testIndex;
			// Without clearing the flag, every loop of the next run would end at once.
			_shouldStop = false;
		}

		protected void doMaskPurgeForRealtime( int sec, ConcentrationSampler sampler, double Ca ) {
			_serialCommand.ValveToMask();
			_stopWatch.Reset();
			_stopWatch.Start();
			//flush
			_serialCommand.GetData();
			// pos is the stopwatch time of the next read. The loop sleeps until 5 ms past it or
			// reads at once when late, and pos always moves 500 ms forward, so a read that
			// finishes at 1230 ms against pos 1000 is followed by an immediate read and then a
			// target of 1500 ms.
			int pos = 500;
			int TotalTestMilliseconds = sec * MilliSecPerSec;
			while (!_shouldStop && _stopWatch.ElapsedMilliseconds < TotalTestMilliseconds) {

				var w = pos - _stopWatch.ElapsedMilliseconds;

				if (w > 0) {
					Sleep( (int)(w) + 5 );
				}

				pos += 500;

				var data = _serialCommand.GetData();

				if (0 < data.Count) {

					// _recentDensity is only updated by readings that carry data.
					_recentDensity = data.Density;
				}

				if (sampler != null) {
					sampler.movingaverage = movingaverage;
					sampler.AddData( data );
					if (ProgressTask != null) {
						// The fit factor here uses the running average since the purge began,
						// while the displayed concentration is the windowed LastSample.
						double concentration = sampler.ParticleConcentration;
						ProgressTask.Concentration = sampler.LastSample;
						ProgressTask.FitFactor = FitFactor.Calc( concentration, Ca );
						ProgressTask.setErrorType( sampler.Errors );
						// The warning compares the displayed concentration, here a mask reading,
						// with HighConcWarningLevel.
						ProgressTask.WarnsHighAmbientConcentration = ProgressTask.Concentration >= Settings.Settings.Instance.GlobalSettings.HighConcWarningLevel;
					}
				}

			}
			_stopWatch.Stop();
		}

		protected void doMaskSampleForever( ConcentrationSampler sampler, double Ca ) {
			_serialCommand.ValveToMask();
			_stopWatch.Reset();
			_stopWatch.Start();
			//flush
			_serialCommand.GetData();
			int pos = 500;
			while (!_shouldStop ) {

				var w = pos - _stopWatch.ElapsedMilliseconds;

				if (w > 0) {
					Sleep( (int)(w) + 5 );
				}

				pos += 500;

				var data = _serialCommand.GetData();
				if (sampler != null) {
					sampler.movingaverage = movingaverage;
					sampler.AddData( data );
					
					double LastSample = sampler.LastSample;
					if (ProgressTask != null) {
						ProgressTask.Concentration = sampler.LastSample;
						// Unlike the purge phase, the fit factor here follows the windowed
						// LastSample against the fixed ambient value.
						ProgressTask.FitFactor = FitFactor.Calc( LastSample, Ca );
						ProgressTask.setErrorType( sampler.Errors );
						ProgressTask.WarnsHighAmbientConcentration = ProgressTask.Concentration >= Settings.Settings.Instance.GlobalSettings.HighConcWarningLevel;
					}
				}
			}
			_stopWatch.Stop();
		}

		protected void doAmbientSampleForever( ConcentrationSampler sampler ) {
			_serialCommand.ValveToAmbient();
			_stopWatch.Reset();
			_stopWatch.Start();
			//flush
			_serialCommand.GetData();
			int pos = 500;
			while (!_shouldStop) {

				var w = pos - _stopWatch.ElapsedMilliseconds;

				if (w > 0) {
					Sleep( (int)(w) + 5 );
				}

				pos += 500;

				var data = _serialCommand.GetData();
				if (sampler != null) {
					sampler.movingaverage = movingaverage;
					sampler.AddData( data );
					

                    // Same on/off rule as after the fit-factor ambient sample, but applied to
                    // every windowed reading.
                    if (sampler.LastSample <= Settings.Settings.Instance.GlobalSettings.GeneratorON_Test)
                    {
                        Nebtask.GeneratorON();
                    }
                    else if (sampler.LastSample >= Settings.Settings.Instance.GlobalSettings.GeneratorOFF_Test)
                    {
                        Nebtask.GeneratorOFF();
                    }
					if (ProgressTask != null) {
						ProgressTask.Concentration = sampler.LastSample;
						// This test has no fit factor, so zero is published.
						ProgressTask.FitFactor = 0;
						ProgressTask.setErrorType( sampler.Errors );
						ProgressTask.WarnsHighAmbientConcentration = ProgressTask.Concentration >= Settings.Settings.Instance.GlobalSettings.HighConcWarningLevel;
					}
				}
			}
			_stopWatch.Stop();
		}

        protected void doRespiratorSampleForever(ConcentrationSampler sampler)
        {
            _serialCommand.ValveToMask();
            
            _stopWatch.Reset();
            _stopWatch.Start();
            //flush
            _serialCommand.GetData();
            int pos = 500;
            while (!_shouldStop)
            {

                var w = pos - _stopWatch.ElapsedMilliseconds;

                if (w > 0)
                {
                    Sleep((int)(w) + 5);
                }

                pos += 500;

                var data = _serialCommand.GetData();
                if (sampler != null)
                {
                    sampler.movingaverage = movingaverage;
                    sampler.AddData(data);
                    
                    if (ProgressTask != null)
                    {
                        ProgressTask.Concentration = sampler.LastSample;
                        // Mask readings only; no fit factor is computed here.
                        ProgressTask.FitFactor = 0;
                        ProgressTask.setErrorType(sampler.Errors);
                        ProgressTask.WarnsHighAmbientConcentration = ProgressTask.Concentration >= Settings.Settings.Instance.GlobalSettings.HighConcWarningLevel;
                    }
                }
            }
            _stopWatch.Stop();
        }

		/// <summary>
		/// Reset2 clears running averages, errors and LastSample in both samplers but keeps their
		/// windows and min/max values.
		/// </summary>
		public void ResetSampler() {
			_ambientSampler.Reset2();
			_maskSampler.Reset2();
		}

	}
    
}
