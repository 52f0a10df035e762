/*
 * Demo S275R1 device, marked UseLicense = false, that shows the same S2xx R1 picture as the S225R1
 * devices.
 */
namespace UpdateManager.Services.Devices.RapidcountS275R1.Demo
{
    using System.Collections.Generic;
    using System.Drawing;
    using Properties;

    [LicenseConstraint(UseLicense = false)]
    public class RapidcountS275R1DemoDevice : DeviceBase<RapidcountS275R1DemoComponents>
    {
        public RapidcountS275R1DemoDevice(IEnumerable<RapidcountS275R1DemoComponents> boards) 
            : base(boards) 
        { 
        }

        public override Image Image => Resources.RapidcountS2xxR1;
    }
}
