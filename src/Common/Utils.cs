/*
 * Static helpers with no state of their own, used across the app: name numbering, address and port
 * checks, native GDI drawing, clamping, byte-length truncation and date strings. StrCut and
 * DateTimeStr follow the current culture or AppStatus.Current.LocalId, read on each call.
 * RebindNDIS takes the adapter name from the shared configuration and passes it to
 * DoNdisIOControl, which opens and closes the device handle within one call.
 */
namespace MaskFit.Common {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using MaskFit.Models;
    using MaskFit.Models.Extensions;
    using MaskFit.Models.Settings;
    using Microsoft.WindowsCE.Forms;

    public static class Utils {

        /// <summary>
        /// Returns defaultName as is if it is not in existingNames (case-sensitive comparison).
        /// Otherwise it numbers the name: with connector "_" and existing "Mask" and "Mask_1", it
        /// tries "Mask_1", finds it taken and returns "Mask_2".
        /// </summary>
        public static string CreateNewName(IEnumerable<string> existingNames, string defaultName, int maxLength, string connector) {
            var candidate = defaultName;
            if (!existingNames.Contains(candidate)) {
                return candidate;
            }

            // A trailing connector plus one to three digits is treated as an earlier number and
            // dropped, so "Mask_7" is renumbered as "Mask_1", "Mask_2" and so on, not "Mask_7_1".
            var lastConnectorPos = defaultName.LastIndexOf(connector);
            if (lastConnectorPos >= 0) {
                var suffix = defaultName.Substring(lastConnectorPos + connector.Length);
                if ((suffix.Length >= 1) && (suffix.Length <= 3) && suffix.All(ch => (ch >= '0') && (ch <= '9'))) {
                    defaultName = defaultName.Substring(0, lastConnectorPos);
                }
            }

            // Only the base is shortened to fit maxLength, never the suffix. With maxLength 6,
            // base "Filter" and "_1", the base is cut to 6 - 2 = 4 characters, giving "Filt_1".
            for (var val = 1; val <= 999; ++val) {
                var newConnector = connector + val;
                var nameBase = defaultName;
                if (nameBase.Length + newConnector.Length > maxLength) {
                    nameBase = defaultName.Substring(0, maxLength - newConnector.Length);
                }
                candidate = nameBase + newConnector;
                if (!existingNames.Contains(candidate)) {
                    return candidate;
                }
            }
            return defaultName;
        }

        /// <summary>
        /// Both checks rely on Uri.CheckHostName: here DNS names or IPv4 pass, while
        /// IsValidIpAddress accepts IPv4 only; IPv6 fails both.
        /// </summary>
        public static bool IsValidHostname(string hostname) {
            var type = Uri.CheckHostName(hostname);
            return (type == UriHostNameType.Dns || type == UriHostNameType.IPv4);
        }

        public static bool IsValidIpAddress(string ipString) {
            var type = Uri.CheckHostName(ipString);
            return (type == UriHostNameType.IPv4);
        }

        /// <summary>
        /// Accepts 1 to 65535: parsing rejects non-integers and values above 65535, and the
        /// comparison rejects 0; a null string raises ArgumentNullException, which is not caught.
        /// </summary>
        public static bool IsValidPort(string portString) {
            try {
                var port = UInt16.Parse(portString);
                return (port > 0);
            }
            catch (FormatException) {
                return false;
            }
            catch (OverflowException) {
                return false;
            }
        }

        private const string DD_NDIS_DEVICE_NAME = "NDS0:";

        /// <summary>
        /// Opens the NDIS device, makes one DeviceIoControl call and closes the handle again. It
        /// returns true only when the open succeeded and the call reported success. An empty output
        /// array is passed as null.
        /// </summary>
        private static bool DoNdisIOControl(int dwCommand, byte[] pInBuffer, byte[] pOutBuffer, ref int pcbOutBuffer) {
            int ret = 0;
            var dwAccess = 0xC0000000u;
            var dwShareMode = 3u;
            var dwCreationDistribution = 4u;
            var dwAttributesAndFlags = 0u;

            IntPtr driverHandle = PlatformAPI.CreateFile(DD_NDIS_DEVICE_NAME, dwAccess, dwShareMode, IntPtr.Zero, dwCreationDistribution, dwAttributesAndFlags, IntPtr.Zero);
            if (PlatformAPI.INVALID_HANDLE_VALUE != driverHandle) {
                ret = PlatformAPI.DeviceIoControl(driverHandle, dwCommand,
                    pInBuffer, pInBuffer.Length, (pOutBuffer != null && pOutBuffer.Length != 0) ? pOutBuffer : null, (pOutBuffer != null) ? pOutBuffer.Length : 0, ref pcbOutBuffer, IntPtr.Zero);

                PlatformAPI.CloseHandle(driverHandle);
            }

            return ret != 0;
        }

        /// <summary>
        /// Sends the configured DeviceNetwork/Adaptor name to the NDIS device as a rebind request,
        /// as UTF-16 ending in two NUL characters, with no output buffer.
        /// </summary>
        public static void RebindNDIS() {
            var adaptor = Models.Configuration.Config.Instance.JsonObject["DeviceNetwork"]["Adaptor"].AsString;
            var dwCommand = PlatformAPI.IOCTL_NDIS_REBIND_ADAPTER;
            var pInBuffer = Encoding.Unicode.GetBytes(adaptor + "\0\0");
            byte[] pOutBuffer = null;
            var pcbOutBuffer = 0;

            DoNdisIOControl(dwCommand, pInBuffer, pOutBuffer, ref pcbOutBuffer);
        }

        /// <summary>
        /// Draws with native GDI through the Graphics object's HDC. Solid borders stay solid and
        /// any other dash style becomes a plain dash. The pen width is truncated to an int, and
        /// ellipseSize sets the corner curve.
        /// </summary>
        public static void FillRoundedRectangle(this Graphics graphics, Pen border, Color color, Rectangle rectangle, Size ellipseSize) {
            Point point = new Point();
            var hdc = graphics.GetHdc();
            var border_dash = (border.DashStyle == System.Drawing.Drawing2D.DashStyle.Solid) ? PlatformAPI.PS_SOLID : PlatformAPI.PS_DASH;

            IntPtr hPen = PlatformAPI.CreatePen(border_dash, (int)border.Width, PlatformAPI.GetColorRef(border.Color));
            IntPtr hBrush = PlatformAPI.CreateSolidBrush(PlatformAPI.GetColorRef(color));
            IntPtr hOldPen = IntPtr.Zero;
            IntPtr hOldBrush = IntPtr.Zero;
            try {
                PlatformAPI.SetBrushOrgEx(hdc, rectangle.Left, rectangle.Top, ref point);
                hOldPen = PlatformAPI.SelectObject(hdc, hPen);
                hOldBrush = PlatformAPI.SelectObject(hdc, hBrush);
                PlatformAPI.RoundRect(hdc, rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom, ellipseSize.Width, ellipseSize.Height);
            }
            finally {
                // The previous origin, pen and brush are restored before the new GDI objects are
                // deleted, and the HDC is released last, so the Graphics object is usable again
                // afterwards.
                PlatformAPI.SetBrushOrgEx(hdc, point.X, point.Y, ref point);
                if (hOldPen != IntPtr.Zero) {
                    PlatformAPI.SelectObject(hdc, hOldPen);
                }
                if (hOldBrush != IntPtr.Zero) {
                    PlatformAPI.SelectObject(hdc, hOldBrush);
                }
                PlatformAPI.DeleteObject(hPen);
                PlatformAPI.DeleteObject(hBrush);
                graphics.ReleaseHdc(hdc);
            }
        }

        /// <summary>
        /// Null gives min. Otherwise the value is truncated toward zero, then clamped: Cap(12.7, 0,
        /// 10) casts to 12 and returns 10. The double overload skips truncation, and NaN passes
        /// through it unchanged.
        /// </summary>
        public static int Cap(double? value, int min, int max) {
            if (!value.HasValue) {
                return min;
            }
            var intValue = (int)value;
            if (intValue < min) {
                intValue = min;
            }
            if (intValue > max) {
                intValue = max;
            }
            return intValue;
        }

        public static double Cap(double? value, double min, double max) {
            if (!value.HasValue) {
                return min;
            }
            var dblValue = value.Value;
            if (dblValue < min) {
                dblValue = min;
            }
            if (dblValue > max) {
                dblValue = max;
            }
            return dblValue;
        }

        public static string Cap(string value, int maxLen) {
            if ((value != null) && (value.Length > maxLen)) {
                return value.Substring(0, maxLen);
            }
            return value;
        }

        /// <summary>
        /// This method and the two after it return defaultValue for null, empty or a string that
        /// fails the matching IsValidMF check; any other string comes back unchanged.
        /// </summary>
        public static string CapDate(string dateValue, string defaultValue) {
            if (String.IsNullOrEmpty(dateValue) || !dateValue.IsValidMFDate()) {
                return defaultValue;
            }
            return dateValue;
        }

        public static string CapTime(string timeValue, string defaultValue) {
            if (String.IsNullOrEmpty(timeValue) || !timeValue.IsValidMFTime()) {
                return defaultValue;
            }
            return timeValue;
        }

        public static string CapDateTime(string dateTimeValue, string defaultValue) {
            if (String.IsNullOrEmpty(dateTimeValue) || !dateTimeValue.IsValidMFDateTime()) {
                return defaultValue;
            }
            return dateTimeValue;
        }

        /// <summary>
        /// Cuts Data so its encoding, chosen from LocalId, fits in Length bytes. Each branch
        /// decodes the first Length bytes and then Length + 1 bytes. If both decodes give the same
        /// character count, the cut split a multi-byte character, so that last character is
        /// dropped.
        /// </summary>
        public static string StrCut(string Data, int Length) {
            string szData = Data;

            if (AppStatus.Current.LocalId == "2052") {
                // Example: "ab" plus one two-byte character is 4 bytes. With Length 3, both
                // decodes give three characters, so "ab" is returned. Reading Length + 1 bytes
                // stays in range because the byte count exceeds Length.
                if (Encoding.GetEncoding("gb2312").GetByteCount(Data) > Length) {
                    byte[] Ary = Encoding.GetEncoding("gb2312").GetBytes(Data);
                    string MyVar1 = Encoding.GetEncoding("gb2312").GetString(Ary, 0, Length);
                    MyVar1 = MyVar1.TrimEnd('\0');
                    int MyVar2 = Encoding.GetEncoding("gb2312").GetString(Ary, 0, Length + 1).Length;
                    if (MyVar1.Length == MyVar2) {
                        szData = MyVar1.Remove(MyVar1.Length - 1);
                    }
                    else {
                        szData = MyVar1;
                    }
                }
            }
            else if (AppStatus.Current.LocalId == "1041") {
                if (Encoding.GetEncoding("SJIS").GetByteCount(Data) > Length) {
                    byte[] Ary = Encoding.GetEncoding("SJIS").GetBytes(Data);
                    string MyVar1 = Encoding.GetEncoding("SJIS").GetString(Ary, 0, Length);
                    int MyVar2 = Encoding.GetEncoding("SJIS").GetString(Ary, 0, Length + 1).Length;
                    if (MyVar1.Length == MyVar2) {
                        szData = MyVar1.Remove(MyVar1.Length - 1);
                    }
                    else {
                        szData = MyVar1;
                    }
                }
            }
            else if (AppStatus.Current.LocalId == "1046" || AppStatus.Current.LocalId == "1036" || AppStatus.Current.LocalId == "3082") {
                if (Encoding.GetEncoding("UTF-8").GetByteCount(Data) > Length) {
                    byte[] Ary = Encoding.GetEncoding("UTF-8").GetBytes(Data);
                    string MyVar1 = Encoding.GetEncoding("UTF-8").GetString(Ary, 0, Length);
                    int MyVar2 = Encoding.GetEncoding("UTF-8").GetString(Ary, 0, Length + 1).Length;
                    if (MyVar1.Length == MyVar2) {
                        szData = MyVar1.Remove(MyVar1.Length - 1);
                    }
                    else {
                        szData = MyVar1;
                    }
                }
            }
            else {
                // One byte is one ASCII character, so the two decodes always differ in length, and
                // the result is the first Length bytes decoded.
                if (Encoding.GetEncoding("ASCII").GetByteCount(Data) > Length) {
                    byte[] Ary = Encoding.GetEncoding("ASCII").GetBytes(Data);
                    string MyVar1 = Encoding.GetEncoding("ASCII").GetString(Ary, 0, Length);
                    int MyVar2 = Encoding.GetEncoding("ASCII").GetString(Ary, 0, Length + 1).Length;
                    if (MyVar1.Length == MyVar2) {
                        szData = MyVar1.Remove(MyVar1.Length - 1);
                    }
                    else {
                        szData = MyVar1;
                    }
                }
            }

            return szData;
        }

        /// <summary>
        /// Guesses a pattern from the string's shape: any capital M gives "M/d/yyyy". For
        /// year-first text (first '/' at index 4), a second '/' at 6 means a one-digit month. A
        /// space at index 10 means two-digit month and day.
        /// </summary>
        public static string DateFormat(string Date) {
            string DateFmt = "";

            if (Date.IndexOf("M") != -1) {
                DateFmt = "M/d/yyyy";
            }
            else {
                if (Date.IndexOf("/") == 4) {
                    if (Date.IndexOf("/", 5) == 6) {
                        DateFmt = "yyyy/M/d";
                    }
                    else {
                        if (Date.IndexOf(" ", 8) == 10) {
                            DateFmt = "yyyy/MM/dd";
                        }
                        else {
                            DateFmt = "yyyy/M/d";
                        }
                    }
                }
                else {
                    if (Date.IndexOf("-") != -1) {
                        DateFmt = "dd-MM-yyyy";
                    }
                    else {
                        DateFmt = "d/M/yyyy";
                    }
                }
            }
            return DateFmt;
        }

        /// <summary>
        /// Builds a stamp of the culture's short date without separators, followed by 24-hour HHmm.
        /// The date digits keep the culture's order.
        /// </summary>
        public static string DateTimeStr() {
            string Date, Time;
            string Data;

            Date = DateTime.Now.ToShortDateString();
            Time = DateTime.Now.ToShortTimeString();

            Time = DateTime.Parse(Time).ToString("HH:mm");

            Data = "";

            // If the short date uses neither '/' nor '-', Data stays empty and the time is not
            // appended.
            if (Date.IndexOf("/") != -1) {
                Data = Date.Replace("/", "") + Time.Replace(":", "");
            }
            else {
                if (Date.IndexOf("-") != -1) {
                    Data = Date.Replace("-", "") + Time.Replace(":", "");
                }
            }


            Data = Data.Replace(" AM", "");
            Data = Data.Replace(" PM", "");
            Data = Data.Replace(" a.m.", "");
            Data = Data.Replace(" p.m.", "");
            Data = Data.Replace(" 午前", "");
            Data = Data.Replace(" 午後", "");
            Data = Data.Replace(" 上午", "");
            Data = Data.Replace(" 下午", "");

            return Data;
        }

    }
}
