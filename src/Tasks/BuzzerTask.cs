/*
 * Plays a buzzer on/off pattern given by SetPeriods, which must run before Start.
 */
using MaskFit.Common;

namespace MaskFit.Tasks
{
	public class BuzzerTask : BaseTask
	{
		private int[] periodMilliSec;

		protected override void startTask()
		{
			bool playing = true;
            foreach (int msec in periodMilliSec)
			{
				if (playing)
				{
					// Entries alternate between sound and silence. Sound times are divided by 10
					// with rounding, so 255 becomes 26.
					SerialCommand.Instance.Buzzer((msec + 5)/10);
				}
				playing = !playing;
				Sleep(msec);
			}
		}

		public void SetPeriods(params int[] msec)
		{
			periodMilliSec = msec;
		}

	}
}
