/*
 * Defines the removable X300P device. It shows the X_300_P image and reports itself as removable,
 * but unlike the X400 and T575 removable devices it has no ExecutePreconditions override.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.Removable.RapidcountX300P
{
    public class RapidcountX300PRemovableDevice : DeviceBase<RapidcountX300PRemovableComponents>
    {
        public RapidcountX300PRemovableDevice(IEnumerable<RapidcountX300PRemovableComponents> boards) : base(boards)
        {
        }


        public override Image Image { get { return Resources.X_300_P; } }

        public override bool IsRemovable { get { return true; } }
    }
}
