/*
 * Event data for a task's end, optionally carrying an Exception.
 */
using System;

namespace MaskFit.Tasks
{
    public class TaskDidTerminateEventArgs : EventArgs
    {
        public Exception Exception { set; get; }

        public TaskDidTerminateEventArgs()
        {
        }
    }
}
