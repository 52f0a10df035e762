/*
 * Real S85R2 device that returns the S85R2 picture from resources, which the S85R2 demo device
 * also shows; it has no LicenseConstraint.
 */
namespace UpdateManager.Services.Devices.RapidcountS85R2
{
    using System.Collections.Generic;
    using System.Drawing;
    using Properties;

    public class RapidcountS85R2Device : DeviceBase<RapidcountS85R2Components>
    {
        public RapidcountS85R2Device(IEnumerable<RapidcountS85R2Components> boards)
            : base(boards)
        {
        }

        public override Image Image => Resources.S85R2;
    }
}
