using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace EvveDor.Mobile.Helpers
{
    public class Miscellaneous
    {
        /// <summary>
        /// Tests targeted strings to see if they are numeric
        /// </summary>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static bool IsNumeric(string expression)
        {
            double result;
            // NumberStyles.Any with invariant culture accepts thousands separators, exponents and
            // parentheses. So "1,000.5" and "(3)" are numeric, and "1,5" reads as 15.
            return double.TryParse(expression,
            NumberStyles.Any,
             NumberFormatInfo.InvariantInfo,
            out result);
        }


        /// <summary>
        /// This function verifies that the date is equal to or less 
        /// than the start date.
        /// </summary>
        /// <param name="date"></param>
        public static bool IsLessThanOrEqualToday(DateTime date, DateTime startDate)
        {
            // Only the date parts are compared, so the time of day never matters.
            return date.Date <= startDate.Date ? true : false;
        }

        /// <summary>
        /// This function verifies that the date is less than the start date.
        /// </summary>
        /// <param name="date"></param>
        public static bool IsLessThanToday(DateTime date, DateTime startDate)
        {
            return date.Date < startDate.Date ? true : false;
        }

        /// <summary>
        /// This function returns true when the string has more
        /// decimal places than the decimalPlaceCount
        /// </summary>
        /// <param name="value"></param>
        /// <param name="decimalPlaceCount"></param>
        public static bool ValidateDecimalPlaces(string value, int decimalPlaceCount)
        {
            // Counts every character after the first '.'. "1.234" with a count of 2 returns true.
            // A null value throws.
            if (value.Contains(".") && value.Substring(value.IndexOf(".") + 1).Length > decimalPlaceCount)
            {
                return true;
            }

            return false;
        }

        public static string ReplaceHtmlTags(string text)
        {
            // Tags and entities are removed without decoding, so "a &amp; b" becomes "a  b".
            return Regex.Replace(text, @"<.*?>|&.*?;", string.Empty);
        }
    }
}
