using System;
using MaskFit.Models.Settings;

namespace MaskFit.Models
{
    /// <summary>
    /// MaskFit stores dates as 'yyyy-MM-dd', times as 'HH:mm' and date-times as 'yyyy-MM-dd
    /// HH:mm:ss'.
    /// </summary>
    public class DateTimeUtil
    {
        /// <summary>
        /// Maskfit standard dateFormat: 'yyyy-MM-dd'
        /// </summary>
        public static string MFToday
        {
            get
            {
                return DateTime.Now.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// parses a date string in form of 'yyyy-MM-dd' to DateTime.
        /// </summary>
        /// <param name="mfDate">date string in MF format.</param>
        /// <returns>DateTime recognized by MaskFit.</returns>
        public static DateTime MFDateToDateTime(string mfDate)
        {
            // A null or empty input yields the current date and time rather than an error.
            if (string.IsNullOrEmpty(mfDate))
            {
                return DateTime.Now;
            }
            // Parse is lenient and culture-dependent, so it accepts more than IsValidMFDate does.
            // It throws FormatException on unreadable text.
            return DateTime.Parse(mfDate);
        }

        /// <summary>
        /// Checks whether mfDate is a valid MF-formatted date string
        /// </summary>
        /// <param name="mfDate">the string to check</param>
        /// <returns>true if it is a valid MF-formatted date string</returns>
        public static bool IsValidMFDate(string mfDate)
        {
            if (string.IsNullOrEmpty(mfDate))
            {
                return false;
            }
            try
            {
                // A null provider means the current culture. The pattern must match exactly, so
                // "2024-1-5" is rejected.
                DateTime.ParseExact(mfDate, "yyyy-MM-dd", null);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks whether mfTime is a valid MF-formatted time string
        /// </summary>
        /// <param name="mfTime">the string to check</param>
        /// <returns>true if it is a valid MF-formatted time string</returns>
        public static bool IsValidMFTime(string mfTime)
        {
            if (string.IsNullOrEmpty(mfTime))
            {
                return false;
            }
            try
            {
                // 24-hour clock without seconds: "14:05" passes, "2:05 PM" and "14:05:00" fail.
                DateTime.ParseExact(mfTime, "HH:mm", null);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// parses a date-time string in form of 'yyyy-MM-dd HH:mm:ss' to DateTime.
        /// </summary>
        /// <param name="mfDateTime">date-time string in MF format.</param>
        /// <returns>DateTime recognized by MaskFit.</returns>
        public static DateTime MFDateTimeToDateTime(string mfDateTime)
        {
            if (string.IsNullOrEmpty(mfDateTime))
            {
                return DateTime.Now;
            }
            return DateTime.Parse(mfDateTime);
        }

        /// <summary>
        /// Checks whether mfDateTime is a valid MF-formatted date-time string
        /// </summary>
        /// <param name="mfDateTime">the string to check</param>
        /// <returns>true if it is a valid MF-formatted date-time string</returns>
        public static bool IsValidMFDateTime(string mfDateTime)
        {
            if (string.IsNullOrEmpty(mfDateTime))
            {
                return false;
            }
            try
            {
                // Seconds are required: "2024-01-05 14:05" fails.
                DateTime.ParseExact(mfDateTime, "yyyy-MM-dd HH:mm:ss", null);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// formats a DateTime to a date string for display
        /// </summary>
        /// <param name="dateTime">the DateTime to format</param>
        /// <param name="mfDateFormat">m-f date format</param>
        /// <returns>the date string</returns>
        public static string DateTimeToDisplayDate(DateTime dateTime, string mfDateFormat)
        {
            string format = DateAndTime.ToActualDateFormat(mfDateFormat);
            return dateTime.ToString(format);
        }

        public static string DateTimeToDisplayDateTime(DateTime dateTime, string mfDateFormat, string timeFormat)
        {
            // timeFormat is appended unchanged, so it must already be a .NET time format string.
            string format = DateAndTime.ToActualDateFormat(mfDateFormat) + " " + timeFormat;
            return dateTime.ToString(format);
        }

        /// <summary>
        /// Formats a DateTime to a MaskFit date string.
        /// </summary>
        /// <param name="dateTime">the DateTime to format</param>
        /// <returns>the date string in MaskFit date format</returns>
        public static string DateTimeToMFDate(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// converts a MaskFit formatted date string to another date string to display to the user if the date format setting is not default.
        /// </summary>
        /// <param name="mfDate">MaskFit formatted date string to convert</param>
        /// <param name="mfDateFormat">date format setting</param>
        /// <returns>display date string transformed from the MaskFit formatted date</returns>
        public static string MFDateToDisplayDate(string mfDate, string mfDateFormat)
        {
            if (String.IsNullOrEmpty(mfDate))
            {
                return "";
            }
            return DateTimeToDisplayDate(MFDateToDateTime(mfDate), mfDateFormat);
        }

        public static string MFDateTimeToDisplayDateTime(string mfDateTime, string mfDateFormat, string timeFormat)
        {
            if (String.IsNullOrEmpty(mfDateTime))
            {
                return "";
            }
            // The date-only parser is used here. Because it calls DateTime.Parse, the time part of
            // the input is kept.
            return DateTimeToDisplayDateTime(MFDateToDateTime(mfDateTime), mfDateFormat, timeFormat);
        }

        /// <summary>
        /// calculates the end date of the expiry term by months.
        /// </summary>
        /// <param name="mfDate">the begin date of the expiry term in form of 'yyyy-MM-dd'.</param>
        /// <param name="months">months to add</param>
        public static string MFDateAddMonths(string mfDate, int months)
        {
            // An empty mfDate starts from today. AddMonths clamps to the month's last day:
            // "2024-01-31" plus 1 gives "2024-02-29". Negative months go backwards.
            DateTime dateTime = MFDateToDateTime(mfDate);
            DateTime toDate = dateTime.AddMonths(months);
            return DateTimeToMFDate(toDate);
        }
    }
}
