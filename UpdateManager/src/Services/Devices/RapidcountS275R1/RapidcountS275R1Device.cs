/*
 * Real S275R1 device with no LicenseConstraint, showing the shared S2xx R1 picture.
 */
namespace UpdateManager.Services.Devices.RapidcountS275R1
{
    using System.Collections.Generic;
    using System.Drawing;
    using Properties;

    public class RapidcountS275R1Device : DeviceBase<RapidcountS275R1Components>
    {
        public RapidcountS275R1Device(IEnumerable<RapidcountS275R1Components> boards) 
            : base(boards) {}

        public override Image Image => Resources.RapidcountS2xxR1;
    }
}
