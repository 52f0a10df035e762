using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.Oblatra460Update
{
    /// <summary>
    /// The device groups its Oblatra460UpdateComponents and shows the Oblatra460Update resource image.
    /// </summary>
    public class Oblatra460UpdateDevice : DeviceBase<Oblatra460UpdateComponents>
    {
        public Oblatra460UpdateDevice(IEnumerable<Oblatra460UpdateComponents> boards) : base(boards)
        {
        }

        public override Image Image => Properties.Resources.Oblatra460Update;
    }
}
