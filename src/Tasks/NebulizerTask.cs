using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using MaskFit.Common;
using MaskFit.Models.Configuration;
using MaskFit.Models.Settings;

namespace MaskFit.Tasks
{
    /// <summary>
    /// Singleton that drives the aerosol generator at PCToolSettings.GeneratorIP:GeneratorPort,
    /// over LAN (GeneratorConnection 0) or WiFi (1). GeneratorON and GeneratorOFF only queue a
    /// wire line and return, so the measuring threads that call them never wait on the network;
    /// this task's own thread connects and writes the lines. Nothing is queued while the global
    /// GeneratorON setting is off.
    /// While no test controls the generator (after Set, or Reset(false)), an idle timer runs: a
    /// generator left on for IdleShutDownSec with no command is switched off. Reset(true) pauses
    /// that timer while a test switches the generator itself.
    /// </summary>
    public class NebulizerTask : BaseTask
    {
        public const string OnCommand = "ON";
        public const string OffCommand = "OFF";
        public const int IdleShutDownSec = 30 * 60;
        private const int PollIntervalMilliSec = 500;

        public event NebulizerWillShutDownEventHandler NebulizerWillShutDown;
        public event NebulizerDidStopEventHandler NebulizerDidStop;

        private static object _instanceLock = new object();
        private static NebulizerTask _instance;
        public static NebulizerTask Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_instanceLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new NebulizerTask();
                        }
                    }
                }
                return _instance;
            }
        }

        private readonly Queue<string> _commands = new Queue<string>();
        private string _lastQueued;
        private readonly AutoResetEvent _commandAdded = new AutoResetEvent(false);
        private volatile bool _shouldStop;

        private readonly object _commLock = new object();
        private GICommunication _comm;
        private int _commConnection;
        private string _commIP;
        private int _commPort;

        private readonly object _timerLock = new object();
        private bool _timerRunning = true;
        private readonly Stopwatch _idleStopwatch = new Stopwatch();
        /// <summary>
        /// The state last asked of the generator; read and written on the task thread only.
        /// </summary>
        private bool _isOn;

        private NebulizerTask()
        {
            Priority = ThreadPriority.Normal;
        }

        protected override void startTask()
        {
            restartIdleTimer();
            while (!_shouldStop)
            {
                _commandAdded.WaitOne(PollIntervalMilliSec, false);

                string command;
                while (!_shouldStop && (command = nextCommand()) != null)
                {
                    send(command);
                }

                if (!_shouldStop && _isOn && idleTimeIsUp())
                {
                    if (NebulizerWillShutDown != null)
                    {
                        InvokeAsync(() =>
                        {
                            var e = new NebulizerWillShudDownEventArgs();
                            NebulizerWillShutDown(this, e);
                        });
                    }
                    send(OffCommand);
                }
            }
        }

        public void GeneratorON()
        {
            enqueue(OnCommand);
        }

        public void GeneratorOFF()
        {
            enqueue(OffCommand);
        }

        /// <summary>
        /// A test has ended: the idle timer runs again, counting from now.
        /// </summary>
        public void Set()
        {
            lock (_timerLock)
            {
                _timerRunning = true;
                _idleStopwatch.Reset();
                _idleStopwatch.Start();
            }
        }

        /// <summary>
        /// Restarts the idle count; true also pauses the timer until Set.
        /// </summary>
        public void Reset(bool pause)
        {
            lock (_timerLock)
            {
                _timerRunning = !pause;
                _idleStopwatch.Reset();
                _idleStopwatch.Start();
            }
        }

        /// <summary>
        /// Closes the link. A later command connects again.
        /// </summary>
        public void Disconnect()
        {
            lock (_commLock)
            {
                closeCommunication();
            }
        }

        /// <summary>
        /// Only raises a flag and wakes the thread; call Wait to block until it has ended.
        /// </summary>
        public void Stop()
        {
            _shouldStop = true;
            _commandAdded.Set();
        }

        private void enqueue(string command)
        {
            if (!Settings.Instance.GlobalSettings.GeneratorON)
            {
                return;
            }
            lock (_commands)
            {
                // A repeat of the line already waiting last adds nothing, so the queue stays
                // short while the link is slow or down.
                if (_commands.Count == 0 || _lastQueued != command)
                {
                    _commands.Enqueue(command);
                    _lastQueued = command;
                }
            }
            _commandAdded.Set();
        }

        private string nextCommand()
        {
            lock (_commands)
            {
                return _commands.Count > 0 ? _commands.Dequeue() : null;
            }
        }

        private void restartIdleTimer()
        {
            lock (_timerLock)
            {
                _idleStopwatch.Reset();
                _idleStopwatch.Start();
            }
        }

        private bool idleTimeIsUp()
        {
            lock (_timerLock)
            {
                return _timerRunning && _idleStopwatch.ElapsedMilliseconds >= IdleShutDownSec * 1000L;
            }
        }

        /// <summary>
        /// Writes one line, connecting first when there is no link or the generator settings have
        /// changed. A line that cannot be written is dropped and the link is closed.
        /// </summary>
        private void send(string command)
        {
            _isOn = command == OnCommand;
            restartIdleTimer();

            bool sent = false;
            lock (_commLock)
            {
                try
                {
                    PCToolSettings settings = Settings.Instance.PCToolSettings;
                    if (_comm != null && (!_comm.IsConnected || _commConnection != settings.GeneratorConnection
                        || _commIP != settings.GeneratorIP || _commPort != settings.GeneratorPort))
                    {
                        closeCommunication();
                    }
                    if (_comm == null)
                    {
                        _commConnection = settings.GeneratorConnection;
                        _commIP = settings.GeneratorIP;
                        _commPort = settings.GeneratorPort;
                        if (_commConnection == 1)
                        {
                            _comm = new GWiFiCommunication(settings, Config.Instance["GS2100Serial"].ObjectValue);
                        }
                        else
                        {
                            _comm = new GLanCommunication(settings);
                        }
                        if (!_comm.Connect())
                        {
                            closeCommunication();
                        }
                    }
                    if (_comm != null)
                    {
                        _comm.WriteLine(command);
                        sent = true;
                    }
                }
                catch (Exception)
                {
                    closeCommunication();
                }
            }

            if (sent && !_isOn && NebulizerDidStop != null)
            {
                InvokeAsync(() =>
                {
                    var e = new NebulizerDidStopEventHandlerEventArgs();
                    NebulizerDidStop(this, e);
                });
            }
        }

        private void closeCommunication()
        {
            if (_comm != null)
            {
                try
                {
                    _comm.Dispose();
                }
                catch (Exception)
                {
                }
                _comm = null;
            }
        }
    }
}
