/*
 * Real Compact device, marked UseLicense = false, that hands its boards to DeviceBase and returns
 * the Compact picture from resources; the Compact demo device shows this same Image.
 */
namespace UpdateManager.Services.Devices.RapidcountCompact
{
    using System.Collections.Generic;
    using System.Drawing;
    using Properties;
    
    [LicenseConstraint(UseLicense = false)]
    public class RapidcountCompactDevice : DeviceBase<RapidcountCompactComponents>
    {
        public RapidcountCompactDevice(IEnumerable<RapidcountCompactComponents> boards)
            : base(boards)
        {
        }

        public override Image Image => Resources.Compact;
    }
}
