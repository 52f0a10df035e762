/*
 * Simulated BC1000 device that needs no licence and borrows its picture from a real BC1000 device
 * built with no boards.
 */
namespace UpdateManager.Services.Devices.RapidcountBc1000.Demo
{
    using System.Collections.Generic;
    using System.Drawing;
    
    [LicenseConstraint(UseLicense = false)]
    public class RapidcountBc1000DemoDevice : DeviceBase<RapidcountBc1000DemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;
        
        public RapidcountBc1000DemoDevice(IEnumerable<RapidcountBc1000DemoComponents> boards)
            : base(boards)
        {
            _device = new RapidcountBc1000Device(null);
        }

        /// <summary>
        /// Delegates to the real device, so both show the same picture.
        /// </summary>
        public override Image Image => _device.Image;
    }
}
