/*
 * Turns a decimal firmware version into display text by putting a dot before the last two digits
 * of a long fractional part.
 */
using System.Globalization;

namespace UpdateManager.Helper
{
    /// <summary>
    /// Class FormatHelper.
    /// </summary>
    public static class FormatHelper
    {
        /// <summary>
        /// To the formatted version.
        /// </summary>
        /// <param name="firmwareVersion">The firmware version.</param>
        /// <returns>System.String.</returns>
        public static string ToFormattedVersion(decimal firmwareVersion)
        {
            var resultStringValue = firmwareVersion.ToString(CultureInfo.InvariantCulture);
            var splitVersionValue = resultStringValue.Split('.');
            // For example, 1.0203 becomes "1.02.03". The value 1.5 and whole numbers such as 2
            // stay unchanged. Trailing zeros kept by the decimal count too, so 1.0200 becomes
            // "1.02.00".
            if(splitVersionValue.Length == 2)
                return splitVersionValue[1].Length > 2 
                    ? resultStringValue.Insert(resultStringValue.Length - 2, ".") 
                    : resultStringValue;
            return resultStringValue;
        }
    }
}
