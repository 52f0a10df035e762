/*
 * Demo device made of T275R1 demo boards. It carries a LicenseConstraint with UseLicense set to
 * false and shows the real T275R1 device's image.
 */
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.RapidcountT275R1.Demo
{
    [LicenseConstraint (UseLicense = false)]
    public class RapidcountT275R1DemoDevice : DeviceBase<RapidcountT275R1DemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;

        public RapidcountT275R1DemoDevice(IEnumerable<RapidcountT275R1DemoComponents> boards) : base(boards)
        {
            // The inner device is built with a null board list and is used here only to supply
            // Image.
            _device = new RapidcountT275R1Device(null);
         }

        public override Image Image { get { return _device.Image; } }
    }
}
