/*
 * Compact demo device, marked UseLicense = false, that shows the real Compact picture by building
 * a real Compact device and forwarding its Image.
 */
namespace UpdateManager.Services.Devices.RapidcountCompact.Demo
{
    using System.Collections.Generic;
    using System.Drawing;
    
    [LicenseConstraint(UseLicense = false)]
    public class RapidcountCompactDemoDevice : DeviceBase<RapidcountCompactDemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;
        
        public RapidcountCompactDemoDevice(IEnumerable<RapidcountCompactDemoComponents> boards)
            : base(boards)
        {
            // It is built with null boards because this instance is only ever read for its Image.
            _device = new RapidcountCompactDevice(null);
        }

        public override Image Image => _device.Image;
    }
}
