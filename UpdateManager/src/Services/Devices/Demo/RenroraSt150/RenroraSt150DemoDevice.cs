/*
 * Declares the ST150 demo device. It is removable, is shown with the ST150 image, and accepts a
 * size only above a fixed minimum.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.Demo.RenroraSt150
{
	[LicenseConstraint(UseLicense=false)]
	public class RenroraSt150DemoDevice : DeviceBase<RenroraSt150DemoComponents>
	{
		/// <summary>
		/// This is 1024 cubed, 1,073,741,824, kept as a double for the comparison.
		/// </summary>
		private double minimalUsbSize = Math.Pow(1024, 3);

        public RenroraSt150DemoDevice(IEnumerable<RenroraSt150DemoComponents> boards) : 
			base(boards)
		{
		}
		
		public override Image Image
		{
			get
			{
				return UpdateManager.Properties.Resources.ST150;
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
                    // A size of exactly 1,073,741,824 gives 0 and 1,073,741,825 gives 1. A null,
                    // empty or multi-element array gives 0, and an element that is not a boxed
                    // long throws on unboxing.
                    return minimalUsbSize < size ? 1 : 0;
                }
            }

            return 0;
        }
	}
}
