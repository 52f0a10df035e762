using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;
using CommonServiceLocator;
using UpdateManager.Data;
using UpdateManager.Services.Devices;
using UpdateManager.Services.Repositories;

namespace UpdateManager.Models
{
    /// <summary>
    /// The chosen firmware's details, and whether its update may go on: a device whose
    /// LicenseConstraintAttribute asks for a licence needs a global licence or a stored licence
    /// for the firmware.
    /// </summary>
    public class FirmwareDetailModel
    {
        private readonly ILicenseRepository _licenseRepository;

        public FirmwareDetailModel(ILicenseRepository licenseRepository)
        {
            _licenseRepository = licenseRepository;
        }

        public Firmware Firmware => ServiceLocator.Current.GetInstance<Firmware>();

        public string Description => Firmware?.Descriptions.InLanguage(CultureInfo.CurrentUICulture);

        public static bool NeedsLicense(IDevice<IDeviceComponent> device)
        {
            return device.GetType().GetCustomAttribute<LicenseConstraintAttribute>()?.UseLicense == true;
        }

        public async Task<bool> IsUpdateAllowed(IDevice<IDeviceComponent> device, Firmware firmware)
        {
            if (!NeedsLicense(device))
                return true;

            return await _licenseRepository.IsGlobalLicensed || await _licenseRepository.IsLicensed(firmware);
        }
    }
}
