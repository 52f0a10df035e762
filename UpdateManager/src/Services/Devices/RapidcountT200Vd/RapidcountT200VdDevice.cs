/*
 * The device takes its T200Vd boards from the caller and passes them unchanged to DeviceBase. It
 * shows the TFamily image.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT200Vd
{
    public class RapidcountT200VdDevice : DeviceBase<RapidcountT200VdComponents>
    {
        public RapidcountT200VdDevice(IEnumerable<RapidcountT200VdComponents> boards) : base(boards) { }

        public override Image Image => Resources.TFamily;
    }
}
