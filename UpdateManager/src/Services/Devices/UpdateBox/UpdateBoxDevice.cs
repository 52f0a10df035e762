/*
 * UpdateBox device that needs no license check. DeviceBase assembles it from its
 * UpdateBoxComponents boards, and it shows the UpdateBox resource image.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Services.Devices.UpdateBox;

namespace UpdateManager.Services.Devices.UpdateBox
{
    [LicenseConstraint(UseLicense = false)]
  public class UpdateBoxDevice : DeviceBase<UpdateBoxComponents>
    {
        public UpdateBoxDevice(IEnumerable<UpdateBoxComponents> boards)
            : base(boards)
        {
        }

        public override Image Image
        {
            get { return Properties.Resources.UpdateBox; }
        }
    }
}
