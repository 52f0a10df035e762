/*
 * Defines the removable X300PVb device. It shows the X_300_P image, reports itself as removable
 * and adds no precondition check of its own.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.Removable.RapidcountX300PVb
{
    public class RapidcountX300PVbRemovableDevice : DeviceBase<RapidcountX300PVbRemovableComponents>
    {
        public RapidcountX300PVbRemovableDevice(IEnumerable<RapidcountX300PVbRemovableComponents> boards) : base(boards)
        {
        }


        public override Image Image { get { return Resources.X_300_P; } }

        public override bool IsRemovable { get { return true; } }
    }
}
