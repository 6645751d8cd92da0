/*
 * Wraps a System.IO.Ports.SerialPort that is configured from a JSON object and exposes its reads,
 * writes and settings to subclasses. The constructor copies each configured setting onto the port
 * and then tries to open it, ignoring any failure, so later calls may meet a closed port.
 * DataReceived subscribers are added through AddDataReceivedHandler. On runtimes whose SerialPort
 * has a non-public OnDataReceived, that call also starts a background thread which polls for bytes
 * and raises the event itself. Dispose and the finalizer both close and dispose the port.
 */
using System;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;

using MaskFit.Models.Json;

namespace MaskFit.Common
{
    public abstract class SerialSupport : IDisposable
    {
        /// <summary>
        /// Names of the config keys that the constructor reads.
        /// </summary>
        public const string PortNameKey = "PortName";
        public const string BaudRateKey = "BaudRate";
        public const string ParityKey = "Parity";
        public const string DataBitsKey = "DataBits";
        public const string StopBitsKey = "StopBits";
        public const string HandShakeKey = "HandShake";
        public const string NewLineKey = "NewLine";
        public const string ReadTimeoutKey = "ReadTimeout";
        public const string WriteTimeoutKey = "WriteTimeout";
        public const string EncodingKey = "Encoding";

        protected SerialPort _serialPort;

        protected SerialSupport(MaskFit.Models.Json.Object configObj)
        {
            _serialPort = new SerialPort();

            // A setting that reads as null leaves the SerialPort default in place.
            string portName = configObj[PortNameKey].AsString;
            if (portName != null)
                _serialPort.PortName = portName;

            double? baudRate = configObj[BaudRateKey].AsDouble;
            // Numbers arrive as doubles and the int cast truncates them, so 9600.9 becomes 9600.
            if (baudRate != null)
                _serialPort.BaudRate = (int)baudRate;

            string parity = configObj[ParityKey].AsString;
            if (parity != null)
                _serialPort.Parity = (Parity)Enum.Parse(typeof(Parity), parity, true);

            double? dataBits = configObj[DataBitsKey].AsDouble;
            if (dataBits != null)
                _serialPort.DataBits = (int)dataBits;

            string stopBits = configObj[StopBitsKey].AsString;
            if (stopBits != null)
                _serialPort.StopBits = (StopBits)Enum.Parse(typeof(StopBits), stopBits, true);

            string handShake = configObj[HandShakeKey].AsString;
            if (handShake != null)
                _serialPort.Handshake = (Handshake) Enum.Parse(typeof(Handshake), handShake, true);

            string newLine = configObj[NewLineKey].AsString;
            if (newLine != null)
                _serialPort.NewLine = newLine;

            double? readTimeout = configObj[ReadTimeoutKey].AsDouble;
            if (readTimeout != null)
                _serialPort.ReadTimeout = (int)readTimeout;

            double? writeTimeout = configObj[WriteTimeoutKey].AsDouble;
            if (writeTimeout != null)
                _serialPort.WriteTimeout = (int)writeTimeout;

            string encoding = configObj[EncodingKey].AsString;
            // Sets only the port's encoding, looked up by a name such as "utf-8".
            if (encoding != null)
                _serialPort.Encoding = System.Text.Encoding.GetEncoding(encoding);

            // Open comes last so every setting applies first; if it throws, the object still
            // exists with a closed port.
            try
            {
                _serialPort.Open();
            }
            catch (Exception)
            {
                // Not much we can do if open fails
                // Ignore comm exceptions
            }
        }

        ~SerialSupport()
        {
            _serialPort.Close();
            _serialPort.Dispose();
        }

        public virtual void WriteLine(string line)
        {
            _serialPort.WriteLine(line);
        }

        public virtual void Write(string text)
        {
            _serialPort.Write(text);
        }

        /// <summary>
        /// Sends one character, encoded with the port's encoding.
        /// </summary>
        public virtual void Write(char ch)
        {
            _serialPort.Write(new char[] { ch }, 0, 1);
        }

        public virtual void Write(byte[] buffer, int offset, int count)
        {
            _serialPort.Write(buffer, offset, count);
        }

        public virtual int Read(byte[] buffer, int offset, int count)
        {
            return _serialPort.Read(buffer, offset, count);
        }

        /// <summary>
        /// Blocks until the port's NewLine arrives or ReadTimeout passes; SerialCommunication
        /// replaces this with its own queue.
        /// </summary>
        public virtual string ReadLine()
        {
            return _serialPort.ReadLine();
        }

        public virtual string NewLine
        {
            get { return _serialPort.NewLine; }
            set { _serialPort.NewLine = value; }
        }

        public virtual int ReadTimeout
        {
            get { return _serialPort.ReadTimeout; }
            set { _serialPort.ReadTimeout = value; }
        }

        public virtual int WriteTimeout
        {
            get { return _serialPort.WriteTimeout; }
            set { _serialPort.WriteTimeout = value; }
        }

        public virtual bool RtsEnable
        {
            get { return _serialPort.RtsEnable; }
            set { _serialPort.RtsEnable = value; }
        }

        public virtual bool CtsHolding
        {
            get { return _serialPort.CtsHolding; }
        }

        /// <summary>
        /// The guard matters because SerialPort throws InvalidOperationException when discarding on
        /// a closed port, which is the state after a failed open.
        /// </summary>
        public virtual void DiscardInBuffer()
        {
            if (_serialPort != null && _serialPort.IsOpen)
                _serialPort.DiscardInBuffer();
        }

        public virtual void DiscardOutBuffer()
        {
            if (_serialPort != null && _serialPort.IsOpen)
                _serialPort.DiscardOutBuffer();
        }

        /// <summary>
        /// Closes only an open port, so a second call does nothing.
        /// </summary>
        public void Close() { if (_serialPort.IsOpen) _serialPort.Close(); }

        public virtual void Dispose()
        {
            Close();
            _serialPort.Dispose();
        }

        public virtual Encoding Encoding
        {
            get { return _serialPort.Encoding; }
            set { _serialPort.Encoding = value; }
        }

        /// <summary>
        /// Each call subscribes one handler, but the polling thread starts at most once per object:
        /// on the first call that finds the reflected method.
        /// </summary>
        public void AddDataReceivedHandler(SerialDataReceivedEventHandler eh)
        {
            _serialPort.DataReceived += eh;
            // Mono never raises DataReceived: one reader thread per port raises it while bytes wait and the port is open.
            if (_receiveThread == null && OnDataReceived != null)
                (_receiveThread = new Thread(raiseDataReceived) { IsBackground = true }).Start();
        }

        private Thread _receiveThread;
        /// <summary>
        /// Looked up once and shared by all instances. It is null where SerialPort has no such
        /// non-public method, and then no polling thread starts.
        /// </summary>
        private static readonly MethodInfo OnDataReceived = typeof(SerialPort).GetMethod("OnDataReceived",
            BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(SerialDataReceivedEventArgs) }, null);

        /// <summary>
        /// Builds one SerialDataReceivedEventArgs for SerialData.Chars through its non-public
        /// constructor and reuses it. Every 10 ms, while bytes are waiting, it invokes
        /// OnDataReceived, which raises DataReceived on this thread. Exceptions are swallowed so a
        /// failing handler does not stop polling. The loop ends once the port is closed, or at once
        /// if Open failed, and it is never started again.
        /// </summary>
        private void raiseDataReceived()
        {
            var args = new object[] { Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
                BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { SerialData.Chars }, null) };
            while (_serialPort.IsOpen)
            {
                try { if (_serialPort.BytesToRead > 0) OnDataReceived.Invoke(_serialPort, args); }
                catch (Exception) { }
                Thread.Sleep(10);
            }
        }

        public void RemoveDataReceivedHandler(SerialDataReceivedEventHandler eh)
        {
            _serialPort.DataReceived -= eh;
        }

        public virtual int BytesToRead
        {
            get { return _serialPort.BytesToRead; }
        }

        public virtual int BaudRate
        {
            get { return _serialPort.BaudRate; }
            set { _serialPort.BaudRate = value; }
        }
    }
}
