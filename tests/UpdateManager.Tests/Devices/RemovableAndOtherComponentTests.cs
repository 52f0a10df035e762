using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Ionic.Zip;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Devices;
using UpdateManager.Services.Devices.RapidcountT200R2.Demo;
using UpdateManager.Services.Devices.RapidcountX500R2.Removable;
using UpdateManager.Services.Devices.Removable.RapidcountX300P;
using UpdateManager.Services.Devices.RenroraSt150;
using UpdateManager.Services.Devices.RsScaleR1;
using UpdateManager.Services.Devices.SharedComponents;
using Xunit;

namespace UpdateManager.Tests.Devices
{
    /// <summary>The removable-target mechanisms over a temp folder, the RS scale on its driver's stand-in, and a demo board.</summary>
    public class RemovableAndOtherComponentTests
    {
        /// <summary>
        /// Each test gets a new instance, so the shared services are ensured before every test.
        /// </summary>
        public RemovableAndOtherComponentTests()
        {
            TestServices.Ensure();
        }

        /// <summary>A removable target that is a folder: formatting empties it, eject only checks it.</summary>
        private sealed class FolderTarget : RemovableDataAdapter
        {
            /// <summary>
            /// Set to make FormatDrive fail, for the tests of an unformattable target.
            /// </summary>
            public bool Unformattable { get; set; }

            public override bool FormatDrive(string fileSystem, bool quickFormat, int clusterSize, string label = "", bool enableCompression = false)
            {
                if (Unformattable)
                    return false;
                // Formatting deletes every entry of the folder, subfolders with all their
                // contents.
                foreach (var entry in new DirectoryInfo(TargetDrive).GetFileSystemInfos())
                {
                    if (entry is DirectoryInfo directory)
                        directory.Delete(true);
                    else
                        entry.Delete();
                }
                return true;
            }

            /// <summary>
            /// Eject succeeds only while the target folder still exists.
            /// </summary>
            public override bool Eject() => Directory.Exists(TargetDrive);
        }

        /// <summary>
        /// Each call makes a new folder with a random name under the temp path.
        /// </summary>
        private static string TempFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        [Fact]
        public async Task FileCopyPutsTheFirmwareOnTheFormattedTarget()
        {
            var target = TempFolder();
            File.WriteAllText(Path.Combine(target, "old.txt"), "old");
            var image = FirmwareBuilder.Image(64);
            var firmware = FirmwareBuilder.With("RapidcountX500R2RemovableDevice", "RapidcountX500R2RemovableMainboard", image, "FW12");
            // An unrelated component is put first; the update still writes the right image, so the
            // board finds its component by name, not by position.
            firmware.Components = new[] { new FirmwareComponent { Name = "OtherBoard", Reference = "OTHER" }, firmware.Components[0] };

            var (result, progress) = await TestServices.Run(new RapidcountX500R2RemovableMainboard(), firmware, new FolderTarget { TargetDrive = target });

            Assert.Equal(UpdateResultStatus.Success, result.Result);
            Assert.Equal(100, progress.Last);
            Assert.Equal(image, File.ReadAllBytes(target + @"\AIN\FW12.AIN"));
            // old.txt being gone shows the target was formatted before the copy.
            Assert.False(File.Exists(Path.Combine(target, "old.txt")));

            // The drive list offers only drives above the device's minimum medium size.
            var device = new RapidcountX500R2RemovableDevice(new RapidcountX500R2RemovableComponents[0]);
            // 1L << 30 is 1,073,741,824 bytes: a medium of exactly that size gives 0 and one byte
            // more gives 1, so the size must be strictly greater.
            Assert.Equal(0, device.ExecutePreconditions(new object[] { 1L << 30 }));
            Assert.Equal(1, device.ExecutePreconditions(new object[] { (1L << 30) + 1 }));
        }

        [Fact]
        public async Task FileCopyRefusesAReferenceThatIsNoPlainFileNameAnEmptyComponentOrAnUnformattableTarget()
        {
            // The reference "../FW12" holds a folder part, so the copy is refused.
            var (result, _) = await TestServices.Run(new RapidcountX500R2RemovableMainboard(),
                FirmwareBuilder.With("RapidcountX500R2RemovableDevice", "RapidcountX500R2RemovableMainboard", FirmwareBuilder.Image(64), "../FW12"),
                new FolderTarget { TargetDrive = TempFolder() });
            Assert.Equal(UpdateResultStatus.Failed, result.Result);

            // The same target is reused for the empty component and the unformattable case.
            var target = TempFolder();
            (result, _) = await TestServices.Run(new RapidcountX500R2RemovableMainboard(),
                FirmwareBuilder.With("RapidcountX500R2RemovableDevice", "RapidcountX500R2RemovableMainboard", new byte[0], "FW12"),
                new FolderTarget { TargetDrive = target });
            Assert.Equal(UpdateResultStatus.Failed, result.Result);

            (result, _) = await TestServices.Run(new RapidcountX500R2RemovableMainboard(),
                FirmwareBuilder.With("RapidcountX500R2RemovableDevice", "RapidcountX500R2RemovableMainboard", FirmwareBuilder.Image(64), "FW12"),
                new FolderTarget { TargetDrive = target, Unformattable = true });
            Assert.Equal(UpdateResultStatus.Failed, result.Result);
        }

        [Fact]
        public async Task ArchiveUpdateExtractsThePackageOntoTheTarget()
        {
            var target = TempFolder();
            byte[] archive;
            // The package is built in memory as a zip holding one entry in a subfolder.
            using (var zip = new ZipFile())
            using (var stream = new MemoryStream())
            {
                zip.AddEntry("update/firmware.bin", new byte[] { 1, 2, 3 });
                zip.Save(stream);
                archive = stream.ToArray();
            }

            var (result, progress) = await TestServices.Run(new RenroraSt150Mainboard(),
                FirmwareBuilder.With("RenroraSt150Device", "RenroraSt150Mainboard", archive),
                new FolderTarget { TargetDrive = target });

            Assert.Equal(UpdateResultStatus.Success, result.Result);
            Assert.Equal(100, progress.Last);
            // The entry is extracted with its folder path under the target.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(target, "update", "firmware.bin")));

            (result, _) = await TestServices.Run(new RenroraSt150Mainboard(),
                FirmwareBuilder.With("RenroraSt150Device", "RenroraSt150Mainboard", archive),
                new FolderTarget { TargetDrive = TempFolder(), Unformattable = true });
            // An unformattable target fails the archive update too, so that board formats before
            // extracting.
            Assert.Equal(UpdateResultStatus.Failed, result.Result);
        }

        [Fact]
        public async Task DiskpartFormatterFormatsTheTargetVolume()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                return; // the script below stands in for diskpart, which must not format a real volume
            var folder = TempFolder();
            var log = Path.Combine(folder, "commands.txt");
            // The script logs every command it reads, answers "list volume" with a table of two
            // volumes and stops on "exit".
            File.WriteAllText(Path.Combine(folder, "diskpart.exe"), "#!/bin/sh\nwhile read -r line; do\n  echo \"$line\" >> '" + log + "'\n  case \"$line\" in\n"
                + "    'list volume') printf 'DISKPART> \\n  Volume ###  Ltr  Label  Fs\\n  ----------  ---  -----  -----\\n  Volume 9     D   DVD    UDF\\n  Volume 10    E   STICK  FAT32\\n' ;;\n"
                + "    exit) exit 0 ;;\n  esac\ndone\n");
            System.Diagnostics.Process.Start("chmod", "+x \"" + Path.Combine(folder, "diskpart.exe") + "\"").WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            // The script's folder goes first on PATH, so diskpart.exe resolves to the script.
            Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
            try
            {
                // Drive E: must map to Volume 10 by its letter, not to Volume 9 on D.
                Assert.Equal(0, await new DiskpartFormatter().FormatDrive(new RemovableDataAdapter { TargetDrive = "E:" }));
                Assert.Contains("select volume 10", File.ReadAllLines(log));
            }
            finally
            {
                // PATH is restored even when an assertion fails, so later tests are unaffected.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public async Task DiskDumpFailsWithoutAnImage()
        {
            var (result, _) = await TestServices.Run(new RapidcountX300PRemovableMainboard(),
                FirmwareBuilder.With("RapidcountX300PRemovableDevice", "RapidcountX300PRemovableMainboard", new byte[0]),
                new FolderTarget { TargetDrive = TempFolder() });

            // An empty image gives nothing to dump, and the update fails.
            Assert.Equal(UpdateResultStatus.Failed, result.Result);
        }

        /// <summary>
        /// Builds RS scale firmware for one currency: the first weight is a coin, the rest bills,
        /// numbered from 1 with texts name plus index; Currency("JPY", 7.5m, 0.9m) gives coin 1 of
        /// 7.5 with text JPY0 and bill 2 of 0.9 with text JPY1.
        /// </summary>
        private static Firmware Currency(string name, params decimal[] weights)
        {
            return new Firmware
            {
                Device = "RsScaleR1Device",
                SupportedCurrencies = new[] { name },
                Components = new[]
                {
                    new FirmwareComponent
                    {
                        Name = "RsScaleR1Mainboard",
                        Data = new FirmwareComponentData
                        {
                            Currency = weights.Select((w, i) => new FirmwareComponentDataCurrency { Type = i == 0 ? "Coin" : "Bill", Value = w, Denomination = i + 1, Text = name + i }).ToArray()
                        }
                    }
                }
            };
        }

        [Fact]
        public async Task RsScaleMainboardWritesTheThreeCurrencyProfiles()
        {
            var chf = Currency("CHF", 4.4m);
            // A display component is put before the mainboard's, which must be passed over.
            chf.Components = new[] { new FirmwareComponent { Name = "RsScaleR1Display" }, chf.Components[0] };
            // The list's position decides the profile: JPY is read back from profile 1 and CHF
            // from profile 3, with a null in the second slot.
            SimpleIoc.Default.Register<IList<Firmware>>(() => new List<Firmware> { Currency("JPY", 7.5m, 0.9m), null, chf });
            try
            {
                var progress = new ProgressLog();
                // The firmware passed in carries only the device name and no adapters are given;
                // the currencies come from the list registered in SimpleIoc.
                var result = await new RsScaleR1Mainboard().UpdateAsync(new UpdateContext(new Firmware { Device = "RsScaleR1Device" }, progress, new DataAdapterBase[0]));

                Assert.Equal(UpdateResultStatus.Success, result.Result);
                Assert.Equal(100, progress.Last);
                var scale = new rt.Devices.RsScale.RsScale();
                Assert.Equal("JPY", await scale.GetCurrencyNameAsync(1));
                Assert.Equal("CHF", await scale.GetCurrencyNameAsync(3));

                SimpleIoc.Default.Unregister<IList<Firmware>>();
                // A list of only one firmware fails the update.
                SimpleIoc.Default.Register<IList<Firmware>>(() => new List<Firmware> { Currency("USD", 5m) });
                result = await new RsScaleR1Mainboard().UpdateAsync(new UpdateContext(new Firmware { Device = "RsScaleR1Device" }, new ProgressLog(), new DataAdapterBase[0]));
                Assert.Equal(UpdateResultStatus.Failed, result.Result);
            }
            finally
            {
                // Unregistering in finally keeps the list from leaking into other tests.
                SimpleIoc.Default.Unregister<IList<Firmware>>();
            }
        }

        [Fact]
        public async Task DemoBoardSimulatesASuccessfulUpdate()
        {
            var board = new RapidcountT200R2DemoMainboard();

            // The demo board needs no firmware data and no adapter to report success at 100.
            var (result, progress) = await TestServices.Run(board, new Firmware(), null);

            Assert.Equal(UpdateResultStatus.Success, result.Result);
            Assert.Equal(100, progress.Last);
            // While it reports success, the demo board still gives CanUpdate as false.
            Assert.False(board.CanUpdate);
        }
    }
}
