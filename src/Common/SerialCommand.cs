/*
 * Drives a device over a serial line with text commands and parses its text replies. One shared
 * instance is created on first use. Its constructor flushes the line with escape bytes and sends
 * ECHO0 and SWMODE0 before any other command. Almost every command goes through SendAndReceive,
 * which holds _commandLock while it writes one line and reads a fixed number of reply lines, so
 * replies for different threads do not interleave. Getters check a reply prefix and parse the
 * rest, returning fixed fallback values on a mismatch or a timeout, often after an escape flush;
 * most setters return the raw first reply line.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using MaskFit.Models.Configuration;
using MaskFit.Models.Settings;

namespace MaskFit.Common
{
    public sealed class SerialCommand : SerialSupport
    {
        /// <summary>
        /// Volatile, so a thread that skips the lock in Instance sees a fully constructed object.
        /// </summary>
        public static volatile SerialCommand _instance = null;
        private static Object _instanceLock = new Object();

        private Object _commandLock = new Object();

        /// <summary>
        /// Field initializers run before the base constructor, so _commandLock and _mutex exist
        /// when the body sends commands. The body sends three escapes, then ECHO0 and SWMODE0, each
        /// followed by a flush that discards the reply.
        /// </summary>
        private SerialCommand()
            : base(Config.Instance.JsonObject["PICSerial"].ObjectValue)
        {
            FlushBuffers(3, 25);
            SendEchoOff();
            SendSWMODEOff();
        }

        //シングルトン
        public static SerialCommand Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_instanceLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new SerialCommand();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Separate from _commandLock; SendAndReceive does not check it, so it coordinates only
        /// callers that use TryLock and Unlock.
        /// </summary>
        private Mutex _mutex = new Mutex();

        /// <summary>
        /// Does not block. True means the calling thread now owns the mutex and must call Unlock
        /// from that same thread, since ReleaseMutex throws for a thread that does not own it.
        /// </summary>
        public bool TryLock()
        {
            return _mutex.WaitOne(0, false);
        }

        public void Unlock()
        {
            _mutex.ReleaseMutex();
        }

        /// <summary>
        /// Reads exactly numLines lines after the command. An exception from ReadLine propagates,
        /// and any lines already read are lost. The lock covers both the write and the reads, so
        /// another thread's command cannot take this reply.
        /// </summary>
        public List<String> SendAndReceive(String command, int numLines)
        {
            lock (_commandLock)
            {
                List<String> lines = new List<string>();

                WriteLine(command);

                for (int cnt = 0; cnt < numLines; cnt++)
                {
                    String line = ReadLine();
                    lines.Add(line);
                }

                return lines;
            }
        }

        /// <summary>
        /// Strips leading LF characters, e.g. "\nVALVEOK" becomes "VALVEOK", so exact reply
        /// comparisons match.
        /// </summary>
        public override String ReadLine()
        {
            String text = base.ReadLine();
            return text.TrimStart(new char[] { '\n' });
        }

        /// <summary>
        /// Discards both directions, sends numEscapes ESC bytes with delayMilliSeconds pauses
        /// between them (none after the last), then discards input again to drop any replies.
        /// Example: (3, 25) sends three ESC bytes with two 25 ms pauses; 0 sends none.
        /// </summary>
        public void FlushBuffers(int numEscapes, int delayMilliSeconds)
        {
            DiscardInBuffer();
            DiscardOutBuffer();
            if (numEscapes > 0)
            {
                Write(new Byte[] { 0x1b }, 0, 1);
                for (int n = 1; n < numEscapes; n++)
                {
                    System.Threading.Thread.Sleep(delayMilliSeconds);
                    Write(new Byte[] { 0x1b }, 0, 1);
                }
            }
            DiscardInBuffer();
        }

        /// <summary>
        /// Appended as a digit to VALVE, giving the commands VALVE0 and VALVE1.
        /// </summary>
        public const int ValveMask = 0;
        public const int ValveAmbient = 1;

        public bool ValveToMask()
        {
            return Valve(ValveMask);
        }

        public bool ValveToAmbient()
        {
            return Valve(ValveAmbient);
        }

        /// <summary>
        /// True only for the exact single reply VALVEOK. Any other reply, or a timeout, flushes
        /// with two escapes and returns false; other exceptions propagate.
        /// </summary>
        public bool Valve(int valveValue)
        {
            try
            {
                List<String> items = SendAndReceive("VALVE" + valveValue.ToString(), 1);
                if (items == null || (items.Count != 1) || (!items[0].Equals("VALVEOK")))
                {
                    FlushBuffers(2, 25);
                    return false;
                }
                return true;
            }
            catch (TimeoutException)
            {
                FlushBuffers(2, 25);
                return false;
            }
        }

        /// <summary>
        /// The reply must start with E, and the rest is parsed, e.g. "E1.25" gives 1.25. A mismatch
        /// or a timeout gives 0.0; a parse error is not caught.
        /// </summary>
        public double GetCoeffValve()
        {
            try
            {
                List<String> items = SendAndReceive("E", 1);
                if (items == null || (items.Count != 1) || (!items[0].Substring(0, 1).Equals("E")))
                {
                    return 0.0;
                }
                return double.Parse(items[0].Substring(1, items[0].Length - 1));
            }
            catch (TimeoutException)
            {
                return 0.0;
            }

        }

        /// <summary>
        /// Sends E followed by the value's default string form and returns the first reply line
        /// without checking it; a timeout is not caught here.
        /// </summary>
        public String SetCoeffValve(double Coeff)
        {
            List<String> items = SendAndReceive("E" + Coeff, 1);

            return items[0];
        }
        public String DateAndTime(String Data)
        {
            List<String> items = SendAndReceive("T" + Data, 1);

            return items[0];
        }
        /// <summary>
        /// Same as GetCoeffValve but with the three-character prefix LTC, e.g. "LTC0.98" gives
        /// 0.98.
        /// </summary>
        public double GetLTCCoeffValve()
        {
            try
            {
                List<String> items = SendAndReceive("LTC", 1);
                if (items == null || (items.Count != 1) || (!items[0].Substring(0, 3).Equals("LTC")))
                {
                    return 0.0;
                }
                return double.Parse(items[0].Substring(3, items[0].Length - 3));
            }
            catch (TimeoutException)
            {
                return 0.0;
            }

        }

        public String SetLTCCoeffValve(double Coeff)
        {
            List<String> items = SendAndReceive("LTC" + Coeff, 1);

            return items[0];
        }

        public int GetValve()
        {
            return GetGeneralInt("VALVE", "VALVE");
        }

        /// <summary>
        /// Parses a reply with three semicolon-separated fields, e.g. "12.5;340;0" gives Density
        /// 12.5, Count 340 and ErrorFlag "0". Any other field count throws ArgumentException.
        /// </summary>
        public struct FData
        {
            public double Density;
            public int Count;
            public String ErrorFlag;

            public FData(String line)
            {
                String[] tokens = line.Split(new char[] { ';' });
                if (tokens.Length != 3)
                {
                    throw new System.ArgumentException("Invalid", "values");
                }
                Density = double.Parse(tokens[0]);
                Count = int.Parse(tokens[1]);
                ErrorFlag = tokens[2];
            }

            /// <summary>
            /// An empty flag means no error; a numeric flag is an error when it is nonzero, and a
            /// non-numeric flag is always an error.
            /// </summary>
            public Boolean HasError
            {
                get
                {
                    if (String.IsNullOrEmpty(ErrorFlag))
                    {
                        return false;
                    }
                    try
                    {
                        return int.Parse(ErrorFlag) != 0;
                    }
                    catch
                    {
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Expects two lines: AF, then the data line. A bad reply and a timeout both flush and
        /// return zero data with different nonzero flags, so HasError is true for both and the flag
        /// tells them apart.
        /// </summary>
        public FData GetData()
        {
            try
            {
                List<String> items = SendAndReceive("F", 2);
                if (items == null || (items.Count != 2) || (!items[0].Equals("AF")))
                {
                    FlushBuffers(2, 25);
                    return new FData("0.0;0;" + "99999999");
                }
                return new FData(items[1]);
            }
            catch (TimeoutException)
            {
                FlushBuffers(2, 25);
                return new FData("0.0;0;" + "88888888");
            }
        }

        /// <summary>
        /// Fixed-column reply: CountValue comes from characters 5 to 11 and Concentration from 13
        /// to 19. double.Parse accepts the leading spaces, and text after index 19 is ignored.
        /// </summary>
        public struct RawCountData
        {
            public double Concentration;
            public double CountValue;

            public RawCountData(String line)
            {
                Concentration = double.Parse(line.Substring(13, 7));
                CountValue = double.Parse(line.Substring(5, 7));
            }
        }

        /// <summary>
        /// Reads eleven lines, requires AY first and parses the tenth. With the fallback text both
        /// column reads give "      0", so both values are 0.0.
        /// </summary>
        public RawCountData GetCntData()
        {
            try
            {
                List<String> items = SendAndReceive("Y", 11);
                if (items == null || (items.Count != 11) || (!items[0].Equals("AY")))
                {
                    FlushBuffers(11, 25);
                    return new RawCountData("Cnt1:      0       0" + "99999999");
                }
                return new RawCountData(items[9]);
            }
            catch (TimeoutException)
            {
                FlushBuffers(11, 25);
                return new RawCountData("Cnt1:      0       0" + "88888888");
            }
        }

        /// <summary>
        /// Returns 0 for the single reply AN and -1 for anything else, including a timeout.
        /// </summary>
        public int SetNCommand()
        {
            try
            {
                List<String> items = SendAndReceive("N", 1);
                if (items == null || (items.Count != 1) || (!items[0].Equals("AN")))
                {
                    FlushBuffers(1, 25);
                    return -1;
                }
                return 0;
            }
            catch (TimeoutException)
            {
                FlushBuffers(11, 25);
                return -1;
            }
        }
        /// <summary>
        /// Reads two four-character columns, characters 7 to 10 and 12 to 15. The fallback "LD    :
        /// 0    0" gives "   0" for both, so both limits are 0.0.
        /// </summary>
        public struct ParameterData
        {
            public double LDUpperLimit;
            public double LDLowerLimit;

            public ParameterData(String line)
            {
                LDUpperLimit = double.Parse(line.Substring(7, 4));
                LDLowerLimit = double.Parse(line.Substring(12, 4));
            }
        }

        /// <summary>
        /// Sends K, reads twelve lines and parses the sixth. GetAlcoholRatio sends the same command
        /// and parses the twelfth.
        /// </summary>
        public ParameterData GetParameterData()
        {
            try
            {
                List<String> items = SendAndReceive("K", 12);
                if (items == null || (items.Count != 12) || (!items[0].Equals("AK")))
                {
                    FlushBuffers(11, 25);
                    return new ParameterData("LD    :   0    0" + "99999999");
                }
                return new ParameterData(items[5]);
            }
            catch (TimeoutException)
            {
                FlushBuffers(11, 25);
                return new ParameterData("LD    :   0    0" + "99999999");
            }
        }

        /// <summary>
        /// Parses the two characters at positions 8 and 9 as an integer.
        /// </summary>
        public struct AlcoholRatio
        {
            public int AlcoholRatioSet;

            public AlcoholRatio(String line)
            {
                AlcoholRatioSet = int.Parse(line.Substring(8, 2));
            }
        }

        public AlcoholRatio GetAlcoholRatio()
        {
            try
            {
                List<String> items = SendAndReceive("K", 12);
                if (items == null || (items.Count != 12) || (!items[0].Equals("AK")))
                {
                    FlushBuffers(11, 25);
                    return new AlcoholRatio("ALCOOL:75" + "99999999");
                }
                return new AlcoholRatio(items[11]);
            }
            catch (TimeoutException)
            {
                FlushBuffers(11, 25);
                return new AlcoholRatio("ALCOOL:75" + "99999999");
            }
        }

        /// <summary>
        /// Appends n to LDT and returns the first reply line without checking it; the other Clear
        /// and Set methods below that return a string follow the same pattern.
        /// </summary>
        public String ClearLDTime(int n)
        {
            List<String> items = SendAndReceive("LDT" + n, 1);

            return items[0];
        }

        /// <summary>
        /// Parses everything after LDT in the reply, e.g. "LDT12345" gives 12345; any failure gives
        /// 0.
        /// </summary>
        public long GetLDTime()
        {
            return GetGeneralLong("LDT", "LDT");
        }

        public String ClearSheathPumpTime(int n)
        {
            List<String> items = SendAndReceive("SPUMPT" + n, 1);

            return items[0];
        }

        public long GetSheathPumpTime()
        {
            return GetGeneralLong("SPUMPT", "SPUMPT");
        }

        public String ClearPumpTime(int n)
        {
            List<String> items = SendAndReceive("PUMPT" + n, 1);

            return items[0];
        }

        public long GetPumpTime()
        {
            return GetGeneralLong("PUMPT", "PUMPT");
        }

        public String GetManufacturere()
        {
            return GetGeneralString("MFR", "MFR");
        }

        public String GetManufacturingDate()
        {
            return GetGeneralString("MDATE", "MDATE");
        }

        public String GetSerialNumber()
        {
            return GetGeneralString("WSER", "WSER");
        }

        public long GetBoardVersion()
        {
            return GetGeneralLong("BV", "BV");
        }

        /// <summary>
        /// An empty heading matches at index 0, so the whole reply line is returned.
        /// </summary>
        public String GetPicVersion()
        {
            return GetGeneralString("V", "");
        }

        public String GetLastCalibrationDate()
        {
            return GetGeneralString("CDATE", "CDATE");
        }

        /// <summary>
        /// Reads one reply line and ignores it; a timeout is not caught here.
        /// </summary>
        public void PowerOff()
        {
            SendAndReceive("POFF", 1);
        }

        public void Reboot()
        {
            SendAndReceive("REBOOT", 1);
        }

        /// <summary>
        /// Timeouts are swallowed, so the call returns even if the device does not answer; other
        /// exceptions propagate.
        /// </summary>
        public void Buzzer()
        {
            try
            {
                List<String> items = SendAndReceive("BZ", 1);
            }
            catch (TimeoutException)
            {
                // do not care
            }
        }

        public void Buzzer(int duration10msec)
        {
            try
            {
                List<String> items = SendAndReceive("BZ" + duration10msec, 1);
            }
            catch (TimeoutException)
            {
                // do not care
            }
        }

        public String SetSheathPurgeTime(int n)
        {
            List<String> items = SendAndReceive("PGT" + n, 1);

            return items[0];
        }

        public String SetSheathPump(int n)
        {
            List<String> items = SendAndReceive("WP4" + n, 1);

            return items[0];
        }

        public String SetPeltier(int n)
        {
            List<String> items = SendAndReceive("WVP" + n, 1);

            return items[0];
        }

        /// <summary>
        /// Pads to two digits: 5 sends R05 and 75 sends R75, while 100 or more sends all its
        /// digits.
        /// </summary>
        public String SetAlcohol(int n)
        {
            List<String> items = SendAndReceive("R" + n.ToString("00"), 1);

            return items[0];
        }

        public void SetLedRed()
        {
            try
            {
                List<String> _ = SendAndReceive("LEDR", 1);
            }
            catch (TimeoutException)
            {
                // do not care
            }
        }

        public void SetLedGreen()
        {
            try
            {
                List<String> _ = SendAndReceive("LEDG", 1);
            }
            catch (TimeoutException)
            {
                // do not care
            }
        }

        public void SetLedYellow()
        {
            try
            {
                List<String> _ = SendAndReceive("LEDY", 1);
            }
            catch (TimeoutException)
            {
                // do not care
            }
        }

        public void SetLedOff()
        {
            try
            {
                List<String> _ = SendAndReceive("LEDOFF", 1);
            }
            catch (TimeoutException)
            {
                // do not care
            }
        }

        public int GetSheathPurgeTime()
        {
            return GetGeneralInt("PGT", "PGT");
        }

        /// <summary>
        /// Takes the digits between WP4 and the next slash, e.g. "WP430/100" gives 30. Any failure,
        /// including a timeout or a parse error, returns 0.
        /// </summary>
        public int GetSheathPump()
        {
            String line = "?";
            try
            {
                line = SendAndReceive("WP4", 1)[0];
                String searchToken = "WP4";
                int start = line.IndexOf(searchToken);
                if (start < 0)
                {
                    throw new ArgumentException();
                }
                int end = line.IndexOf("/", start);
                if (end < 0)
                {
                    throw new ArgumentException();
                }
                return int.Parse(line.Substring(start + searchToken.Length, end - start - searchToken.Length));
            }
            catch
            {
                return 0;
            }
        }

        public int GetPeltier()
        {
            return GetGeneralInt("WVP", "WVP");
        }

        public void SetN95On()
        {
            SendAndReceive("H1", 1);
        }

        public void SetN95Off()
        {
            SendAndReceive("H0", 1);
        }

        public void SetPumpOn()
        {
            SendAndReceive("PUMP1", 1);
        }

        public void SetPumpOff()
        {
            SendAndReceive("PUMP0", 1);
        }

        public void SetSheathPumpOn()
        {
            SendAndReceive("SPUMP1", 1);
        }

        public void SetSheathPumpOff()
        {
            SendAndReceive("SPUMP0", 1);
        }

        public String SetPump(int n)
        {
            List<String> items = SendAndReceive("WP1" + n, 1);

            return items[0];
        }

        /// <summary>
        /// Same parsing as GetSheathPump, with the token WP1.
        /// </summary>
        public int GetPump()
        {
            String line = "?";
            try
            {
                line = SendAndReceive("WP1", 1)[0];
                String searchToken = "WP1";
                int start = line.IndexOf(searchToken);
                if (start < 0)
                {
                    throw new ArgumentException();
                }
                int end = line.IndexOf("/", start);
                if (end < 0)
                {
                    throw new ArgumentException();
                }
                return int.Parse(line.Substring(start + searchToken.Length, end - start - searchToken.Length));
            }
            catch
            {
                return 0;
            }
        }

        public int GetSwitch()
        {
            return GetGeneralInt("SW", "SW");
        }

        /// <summary>
        /// Finds heading anywhere in the first reply line and parses the rest as an int, e.g. "SW1"
        /// gives 1. Every exception, timeouts included, returns 0, so a failure cannot be told
        /// apart from a real zero.
        /// </summary>
        private int GetGeneralInt(String command, String heading)
        {
            String line = "?";
            try
            {
                line = SendAndReceive(command, 1)[0];
                int start = line.IndexOf(heading);
                if (start < 0)
                {
                    throw new ArgumentException();
                }
                return int.Parse(line.Substring(start + heading.Length));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Sends one ESC, then after 25 ms flushes with two more, three in all. This runs under the
        /// command lock, so it cannot cut into another thread's reply.
        /// </summary>
        public void SendESC()
        {
            lock (_commandLock)
            {
                Byte[] bytes = new Byte[1];
                bytes[0] = 0x1B;
                Write(bytes, 0, 1);
                System.Threading.Thread.Sleep(25);
                FlushBuffers(2,25);
            }
        }

        /// <summary>
        /// The reply is never read; the flush discards it along with anything else pending.
        /// </summary>
        public void SendEchoOff()
        {
            lock (_commandLock)
            {
                WriteLine("ECHO0");
                System.Threading.Thread.Sleep(25);
                FlushBuffers(2, 25);
            }
        }

        public void SendSWMODEOff()
        {
            lock (_commandLock)
            {
                WriteLine("SWMODE0");
                System.Threading.Thread.Sleep(25);
                FlushBuffers(2, 25);
            }
        }

        /// <summary>
        /// Same as GetGeneralInt but parses a long, e.g. "BV3" gives 3.
        /// </summary>
        private long GetGeneralLong(String command, String heading)
        {
            String line = "?";
            try
            {
                line = SendAndReceive(command, 1)[0];
                int start = line.IndexOf(heading);
                if (start < 0)
                {
                    throw new ArgumentException();
                }
                return long.Parse(line.Substring(start + heading.Length));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the text after heading, e.g. a reply "WSER12AB" to WSER gives "12AB"; any
        /// failure returns an empty string.
        /// </summary>
        private String GetGeneralString(String command, String heading)
        {
            String line = "?";
            try
            {
                line = SendAndReceive(command, 1)[0];
                int start = line.IndexOf(heading);
                if (start < 0)
                {
                    throw new ArgumentException();
                }
                return line.Substring(start + heading.Length);
            }
            catch
            {
                return "";
            }
        }
    }
}
