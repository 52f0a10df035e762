/*
 * Picks a firmware package's description for a UI culture and falls back to the English text.
 */
using System.Globalization;
using UpdateManager.Data;

namespace UpdateManager.Models
{
    public static class FirmwareDescriptionsExtensions
    {
        /// <summary>
        /// The description in the given language, English where the package has none in it.
        /// </summary>
        public static string InLanguage(this FirmwareDescriptions descriptions, CultureInfo culture)
        {
            if (descriptions == null)
                return string.Empty;

            string text;
            // Culture names must match exactly, so de-AT or en-US fall to the English text;
            // culture must not be null.
            switch (culture.Name)
            {
                case "de-DE": text = descriptions.DeDe; break;
                case "it-IT": text = descriptions.ItIt; break;
                case "fr-FR": text = descriptions.FrFr; break;
                case "es-ES": text = descriptions.EsEs; break;
                default: text = descriptions.EnGb; break;
            }
            // An empty translation also falls back to English, and a missing English text gives an
            // empty string.
            return string.IsNullOrEmpty(text) ? descriptions.EnGb ?? string.Empty : text;
        }
    }
}
