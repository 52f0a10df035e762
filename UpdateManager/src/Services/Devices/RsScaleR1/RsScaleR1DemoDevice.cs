/*
 * Declares the RS scale R1 demo device. It passes its boards to DeviceBase, shows the RsScaleR1
 * image, and does not override IsRemovable.
 */
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.RsScaleR1
{
	[LicenseConstraint(UseLicense=false)]
	public class RsScaleR1DemoDevice : DeviceBase<RsScaleR1DemoComponents>
	{
        public RsScaleR1DemoDevice(IEnumerable<RsScaleR1DemoComponents> boards) : 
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
