using System;
using System.Threading;
using MaskFit.Models;
using MaskFit.Models.Settings;

namespace MaskFit.Tasks
{
    /// <summary>
    /// The clock in a form's title bar. Once a second it formats the time as the DateAndTime
    /// setting's date plus " HH:mm", and posts DateTimeTick whenever that text changes, so the
    /// first tick comes at once and then one a minute. Stop ends it.
    /// </summary>
    public class DateTimeTask : BaseTask
    {
        public event DateTimeTickEventHandler DateTimeTick;

        private volatile bool _shouldStop;

        public DateTimeTask()
        {
            Priority = ThreadPriority.BelowNormal;
        }

        protected override void startTask()
        {
            // Forms that never call Stop (the main window) must not keep the process alive.
            Thread.CurrentThread.IsBackground = true;

            string lastText = null;
            while (!_shouldStop)
            {
                string text = DateTimeUtil.DateTimeToDisplayDateTime(DateTime.Now, Settings.Instance.DateAndTime.DateFormat, "HH:mm");
                if (text != lastText && DateTimeTick != null)
                {
                    InvokeAsync(() =>
                    {
                        // A tick posted before Stop is dropped, so a closed form is not updated.
                        if (!_shouldStop && DateTimeTick != null)
                        {
                            var e = new DateTimeTickEventArgs();
                            e.DateTime = text;
                            DateTimeTick(this, e);
                        }
                    });
                    lastText = text;
                }
                // Wakes just after the next whole second.
                Sleep(1000 - DateTime.Now.Millisecond);
            }
        }

        public void Stop()
        {
            _shouldStop = true;
        }
    }
}
