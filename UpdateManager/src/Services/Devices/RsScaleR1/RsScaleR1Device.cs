/*
 * Declares the RS scale R1 device. It passes its boards to DeviceBase, shows the RsScaleR1 image,
 * and overrides neither IsRemovable nor ExecutePreconditions.
 */
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.RsScaleR1
{
	[LicenseConstraint(UseLicense=false)]
	public class RsScaleR1Device : DeviceBase<RsScaleR1Components>
    {
        public RsScaleR1Device(IEnumerable<RsScaleR1Components> boards) : 
            base(boards)
		{
		}

        public override Image Image
        {
            get
            {
                return UpdateManager.Properties.Resources.RsScaleR1;
            }
        }
    }
}
