/*
 * Declares the OblatraSmart removable-card demo device together with its board base. The device
 * passes its boards to DeviceBase unchanged, shows the OblatraSmart product image and reports
 * itself removable.
 */
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.Demo.OblatraSmartSd.Removable
{
	/// <summary>
	/// Base for the boards of the OblatraSmart demo device. It adds nothing to DiskDumpComponentBase.
	/// </summary>
	public abstract class OblatraSmartSdRemovableDemoComponents : SharedComponents.DiskDumpComponentBase
    {
        protected OblatraSmartSdRemovableDemoComponents() : 
			base()
		{
		}
	}
	
	/// <summary>
	/// Unlike the X500 and ST150 devices, this demo has no ExecutePreconditions override, so that
	/// check is left to DeviceBase.
	/// </summary>
	[LicenseConstraint(UseLicense=false)]
	public class OblatraSmartSdRemovableDemoDevice : DeviceBase<OblatraSmartSdRemovableDemoComponents>
	{
        public OblatraSmartSdRemovableDemoDevice(IEnumerable<OblatraSmartSdRemovableDemoComponents> boards) : 
			base(boards)
		{
		}
		
		public override Image Image
		{
			get
			{
				return UpdateManager.Properties.Resources.OblatraSmart;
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
