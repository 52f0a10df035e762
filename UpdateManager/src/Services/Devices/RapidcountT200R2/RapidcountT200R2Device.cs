/*
 * The device takes its boards from the caller and passes them unchanged to DeviceBase. It shows
 * the shared TFamily resource image.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT200R2
{
    public class RapidcountT200R2Device : DeviceBase<RapidcountT200R2Components>
    {
        public RapidcountT200R2Device(IEnumerable<RapidcountT200R2Components> boards) : base(boards)
        { }

        public override Image Image => Resources.TFamily;
    }
}
