/*
 * Runs SettingsRepository, LicenseRepository, SettingsModel, ProxyLogger and FileHelper against a
 * fresh TempDatabase in each test, checking migrations, typed reads, licence rules and key
 * validation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Models;
using UpdateManager.Services.Logger;
using UpdateManager.Services.Repositories;
using UpdateManager.Services.Update;
using Xunit;

namespace UpdateManager.Tests
{
    public class DataTests
    {
        [Fact]
        public async Task MigrationsBringTheSeedToTheNewestVersionOnce()
        {
            // With migrate: false the database keeps its seed, so SettingsDbVersion still reads 1.
            using (var db = new TempDatabase(migrate: false))
            {
                var settings = new SettingsRepository(db.Context);
                Assert.Equal(1, await settings.Get<int>("SettingsDbVersion"));

                foreach (var migration in TempDatabase.Migrations(db.Path))
                    migration.Migrate();
                // A value is changed between the two migration runs; reading it back as 5
                // afterwards shows the second run leaves already migrated settings alone.
                await settings.Update("FirmwarePollInterval", "5");
                foreach (var migration in TempDatabase.Migrations(db.Path))
                    migration.Migrate();

                // After both runs the version is 5, and the settings the migrations add hold their
                // defaults: Release branch, instruction not skipped, an empty recent download.
                Assert.Equal(5, await settings.Get<int>("SettingsDbVersion"));
                Assert.Equal(5, await settings.Get<int>("FirmwarePollInterval"));
                Assert.Equal(UpdateBranch.Release, await settings.Get<UpdateBranch>("UpdateBranch"));
                Assert.True(await settings.Get<bool>("UserDidNotSkipInstruction"));
                Assert.Equal(string.Empty, await settings.Get<string>("RecentFirmwareDownload"));
            }
        }

        [Fact]
        public async Task SettingsAreReadBackTyped()
        {
            using (var db = new TempDatabase())
            {
                var settings = new SettingsRepository(db.Context);
                await settings.Update("Language", "fr-FR");
                // The bool is stored as its ToString text and Get<bool> parses it back.
                await settings.Update("AutoUpdate", false.ToString());
                await settings.Update("UpdateBranch", "Beta");

                Assert.Equal("fr-FR", await settings.Get<string>("Language"));
                Assert.False(await settings.Get<bool>("AutoUpdate"));
                Assert.Equal(UpdateBranch.Beta, await settings.Get<UpdateBranch>("UpdateBranch"));
            }
        }

        [Fact]
        public async Task LicenceRecordIsStoredReadBackAndFound()
        {
            using (var db = new TempDatabase())
            {
                var licenses = new LicenseRepository(db.Context);
                // LicenseExist and IsGlobalLicensed are awaited, so each is a Task that queries
                // the table when read.
                Assert.False(await licenses.LicenseExist);

                await licenses.Create(new LicenseRecord { Key = "KEY1" });

                Assert.True(await licenses.Exist("KEY1"));
                Assert.False(await licenses.Exist("KEY2"));
                Assert.True(await licenses.LicenseExist);
                Assert.False(await licenses.IsGlobalLicensed);
                var record = Assert.Single(await licenses.GetAll());
                Assert.Equal("KEY1", record.Key);
                // The record was created without UsedDate, so it keeps DateTime's default,
                // MinValue.
                Assert.Equal(DateTime.MinValue, record.UsedDate);
            }
        }

        [Fact]
        public async Task IsLicensedFollowsTheRecordRules()
        {
            using (var db = new TempDatabase())
            {
                var licenses = new LicenseRepository(db.Context);
                var firmware = new Firmware { Device = "RapidcountT200R1Device", Version = 1.2m };
                // No record at all means no firmware is licensed.
                Assert.False(await licenses.IsLicensed(firmware));

                await licenses.Create(new LicenseRecord { Key = "KEY1" });
                // An unused key licenses this firmware.
                Assert.True(await licenses.IsLicensed(firmware));

                await licenses.Update(new LicenseRecord { Key = "KEY1", UsedDate = DateTime.Now, FirmwareName = firmware.Device, FirmwareVersion = firmware.Version });
                // Once the key is marked used for T200R1 1.2, that same firmware is no longer
                // licensed, but version 1.3 of the same device is, while another device is not.
                Assert.False(await licenses.IsLicensed(firmware));
                Assert.True(await licenses.IsLicensed(new Firmware { Device = firmware.Device, Version = 1.3m }));
                Assert.False(await licenses.IsLicensed(new Firmware { Device = "RapidcountT250R1Device", Version = 1.3m }));
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("abcdefghijklmnopqrstuvwx")]
        [InlineData("123456789012345678901234")]
        public async Task InvalidLicenceKeyIsRefusedAndNotStored(string key)
        {
            using (var db = new TempDatabase())
            {
                var licenses = new LicenseRepository(db.Context);
                var model = new SettingsModel(new SettingsRepository(db.Context), licenses);

                // AddLicense runs only if ValidateKey accepts the key; for an empty key, 24
                // letters or 24 digits it refuses, so nothing is stored.
                if (await model.ValidateKey(key))
                    await model.AddLicense(key);

                Assert.False(await model.ValidateKey(key));
                Assert.Empty(await licenses.GetAll());
            }
        }

        [Fact]
        public void ProxyLoggerHandsEachLineToEveryLogger()
        {
            var first = new RecordingLogger();
            var second = new RecordingLogger();
            // A null sits between the two loggers; WriteLine must pass over it and still reach the
            // second.
            var proxy = new ProxyLogger(first, null, second);

            proxy.WriteLine(LogLevel.Info, "started");
            proxy.WriteLine(LogLevel.Error, "failed", new InvalidOperationException());

            foreach (var logger in new[] { first, second })
            {
                Assert.Equal(2, logger.Lines.Count);
                // Only the end of each line is compared, so whatever the logger puts before the
                // message does not matter.
                Assert.EndsWith("started", logger.Lines[0]);
                Assert.EndsWith("failed", logger.Lines[1]);
            }
        }

        [Fact]
        public void StartFileWithoutAFolderIsCreatedInTheCurrentOne()
        {
            var name = Path.GetRandomFileName();
            // The name has no folder part, so the action writes the file into the current
            // directory.
            Helper.FileHelper.CreateIfNotExist(name, () => File.WriteAllText(name, "data"));

            Assert.True(File.Exists(name));
            File.Delete(name);
        }
    }
}
