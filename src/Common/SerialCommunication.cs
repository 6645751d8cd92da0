/*
 * Turns raw serial bytes into a queue of text lines that a blocking ReadLine can take from. The
 * DataReceived handler reads bytes into one of two alternating buffers and splits them at CR,
 * dropping an LF that follows. It decodes each line with _encoding, queues it in _lines and sets
 * _inputWaitHandle, and ReadLine takes from that queue or waits on the handle. Both paths lock
 * _buffers before _lines, so the two locks are always taken in the same order. The base class
 * constructor configures and opens the port, so Connect and Disconnect do no work.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using MaskFit.Models.Json;
using MaskFit.Models.Settings;
using MaskFit.Properties;
using System.Text;

using System.Collections.Generic;

namespace MaskFit.Common
{
    public class SerialCommunication : SerialSupport, ICommunication
    {
        /// <summary>
        /// Auto-reset, so each Set releases one wait in ReadLine; if no reader is waiting, the
        /// handle stays set and the next wait returns at once.
        /// </summary>
        private EventWaitHandle _inputWaitHandle = new EventWaitHandle(false, EventResetMode.AutoReset);
        /// <summary>
        /// Limit for each single wait in ReadLine. It is kept apart from the port's own
        /// ReadTimeout, which the base constructor may set from config.
        /// </summary>
        private int _readTimeoutMilliSec = 100;
        /// <summary>
        /// Index, 0 or 1, of the buffer that new bytes are read into. The other buffer holds bytes
        /// left over from before the last swap, and those are put in front of the next complete
        /// line.
        /// </summary>
        private int _currBuffer = 0;
        private Buffer[] _buffers = new Buffer[2] { new Buffer(), new Buffer() };
        private LineBuffer _lines = new LineBuffer();
        /// <summary>
        /// Decodes received lines. Field initializers run before the base constructor, so this
        /// stays UTF-8 even when config sets the port encoding; only the Encoding setter changes
        /// it.
        /// </summary>
        private Encoding _encoding = Encoding.UTF8;

        public SerialCommunication (MaskFit.Models.Json.Object jObj)
            : base(jObj)
        {
            // Subscribing this handler is what starts line assembly, and on runtimes where the
            // base class polls, it also starts the polling thread.
            AddDataReceivedHandler(new SerialDataReceivedEventHandler(serialPort_DidReceiveData));
        }

        /// <summary>
        /// Returns true without doing anything, because the port was already opened, or failed to
        /// open silently, in the base constructor.
        /// </summary>
        public bool Connect()
        {
            return true;
        }

        public void Disconnect()
        {
        }

        private void serialPort_DidReceiveData(object sender, SerialDataReceivedEventArgs ea)
        {
            // Only character events carry data to read; Eof and every other event type return and
            // leave all state untouched.
            switch(ea.EventType)
            {
                case SerialData.Chars:
                     break;
                case SerialData.Eof:
                    return;
                default:
                    return;
            }

            // These locals track both buffers so that a swap inside the loop can update them
            // together with _currBuffer.
            int nextBuffer = 1 - _currBuffer;
            Buffer currentBuffer = _buffers[_currBuffer];
            Buffer nextCurrentBuffer = _buffers[nextBuffer];
            try
            {
                SerialPort sp = (SerialPort)sender;
                int bytesRead = 0;
                while ((bytesRead = sp.BytesToRead) > 0)
                {
                    // At most 1024 bytes are taken per pass, and the while loop picks up the rest.
                    if (bytesRead > 1024)
                        bytesRead = 1024;

                    lock (_buffers)
                    {
                        // When the new bytes will not fit after the current contents, the other
                        // buffer is emptied and becomes current. The old current buffer, with any
                        // unterminated tail, becomes nextCurrentBuffer.
                        if (currentBuffer.CannotAppendContiguously(bytesRead))
                        {
                            nextCurrentBuffer.Clear();
                            _currBuffer = nextBuffer;
                            nextBuffer = 1 - _currBuffer;

                            currentBuffer = _buffers[_currBuffer];
                            nextCurrentBuffer = _buffers[nextBuffer];
                        }

                        // New bytes go right after the unconsumed ones, and offset and bytesRead
                        // first limit the CR search to just these new bytes.
                        int offset = currentBuffer.Offset + currentBuffer.Length;

                        // Read Bytes directly into the buffer
                        bytesRead = sp.Read(currentBuffer.Bytes, offset, bytesRead);
                        currentBuffer.Length += bytesRead;

                        // see if we got an escape
                        int escIndex = System.Array.LastIndexOf<byte>(currentBuffer.Bytes, 0x1B, currentBuffer.Offset + currentBuffer.Length, bytesRead);
                        lock (_lines)
                        {
                            // An ESC discards every byte received up to and including the last
                            // ESC, in both buffers. It then queues an entry holding only the ESC
                            // character.
                            if (escIndex >= 0)
                            {
                                nextCurrentBuffer.Clear();

                                // Kill any queued bytes
                                currentBuffer.Length = currentBuffer.Offset + currentBuffer.Length - (escIndex + 1);
                                currentBuffer.Offset = escIndex + 1;

                                bytesRead = currentBuffer.Length;
                                offset = currentBuffer.Offset;
                                _lines.Add("\x1b");
                            }

                            // Break up the buffer into lines
                            int crIndex = -1;
                            // Each CR ends a line made of the leftover bytes in nextCurrentBuffer
                            // plus the bytes before the CR in currentBuffer. Example: with empty
                            // buffers, a read of "AB\r\nC" gives crIndex 2 and a 2-byte line "AB".
                            // The CR and LF are consumed and "C" waits for a later CR.
                            while ((crIndex = System.Array.IndexOf<byte>(currentBuffer.Bytes, 0xD, offset, bytesRead)) >= 0)
                            {
                                int relativeCrIndex = crIndex - currentBuffer.Offset;
                                int lineBytes = nextCurrentBuffer.Length + relativeCrIndex;
                                byte[] lineBuffer = new byte[lineBytes];

                                // precede line with any unterminated bytes
                                int offsetInLine = nextCurrentBuffer.ReadBytes(lineBuffer, 0, 1024);
                                nextCurrentBuffer.Consume(offsetInLine);

                                // now append the rest of this entry
                                currentBuffer.ReadBytes(lineBuffer, offsetInLine, relativeCrIndex);
                                currentBuffer.Consume(relativeCrIndex + 1);
                                // An LF right after the CR is part of the same terminator and is
                                // dropped here.
                                if (currentBuffer.PeekNext() == 0xA)
                                    currentBuffer.Consume(1);

                                // Recall that we started with a 0xD
                                int lineOffset = 0;
                                // If a CR came at the end of one read and its LF starts the next,
                                // PeekNext could not see the LF. It then becomes the first byte of
                                // the next line and is trimmed here.
                                if (lineBytes > 0 && lineBuffer[0] == 0xA)
                                {
                                    lineOffset++;
                                    lineBytes--;
                                }

                                // Create and enqueue a new line item
                                string line = _encoding.GetString(lineBuffer, lineOffset, lineBytes);
                                _lines.Add(line);

                                // Signal any waiters
                                _inputWaitHandle.Set();

                                // After a line is taken, the search widens to every unconsumed
                                // byte in currentBuffer.
                                bytesRead = currentBuffer.Length;
                                offset = currentBuffer.Offset;
                            }

                            // An emptied buffer restarts at index 0 so the next read has the whole
                            // array.
                            if (currentBuffer.Length == 0)
                                currentBuffer.Offset = 0;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Ignore
            }
        }

        /// <summary>
        /// Returns a queued line at once if one exists. Otherwise it waits on _inputWaitHandle and
        /// throws TimeoutException when one wait of _readTimeoutMilliSec passes with no signal. A
        /// signal that finds no line waits again, so the total time can exceed one timeout.
        /// </summary>
        public override string ReadLine()
        {
            string line = null;
            // Uses the same lock order as the receive handler, _buffers then _lines.
            lock (_buffers)
            {
                lock (_lines)
                {
                    line = _lines.GetNext();
                }
            }

            if (line != null)
                return line;

            bool gotData = false;
            do
            {
                gotData = _inputWaitHandle.WaitOne(_readTimeoutMilliSec, false);
                if (gotData)
                {
                    lock (_buffers)
                    {
                        lock (_lines)
                        {
                            line = _lines.GetNext();
                        }
                    }
                }
                else
                {
                    throw new TimeoutException("SerialCommunication ReadLine");
                }
            } while (line == null);

            return line;
        }

        /// <summary>
        /// Changes only the wait in ReadLine; the port's own ReadTimeout stays as configured.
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

        public PCToolSettings.Connection Connection
        {
            get { return PCToolSettings.Connection.Serial; }
        }

        public string Medium
        {
            get { return Resources.TTL_Serial; }
        }

        /// <summary>
        /// Sends the message as a serial line ending with the port's NewLine.
        /// </summary>
        public void SendUDP(string message)
        {
            WriteLine(message);
        }

        /// <summary>
        /// Over serial there are no networks to list, so this returns a new empty list each time.
        /// </summary>
        public System.Collections.Generic.List<string> GetSSID()
        {
            System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
            return result;
        }

        public string GetMAC()
        {
            return "";
        }

        /// <summary>
        /// Reports connected whether or not the port opened.
        /// </summary>
        public bool IsConnected
        {
            get { return true; }
        }

        public int IsState
        {
            get { return 0; }
        }

        /// <summary>
        /// Setting this updates both the line decoder here and the port encoding that writes use.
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
    }
}
