/*
 * Real S225R1 device that groups its boards and shows the shared S2xx R1 picture; unlike its demo,
 * it has no LicenseConstraint.
 */
using UpdateManager.Properties;
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.RapidcountS225R1
{
    public class RapidcountS225R1Device : DeviceBase<RapidcountS225R1Components>
    {
        public RapidcountS225R1Device(IEnumerable<RapidcountS225R1Components> boards) 
            : base(boards) {}

        public override Image Image => Resources.RapidcountS2xxR1;
    }
}
