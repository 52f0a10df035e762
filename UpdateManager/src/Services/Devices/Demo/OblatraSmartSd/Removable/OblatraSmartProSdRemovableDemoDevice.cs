/*
 * Declares the OblatraSmart Pro removable-card demo device and the abstract board base it is typed
 * on. The device passes its boards to DeviceBase, shows the Pro product image and reports itself
 * removable.
 */
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.Demo.OblatraSmartSd.Removable
{
	/// <summary>
	/// This base only narrows which boards the device's constructor accepts, since DeviceBase takes
	/// an IEnumerable of this type.
	/// </summary>
	public abstract class OblatraSmartProSdRemovableDemoComponents : SharedComponents.DiskDumpComponentBase
    {
        protected OblatraSmartProSdRemovableDemoComponents() : 
			base()
		{
		}
	}
	
	[LicenseConstraint(UseLicense=false)]
	public class OblatraSmartProSdRemovableDemoDevice : DeviceBase<OblatraSmartProSdRemovableDemoComponents>
	{
        public OblatraSmartProSdRemovableDemoDevice(IEnumerable<OblatraSmartProSdRemovableDemoComponents> boards) : 
			base(boards)
		{
		}
		
		public override Image Image
		{
			get
			{
				return UpdateManager.Properties.Resources.OblatraSmartPro;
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
