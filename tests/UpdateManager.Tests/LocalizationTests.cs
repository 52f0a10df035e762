using System.Globalization;
using System.Linq;
using UpdateManager.Properties;
using Xunit;

namespace UpdateManager.Tests
{
    /// <summary>
    /// The texts LocalizationConverter.GetText looks up. The converter itself is a WPF value
    /// converter, a type Mono cannot load, so its lookup, the resource manager in the UI culture,
    /// is made here.
    /// </summary>
    public class LocalizationTests
    {
        private static string TextIn(string culture, string key) => Resources.ResourceManager.GetString(key, new CultureInfo(culture));

        [Fact]
        public void EachCultureHasItsOwnTextAndFallsBackToTheNeutralOne()
        {
            var cultures = new[] { "de-DE", "en-GB", "fr-FR", "it-IT", "es-ES" };
            var texts = cultures.Select(culture => TextIn(culture, "HomeUpdateButtonText")).ToList();

            Assert.All(texts, text => Assert.False(string.IsNullOrEmpty(text)));
            Assert.Equal(cultures.Length, texts.Distinct().Count());
            Assert.Equal("Gerät aktualisieren", texts[0]);
            Assert.Equal("Mettre à jour un appareil", texts[2]);
            Assert.Equal("UpdateManager", TextIn("de-DE", "WorkingDirApplication"));
        }
    }
}
