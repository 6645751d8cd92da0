/*
 * Exchanges text lines with a host over TCP. Connect opens the socket and starts a chain of
 * asynchronous reads. Each completed read splits the bytes at CR into lines, queues them in a
 * LineBuffer, signals an auto-reset event and starts the next read. ReadLine takes queued lines,
 * or waits on that event for up to ReadTimeout milliseconds. Two Buffer objects take turns
 * receiving new bytes and holding an unfinished line, and the read callback and ReadLine share the
 * line queue under locks on _buffers then _lines. An ESC byte in the input clears pending text and
 * queues an ESC line; in legacy mode a UDP client to the same host and port is also opened for
 * SendUDP.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.WindowsCE.Forms;
using MaskFit.Models.Settings;
using MaskFit.Properties;


namespace MaskFit.Common
{
    /// <summary>
    /// Fixed 1024-byte circular byte store: Offset is the physical index of the first held byte and
    /// Length the count held, so logical index i lives at (Offset + i) % Size.
    /// </summary>
    class Buffer
    {
        public const int Size = 1024;
        private Byte[] _bytes = new Byte[Size];

        public Byte[] Bytes
        {
            get
            {
                return _bytes;
            }
        }

        public Int32 Offset { get; set; }
        public Int32 Length { get; set; }

        public bool IsFull
        {
            get
            {
                return Length >= Size;
            }
        }

        /// <summary>
        /// True when numBytes more bytes placed right after the held ones would reach the array
        /// end; e.g. Offset 1000, Length 20, numBytes 4 gives 1024 &gt;= 1024, so true.
        /// </summary>
        public Boolean CannotAppendContiguously(int numBytes)
        {
            return Offset + Length + numBytes >= Size;
        }

        public void Clear()
        {
            Length = 0;
            Offset = 0;
        }

        /// <summary>
        /// Drops up to count bytes from the front. Taking everything resets Offset to 0, so the
        /// next fill starts at the array start. Example: Offset 1000, Length 50, count 30 leaves
        /// Length 20 and Offset 1030 % 1024 = 6.
        /// </summary>
        public void Consume(int count)
        {
            if (count > Length)
            {
                count = Length;
            }
            Length -= count;
            if (Length == 0)
            {
                Offset = 0;
            }
            else
            {
                Offset = (Offset + count) % Size;
            }
        }

        /// <summary>
        /// Copies up to count bytes from the front into buffer without consuming them, in two
        /// pieces when the data wraps. Example: Offset 1000, count 50 copies 24 bytes from
        /// 1000..1023, then 26 from index 0. Returns the number copied, capped at Length.
        /// </summary>
        public int ReadBytes(Byte[] buffer, int destOffset, int count)
        {
            if (count > Length)
            {
                count = Length;
            }
            if (Offset + count > Size)
            {
                int first = Size - Offset;
                Array.Copy(_bytes, Offset, buffer, destOffset, first);
                Array.Copy(_bytes, 0, buffer, destOffset + first, count - first);
            }
            else
            {
                Array.Copy(_bytes, Offset, buffer, destOffset, count);
            }
            return count;
        }

        /// <summary>
        /// Puts the bytes of older in front of this buffer's own, which then start at index 0. older
        /// is left as it is. Together they must fit in Size, else this throws.
        /// </summary>
        public void Prepend(Buffer older)
        {
            // Both parts are copied into a separate array first, because writing straight into
            // _bytes could overwrite this buffer's own bytes before they were read.
            var joined = new byte[older.Length + Length];
            int olderCount = older.ReadBytes(joined, 0, older.Length);
            ReadBytes(joined, olderCount, Length);
            joined.CopyTo(_bytes, 0);
            Offset = 0;
            Length = joined.Length;
        }

        /// <summary>
        /// Returns 0 on an empty buffer, so a caller testing for a specific nonzero byte such as LF
        /// sees no match.
        /// </summary>
        public Byte PeekNext()
        {
            if (Length == 0)
            {
                return 0;
            }
            return _bytes[Offset];
        }

        public Int32 IndexOf(byte[] subArray)
        {
            return IndexOf(subArray, 0);
        }

        /// <summary>
        /// Linear search that returns the logical index, relative to Offset, of the first match at
        /// or after offset, or -1. Positions wrap modulo Size. Example: held bytes 'A', CR, LF
        /// searched for CR LF give 1.
        /// </summary>
        public Int32 IndexOf(byte[] subArray, Int32 offset)
        {
            if (offset >= Length)
            {
                return -1;
            }

            Boolean stillMatching;
            for (Int32 i = offset; i <= Length - subArray.Length; i++)
            {
                stillMatching = true;
                for (Int32 j = 0; j < subArray.Length; j++)
                {
                    if (Bytes[(Offset + i + j) % Size] != subArray[j])
                    {
                        stillMatching = false;
                        break;
                    }
                }
                if (stillMatching)
                {
                    return i;
                }
            }

            return -1;
        }

        public string DebugString
        {
            get
            {
                // The held bytes wrap past the array end when the end position modulo Size is
                // below Offset; the two ASCII pieces are then joined.
                if (((Offset + Length) % Size) < Offset)
                {
                    return Encoding.ASCII.GetString(Bytes, Offset, Size - Offset) + Encoding.ASCII.GetString(Bytes, 0, Offset + Length - Size);
                }
                return Encoding.ASCII.GetString(Bytes, Offset, Length);
            }
        }

        /// <summary>
        /// Read-only access by logical index; index is not checked against Length.
        /// </summary>
        public byte this[Int32 index]
        {
            get { 
                var i = (Offset + index)%Size;
                return Bytes[i]; 
            }
        }
    }

    /// <summary>
    /// Circular queue of at most 32 strings, with the same Offset/Length scheme as Buffer; GetNext
    /// removes and returns the oldest line, or null when the queue is empty.
    /// </summary>
    class LineBuffer
    {
        private const Int32 NumLines = 32;

        private String[] _lines = new String[NumLines];

        public String[] Lines
        {
            get
            {
                return _lines;
            }
        }

        public Int32 Offset { get; set; }
        public Int32 Length { get; set; }

        public void Clear()
        {
            Length = 0;
            Offset = 0;
        }

        /// <summary>
        /// Drops up to count of the oldest lines and advances Offset modulo 32.
        /// </summary>
        public void Consume(Int32 count)
        {
            if (count > Length)
            {
                count = Length;
            }
            Offset = (Offset + count) % NumLines;
            Length -= count;
        }

        public string GetNext()
        {
            if (Length > 0)
            {
                var value = _lines[Offset];
                Consume(1);
                return value;
            }
            return null;
        }

        /// <summary>
        /// When the queue is full, the oldest line is dropped to make room. Example: Offset 5,
        /// Length 32 becomes Offset 6, Length 31, and the new line goes into slot (6 + 31) % 32 =
        /// 5.
        /// </summary>
        public void Add(string line)
        {
            // should not be called if full. It is up to the caller to make room
            if (Length >= NumLines)
            {
                Consume(1);
            }
            Int32 offset = (Offset + Length) % NumLines;
            _lines[offset] = line;
            Length += 1;
        }
    }

    public class LanCommunication : ICommunication, IDisposable
    {
        /// <summary>
        /// Appended after every WriteLine; the NewLine property plays no part in this.
        /// </summary>
        private static readonly Byte[] lineBreak = new Byte[] { 0x0D, 0x0A };

        /// <summary>
        /// Auto-reset event, set once per queued line and once on close; ReadLine waits on it. It
        /// is created in Connect and closed and nulled in Disconnect.
        /// </summary>
        private EventWaitHandle _inputWaitHandle;
        private TcpClient _tcpClient;
        private UdpClient _udpClient;
        private String _hostname;
        private int _port;

        private NetworkStream _tcpStream;
        /// <summary>
        /// Set by the read callback when a read yields no bytes; ReadLine then throws
        /// ObjectDisposedException and IsConnected turns false.
        /// </summary>
        private bool _connectionClosed = false;

        /// <summary>
        /// The two buffers swap roles after each read: _buffers[_currBuffer] receives the next
        /// read, and the other holds the bytes of a line whose CR has not arrived yet.
        /// </summary>
        private Buffer[] _buffers = new Buffer[] { new Buffer(), new Buffer() };
        private LineBuffer _lines = new LineBuffer();
        private int _currBuffer = 0;

        private String _newLine = "\r";
        /// <summary>
        /// Length of each wait in ReadLine.
        /// </summary>
        private int _readTimeoutMilliSec = 100;
        private int _writeTimeoutMilliSec = 100;
        /// <summary>
        /// Decodes received lines in the read callback; a new value affects only lines decoded
        /// after the change.
        /// </summary>
        private Encoding _encoding = Encoding.UTF8;

        private readonly bool _legacyCommsMode;
        private bool _RtsEnable = false;
        /// <summary>
        /// No code here changes it, so CtsHolding always reports true.
        /// </summary>
        private bool _CtsHolding = true;

        /// <summary>
        /// Keeps only the host, port and legacy flag; no connection is made until Connect.
        /// </summary>
        public LanCommunication(PCToolSettings pcToolSettings, SerialPort debugSerial, bool legacyCommsMode)
        {
            _hostname = pcToolSettings.PCToolHost;
            _port = pcToolSettings.PCToolPort;
            _legacyCommsMode = legacyCommsMode;
        }

        private void DebugPrintLine(String message)
        {
        }

        public void Dispose()
        {
            Disconnect();
        }

        ~LanCommunication()
        {
            Dispose();
        }

        /// <summary>
        /// Returns false instead of throwing if the TCP connect or any later step fails. The wait
        /// handle is created before the first read starts because the read callback signals it.
        /// NoDelay sends short command lines at once instead of batching them.
        /// </summary>
        public bool Connect()
        {
            try
            {
                _tcpClient = new TcpClient();
                _tcpClient.Connect(_hostname, _port);
                _tcpClient.NoDelay = true;
                _tcpStream = _tcpClient.GetStream();
                if (_tcpStream != null)
                {
                    _connectionClosed = false;
                    _inputWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
                    startReadingFromStream();
                    if (_legacyCommsMode)
                    {
                        _udpClient = new UdpClient(_hostname, _port);
                    }
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Closing the stream completes any pending BeginRead, whose callback then gets zero bytes
        /// or an IOException/ObjectDisposedException and takes the closed path. Each field is
        /// nulled, so a second call does nothing.
        /// </summary>
        public void Disconnect()
        {
            if (_inputWaitHandle != null)
            {
                _inputWaitHandle.Close();
                _inputWaitHandle = null;
            }
            if (_tcpStream != null)
            {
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
        /// Reads always start at index 0 of the cleared current buffer, so received bytes never
        /// wrap and Offset is a physical index, which the Array.IndexOf scans in the callback rely
        /// on.
        /// </summary>
        private void startReadingFromStream()
        {
            if (_tcpStream != null)
            {
                _buffers[_currBuffer].Clear();
                _tcpStream.BeginRead(_buffers[_currBuffer].Bytes, 0, Buffer.Size, new AsyncCallback(tcpStream_DidReadBytes), _tcpStream);
            }
        }

        /// <summary>
        /// Completion handler for one read. Example: leftovers "AB" in inputBuffer and new bytes
        /// "CD\r\nEF" yield the line "ABCD". The CR and the following LF are consumed, and "EF"
        /// stays in readBuffer, which becomes the leftovers buffer after the swap in finally.
        /// </summary>
        private void tcpStream_DidReadBytes(IAsyncResult ar)
        {
            var newIndex = 1 - _currBuffer;
            var readBuffer = _buffers[_currBuffer];
            var inputBuffer = _buffers[newIndex];
            try
            {
                var stream = (NetworkStream)ar.AsyncState;
                int receivedCount = 0;
                try
                {
                    receivedCount = stream.EndRead(ar);
                }
                catch (System.IO.IOException)
                {
                    // Either stream or socket have been closed
                }
                catch (System.ObjectDisposedException)
                {
                    // Just as the line gets disconnected, we call EndRead, causing this
                }

                // Zero bytes means the peer closed or EndRead failed. The waiter is woken so
                // ReadLine can throw, and after Dispose the restart in finally finds _tcpStream
                // null and the read chain stops.
                if (receivedCount == 0)
                {
                    _connectionClosed = true;
                    _inputWaitHandle.Set();
                    Dispose();
                    return;
                }

                var ok = true;

                lock (_buffers)
                {
                    // Previous left overs are in inputBuffer
                    // readBuffer contains new characters
                    readBuffer.Length = receivedCount;
                    while (ok)
                    {
                        // Find ESC in readBuffer. If found, discard everything before or including ESC.
                        var lastEscapeIndex = Array.LastIndexOf(readBuffer.Bytes, (byte)0x1b, receivedCount - 1, receivedCount);
                        lock (_lines)
                        {
                            // Only the last ESC counts, since the search runs backwards over the
                            // received bytes. Everything up to it, plus any leftovers, is
                            // discarded before one ESC line is queued. Example: received
                            // "x\x1bOK\r" gives the line "\x1b", then "OK".
                            if (lastEscapeIndex >= 0)
                            {
                                // Found a new escape
                                inputBuffer.Clear();
                                readBuffer.Consume(lastEscapeIndex + 1);
                                _lines.Add("\x1b");
                            }
                            Int32 index = -1;
                            Int32 readOffset = readBuffer.Offset;
                            Int32 readLength = readBuffer.Length;
                            // Each CR ends a line made of the leftovers plus the bytes before the
                            // CR. readOffset and readLength are refreshed after each line, so the
                            // next search starts past it.
                            while ((index = Array.IndexOf(readBuffer.Bytes, (byte)0x0d, readOffset, readLength)) >= 0)
                            {
                                var partialLineLength = index - readOffset;
                                var count = inputBuffer.Length + partialLineLength;
                                var lineBytes = new byte[count];

                                // This empties inputBuffer, so any later lines from the same read
                                // come only from readBuffer bytes.
                                int copyCount = inputBuffer.ReadBytes(lineBytes, 0, count);
                                inputBuffer.Consume(copyCount);
                                readBuffer.ReadBytes(lineBytes, copyCount, partialLineLength);
                                readBuffer.Consume(partialLineLength + 1);

                                // An LF right after the CR is dropped; if the LF arrives only in
                                // the next read, it stays and begins the next line.
                                if (readBuffer.PeekNext() == 0x0a)
                                {
                                    readBuffer.Consume(1);
                                }
                                var line = _encoding.GetString(lineBytes, 0, count);
                                _lines.Add(line);

                                // One Set per line. Because the event is auto-reset, several Sets
                                // before a wait count as one, but ReadLine drains the queue before
                                // it waits.
                                _inputWaitHandle.Set();

                                // Prepare for new searching
                                readOffset = readBuffer.Offset;
                                readLength = readBuffer.Length;
                            }
                            // A read with no CR leaves the older leftovers unused. They go in front
                            // of the new bytes, which become the leftovers after the swap.
                            if (inputBuffer.Length > 0)
                            {
                                // Prepend throws if the two parts together exceed Size; that
                                // exception reaches the empty catch, and finally still restarts
                                // reading.
                                readBuffer.Prepend(inputBuffer);
                            }
                        }
                        ok = false;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The swap and the restart run even after an exception. readBuffer becomes the
                // leftovers buffer, and the old leftovers buffer is cleared and reused for the
                // next read.
                _currBuffer = newIndex;
                startReadingFromStream();
            }
        }

        /// <summary>
        /// Returns the oldest queued line at once if there is one. Otherwise it waits in steps of
        /// ReadTimeout milliseconds, throws TimeoutException when a wait passes without a signal,
        /// and throws ObjectDisposedException once the connection is closed. Locks are taken in the
        /// same order as in the read callback: _buffers, then _lines.
        /// </summary>
        public String ReadLine()
        {
            if (_connectionClosed)
            {
                throw new System.ObjectDisposedException("Connection closed");
            }
            String line = null;
            lock (_buffers)
            {
                lock (_lines)
                {
                    line = _lines.GetNext();
                }
            }
            if (line != null)
            {
                Byte[] bytes = System.Text.Encoding.ASCII.GetBytes(line);
                line = System.Text.Encoding.UTF7.GetString(bytes, 0, bytes.Length);
                return line;
            }
            do
            {
                // A close seen by the read callback (or Disconnect) wakes or precedes this wait.
                // The handle is read once, since Disconnect can null the field meanwhile.
                EventWaitHandle waitHandle = _inputWaitHandle;
                if (_connectionClosed || waitHandle == null)
                {
                    throw new System.ObjectDisposedException("Connection closed");
                }
                bool signalled = waitHandle.WaitOne(_readTimeoutMilliSec, false);
                // A signal with an empty queue, such as the close signal, leaves line null and
                // loops back, where the closed check throws.
                if (signalled)
                {
                    // There should be lines to read since there is a signal
                    lock (_buffers)
                    {
                        lock (_lines)
                        {
                            line = _lines.GetNext();
                            if (line != null)
                            {
                                Byte[] bytes = System.Text.Encoding.ASCII.GetBytes(line);
                                line = System.Text.Encoding.UTF7.GetString(bytes, 0, bytes.Length);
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
        /// Always encodes as UTF-8 and appends CR LF; the Encoding and NewLine properties do not
        /// affect what is sent. Needs a successful Connect, because _tcpStream is null otherwise.
        /// </summary>
        public void WriteLine(String text)
        {
            var bytes = System.Text.Encoding.UTF8.GetBytes(text);
            _tcpStream.Write(bytes, 0, bytes.Length);
            _tcpStream.Write(lineBreak, 0, lineBreak.Length);
            _tcpStream.Flush();
        }

        public String NewLine
        {
            get
            {
                return _newLine;
            }
            set
            {
                _newLine = value;
            }
        }

        public int ReadTimeout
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

        public int WriteTimeout
        {
            get
            {
                return _writeTimeoutMilliSec;
            }
            set
            {
                _writeTimeoutMilliSec = value;
            }
        }

        public Encoding Encoding
        {
            get
            {
                return _encoding;
            }
            set
            {
                _encoding = value;
            }
        }

        public void DiscardOutBuffer()
        {
            // Not implemented
            throw new System.NotImplementedException("DiscardOutBuffer will be implemented later");
        }

        /// <summary>
        /// Sends the bytes unchanged with no line ending; it needs a connected stream just like
        /// WriteLine.
        /// </summary>
        public void Write(Byte[] buffer, int offset, int count)
        {
            // Synchronous write
            _tcpStream.Write(buffer, offset, count);
        }

        public PCToolSettings.Connection Connection
        {
            get
            {
                return PCToolSettings.Connection.Lan;
            }
        }

        public String Medium
        {
            get
            {
                return Resources.TTL_Lan;
            }
        }

        /// <summary>
        /// False after Disconnect, or after the read callback has seen the peer close.
        /// </summary>
        public Boolean IsConnected
        {
            get
            {
                return _tcpClient != null && _tcpStream != null && !_connectionClosed;
            }
        }

        /// <summary>
        /// returns 0 
        /// </summary>
        public int IsState
        {
            get { return 0; }
        }

        public Boolean RtsEnable
        {
            get
            {
                return _RtsEnable;
            }
            set
            {
                _RtsEnable = value;
            }
        }

        public virtual Boolean CtsHolding
        {
            get
            {
                return _CtsHolding;
            }
        }

        /// <summary>
        /// Send UDP Message
        /// </summary>
        /// <param name="message">Message for send</param>
        public void SendUDP(String message)
        {
            // _udpClient is created only when Connect runs in legacy mode, so this needs that
            // mode. Each message gets CR LF and is sent as one datagram to the host and port from
            // the settings.
            Byte[] bytes = System.Text.Encoding.UTF8.GetBytes(message + "\r\n");
            this._udpClient.Send(bytes, bytes.Length);
        }

        /// <summary>
        /// get SSID from WiFiInterface
        /// </summary>
        public List<String> GetSSID()
        {
            // LAN通信ではSSIDは取得できない
            List<String> ssid = new List<String>();
            return (ssid);
        }

        /// <summary>
        /// get MAC Address from WiFiInterface
        /// </summary>
        public String GetMAC()
        {
            // LAN通信ではMACは取得できない
            return "";
        }
    }


}
