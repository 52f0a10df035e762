/*
 * Demo S225R1 device, marked UseLicense = false, that returns the shared S2xx R1 picture straight
 * from resources rather than through a real device object.
 */
using UpdateManager.Properties;
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.RapidcountS225R1.Demo
{
    [LicenseConstraint(UseLicense = false)]
    public class RapidcountS225R1DemoDevice : DeviceBase<RapidcountS225R1DemoComponents>
    {
        public RapidcountS225R1DemoDevice(IEnumerable<RapidcountS225R1DemoComponents> boards) 
            : base(boards) { }

        public override Image Image => Resources.RapidcountS2xxR1;
    }
}
