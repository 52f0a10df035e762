using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.OblatraSmart
{
    /// <summary>
    /// OblatraSmart device built from its component boards, with its own image.
    /// </summary>
    public class OblatraSmartDevice : DeviceBase<OblatraSmartComponents>
    {
        public OblatraSmartDevice(IEnumerable<OblatraSmartComponents> boards)
            : base(boards)
        {
        }

        public override Image Image
        {
            get { return Properties.Resources.OblatraSmart; }
        }
    }
}
