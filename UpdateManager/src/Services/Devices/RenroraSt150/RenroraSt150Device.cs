/*
 * Declares the ST150 device. It is removable, is shown with the ST150 image, and requires a single
 * size above 1024 cubed in its precondition check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace UpdateManager.Services.Devices.RenroraSt150
{
	public class RenroraSt150Device : DeviceBase<RenroraSt150Components>
	{
		private double minimalUsbSize = Math.Pow(1024, 3);

		public RenroraSt150Device(IEnumerable<RenroraSt150Components> boards) :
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
					// Exactly 1,073,741,824 returns 0 and one more returns 1. A non-long element
					// throws.
					return minimalUsbSize < size ? 1 : 0;
				}
			}

			return 0;
		}
	}
}
