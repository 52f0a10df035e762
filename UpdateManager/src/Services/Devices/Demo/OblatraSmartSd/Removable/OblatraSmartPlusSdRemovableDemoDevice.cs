/*
 * Declares the OblatraSmart Plus removable-card demo device and the abstract board base it is
 * typed on. The device passes its boards to DeviceBase, shows a fixed product image and reports
 * itself removable.
 */
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.Demo.OblatraSmartSd.Removable
{
	/// <summary>
	/// This base only narrows which boards the device's constructor accepts, since DeviceBase takes
	/// an IEnumerable of this type.
	/// </summary>
	public abstract class OblatraSmartPlusSdRemovableDemoComponents : SharedComponents.DiskDumpComponentBase
    {
        protected OblatraSmartPlusSdRemovableDemoComponents() : 
			base()
		{
		}
	}
	
	[LicenseConstraint(UseLicense=false)]
	public class OblatraSmartPlusSdRemovableDemoDevice : DeviceBase<OblatraSmartPlusSdRemovableDemoComponents>
	{
        public OblatraSmartPlusSdRemovableDemoDevice(IEnumerable<OblatraSmartPlusSdRemovableDemoComponents> boards) : 
			base(boards)
		{
		}
		
		public override Image Image
		{
			get
			{
				return UpdateManager.Properties.Resources.OblatraSmartPlus;
			}
		}

        public override bool IsRemovable
        {
            get
            {
                return true;
            }
        }
	}
}
