/*
 * The device takes T225R1 boards from the caller and hands them to DeviceBase. It shows the
 * TFamily image, which the demo device also reads.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT225R1
{
    public class RapidcountT225R1Device : DeviceBase<RapidcountT225R1Components>
    {
        public RapidcountT225R1Device(IEnumerable<RapidcountT225R1Components> boards) : base(boards) { }

        public override Image Image => Resources.TFamily;
    }
}
