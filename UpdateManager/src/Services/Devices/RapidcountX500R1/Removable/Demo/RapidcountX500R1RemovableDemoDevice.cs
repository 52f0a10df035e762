/*
 * Declares the X500 R1 removable demo device. It is shown with the X500 image and flagged
 * removable, and its precondition check passes only for a single size above 1024 cubed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.RapidcountX500R1.Removable.Demo
{
	[LicenseConstraint(UseLicense=false)]
	public class RapidcountX500R1RemovableDemoDevice : DeviceBase<RapidcountX500R1RemovableDemoComponents>
	{
        /// <summary>
        /// This is 1,073,741,824 as a double; the long size is compared against it.
        /// </summary>
        private double minimalUsbSize = Math.Pow(1024, 3);

        public RapidcountX500R1RemovableDemoDevice(IEnumerable<RapidcountX500R1RemovableDemoComponents> boards) : 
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
                    // Returns 1 only when the size exceeds the bound, so exactly 1,073,741,824
                    // gives 0. An element that is not a boxed long throws on unboxing.
                    return minimalUsbSize < size ? 1 : 0;
                }
            }

            return 0;
        }
    }
}
