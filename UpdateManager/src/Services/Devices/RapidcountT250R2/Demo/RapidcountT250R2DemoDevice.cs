/*
 * The empty RapidcountT250R2DemoComponents type groups the demo boards, and the device is marked
 * UseLicense = false. The device takes its image from a real RapidcountT250R2Device.
 */
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.RapidcountT250R2.Demo
{
    public abstract class RapidcountT250R2DemoComponents : DeviceComponentBase
    { }

    [LicenseConstraint(UseLicense = false)]
    public class RapidcountT250R2DemoDevice : DeviceBase<RapidcountT250R2DemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;

        public RapidcountT250R2DemoDevice(IEnumerable<RapidcountT250R2DemoComponents> boards) : base(boards)
        {
            // Built with null boards only so that its Image can be read; nothing else in this
            // class uses it.
            _device = new RapidcountT250R2Device(null);
        }

        public override Image Image => _device.Image;
    }
}
