/*
 * Real T200R1 device with the T-family picture it shares with the T100 device; the T200R1 demo
 * device forwards this Image.
 */
namespace UpdateManager.Services.Devices.RapidcountT200R1
{
    using System.Collections.Generic;
    using System.Drawing;
    using Properties;

    public class RapidcountT200R1Device : DeviceBase<RapidcountT200R1Components>
    {
        public RapidcountT200R1Device(IEnumerable<RapidcountT200R1Components> boards)
            : base(boards)
        {
        }

        public override Image Image => Resources.TFamily;
    }
}
