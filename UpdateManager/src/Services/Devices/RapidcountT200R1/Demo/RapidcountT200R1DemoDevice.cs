/*
 * Demo T200R1 device, marked UseLicense = false, that forwards Image from a real T200R1 device
 * built inside it and so shows the T-family picture.
 */
namespace UpdateManager.Services.Devices.RapidcountT200R1.Demo
{
    using System.Collections.Generic;
    using System.Drawing;
    
    [LicenseConstraint(UseLicense = false)]
    public class RapidcountT200R1DemoDevice : DeviceBase<RapidcountT200R1DemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;
        
        public RapidcountT200R1DemoDevice(IEnumerable<RapidcountT200R1DemoComponents> boards)
            : base(boards)
        {
            // Only Image is read from this instance, so it is given null boards.
            _device = new RapidcountT200R1Device(null);
        }

        public override Image Image => _device.Image;
    }
}
