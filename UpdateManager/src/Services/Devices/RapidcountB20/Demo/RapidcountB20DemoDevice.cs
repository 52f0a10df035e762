/*
 * Simulated B20 device that needs no licence and borrows its picture from a real B20 device built
 * with no boards.
 */
namespace UpdateManager.Services.Devices.RapidcountB20.Demo
{
    using System.Collections.Generic;
    using System.Drawing;
    
    [LicenseConstraint(UseLicense = false)]
    public class RapidcountB20DemoDevice : DeviceBase<RapidcountB20DemoComponents>
    {
        private readonly IDevice<IDeviceComponent> _device;
        
        public RapidcountB20DemoDevice(IEnumerable<RapidcountB20DemoComponents> boards)
            : base(boards)
        {
            _device = new RapidcountB20Device(null);
        }

        /// <summary>
        /// Delegates to the real device, so both show the same picture.
        /// </summary>
        public override Image Image => _device.Image;
    }
}
