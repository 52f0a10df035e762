/*
 * Simulated B40 device that needs no licence and borrows its picture from a real B40 device built
 * with no boards.
 */
namespace UpdateManager.Services.Devices.RapidcountB40.Demo
{
    using System.Collections.Generic;
    using System.Drawing;
    
    [LicenseConstraint(UseLicense = false)]
    public class RapidcountB40DemoDevice : DeviceBase<RapidcountB40DemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;
        
        public RapidcountB40DemoDevice(IEnumerable<RapidcountB40DemoComponents> boards)
            : base(boards)
        {
            _device = new RapidcountB40Device(null);
        }

        /// <summary>
        /// Delegates to the real device, so both show the same picture.
        /// </summary>
        public override Image Image => _device.Image;
    }
}
