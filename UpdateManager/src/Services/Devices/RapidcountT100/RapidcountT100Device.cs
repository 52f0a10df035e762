/*
 * Real T100 device showing the T-family picture, which the T200R1 device also uses; it has no
 * LicenseConstraint.
 */
namespace UpdateManager.Services.Devices.RapidcountT100
{
    using System.Collections.Generic;
    using System.Drawing;
    using Properties;

    public class RapidcountT100Device : DeviceBase<RapidcountT100Components>
    {
        public RapidcountT100Device(IEnumerable<RapidcountT100Components> boards) 
            : base(boards)
        {
        }

        public override Image Image => Resources.TFamily;
    }
}
