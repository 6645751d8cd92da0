/*
 * Accumulates particle-density readings in two ways: a count-weighted running total since the last
 * reset, which gives the average, minimum and maximum, and a short window of recent readings whose
 * count-weighted mean is LastSample. Callers feed readings through AddData and can merge another
 * sampler with AddSamples or clear state with Reset or Reset2.
 */
using System;
using SerialCommand = MaskFit.Common.SerialCommand;


namespace MaskFit.Tasks {
	public class ConcentrationSampler {
		public const double ConcentrationDivisor = 5.83;

		public bool movingaverage {
			get;
			set;
		}

		public double LastSample {
			get;
			set;
		}

		private int LastSamplePosition;
		/// <summary>
		/// Each slot holds density times count for one earlier reading, paired with LastSampleCnt;
		/// slot 0 is the newest.
		/// </summary>
		private double[] LastSample2= new double[10];
		private int[] LastSampleCnt=new int[10];

		public ConcentrationSampler() {
			LastSample = 0;
			LastSamplePosition = 0;
			for(int i=0;i<10;i++){
				LastSample2[i]=0;
				LastSampleCnt[i]=0;
			}
			movingaverage = false;
		}

		public double ParticleConcentration {
			get {
				return AverageDensity;
			}
		}

		public double MinimumDensity {
			get {
				return _min;
			}
		}

		public double MaximumDensity {
			get {
				return _max;
			}
		}

		public double AverageDensity {
			get {
				// Weighted by count: readings of 2 with count 5 and 4 with count 15 give (10 + 60)
				// / 20 = 3.5.
				if (0 < _count) {
					return _sum / _count;
				} else {
					return 0;
				}
			}
		}

		public double AverageRawDensity {
			get {
				if (0 < _count) {
					return _sum / _count;
				} else {
					return 0;
				}
			}
		}

		double _sum;
		int _count;
		double _max;
		double _min = Double.MaxValue;
		string _errors = "00000000";
		public string Errors {
			get {
				return _errors;
			}
		}
		public void AddData( SerialCommand.FData data ) {
			//check error
			if (data.HasError) {
				_errors = data.ErrorFlag;
			}
			// A reading with zero count changes no sums, though its error flag is still kept
			// above.
			if (0 < data.Count) {
				double tmp=0;
				int tmpcnt=0;
				// Adds old slots LastSamplePosition down to 0 while shifting each up one, which
				// drops the oldest. With movingaverage off the position stays 0, so LastSample
				// averages only the previous and current readings: 2 with count 5 then 4 with
				// count 5 gives 30 / 10 = 3. With it on, the window grows by one per reading up to
				// 10.
				for (int i = LastSamplePosition; 0 < i; i--) {
					tmp+=LastSample2[i];
					tmpcnt+= LastSampleCnt[i];
					LastSample2[i]=LastSample2[i-1];
					LastSampleCnt[i] = LastSampleCnt[i - 1];
				}
				tmp+= LastSample2[0];
				tmpcnt += LastSampleCnt[0];
				LastSample2[0] = data.Density*data.Count;
				LastSampleCnt[0]=data.Count;
				tmp += data.Density * data.Count;
				tmpcnt+= data.Count;
				// tmpcnt is at least data.Count, which is positive here, so the division is never
				// by zero.
				LastSample = tmp/tmpcnt;
				LastSamplePosition++;
				if (LastSamplePosition >= 9) { LastSamplePosition = 8; }
				if (!movingaverage) {
					LastSamplePosition = 0;
				}

				_sum += data.Density * data.Count;
				_count += data.Count;
				if (_max < data.Density) {
					_max = data.Density;
				}
				if (data.Density < _min) {
					_min = data.Density;
				}
			}
		}

		public void Reset() {
			_sum = 0;
			_count = 0;
			_max = 0;
			_min = Double.MaxValue;
			_errors = "00000000";
			LastSample = 0;
			LastSamplePosition = 0;
			for (int i = 0; i < 10; i++) {
				LastSample2[i] = 0;
				LastSampleCnt[i] = 0;
			}

		}
		/// <summary>
		/// Clears only the running totals, errors and LastSample; min, max and the window survive.
		/// </summary>
		public void Reset2() {

			_sum = 0;
			_count = 0;
			_errors = "00000000";
			LastSample = 0;
		}

		public void AddSamples( ConcentrationSampler sampler ) {
			_sum += sampler._sum;
			_count += sampler._count;
			// The other sampler's error string is appended, so Errors gets longer with each merge.
			_errors += sampler._errors;
			LastSample = sampler.LastSample;
			if (sampler._min < _min) {
				_min = sampler._min;
			}
			if (_max < sampler._max) {
				_max = sampler._max;
			}
		}
	}
}
