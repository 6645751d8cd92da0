using System.Threading;

namespace MaskFit.Tasks
{
    /// <summary>
    /// Blinks a form's error fields: raises Highlight, then Normal, intervalMilliSec apart, count
    /// times over, then one Finished. Every event is posted to the thread that constructed the task.
    /// </summary>
    public class ErrorIndicationTask : BaseTask
    {
        public event ErrorIndicationEventHandler ErrorIndication;

        private int _intervalMilliSec;
        private int _count;

        public ErrorIndicationTask(int intervalMilliSec, int count)
        {
            _intervalMilliSec = intervalMilliSec;
            _count = count;
            Priority = ThreadPriority.Normal;
        }

        protected override void startTask()
        {
            for (int i = 0; i < _count; i++)
            {
                raise(ErrorIndicationState.Highlight);
                Sleep(_intervalMilliSec);
                raise(ErrorIndicationState.Normal);
                Sleep(_intervalMilliSec);
            }
            raise(ErrorIndicationState.Finished);
        }

        private void raise(ErrorIndicationState state)
        {
            if (ErrorIndication != null)
            {
                InvokeAsync(() =>
                {
                    var e = new ErrorIndicationEventArgs();
                    e.ErrorIndicationState = state;
                    ErrorIndication(this, e);
                });
            }
        }
    }
}
