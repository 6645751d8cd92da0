namespace MaskFit.Models.Extensions
{
    /// <summary>
    /// String forms of the DateTimeUtil format checks, for use as dateValue.IsValidMFDate().
    /// </summary>
    public static class StringExtensions
    {
        public static bool IsValidMFDate(this string mfDate)
        {
            return DateTimeUtil.IsValidMFDate(mfDate);
        }

        public static bool IsValidMFTime(this string mfTime)
        {
            return DateTimeUtil.IsValidMFTime(mfTime);
        }

        public static bool IsValidMFDateTime(this string mfDateTime)
        {
            return DateTimeUtil.IsValidMFDateTime(mfDateTime);
        }
    }
}
