/*
 * The device takes T250R1 boards from the caller and hands them to DeviceBase. It shows the
 * TFamily image, which the demo device also reads.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT250R1
{
    public class RapidcountT250R1Device : DeviceBase<RapidcountT250R1Components>
    {
        public RapidcountT250R1Device(IEnumerable<RapidcountT250R1Components> boards) : base(boards) { }

        public override Image Image => Resources.TFamily;
    }
}
