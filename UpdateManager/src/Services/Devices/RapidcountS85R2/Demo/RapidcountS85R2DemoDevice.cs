/*
 * Demo S85R2 device, marked UseLicense = false, that forwards Image from a real S85R2 device built
 * inside it, so both devices show the same picture.
 */
namespace UpdateManager.Services.Devices.RapidcountS85R2.Demo
{
    using System.Collections.Generic;
    using System.Drawing;
    
    [LicenseConstraint(UseLicense = false)]
    public class RapidcountS85R2DemoDevice : DeviceBase<RapidcountS85R2DemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;
        
        public RapidcountS85R2DemoDevice(IEnumerable<RapidcountS85R2DemoComponents> boards)
            : base(boards)
        {
            // Null boards are enough, since only Image is read from this instance.
            _device = new RapidcountS85R2Device(null);
        }

        public override Image Image => _device.Image;
    }
}
