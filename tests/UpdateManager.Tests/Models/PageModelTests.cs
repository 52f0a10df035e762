/*
 * Tests the models behind the settings, support and guidance pages against a temporary database
 * and temporary folders. Settings changes are read back from the repository by polling, then
 * through a new model over the same store. The version details come from a text file named after
 * the UI culture, and the guidance list from files named after each device in a culture folder.
 * Tests that change thread cultures or create folders restore the cultures and delete the folders
 * when they end.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UpdateManager.Models;
using UpdateManager.Services.Devices;
using UpdateManager.Services.Devices.RapidcountT200R1;
using UpdateManager.Services.Devices.RapidcountT200R2.Demo;
using UpdateManager.Services.Repositories;
using Xunit;

namespace UpdateManager.Tests.Models
{
    /// <summary>The models behind the settings, support and guidance pages.</summary>
    public class PageModelTests
    {
        /// <summary>
        /// Polls up to 100 times, 50 ms apart (about five seconds), then returns one more read
        /// either way, so a failing assert shows the real value.
        /// </summary>
        private static async Task<T> Eventually<T>(Func<Task<T>> read, T expected)
        {
            for (var attempt = 0; attempt < 100 && !Equals(await read(), expected); attempt++)
                await Task.Delay(50);
            return await read();
        }

        [Fact]
        public async Task SettingsStoreLanguageAndAutoUpdate()
        {
            // Saved because the test sets both thread cultures back to this value at its end.
            var culture = Thread.CurrentThread.CurrentUICulture;
            using (var db = new TempDatabase())
            {
                var settings = new SettingsRepository(db.Context);
                var model = new SettingsModel(settings, new LicenseRepository(db.Context));
                // Defaults of a fresh database: German and automatic updates on.
                Assert.Equal("de-DE", model.Language);
                Assert.True(model.AutoUpdate);

                model.Language = "it-IT";
                model.AutoUpdate = false;

                // Polled, since the assert expects the value only once it has reached the store.
                Assert.Equal("it-IT", await Eventually(() => settings.Get<string>("Language"), "it-IT"));
                Assert.False(await Eventually(() => settings.Get<bool>("AutoUpdate"), false));
                // A new model over the same repository must load the stored values.
                var reopened = new SettingsModel(settings, new LicenseRepository(db.Context));
                Assert.Equal("it-IT", reopened.Language);
                Assert.False(reopened.AutoUpdate);
            }
            Thread.CurrentThread.CurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
        }

        /// <summary>
        /// A new folder with a random name under the temp path, so runs do not share files.
        /// </summary>
        private static string TempFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        [Fact]
        public async Task VersionDetailsListTheFirmwareLogOfTheUiLanguage()
        {
            var folder = TempFolder();
            var culture = Thread.CurrentThread.CurrentUICulture;
            // The fr-FR UI culture must make the model read fr-FR.txt and ignore the German file.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
            try
            {
                // Each "date;text;" line turns into "date: text", and the blank last line is
                // dropped.
                File.WriteAllLines(Path.Combine(folder, "fr-FR.txt"), new[] { "2024-03-05;Nouvelles devises;", "2024-01-10;Première version;", "" });
                File.WriteAllLines(Path.Combine(folder, "de-DE.txt"), new[] { "2024-03-05;Neue Währungen;" });

                var details = await new SupportAndContactModel(folder).GetVersionDetails();

                Assert.Equal("2024-03-05: Nouvelles devises" + Environment.NewLine + "2024-01-10: Première version", details);
                // A folder that does not exist gives an empty string.
                Assert.Equal(string.Empty, await new SupportAndContactModel(Path.Combine(folder, "none")).GetVersionDetails());
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void GuidanceListsTheGuidesOfEachDevice()
        {
            var folder = TempFolder();
            var guides = Directory.CreateDirectory(Path.Combine(folder, "en-GB")).FullName;
            File.WriteAllText(Path.Combine(guides, "RapidcountT200R1Device_Calibration.pdf"), "pdf");
            // The link has a trailing newline, which must be gone in CalibartionVideoPath.
            File.WriteAllText(Path.Combine(guides, "RapidcountT200R1Device_Calibration_Video.txt"), "https://www.youtube.com/embed/abc\n");
            File.WriteAllText(Path.Combine(guides, "RapidcountT200R2DemoDevice_Final_Steps_After_Update.pdf"), "pdf");
            var devices = new IDevice<IDeviceComponent>[]
            {
                new RapidcountT200R1Device(new RapidcountT200R1Components[0]),
                new RapidcountT200R2DemoDevice(new RapidcountT200R2DemoComponents[0]),
                new UpdateManager.Services.Devices.RapidcountT100.RapidcountT100Device(null)
            };

            var guidances = new GuidanceModel(folder).GetDeviceGuidances(devices, "en-GB").ToList();

            // Only devices with at least one file are listed, in the order passed in.
            Assert.Equal(new[] { "RapidcountT200R1Device", "RapidcountT200R2DemoDevice" }, guidances.Select(x => x.DeviceName));
            Assert.True(guidances[0].CalibartionDocumentExist);
            Assert.False(guidances[0].LastStepsDocumentExist);
            Assert.Equal("https://www.youtube.com/embed/abc", guidances[0].CalibartionVideoPath);
            Assert.True(guidances[1].LastStepsDocumentExist);
            // There is no de-DE folder, so no device is listed.
            Assert.Empty(new GuidanceModel(folder).GetDeviceGuidances(devices, "de-DE"));
            Directory.Delete(folder, true);
        }
    }
}
