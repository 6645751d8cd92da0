/*
 * Drives a serial-attached Wi-Fi modem with AT commands, then carries line-based traffic over a
 * TCP connection it opens, framing each outgoing write with a connection byte and a four-digit
 * length. Incoming bytes arrive on the serial event thread in serialPort_DidReceiveData. It
 * appends them to one of two swap buffers and, depending on _state, waits for the first OK, moves
 * command replies into _responses, or unframes data lines into _lines. Caller threads block on two
 * auto-reset wait handles in getResponse and ReadLine to take items from those queues. The
 * constructor switches the modem to the running baud rate and waits for OK; Connect only proceeds
 * once _state is WaitingForCommand. WriteLine, Write and SendUDP accept data only after a
 * successful Connect.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Collections;
using MaskFit.Models.Json;

namespace MaskFit.Common
{
	public class WiFiCommunication : SerialSupport, ICommunication
	{
		/// <summary>
		/// Selects how serialPort_DidReceiveData parses buffered bytes: WaitingForOK,
		/// WaitingForCommand and DataProcessing each have a parser, while any other state leaves
		/// bytes in the buffer unparsed.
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
		/// Progress marker for Connect, exposed as an int through IsState; after a failed Connect
		/// it holds the last stage reached.
		/// </summary>
		public enum WiFiState
		{
			Initial,
			DisConnect,
			WiFiConnected,
			TCPConnected,
			UDPConnected
		}

		const int Gs2100StabilizingMSec = 25;
		private const string CrLfOkCrLf = "\r\nOK\r\n";

		private readonly byte[] OkBytes = new byte[] { 0x4f, 0x4b };
		private readonly byte[] CrLfOkCrLfBytes = Encoding.ASCII.GetBytes("\r\nOK\r\n");
		private readonly byte[] CrLfErrorCrLfBytes = new byte[] { 0x0d, 0x0a, 0x45, 0x52, 0x52, 0x4f, 0x52, 0x0d, 0x0a };
		private readonly byte[] CrLfErrorColonBytes = new byte[] { 0x0d, 0x0a, 0x45, 0x52, 0x52, 0x4f, 0x52, 0x3a };
		private readonly byte[] CrLfBytes = new byte[] { 0x0d, 0x0a };
		private readonly byte[] EscSBytes = new byte[] { 0x1b, 0x53 };
		private readonly byte[] EscSBytes_Bulk = new byte[] { 0x1b, 0x5a };
		private readonly byte[] EscEBytes = new byte[] { 0x1b, 0x45 };
		private readonly byte[] EscEBytes_Bulk = new byte[] { 0x0d };
		private readonly byte[] EscCBytes = new byte[] { 0x1b, 0x43 };
		private readonly byte[] DISCONNECTBytes = Encoding.ASCII.GetBytes("DISCONNECT");
		
		private EventWaitHandle _inputWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
		private EventWaitHandle _responseWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
		
		private int _runningBaudRate = 115200;
		private int _starupBaudRate = 9600;
		private int _readTimeoutMilliSec = 100;
		private const int ResponseTimeoutMSec = 60000;

		private string _hostname;
		private int _port;
		
		private bool _wifiUsesDhcp;
		private string _wifiIpAddress;
		private string _wifiSubnetMask;
		private string _wifiDefaultGateway;
		private string _wifiSsid;
		private string _wifiPassword;
		
		/// <summary>
		/// Two receive buffers; _currBuffer (0 or 1) selects the one being filled, and 1 -
		/// _currBuffer is the spare used on a swap.
		/// </summary>
		private Buffer[] _buffers = new Buffer[] { new Buffer(), new Buffer() };
		/// <summary>
		/// Unframed data lines waiting for ReadLine; it is always locked after _buffers, the same
		/// order used by the receive path.
		/// </summary>
		private LineBuffer _lines = new LineBuffer();
		/// <summary>
		/// Command replies waiting for getResponse, filled by appendCommandResponse under the same
		/// _buffers-then-queue lock order.
		/// </summary>
		private LineBuffer _responses = new LineBuffer();
		private bool _connectionClosed = false;
		private int _currBuffer = 0;
		/// <summary>
		/// Volatile because the serial event thread reads it to pick a parser while caller threads
		/// change it in Connect, Disconnect and setupGs2100.
		/// </summary>
		private volatile State _state = State.Initial;
		/// <summary>
		/// Holds the character code of the connection digit, not its numeric value, so "CONNECT 1"
		/// gives 49; it is written back as that character and compared with the raw connection byte
		/// in incoming frames.
		/// </summary>
		private byte _cid = 0;
		private byte _udpCid = 0;

		/// <summary>
		/// Serialises all modem writes so a frame's header, connection byte, length and payload
		/// cannot interleave with another thread's frame or command.
		/// </summary>
		private object _writeMutex = new object();
		private Encoding _encoding = Encoding.UTF8;
		
		private readonly bool _legacyCommsMode;
		
		private bool _ConnectSelect = true ;

		public WiFiCommunication(MaskFit.Models.Settings.PCToolSettings pcToolSettings,
		                         SerialPort debugSerial,
		                         bool legacyCommsMode,
		                         Models.Json.Object jObj)
            : base(jObj)
		{
			_legacyCommsMode = legacyCommsMode;
			
			_hostname = pcToolSettings.PCToolHost;
			_port = pcToolSettings.PCToolPort;

			_wifiIpAddress = pcToolSettings.WiFiIpAddress;
			_wifiSubnetMask = pcToolSettings.WiFiSubnetMask;
			_wifiDefaultGateway = pcToolSettings.WiFiDefaultGateway;
			_wifiSsid = pcToolSettings.WiFiSsid;
			_wifiPassword = pcToolSettings.WiFiPassword;
			_wifiUsesDhcp = pcToolSettings.WiFiUsesDhcp;
			
			// The handler is registered before setupGs2100 runs so that the modem's OK reply to
			// the final AT can be seen and move _state to WaitingForCommand.
			AddDataReceivedHandler(new SerialDataReceivedEventHandler(serialPort_DidReceiveData));
			
            // A baud rate in the settings object replaces the 9600 default; shutDownGs2100 later
            // restores this rate. The value is truncated to int, so 9600.0 becomes 9600.
            double? num = jObj[BaudRateKey].AsDouble;
            if (num != null)
                _starupBaudRate = (int)num;
			
			// Wait out any noise on the line
			Thread.Sleep(1000);
            setupGs2100();
		}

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
		
		public MaskFit.Models.Settings.PCToolSettings.Connection Connection
		{
			get
			{
				return MaskFit.Models.Settings.PCToolSettings.Connection.WiFi;
			}
		}
		
		public string Medium
		{
			get
			{
				return MaskFit.Properties.Resources.TTL_WiFi;
			}
		}
		
		public bool IsConnected
		{
			get
			{
				// Reaching the right state is not enough; a DISCONNECT for our connection sets
				// _connectionClosed and makes this false.
				return (_state == State.Connected || _state == State.DataProcessing) && (!_connectionClosed);
			}
		}
		
		public int IsState
		{
			get
			{
				return (int)_wifistate;
			}
		}
		
		public WiFiState _wifistate = WiFiState.Initial;

		public override Encoding Encoding
		{
			get
			{
				return _encoding;
			}
			set
			{
				_encoding = value;
				// The local copy decodes command replies in appendCommandResponse, while the base
				// copy is kept in step for the inherited write methods.
				base.Encoding = value;
			}
		}
		
		private void DebugPrintLine(string message)
		{
		}

		private void DebugPrintLineTimestamped(string message)
		{
			DebugPrintLine("[Wi-Fi " + DateTime.Now.ToString("HH:mm:ss") + "]" + message);
		}
		
		public bool Connect()
		{
			DebugPrintLineTimestamped("Begin Connect");
			// Only accepted after the constructor's AT has been answered with OK, which
			// findInitialOk turns into WaitingForCommand.
			if (_state != State.WaitingForCommand)
				return false;
			
			_wifistate = WiFiState.Initial;
			
			// Make sure we're sane
			string response = sendCommandAndGetResponse("AT+WD");
			// Each step must get a reply ending in CrLfOkCrLf; a timeout (null) or an error reply
			// stops the sequence and returns false, and _wifistate keeps the last stage reached.
			if (response == null || !response.EndsWith(CrLfOkCrLf))
			{
				return false;
			}
			
			_wifistate = WiFiState.DisConnect;

			// With an empty password the password command is skipped entirely.
			if (!string.IsNullOrEmpty(_wifiPassword))
			{
				response = sendCommandAndGetResponse("AT+WWPA=" + _wifiPassword);
				if (response == null || !response.EndsWith(CrLfOkCrLf))
				{
					return false;
				}
			}
			
			response = sendCommandAndGetResponse("AT+WM=0");
				if (response == null || !response.EndsWith(CrLfOkCrLf))
				{
					return false;
				}			

			// DHCP mode sends a single command, while the static branch turns DHCP off and then
			// sends address, mask and gateway as one comma-separated argument.
			if (_wifiUsesDhcp)
			{
				response = sendCommandAndGetResponse("AT+NDHCP=1");
				if (response == null || !response.EndsWith(CrLfOkCrLf))
				{
					return false;
				}
			}
			else
			{
				response = sendCommandAndGetResponse("AT+NDHCP=0");
				if (response == null || !response.EndsWith(CrLfOkCrLf))
				{
					return false;
				}
				
				response = sendCommandAndGetResponse("AT+NSET=" + _wifiIpAddress + "," + _wifiSubnetMask + "," + _wifiDefaultGateway);
				if (response == null || !response.EndsWith(CrLfOkCrLf))
				{
					return false;
				}
			}

			response = sendCommandAndGetResponse("AT+WA=" + _wifiSsid);
			if (response == null || !response.EndsWith(CrLfOkCrLf))
			{
				return false;
			}
			
			_wifistate = WiFiState.WiFiConnected;
			
			// The expected response is "\r\nCONNECT N\r\nOK\r\n".
			// We need to extract the "N", just in case it's not 1, i.e. in case this is a reconnection.
			DebugPrintLineTimestamped("Connecting to TCP " + _hostname + ":" + _port);
			string connectResponse = "";
			connectResponse = sendCommandAndGetResponse("AT+NCTCP=" + _hostname + "," + _port);
			if (connectResponse == null || !connectResponse.EndsWith(CrLfOkCrLf))
			{
				DebugPrintLineTimestamped("No response when connecting to " + _hostname + ":" + _port);
				return false;
			}
			string connectLine = "";
			try
			{
				// Trace: "\r\nCONNECT 1\r\nOK\r\n" split on CR and trimmed gives "", "CONNECT 1",
				// "OK", ""; the first item starting with CONNECT is "CONNECT 1". If no item
				// matches, First throws, and the catch below returns false.
				connectLine = connectResponse.Split(new char[] { '\r' })
					.Select(rawLine => rawLine.Trim())
					.First(line => line.StartsWith("CONNECT"));
				if (connectLine == null)
					return false;
			}
			catch
			{
				return false;
			}
			string[] connectLineParts = connectLine.Split(new char[] { ' ' });
			// Only a single-character connection id is accepted, because it is stored and sent as
			// one byte.
			if (connectLineParts.Length != 2 || connectLineParts[1].Length != 1)
				return false;
			
			_wifistate = WiFiState.TCPConnected;
			
			// For "CONNECT 1" this stores (byte)'1', that is 49, not 1.
			_cid = (byte)connectLineParts[1][0];
			DebugPrintLineTimestamped("Successfully connected to TCP " + _hostname + ":" + _port + " with connection " + _cid);
			
			// The UDP connection is opened and its id parsed the same way only in legacy mode;
			// otherwise _udpCid stays as it was.
			if (_legacyCommsMode)
			{
				
				string connectUdpResponse = sendCommandAndGetResponse("AT+NCUDP=" + _hostname + "," + _port);
				if (connectUdpResponse == null || !connectUdpResponse.EndsWith(CrLfOkCrLf))
				{
					return false;
				}
				string connectUdpLine = connectUdpResponse.Split(new char[] { '\r' })
					.Select(rawLine => rawLine.Trim())
					.First(line => line.StartsWith("CONNECT"));
				if (connectUdpLine == null)
					return false;

				string[] connectUdpLineParts = connectUdpLine.Split(new char[] { ' ' });
				if (connectUdpLineParts.Length != 2 || connectUdpLineParts[1].Length != 1)
					return false;

				_udpCid = (byte)connectUdpLineParts[1][0];
				
			}
			// Set in both modes, so reaching UDPConnected does not mean a UDP connection was
			// opened.
			_wifistate = WiFiState.UDPConnected;

			// Bulk data mode must be on before DataProcessing, since receiveData and the write
			// methods use the EscSBytes_Bulk framing.
			string response2 = sendCommandAndGetResponse("AT+BDATA=1");
			if (response2 == null || !response2.EndsWith(CrLfOkCrLf))
			{
				return false;
			}
			
			_state = State.DataProcessing;
			_connectionClosed = false;
			// A fresh handle drops any signal left from an earlier session, such as one set on
			// disconnection, so the first ReadLine does not wake with nothing to read.
			_inputWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
			
			return true;
		}

		public void Disconnect()
		{
			if (_serialPort != null && _serialPort.IsOpen)
			{
				_cid = 0; // To stop trying to read
				
				// Initial stops the receive handler parsing while EscCBytes is sent, so stray
				// replies are neither queued as responses nor taken as data.
				_state = State.Initial;
				writeCommand(EscCBytes, 0, EscCBytes.Length);
				Thread.Sleep(Gs2100StabilizingMSec);
				
				_state = State.WaitingForCommand;           // Don't care whether there's an error back
				shutDownGs2100();                           // Throw in a baud rate change
				
				// findInitialOk clears the buffer on the OK to this AT and returns to
				// WaitingForCommand, which is the state Connect requires.
				_state = State.WaitingForOK;                // So we can clear the buffer and get into a known state
				writeCommandLine("AT");
				Thread.Sleep(Gs2100StabilizingMSec);
				
				_wifistate = WiFiState.Initial;
			}
		}

		public override void Dispose()
		{
			Disconnect();
			_serialPort.Close();
			base.Dispose();
		}
		
		~WiFiCommunication()
		{
			Dispose();
		}

		void serialPort_DidReceiveData(object sender, SerialDataReceivedEventArgs ea)
		{
			switch (ea.EventType)
			{
    			case SerialData.Chars:
    				break;
				default:
				    return;
			}

			// Local copies of the buffer choice; they are refreshed when a swap occurs inside the
			// lock.
			int otherBuffer = 1 - _currBuffer;
			Buffer buffer = _buffers[_currBuffer];
			Buffer otherBuffer_ = _buffers[otherBuffer];
			
			try
			{
    			SerialPort sp = (SerialPort)sender;
    			int bytesRead = 0;
    			
    			while ((bytesRead = sp.BytesToRead) > 0)
    			{
    				// Impose a hard limit so that the next buffer swap will always succeed
    				if (bytesRead > 1024)
    					bytesRead = 1024;
    				lock (_buffers)
    				{
    					// When the incoming chunk does not fit after the current data, filling
    					// switches to the other buffer and clears it; parsing then sees only the
    					// new buffer's contents.
    					if (buffer.CannotAppendContiguously(bytesRead))
    					{
    						// Swap buffers
    						_currBuffer = otherBuffer;
    						otherBuffer = 1 - _currBuffer;
    						buffer = _buffers[_currBuffer];
    						otherBuffer_ = _buffers[otherBuffer];
    						buffer.Clear();
    					}
    					
    					sp.Read(buffer.Bytes, buffer.Offset + buffer.Length, bytesRead);
    					DebugPrintLineTimestamped("Modem Read: " + EscapeData(buffer.Bytes, buffer.Offset + buffer.Length, bytesRead));
    					buffer.Length += bytesRead;
    					
    					// Runs on every chunk before the state-specific parser, so a DISCONNECT is
    					// noticed in any state.
    					checkDisconnectionFromServer(buffer);
    					switch (_state)
    					{
    						case State.WaitingForOK:             findInitialOk();        break;
    						case State.WaitingForCommand:        receiveResponse();      break;
    						case State.DataProcessing:           receiveData();          break;
    					}
					}
    			}
			}
			catch (Exception)
			{
			}
		}
		
		void findInitialOk()
		{
			Buffer buffer = _buffers[_currBuffer];
				// Any earlier bytes before the OK are discarded along with it, giving the command
				// phase an empty buffer.
				int okOffset = buffer.IndexOf(OkBytes);  // Find "OK" - the data is normalised at this point.
				if (okOffset >= 0)
				{
					buffer.Clear();
					_state = State.WaitingForCommand;
				}
		}
		
		void receiveResponse()
		{
			Buffer buffer = _buffers[_currBuffer];
			// The OK terminator is searched first, so if both OK and ERROR replies are buffered,
			// the response taken runs to the first OK. Each reply includes everything from the
			// buffer start up to and including its terminator.
			int end = buffer.IndexOf(CrLfOkCrLfBytes);
			if (end >= 0)
			{
				appendCommandResponse(end + CrLfOkCrLfBytes.Length);
			}
			else
			{
				end = buffer.IndexOf(CrLfErrorCrLfBytes);
				if (end >= 0)
				{
					appendCommandResponse(end + CrLfErrorCrLfBytes.Length);
				}
				else
				{
					// Check for CR + LF + "ERROR:" + ... + CR + LF
					end = buffer.IndexOf(CrLfErrorColonBytes);
					if (end >= 0)
					{
						// The ERROR: form has a variable message, so the reply ends at the first
						// CR LF after the colon; until that arrives nothing is taken.
						int sInd = buffer.IndexOf(CrLfBytes, end + CrLfErrorColonBytes.Length);
						if (sInd >= 0)
							appendCommandResponse(sInd + CrLfBytes.Length);
					}					
				}
			}
		}

		private void receiveData()
		{
			DebugPrintLineTimestamped("Received data");
			Buffer buffer = _buffers[_currBuffer];
			int ind = buffer.IndexOf(EscSBytes_Bulk);
			if (ind >= 0)
			{
				// Frame layout: EscSBytes_Bulk, one connection byte, four ASCII length digits,
				// then the payload. With ind = 0, the connection byte is at index 2, lenInd = 3,
				// the digits are at 3..6, and "0012" gives a 12-byte payload at 7..18.
				int lenInd = ind + EscSBytes_Bulk.Length + 1;
				int end = buffer.IndexOf(EscEBytes_Bulk, lenInd);
				if (end >= 0)
				{   // complete escape sequence received
					byte serverCID = buffer[lenInd-1];
					// Frames for another connection are skipped but still consumed below, so they
					// do not block later frames.
					if (serverCID == _cid)
					{
						int len = int.Parse(((char)buffer[lenInd]).ToString() + ((char)buffer[lenInd+1]).ToString() + ((char)buffer[lenInd+2]).ToString() + ((char)buffer[lenInd+3]).ToString());
						string rawLine = Encoding.ASCII.GetString(buffer.Bytes, buffer.Offset + lenInd+4, len);
						// Each CR-separated piece loses trailing LFs and empty pieces are dropped.
						// Example: "\x1bABC\r\n" gives "\x1bABC" and an empty piece, so the queue
						// gets a lone ESC entry followed by "ABC".
						IEnumerable<string> lines = rawLine.Split(new char[] { '\r' }).Select(line => line.TrimEnd(new char[] { '\n' }));
						lock (_lines)
						{
							bool receivedNewLine = false;
							foreach (string line in lines)
							{
								if (line.Length != 0)
								{
									// Deal with Wi-Fi bug for clean comms at the beginning
									if (line.StartsWith("\x001b"))
									{
										_lines.Add("\x001b");
										if (line.Length > 1)
											_lines.Add(line.Substring(1));
									}
									else
										_lines.Add(line);
									DebugPrintLineTimestamped("Received line: " + line);
									receivedNewLine = true;
								}
							}
							// One Set covers however many lines were added; because the handle
							// auto-resets, ReadLine first drains the queue before waiting.
							if (receivedNewLine)
								_inputWaitHandle.Set();
						}
					}
					buffer.Consume(end + EscEBytes.Length);
				}
			}
		}
		
		private void checkDisconnectionFromServer(Buffer buff)
		{
			int DISCONNECTInd = buff.IndexOf(DISCONNECTBytes);
			if (DISCONNECTInd >= 0)
			{
				// Takes the text from DISCONNECT to the end of the buffer and compares the first
				// character of the second space-separated token with the stored ids. Example:
				// "DISCONNECT 1\r\n" yields '1' (49), matching _cid from "CONNECT 1".
				string line = Encoding.ASCII.GetString(buff.Bytes, buff.Offset + DISCONNECTInd, buff.Length - DISCONNECTInd);
				string[] connectionInfo = line.Split(new char[] { ' ' });
				if (connectionInfo.Length < 2 || connectionInfo[1].Length < 1)
				{
					Console.WriteLine("Ignoring invalid DISCONNECT");
					return;
				}
				byte connectionId = (byte)connectionInfo[1][0];
				if (connectionId == _cid || connectionId == _udpCid)
				{
					buff.Clear();
					_cid = 0;
					_udpCid = 0;
					_state = State.Initial;

					_connectionClosed = true;
					// Setting _connectionClosed before signalling makes a waiting ReadLine throw
					// ObjectDisposedException instead of timing out.
					_inputWaitHandle.Set();
					Dispose();
				}
			}
		}
		
		private void appendCommandResponse(int endOffset)
		{
			byte[] responseBytes = new byte[endOffset];
			Buffer buffer = _buffers[_currBuffer];
			// Copies endOffset bytes from the start of the current buffer, then removes them so
			// the next reply starts at offset zero.
			buffer.ReadBytes(responseBytes, 0, endOffset);
			buffer.Consume(endOffset);

			string response = _encoding.GetString(responseBytes, 0, responseBytes.Length);
			lock (_responses)
			{
				_responses.Add(response);
			}
			_responseWaitHandle.Set();
		}
		
		public override string ReadLine()
		{
			if (_connectionClosed)
				throw new ObjectDisposedException("Connection closed");
			
			string result = null;
			lock (_buffers)
			{
				lock (_lines)
				{
					result = _lines.GetNext();
				}
			}
			if (result != null)
			{
				// Lines are re-encoded as ASCII, so characters outside ASCII become '?', and then
				// decoded as UTF-7, so any UTF-7 shifted sequences in the text become Unicode
				// characters.
				byte[] byteArray = Encoding.ASCII.GetBytes(result);
				result = Encoding.UTF7.GetString(byteArray, 0, byteArray.Length);
				return result;
			}
			
			do
			{
				// A DISCONNECT wakes this wait after setting the flag, then Dispose closes the port.
				if (_connectionClosed)
					throw new ObjectDisposedException("Connection closed");
				// Waits at most ReadTimeout milliseconds (100 by default) per attempt; a missed
				// signal raises TimeoutException rather than returning null.
				bool gotLine = _inputWaitHandle.WaitOne(_readTimeoutMilliSec, false);
				if (gotLine)
				{
					DebugPrintLineTimestamped("Line ready to process");
					lock (_buffers)
					{
						lock (_lines)
						{
							result = _lines.GetNext();
							if (result != null) {
								byte[] byteArray = Encoding.ASCII.GetBytes (result);
								result = Encoding.UTF7.GetString (byteArray, 0, byteArray.Length);
							}
						}
					}
				}
				else
					throw new TimeoutException("WiFiCommunication ReadLine");
			}
			while (result == null);
			DebugPrintLineTimestamped("Processing line: " + result);
			return result;
		}
		
		// Gets a response from the command queue, allowing response time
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
				return result;
			
			do
			{
				// Each wait may last up to ResponseTimeoutMSec (60 s), so a single Connect step
				// can block that long before sendCommandAndGetResponse returns null.
				bool gotLine = _responseWaitHandle.WaitOne(ResponseTimeoutMSec, false);
				if (gotLine)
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
					throw new TimeoutException("WiFiCommunication getResponse");
			}
			while (result == null);
			return result;
		}
		
		/// <summary>
		/// Turns a reply timeout into null; error replies are returned as text, and callers tell
		/// them apart by checking for the CrLfOkCrLf ending.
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
		
		private string EscapeChar(char c)
		{
			switch (c)
			{
				case '\r': return "\\r";
				case '\n': return "\\n";
				case '\x001b': return "\\x1B";
				default: return c.ToString();
			}
		}
		
		/// <summary>
		/// Builds a readable form for debug output, showing CR, LF and ESC as escapes and every
		/// other byte as its char.
		/// </summary>
		private string EscapeData(byte[] data, int offset, int count)
		{
			string result = "";
			for (int i = 0; i < count; ++i)
				result += EscapeChar ((char)(data[i + offset]));
			return result;
		}

		private string EscapeData(string data)
		{
			string result = "";
			for (int i = 0; i < data.Length; ++i)
				result += EscapeChar (data[i]);
			return result;
		}
		
		private void ModemWriteLine(string line)
		{
			DebugPrintLineTimestamped("Modem Write Line: " + EscapeData(line));
			base.WriteLine(line);
		}
		
		private void ModemWriteString(string data)
		{
			DebugPrintLineTimestamped("Modem Write String: " + EscapeData(data));
			base.Write(data);
		}

		private void ModemWrite(byte[] data, int offset, int count)
		{
			if (count == 1 && data[0] == 0x0a)
			{
				DebugPrintLine("Newline sent by:");
				try
				{
					throw new Exception();
				}
				catch (Exception e)
				{
					DebugPrintLineTimestamped(e.StackTrace);
				}
			}
				
			DebugPrintLineTimestamped("Modem Write: " + EscapeData(data, offset, count));
			base.Write(data, offset, count);
		}
		
		private void ModemWriteChar(char c)
		{
			DebugPrintLineTimestamped("Modem Write Char: " + c);
			Write(c);
		}
		
		/// <summary>
		/// Replies to the early commands arrive while _state is Initial and are not parsed. The
		/// local port rate is changed only after the rate command has been sent, so both sides
		/// match for the following AT commands. WaitingForOK is set just before the last AT, so its
		/// OK ends the setup.
		/// </summary>
		private void setupGs2100()
		{
			_state = State.Initial;
			writeCommand(EscCBytes, 0, EscCBytes.Length);
			Thread.Sleep(Gs2100StabilizingMSec);
			writeCommandLine("AT");
			Thread.Sleep(Gs2100StabilizingMSec);
			writeCommandLine("ATB=" + _runningBaudRate);
			Thread.Sleep(Gs2100StabilizingMSec);
			BaudRate = _runningBaudRate;
			Thread.Sleep(Gs2100StabilizingMSec);
			writeCommandLine("AT");
			Thread.Sleep(Gs2100StabilizingMSec);
			_state = State.WaitingForOK;
			writeCommandLine("AT");
		}
		
		/// <summary>
		/// Sends the rate change at the running rate, then switches the port back to the startup
		/// rate so the next session's setupGs2100 starts where the constructor expects.
		/// </summary>
		private void shutDownGs2100()
		{
			writeCommand(EscCBytes, 0, EscCBytes.Length);
			Thread.Sleep(Gs2100StabilizingMSec);
			writeCommandLine("ATB=" + _starupBaudRate);
			Thread.Sleep(Gs2100StabilizingMSec);
			BaudRate = _starupBaudRate;
		}
		
		private void writeCommandLine(string line)
		{
			lock (_writeMutex)
			{
				ModemWriteLine(line);
			}
		}
		
		private void writeCommand(byte[] data, int offset, int count)
		{
			lock (_writeMutex)
			{
				ModemWrite(data, offset, count);
			}
		}
		
		public override void WriteLine(string line)
		{
			if (_state == State.DataProcessing)
			{
				lock (_writeMutex)
				{
					ModemWrite(EscSBytes_Bulk, 0, EscSBytes_Bulk.Length);
					ModemWriteChar((char)_cid);
					// The length counts the payload plus the CR LF that is appended. Example:
					// "HELLO" gives 7, sent as "0007", then "HELLO\r\n".
					string strLength = (line.Length + "\r\n".Length).ToString().PadLeft(4, '0');
					ModemWriteString(strLength + line + "\r\n");
				}
			}
			else
				throw new InvalidOperationException("State is not DataProcessing");
		}
		
		public override void Write(byte[] buffer, int offset, int count)
		{
			if (_state == State.DataProcessing)
			{
				lock (_writeMutex)
				{
					ModemWrite(EscSBytes_Bulk, 0, EscSBytes_Bulk.Length);
					ModemWriteChar((char)_cid);
					// Unlike WriteLine, the count covers only the raw bytes, and no terminator is
					// added.
					string strLength = count.ToString().PadLeft(4, '0');
					ModemWriteString(strLength);
					ModemWrite(buffer, offset, count);
				}
			}
			else
				throw new InvalidOperationException("State is not DataProcessing");
		}
		
		public void SendUDP(string udpMessage)
		{
			if (_state == State.DataProcessing)
			{
				lock (_writeMutex)
				{
					// UDP frames use the EscSBytes/EscEBytes pair with the UDP connection
					// character and no length field; the message ends with a line ending before
					// the closing EscEBytes.
					ModemWrite(EscSBytes, 0, EscSBytes.Length);
					ModemWriteChar((char)_udpCid);
					ModemWriteLine(udpMessage);
					ModemWrite(EscEBytes, 0, EscEBytes.Length);
				}
			}
			else
				throw new InvalidOperationException("State is not DataProcessing");
		}
		
		public List<string> GetSSID()
		{
			List <string> result = new List<string>();
			
			// A timed-out scan returns an empty list; rows failing the fixed-position check are
			// skipped.
			string response = sendCommandAndGetResponse("AT+WS");
			if (response == null)
			{
				return result;
			}
			
			string [] data = response.Replace ("\n","").Split ('\r');
			
			if (data.Length >3)
			{
				for (int i = 3; i < data.Length; i++)
				{		// [0] is the command echo, [1] is normally empty, [2] is the header row
					if ((data [i].Length > 20) && (data [i] [0] == ' ') && (data [i] [3] == ':') &&
						(data [i] [6] == ':') && (data [i] [9] == ':') && (data [i] [12] == ':') &&
						(data [i] [15] == ':') && (data [i] [18] == ','))
					{		// Only take SSIDs from rows with the right format
						string [] data2 = data [i].Split (',');
						// The second comma-separated field of a matching row, with spaces trimmed,
						// is taken as the name; blank names are not added.
						string ssid = data2 [1].Trim (' ');
						if (ssid.Length > 0)
						{
							result.Add (ssid);
						}
					}
				}
			}

			return result;
		}	
		
		public string GetMAC()
		{
			string result = "";

		    string response = sendCommandAndGetResponse("AT+NMAC=?");
		    if (response == null)
		    {
		        return result;
		    }

		    // After LFs are removed and the reply is split on CR, only a reply with exactly five
		    // pieces is accepted, and the third piece is returned; any other shape returns an
		    // empty string.
		    string[] data = response.Replace("\n", "").Split('\r');

		    if (data.Length == 5)
		    {
		        result = data[2];
		    }

		    return result;
		}

	    public bool ConnectSelect
	    {
		    get { return _ConnectSelect;  }
		    set { _ConnectSelect = value; }
	    }    
    }
}
