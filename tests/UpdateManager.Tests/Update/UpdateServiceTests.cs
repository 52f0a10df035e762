/*
 * Checks the update service's six operations through the generated client against the fixture's
 * folder, the wrapper's behaviour when the service is down, and firmware download through
 * UpdateManager into the firmware folder under the common application data folder. One fixture is
 * shared by the whole class, so a test that stops the service starts it again, and a test that
 * adds a package uses a release name no other test asks for. The client is called through its
 * synchronous operations.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using UpdateManager.Services.Repositories;
using UpdateManager.Services.Update;
using UpdateManager.UpdateWebservice;
using Xunit;

namespace UpdateManager.Tests.Update
{
    /// <summary>
    /// The update service's contract against its stand-in, and the firmware download. Mono's
    /// System.ServiceModel does not carry the contract's task-based operations, so the service is
    /// asked through the client's synchronous ones here.
    /// </summary>
    public class UpdateServiceTests : IClassFixture<UpdateServiceFixture>
    {
        private readonly UpdateServiceFixture _service;

        public UpdateServiceTests(UpdateServiceFixture service)
        {
            _service = service;
        }

        [Fact]
        public void ServiceAnswersTheSixOperationsFromItsFolder()
        {
            var client = new UpdateManagerClientServicePortTypeClient();
            try
            {
                // Release 1.0.1 is expected as the version, while 0.9.0 has only a description and
                // no setup.zip.
                Assert.Equal("1.0.1", client.getVersion("release"));
                Assert.Equal("Faster counting", client.getVersionDescription("release", "1.0.1", "en-GB"));
                // File URIs are built from the fixture's port and the file's path under /files/.
                Assert.Equal($"http://localhost:{_service.Port}/files/release/setup/1.0.1/setup.zip", client.getFileUri("release"));
                // Firmware releases of a branch come back as one JSON array string, in ascending
                // order.
                Assert.Equal("[\"2024-01-10\",\"2024-03-05\"]", client.getFirmwareReleaseDates("beta"));
                Assert.Equal("Neue Währungen", client.getFirmwareReleaseDescription("beta", "2024-03-05", "de-DE"));
                Assert.Equal($"http://localhost:{_service.Port}/files/beta/firmware/2024-03-05.zip", client.getFirmwareReleaseFileUri("beta", "2024-03-05"));
                // An unknown release yields an empty string rather than a fault.
                Assert.Equal(string.Empty, client.getFirmwareReleaseFileUri("beta", "2023-12-24"));
            }
            finally
            {
                // Closing in finally releases the channel even when an assertion fails.
                client.Close();
            }
        }

        [Fact]
        public async Task WrapperReturnsEmptyResultsAndLogsWhenTheServiceIsGone()
        {
            var logger = new RecordingLogger();
            // With the service stopped, every wrapper call fails; each must return an empty result
            // and log exactly one line, which gives the six lines checked below.
            _service.Stop();
            try
            {
                using (var wrapper = new UpdateServiceWrapper(logger))
                {
                    Assert.Equal(string.Empty, await wrapper.GetVersion(UpdateBranch.Release));
                    Assert.Equal(string.Empty, await wrapper.GetVersionDescription(UpdateBranch.Release, "1.0.1", "en-GB"));
                    Assert.Equal(string.Empty, await wrapper.GetFileUri(UpdateBranch.Release));
                    Assert.Empty(await wrapper.GetFirmwareReleaseDates(UpdateBranch.Beta));
                    Assert.Equal(string.Empty, await wrapper.GetFirmwareReleaseDescription(UpdateBranch.Beta, "2024-03-05", "de-DE"));
                    Assert.Equal(string.Empty, await wrapper.GetFirmwareReleaseFileUri(UpdateBranch.Beta, "2024-03-05"));
                }
            }
            finally
            {
                // Restarted in finally so the other tests in this class still find the service.
                _service.Start();
            }

            Assert.Equal(6, logger.Lines.Count);
        }

        /// <summary>
        /// Where the manager unpacks downloads; tests read and clean this shared machine-wide
        /// folder themselves.
        /// </summary>
        private static string FirmwareFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "priledex", "UpdateManager", "firmware");

        [Fact]
        public async Task FirmwarePackageIsUnpackedIntoTheFirmwareFolderAndRecorded()
        {
            using (var db = new TempDatabase())
            using (var manager = new Services.Update.UpdateManager(new RecordingLogger(), new SettingsRepository(db.Context), null))
            {
                // Arguments are the download URL, the file name to save and the release name to
                // record.
                var download = await manager.RequestFirmwareUpdate($"http://localhost:{_service.Port}/files/beta/firmware/2024-03-05.zip", "2024-03-05.zip", "2024-03-05");

                Assert.True(download.Successful);
                Assert.Equal("new", File.ReadAllText(Path.Combine(FirmwareFolder, "new.xml")));
                // The downloaded zip is deleted once it is unpacked, and the release name is
                // stored under the RecentFirmwareDownload setting.
                Assert.False(File.Exists(Path.Combine(FirmwareFolder, "2024-03-05.zip")));
                Assert.Equal("2024-03-05", await new SettingsRepository(db.Context).Get<string>("RecentFirmwareDownload"));
                // Removes the unpacked file so it does not stay in the shared folder after the
                // test.
                File.Delete(Path.Combine(FirmwareFolder, "new.xml"));
            }
        }

        [Fact]
        public async Task ArchiveEntryOutsideTheFirmwareFolderIsRefused()
        {
            // Adds a package whose only entry name climbs one folder up with "../".
            _service.Write("beta/firmware/2024-06-01.zip", UpdateServiceFixture.Zip("../escaped.xml", "evil"));
            using (var db = new TempDatabase())
            using (var manager = new Services.Update.UpdateManager(new RecordingLogger(), new SettingsRepository(db.Context), null))
            {
                // The manager must refuse it with InvalidDataException.
                await Assert.ThrowsAsync<InvalidDataException>(() => manager.RequestFirmwareUpdate($"http://localhost:{_service.Port}/files/beta/firmware/2024-06-01.zip", "2024-06-01.zip", "2024-06-01"));

                // Nothing may be written beside the firmware folder.
                Assert.False(File.Exists(Path.Combine(FirmwareFolder, "..", "escaped.xml")));
                // The setting keeps the fresh database's empty value, so a refused package is
                // never recorded as downloaded.
                Assert.Equal(string.Empty, await new SettingsRepository(db.Context).Get<string>("RecentFirmwareDownload"));
            }
        }
    }
}
