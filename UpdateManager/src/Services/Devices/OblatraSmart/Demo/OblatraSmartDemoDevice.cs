/*
 * Demo OblatraSmart device that needs no license check. It builds a real OblatraSmartDevice with
 * null boards only to return that device's Image, so the demo and real devices show the same
 * picture.
 */
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.OblatraSmart.Demo
{
    [LicenseConstraint(UseLicense = false)]
    public class OblatraSmartDemoDevice : DeviceBase<OblatraSmartDemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;

        public OblatraSmartDemoDevice(IEnumerable<OblatraSmartDemoComponents> boards)
            : base(boards)
        {
            _device = new OblatraSmart.OblatraSmartDevice(null);
        }

        public override Image Image
        {
            get { return _device.Image; }
        }
    }
}
