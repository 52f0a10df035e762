using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.OblatraSmartPro
{
    /// <summary>
    /// OblatraSmartPro device built from its component boards, with its own image.
    /// </summary>
    public class OblatraSmartProDevice : DeviceBase<OblatraSmartProComponents>
    {
        public OblatraSmartProDevice(IEnumerable<OblatraSmartProComponents> boards)
            : base(boards)
        {
        }

        public override Image Image
        {
            get { return Properties.Resources.OblatraSmartPro; }
        }
    }
}
