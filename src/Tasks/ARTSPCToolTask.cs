/*
 * Runs one background loop that reads text commands line by line from a PC-side link (serial, LAN
 * or Wi-Fi). Each command gets a fixed reply, and is either handled here or passed through to the
 * measuring device's shared serial command object. A REMOTE1 or J request takes that object's lock
 * through tryLockSerialCommand, and most commands are refused with ER:COMMAND until it is held;
 * REMOTE0, G or a dropped link gives it back. MACRO, REALTIME and the ZE passthrough start a
 * MacroTask whose finish, progress and UDP-report callbacks return here to clear _isMacroRunning
 * and reattach the serial data handler. Other threads swap the link only through ChangeConnection,
 * which the loop applies at the top of its next pass.
 */
using MaskFit.Common;
using MaskFit.Forms;
using MaskFit.Models.Configuration;
using MaskFit.Models.Settings;
using MaskFit.Properties;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Threading;

namespace MaskFit.Tasks
{
    /// <summary>
    /// 測定機器の制御タスク
    /// </summary>
    public class ARTSPCToolTask : CommandTask
    {
        #region 測定機器が受け付けるコマンドの定義

        /// <summary>
        /// Generic rejection replies written back to the PC side. CommandError is used when a
        /// command is not allowed in the current state, such as no serial ownership, a macro
        /// already running, or MSTOP with none running. ParameterError is used when arguments fail
        /// to validate, and also when any int.Parse or double.Parse in a do* handler throws
        /// FormatException.
        /// </summary>
        private const string CommandError = "ER:COMMAND";
        private const string ParameterError = "ER:PARAMETER";

        /// <summary>
        /// リモート開始確認・リモート終了依頼コマンドの文字列
        /// </summary>
        private const string RemoteCommand = "REMOTE";

        /// <summary>
        /// リモート終了依頼コマンドの文字列
        /// </summary>
        private const string RemoteOffCommand = "REMOTE0";

        /// <summary>
        /// リモート開始依頼コマンドの文字列
        /// </summary>
        private const string RemoteOnCommand = "REMOTE1";

        /// <summary>
        /// リモート終了依頼・リモート開始依頼成功レスポンスの文字列
        /// </summary>
        private const string RemoteOKResponse = "REMOTEOK";

        /// <summary>
        /// リモート失敗レスポンスの文字列
        /// </summary>
        private const string RemoteNGResponse = "REMOTENG";

        /// <summary>
        /// ステータス設定依頼コマンドの文字列
        /// </summary>
        private const string StatusCommand = "STATUS";

        /// <summary>
        /// ステータス設定依頼成功レスポンスの文字列
        /// </summary>
        private const string StatusOKResponse = "STATUSOK";

        /// <summary>
        /// マクロ開始依頼コマンドの文字列
        /// </summary>
        private const string MacroCommand = "MACRO";

        /// <summary>
        /// マクロ開始依頼成功レスポンスの文字列
        /// </summary>
        private const string MacroResponse = "AMACRO";

        /// <summary>
        /// レポート要求コマンドの文字列
        /// </summary>
        private const string ReportCommand = "REPORT";

        /// <summary>
        /// レポート応答の文字列
        /// </summary>
        public const string ReportResponse = "AREPORT";

        /// <summary>
        /// リアルタイムレポート依頼コマンドの文字列
        /// </summary>
        private const string RealtimeCommand = "REALTIME";

        /// <summary>
        /// リアルタイムレポート応答の文字列
        /// </summary>
        private const string RealtimeResponse = "AREALTIME";

        /// <summary>
        /// マクロ中断依頼コマンドの文字列
        /// </summary>
        private const string MstopCommand = "MSTOP";

        /// <summary>
        /// マクロ中断依頼成功レスポンスの文字列
        /// </summary>
        private const string MstopOKResponse = "MSTOPOK";

        /// <summary>
        /// 製品情報依頼コマンドの文字列
        /// </summary>
        private const string PinfoCommand = "PINFO";

        /// <summary>
        /// 製品情報要求成功レスポンスの文字列
        /// </summary>
        private const string PinfoResponse = "PINFOOK";

        /// <summary>
        /// Prefix of a command that the CDATE branch of executeTask forwards to the device
        /// unchanged, without the remote-mode check most other commands need.
        /// </summary>
        private const string CDATECommand = "CDATE";

        private const string CDATEResponse = "CDATEOK";

        /// <summary>
        /// 通信成功の文字列
        /// </summary>
        private const string OKCommand = "OK";

        /// <summary>
        /// 通信失敗の文字列
        /// </summary>
        private const string NGCommand = "NG";

        /// <summary>
        /// 通信異常の文字列
        /// </summary>
        private const string ERRCommand = "ERROR";

        /// <summary>
        /// リモートモードON
        /// </summary>
        private const string RemoteJCommand = "J";

        /// <summary>
        /// リモートモードOFF
        /// </summary>
        private const string RemoteGCommand = "G";

        /// <summary>
        /// Text written back for an "S" passthrough line; SCommandSend limits it to once per run of
        /// consecutive S lines.
        /// </summary>
        string SCommand = "";

        #endregion
        /// <summary>
        /// 切断を検知してから再試行まで待つ時間間隔
        /// </summary>
        private const int IntervalOnConnectionCloseMSec = 250;


        /// <summary>
        /// Reset to false at the start of each passthrough line and set to true when the branch has
        /// already answered the PC side itself. Only VN and VF leave it false, which sends the
        /// translated line with SendAndReceive and echoes Fcommand afterwards.
        /// </summary>
        private bool DCommandFlg = false;
        private bool ReadFlg = false;
        /// <summary>
        /// Latches after an S line is answered so repeated S lines write SCommand only once. VN,
        /// VF, ZD, ZE, R and the B branch clear it again; a line that falls to the generic write
        /// branch leaves it unchanged.
        /// </summary>
        private bool SCommandSend = false;
        /// <summary>
        /// Set when a MACRO or REALTIME request under AF9Model.ModelSel carries a trailing model
        /// value of 1, right after SetN95On is called. macroTask_MacroDidFinish calls SetN95Off and
        /// clears it when the macro ends.
        /// </summary>
        private bool N95Mode = false;
        /// <summary>
        /// Settings reference captured when the instance is built. Its ModelSel flag decides
        /// whether MACRO and REALTIME accept one extra trailing model parameter, and whether N95
        /// mode is switched off when a macro finishes.
        /// </summary>
        private MaskFit.Models.Settings.ValidationCheckSettings AF9Model = MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings;
        #region MfcFitKey用登録情報
        /// <summary>
        /// Device label attached to outgoing status events. It starts as the brand caption
        /// resource, is replaced by the first field of every accepted STATUS line, and is used by
        /// remote start and macro progress events.
        /// </summary>
        private string _deviceName = Resources.CAP_BrandName;
        /// <summary>
        /// _StatusStr and _DeviceStr are each written only while still empty, so they keep the
        /// first non-empty status and device fields seen in STATUS lines. doMstop uses them when no
        /// label is given: Status from _StatusStr, ExNo from _DeviceStr.
        /// </summary>
        public string _StatusStr = "";
        public string _DeviceStr = "";
        #endregion
        #region PCToolからの通知に関する事項
        /// <summary>
        /// ステータス更新イベントのハンドラ
        /// </summary>
        public event ARTSDidReceiveStatusEventHandler DidReceiveStatus
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                // Add and remove are synchronized because subscribers can attach from other
                // threads while the task thread reads _didReceiveStatusEvent.
                _didReceiveStatusEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _didReceiveStatusEvent -= value;
            }
        }
        
        /// <summary>
        /// Backing delegate for DidReceiveStatus. It is raised from the STATUS branch, the J remote
        /// start, doMstop and macroTask_DidUpdateStatus.
        /// </summary>
        private ARTSDidReceiveStatusEventHandler _didReceiveStatusEvent;

        /// <summary>
        /// リモート開始イベントのハンドラ
        /// </summary>
        public event ARTSDidStartRemoteEventHandler DidStartRemote
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _didStartRemoteEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _didStartRemoteEvent -= value;
            }
        }

        /// <summary>
        /// Raised only when REMOTE1 or J actually takes the serial lock, not for a repeated start
        /// request while _recvedRemoteCommand is already set.
        /// </summary>
        private ARTSDidStartRemoteEventHandler _didStartRemoteEvent;

        /// <summary>
        /// リモート終了イベントのハンドラ
        /// </summary>
        public event ARTSDidFinishRemoteEventHandler DidFinishRemote
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _didFinishRemoteEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _didFinishRemoteEvent -= value;
            }
        }

        /// <summary>
        /// Raised when REMOTE0 or G arrives while serial ownership is held. A finish request
        /// without ownership only receives the reply line.
        /// </summary>
        private ARTSDidFinishRemoteEventHandler _didFinishRemoteEvent;

        /// <summary>
        /// 切断イベントのハンドラ
        /// </summary>
        public event ARTSDidDisconnectEventHandler DidDisconnect
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                _didDisconnectEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                _didDisconnectEvent -= value;
            }
        }

        /// <summary>
        /// Raised when the loop sees the link go from connected to disconnected. By then serial
        /// ownership has been released and any running macro has been asked to stop.
        /// </summary>
        private ARTSDidDisconnectEventHandler _didDisconnectEvent;
        #endregion

        #region 通信の接続・切断
        /// <summary>
        /// 通信が稼働中であるかどうかを取得します。
        /// </summary>
        public bool IsConnected
        {
            get {
                return _comm.IsConnected;
            }
        }

        public int IsState
        {
            get
            {
                return _comm.IsState;
            }
        }

        /// <summary>
        /// シングルトン実装（同一インスタンス再生成防止）
        /// </summary>
        public static ARTSPCToolTask Instance
        {
            get
            {
                // Double-checked locking: the outer test skips taking _instanceLock once the
                // instance exists, and the inner test stops two first callers from both
                // constructing it. The private constructor makes this property the only way to get
                // an instance.
                if (_instance == null)
                {
                    lock (_instanceLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new ARTSPCToolTask();
                        }
                    }
                }

                return _instance;
            }
        }
        #endregion

        #region その他I/O
        private static object _instanceLock = new object();

        /// <summary>
        /// タスクの処理中ならそのインスタンスを持つ
        /// </summary>
        private static ARTSPCToolTask _instance;

        /// <summary>
        /// 電文の処理中にステータス電文の処理が走るとSerialCommandの管理が難しいので、フラグで入り口を塞ぐ
        /// </summary>
        private volatile bool _isMacroRunning = false;

        /// <summary>
        /// 現在進行中のマクロタスクへのポインタ
        /// </summary>
        private MacroTask _macroTask;

        /// <summary>
        /// ブザー用のタスクへのポインタ
        /// </summary>
        private BuzzerTask _buzzerTask;

        /// <summary>
        /// PC-Tool通信メディア。
        /// </summary>
        public string Medium {
            get {
                return _comm.Medium;
            }
        }

        /// <summary>
        /// Reports the connection kind of the communication object currently in use. After
        /// ChangeConnection this still shows the old kind until the task loop applies the request
        /// on its next pass.
        /// </summary>
        public PCToolSettings.Connection Connection
        {
            get {
                return _comm.Connection;
            }
        }

        /// <summary>
        /// 測定機器との通信
        /// </summary>
        private MaskFit.Common.ICommunication _comm;

        /// <summary>
        /// Never reassigned in this class; it is passed unchanged to the LAN and Wi-Fi
        /// communication constructors in createCommunication.
        /// </summary>
        private bool legacyCommsMode = false;

        /// <summary>
        /// シリアルコマンドに係る DataReceived ハンドラ
        /// </summary>
        private SerialDataReceivedEventHandler serialCommandDataReceivedHandler;
        #endregion

        #region PC-Tool通信メディア変更。PC-Toolタスクスレッドから利用
        /// <summary>
        /// Pending link change written by ChangeConnection under _communicationLock and consumed by
        /// executeTask at the start of each loop pass. The flag is cleared as it is read, so each
        /// request is applied at most once.
        /// </summary>
        private volatile bool _needsUpdateCommunication = false;
        private volatile PCToolSettings.Connection _newConnection;
        #endregion

        #region コマンドタスクの動作内容
        /// <summary>
        /// PC-Tool通信処理スレッド本体
        /// </summary>
        protected override void startTask() {
            // The finally block also runs when executeTask throws, so serial ownership is handed
            // back and the current link disposed whenever the task thread leaves.
            try {
                executeTask();
            } finally {
                releaseSerialCommand();
                _comm.Dispose();
            }
        }

        /// <summary>
        /// PC-Tool通信処理その２
        /// </summary>
        private void executeTask()
        {
            // Source of the ProgressLabel copied into STATUS events. It is created once per run
            // and the loop never writes to it.
            var statusInfo = new DidUpdateStatusEventArgs();

            // Edge detector for the link state. The disconnect cleanup runs only on the first pass
            // that finds the link down after a pass that found it up; previousConnected is then
            // false, so later down passes only sleep.
            bool previousConnected = false;
            bool isConnected = false;

            while (!_shouldStop)
            {
                Action willStartRemoteHandler = null;
                Action willFinishRemoteHandler = null;

                PCToolSettings.Connection useNew;
                bool needsUpdate;
                // The request is copied and its flag cleared under the same lock ChangeConnection
                // uses, so a request arriving during this pass is kept for the next one. A request
                // for the kind already in use is dropped without rebuilding the link.
                lock (_communicationLock)
                {
                    useNew = _newConnection;
                    needsUpdate = _needsUpdateCommunication;
                    _needsUpdateCommunication = false;
                }
                // Connection 変更を要求された場合は、新 Connection 値で Communication 変更を行う
                if (needsUpdate && _comm.Connection != useNew)
                {
                    //まず古い Communication オブジェクトを破棄
                    _comm.Dispose();
                    //そして新規 Connection での Communication オブジェクトを生成
                    _comm = createCommunication(useNew);
                }

                isConnected = _comm.IsConnected;

                if (!isConnected)
                {
                    if (previousConnected)
                    {
                        // Serial ownership is returned first so the shared serial command object
                        // is free again. A running macro is then asked to stop and DidDisconnect
                        // is dispatched. Nothing is written back, since the link is down.
                        releaseSerialCommand();
                        //接続状態からの、AF9の切断
                        if (_isMacroRunning && _macroTask != null)
                        {
                            _macroTask.Stop();
                        }

                        if (_didDisconnectEvent != null)
                        {
                            willFinishRemoteHandler = () =>
                            {
                                ARTSDidDisconnectEventArgs e = new ARTSDidDisconnectEventArgs();
                                _didDisconnectEvent(this, e);
                            };
                            // The handler is passed to InvokeAsync rather than called here, so
                            // subscriber code does not run inline in the read loop.
                            InvokeAsync(willFinishRemoteHandler);
                        }
                    }
                    // 大きな interval にすると切断を検出するのに時間がかかるので、短い interval にする
                    Sleep(IntervalOnConnectionCloseMSec);
                    // Records the down state, so the disconnect branch above fires once per drop
                    // and not on every 250 ms retry pass.
                    previousConnected = isConnected;
                }
                else
                {

                    previousConnected = true;
                    string line;
                    try
                    {
                        // A null line just starts another pass. A timeout or an
                        // ObjectDisposedException, for example while the link is being swapped or
                        // shut down, is also swallowed, so the loop keeps polling without
                        // replying.
                        line = _comm.ReadLine();
                        if (line == null)
                        {
                            continue;
                        }
                    }
                    catch (TimeoutException)
                    {
                        // On a read timeout, if CTS is not asserted and a macro is running,
                        // FCommandStop is cleared again after the VN or VF branch set it to pause
                        // the FCommand macro.
                        if ((!_comm.CtsHolding) && (_isMacroRunning == true))
                        {
                            _macroTask.FCommandStop = false;
                        }
                        continue;
                    }
                    catch (ObjectDisposedException)
                    {
                        continue;
                    }

                    int startIndex = line.LastIndexOf('\u001B');
                    if (startIndex >= 0)
                    {
                        if (_keepingSerialCommand)
                        {
                            _serialCommand.FlushBuffers(1, 0);
                        }
                        _comm.DiscardOutBuffer();
                        line = line.Substring(startIndex + 1);
                    }

                    // An empty line, including one that was only an ESC prefix, gets no reply at
                    // all.
                    if (line == "") continue;

                    // リモートモード終了依頼
                    if (line == RemoteOffCommand || line == RemoteGCommand)
                    {
                        // This error line is written in addition to the reply below, not instead
                        // of it, so the PC side may receive two lines.
                        if (_isMacroRunning) // 上記入り口を塞いでいるので、ありえないが念のため
                        {
                            _comm.WriteLine(CommandError);
                        }
                        // G-Cのフワフワ対策で変更        
                        if (line == RemoteGCommand)                     //フワフワ
                        {
                            // G is answered by echoing G, and REMOTE0 by REMOTEOK, whether or not
                            // remote mode was active.
                            _comm.WriteLine(RemoteGCommand);                //フワフワ
                        }
                        else                                            //フワフワ
                        {
                            _comm.WriteLine(RemoteOKResponse);
                        }

                        // Ownership is released and DidFinishRemote raised only if ownership was
                        // held. _recvedRemoteCommand is cleared in every case, so the next start
                        // request goes through tryLockSerialCommand again.
                        if (_keepingSerialCommand)
                        {
                            releaseSerialCommand();
                            if (_didFinishRemoteEvent != null)
                            {
                                willFinishRemoteHandler = () =>
                                {
                                    ARTSDidFinishRemoteEventArgs e = new ARTSDidFinishRemoteEventArgs();
                                    _didFinishRemoteEvent(this, e);
                                };
                                InvokeAsync(willFinishRemoteHandler);
                            }
                        }

                        _recvedRemoteCommand = false;
                    }
                    // リモートモード開始依頼
                    else if (line == RemoteOnCommand || line == RemoteJCommand)
                    {
                        if (_isMacroRunning) // 上記入り口を塞いでいるので、ありえないが念のため
                        {
                            _comm.WriteLine(CommandError);
                        }
                        // A repeated start request while _recvedRemoteCommand is set is
                        // acknowledged without locking and without raising DidStartRemote again.
                        if (_recvedRemoteCommand)
                        {
                            if (line == RemoteJCommand)
                            {
                                _comm.WriteLine(OKCommand);
                            }
                            else
                            {
                                _comm.WriteLine(RemoteOKResponse);
                            }
                        }
                        else if (tryLockSerialCommand())
                        {
                            // J is answered with OK and REMOTE1 with REMOTEOK. If the lock cannot
                            // be taken, the reply is REMOTENG and remote mode does not start.
                            if (line == RemoteJCommand)
                            {
                                _comm.WriteLine(OKCommand);
                            }
                            else
                            {
                                _comm.WriteLine(RemoteOKResponse);
                            }
                            if (_didStartRemoteEvent != null)
                            {
                                willStartRemoteHandler = () =>
                                {
                                    ARTSDidStartRemoteEventArgs e = new ARTSDidStartRemoteEventArgs();
                                    e.Medium = _comm.Medium;
                                    _didStartRemoteEvent(this, e);

                                    // 画面が「パソコンと他の装置を連携しています」なのに、PC-Toolの「リモート制御中」という表示がある
                                    // ソースコードを見てもステータスが書き換わるタイミングが無い
                                    // iPhoneでは、リモートモード開始要求時に、PC-Toolの画面はパソコン連携、一覧選択は可能に変わる
                                    // よってリモートモード開始時に一度ステータス画面の表示がリセットされるように対応するのが、iPhone文具と同じ挙動になる
                                    if (line == RemoteJCommand)
                                    {
                                        var statusinfo = new DidUpdateStatusEventArgs();
                                        ARTSDidReceiveStatusEventArgs ex = new ARTSDidReceiveStatusEventArgs();
                                        ex.Device = _deviceName;
                                        ex.Status = Resources.TEXT_ConnectedToPCTool;
                                        ex.ExNo = "";
                                        ex.ProgressLabel = "";
                                        // For J only, the status display is reset inside the same
                                        // dispatched action, right after DidStartRemote. It shows
                                        // the connected-to-PC text with the current _deviceName
                                        // and empty exercise and progress fields.
                                        _didReceiveStatusEvent(this, ex);
                                    }
                                };
                                InvokeAsync(willStartRemoteHandler);
                            }
                            _recvedRemoteCommand = true;
                        }
                        else
                        {
                            _comm.WriteLine(RemoteNGResponse);
                        }
                    }
                    // ステータス設定依頼
                    else if (line.StartsWith(StatusCommand))
                    {
                        if (_isMacroRunning) // 上記入り口を塞いでいるので、ありえないが念のため
                        {
                            _comm.WriteLine(CommandError);
                        }
                        if (_keepingSerialCommand)
                        {
                            // The text after STATUS is split on commas and must give exactly three
                            // untrimmed fields: device, status and exercise number.
                            // "STATUSDev,Ready,2" gives "Dev", "Ready", "2". Any other count gets
                            // ER:PARAMETER, no event, and no change to _deviceName.
                            var parameters = line.Substring(StatusCommand.Length).Split(',');
                            if (parameters.Length != 3)
                            {
                                _comm.WriteLine(ParameterError);
                                continue;
                            }

                            _comm.WriteLine(StatusOKResponse);

                            if (_didReceiveStatusEvent != null)
                            {
                                ARTSDidReceiveStatusEventArgs e = new ARTSDidReceiveStatusEventArgs();
                                e.Device = parameters[0];
                                if (_DeviceStr == "")
                                {
                                    _DeviceStr = parameters[0];
                                }
                                e.Status = parameters[1];
                                if (_StatusStr == "")
                                {
                                    _StatusStr = parameters[1];
                                }
                                e.ExNo = parameters[2];
                                e.ProgressLabel = statusInfo.ProgressLabel;
                                InvokeAsync(() => _didReceiveStatusEvent(this, e));
                            }
                            // _deviceName is updated even when nobody subscribes to status events,
                            // so later macro progress events still carry the latest device field.
                            _deviceName = parameters[0];
                        }
                        else
                        {
                            _comm.WriteLine(CommandError);
                        }
                    }
                    // マクロ開始依頼
                    else if (line.StartsWith(MacroCommand))
                    {
                        if (_keepingSerialCommand)
                        {
                            doMacro(line);
                        }
                        else
                        {
                            _comm.WriteLine(CommandError);
                        }
                    }
                    // レポート要求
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
                    // リアルタイムレポート依頼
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
                    // マクロ中断依頼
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
                    // 製品情報依頼
                    else if (line.StartsWith(PinfoCommand))
                    {
                        // Answered without a remote-mode check. PINFOOK goes on the line, then a
                        // comma-separated product name, version text and device serial number are
                        // sent through SendUDP.
                        SerialCommand sc = SerialCommand.Instance;
                        _comm.WriteLine(PinfoResponse);
                        _comm.SendUDP("AccuFit9000" + "," + "Version 2.1.5" + "," + sc.GetSerialNumber());
                    }
                    else if (line.StartsWith(CDATECommand) == true)
                    {
                        // Forwarded to the device unchanged, with no remote check and no reply on
                        // the PC link. The stored calibration due date is then blanked and the
                        // settings saved.
                        _serialCommand.WriteLine(line);

                        Settings statusSettings = Settings.Instance;
                        DeviceInfo deviceInfo = statusSettings.DeviceInfo;

                        deviceInfo.CalibrationDueDate = "";

                        FormUtils.Save(statusSettings, false);
                    }
                    // パススルー（要求元へのリターンと、SerialCommand上のコマンドとパラレルで動く）
                    else if (_keepingSerialCommand)
                    {
                        // Reply echoed after a SendAndReceive round trip. When it is non-empty it
                        // is written instead of the device's own reply.
                        string Fcommand = "";

                        DCommandFlg = false;

                        // VN and VF are sent to the device as VALVE1 and VALVE0, and the original
                        // VN or VF is echoed back. If a macro is running, it is first told to stop
                        // its FCommand work and given 100 ms before the valve command goes out.
                        if (line == "VN")
                        {
                            // FCommandが動いていたら止めて待つ
                            if (_isMacroRunning)
                            {
                                _macroTask.FCommandStop = true;
                                System.Threading.Thread.Sleep(100);
                            }

                            SCommandSend = false;
                            line = "VALVE1";
                            Fcommand = "VN";
                        }
                        else if (line == "VF")
                        {
                            // FCommandが動いていたら止めて待つ
                            if (_isMacroRunning)
                            {
                                _macroTask.FCommandStop = true;
                                System.Threading.Thread.Sleep(100);
                            }

                            SCommandSend = false;
                            line = "VALVE0";
                            Fcommand = "VF";
                        }
                        else if (line == "ZD")
                        {
                            // マクロが動いていたら強制終了して待つ
                            if (_isMacroRunning)
                            {
                                // ZD stops any running macro, waits for the task, then spins until
                                // macroTask_MacroDidFinish clears the volatile _isMacroRunning
                                // flag. Only then is ZD echoed; nothing is sent to the device.
                                _macroTask.FCommandStop = true;
                                _macroTask.Stop();
                                _macroTask.Wait();
                                while (_isMacroRunning) ; // 上の_macroTask.Wait();で止まりきらない
                            }
                            SCommandSend = false;
                            Fcommand = "ZD";

                            // G-Cのフワフワ対策
                            _comm.WriteLine(Fcommand);

                            DCommandFlg = true;
                        }
                        else if (line == "ZE")
                        {
                            // With a macro running, ZE gets no reply and starts nothing here.
                            // Otherwise ZE is echoed and doFCommand starts a one-exercise FCommand
                            // macro.
                            SCommandSend = false;
                            // マクロが動いている場合は、マクロ終了後にFCommand実行
                            if (_isMacroRunning)
                            {
                                DCommandFlg = true;
                            }
                            else
                            {
                                _comm.WriteLine("ZE"); // G-Cのフワフワ対策

                                doFCommand();

                                DCommandFlg = true;
                            }
                        }
                        else if (line == "R")
                        {
                            // R is answered with RGG and nothing is sent to the device.
                            SCommandSend = false;
                            Fcommand = "RGG";
                            _comm.WriteLine(Fcommand); // G-Cのフワフワ対策
                            DCommandFlg = true;
                        }
                        else if (line == "S")
                        {
                            // Only the first S in a run writes SCommand; later ones are accepted
                            // silently until another branch clears SCommandSend.
                            if (SCommandSend == false)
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
                        else if (line.Substring(0, 1) == "B" && line != "BV")
                        {
                            SCommandSend = false;
                            Fcommand = line;
                            _comm.WriteLine(Fcommand); // G-Cのフワフワ対策

                            int buzzerPeriod;
                            // The two characters after B are the period. "B05" gives 5, and buzz
                            // receives a single entry of 500, but only when the global BuzzerSound
                            // setting is on. "B", "BX1" or "B-1" fail the length, parse or sign
                            // check and only get the echo.
                            if (line.Length >= 3 && int.TryParse(line.Substring(1, 2), out buzzerPeriod) && buzzerPeriod >= 0)
                            {
                                int[] buzzerSettings = { (buzzerPeriod * 100) };
                                GlobalSettings GS = Settings.Instance.GlobalSettings;
                                if (GS.BuzzerSound)
                                {
                                    buzz(buzzerSettings);
                                }
                            }
                            DCommandFlg = true;
                        }
                        else
                        {
                            // Any other passthrough line, BV included, is written to the device
                            // without waiting, and nothing is written back on the PC link.
                            _serialCommand.WriteLine(line);
                            DCommandFlg = true;
                        }
                        // Reached only for VN and VF. The translated valve command waits for one
                        // device reply through SendAndReceive, and the PC side then receives the
                        // original VN or VF.
                        if (DCommandFlg == false)
                        {
                            List<string> response = _serialCommand.SendAndReceive(line, 1);


                            if (Fcommand != "")
                            {
                                _comm.WriteLine(Fcommand);
                            }
                            else
                            {
                                _comm.WriteLine(response[0]);
                            }
                        }
                    }
                    // シリアルコマンドが扱えないため文字列コマンドもパススルーできない
                    else
                    {
                        // Lines that match no named command get ER:COMMAND while serial ownership
                        // is not held.
                        _comm.WriteLine(CommandError);
                    }
                }
            }
        }
        #endregion

        #region 測定機器ブザー出力用
        /// <summary>
        /// Runs on the command-loop thread. Any earlier BuzzerTask is waited for first, then
        /// _buzzerTask is replaced by a fresh task started with the given periods.
        /// </summary>
        private void buzz(params int[] periods)
        {
            // ブザーの音量が重なると再現性の確保が難しいので、前回の再生終了を待つ
            if (_buzzerTask != null)
            {
                _buzzerTask.Wait();
            }

            _buzzerTask = new BuzzerTask();
            _buzzerTask.SetPeriods(periods);
            _buzzerTask.Start();
        }
        #endregion

        #region SerialCommandの管理
        /// <summary>
        /// 測定機器内部で採用された形式以外のコマンド（パススルー対応部分）応答を受け付ける為のハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void serialCommand_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            
            // 消さないようにする・UIにパススルーレスポンスを上げる場合はここになにか追加する
            if (_keepingSerialCommand)
            {
            }
        }

        /// <summary>
        /// 測定機器データ受付の為のハンドラを入り口までもっていく（上位向けの処理移行を可能にする）
        /// </summary>
        /// <returns></returns>
        private bool tryLockSerialCommand()
        {
            // Returns true without locking again once ownership is held. On a fresh TryLock
            // success the data-received handler is attached and _keepingSerialCommand set, which
            // every remote-only branch checks.
            if (_keepingSerialCommand)
            {
                return true;
            }
            else if (_serialCommand.TryLock())
            {
                _serialCommand.AddDataReceivedHandler(this.serialCommandDataReceivedHandler);
                _keepingSerialCommand = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// SerialCommandの所有を解除する
        /// </summary>
        private void releaseSerialCommand()
        {
            // Does nothing when ownership is not held, so the disconnect path, the remote-finish
            // branch and startTask's finally can all call it. The data handler is re-added through
            // passThroughCommandResponse before the flag is cleared and the lock released.
            if (!_keepingSerialCommand)
            {
                return;
            }

            passThroughCommandResponse();

            _keepingSerialCommand = false;
            _serialCommand.Unlock();
        }

        /// <summary>
        /// True from a successful tryLockSerialCommand until the next releaseSerialCommand. It
        /// gates STATUS, MACRO, REPORT, REALTIME, MSTOP and all passthrough lines.
        /// </summary>
        private bool _keepingSerialCommand = false;

        /// <summary>
        /// Set after a remote start is granted and cleared by REMOTE0 or G. While it is set,
        /// further start requests are acknowledged without calling tryLockSerialCommand.
        /// </summary>
        bool _recvedRemoteCommand = false;

        /// <summary>
        /// 上位からパススルー（測定機器と直接通信するAPI）を行った結果を受け取る
        /// </summary>
        private void passThroughCommandResponse()
        {
            // パススルー対応しているコマンド用応答を受け取る
            _serialCommand.AddDataReceivedHandler(this.serialCommandDataReceivedHandler);
        }

        /// <summary>
        /// パススルー機能の要求結果を内部に保持するが、上位には通知しない
        /// </summary>
        private void bufferCommandResponse()
        {
            // ハンドラの登録を解除する
            // ただし、フラグは更新しない
            _serialCommand.RemoveDataReceivedHandler(this.serialCommandDataReceivedHandler);
        }
        #endregion

        #region PC-Tool通信メディア変更。上位スレッドから利用可能
        /// <summary>
        /// PC-Tool通信メディア変更し、次回以降の通信要求を可能にする
        /// </summary>
        /// <param name="newConnection"></param>
        public void ChangeConnection(PCToolSettings.Connection newConnection)
        {
            // Only records the request. The old link is disposed and the new one built on the task
            // thread in executeTask, which is the thread that reads from the link.
            lock (_communicationLock)
            {
                _newConnection = newConnection;
                _needsUpdateCommunication = true;
            }
        }
        #endregion

        #region 通信開始・終了
        /// <summary>
        /// 試験に向かい通信を開始する
        /// </summary>
        /// <returns>通信成功(true)／失敗(false)</returns>
        public bool Connect()
        {
            // Held under _communicationLock, the same lock Disconnect and ChangeConnection take.
            lock (_communicationLock)
            {
                return _comm.Connect();
            }
        }

        /// <summary>
        /// 測定機器との通信を終了する。
        /// </summary>
        public void Disconnect()
        {
            lock (_communicationLock)
            {
                _comm.Disconnect();
            }
        }
        #endregion

        #region 通信設定の更新
        /// <summary>
        /// 通信設定の更新
        /// </summary>
        public void UpdateCommunication()
        {
            // Rebuilds the link with the connection kind read from the object just disposed.
            // Unlike ChangeConnection, this runs on the caller's thread and takes no lock.
            _comm.Dispose();
            _comm = createCommunication(_comm.Connection);
        }
        #endregion
        #region 最後まで実行されるコマンドで、中断のリクエストを可能とする

        /// <summary>
        /// ZDコマンドでのマクロ中断リクエスト
        /// </summary>
        public void ZD_CommandSend()
        {
            // マクロが動いている場合は終了
            if (_isMacroRunning)
            {
                // Stops and waits for the current macro from the caller's thread. Unlike the ZD
                // passthrough, it writes nothing to the PC link and does not spin on
                // _isMacroRunning.
                _macroTask.Stop();
                _macroTask.Wait();
            }
        }

        #endregion
        #region 排他ロック管理用
        /// <summary>
        /// 通信のインスタンスの差し替え用のロック
        /// </summary>
        private object _communicationLock = new object();
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 通信処理のインスタンス化。
        /// </summary>
        private ARTSPCToolTask()
        {

            // The task starts on the serial link; ChangeConnection can move it to LAN or Wi-Fi
            // later. The handler delegate is created once and kept in a field, so the same
            // instance is added and removed on the serial command object.
            _comm = createCommunication(PCToolSettings.Connection.Serial);

            serialCommandDataReceivedHandler = new SerialDataReceivedEventHandler(serialCommand_DataReceived);
            //ハンドラ初期化

            this.ProgressTask = new ProgressTask(1, 99999999, 1000);
        }

        /// <summary>
        /// PCToolSetting.Connection
        /// </summary>
        /// <param name="newConnection"></param>
        /// <returns></returns>
        private ICommunication createCommunication(PCToolSettings.Connection newConnection)
        {
            // If building the serial link throws, the exception is swallowed and null is returned.
            // An unlisted connection kind also returns null.
            switch (newConnection)
            {
                case PCToolSettings.Connection.Serial:
                    // Serial parameters come from the PCToolSerial config section. LAN and Wi-Fi
                    // use the stored PC-Tool settings plus legacyCommsMode, and Wi-Fi also
                    // receives a second serial config section.
                    MaskFit.Models.Json.Object pcToolSerial = Config.Instance["PCToolSerial"].ObjectValue;
                    SerialCommunication newCommSerial = null;
                    try
                    {
                        newCommSerial = new SerialCommunication(pcToolSerial);
                    }
                    catch (Exception)
                    {
                    }

                    return newCommSerial;
                case PCToolSettings.Connection.Lan:
                    LanCommunication newCommLan = new LanCommunication(Settings.Instance.PCToolSettings, null, legacyCommsMode);

                    return newCommLan;
                case PCToolSettings.Connection.WiFi:
                    WiFiCommunication newCommWiFi = new WiFiCommunication(Settings.Instance.PCToolSettings, null, legacyCommsMode, Config.Instance["GS2100Serial"].ObjectValue);

                    return newCommWiFi;
                default:
                    break;
            }
            return null;
        }

        #endregion
        #region デリゲート
        /// <summary>
        /// マクロが送信するUDP電文を測定機器と通信するオブジェクトを経由して送り出すためのデリゲート
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void macroTask_SendUDPReport(object sender, SendUDPReportEventArgs e)
        {
            // Wired only to REALTIME macros. Each report string is sent through the current link's
            // SendUDP unchanged.
            string s = e.Report;

            _comm.SendUDP(s);
        }

        public void macroTask_MacroDidFinish(object sender, MacroDidFinishEventArgs e)
        {
            // Clears _isMacroRunning, which the ZD spin wait and the MACRO, REALTIME and MSTOP
            // checks read. It then re-adds the serial data handler removed by
            // bufferCommandResponse when the macro started.
            _isMacroRunning = false;
            passThroughCommandResponse();
            _serialCommand.FlushBuffers(3, 25);

            // N95 mode is switched off only if a MACRO or REALTIME request switched it on and
            // ModelSel is still set.
            if (AF9Model.ModelSel && N95Mode == true)
            {
                N95Mode = false;
                SerialCommand.Instance.SetN95Off();
            }
        }

        /// <summary>
        /// Takes the fourth comma-separated field of the report, parses it as a double, and sends
        /// it with six integer and two decimal digits. A field of "12.3" goes out as "000012.30".
        /// </summary>
        public void macroTask_FCommand(object sender, SendUDPReportEventArgs e)
        {
            string s = e.Report;

            string[] s1 = s.Split(',');
            _comm.SendUDP(double.Parse(s1[3]).ToString("000000.00"));
        }

        /// <summary>
        /// マクロの進捗をAF9側に表示するためのデリゲート。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void macroTask_DidUpdateStatus(object sender, DidUpdateStatusEventArgs e)
        {
            // Progress is forwarded only while _isMacroRunning is set, so updates arriving after
            // the finish callback has cleared it are dropped.
            if (_didReceiveStatusEvent != null)
            {
                if (_isMacroRunning)
                {
                    Action will_send_statusHandler = null;

                    will_send_statusHandler = () =>
                    {
                        ARTSDidReceiveStatusEventArgs eb_ex = new ARTSDidReceiveStatusEventArgs();
                        eb_ex.Device = _deviceName;
                        eb_ex.Status = e.Status;
                        eb_ex.ExNo = e.ExNo;
                        eb_ex.ProgressLabel = e.ProgressLabel;

                        // The device label is blanked when the exercise number is empty or equals
                        // the finishing resource text.
                        if (eb_ex.ExNo == "" || eb_ex.ExNo == Resources.Finishing)
                        {
                            eb_ex.Device = "";
                        }

                        // ステータス表示処理。
                        _didReceiveStatusEvent(this, eb_ex);
                    };
                    // 各種イベント送出前に UI スレッドで Action を束ねて Invoke する
                    InvokeAsync(will_send_statusHandler);
                }
            }
        }
        #endregion
        #region コマンドの処理
        /// <summary>
        /// MACRO電文の処理
        /// </summary>
        /// <param name="command"></param>
        private void doMacro(string command)
        {
            try
            {
                // マクロの交通整理用のフラグは、ステータス電文だけじゃなくてマクロの電文でも確認する。
                if (_isMacroRunning)
                {
                    // A second MACRO while one runs is refused with ER:COMMAND before any parsing.
                    throw new CommandException();
                }

                string s = command;
                string ss = s.Replace(MacroCommand, "");
                string[] parameters = ss.Split(',');
                // The count is parsed first; non-numeric text throws FormatException, which
                // becomes ER:PARAMETER. Then come five fields per exercise: message, ambient
                // purge, ambient sample, mask purge and mask sample seconds.
                // "MACRO2,A,1,2,3,4,B,5,6,7,8" has 11 fields, which is 5*2+1.
                int exerciseCount = int.Parse(parameters[0]);

                // The count must be 1 to 13. With ModelSel the field total may be 5n+1 or 5n+2,
                // where the extra field is the model flag; without it the total must be exactly
                // 5n+1.
                if (AF9Model.ModelSel)
                {
                    // 要求入力項目数の確認。最後の１項目はN95モード有り無しで規定外で入る場合があるので、判定が複雑
                    if ((parameters.Length != (5 * exerciseCount + 1) && parameters.Length != (5 * exerciseCount + 1 + 1)) || exerciseCount < 1 || exerciseCount > 13)
                    {
                        throw new ParameterException();
                    }
                }
                else
                {
                    // 要求入力項目数の確認。
                    if (parameters.Length != (5 * exerciseCount + 1) || exerciseCount < 1 || exerciseCount > 13)
                    {
                        throw new ParameterException();
                    }
                }

                // マクロで行う漏れ率計算に必要な情報をステータスに整理
                MacroStatus status = new MacroStatus();
                int i;
                for (i = 0; i < exerciseCount; i++)
                {
                    MacroExercise exercise = new MacroExercise();
                    exercise.FCommandFlg = false;
                    // Field 5i+1 is the trimmed message. The four timing fields must parse as
                    // integers, or the whole request fails with ER:PARAMETER before any task is
                    // created.
                    exercise.StatusMessage = parameters[5 * i + 1].Trim();
                    exercise.AmbientPurgeSeconds = int.Parse(parameters[5 * i + 2]);
                    exercise.AmbientSampleSeconds = int.Parse(parameters[5 * i + 3]);
                    exercise.MaskPurgeSeconds = int.Parse(parameters[5 * i + 4]);
                    exercise.MaskSampleSeconds = int.Parse(parameters[5 * i + 5]);
                    exercise.RealtimeIntervalMSec = 0;
                    status.Exercises.Add(exercise);
                }

                // A trailing model value of 1 switches N95 mode on immediately, before the macro
                // is built. Any other integer only clears the flag.
                if (AF9Model.ModelSel)
                {
                    // モデル補正の取り込み
                    if (parameters.Length == 5 * exerciseCount + 1 + 1)
                    {
                        string model = parameters[5 * exerciseCount + 1];
                        if (int.Parse(model) == 1)
                        {
                            N95Mode = true;
                            SerialCommand.Instance.SetN95On();
                        }
                        else
                        {
                            N95Mode = false;
                        }
                    }
                }

                // 進捗管理数字を用意
                MacroTask task = MacroTask.CreateInstance(status);
                // MACRO does not subscribe to SendUDPReport. Results are fetched later with
                // REPORT, using the management number sent in the reply.
                task.MacroDidFinish += macroTask_MacroDidFinish;
                task.DidUpdateStatus += macroTask_DidUpdateStatus;

                // Macroの二重管理防止のため、再度の要求ならひとつ前の要求は捨てます
                if (_macroTask != null)
                {
                    // A previous task, running or finished, is stopped and waited for before being
                    // replaced, so only one MacroTask is referenced at a time.
                    _macroTask.Stop();
                    _macroTask.Wait();
                    _macroTask = null;
                }
                _macroTask = task;

                // The flag is set and the serial data handler removed before Start, so the finish
                // callback, which clears the flag and re-adds the handler, runs after these steps.
                _isMacroRunning = true;
                bufferCommandResponse();

                // マクロ開始
                _macroTask.Start();
                // The reply is the response text with the new management number appended, written
                // only after Start.
                _comm.WriteLine(MacroResponse + _macroTask.ManagementNumber);             // AMACRO + Index + CR + LF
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
        /// レポート要求の処理
        /// </summary>
        /// <param name="command"></param>
        private void doReport(string command)
        {
            try
            {
                string s = command;
                // The text after REPORT must be exactly the last task's management number:
                // "REPORT7" reads 7. A mismatch, or no task ever started, gives ER:PARAMETER. No
                // running check is made here.
                string ss = s.Substring(ReportCommand.Length);
                int managementNumber = int.Parse(ss);

                if (_macroTask == null || _macroTask.ManagementNumber != managementNumber)
                {
                    throw new ParameterException();
                }

                string report = _macroTask.CreateReport();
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
        /// REALTIME電文の処理
        /// </summary>
        /// <param name="command"></param>
        private void doRealtime(string command)
        {
            try
            {
                // 上位がマクロ中なら受付けない
                if (_isMacroRunning)
                {
                    throw new CommandException();
                }

                string s = command;
                // REALTIME needs exactly one space before its comma list. "REALTIME 5,10,5,500"
                // gives four fields: ambient purge, ambient sample, mask purge and the report
                // interval. With ModelSel, a fifth model field may follow.
                string[] itemList = s.Split(' ');

                if (itemList.Length != 2)
                {
                    throw new ParameterException();
                }
                string[] parameters = itemList[1].Split(',');

                // リアルタイムレポート要求は、マクロの持ち方からexerciseCount固定
                int exerciseCount = int.Parse(parameters[0]);

                if (AF9Model.ModelSel)
                {
                    if (parameters.Length != 4 && parameters.Length != 5)
                    {
                        throw new ParameterException();
                    }
                }
                else
                {
                    if (parameters.Length != 4)
                    {
                        throw new ParameterException();
                    }
                }

                // マクロで行う漏れ率計算に必要な情報をステータスに整理
                MacroStatus status = new MacroStatus();
                MacroExercise exercise = new MacroExercise();
                exercise.FCommandFlg = false;
                exercise.StatusMessage = RealtimeCommand;
                exercise.AmbientPurgeSeconds = int.Parse(parameters[0]);
                exercise.AmbientSampleSeconds = int.Parse(parameters[1]);
                exercise.MaskPurgeSeconds = int.Parse(parameters[2]);
                // The mask sample time is fixed at zero for realtime runs, and the exercise
                // message is the command name itself.
                exercise.MaskSampleSeconds = 0;
                exercise.RealtimeIntervalMSec = int.Parse(parameters[3]);

                // The interval must lie between 250 and 2000 inclusive, with the lower bound taken
                // from IntervalOnConnectionCloseMSec. 200 or 2500 gives ER:PARAMETER.
                if (exercise.RealtimeIntervalMSec < IntervalOnConnectionCloseMSec ||
                    exercise.RealtimeIntervalMSec > 2000)
                {
                    throw new ParameterException();
                }

                status.Exercises.Add(exercise);
  

                    // Same model handling as MACRO: a fifth field of 1 calls SetN95On before the
                    // task exists, and any other integer only clears the flag.
                    if (AF9Model.ModelSel)
                    {
                        // モデル補正の取り込み
                        if (parameters.Length == 5)
                        {
                            string model = parameters[4];
                            if ((int.Parse(model)) == 1)
                            {
                                N95Mode = true;
                                SerialCommand.Instance.SetN95On();

                            }
                            else
                            {
                                N95Mode = false;
                            }
                        }
                    }


                // 進捗管理数字を用意
                MacroTask task = MacroTask.CreateInstance(status);
                // Unlike MACRO, this task's SendUDPReport is wired to macroTask_SendUDPReport, so
                // each report is pushed over the link as it is produced.
                task.SendUDPReport += macroTask_SendUDPReport;
                task.MacroDidFinish += macroTask_MacroDidFinish;
                task.DidUpdateStatus += macroTask_DidUpdateStatus;

                // 重複防止のため、再度の要求ならひとつ前の要求は捨てます
                if (_macroTask != null)
                {
                    _macroTask.Stop();
                    _macroTask.Wait();
                    _macroTask = null;
                }
                _macroTask = task;

                _isMacroRunning = true;
                bufferCommandResponse();

                // この設定でマクロを回すのは同じ
                _macroTask.Start();
                // The reply is the realtime response text plus the new management number, written
                // after the task has started.
                _comm.WriteLine(RealtimeResponse + _macroTask.ManagementNumber);             // AREALTIME + Index + CR + LF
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
        /// MSTOPの処理
        /// </summary>
        /// <param name="command"></param>
        private void doMstop(string command)
        {
            try
            {
                // MSTOP is valid only while a macro runs and must name its management number,
                // optionally followed by a comma and a label. "MSTOP7,3" stops task 7 and shows
                // label 3.
                if (!_isMacroRunning)
                {
                    throw new CommandException();
                }

                string s = command;
                string ss = s.Replace(MstopCommand, "");
                string[] s1 = ss.Split(',');
                string s2 = s1[0];
                int managementNumber = int.Parse(s2);

                if (_macroTask == null || _macroTask.ManagementNumber != managementNumber)
                {
                    throw new ParameterException();
                }

                // Stop is requested without waiting, so _isMacroRunning stays set until the task's
                // finish callback clears it.
                _macroTask.Stop();
                _comm.WriteLine(MstopOKResponse);

                // With exactly one label, the display resets to the connected-to-PC text with that
                // label. With no label, or with extra fields such as "MSTOP7,3,4", the saved
                // status and device strings are used instead.
                if (s1.Length == 2)
                {
                    if (_didReceiveStatusEvent != null)
                    {
                        ARTSDidReceiveStatusEventArgs e = new ARTSDidReceiveStatusEventArgs();

                        e.Status = Resources.TEXT_ConnectedToPCTool;
                        // = 測定終了。漏れ率算出。
                        e.ProgressLabel = "";
                        e.ExNo = s1[1];
                        InvokeAsync(() => _didReceiveStatusEvent(this, e));
                    }
                }
                else if (_didReceiveStatusEvent != null)
                {
                    ARTSDidReceiveStatusEventArgs e = new ARTSDidReceiveStatusEventArgs();
                    e.Status = _StatusStr;
                    // = 測定終了。漏れ率算出。
                    e.ProgressLabel = "";
                    e.ExNo = _DeviceStr;
                    InvokeAsync(() => _didReceiveStatusEvent(this, e));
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
        /// FCommandの処理
        /// </summary>
        private void doFCommand()
        {

            // FCommandを取ってくる。

            try
            {
                // 上位がマクロ中なら受付けない
                if (_isMacroRunning)
                {
                    // Builds a single exercise flagged as FCommand with a 1000 interval and no
                    // timing fields set. Its UDP reports go through macroTask_FCommand, which
                    // sends one reformatted value.
                    throw new CommandException();
                }

                // マクロで行う漏れ率計算に必要な情報をステータスに整理
                MacroStatus status = new MacroStatus();
                MacroExercise exercise = new MacroExercise();
                exercise.FCommandFlg = true;
                exercise.RealtimeIntervalMSec = 1000;
                exercise.StatusMessage = RealtimeCommand;
                status.Exercises.Add(exercise);

                // 進捗管理数字を用意
                MacroTask task = MacroTask.CreateInstance(status);
                task.SendUDPReport += macroTask_FCommand;
                task.MacroDidFinish += macroTask_MacroDidFinish;
                task.DidUpdateStatus += macroTask_DidUpdateStatus;

                // 重複防止のため、再度の要求ならひとつ前の要求は捨てます
                if (_macroTask != null)
                {
                    _macroTask.Stop();
                    _macroTask.Wait();
                    _macroTask = null;
                }
                _macroTask = task;

                _isMacroRunning = true;
                bufferCommandResponse();

                // この設定でマクロを回すのは同じ
                _macroTask.FCommandStop = false;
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


        #endregion
        /// <summary>
        /// GS2100に設定するSSIDを取得(GS2100利用時のみ)
        /// </summary>
        /// <returns></returns>
        public List<string> GetSSID()
        {
            // Delegates to whichever communication object is current, so the result depends on the
            // connection kind last applied.
            List<string> ret = _comm.GetSSID();
            return ret;
        }

        /// <summary>
        /// GS2100に設定するMACアドレスを取得(GS2100利用時のみ)
        /// </summary>
        /// <returns></returns>
        public string GetMAC()
        {
            return _comm.GetMAC();
        }
        #region 例外インスタンス
        /// <summary>
        /// 測定機器が電文パラメータ不正時にスローする例外
        /// </summary>
        private class ParameterException : Exception
        {
            /// <summary>
            /// Internal signal only: each do* method catches it and writes ParameterError, so it
            /// never leaves this class.
            /// </summary>
            public ParameterException()
            {
            }
        }

        /// <summary>
        /// 測定機器がコマンド不実行時にスローする例外
        /// </summary>
        private class CommandException : Exception
        {
            /// <summary>
            /// Thrown for state conflicts, such as a second MACRO or a REALTIME while a macro runs,
            /// or MSTOP with none running. The catching do* method turns it into CommandError.
            /// </summary>
            public CommandException()
            {
            }
        }
        #endregion

    }
}
