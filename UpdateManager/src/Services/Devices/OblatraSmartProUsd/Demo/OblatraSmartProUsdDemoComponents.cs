/*
 * Makes a demo OblatraSmartProUsd device. Its mainboard takes Priority 0 and the reused
 * OblatraSmartPro steps from a new OblatraSmartProUsdMainboard, runs DemoComponent for the update,
 * and keeps the status in UpdateResult. The device borrows the real device's picture, which is
 * Resources.OblatraSmartPro.
 */
namespace UpdateManager.Services.Devices.OblatraSmartProUsd.Demo
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    public abstract class OblatraSmartProUsdDemoComponents : DeviceComponentBase
    {
        protected OblatraSmartProUsdDemoComponents()
        {
        }
    }

    [LicenseConstraint(UseLicense = false)]
    public class OblatraSmartProUsdDemoDevice : DeviceBase<OblatraSmartProUsdDemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;

        public OblatraSmartProUsdDemoDevice(System.Collections.Generic.IEnumerable<OblatraSmartProUsdDemoComponents> boards)
            : base(boards)
        {
            // The boards are null, because the instance exists only to supply Image.
            _device = new OblatraSmartProUsdDevice(null);
        }
        public override System.Drawing.Image Image => _device.Image;
    }

    public class OblatraSmartProUsdDemoMainboard : OblatraSmartProUsdDemoComponents
    {
        public OblatraSmartProUsdDemoMainboard()
        {
            DeviceComponentBase copyFrom = new OblatraSmartProUsdMainboard ();
            Priority = copyFrom.Priority;
            Descriptors = copyFrom.Descriptors;
        }
        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            var result = await new DemoComponent().UpdateAsync(context);
            // The status stays on the component and the full result is returned.
            UpdateResult = result.Result;
            return result;
        }
    }
}
