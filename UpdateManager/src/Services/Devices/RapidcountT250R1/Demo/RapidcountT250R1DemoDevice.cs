/*
 * The empty RapidcountT250R1DemoComponents type groups the demo boards, and the device is marked
 * UseLicense = false. The device takes its image from a real RapidcountT250R1Device.
 */
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.RapidcountT250R1.Demo
{
    public abstract class RapidcountT250R1DemoComponents : DeviceComponentBase
    { }

    [LicenseConstraint(UseLicense = false)]
    public class RapidcountT250R1DemoDevice : DeviceBase<RapidcountT250R1DemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;

        public RapidcountT250R1DemoDevice(IEnumerable<RapidcountT250R1DemoComponents> boards) : base(boards)
        {
            // Built with null boards only so that its Image can be read; nothing else in this
            // class uses it.
            _device = new RapidcountT250R1Device(null);
        }

        public override Image Image => _device.Image;
    }
}
