/*
 * Drives a GS2100 Wi-Fi module over a serial port as a text channel to a generator. The
 * constructor moves the module and the PC port to the running baud rate. Connect then sends AT
 * commands to join a network and open a TCP connection, and afterwards WriteLine and Write wrap
 * each payload in escape framing addressed to the connection id. The serial DataReceived handler
 * appends bytes to one of two swapping buffers and dispatches on _state: it looks for the initial
 * OK, collects command replies into _responses, or unpacks bulk data frames into _lines. ReadLine
 * and getResponse drain those queues on the caller's thread, waiting on auto-reset events with
 * timeouts.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MaskFit.Models.Json;
using MaskFit.Models.Settings;
using MaskFit.Properties;
namespace MaskFit.Common
{
    /// <summary>
    /// Basic GS2100 Text Communication Control
    /// </summary>
    public class GWiFiCommunication : SerialSupport, GICommunication
    {
        #region Constant

        /// <summary>
        /// Used as the pause between every step of setup and shutdown, so the module has settled
        /// before the next byte sequence arrives.
        /// </summary>
        private const int Gs2100StabilizingMSec = 25;   // WiFi Module wait time(millisecond) for stabilization
        /// <summary>
        /// getResponse waits this long per wake-up; when it expires, getResponse returns an empty
        /// string rather than null.
        /// </summary>
        private const int ResponseTimeoutMSec = 5000;   // WiFi Response wait time(millisecond) for timeout
        /// <summary>
        /// Connect counts a command as successful only when the decoded reply ends with this text.
        /// </summary>
        private const string CrLfOkCrLf = "\r\nOK\r\n"; // WiFi Response - OK


        #endregion

        #region Private members

        /// <summary>
        /// Parsing mode of the receive handler. Initial and Connected have no case in its switch,
        /// so bytes still collect in the buffer but nothing is parsed.
        /// </summary>
        public enum State
        {
            Initial,
            WaitingForOK,
            WaitingForCommand,
            Connected,
            DataProcessing
        }

        /// <summary>
        /// Progress marker for Connect, exposed as an int through IsState; Connect and Disconnect
        /// both reset it to Initial.
        /// </summary>
        public enum WiFiState
        {
            Initial,
            DisConnect,
            WiFiConnected,
            TCPConnected,
            UDPConnected,
        }

        /// <summary>
        /// WiFi Connect Status
        /// </summary>
        public WiFiState _wifistate = WiFiState.Initial;

        /// <summary>
        /// findInitialOk accepts these bytes anywhere in the buffer as the module's first reply.
        /// </summary>
        private readonly byte[] OkBytes = new byte[] { 0x4F, 0x4B };
        private readonly byte[] CrLfOkCrLfBytes = System.Text.Encoding.ASCII.GetBytes(CrLfOkCrLf);
        private readonly byte[] CrLfErrorCrLfBytes = new byte[] {0x0D, 0x0A, 0x45, 0x52, 0x52, 0x4F, 0x52, 0x0D, 0x0A  };   //"\r\nERROR\r\n"
        private readonly byte[] CrLfErrorColonBytes = new byte[] { 0x0D, 0x0A, 0x45, 0x52, 0x52, 0x4F, 0x52, 0x3A };  //"\r\nERROR:"  
        private readonly byte[] CrLfBytes = new byte[] { 0x0D, 0x0A };  //"\r\n"
        /// <summary>
        /// EscSBytes and EscEBytes wrap every outgoing frame, with the connection id sent between
        /// the start marker and the payload.
        /// </summary>
        private readonly byte[] EscSBytes = new byte[] { 0x1B, 0x53 };
        /// <summary>
        /// The _Bulk start and end markers delimit incoming data frames; only receiveData searches
        /// for them.
        /// </summary>
        private readonly byte[] EscSBytes_Bulk = new byte[] { 0x1B, 0x5A };
        private readonly byte[] EscEBytes = new byte[] { 0x1B, 0x45 };
        private readonly byte[] EscEBytes_Bulk = new byte[] { 0x0D };
        /// <summary>
        /// Sent first by setupGs2100, Disconnect and shutDownGs2100, before any AT command.
        /// </summary>
        private readonly byte[] EscCBytes = new byte[] {0x1B, 0x43};
        /// <summary>
        /// checkDisconnectionFromServer searches every received chunk for this text.
        /// </summary>
        private readonly byte[] DISCONNECTBytes = System.Text.Encoding.ASCII.GetBytes("DISCONNECT");

        /// <summary>
        /// Set by receiveData when it queues lines. Because it auto-resets, one wait consumes one
        /// signal. Connect replaces it so no stale signal survives.
        /// </summary>
        private EventWaitHandle _inputWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        /// <summary>
        /// Set by appendCommandResponse each time a complete reply is queued.
        /// </summary>
        private EventWaitHandle _responseWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        private int _runningBaudRate = 115200;  // Gs2100 BaudRate(Always Set to 115200.. Do not change this)
        /// <summary>
        /// The constructor overwrites this from the BaudRateKey setting when present;
        /// shutDownGs2100 restores both module and port to it.
        /// </summary>
        private int _starupBaudRate = 9600;     // Pc BaudRate(Default)
        private int _readTimeoutMilliSec = 100; // WiFi received data available wait time(millisecond)
        /// <summary>
        /// _currBuffer selects the active buffer. The receive handler switches to the other one
        /// when the active buffer has no contiguous room left.
        /// </summary>
        private Buffer[] _buffers = new Buffer[] { new Buffer(), new Buffer() };
        /// <summary>
        /// Data lines unpacked from bulk frames, drained by ReadLine.
        /// </summary>
        private LineBuffer _lines = new LineBuffer();
        /// <summary>
        /// Complete command replies, including their terminator, drained by getResponse.
        /// </summary>
        private LineBuffer _responses = new LineBuffer();
        private Encoding _encoding = Encoding.UTF8;
        private string _hostname;   // Wi-Fi connect hostname or IP Address
        private int _port;          // Wi-Fi connect port number
        private bool _wifiUsesDhcp;         // Wi-Fi DHCP
        private string _wifiIpAddress;      // Wi-Fi IP Address
        private string _wifiSubnetMask;     // Wi-Fi SubnetMask
        private string _wifiDefaultGateway; // Wi-Fi Default Gateway
        private string _wifiSsid;           // Wi-Fi SSID
        private string _wifiPassword;       // Wi-Fi password
        /// <summary>
        /// Set when the server's disconnect notice names our id; it makes ReadLine return "" at
        /// once and IsConnected false. Connect clears it.
        /// </summary>
        private bool _connectionClosed;
        /// <summary>
        /// Always 0 or 1, since every change is computed as 1 minus the old index.
        /// </summary>
        private int _currBuffer;


        /// <summary>
        /// Volatile because caller threads write it (setup, Connect, Disconnect) while the serial
        /// event thread reads it.
        /// </summary>
        private volatile State _state;
        /// <summary>
        /// Holds the character code of the id taken from the CONNECT line, for example '1' stored
        /// as 0x31. It is written back as a char in each framed write.
        /// </summary>
        private byte _cid;
        private byte _udpCid;

        #endregion

        #region Pubilc members

        /// <summary>
        /// The time ReadLine waits for each wake-up before giving up and returning "".
        /// </summary>
        public override int ReadTimeout
        {
            get
            {
                return _readTimeoutMilliSec;
            }
            set
            {
                _readTimeoutMilliSec = value;
            }
        }

        public Models.Settings.PCToolSettings.Connection Connection
        {
            get { return PCToolSettings.Connection.WiFi; }
        }

        public string Medium { get { return Resources.TTL_WiFi; } }

        public bool IsConnected
        {
            // True only after Connect has reached DataProcessing and no matching disconnect notice
            // has arrived since.
            get { return (_state == State.Connected || _state == State.DataProcessing) && !_connectionClosed; }
        }

        public int IsState
        {
            get { return (int)_wifistate; }
        }

        /// <summary>
        /// Keeps its own copy for decoding command replies and also passes the value to the base
        /// port.
        /// </summary>
        public override Encoding Encoding
        {
            get
            {
                return _encoding;
            }
            set
            {
                _encoding = value;
                base.Encoding = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public GWiFiCommunication(PCToolSettings pcToolSettings, Models.Json.Object jObj)
            : base(jObj)
        {
            // Generator IP
            _hostname = pcToolSettings.GeneratorIP;
            // Generator Network
            _port = pcToolSettings.GeneratorPort;

            _wifiIpAddress = pcToolSettings.WiFiIpAddress;   // Wi-Fi IP Address 
            _wifiSubnetMask = pcToolSettings.WiFiSubnetMask; // Wi-Fi SubnetMask
            _wifiDefaultGateway = pcToolSettings.WiFiDefaultGateway;  // Wi-Fi Default Gateway
            _wifiSsid = pcToolSettings.WiFiSsid;       // Wi-Fi SSID
            _wifiPassword = pcToolSettings.WiFiPassword; // Wi-Fi password
            _wifiUsesDhcp = pcToolSettings.WiFiUsesDhcp; // Wi-Fi DHCP

            // Registered before setupGs2100 runs, so the module's first OK is seen by
            // findInitialOk.
            AddDataReceivedHandler(serialPort_DidReceiveData);

            // Optional setting; when the key is absent, the startup baud rate keeps its default.
            var startupBaudRate = jObj[BaudRateKey].AsDouble;
            if (startupBaudRate != null)
                _starupBaudRate = (int)startupBaudRate;

            // It's necessary to wait for the WiFi module wake up on its own.
            Thread.Sleep(1000);         
            // Leaves _state as WaitingForOK; the module's OK then moves it to WaitingForCommand,
            // which sendCommandAndGetResponse needs in order to receive replies.
            setupGs2100();
        }

        /// <summary>
        /// Wi-Fi Connect
        /// </summary>
        public bool Connect()
        {
            // Reset so that IsState shows how far this attempt got if a step fails.
            _wifistate = WiFiState.Initial;

            // A null reply (TimeoutException) or an empty one (timeout) fails the EndsWith check,
            // so Connect returns false with the state still at Initial.
            string response = sendCommandAndGetResponse("AT+WD");
            // Response Check If been return "OK" end
            if (response == null || !response.EndsWith(CrLfOkCrLf))
                return false;
            // The module has answered, so later failures report DisConnect.
            _wifistate = WiFiState.DisConnect;

            // Wi-Fi DHCP Setting
            if (_wifiUsesDhcp)
            {
                string responseDhcp = sendCommandAndGetResponse("AT+NDHCP=1");
                // Response Check If been return "OK" end
                if (responseDhcp == null || !responseDhcp.EndsWith(CrLfOkCrLf))
                    return false;
            }
            else // Wi-Fi Static IP Address Setting
            {
                string responseStaticIP = sendCommandAndGetResponse("AT+NDHCP=0");
                // Response Check If been return "OK" end
                if (responseStaticIP == null || !responseStaticIP.EndsWith(CrLfOkCrLf))
                    return false;

                string responseIPAddress = sendCommandAndGetResponse("AT+NSET=" 
                          + _wifiIpAddress + "," 
                          + _wifiSubnetMask + "," 
                          + _wifiDefaultGateway);
                // Response Check If been return "OK" end
                if (responseIPAddress == null || !responseIPAddress.EndsWith(CrLfOkCrLf))
                    return false;
            }


            // Wi-Fi Mode(Station Mode)
            string responseWifimode = sendCommandAndGetResponse("AT+WM=0");
            // Response Check If been return "OK" end
            if (responseWifimode == null || !responseWifimode.EndsWith(CrLfOkCrLf))
                return false;

            // Wi-Fi BUFF mode reset
            string responseBuffmode = sendCommandAndGetResponse("AT+BDATA=1");
            // Response Check If been return "OK" end
            if (responseBuffmode == null || !responseBuffmode.EndsWith(CrLfOkCrLf))
                return false;

            // The WPA2 command is sent only when a password is configured; otherwise the SSID is
            // joined without it.
            if (!string.IsNullOrEmpty(_wifiPassword))
            {
                // Wi-Fi WPA2 setting
                string responsePassword = sendCommandAndGetResponse("AT+WWPA=" + _wifiPassword);
                // Response Check If been return "OK" end
                if (responsePassword == null || !responsePassword.EndsWith(CrLfOkCrLf))
                    return false;
            }

            // Wi-Fi SSID setting
            string response1 = sendCommandAndGetResponse("AT+WA=" + _wifiSsid);
            // Response Check If been return "OK" end
            if (response1 == null || !response1.EndsWith(CrLfOkCrLf))
                return false;

            // Set once the SSID command returned OK, before the TCP connection is attempted.
            _wifistate = WiFiState.WiFiConnected;

            // Wi-Fi Connect Generator
            string response2 = "";
            // Opens TCP to GeneratorIP and GeneratorPort from the settings.
            response2 = sendCommandAndGetResponse("AT+NCTCP=" + _hostname + "," + _port);

            // Response Check If been return "OK" end
            if (response2 == null || !response2.EndsWith(CrLfOkCrLf))
                return false;

            // Extract CONNECT XXXX
            string connectLine = "";
            // Splits the reply on CR and trims each piece. If no piece starts with CONNECT, First
            // throws, and the catch returns false.
            try
            {
                // Extract only "CONNECT Z" from the response from GS2100M
                // "\r--------------\rCONNECT Z\r--------------\rOK\r\n"
                var lines = response2.Split('\r');
                connectLine = lines.Select(rawLine => rawLine.Trim()).First(line => line.StartsWith("CONNECT"));
                if (connectLine == null)
                    return false;
            }
            catch
            {
                return false;
            }

            // For example, "CONNECT 1" gives ["CONNECT", "1"]. The id must be exactly one
            // character, or the connection is refused.
            var fields = connectLine.Split(' ');
            if (fields.Length != 2 || fields[1].Length != 1)
                return false;

            _wifistate = WiFiState.TCPConnected;
            _cid = (byte)fields[1][0];
            // From now on, received bytes are parsed as data frames and command replies are no
            // longer collected.
            _state = State.DataProcessing;

            _connectionClosed = false;
            // A fresh handle drops any signal left from an earlier connection.
            _inputWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);

            return true;
        }


        /// <summary>
        /// Broadcasts UTF-8 text on port 8000 from a client bound to that same port, then blocks in
        /// Receive until a datagram arrives; the reply bytes are discarded.
        /// </summary>
        private void SendBroadcastMessage(string data)
        {
            // Send Broadcast
            int port = 8000;
            Byte[] sendBytes = Encoding.UTF8.GetBytes(data);
            System.Net.Sockets.UdpClient client = new UdpClient(port);


            //송신 IP와 포트 설정
            client.Connect(new IPEndPoint(IPAddress.Broadcast, port));

            //송신
            client.Send(sendBytes, sendBytes.Length);

            //수신
            System.Net.IPEndPoint endpoint = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
            byte[] buff = client.Receive( ref endpoint );
            client.Close();
        }

        /// <summary>
        /// Wi-Fi Connect close
        /// </summary>
        public void Disconnect()
        {
            // Returns at once when there is no open port.
            if (_serialPort == null || !_serialPort.IsOpen)
                return;
            // Id cleared and state set to Initial, so bytes echoed during teardown are left
            // unparsed.
            _cid = 0;
            _state = State.Initial;
            writeCommand(EscCBytes, 0, EscCBytes.Length);
            Thread.Sleep(Gs2100StabilizingMSec);

            // WaitingForCommand during shutdown, so any replies are routed to _responses.
            _state = State.WaitingForCommand;
            shutDownGs2100();   // Close Wi-Fi 

            // The final AT goes out at the startup baud rate; its OK moves the handler back to
            // WaitingForCommand.
            _state = State.WaitingForOK;
            writeCommandLine("AT");
            Thread.Sleep(Gs2100StabilizingMSec);
            _wifistate = WiFiState.Initial;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public override void Dispose()
        {
            // Every exception is swallowed. That lets Dispose run from the finalizer and from
            // checkDisconnectionFromServer after teardown has partly happened.
            try
            {
                Disconnect();
                _serialPort.Close();
                base.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~GWiFiCommunication()
        {
            // The finalizer runs the same teardown, including writing to the module if the port is
            // still open.
            Dispose();
        }

        private void serialPort_DidReceiveData(object sender, SerialDataReceivedEventArgs ea)
        {
            // Only character events are processed; EOF and other events return at once.
            switch (ea.EventType)
            {
                case SerialData.Chars:
                    break;
                default:
                    return;
            }

            // Index of the buffer that is not currently active.
            int currReceiveBuffer = 1 - _currBuffer;
            Buffer receiveBuffer = _buffers[currReceiveBuffer];
            Buffer currBuffer = _buffers[_currBuffer];
            int bytesRead;
            try
            {
                SerialPort sp = (SerialPort)sender;
                // Drains the port in chunks of at most 1024 bytes until BytesToRead is zero.
                while ((bytesRead = sp.BytesToRead) > 0)
                {
                    if (bytesRead > 1024)
                        bytesRead = 1024;
                    // Same lock that ReadLine and getResponse take before touching the queues, so
                    // parsing and dequeuing never interleave.
                    lock (_buffers)
                    {
                        // When the chunk will not fit after the active data, the other buffer
                        // becomes active and is cleared, so the new bytes start at its beginning.
                        if (currBuffer.CannotAppendContiguously(bytesRead))
                        {
                            // swap buffers, curent buffer is empty at this moment
                            // and received buffer contains data to read
                            // those data will be read from the curent buffer
                            // sender process will write additional data to the new buffer
                            // that way we avioid copying and memory shifting, except when
                            // swapping buffers (that could also be designed differently)
                            _currBuffer = currReceiveBuffer;
                            currReceiveBuffer = 1 - _currBuffer;
                            currBuffer = _buffers[_currBuffer];
                            receiveBuffer = _buffers[currReceiveBuffer];
                            currBuffer.Clear();
                        }
                        
                        // Bytes are written directly after the active data, at Offset plus Length.
                        sp.Read(currBuffer.Bytes, currBuffer.Offset + currBuffer.Length, bytesRead);
                        currBuffer.Length += bytesRead;

                        // Checked before dispatch, so a disconnect notice ends the connection
                        // whatever the current state.
                        checkDisconnectionFromServer(currBuffer);

                        switch (_state)
                        {
                            case State.WaitingForOK:
                                findInitialOk();
                                break;
                            case State.WaitingForCommand:
                                receiveResponse();
                                break;
                            case State.DataProcessing:
                                receiveData();
                                break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Any match anywhere in the buffer clears all buffered bytes and enables command mode.
        /// </summary>
        private void findInitialOk()
        {
            Buffer buff = _buffers[_currBuffer];
            int endOffset = buff.IndexOf(OkBytes);
            if (endOffset >= 0)
            {
                buff.Clear();
                _state = State.WaitingForCommand;
            }
        }

        /// <summary>
        /// Wi-Fi received data response
        /// </summary>
        private void receiveResponse()
        {
            // Tries the three terminators in order. A reply runs from the buffer start to just
            // past the first terminator found; for example, if the OK terminator starts at offset
            // 4, the first 10 bytes form the reply.
            Buffer buff = _buffers[_currBuffer];
            int endOffset = buff.IndexOf(CrLfOkCrLfBytes);
            if (endOffset >= 0)
            {
                appendCommandResponse(endOffset + CrLfOkCrLfBytes.Length);
                return;
            }
            endOffset = buff.IndexOf(CrLfErrorCrLfBytes);
            if (endOffset >= 0)
            {
                appendCommandResponse(endOffset + CrLfErrorCrLfBytes.Length);
                return;
            }
            // A colon-style error counts only once its closing CR LF has arrived. Until then the
            // bytes stay buffered for the next call.
            endOffset = buff.IndexOf(CrLfErrorColonBytes);
            if (endOffset >= 0)
            {
                int posEnd = buff.IndexOf(CrLfBytes, endOffset + CrLfErrorColonBytes.Length);
                if (posEnd >= 0)
                {
                    appendCommandResponse(posEnd + CrLfBytes.Length);
                }
            }
        }

        /// <summary>
        /// Expected frame: bulk start marker, one id byte, four ASCII length digits, payload, bulk
        /// end marker. Incomplete frames stay buffered until more bytes arrive.
        /// </summary>
        private void receiveData()
        {
            Buffer buff = _buffers[_currBuffer];
            int endOffset = buff.IndexOf(EscSBytes_Bulk);
            if (endOffset >= 0)
            {
                // posStart points at the first length digit, one past the id byte.
                int posStart = endOffset + EscSBytes_Bulk.Length + 1; // skip the CID byte, too
                int posEnd = buff.IndexOf(EscEBytes_Bulk, posStart);
                if (posEnd >= 0)
                {
                    byte cid = buff[posStart - 1];
                    if (cid == _cid)
                    {
                        // Returns without consuming if the four length digits have not all
                        // arrived.
                        if (posStart + 4 > buff.Length)
                            return;
                        // For example, digits "0012" give a 12-byte payload. Non-digit bytes make
                        // int.Parse throw, which the handler's catch absorbs.
                        int len = int.Parse(
                            "" + (char)buff[posStart + 0]
                                + (char)buff[posStart + 1]
                                + (char)buff[posStart + 2]
                                + (char)buff[posStart + 3]);
                        // Waits for more data if the declared payload extends past the buffered
                        // bytes.
                        if (len < 0 || len > buff.Length - (posStart + 4))
                            return;
                        var data = System.Text.Encoding.ASCII.GetString(buff.Bytes, buff.Offset + posStart + 4, len);
                        // Splits the payload on CR and strips trailing LF; empty pieces are
                        // skipped below.
                        var lines = data.Split('\r').Select(line => line.TrimEnd('\n'));
                        lock (_lines)
                        {
                            bool linesAppended = false;
                            foreach (var line in lines)
                            {
                                if (line.Length == 0)
                                    continue;
                                // A line starting with the escape character is queued as a lone
                                // "\x1b" line, followed by the rest of the line if any.
                                if (line.StartsWith("\x1b"))
                                {
                                    _lines.Add("\x1b");
                                    if (line.Length > 1)
                                    {
                                        _lines.Add(line.Substring(1));
                                    }
                                }
                                else
                                {
                                    _lines.Add(line);
                                }

                                linesAppended = true;
                            }
                            // Signals only when at least one line was queued, so ReadLine is not
                            // woken for frames that were all blank.
                            if (linesAppended)
                                _inputWaitHandle.Set();
                        }

                    }
                    // The frame is consumed whether or not its id matched ours, so frames for
                    // other ids are dropped.
                    buff.Consume(posEnd + EscEBytes.Length);
                }
            }
        }

        /// <summary>
        /// Reads the text from the DISCONNECT marker to the buffer end and takes the first
        /// character of the second space-separated field as the id. For example, "DISCONNECT 1"
        /// gives '1'.
        /// </summary>
        private void checkDisconnectionFromServer(Buffer buff)
        {
            int posStart = buff.IndexOf(DISCONNECTBytes);
            if (posStart >= 0)
            {
                var data = System.Text.Encoding.ASCII.GetString(buff.Bytes, buff.Offset + posStart, buff.Length - posStart);
                var fields = data.Split(' ');
                var len = (fields.Length >= 2) ? fields[1].Length : 0;
                if (len == 0)
                    return;
                var cid = (byte)fields[1][0];
                if (cid == _cid || cid == _udpCid)
                {
                    // The buffer is cleared and Dispose closes the port before the closed state is
                    // recorded.
                    buff.Clear();
                    Dispose();
                    _state = State.Initial;
                    _connectionClosed = true;
                }
            }
        }

        /// <summary>
        /// Copies the first endOffset bytes out, removes them from the buffer, decodes them with
        /// _encoding, queues the text and signals a waiting getResponse.
        /// </summary>
        private void appendCommandResponse(int endOffset)
        {
            var temp = new byte[endOffset];
            var buff = _buffers[_currBuffer];
            buff.ReadBytes(temp, 0, endOffset);
            buff.Consume(endOffset);
            var data = _encoding.GetString(temp, 0, temp.Length);
            lock (_responses)
            {
                _responses.Add(data);
            }
            _responseWaitHandle.Set();
        }

        /// <summary>
        /// Wi-Fi ASCII data read
        /// </summary>
        public override string ReadLine()
        {
            // Once the server has disconnected, returns "" at once without waiting.
            if (_connectionClosed)
                return "";

            string result = null;

            lock (_buffers)
            {
                lock (_lines)
                {
                    result = _lines.GetNext();
                }
            }
            // Each line is re-encoded as ASCII and decoded as UTF-7, so UTF-7 sequences in
            // received text become the characters they encode.
            if (result != null)
            {
                var bytes = System.Text.Encoding.ASCII.GetBytes(result);
                result = System.Text.Encoding.UTF7.GetString(bytes, 0, bytes.Length);
                return result;
            }

            // Loops while a signal arrives but the queue is still empty. A timeout returns ""
            // instead of null.
            do
            {
                var signaled = _inputWaitHandle.WaitOne(_readTimeoutMilliSec, false);
                if (signaled)
                {
                    lock (_buffers)
                    {
                        lock (_lines)
                        {
                            result = _lines.GetNext();
                            if (result != null)
                            {
                                var bytes = System.Text.Encoding.ASCII.GetBytes(result);
                                result = System.Text.Encoding.UTF7.GetString(bytes, 0, bytes.Length);
                            }
                        }
                    }
                }
                else
                {
                    result = "";
                    break;
                }
            } while (result == null);

            return result;
        }

        /// <summary>
        /// Same pattern as ReadLine over _responses, with the fixed ResponseTimeoutMSec and no
        /// closed-connection check.
        /// </summary>
        private string getResponse()
        {
            string result = null;

            lock (_buffers)
            {
                lock (_responses)
                {
                    result = _responses.GetNext();
                }
            }
            if (result != null)
            {
                return result;
            }

            do
            {
                var signaled = _responseWaitHandle.WaitOne(ResponseTimeoutMSec, false);
                if (signaled)
                {
                    lock (_buffers)
                    {
                        lock (_responses)
                        {
                            result = _responses.GetNext();
                        }
                    }
                }
                else
                {
                    result = "";
                    break;
                }
            } while (result == null);

            return result;
        }

        /// <summary>
        /// Writes through the unframed writeCommandLine, so replies arrive only while _state is
        /// WaitingForCommand. Returns null only on TimeoutException; a plain timeout yields "".
        /// </summary>
        public string sendCommandAndGetResponse(string command)
        {
            writeCommandLine(command);
            try
            {
                return getResponse();
            }
            catch (TimeoutException)
            {
                return null;
            }
        }

        /// <summary>
        /// Wi-Fi initialize
        /// </summary>
        private void setupGs2100()
        {
            // Wi-Fi Setting Step

            _state = State.Initial;
            // Order matters: the module is switched to the running rate with ATB while the port
            // still uses the old rate, and only then is the PC port changed. An AT is sent at the
            // new rate before switching to WaitingForOK for the last AT.
            writeCommand(EscCBytes, 0, EscCBytes.Length);
            Thread.Sleep(Gs2100StabilizingMSec);
            writeCommandLine("AT");
            System.Threading.Thread.Sleep(Gs2100StabilizingMSec);
            writeCommandLine("ATB=" + _runningBaudRate);
            System.Threading.Thread.Sleep(Gs2100StabilizingMSec);
            BaudRate = _runningBaudRate;   // PC Serial BaudRate SET
            System.Threading.Thread.Sleep(Gs2100StabilizingMSec);
            writeCommandLine("AT");
            System.Threading.Thread.Sleep(Gs2100StabilizingMSec);
            _state = State.WaitingForOK;
            writeCommandLine("AT");
        }

        /// <summary>
        /// Wi-Fi Connection close
        /// </summary>
        private void shutDownGs2100()
        {
            // Mirrors setup: the module is told the startup rate first, then the PC port follows.
            writeCommand(EscCBytes, 0, EscCBytes.Length);
            System.Threading.Thread.Sleep(Gs2100StabilizingMSec);
            writeCommandLine("ATB=" + _starupBaudRate);
            System.Threading.Thread.Sleep(Gs2100StabilizingMSec);
            BaudRate = _starupBaudRate;
        }

        /// <summary>
        /// Raw write to the base port, which skips this class's framing overrides; used for AT
        /// commands and control bytes.
        /// </summary>
        private void writeCommandLine(string line)
        {
            base.WriteLine(line);   // Data Send
        }

        private void writeCommand(byte[] data, int offset, int count)
        {
            base.Write(data, offset, count);
        }


        /// <summary>
        /// Framed send: start marker, the id as one character, the line with the newline, then the
        /// end marker.
        /// </summary>
        public override void WriteLine(string line)
        {
            base.Write(EscSBytes, 0, EscSBytes.Length);
            Write((char)_cid);
            base.WriteLine(line);
            base.Write(EscEBytes, 0, EscEBytes.Length);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            base.Write(EscSBytes, 0, EscSBytes.Length);
            Write((char)_cid);
            base.Write(buffer, offset, count);
            base.Write(EscEBytes, 0, EscEBytes.Length);
        }

        /// <summary>
        /// Same framing as WriteLine but addressed with _udpCid; it throws unless Connect has
        /// reached DataProcessing.
        /// </summary>
        public void SendUDP(string udpMessage)
        {
            if (_state != State.DataProcessing)
                throw new InvalidOperationException("State is not DataProcessing");

            base.Write(EscSBytes, 0, EscSBytes.Length);
            Write((char)_udpCid);
            base.WriteLine(udpMessage);
            base.Write(EscEBytes, 0, EscEBytes.Length);
        }

        /// <summary>
        /// Skips the first three reply lines. The remaining lines are kept only if they begin with
        /// a space and a colon-separated 17-character field followed by a comma. The second
        /// comma-separated field, trimmed, is the SSID; empty SSIDs are omitted.
        /// </summary>
        public List<string> GetSSID()
        {
            List<string> ssidList = new List<string>();
            string responseText = sendCommandAndGetResponse("AT+WS");
            if (responseText == null)
                return ssidList;
            var lines = responseText.Replace("\n","").Split('\r');

            if (lines.Length <= 3)
                return ssidList;
            
            for (int i = 3;  i < lines.Length; i++)
            {
                string line = lines[i];
                if (line.Length > 20 && line[0] == ' ' && line[3] == ':' && line[6] == ':' && line[9] == ':' && line[12] == ':' && line[15] == ':' && line[18] == ',')
                {
                    var fields = line.Split(',');
                    string ssid = fields[1].Trim(' ');
                    if (ssid.Length > 0)
                        ssidList.Add(ssid);
                }
            }
            return ssidList;
        }

        public string GetMAC()
        {
            string macAddress = "";
            string responseText = sendCommandAndGetResponse("AT+NMAC=?");
            if (responseText == null)
                return macAddress;
            var lines = responseText.Replace("\n", "").Split('\r');

            // The reply must split into exactly five lines once LF is removed; any other count
            // returns "". The third line is taken as the address.
            if (lines.Length != 5)
                return macAddress;

            macAddress = lines[2];
            return macAddress;
        }

        #region Irrelevant interface

        /// <summary>
        /// A plain flag with no effect inside this class; it defaults to true.
        /// </summary>
        private bool _ConnectSelect = true;

        public bool ConnectSelect
        {
            get { return _ConnectSelect; }
            set { _ConnectSelect = value; }
        }

        #endregion

        #endregion

    }

    /// <summary>
    /// Contract shared by communication channels; the Connection property tells callers which
    /// medium an instance uses.
    /// </summary>
    public interface GICommunication : IDisposable
    {
        PCToolSettings.Connection Connection { get; }

        string Medium { get; }

        string ReadLine();

        void WriteLine(string text);
        string NewLine
        {
            get;
            set;
        }
        int ReadTimeout
        {
            get;
            set;
        }
        int WriteTimeout
        {
            get;
            set;
        }
        bool RtsEnable
        {
            get;
            set;
        }
        bool CtsHolding
        {
            get;
        }
        Encoding Encoding
        {
            get;
            set;
        }

        void Write(byte[] buffer, int offset, int count);
        void SendUDP(string message);
        void DiscardOutBuffer();
        bool Connect();
        void Disconnect();
        bool IsConnected { get; }
        int IsState { get; }

        List<string> GetSSID();
        string GetMAC();

        bool ConnectSelect { get; set; }
    }
}
