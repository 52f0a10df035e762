/*
 * Makes a demo OblatraSmartPro device whose mainboard mirrors OblatraSmartProMainboard's priority
 * and steps, while the update itself runs through DemoComponent. The demo device shows the real
 * OblatraSmartProDevice's picture. The demo mainboard stores the demo status in UpdateResult and
 * returns the whole result.
 */
namespace UpdateManager.Services.Devices.OblatraSmartPro.Demo
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    public abstract class OblatraSmartProDemoComponents : DeviceComponentBase
    {
        protected OblatraSmartProDemoComponents()
        {
        }
    }

    [LicenseConstraint(UseLicense = false)]
    public class OblatraSmartProDemoDevice : DeviceBase<OblatraSmartProDemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;

        public OblatraSmartProDemoDevice(System.Collections.Generic.IEnumerable<OblatraSmartProDemoComponents> boards)
            : base(boards)
        {
            // The boards are null, because this instance only serves as the source of Image.
            _device = new OblatraSmartProDevice(null);
        }
        public override System.Drawing.Image Image => _device.Image;
    }

    public class OblatraSmartProDemoMainboard : OblatraSmartProDemoComponents
    {
        public OblatraSmartProDemoMainboard()
        {
            // A new OblatraSmartProMainboard supplies Priority 0 and its three Descriptors.
            DeviceComponentBase copyFrom = new OblatraSmartProMainboard();
            Priority = copyFrom.Priority;
            Descriptors = copyFrom.Descriptors;
        }
        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            var result = await new DemoComponent().UpdateAsync(context);
            // The component keeps only the status, and callers get the full result.
            UpdateResult = result.Result;
            return result;
        }
    }
}
