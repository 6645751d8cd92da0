/*
 * Runs a subclass's startTask body on its own worker thread and reports completion through the
 * DidTerminate event. Start creates the thread with the chosen Priority. doTask marks the task
 * running, catches any exception from startTask, and clears the thread reference and running flag.
 * It then posts the event through BeginInvoke on uiControl, the Control the constructor creates,
 * so handlers receive the exception (null on success) on that control's thread rather than the
 * worker.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace MaskFit.Tasks
{
	/// <summary>
	/// use BeginInvoke to params of UI Threads
	/// </summary>
	public abstract class BaseTask
	{
		private DidTerminateEventHandler doTerminate;
		public event DidTerminateEventHandler DidTerminate
		{
			add
			{
				doTerminate += value;
			}
			remove
			{
				doTerminate -= value;
			}
		}

		protected Control uiControl;
		private bool _isRunning = false;
		private Thread _currThread = null;
		private ThreadPriority _priority = ThreadPriority.Normal;
		public ThreadPriority Priority
		{
			get
			{
				return _priority;
			}
			set
			{
				_priority = value;
			}
		}
		public int MilliSecPerSec = 1000;

		protected BaseTask()
		{
			uiControl = new Control();
		}

		protected void InvokeAsync(Action action)
		{
			uiControl.BeginInvoke(action);
		}

		protected void Sleep(int msec)
		{
			Thread.Sleep(msec);
		}

		protected abstract void startTask();

		/// <summary>
		/// is this thread running?.
		/// </summary>
		public bool IsRunning
		{
			get
			{
				return _isRunning;
			}
		}

		private void doTask()
		{
			Exception exception = null;
			_isRunning = true;
			try
			{
				startTask();
			}   
			catch (Exception ex)
			{
				exception = ex;
			}
			_currThread = null;
			_isRunning  = false;
			if (doTerminate != null)
            {
                InvokeAsync(()=>
				{
                    var arg = new TaskDidTerminateEventArgs();
                    arg.Exception = exception;
                    doTerminate(this, arg);
                });
            }
		}

		public Thread Start()
		{
			var tst = new ThreadStart(doTask);
			_currThread = new Thread(tst);
			// Priority is read only here, so it must be set before Start to affect the thread.
			_currThread.Priority = Priority;
			_currThread.Start();
			return _currThread;
		}

		/// <summary>
		/// join _currThread
		/// not a best way, but it works
		/// </summary>
		public virtual void Wait()
		{
			// doTask clears _currThread when startTask ends, so Wait returns at once after the
			// task has finished.
			if (_currThread != null)
			{
				_currThread.Join();
			}
		}

	}
}
