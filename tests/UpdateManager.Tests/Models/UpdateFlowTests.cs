/*
 * Runs the update flow's models the way the pages drive them. The chosen device and firmware are
 * put into the SimpleIoc default container, then the firmware selection, detail, component-update
 * and port-selection models are run against them and their results checked. The constructor makes
 * sure the service locator and logger exist. Dispose removes the device and firmware registrations
 * so no test sees another's choice. Tests that touch licences use a TempDatabase, and the serial
 * port reaches the adapter factory through the string registered under the
 * "ManualSerialPortSelection" key, which each test unregisters in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Models;
using UpdateManager.Services.Devices;
using UpdateManager.Services.Devices.Oblatra460Update;
using UpdateManager.Services.Devices.RapidcountT200R1;
using UpdateManager.Services.Devices.RapidcountT200R2.Demo;
using UpdateManager.Services.Repositories;
using Xunit;

namespace UpdateManager.Tests.Models
{
    /// <summary>
    /// The update flow's models as the pages use them: the chosen device and firmware are
    /// registered as the verification and selection pages register them.
    /// </summary>
    public class UpdateFlowTests : IDisposable
    {
        public UpdateFlowTests()
        {
            TestServices.Ensure();
        }

        /// <summary>
        /// Unregisters any earlier instance of T first, so a test can put its own device or
        /// firmware in place of one left by another test; the registered factory hands back this
        /// one instance.
        /// </summary>
        private static void Register<T>(T instance) where T : class
        {
            if (SimpleIoc.Default.IsRegistered<T>())
                SimpleIoc.Default.Unregister<T>();
            SimpleIoc.Default.Register(() => instance);
        }

        /// <summary>
        /// xUnit builds and disposes a new class instance for each test, so this leaves every test
        /// starting without a chosen device or firmware.
        /// </summary>
        public void Dispose()
        {
            SimpleIoc.Default.Unregister<IDevice<IDeviceComponent>>();
            SimpleIoc.Default.Unregister<Firmware>();
        }

        /// <summary>
        /// Package template where {0} is the device type name and {1} the version, which also fills
        /// both descriptions; there is one supported currency and one mainboard component with
        /// fixed data.
        /// </summary>
        private const string Package = @"<?xml version=""1.0"" encoding=""utf-8""?>
<firmware version=""1.0"">
  <device>{0}</device>
  <version>{1}</version>
  <descriptions><en-GB>English {1}</en-GB><de-DE>Deutsch {1}</de-DE></descriptions>
  <supportedCurrencies><currency>EUR</currency></supportedCurrencies>
  <components><component><name>RapidcountT200R1Mainboard</name><data>AAEC</data></component></components>
</firmware>";

        [Fact]
        public async Task FirmwarePackagesOfTheChosenDeviceAreListedWhenTheyMatchTheSchema()
        {
            // The random folder gets four files: two valid packages for the chosen device, one for
            // another device and one with a broken version.
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            File.WriteAllText(Path.Combine(folder, "t200r1-1.2.xml"), string.Format(Package, "RapidcountT200R1Device", "1.2"));
            File.WriteAllText(Path.Combine(folder, "t200r1-1.1.xml"), string.Format(Package, "RapidcountT200R1Device", "1.1"));
            File.WriteAllText(Path.Combine(folder, "t250r1-1.0.xml"), string.Format(Package, "RapidcountT250R1Device", "1.0"));
            // Replace turns the version into a non-number, so this file should not be listed even
            // though its device matches.
            File.WriteAllText(Path.Combine(folder, "t200r1-broken.xml"), string.Format(Package, "RapidcountT200R1Device", "1.3").Replace("<version>1.3</version>", "<version>new</version>"));
            // A device with no components is enough here, since only its type is compared with
            // each package's <device> element.
            Register<IDevice<IDeviceComponent>>(new RapidcountT200R1Device(new RapidcountT200R1Components[0]));

            var model = new FirmwareSelectionModel(folder);
            await model.SearchFirmwareFiles();

            // Only 1.1 and 1.2 survive, expected in that order even though 1.2 was written first.
            Assert.Equal(new[] { 1.1m, 1.2m }, model.Firmwares.Select(x => x.Version));
            // The label is expected to show the package's supported currency.
            Assert.Equal("EUR", model.Firmwares[0].Label);
            Assert.Equal("t200r1-1.1.xml", model.Firmwares[0].Content.FileName);
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task LicensedDeviceUpdatesOnlyWithAStoredLicence()
        {
            using (var db = new TempDatabase())
            {
                var licenses = new LicenseRepository(db.Context);
                var model = new FirmwareDetailModel(licenses);
                var device = new RapidcountT200R1Device(new RapidcountT200R1Components[0]);
                // The same firmware is checked for a licensed device and a demo device.
                var firmware = new Firmware { Device = "RapidcountT200R1Device", Version = 1.2m };

                // With no licence record stored, the licensed device may not update, while the
                // demo device may.
                Assert.False(await model.IsUpdateAllowed(device, firmware));
                Assert.True(await model.IsUpdateAllowed(new RapidcountT200R2DemoDevice(new RapidcountT200R2DemoComponents[0]), firmware));

                // Storing any licence record turns the answer to true for the licensed device.
                await licenses.Create(new LicenseRecord { Key = "KEY1" });
                Assert.True(await model.IsUpdateAllowed(device, firmware));
            }
        }

        [Fact]
        public async Task DemoDeviceUpdateRunsToSuccess()
        {
            using (var db = new TempDatabase())
            {
                // A demo device with one mainboard; Update reads the device and firmware from the
                // container, not from its arguments.
                var device = new RapidcountT200R2DemoDevice(new RapidcountT200R2DemoComponents[] { new RapidcountT200R2DemoMainboard() });
                Register<IDevice<IDeviceComponent>>(device);
                Register(new Firmware { Device = "RapidcountT200R2Device", Version = 1.0m });
                var progress = new ProgressLog();

                var model = new ProcessComponentUpdateModel(new LicenseRepository(db.Context));
                var result = await model.Update(progress);

                Assert.Equal(UpdateResultStatus.Success, result.Result);
                Assert.Equal(UpdateResultStatus.Success, model.CurrentStatus);
                // The last progress report must reach 100.
                Assert.Equal(100, progress.Last);
                // After a successful run, no board reports that it can still update.
                Assert.All(device.Boards, board => Assert.False(board.CanUpdate));
            }
        }

        [Fact]
        public async Task FailingComponentEndsTheUpdateInItsFailureAndUsesNoLicence()
        {
            using (var db = new TempDatabase())
            {
                var licenses = new LicenseRepository(db.Context);
                await licenses.Create(new LicenseRecord { Key = "KEY1" });
                // A stored licence plus a device and firmware built for the same mainboard, so
                // only the port stops the update.
                Register<IDevice<IDeviceComponent>>(new Oblatra460UpdateDevice(new Oblatra460UpdateComponents[] { new Oblatra460UpdateMainboard() }));
                Register(FirmwareBuilderFor("Oblatra460UpdateDevice", "Oblatra460UpdateMainboard"));

                // A port that cannot be opened, so no serial device of this machine is written to.
                SimpleIoc.Default.Register(() => "/nonexistent/ttyS9", "ManualSerialPortSelection");
                var model = new ProcessComponentUpdateModel(licenses);
                UpdateResult result;
                // The finally block unregisters the keyed port even if Update throws, so a later
                // test can register its own.
                try
                {
                    result = await model.Update(new ProgressLog());
                }
                finally
                {
                    SimpleIoc.Default.Unregister<string>("ManualSerialPortSelection");
                }

                Assert.Equal(UpdateResultStatus.Failed, result.Result);
                Assert.Equal(UpdateResultStatus.Failed, model.CurrentStatus);
                // UsedDate stays at DateTime.MinValue, showing the failed update did not mark the
                // licence as used.
                Assert.Equal(DateTime.MinValue, (await licenses.GetAll()).Single().UsedDate);
            }
        }

        private static Firmware FirmwareBuilderFor(string device, string component) => Devices.FirmwareBuilder.With(device, component, Devices.FirmwareBuilder.Image(16));

        [Fact]
        public void ChosenPortIsTheOneTheAdapterFactoryOpens()
        {
            var model = new SerialPortSelectionModel { SelectedPort = "/dev/ttyS7" };
            // The factory reads SelectedPort each time it is called, so the adapter factory sees
            // the model's current choice.
            SimpleIoc.Default.Register(() => model.SelectedPort, "ManualSerialPortSelection");
            try
            {
                // For this mainboard type the factory is expected to return exactly one adapter,
                // an Rs232DataAdapter opened on the chosen port.
                var adapter = Assert.Single(DataAdapterFactory.CreateAdapter(typeof(RapidcountT200R1Mainboard), null));
                Assert.Equal("/dev/ttyS7", Assert.IsType<Rs232DataAdapter>(adapter).PortName);
            }
            finally
            {
                SimpleIoc.Default.Unregister<string>("ManualSerialPortSelection");
            }
        }
    }
}
