/*
 * Runs a subclass's startTask on its own thread and reports when it completes. Start creates and
 * starts that thread at the configured priority. When startTask ends, doTask catches any exception
 * it threw, clears the thread reference and the running flag, then posts DidTerminate with that
 * exception to the thread that constructed the task. Wait joins the thread while one is still
 * recorded.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace MaskFit.Tasks
{
    public class PowerSwitchDidPressEventArgs : EventArgs
    {
        public PowerSwitchDidPressEventArgs()
        {
        }
    }
    public class PowerWillShudDownEventArgs : EventArgs
    {
        public PowerWillShudDownEventArgs()
        {
        }
    }
    public abstract class BaseTask
    {
        /// <summary>
        /// Runs on the worker thread. An exception it throws does not escape; it reaches
        /// DidTerminate handlers through the event arguments.
        /// </summary>
        protected abstract void startTask();
        private DidTerminateEventHandler _didTerminateEvent;
        public event DidTerminateEventHandler DidTerminate
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _didTerminateEvent += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _didTerminateEvent -= value;
            }
        }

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


        /// <summary>
        /// Conversion factor that subclasses use to turn second counts into millisecond deadlines.
        /// </summary>
        public int MilliSecPerSec = 1000;
        private ThreadPriority _priority = ThreadPriority.AboveNormal;

        protected BaseTask()
        {
            // InvokeAsync posts through this control, so DidTerminate handlers run on whichever
            // thread constructed the task. Its handle is made here, on that thread, because
            // BeginInvoke needs one.
            uiControl = new Control();
            var handle = uiControl.Handle;
        }

        protected System.Windows.Forms.Control uiControl;
        protected void InvokeAsync(Action action)
        {
            uiControl.BeginInvoke(action);
        }

        protected void Sleep(int msec)
        {
            Thread.Sleep(msec);
        }

        private bool _isRunning = false;
        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }
        }

        private void doTask()
        {
            Exception _exception = null;
            _isRunning = true;
            try
            {
                startTask();
            }
            catch(Exception e)
            {
                _exception = e;
            }

            // Cleared before the event is posted, so a Wait called after this point returns at
            // once, and handlers see IsRunning as false.
            _currThread = null;

            _isRunning = false;
            
            // Only handlers subscribed at this moment are notified; a handler added later misses
            // this run.
            if (_didTerminateEvent != null)
            {
                Action action = (() => {
                    var eventArgs = new TaskDidTerminateEventArgs();
                    eventArgs.Exception = _exception;
                    _didTerminateEvent(this, eventArgs);});
                InvokeAsync(action);
            }
        }

        private Thread _currThread = null;
        /// <summary>
        /// Priority is applied when the thread is created, so changing it later does not affect a
        /// running thread. Each call starts a new thread and overwrites the recorded one.
        /// </summary>
        public Thread Start()
        {
            ThreadStart newThread = new ThreadStart(doTask);
            _currThread = new Thread(newThread);
            _currThread.Priority = Priority;
            _currThread.Start();

            return _currThread;
        }

        public virtual void Wait()
        {
            if (_currThread != null)
            {
                _currThread.Join();
            }
        }
    }
}
