using System.Net;
using System.Net.Sockets;
using MaskFit.Models.Settings;
using MaskFit.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace MaskFit.Common
{
    /// <summary>
    /// Line-oriented client for the generator over TCP. A background read callback splits incoming
    /// bytes into lines at CR and queues them. ReadLine blocks until a line arrives or the read
    /// timeout passes.
    /// </summary>
    public class GLanCommunication : GICommunication, IDisposable
    {
        private EventWaitHandle _inputWaitHandle = null;
        private TcpClient _tcpClient = null;
        private UdpClient _udpClient = null;
        private string _hostname;
        private int _port;
        private NetworkStream _tcpStream;
        /// <summary>
        /// The two buffers take turns. The one not being read into holds the unterminated tail of
        /// the previous read, so a line split across two reads can be joined.
        /// </summary>
        Buffer[] _buffers = new Buffer[] { new Buffer(), new Buffer() };
        LineBuffer _lines = new LineBuffer();
        private bool _connectionClosed = false;
        bool _ConnectSelect = true;
        string _newLine = "\r";
        int _currBuffer = 0;
        int _readTimeoutMilliSec = 100;
        int _writeTimeoutMilliSec = 100;
        Encoding _encoding = Encoding.UTF8;
        bool _RtsEnable;
        bool _CtsHolding = true;
        /// <summary>
        /// Outgoing lines always end with CR LF, while incoming lines are split at CR only.
        /// </summary>
        static readonly byte[] lineBreak = { 0x0D, 0x0A };

        // Constructor
        public GLanCommunication(PCToolSettings pcToolSettings)
        {
            _hostname = pcToolSettings.GeneratorIP;
            _port = pcToolSettings.GeneratorPort;
        }

        // Called by the finalizer or explicitly by the owner.
        public void Dispose()
        {
            // Disconnect before the TcpClient is destructed
            Disconnect();
        }
        ~GLanCommunication()
        {
            // There can be classes derived from this 
            Dispose();
        }

        /// <summary>
        /// Connects the class with the TCP distant device
        /// </summary>
        /// <returns>true if connection successful, otherwise false</returns>
        public bool Connect()
        {
            try
            {
                _tcpClient = new TcpClient();
                // Parse throws for a host name or a malformed address. The catch below turns that,
                // like a refused connection, into false.
                IPAddress ipAddress = IPAddress.Parse(_hostname);
                _tcpClient.Connect(ipAddress, _port);
                _tcpStream = _tcpClient.GetStream();
                if (_tcpStream != null)
                {
                    _connectionClosed = false;
                    // Auto-reset: each Set releases one wait, so ReadLine checks the queue again
                    // after every wakeup.
                    _inputWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
                    // Start reading asynchronous from stream
                    startReadingFromStream();
                    // SendUDP sends to the same host and port.
                    _udpClient = new UdpClient(_hostname, _port);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Disconnects from the server
        /// </summary>
        public void Disconnect()
        {
            // Disconnect can run more than once (from the read callback, Dispose and the
            // finalizer). Each field is nulled after closing, so repeat calls skip it.
            if (_inputWaitHandle != null)
            {
                _inputWaitHandle.Close();
                _inputWaitHandle = null;
            }
            if (_tcpStream != null)
            {
                // Closing the inner L4 (_tcpClient) would close this one too
                // we want only to close the layer 7 stream
                _tcpStream.Close();
                _tcpStream.Dispose();
                _tcpStream = null;
            }
            if (_tcpClient != null)
            {
                _tcpClient.Close();
                _tcpClient = null;
            }
        }

        /// <summary>
        /// Starts the callback to read asynchronously from the stream
        /// </summary>
        private void startReadingFromStream()
        {
            // Once Disconnect has cleared the stream, this check ends the read loop.
            if (_tcpStream != null)
            {
                _buffers[_currBuffer].Clear();
                // BeginRead requests up to 1024 bytes, so each Buffer's byte array must be at
                // least that long.
                _tcpStream.BeginRead(_buffers[_currBuffer].Bytes, 0, Buffer.Size, tcpStream_DidReadBytes, _tcpStream);
            }
        }

        /// <summary>
        /// Callback from the stream read call
        /// </summary>
        /// <param name="ar"></param>
        private void tcpStream_DidReadBytes(IAsyncResult ar)
        {
            // _currBuffer is the buffer just filled. The other one holds bytes left from the
            // previous read that had no CR yet.
            int newBuffer = 1 - _currBuffer;
            Buffer inputBuffer = _buffers[_currBuffer];
            Buffer otherBuffer = _buffers[newBuffer];
            try
            {
                NetworkStream tcpStream = (NetworkStream)ar.AsyncState;
                int bytesRead = 0;
                try
                {
                    bytesRead = tcpStream.EndRead(ar);
                }
                catch (System.IO.IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                    // If disconnect was called, do not try to read again
                }
                
                // Zero bytes means the peer closed the connection or EndRead failed. The flag
                // makes later ReadLine calls throw, and the Set wakes a reader already waiting.
                if (bytesRead == 0)
                {
                    _connectionClosed = true;
                    _inputWaitHandle.Set();
                    Dispose();
                    return;
                }
                // Locks are taken in the order _buffers, then _lines, the same as in ReadLine, so
                // the two threads cannot deadlock.
                lock (_buffers)
                {
                    inputBuffer.Length = bytesRead;
                    // find last escape
                    int iEsc = Array.LastIndexOf<byte>(inputBuffer.Bytes, (byte)'\x1b', bytesRead - 1, bytesRead);
                    lock (_lines)
                    {
                        if (iEsc >= 0)
                        {
                            otherBuffer.Clear();
                            inputBuffer.Consume(iEsc + 1);
                            // anything before it can be left in the previous buffer
                            // just trim at the beginning of the new one.
                            _lines.Add("\x1B");
                        }

                        // other control characters are considered to be delimiters
                        int i = -1;
                        // Each pass takes the text up to the next CR. Bytes after the last CR stay
                        // in inputBuffer, which becomes the carried-over buffer on the next read.
                        for (int off = inputBuffer.Offset;
                            (i = Array.IndexOf<byte>(inputBuffer.Bytes, (byte)'\r', off, inputBuffer.Length)) >= 0;
                            off = inputBuffer.Offset)
                        {
                            // For example, with a previous tail "AB" (plen 2) and this read
                            // "CD\rEF", blen is 2 and the line is "ABCD". "EF" waits for the next
                            // read.
                            int blen = (i - off);
                            int plen = otherBuffer.Length;

                            int totalLen = (plen + blen);
                            byte[] bytes = new byte[totalLen];

                            // consume what's left in the previous buffer
                            int plenRead = otherBuffer.ReadBytes(bytes, 0, 1024);
                            // The tail is drained into the first line only, so plen is 0 for any
                            // further lines in the same read.
                            otherBuffer.Consume(plenRead);

                            // consume what we just found in the first
                            inputBuffer.ReadBytes(bytes, plenRead, blen);

                            // consume the actual CR
                            inputBuffer.Consume(blen + 1);

                            // consume LF following a CR, so not to log empty lines
                            if (inputBuffer.PeekNext() == '\n')
                                inputBuffer.Consume(1);

                            // transform bytes read to string and store it in the lines buffer
                            string line = _encoding.GetString(bytes, 0, totalLen);
                            _lines.Add(line);
                            // Several Sets before a wait count only once, which is why ReadLine
                            // empties the queue before it waits.
                            _inputWaitHandle.Set();
                        }
                        // A read with no CR leaves the older leftovers unused. They go in front of
                        // the new bytes, which become the leftovers after the swap.
                        if (otherBuffer.Length > 0)
                        {
                            inputBuffer.Prepend(otherBuffer);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Restart the read operation on the stream
                _currBuffer = newBuffer;
                // This also runs after the zero-byte path has disposed. startReadingFromStream
                // then finds no stream, and the loop stops.
                startReadingFromStream();
            }
        }

        /// <summary>
        /// Reads strings from the TCP interface until the newLine character has been found
        /// </summary>
        /// <returns>String containing the response of the IHU</returns>
        public string ReadLine()
        {
            // A closed connection is reported as ObjectDisposedException. A silent peer is
            // reported as TimeoutException after ReadTimeout ms (100 by default).
            if (_connectionClosed)
                throw new ObjectDisposedException("Connection closed");
            string line = null;
            lock (_buffers)
            {
                lock (_lines)
                {
                    // Lines already queued are returned without waiting.
                    line = _lines.GetNext();
                }
            }
            if (line != null)
            {
                byte[] bytes = Encoding.ASCII.GetBytes(line);
                line = Encoding.UTF7.GetString(bytes, 0, bytes.Length);
                return line;
            }
            // Each wait is bounded by the read timeout, but a wakeup with an empty queue waits
            // again, so the total wait can exceed one timeout.
            do
            {
                EventWaitHandle waitHandle = _inputWaitHandle;
                if (_connectionClosed || waitHandle == null)
                    throw new ObjectDisposedException("Connection closed");
                // Not using signaling leads to blocking the reader thread
                if (waitHandle.WaitOne(_readTimeoutMilliSec, false))
                {
                    lock (_buffers)
                    {
                        lock (_lines)
                        {
                            line = _lines.GetNext();
                            if (line != null)
                            {
                                byte[] bytes = Encoding.ASCII.GetBytes(line);
                                line = Encoding.UTF7.GetString(bytes, 0, bytes.Length);
                            }
                        }
                    }
                }
                else
                {
                    throw new TimeoutException("LanCommunication ReadLine");
                }
            } while (line == null);
            return line;
        }

        /// <summary>
        /// Sends a string to the communication line
        /// </summary>
        /// <param name="text"></param>
        public void WriteLine(string text)
        {
            // Translate the passed message into UTF8 and store it as a Byte array.
            Byte[] data = Encoding.UTF8.GetBytes(text);
            // Send the message to the connected TcpServer. 
            _tcpStream.Write(data, 0, data.Length);
            // The terminator is added here, so callers pass text without one.
            _tcpStream.Write(lineBreak, 0, lineBreak.Length);

        }

        /// <summary>
        /// Changes the behavior of the connect call to return immediately or not
        /// </summary>
        public bool ConnectSelect
        {
            get { return _ConnectSelect; }
            set { _ConnectSelect = value; }
        }

        /// <summary>
        /// The new line character to delimit the read lines
        /// </summary>
        public string NewLine
        {
            get { return _newLine; }
            set { _newLine = value; }
        }

        /// <summary>
        /// Wait time for read operations on the line in ms (current not changeable)
        /// </summary>
        public int ReadTimeout
        {
            get { return _readTimeoutMilliSec; }
            set { _readTimeoutMilliSec = value; }
        }

        /// <summary>
        /// Wait time for write operations on the line in ms (current not changeable)
        /// </summary>
        public int WriteTimeout
        {
            get { return _writeTimeoutMilliSec; }
            set { _writeTimeoutMilliSec = value; }
        }

        /// <summary>
        /// The encoding to use for string related read and write operations
        /// </summary>
        public Encoding Encoding
        {
            get { return _encoding; }
            set { _encoding = value; }
        }

        public void DiscardOutBuffer()
        {
            throw new NotImplementedException("DiscardOutBuffer will be implemented later");
        }

        /// <summary>
        /// Writes a byte buffer to the communication line
        /// Connect required.
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        public void Write(byte[] buffer, int offset, int count)
        {
            if (IsConnected || Connect())
            {
                _tcpStream.Write(buffer, offset, count);
            }
        }

        /// <summary>
        /// The current communication medium attached
        /// </summary>
        public PCToolSettings.Connection Connection
        {
            get { return PCToolSettings.Connection.Lan; }
        }

        /// <summary>
        /// The current connection name 
        /// Used in the MessageBox
        /// </summary>
        public string Medium
        {
            get { return Resources.TTL_Lan; }
        }

        /// <summary>
        /// Current status of the connection requested.
        /// </summary>
        public bool IsConnected
        {
            // Counts as connected only while both objects exist and no zero-byte read has been
            // seen. Disconnect clears the objects, and the read callback sets the flag.
            get { return _tcpClient != null && _tcpStream != null && !_connectionClosed; }
        }

        public int IsState
        {
            get { return 0; }
        }
        /// <summary>
        /// Allows to hold back sending (e.g., Display unable to receive command)
        /// Opposite side of CtsHolding
        /// </summary>
        public bool RtsEnable
        {
            get { return _RtsEnable; }
            set { _RtsEnable = value; }

        }

        /// <summary>
        /// Sets/Gets whether sending is held back by the other side.
        /// Opposite of RtsEnable
        /// </summary>
        public virtual bool CtsHolding
        {
            get { return _CtsHolding; }
        }

        public void SendUDP(String message)
        {
            Byte[] data = Encoding.UTF8.GetBytes(message + "\r\n");
            _udpClient.Send(data, data.Length);
        }

        public List<String> GetSSID() {
            List<String> ret = new List<string>();
            return ret;
        }

        public string GetMAC()
        {
            return "";
        }
    }
}
