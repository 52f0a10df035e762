/*
 * Finds firmware packages for the registered device and publishes the ones the user chooses.
 * SearchFirmwareFiles reads every XML file in the firmware folder on a background task and
 * validates it against a schema from the resources. It deserializes each valid file, keeps the
 * packages whose device name matches, and refills Firmwares ordered by version. RegisterFirmware
 * puts the user's choice into the SimpleIoc container, where it is later resolved by type through
 * the service locator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Schema;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using UpdateManager.Data;
using UpdateManager.Properties;
using UpdateManager.Services.Devices;
using UpdateManager.Services.EntitySerializer;
using UpdateManager.Services.Logger;

namespace UpdateManager.Models
{
    /// <summary>
    /// The firmware packages (*.xml) in the firmware folder that are meant for the chosen device
    /// and pass the shipped schema; a demo device is offered its real device's packages.
    /// </summary>
    public class FirmwareSelectionModel
    {
        private readonly string _firmwareDirectory;

        public ObservableCollection<FirmwareSelectionInfo> Firmwares { get; } = new ObservableCollection<FirmwareSelectionInfo>();

        public FirmwareSelectionInfo SelectedFirmwareInfo { get; set; }

        public string DeviceName => Device?.Name;

        /// <summary>
        /// IsRegistered is checked first so that, when no device has been chosen yet, this gives
        /// null rather than asking the locator for an unregistered type.
        /// </summary>
        private static IDevice<IDeviceComponent> Device => SimpleIoc.Default.IsRegistered<IDevice<IDeviceComponent>>()
            ? ServiceLocator.Current.GetInstance<IDevice<IDeviceComponent>>()
            : null;

        /// <summary>
        /// The default folder is common application data\company\application\firmware, with the two
        /// names taken from the resources.
        /// </summary>
        [PreferredConstructor]
        public FirmwareSelectionModel()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Resources.WorkingDirCompany, Resources.WorkingDirApplication, "firmware"))
        {
        }

        public FirmwareSelectionModel(string firmwareDirectory)
        {
            _firmwareDirectory = firmwareDirectory;
        }

        public async Task SearchFirmwareFiles()
        {
            // The device name and culture are read before the background task starts, and
            // Firmwares is only changed after the await, back on the calling context.
            var deviceName = DeviceName;
            var culture = CultureInfo.CurrentUICulture;
            // ToList runs the lazy FindFirmwares on the pool thread; without it the files would be
            // read only when the caller enumerated the result.
            var found = await Task.Run(() => FindFirmwares(deviceName).ToList());

            Firmwares.Clear();
            // Sorts in ascending decimal order, so 1.2 comes before 1.23.
            foreach (var firmware in found.OrderBy(x => x.Version))
            {
                Firmwares.Add(new FirmwareSelectionInfo
                {
                    Content = firmware,
                    Label = firmware.SupportedCurrencies?.FirstOrDefault() ?? firmware.Category,
                    LabelVersion = "V " + firmware.Version.ToString(CultureInfo.InvariantCulture),
                    LabelDescription = firmware.Descriptions.InLanguage(culture)
                });
            }
        }

        private IEnumerable<Firmware> FindFirmwares(string deviceName)
        {
            // No device or no folder gives an empty result.
            if (deviceName == null || !Directory.Exists(_firmwareDirectory))
                yield break;

            var logger = ServiceLocator.Current.GetInstance<ILogger>();
            var schemas = new XmlSchemaSet();
            using (var schema = new MemoryStream(Resources.firmware_1_0_schema))
                schemas.Add(null, XmlReader.Create(schema));

            foreach (var file in Directory.GetFiles(_firmwareDirectory, "*.xml"))
            {
                try
                {
                    // Reading to the end makes the validating reader check the whole file; a
                    // malformed or non-conforming file throws here, and the exception is logged
                    // and the file skipped.
                    using (var reader = XmlReader.Create(file, new XmlReaderSettings { Schemas = schemas, ValidationType = ValidationType.Schema }))
                        while (reader.Read())
                        {
                        }
                }
                catch (Exception e) when (e is XmlException || e is XmlSchemaException)
                {
                    logger.WriteLine(LogLevel.Error, $"Firmware package {file} does not match the schema.", e);
                    continue;
                }

                // Deserialize may give null, and such files are skipped.
                var firmware = new XmlEntitySerializer(file, logger).Deserialize<Firmware>();
                // A demo device also gets its real device's packages; for example, SmartDemoDevice
                // also matches packages for SmartDevice.
                if (firmware != null && (firmware.Device == deviceName || firmware.Device == deviceName.Replace("DemoDevice", "Device")))
                {
                    // Only the file name is kept, without the folder.
                    firmware.FileName = Path.GetFileName(file);
                    yield return firmware;
                }
            }
        }

        /// <summary>
        /// Registers the chosen firmware for the update.
        /// </summary>
        public void RegisterFirmware(Firmware firmware)
        {
            // Unregistering first lets a new choice replace an earlier one.
            if (SimpleIoc.Default.IsRegistered<Firmware>())
                SimpleIoc.Default.Unregister<Firmware>();
            // The factory returns this same instance on every resolution, including when it is
            // null.
            SimpleIoc.Default.Register(() => firmware);
        }

        /// <summary>
        /// Registers the firmware of each RS scale profile, null where a profile keeps its own, and
        /// the first of them as the update's firmware.
        /// </summary>
        public void RegisterFirmware(IList<Firmware> firmwares)
        {
            if (SimpleIoc.Default.IsRegistered<IList<Firmware>>())
                SimpleIoc.Default.Unregister<IList<Firmware>>();
            SimpleIoc.Default.Register(() => firmwares);
            // The first non-null entry becomes the single firmware; when every entry is null, null
            // is registered.
            RegisterFirmware(firmwares.FirstOrDefault(x => x != null));
        }
    }
}
