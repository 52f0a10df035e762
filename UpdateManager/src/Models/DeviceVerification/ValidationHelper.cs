using System.Linq;
using System.Text.RegularExpressions;

namespace UpdateManager.Models.DeviceVerification
{
    /// <summary>
    /// Reads the parts of a serial number. A serial holds a category letter, in the eleven-character
    /// form followed by a revision letter, and ends in a five-digit suffix; its prefix is the digits
    /// before the category letter or, where the letter comes first, the four digits after it.
    /// Examples: "4948E00123" (prefix 4948, category E, suffix 00123), "E120800001" (prefix 1208)
    /// and "4948EC00123" (revision C). A failed match gives empty parts.
    /// </summary>
    public static class ValidationHelper
    {
        public static Match Match(string serial, string pattern)
        {
            return Regex.Match(serial, pattern);
        }

        public static string GetCategory(Match match)
        {
            return match.Success ? match.Value.FirstOrDefault(char.IsLetter).ToString() : string.Empty;
        }

        public static string GetRevision(Match match)
        {
            if (!match.Success)
                return string.Empty;

            var category = match.Value.IndexOf(GetCategory(match));
            return category + 1 < match.Value.Length && char.IsLetter(match.Value[category + 1])
                ? match.Value[category + 1].ToString()
                : string.Empty;
        }

        public static string GetSerialPrefix(Match match)
        {
            if (!match.Success)
                return string.Empty;

            var category = match.Value.IndexOf(GetCategory(match));
            return category > 0
                ? match.Value.Substring(0, category)
                : new string(match.Value.Skip(1).Take(4).ToArray());
        }

        public static string GetSerialSuffix(Match match)
        {
            return match.Success && match.Value.Length >= 5 ? match.Value.Substring(match.Value.Length - 5) : string.Empty;
        }

        /// <summary>
        /// True when the four-digit prefix, less the offset, is a month from 1 to 12 and a year.
        /// </summary>
        public static bool ContainsProductionDate(string prefix, CargoOffset offset)
        {
            if (prefix == null || !Regex.IsMatch(prefix, "^[0-9]{4}$"))
                return false;

            var month = int.Parse(prefix.Substring(0, 2)) - (int)offset / 100;
            var year = int.Parse(prefix.Substring(2, 2)) - (int)offset % 100;
            return month >= 1 && month <= 12 && year >= 0;
        }
    }
}
