/*
 * Makes a demo OblatraSmartPlus device whose mainboard copies the real mainboard's priority and
 * process steps but runs DemoComponent in place of the real update. The demo device takes its
 * picture from a real OblatraSmartPlusDevice. The demo mainboard keeps the run's status in
 * UpdateResult before returning the result.
 */
namespace UpdateManager.Services.Devices.OblatraSmartPlus.Demo
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    public abstract class OblatraSmartPlusDemoComponents : DeviceComponentBase
    {
        protected OblatraSmartPlusDemoComponents()
        {
        }
    }

    [LicenseConstraint(UseLicense = false)]
    public class OblatraSmartPlusDemoDevice : DeviceBase<OblatraSmartPlusDemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;

        public OblatraSmartPlusDemoDevice(System.Collections.Generic.IEnumerable<OblatraSmartPlusDemoComponents> boards)
            : base(boards)
        {
            // This real device is built with null boards only so that Image can be read from it.
            _device = new OblatraSmartPlusDevice(null);
        }
        public override System.Drawing.Image Image => _device.Image;
    }

    public class OblatraSmartPlusDemoMainboard : OblatraSmartPlusDemoComponents
    {
        public OblatraSmartPlusDemoMainboard()
        {
            // A new real mainboard supplies Priority 0 and its three Descriptors.
            DeviceComponentBase copyFrom = new OblatraSmartPlusMainboard();
            Priority = copyFrom.Priority;
            Descriptors = copyFrom.Descriptors;
        }
        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            var result = await new DemoComponent().UpdateAsync(context);
            // The component keeps only the status, and the full result object goes back to the
            // caller.
            UpdateResult = result.Result;
            return result;
        }
    }
}
