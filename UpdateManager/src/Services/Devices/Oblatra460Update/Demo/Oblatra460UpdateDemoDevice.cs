/*
 * Demo device over demo components, with UseLicense false in its LicenseConstraint, that shows the
 * image of a real Oblatra460UpdateDevice built with a null board list and kept only for that
 * image.
 */
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.Oblatra460Update.Demo
{
    [LicenseConstraint(UseLicense = false)]
    public class Oblatra460UpdateDemoDevice : DeviceBase<Oblatra460UpdateDemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;

        public Oblatra460UpdateDemoDevice(IEnumerable<Oblatra460UpdateDemoComponents> boards) : base(boards)
        {
            _device = new Oblatra460UpdateDevice(null);
        }

        public override Image Image => _device.Image;
    }
}
