/*
 * The empty RapidcountT225R1DemoComponents type groups the demo boards, and the device is marked
 * UseLicense = false. The device takes its image from a real RapidcountT225R1Device.
 */
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.RapidcountT225R1.Demo
{
    public abstract class RapidcountT225R1DemoComponents : DeviceComponentBase
    { }

    [LicenseConstraint(UseLicense = false)]
    public class RapidcountT225R1DemoDevice : DeviceBase<RapidcountT225R1DemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;

        public RapidcountT225R1DemoDevice(IEnumerable<RapidcountT225R1DemoComponents> boards) : base(boards)
        {
            // Built with null boards only so that its Image can be read; nothing else in this
            // class uses it.
            _device = new RapidcountT225R1Device(null);
        }

        public override Image Image => _device.Image;
    }
}
