/*
 * Runs as a single background task that polls the power switch every 500 ms through Gpio and steps
 * a small state machine. A new press moves the machine to waiting, raises SwitchDidPress on the
 * thread that created the instance, and blinks the LED until another thread calls ConfirmPowerOff
 * or CancelPowerOff. Confirming turns the LED red, waits for ShutdownLock to be free, raises
 * WillShutDown, and then sends PowerOff on every later step. Cancelling returns to checking with a
 * green LED. The loop runs until Stop is called.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using MaskFit.Common;

namespace MaskFit.Tasks
{
    public class PowerTask : CommandTask
    {
        private PowerSwitchDidPressEventHandler _switchDidPressEvent;
        private PowerWillShutDownEventHandler _willShudDownEvent;
        public event PowerSwitchDidPressEventHandler SwitchDidPress
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _switchDidPressEvent += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _switchDidPressEvent -= value;
            }
        }
        public event PowerWillShutDownEventHandler WillShutDown
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _willShudDownEvent += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _willShudDownEvent -= value;
            }
        }

        private object _shutdownLock = new object();
        /// <summary>
        /// Code that holds this lock delays the power-off path, which briefly takes the lock before
        /// raising WillShutDown.
        /// </summary>
        public object ShutdownLock
        {
            get
            {
                return _shutdownLock;
            }
        }

        private static object _instanceLock = new object();
        private static PowerTask _instance;
        /// <summary>
        /// Created lazily with a double check. The BaseTask constructor makes its posting control
        /// on the calling thread, so the thread that first reads Instance is the one that later
        /// runs the SwitchDidPress and WillShutDown handlers.
        /// </summary>
        public static PowerTask Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_instanceLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new PowerTask();
                        }
                    }
                }
                return _instance;
            }
        }

        private PowerTask()
        {
            Priority = ThreadPriority.AboveNormal;
        }

        /// <summary>
        /// Starts as not pressed, so a switch that already reads PowSW_Pressed on the first poll
        /// counts as a new press.
        /// </summary>
        private int _lastPowerSwitch = MaskFit.Common.Gpio.PowSW_Normal;
        private MaskFit.Common.Gpio _gpio;
        protected override void startTask()
        {
            _gpio = MaskFit.Common.Gpio.Instance;
            doCheckPowerSwitch();
        }

        private enum CheckingState { Checking, WaitingForConfirmation, PowerOffConfirmed, PowerOffCancelled, DoShutDown, DoReboot };
        /// <summary>
        /// Volatile because ConfirmPowerOff, CancelPowerOff and the posted WillShutDown action
        /// write it from other threads while the loop reads it. Its default is Checking.
        /// </summary>
        private volatile CheckingState _state;

        private enum PowerLED { Green, Red };
        private PowerLED _led = PowerLED.Green;

        private const int PowerCheckIntervalMilliSec = 500;
        protected void doCheckPowerSwitch()
        {
            _stopWatch.Reset();
            _stopWatch.Start();

            int nextTimeoutMilliSec = PowerCheckIntervalMilliSec;

            while (!_shouldStop)
            {
                long interval2 = nextTimeoutMilliSec - _stopWatch.ElapsedMilliseconds;
                if (interval2 > 0)
                {
                    Sleep((int)interval2);
                }
                nextTimeoutMilliSec += PowerCheckIntervalMilliSec;

                switch (_state)
                {
                    case CheckingState.Checking:
                        int state = _gpio.GetBit(MaskFit.Common.Gpio.PowSW);
                        // Acts only on a change to pressed, so holding the switch down raises one
                        // event. The last reading is stored on every Checking step.
                        if (state != _lastPowerSwitch)
                        {
                            if (state == MaskFit.Common.Gpio.PowSW_Pressed)
                            {
                                _state = CheckingState.WaitingForConfirmation;

                                if (_switchDidPressEvent != null)
                                {
                                    Action action = () =>
                                    {
                                        var eventArgs = new PowerSwitchDidPressEventArgs();
                                        _switchDidPressEvent(this, eventArgs);
                                    };

                                    InvokeAsync(action);
                                }
                            }
                        }
                        _lastPowerSwitch = state;
                        break;
                    // Flips the color on each 500 ms step, giving a full red-green cycle every
                    // second while waiting.
                    case CheckingState.WaitingForConfirmation:
                        if (_led == PowerLED.Green)
                        {
                            _led = PowerLED.Red;
                            _serialCommand.SetLedRed();
                        }
                        else
                        {
                            _led = PowerLED.Green;
                            _serialCommand.SetLedGreen();
                        }
                        break;
                    // _state stays PowerOffConfirmed until the posted action runs on the owning
                    // thread, so each step before then repeats this case.
                    case CheckingState.PowerOffConfirmed:

                        _led = PowerLED.Red;
                        _serialCommand.SetLedRed();
                        // The empty body only waits until whoever holds ShutdownLock releases it.
                        lock (ShutdownLock)
                        {

                        }

                        if (_willShudDownEvent != null)
                        {
                            Action action = () =>
                            {
                                var eventArgs = new PowerWillShudDownEventArgs();
                                _willShudDownEvent(this, eventArgs);
                                // Set after the handlers return, so shutdown starts only once they
                                // are done.
                                _state = CheckingState.DoShutDown;
                            };

                            InvokeAsync(action);
                        }
                        else
                        {
                            _state = CheckingState.DoShutDown;
                        }
                        break;
                    case CheckingState.PowerOffCancelled:
                        _state = CheckingState.Checking;
                        _led = PowerLED.Green;
                        _serialCommand.SetLedGreen();
                        break;
                    // Neither of these steps changes the state, so the command is sent again every
                    // 500 ms until the loop stops. No method in this class sets DoReboot.
                    case CheckingState.DoShutDown:
                        _serialCommand.PowerOff();
                        break;
                    case CheckingState.DoReboot:
                        _serialCommand.Reboot();
                        break;
                }
            }
            _stopWatch.Stop();
        }

        /// <summary>
        /// Confirm and cancel only set the state. The loop acts on it at its next step, up to 500
        /// ms later, whatever state it was in before.
        /// </summary>
        public void ConfirmPowerOff()
        {
            _state = CheckingState.PowerOffConfirmed;
        }

        public void CancelPowerOff()
        {
            _state = CheckingState.PowerOffCancelled;
        }
    }
}
