/*
 * Runs a line-based command server for a PC tool over a serial, LAN or WiFi transport. A
 * background loop reads one command per line from the current ICommunication, dispatches it by
 * exact match or prefix, and writes reply lines back; some replies are followed by a payload sent
 * through SendSecondaryData. REMOTE1 takes the serial command lock and attaches a handler that
 * copies device output back to the PC; that hold unlocks measurement commands and raw device
 * commands, and macros detach the handler until they finish. Macro, realtime and F-command runs
 * are MacroTask instances whose callbacks queue events through InvokeAsync. Database files move in
 * deflate-compressed, Base64, SHA-1-checked chunks, buffered per prefix-plus-name key until a DONE
 * command checks the total size.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System;
using System.IO.Ports;
using MaskFit.Common;
using MaskFit.Forms;
using MaskFit.Models;
using MaskFit.Models.Configuration;
using MaskFit.Models.Settings;
using MaskFit.Properties;

namespace MaskFit.Tasks
{
    public class PCToolTask : CommandTask
    {
        /// <summary>
        /// ER:COMMAND answers a command that is not allowed in the current state, such as no remote
        /// hold, a macro already running or no macro running. ER:PARAMETER answers arguments that
        /// fail to parse, have the wrong count or name the wrong macro.
        /// </summary>
        private const string CommandError = "ER:COMMAND";
        private const string ParameterError = "ER:PARAMETER";
        private const string RemoteCommand = "REMOTE";
        private const string RemoteOffCommand = "REMOTE0";
        private const string RemoteOnCommand = "REMOTE1";
        private const string RemoteOKResponse = "REMOTEOK";
        private const string RemoteNGResponse = "REMOTENG";
        private const string StatusCommand = "STATUS";
        private const string StatusOKResponse = "STATUSOK";
        private const string MacroCommand = "MACRO";
        private const string MacroResponse = "AMACRO";
        private const string ReportCommand = "REPORT";
        public const string ReportResponse = "AREPORT";
        private const string RealtimeCommand = "REALTIME";
        private const string RealtimeResponse = "AREALTIME";
        private const string MstopCommand = "MSTOP";
        private const string MstopOKResponse = "MSTOPOK";
        private const string PinfoCommand = "PINFO";
        private const string PinfoResponse = "PINFOOK";
        private const string CDATECommand = "CDATE";
        private const string CDATEResponse = "CDATEOK";

        /// <summary>
        /// The database transfer commands are handled whether or not remote mode is held. Each
        /// first reply line is followed by a payload sent through SendSecondaryData.
        /// </summary>
        private const string ListDBsCommand = "LISTDBS";            // DBファイル一覧取得
        private const string ListDBsResponse = "LISTDBSOK";
        private const string PrefixStorageSD = "SD";
        private const string PrefixStorageUSB = "USB";
        private const string ReadDBCommand = "READDB";              // DBファイル取得開始
        private const string ReadDBResponse = "READDBOK";
        private const string ReadDBDoneCommand = "DONEREADDB";       // DBファイル取得終了
        private const string ReadDBDoneResponse = "DONEREADDBOK";
        private const string WriteDBCommand = "WRITEDB";             // DBファイル書き込み開始
        private const string WriteDBResponse = "WRITEDBOK";
        private const string WriteDBDoneCommand = "DONEWRITEDB";     // DBファイル書き込み終了
        private const string WriteDBDoneResponse = "DONEWRITEDBOK";

        private const string OKCommand = "OK";
        private const string NGCommand = "NG";
        /// <summary>
        /// ERROR is sent when a database transfer fails an integrity step: a chunk hash mismatch, a
        /// size mismatch at a DONE command, or a failed decompress or file write.
        /// </summary>
        private const string ERRCommand = "ERROR";

        private const string RemoteJCommand = "J";
        private const string RemoteGCommand = "G";

        /// <summary>
        /// The loop pauses this many milliseconds between connection checks while disconnected.
        /// doRealtime also uses it as the lowest allowed realtime interval.
        /// </summary>
        private const int IntervalOnConnectionCloseMSec = 250;
        /// <summary>
        /// Set by each raw-command branch that has already replied or forwarded the line. When it
        /// stays false, the line goes through the synchronous SendAndReceive path below instead.
        /// </summary>
        private bool DCommandFlg;
        private bool ReadFlg;
        /// <summary>
        /// Set after an S command sends SCommand and cleared by every other raw command. A run of
        /// repeated S lines therefore sends SCommand only once.
        /// </summary>
        private bool SCommandSend;
        private bool N95Mode;
        /// <summary>
        /// True after an F command has reset the nebulizer task. VALVE0 checks it to call Set on
        /// that task again, then clears it.
        /// </summary>
        private bool RealTimeMeas;

        /// <summary>
        /// Thrown inside the do* handlers to reach the catch that writes ER:PARAMETER.
        /// </summary>
        private class ParameterException : Exception
        {
            public ParameterException()
                : base()
            {
            }
        }

        /// <summary>
        /// Thrown inside the do* handlers to reach the catch that writes ER:COMMAND.
        /// </summary>
        private class CommandException : Exception
        {
            public CommandException()
                : base()
            {
            }
        }

        /// <summary>
        /// Every raise of these events happens inside an action passed to InvokeAsync, never as a
        /// direct call from the loop body.
        /// </summary>
        public event DidReceiveStatusEventHandler DidReceiveStatus;
        public event DidStartRemoteEventHandler DidStartRemote;
        public event DidFinishRemoteEventHandler DidFinishRemote;
        public event DidDisconnectEventHandler DidDisconnect;

        /// <summary>
        /// Holds the compressed copy of each database being read, keyed by storage prefix plus file
        /// name. It is built on the first READDB for that key, so later chunks slice the same
        /// bytes, and a DONEREADDB with the matching size drops it.
        /// </summary>
        private Dictionary<string, byte[]> ReadDBTempDict = new Dictionary<string,byte[]>();
        /// <summary>
        /// Holds compressed upload data under the same kind of key. WRITEDB chunks are spliced in
        /// at their offsets. DONEWRITEDB decompresses the data to a file and drops the entry only
        /// if that succeeds.
        /// </summary>
        private Dictionary<string, byte[]> WriteDBTempDict = new Dictionary<string, byte[]>();

        public bool IsConnected
        {
            get
            {
                return _comm.IsConnected;
            }
        }

        /// <summary>
        /// Returns the current transport's state number; ConnectionStatus names the values it takes
        /// on WiFi.
        /// </summary>
        public int IsState
        {
            get
            {
                return _comm.IsState;
            }
        }

        /// <summary>
        /// The values IsState returns on WiFi, in the order of WiFiCommunication.WiFiState.
        /// </summary>
        public static class ConnectionStatus
        {
            public const int Closed = 0, ReadyWifiConnect = 1, WifiConnected = 2, SocketOpenTCP = 3, MaskConnected = 4;
        }

        /// <summary>
        /// The active transport. The loop replaces it when ChangeConnection asks for a different
        /// connection type, and startTask disposes it when the loop ends.
        /// </summary>
        private ICommunication _comm;
        /// <summary>
        /// True from a successful tryLockSerialCommand until releaseSerialCommand. It gates STATUS,
        /// MACRO, REPORT, REALTIME, MSTOP and all raw device commands.
        /// </summary>
        private bool _keepingSerialCommand;
        /// <summary>
        /// Set once REMOTE1 succeeds, so a repeated REMOTE1 is answered OK without locking again.
        /// REMOTE0 clears it.
        /// </summary>
        private bool _recvedRemoteCommand;

        /// <summary>
        /// Updated by every valid STATUS command. Macro status events report it as the device.
        /// </summary>
        private string _deviceName = Resources.CAP_BrandName;
        /// <summary>
        /// These two keep the first non-empty status and device text sent by STATUS, and later
        /// STATUS lines do not overwrite them. MSTOP without an exercise field reports them.
        /// </summary>
        public string _StatusStr = "";
        public string _DeviceStr = "";


        private static object _instanceLock = new object();
        private static PCToolTask _instance;

        string SCommand = "";

        /// <summary>
        /// Its ModelSel flag lets MACRO and REALTIME take one extra trailing field; when that field
        /// equals 1, N95 mode is turned on at the device.
        /// </summary>
        MaskFit.Models.Settings.ValidationCheckSettings AF9Model = Settings.Instance.ValidationCheckSettings;

        #region --- Macro ---
        /// <summary>
        /// Volatile because the command loop reads it while macroTask_MacroDidFinish clears it from
        /// the macro's callback.
        /// </summary>
        private volatile bool _isMacroRunning;
        /// <summary>
        /// The last run started. It is kept after the run finishes so REPORT can still read it, and
        /// it is stopped and waited on before any replacement.
        /// </summary>
        private MacroTask _macroTask;
        private BuzzerTask _buzzerTask;
        #endregion

        private bool legacyCommsMode;
        private SerialDataReceivedEventHandler serialCommandDataReceivedHandler;
        /// <summary>
        /// ChangeConnection writes these under _communicationLock. The loop reads both and clears
        /// the flag in one locked step.
        /// </summary>
        private volatile bool _needsUpdateCommunication;
        private volatile PCToolSettings.Connection _newConnection;

        /// <summary>
        /// Guards the pending-connection fields, and serialises Connect, Disconnect and
        /// ChangeConnection with each other.
        /// </summary>
        object _communicationLock = new object();

        /// <summary>
        /// Double-checked lock: the unlocked null test avoids locking once the instance exists. The
        /// second test inside the lock stops two threads from both constructing it.
        /// </summary>
        public static PCToolTask Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_instanceLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new PCToolTask();
                        }
                    }
                }

                return _instance;
            }
        }

        public string Medium
        {
            get
            {
                return _comm.Medium;
            }
        }

        public PCToolSettings.Connection Connection
        {
            get
            {
                return _comm.Connection;
            }
        }

        /// <summary>
        /// The task starts on the serial connection. The handler delegate is stored once so every
        /// add and remove call passes the same instance.
        /// </summary>
        private PCToolTask()
        {
            _comm = createCommunication(PCToolSettings.Connection.Serial);
            serialCommandDataReceivedHandler = new SerialDataReceivedEventHandler(serialCommand_DataReceived);
            this.ProgressTask = new ProgressTask(1, 99999999, 1000);
        }

        /// <summary>
        /// In legacy mode the payload that follows a first reply line goes out as UDP; otherwise it
        /// goes out as another line on the same channel.
        /// </summary>
        private void SendSecondaryData(string message)
        {
            if (legacyCommsMode)
            {
                _comm.SendUDP(message);
            }
            else
            {
                _comm.WriteLine(message);
            }
        }
        #region MaskFit.Tasks.CommandTask

        /// <summary>
        /// Whichever way the loop ends, including by exception, the serial command lock is released
        /// and the transport disposed.
        /// </summary>
        protected override void startTask()
        {
            try
            {
                executeTask();
            }
            finally
            {
                releaseSerialCommand();
                _comm.Dispose();
            }
        }

        /// <summary>
        /// Loops until _shouldStop. Each pass applies a pending connection change, waits while
        /// disconnected, reads one line, drops everything up to the last escape character, then
        /// dispatches. The first matching branch wins, so exact REMOTE0 and REMOTE1 matches come
        /// before the prefix tests and the raw-command fallback.
        /// </summary>
        private void executeTask()
        {

            // Only its ProgressLabel is used, copied into STATUS events.
            var status = new DidUpdateStatusEventArgs();

            // Records whether the previous pass saw a live connection. Clean-up and DidDisconnect
            // then run once per drop instead of every 250 ms.
            var existedConnection = false;

            while (!_shouldStop)
            {
                Action actDidDisconnect = null;
                Action actDidFinishRemote = null;
                Action actDidStartRemote = null;

                PCToolSettings.Connection newConnection;
                bool needsUpdateCommunication;
                // Copying and clearing under the lock means a change requested during this pass is
                // not lost; the next pass picks it up.
                lock (_communicationLock)
                {
                    newConnection = this._newConnection;
                    needsUpdateCommunication = this._needsUpdateCommunication;
                    this._needsUpdateCommunication = false;
                }
                if (needsUpdateCommunication)
                {
                    // Only a different connection type rebuilds the transport; a request for the
                    // current type just clears the flag.
                    if (_comm.Connection != newConnection)
                    {
                        _comm.Dispose();
                        _comm = createCommunication(newConnection);
                    }
                }

                var conn = _comm.IsConnected;
                if (conn != true)
                {
                    // On the first pass after a drop the lock is released, a running macro is told
                    // to stop and DidDisconnect is queued. Later disconnected passes only sleep.
                    if (existedConnection)
                    {
                        releaseSerialCommand();

                        if (_isMacroRunning && _macroTask != null)
                        {
                            _macroTask.Stop();
                        }

                        if (DidDisconnect != null)
                        {
                            if (actDidDisconnect == null)
                            {
                                actDidDisconnect = () =>
                                {
                                    var args = new DidDisconnectEventArgs();
                                    DidDisconnect(this, args);
                                };
                            }

                            InvokeAsync(actDidDisconnect);
                        }
                    }

                    Sleep(IntervalOnConnectionCloseMSec);
                    // conn is false here, so this clears the flag once the drop has been handled.
                    existedConnection = conn;
                    continue;
                }
                else
                {
                    existedConnection = true;
                }

                string line;

                try
                {
                    line = _comm.ReadLine();

                    if (line == null)
                    {
                        continue;
                    }
                }
                catch (TimeoutException)
                {
                    // When a read times out while CTS is not held, a running macro's FCommandStop
                    // flag is cleared again.
                    if (_comm.CtsHolding == false)
                    {
                        if (_isMacroRunning)
                        {
                            _macroTask.FCommandStop = false;
                        }
                    }

                    continue;
                }
                catch (ObjectDisposedException)
                {
                    continue;
                }

                // Everything up to and including the last ESC character is dropped, and pending
                // output is discarded; "xx" then ESC then "STATUSa,b,1" becomes "STATUSa,b,1".
                // While the remote hold is kept, the serial command buffers are flushed as well.
                var escapeSeq = line.LastIndexOf((char)27);

                if (escapeSeq >= 0)
                {
                    if (_keepingSerialCommand)
                    {
                        _serialCommand.FlushBuffers(1, 0);
                    }

                    _comm.DiscardOutBuffer();

                    line = line.Substring(escapeSeq + 1);
                }

                // A line that held only an escape sequence is ignored without a reply.
                if (line == "")
                {
                    continue;
                }

                // REMOTE0 replies REMOTEOK, preceded by ER:COMMAND if a macro is running. If the
                // lock was held, it is released and DidFinishRemote is queued.
                if (line == RemoteOffCommand)
                {
                    if (_isMacroRunning)
                    {
                        _comm.WriteLine(CommandError);
                    }

                    if (line == "G")
                    {
                        _comm.WriteLine("G");
                    }
                    else
                    {
                        _comm.WriteLine(RemoteOKResponse);
                    }

                    if (_keepingSerialCommand)
                    {
                        releaseSerialCommand();

                        if (DidFinishRemote != null)
                        {
                            if (actDidFinishRemote == null)
                            {
                                actDidFinishRemote = () =>
                                {
                                    var args = new DidFinishRemoteEventArgs();
                                    DidFinishRemote(this, args);
                                };
                            }

                            InvokeAsync(actDidFinishRemote);
                        }
                    }

                    // Cleared even if no lock was held, so the next REMOTE1 tries the lock again.
                    _recvedRemoteCommand = false;
                }
                else if (line == RemoteOnCommand)
                {
                    // With a macro running, ER:COMMAND is written and handling goes on, so the PC
                    // receives two lines.
                    if (_isMacroRunning)
                    {
                        _comm.WriteLine(CommandError);
                    }

                    // A session already granted just gets REMOTEOK again. Otherwise the lock is
                    // tried, and REMOTENG is sent when TryLock fails.
                    if (_recvedRemoteCommand)
                    {
                        _comm.WriteLine(RemoteOKResponse);
                    }
                    else if (tryLockSerialCommand())
                    {
                        _comm.WriteLine(RemoteOKResponse);

                        if (DidStartRemote != null)
                        {
                            if (actDidStartRemote == null)
                            {
                                actDidStartRemote = () =>
                                {
                                    var args = new DidStartRemoteEventArgs();
                                    // The event arguments carry the current transport's Medium.
                                    args.Medium = _comm.Medium;
                                    DidStartRemote(this, args);

                                    if (line == "J")
                                    {
                                        var statusargs = new DidUpdateStatusEventArgs();

                                        var DownloadArgs = new DidReceiveStatusEventArgs();
                                        DownloadArgs.Device = _deviceName;
                                        DownloadArgs.Status = Resources.TEXT_ConnectedToPCTool;
                                        DownloadArgs.ExNo = "";
                                        DownloadArgs.ProgressLabel = "";
                                        DidReceiveStatus(this, DownloadArgs);
                                    }
                                };
                            }

                            InvokeAsync(actDidStartRemote);
                        }

                        _recvedRemoteCommand = true;
                    }
                    else
                    {
                        _comm.WriteLine(RemoteNGResponse);
                    }
                }
                else if (line.StartsWith(StatusCommand))
                {
                    if (_isMacroRunning)
                    {
                        _comm.WriteLine(CommandError);
                    }

                    if (_keepingSerialCommand)
                    {
                        // device, status, exno
                        var parameters = line.Substring(StatusCommand.Length).Split(',');

                        if (parameters.Length != 3)
                        {
                            _comm.WriteLine(ParameterError);
                        }
                        else
                        {
                            // The reply goes out before the event is queued. The event arguments
                            // are filled now, so a later STATUS line cannot change what this one
                            // reports.
                            _comm.WriteLine(StatusOKResponse);

                            if (DidReceiveStatus != null)
                            {
                                var args = new DidReceiveStatusEventArgs();
                                args.Device = parameters[0];
                                if (_DeviceStr == "") _DeviceStr = parameters[0];
                                args.Status = parameters[1];
                                if (_StatusStr == "") _StatusStr = parameters[1];
                                args.ExNo = parameters[2];
                                args.ProgressLabel = status.ProgressLabel;

                                InvokeAsync(() =>
                                {
                                    DidReceiveStatus(this, args);
                                });
                            }
                            // Updated on every valid STATUS, unlike _DeviceStr, which keeps the
                            // first value.
                            _deviceName = parameters[0];
                        }
                    }
                    else
                    {
                        _comm.WriteLine(CommandError);
                    }
                }
                else if (line.StartsWith(MacroCommand))
                {
                    // MACRO, REPORT, REALTIME and MSTOP are refused with ER:COMMAND unless remote
                    // mode is held.
                    if (_keepingSerialCommand)
                    {
                        doMacro(line);
                    }
                    else
                    {
                        _comm.WriteLine(CommandError);
                    }
                }
                else if (line.StartsWith(ReportCommand))
                {
                    if (_keepingSerialCommand)
                    {
                        doReport(line);
                    }
                    else
                    {
                        _comm.WriteLine(CommandError);
                    }
                }
                else if (line.StartsWith(RealtimeCommand))
                {
                    if (_keepingSerialCommand)
                    {
                        doRealtime(line);
                    }
                    else
                    {
                        _comm.WriteLine(CommandError);
                    }
                }
                else if (line.StartsWith(MstopCommand))
                {
                    if (_keepingSerialCommand)
                    {
                        doMstop(line);
                    }
                    else
                    {
                        _comm.WriteLine(CommandError);
                    }
                }


                else if (line.StartsWith(PinfoCommand))
                {
                    // PINFO needs no remote hold. It replies PINFOOK, then sends a comma-separated
                    // identification line ending in the device serial number as the payload.
                    var serialCommand = SerialCommand.Instance;
                    _comm.WriteLine(PinfoResponse);
                    SendSecondaryData("AccuFit9000,Version 2.1.5," + serialCommand.GetSerialNumber());
                }
                else if (line.StartsWith(CDATECommand))
                {
                    // CDATE is forwarded to the device unchanged, and the stored calibration due
                    // date is cleared and saved. No reply line is written here.
                    _serialCommand.WriteLine(line);

                    var settings = Settings.Instance;
                    var deviceInfo = settings.DeviceInfo;
                    deviceInfo.CalibrationDueDate = "";
                    FormUtils.Save(settings,false);
                }

                else if (line.StartsWith(ListDBsCommand))
                {
                    // LISTDBS replies LISTDBSOK, then sends the entry string from listDBs as the
                    // payload; the string may be empty.
                    var bytes = listDBs();
                    _comm.WriteLine(ListDBsResponse);
                    SendSecondaryData(bytes);
                }
                else if (line.StartsWith(ReadDBCommand))
                {
                    doReadFile(line);
                }
                else if (line.StartsWith(ReadDBDoneCommand))
                {
                    doReadFileDone(line);
                }
                else if (line.StartsWith(WriteDBCommand))
                {
                    doWriteFile(line);
                }
                else if (line.StartsWith(WriteDBDoneCommand))
                {
                    doWriteFileDone(line);
                }


                else if (_keepingSerialCommand)
                {
                    string sretRec = "";
                    // Reset for every line. Only VN and VF leave it false: they send the
                    // translated valve command with SendAndReceive and answer with sretRec instead
                    // of the device's own line.
                    DCommandFlg = false;

                    // VN maps to VALVE1 and VF to VALVE0. With a macro running, FCommandStop is
                    // set and the loop pauses 100 ms before the valve command goes out.
                    if (line == "VN")
                    {
                        // McosStopコマンドを送る前の設定
                        if (_isMacroRunning)
                        {
                            _macroTask.FCommandStop = true;
                            Thread.Sleep(100);
                        }

                        SCommandSend = false;
                        line = "VALVE1";
                        sretRec = "VN";
                    }

                    else if (line == "VF")
                    {
                        // McosStopコマンドを送る前の設定
                        if (_isMacroRunning)
                        {
                            _macroTask.FCommandStop = true;
                            Thread.Sleep(100);
                        }

                        SCommandSend = false;

                        line = "VALVE0";
                        sretRec = "VF";

                    }

                    else if (line == "ZD")
                    {
                        // ZD stops any running macro, waits for its task, and spins until
                        // MacroDidFinish clears _isMacroRunning. Only then is ZD echoed.
                        if (_isMacroRunning)
                        {
                            _macroTask.FCommandStop = true;
                            _macroTask.Stop();
                            _macroTask.Wait();

                            do { } while (_isMacroRunning);
                        }

                        SCommandSend = false;

                        sretRec = "ZD";
                        _comm.WriteLine(sretRec);
                        DCommandFlg = true;
                    }
                    else if (line == "ZE")
                    {
                        SCommandSend = false;

                        if (_isMacroRunning)
                        {
                            DCommandFlg = true;
                        }
                        else
                        {
                            sretRec = "ZE";
                            _comm.WriteLine(sretRec);
                            doFCommand();
                            DCommandFlg = true;
                        }
                    }

                    else if (line == "R")
                    {
                        SCommandSend = false;
                        sretRec = "RGG";
                        _comm.WriteLine(sretRec);
                        DCommandFlg = true;
                    }

                    else if (line == "S")
                    {
                        if (!SCommandSend)
                        {
                            SCommandSend = true;
                            _comm.WriteLine(SCommand);
                            DCommandFlg = true;
                        }
                        else
                        {
                            DCommandFlg = true;
                        }
                    }

                    else if ((line.Substring(0, 1) == "B") && line != "BV")
                    {
                        SCommandSend = false;
                        sretRec = line;
                        _comm.WriteLine(sretRec);

                        int period = 0;
                        var validPeriod = line.Length >= 3 && int.TryParse(line.Substring(1, 2), out period);
                        int[] periods={period*100};
                        var val = Settings.Instance.GlobalSettings;
                        if (val.BuzzerSound && validPeriod)
                        {
                            buzz(periods);
                        }
                        DCommandFlg = true;

                    }

                    else if (line == "F")
                    {
                        if (!RealTimeMeas)
                        {
                            var val = Settings.Instance.GlobalSettings;
                            if (val.GeneratorON)
                            {
                                var task = NebulizerTask.Instance;

                                task.Reset(true);
                                RealTimeMeas = true;
                            }
                        }
                        _serialCommand.WriteLine(line);
                        DCommandFlg = true;
                    }

                    else if (line == "VALVE0")
                    {
                        if (RealTimeMeas)
                        {
                            var val = Settings.Instance.GlobalSettings;
                            if (val.GeneratorON)
                            {
                                var task = NebulizerTask.Instance;
                                task.Set();
                            }
                        }
                        RealTimeMeas = false;
                        _serialCommand.WriteLine(line);
                        DCommandFlg = true;
                    }
                    else
                    {
                        _serialCommand.WriteLine(line);
                        DCommandFlg = true;
                    }

                    // Only VN and VF get here. One reply line is awaited from the device, but the
                    // PC receives VN or VF.
                    if (DCommandFlg != true)
                    {
                        var recvline = _serialCommand.SendAndReceive(line, 1);
                        if (sretRec != "")
                        {
                            _comm.WriteLine(sretRec);
                        }

                        else
                        {
                            _comm.WriteLine(recvline[0]);
                        }
                    }
                }
                else
                {
                    // Any other line without the remote hold is rejected.
                    _comm.WriteLine(CommandError);
                }
            }
        }

        #endregion

        /// <summary>
        /// Waits for the previous buzzer task before starting a new one, so two patterns never play
        /// at once. The new task is kept for the next call to wait on.
        /// </summary>
        private void buzz(params int[] periods)
        {
            if (_buzzerTask != null)
            {
                _buzzerTask.Wait();
            }

            _buzzerTask = new BuzzerTask();
            _buzzerTask.SetPeriods(periods);
            _buzzerTask.Start();
        }

        /// <summary>
        /// Copies device output to the PC. Only Chars events are handled, and nothing is copied
        /// unless the lock is held. It drains BytesToRead chunk by chunk until none remain, writing
        /// each chunk to the current transport.
        /// </summary>
        private void serialCommand_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (!_keepingSerialCommand)
            {
                return;
            }

            if (e.EventType == SerialData.Chars)
            {
                for (; ; )
                {
                    int bytesToRead = _serialCommand.BytesToRead;

                    if (bytesToRead == 0)
                    {
                        break;
                    }

                    var buffer = new byte[bytesToRead];
                    int bytesRead = _serialCommand.Read(buffer, 0, bytesToRead);
                    // bytesRead is used rather than bytesToRead because Read may return fewer
                    // bytes than were asked for.
                    _comm.Write(buffer, 0, bytesRead);
                }
            }
        }

        /// <summary>
        /// Returns true straight away if the lock is already held. After a successful TryLock, the
        /// pass-through handler is attached before the flag is set.
        /// </summary>
        private bool tryLockSerialCommand()
        {
            if (_keepingSerialCommand)
            {
                return true;
            }

            if (_serialCommand.TryLock())
            {
                _serialCommand.AddDataReceivedHandler(serialCommandDataReceivedHandler);
                _keepingSerialCommand = true;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Does nothing unless held. The handler is detached and the flag cleared before Unlock, so
        /// no device output is copied after the lock is given up.
        /// </summary>
        private void releaseSerialCommand()
        {
            if (!_keepingSerialCommand)
            {
                return;
            }

            bufferCommandResponse();
            _keepingSerialCommand = false;

            _serialCommand.Unlock();
        }

        /// <summary>
        /// Attached while no macro runs. Macro, realtime and F-command starts detach it, so the PC
        /// does not see device output during a run.
        /// </summary>
        private void passThroughCommandResponse()
        {
            _serialCommand.AddDataReceivedHandler(serialCommandDataReceivedHandler);
        }

        private void bufferCommandResponse()
        {
            _serialCommand.RemoveDataReceivedHandler(serialCommandDataReceivedHandler);
        }

        /// <summary>
        /// Only records the request under the lock. The loop applies it on its next pass, and
        /// nothing is rebuilt if the type matches the current one.
        /// </summary>
        public void ChangeConnection(PCToolSettings.Connection newConnection)
        {
            lock (_communicationLock)
            {
                this._newConnection = newConnection;
                this._needsUpdateCommunication = true;
            }
        }

        public bool Connect()
        {
            lock (_communicationLock)
            {
                return _comm.Connect();
            }
        }

        public void Disconnect()
        {
            lock (_communicationLock)
            {
                _comm.Disconnect();
            }
        }

        public void UpdateCommunication()
        {
            _comm.Dispose();
            _comm = createCommunication(_comm.Connection);
        }
        /// <summary>
        /// Stops a running macro and blocks until its task ends. _isMacroRunning is cleared only
        /// when MacroDidFinish runs.
        /// </summary>
        public void ZD_CommandSend()
        {
            if (_isMacroRunning)
            {
                _macroTask.Stop();
                _macroTask.Wait();
            }
        }

        #region - Serial

        private SerialPort _debugSerial = null;

        private void CloseDebugSerial()
        {
        }

        private void OpenDebugSerial()
        {
        }
        #endregion

        /// <summary>
        /// Builds the transport for a connection type. Serial reads its config entry; if
        /// construction throws, the message is shown in a message box and null is returned. LAN and
        /// WiFi take the PC tool settings, the debug port and the legacy flag, and WiFi also reads
        /// its own serial config entry. Any other type returns null.
        /// </summary>
        private ICommunication createCommunication(PCToolSettings.Connection newConnection)
        {
            switch (newConnection)
            {
                case PCToolSettings.Connection.Serial:

                    var serialConfig = Config.Instance["PCToolSerial"].ObjectValue;
                    var comm = default(SerialCommunication);

                    CloseDebugSerial();
                    try
                    {
                        comm = new SerialCommunication(serialConfig);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }

                    return comm;

                case PCToolSettings.Connection.Lan:
                    OpenDebugSerial();

                    var lanComm = new LanCommunication(Settings.Instance.PCToolSettings, _debugSerial, legacyCommsMode);


                    return lanComm;

                case PCToolSettings.Connection.WiFi:
                    OpenDebugSerial();

                    var gs2100Serial = new WiFiCommunication(Settings.Instance.PCToolSettings, _debugSerial, legacyCommsMode, Config.Instance["GS2100Serial"].ObjectValue);

                    return gs2100Serial;

                default:
                    return null;
            }
        }


        /// <summary>
        /// Hooked only by REALTIME. Each report from the run is passed on unchanged as payload.
        /// </summary>
        public void macroTask_SendUDPReport(object sender, SendUDPReportEventArgs e)
        {
            string report = e.Report;
            SendSecondaryData(report);
        }

        /// <summary>
        /// Runs when any macro, realtime or F-command run ends. It sets the nebulizer task if the
        /// generator is on, clears the running flag, reattaches pass-through so device output flows
        /// again, and then flushes the serial command buffers.
        /// </summary>
        public void macroTask_MacroDidFinish(object sender, MacroDidFinishEventArgs e)
        {
            var val = Settings.Instance.GlobalSettings;
            if (val.GeneratorON)
            {
                var task = NebulizerTask.Instance;
                task.Set();
            }

            _isMacroRunning = false;

            // M-COS停止コマンドでこの処理が行われるが、ここの処理が行われる前に停止コマンドが入った可能性がある
            // なので、それをされ無いようにウエイトかけ、その後レスポンスを流す。
            passThroughCommandResponse();
            _serialCommand.FlushBuffers(3, 25);
        }

        /// <summary>
        /// Hooked only by the F command. The report is split on commas and only the fourth field is
        /// sent, formatted with six integer and two decimal digits; "12.5" becomes "000012.50".
        /// </summary>
        public void macroTask_FCommand(object sender, SendUDPReportEventArgs e)
        {
            string report = e.Report;
            string[] Flow = report.Split(',');

            SendSecondaryData(Convert.ToDouble(Flow[3]).ToString("000000.00"));
        }


        /// <summary>
        /// Queues a DidReceiveStatus built from the last STATUS device name and the run's status
        /// fields. Updates that arrive after the running flag is cleared are dropped.
        /// </summary>
        public void macroTask_DidUpdateStatus(object sender, DidUpdateStatusEventArgs e)
        {
            Action actDidReceiveStatus = null;

            if (DidReceiveStatus != null && _isMacroRunning)
            {
                if (actDidReceiveStatus == null)
                {
                    actDidReceiveStatus = () =>
                    {
                        var args = new DidReceiveStatusEventArgs();
                        args.Device = _deviceName;
                        args.Status = e.Status;
                        args.ExNo = e.ExNo;
                        args.ProgressLabel = e.ProgressLabel;

                        // The device text is blanked when the exercise number is empty or equals
                        // the Finishing text.
                        if (args.ExNo == "" || args.ExNo == Resources.Finishing)
                        {
                            args.Device = "";
                        }

                        DidReceiveStatus(this, args);
                    };
                }

                InvokeAsync(actDidReceiveStatus);
            }
        }
         
        /// <summary>
        /// The text after MACRO holds a count n, then five fields per exercise: message, ambient
        /// purge, ambient sample, mask purge and mask sample seconds. n must be 1 to 13. For n=2
        /// that is 11 comma fields, or 12 with the ModelSel N95 flag. The reply is AMACRO plus the
        /// run's management number.
        /// </summary>
        private void doMacro(string command)
        {
            try
            {
                // The reset happens before any check, so a rejected MACRO still resets the
                // nebulizer task when the generator is on.
                var val = Settings.Instance.GlobalSettings;
                if (val.GeneratorON)
                {
                    var task1 = NebulizerTask.Instance;

                    task1.Reset(true);
                }

                if (_isMacroRunning)
                {
                    throw new CommandException();
                }
                var macroCommand = command;
                var strParameter = macroCommand.Replace(MacroCommand, "");
                var parameters = strParameter.Split(',');

                var numExercise = int.Parse(parameters[0]);

                var numOfParameters = parameters.Length;

                if (AF9Model.ModelSel == true)
                {
                    // With ModelSel the count is tested before the range. n=0 gives a count of 1
                    // or 2, which passes the count test, then fails the range test.
                    if (numOfParameters == 5 * numExercise + 1 + 1 || numOfParameters == 5 * numExercise + 1)
                    {
                        if (numExercise < 1 || numExercise > 13)
                        {
                            throw new ParameterException();
                        }
                    }
                    else
                    {
                        throw new ParameterException();
                    }
                }
                else if (numOfParameters != 5 * numExercise + 1 || numExercise < 1 || numExercise > 13)
                {
                    throw new ParameterException();
                }

                var status = new MacroStatus();
                // Exercise i reads fields 5i+1 to 5i+5; for i=1 those are fields 6 to 10.
                for (int i = 0; i < numExercise; i++)
                {
                    var exercise = new MacroExercise();

                    exercise.FCommandFlg = false;

                    exercise.StatusMessage = parameters[i * 5 + 1].Trim();
                    exercise.AmbientPurgeSeconds = int.Parse(parameters[i * 5 + 2]);
                    exercise.AmbientSampleSeconds = int.Parse(parameters[i * 5 + 3]);
                    exercise.MaskPurgeSeconds = int.Parse(parameters[i * 5 + 4]);
                    exercise.MaskSampleSeconds = int.Parse(parameters[i * 5 + 5]);
                    exercise.RealtimeIntervalMSec = 0;
                    status.Exercises.Add(exercise);
                }
                if (AF9Model.ModelSel)
                {
                    // This applies only when the extra field is present. A value of 1 turns N95 on
                    // at the device; any other number just clears N95Mode. Without the field,
                    // N95Mode keeps its previous value.
                    if (numOfParameters == 5 * numExercise + 1 + 1)
                    {
                        if (int.Parse(parameters[numOfParameters - 1]) == 1)
                        {
                            N95Mode = true;
                            var serialCommand_N95 = SerialCommand.Instance;
                            serialCommand_N95.SetN95On();
                        }
                        else
                        {
                            N95Mode = false;
                        }
                    }
                }

                var task = MacroTask.CreateInstance(status);
                task.MacroDidFinish += macroTask_MacroDidFinish;
                task.DidUpdateStatus += macroTask_DidUpdateStatus;

                // The previous run is stopped and waited on before it is replaced, so only one
                // MacroTask runs at a time.
                if (_macroTask != null)
                {
                    _macroTask.Stop();
                    _macroTask.Wait();
                    _macroTask = null;
                }

                _macroTask = task;
                _isMacroRunning = true;
                // Device output is no longer copied to the PC until MacroDidFinish reattaches the
                // handler.
                bufferCommandResponse();

                _macroTask.Start();
                // Sent after Start. The PC must quote this number in REPORT and MSTOP.
                _comm.WriteLine(MacroResponse + _macroTask.ManagementNumber);
            }
            catch (CommandException)
            {
                _comm.WriteLine(CommandError);
            }
            catch (ParameterException)
            {
                _comm.WriteLine(ParameterError);
            }
            catch (FormatException)
            {
                _comm.WriteLine(ParameterError);
            }
        }

        /// <summary>
        /// REPORT takes the number right after the command text, as in "REPORT7", and replies with
        /// the run's report line. A wrong number or no run gives ER:PARAMETER. It still works after
        /// the run has finished, because _macroTask is kept.
        /// </summary>
        private void doReport(string command)
        {
            try
            {
                var strManagementNumber = command.Substring(ReportCommand.Length);
                var managementNumber = int.Parse(strManagementNumber);
                if (_macroTask == null || _macroTask.ManagementNumber != managementNumber)
                {
                    throw new ParameterException();
                }

                var report = _macroTask.CreateReport();
                var beginningReport = report.Substring(0, 10);
                if (beginningReport == "      0.00")
                {
                    beginningReport = "0.00";
                }

                _comm.WriteLine(report);
            }
            catch (CommandException)
            {
                _comm.WriteLine(CommandError);
            }
            catch (ParameterException)
            {
                _comm.WriteLine(ParameterError);
            }
            catch (FormatException)
            {
                _comm.WriteLine(ParameterError);
            }
        }

        /// <summary>
        /// REALTIME needs one space, then four comma fields: ambient purge, ambient sample and mask
        /// purge seconds, and an interval in ms, as in "REALTIME 5,10,5,500". ModelSel allows a
        /// fifth N95 field. Reports go out as payload through macroTask_SendUDPReport, and the
        /// reply is AREALTIME plus the management number.
        /// </summary>
        private void doRealtime(string command)
        {
            try
            {
                var val = Settings.Instance.GlobalSettings;
                if (val.GeneratorON)
                {
                    var task1 = NebulizerTask.Instance;
                    task1.Reset(true);
                }

                if (_isMacroRunning)
                {
                    throw new CommandException();
                }

                // Splitting on spaces means no space, or a second space, gives ER:PARAMETER.
                var parameters = command.Split(' ');
                if (parameters.Length != 2)
                {
                    throw new ParameterException();
                }

                var data = parameters[1].Split(',');

                // A non-numeric first field fails here and is answered with ER:PARAMETER.
                int numExercise = int.Parse(data[0]);
                int numOfParameter = data.Length;

                if (AF9Model.ModelSel)
                {
                    if (numOfParameter != 4 && numOfParameter != 5)
                    {
                        throw new ParameterException();
                    }
                }
                else
                {
                    if (numOfParameter != 4)
                    {
                        throw new ParameterException();
                    }
                }

                var status = new MacroStatus();

                MacroExercise exercise = new MacroExercise();

                exercise.FCommandFlg = false;

                exercise.StatusMessage = RealtimeCommand;

                exercise.AmbientPurgeSeconds = int.Parse(data[0]);
                exercise.AmbientSampleSeconds = int.Parse(data[1]);
                exercise.MaskPurgeSeconds = int.Parse(data[2]);
                exercise.MaskSampleSeconds = 0;
                exercise.RealtimeIntervalMSec = int.Parse(data[3]);
                // The interval must lie between 250 and 2000 inclusive; 200 or 2500 is refused.
                if (exercise.RealtimeIntervalMSec < IntervalOnConnectionCloseMSec ||
                    exercise.RealtimeIntervalMSec > 2000)
                {
                    throw new ParameterException();
                }

                status.Exercises.Add(exercise);

                if (AF9Model.ModelSel)
                {
                    if (numOfParameter == 5)
                    {
                        if (int.Parse(data[numOfParameter - 1]) == 1)
                        {
                            N95Mode = true;
                            var serialCommand_N95 = SerialCommand.Instance;
                            serialCommand_N95.SetN95On();
                        }
                        else
                        {
                            N95Mode = false;
                        }
                    }
                }

                var task = MacroTask.CreateInstance(status);
                task.SendUDPReport += macroTask_SendUDPReport;
                task.MacroDidFinish += macroTask_MacroDidFinish;
                task.DidUpdateStatus += macroTask_DidUpdateStatus;


                if (_macroTask != null)
                {
                    _macroTask.Stop();
                    _macroTask.Wait();
                    _macroTask = null;
                }

                _macroTask = task;
                _isMacroRunning = true;
                bufferCommandResponse();

                _macroTask.Start();
                _comm.WriteLine(RealtimeResponse + _macroTask.ManagementNumber);
            }
            catch (CommandException)
            {
                _comm.WriteLine(CommandError);
            }
            catch (ParameterException)
            {
                _comm.WriteLine(ParameterError);
            }
            catch (FormatException)
            {
                _comm.WriteLine(ParameterError);
            }
        }

        /// <summary>
        /// MSTOP needs a running run and its number, as in "MSTOP7" or "MSTOP7,3". It replies
        /// MSTOPOK, moves the valve to mask and queues a status event. The event uses the second
        /// field as exercise number if present, otherwise the saved first STATUS status text.
        /// </summary>
        private void doMstop(string command)
        {
            try
            {
                if (!_isMacroRunning)
                {
                    throw new CommandException();
                }

                var macroCommand = command;
                var strParameter = macroCommand.Replace(MstopCommand, "");
                var parameters = strParameter.Split(',');

                var strManagementNumber = parameters[0];

                var managementNumber = int.Parse(strManagementNumber);

                if (_macroTask == null || _macroTask.ManagementNumber != managementNumber)
                {
                    throw new ParameterException();
                }

                // Stop is not waited on, so _isMacroRunning stays true until MacroDidFinish runs.
                _macroTask.Stop();
                _comm.WriteLine(MstopOKResponse);

                // M-COS停止時の弁の設定
                var serialCommand = SerialCommand.Instance;
                serialCommand.ValveToMask();
                if (parameters.Length == 2) // パラメータに[exercise]が存在する場合
                {
                    if (DidReceiveStatus != null)
                    {
                        var args1 = new DidReceiveStatusEventArgs();
                        args1.Status = Resources.TEXT_ConnectedToPCTool;
                        args1.ProgressLabel = "";
                        args1.ExNo = parameters[1];
                        InvokeAsync(() =>
                        {
                            DidReceiveStatus(this, args1);
                        });
                    }
                }
                else // [exercise]が存在しない場合
                {
                    if (DidReceiveStatus != null)
                    {
                        var args1 = new DidReceiveStatusEventArgs();
                        args1.Status = _StatusStr;
                        args1.ProgressLabel = "";
                        args1.ExNo = Instance._DeviceStr;
                        InvokeAsync(() =>
                        {
                            DidReceiveStatus(this, args1);
                        });
                    }
                }
            }
            catch (CommandException)
            {
                _comm.WriteLine(CommandError);
            }
            catch (ParameterException)
            {
                _comm.WriteLine(ParameterError);
            }
            catch (FormatException)
            {
                _comm.WriteLine(ParameterError);
            }
        }

        /// <summary>
        /// Starts a one-exercise run flagged as an F command with a 1000 ms interval. Its reports
        /// become formatted flow values through macroTask_FCommand. On success nothing is written,
        /// because the caller has already echoed ZE.
        /// </summary>
        private void doFCommand()
        {
            try
            {
                if (_isMacroRunning)
                {
                    throw new CommandException();
                }

                var status = new MacroStatus();


                MacroExercise exercise = new MacroExercise();
                exercise.FCommandFlg = true;
                exercise.RealtimeIntervalMSec = 1000;
                exercise.StatusMessage = RealtimeCommand;
                status.Exercises.Add(exercise);

                var task = MacroTask.CreateInstance(status);
                task.SendUDPReport += macroTask_FCommand;
                task.MacroDidFinish += macroTask_MacroDidFinish;
                task.DidUpdateStatus += macroTask_DidUpdateStatus;
                if (_macroTask != null)
                {
                    _macroTask.Stop();
                    _macroTask.Wait();
                    _macroTask = null;
                }

                _macroTask = task;
                _isMacroRunning = true;
                bufferCommandResponse();
                _macroTask.Start();

            }
            catch (CommandException)
            {
                _comm.WriteLine(CommandError);
            }
            catch (ParameterException)
            {
                _comm.WriteLine(ParameterError);
            }
            catch (FormatException)
            {
                _comm.WriteLine(ParameterError);
            }
        }



        /// <summary>
        /// Builds "prefix:name:size|" entries for .mfdb files, USB storages first, then SD cards,
        /// for example "USB:a.mfdb:2048|SD:b.mfdb:512|". Sizes are uncompressed file lengths,
        /// unlike the compressed total that DONEREADDB checks. With no storage present the result
        /// is an empty string.
        /// </summary>
        private string listDBs()
        {
            string bytes = "";

            var usbStorages = UsbStorage.AllUsbStorages();
            if (usbStorages != null)
            {
                bytes += makeDBStringForListResponse(usbStorages, PrefixStorageUSB);
            }
            var cardStorages = StorageCard.AllStorageCards();
            if (cardStorages != null)
            {
                bytes += makeDBStringForListResponse(cardStorages, PrefixStorageSD);
            }

            return bytes;
        }

        private string makeDBStringForListResponse(StorageInfo[] storages, string storagePrefix)
        {
            string responseStr = "";
            foreach (StorageInfo storage in storages)
            {
                var dbFiles = storage.GetMaskFitFiles("*.mfdb");
                foreach (FileInfo dbFile in dbFiles)
                {
                    responseStr += storagePrefix + ":" + dbFile.Name + ":" + dbFile.Length + "|";
                }
            }
            return responseStr;
        }

        private void doReadFile(string line)
        {
            // The prefix must follow the command text directly: "READDBSD;a.mfdb;0;4096" splits
            // into prefix, name, start and end.
            var parameterStr = line.Substring(ReadDBCommand.Length).Split(';'); // ReadDB;デバイス;ファイル名;開始位置;終了位置
            if (parameterStr.Length != 4)
            {
                _comm.WriteLine(ParameterError);
                return;
            }
            var prefix = parameterStr[0];
            var filename = parameterStr[1];
            var start = parameterStr[2];
            var end = parameterStr[3];

            int startNum, endNum;
            try
            {
                startNum = int.Parse(start);
                endNum = int.Parse(end);
            }
            catch (Exception)
            {
                _comm.WriteLine(ParameterError);
                return;
            }

            // Null means an unknown prefix, no storage, or no storage holding exactly one matching
            // file.
            var responseBytes = readDBCompressedPacket(prefix, filename, startNum, endNum);
            if (responseBytes == null)
            {
                _comm.WriteLine(ParameterError);
                return;
            }

            // SHA-1ハッシュ値を計算してbyte配列から末尾に付け足す
            var sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            // The hash covers only this chunk, so each piece can be checked on its own; the
            // payload is the Base64 chunk, a semicolon, then the Base64 hash.
            var hashBytes = sha1.ComputeHash(responseBytes);

            var strToSend = System.Convert.ToBase64String(responseBytes) + ";" + System.Convert.ToBase64String(hashBytes);

            _comm.WriteLine(ReadDBResponse);
            SendSecondaryData(strToSend);
        }

        /// <summary>
        /// "DONEREADDBSD;a.mfdb;n" succeeds only if n equals the full compressed length cached for
        /// that key. The entry is then dropped and the key, here "SDa.mfdb", is echoed as payload.
        /// A wrong size gives ERROR and keeps the cache.
        /// </summary>
        private void doReadFileDone(string line)
        {

            var parameterStr = line.Substring(ReadDBDoneCommand.Length).Split(';'); // DONEReadDB;デバイス;ファイル名;ファイルサイズ
            if (parameterStr.Length != 3)
            {
                _comm.WriteLine(ParameterError);
                return;
            }

            var prefix = parameterStr[0];
            var filename = parameterStr[1];
            var sizeStr = parameterStr[2];

            int length;
            try
            {
                length = int.Parse(sizeStr);
            }
            catch (Exception)
            {
                _comm.WriteLine(ParameterError);
                return;
            }
            var key = prefix + filename;
            byte[] mapData;
            ReadDBTempDict.TryGetValue(key, out mapData);
            if (mapData == null || mapData.Length != length)
            {
                _comm.WriteLine(ERRCommand);
                return;
            }

            ReadDBTempDict.Remove(key);

            _comm.WriteLine(ReadDBDoneResponse);
            SendSecondaryData(key);
        }

        private void doWriteFile(string line)
        {
            // Expects five fields after the command text: prefix, name, offset, Base64 data and
            // Base64 SHA-1 of that data. A hash mismatch gives ERROR. Otherwise the chunk is
            // spliced into the upload buffer, and WRITEDBOK is sent with the offset echoed as
            // payload.
            var parameterStr = line.Substring(WriteDBCommand.Length).Split(';'); // WriteDB;デバイス;ファイル名;開始位置;データ;ハッシュ
            if (parameterStr.Length != 5)
            {
                _comm.WriteLine(ParameterError);
                return;
            }
            var prefix = parameterStr[0];
            var filename = parameterStr[1];
            var start = parameterStr[2];
            var dataBase64 = parameterStr[3];
            var hashBase64 = parameterStr[4];

            // The check ignores case, so "A.MFDB" passes.
            if (!filename.ToLower().EndsWith("mfdb"))
            {
                _comm.WriteLine(ParameterError);
                return;
            }

            int startNum;
            try
            {
                startNum = int.Parse(start);
            }
            catch (Exception)
            {
                _comm.WriteLine(ParameterError);
                return;
            }

            byte[] dataBytes, hashBytes;
            try
            {
                dataBytes = System.Convert.FromBase64String(dataBase64);
                hashBytes = System.Convert.FromBase64String(hashBase64);
            }
            catch (FormatException)
            {
                _comm.WriteLine(ParameterError);
                return;
            }

            var sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            var calctedHashBytes = sha1.ComputeHash(dataBytes);

            if (!CompareByteArrays(hashBytes, calctedHashBytes))
            {
                _comm.WriteLine(ERRCommand);
                return;
            }

            var successWrite = writeDBCompressedPacket(prefix, filename, startNum, dataBytes);
            if (successWrite)
            {
                _comm.WriteLine(WriteDBResponse);
                SendSecondaryData(start);
            }
            else
            {
                _comm.WriteLine(ERRCommand);
            }
        }

        /// <summary>
        /// The size field must equal the buffered compressed length. The buffer is then
        /// decompressed and written to a file, and only on success is it dropped and the key
        /// echoed. On failure the buffer is kept.
        /// </summary>
        private void doWriteFileDone(string line)
        {
            var parameterStr = line.Substring(WriteDBDoneCommand.Length).Split(';'); // DONEWriteDB;デバイス;ファイル名;ファイルサイズ
            if (parameterStr.Length != 3)
            {
                _comm.WriteLine(ParameterError);
                return;
            }

            var prefix = parameterStr[0];
            var filename = parameterStr[1];
            string key = prefix + filename;
            var sizeStr = parameterStr[2];
            int length;
            try
            {
                length = int.Parse(sizeStr);
            }
            catch (Exception)
            {
                _comm.WriteLine(ParameterError);
                return;
            }
            byte[] mapData;
            WriteDBTempDict.TryGetValue(key, out mapData);
            if (mapData == null || mapData.Length != length)
            {
                _comm.WriteLine(ERRCommand);
                return;
            }

            var success = decompressBytesIntoDb(prefix, filename, mapData);
            if (success)
            {
                WriteDBTempDict.Remove(key);

                _comm.WriteLine(WriteDBDoneResponse);
                SendSecondaryData(key);
            }
            else
            {
                _comm.WriteLine(ERRCommand);
            }
        }


        /// <summary>
        /// On a cache miss the file is compressed and stored under the key. The method returns
        /// bytes from start up to end; start 4096 and end 8192 gives up to 4096 bytes, and a range
        /// past the end yields fewer bytes or none.
        /// </summary>
        byte[] readDBCompressedPacket(string storagePrefix, string filename, int start, int end)
        {
            var key = storagePrefix + filename;
            byte[] bytes;
            if (ReadDBTempDict.ContainsKey(key))
            {
                bytes = ReadDBTempDict[key];
            }
            else
            {
                bytes = compressDbIntoBytes(storagePrefix, filename);

                if (bytes == null)
                {
                    return null;
                }

                ReadDBTempDict.Add(key, bytes);
            }

            int length = end - start;
            return bytes.Skip(start).Take(length).ToArray<byte>();

        }

        /// <summary>
        /// Always returns true after storing the merged array back under the key.
        /// </summary>
        bool writeDBCompressedPacket(string storagePrefix, string filename, int start, byte[] content)
        {
            var key = storagePrefix + filename;
            byte[] existArray;
            if (WriteDBTempDict.ContainsKey(key))
            {
                existArray = WriteDBTempDict[key];
            }
            else
            {
                existArray = new byte[0];
            }
            existArray = insertElementsIntoArray(content, existArray, start);
            WriteDBTempDict[key] = existArray;
            return true;
        }

        /// <summary>
        /// Searches every storage of the prefix's kind, using the file name as a search pattern,
        /// and takes the first storage with exactly one match. A missing file or failed read also
        /// gives null, because CompressBytes catches the resulting exception.
        /// </summary>
        static byte[] compressDbIntoBytes(string storagePrefix, string filename)
        {
            StorageInfo[] storages;
            if (storagePrefix == PrefixStorageUSB)
            {
                storages = UsbStorage.AllUsbStorages();
            }
            else if (storagePrefix == PrefixStorageSD)
            {
                storages = StorageCard.AllStorageCards();
            }
            else
            {
                return null;
            }
            if (storages == null)
            {
                return null;
            }
            foreach (StorageInfo storage in storages)
            {
                var dbFiles = storage.GetMaskFitFiles(filename);

                if (dbFiles.Length == 1)
                {
                    var dbFile = dbFiles[0];
                    var databaseBytes = ReadAllBytesFromFile(dbFile);
                    var compressedBytes = CompressBytes(databaseBytes);
                    return compressedBytes;
                }
            }
            return null;
        }

        /// <summary>
        /// Decompresses before choosing storage. The name must be bare, meaning Path.GetFileName
        /// returns it unchanged, so a name with a directory part is refused. The file is written
        /// into the first storage's directory, replacing any file of that name.
        /// </summary>
        static bool decompressBytesIntoDb(string storagePrefix, string filename, byte[] compressedBytes)
        {
            var databaseBytes = DecompressBytes(compressedBytes);
            if (databaseBytes == null)
            {
                return false;
            }

            StorageInfo[] storages;
            if (storagePrefix == PrefixStorageUSB)
            {
                storages = UsbStorage.AllUsbStorages();
            }
            else if (storagePrefix == PrefixStorageSD)
            {
                storages = StorageCard.AllStorageCards();
            }
            else
            {
                return false;
            }
            if (System.IO.Path.GetFileName(filename) != filename)
            {
                return false;
            }

            if (storages == null || storages.Length == 0)
            {
                return false;
            }
            var directory = storages[0].GetMaskFitDirectory();
            FileInfo file = new FileInfo(System.IO.Path.Combine(directory.FullName, filename));

            return WriteAllBytesToFile(file, databaseBytes);
        }

        /// <summary>
        /// Splices elements in at start, overwriting bytes already there and padding with zeros if
        /// start lies past the end. With 10 existing bytes, start 2 and 3 elements, the result is
        /// bytes 0-1, the 3 new bytes, then bytes 5-9, still 10 long. With 3 existing bytes, start
        /// 5 and 4 elements, the array is padded to 5 and the result is 9 long.
        /// </summary>
        static byte[] insertElementsIntoArray(byte[] elements, byte[] existingArray, int start)
        {
            if (existingArray.Length < start)
            {
                var zeros = new byte[start - existingArray.Length];
                existingArray = existingArray.Concat(zeros).ToArray<byte>();
            }
            var firstPart = existingArray.Take(start).ToArray<byte>();
            var secondPart = existingArray.Skip(start + elements.Length).ToArray<byte>();

            return firstPart.Concat(elements).Concat(secondPart).ToArray<byte>();
        }

        static bool WriteAllBytesToFile(FileInfo file, byte[] bytes)
        {
            return WriteBytesToFile(file, bytes, 0);
        }

        static byte[] ReadAllBytesFromFile(FileInfo file)
        {
            if (file.Exists)
            {
                return ReadBytesFromFile(file, 0, file.Length);
            }
            return null;
        }

        /// <summary>
        /// OpenWrite does not truncate an existing file, so SetLength(0) at start 0 stops the tail
        /// of a longer old file from remaining. Any exception returns false.
        /// </summary>
        static bool WriteBytesToFile(FileInfo file, byte[] bytes, long start)
        {
            try
            {
                using (var stream = file.OpenWrite())
                {
                    if (start == 0)
                        stream.SetLength(0);
                    stream.Seek(start, SeekOrigin.Begin);
                    stream.Write(bytes, 0, bytes.Length);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Reads end minus start bytes from start and shrinks the array to the count actually read.
        /// Any exception returns null.
        /// </summary>
        static byte[] ReadBytesFromFile(FileInfo file, long start, long end)
        {
            try
            {
                var bytes = new byte[end - start];
                int readLength = 0;

                using (var stream = file.OpenRead())
                {
                    stream.Seek(start, SeekOrigin.Begin);
                    readLength = stream.Read(bytes, 0, (int)(end - start));
                }

                if (readLength != end - start)
                {
                    Array.Resize<byte>(ref bytes, readLength);
                }

                return bytes;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Produces raw deflate data. The array is taken only after the deflate stream is disposed,
        /// because disposal writes the final block; MemoryStream.ToArray still works after the
        /// stream is closed. A failure returns null.
        /// </summary>
        static byte[] CompressBytes(byte[] bytes)
        {
            byte[] compressedBytes = null;
            try
            {
                using (var outputStream = new MemoryStream())
                {
                    using (var deflateStream = new System.IO.Compression.DeflateStream(outputStream, System.IO.Compression.CompressionMode.Compress))
                    {
                        deflateStream.Write(bytes, 0, bytes.Length);
                    }

                    compressedBytes = outputStream.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }

            return compressedBytes;
        }

        /// <summary>
        /// Reads in 512-byte pieces until Read returns 0. Corrupt input throws inside the try and
        /// returns null, which DONEWRITEDB answers with ERROR.
        /// </summary>
        static byte[] DecompressBytes(byte[] compressedBytes)
        {
            byte[] responseBytes;
            try
            {
                using (var outputStream = new MemoryStream())
                {
                    using (var inputStream = new MemoryStream(compressedBytes))
                    {
                        using (var deflateStream = new System.IO.Compression.DeflateStream(inputStream, System.IO.Compression.CompressionMode.Decompress))
                        {
                            var bufferBytes = new byte[1024 / 2];
                            int readLength;
                            while ((readLength = deflateStream.Read(bufferBytes, 0, bufferBytes.Length)) > 0)
                            {
                                outputStream.Write(bufferBytes, 0, readLength);
                            }
                        }
                    }
                    responseBytes = outputStream.ToArray();
                }
            }
            catch (Exception)
            {
                return null;
            }
            return responseBytes;
        }

        /// <summary>
        /// Compares lengths first, then byte by byte, returning at the first difference.
        /// </summary>
        static bool CompareByteArrays(byte[] array1, byte[] array2)
        {
            if (array1.Length != array2.Length)
            {
                return false;
            }

            for (int i = 0; i < array1.Length; i++)
            {
                if (array1[i] != array2[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Asks the current transport, so the answer follows the active connection type.
        /// </summary>
        public List<string> GetSSID()
        {
            return _comm.GetSSID();
        }

        public string GetMAC()
        {
            return _comm.GetMAC();
        }
    }
}
