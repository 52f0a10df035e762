/*
 * Declares the X500 R1 removable device. It passes its boards to DeviceBase, shows the X500 image,
 * reports itself removable and requires a size above 1024 cubed. Unlike the demo device, it
 * carries no LicenseConstraint attribute.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.RapidcountX500R1.Removable
{
	public class RapidcountX500R1RemovableDevice : DeviceBase<RapidcountX500R1RemovableComponents>
	{
        private double minimalUsbSize = Math.Pow(1024, 3);

        public RapidcountX500R1RemovableDevice(IEnumerable<RapidcountX500R1RemovableComponents> boards) : 
			base(boards)
		{
		}
		
		public override Image Image
		{
			get
			{
				return UpdateManager.Properties.Resources.X500;
			}
		}

        public override bool IsRemovable
        {
            get
            {
                return true;
            }
        }

        public override int ExecutePreconditions(object[] inputObjects)
        {
            if (inputObjects != null)
            {
                if (inputObjects.Length == 1)
                {
                    var size = (long)inputObjects[0];
                    // A null, empty or multi-element array gives 0. A single boxed long gives 1
                    // only above 1,073,741,824.
                    return minimalUsbSize < size ? 1 : 0;
                }
            }

            return 0;
        }
	}
}
