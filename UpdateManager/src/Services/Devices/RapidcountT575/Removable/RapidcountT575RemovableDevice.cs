/*
 * Describes the removable T575 device, made of boards derived from GarvedexComponentBase. It
 * reports itself as removable and screens one size value before an update, using a fixed threshold
 * of 1024 cubed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT575.Removable
{
    public class RapidcountT575RemovableDevice : DeviceBase<RapidcountT575RemovableComponents>
    {
        #region Member variables

        /// <summary>
        /// Evaluates to 1073741824.0; the long input is converted to double for the comparison.
        /// </summary>
        private readonly double _minimalUsbSize = Math.Pow(1024.0, 3.0); 

        #endregion


        public RapidcountT575RemovableDevice(IEnumerable<RapidcountT575RemovableComponents> boards) : base(boards)
        {
        }


        public override Image Image { get { return Resources.T575; } }

        public override bool IsRemovable { get { return true; } }

        /// <summary>
        /// Returns 0 for a null array or any length other than one. For example, 2147483648 gives
        /// 1, while exactly 1073741824 gives 0 because the test is strict. The element must be a
        /// boxed long: the unboxing cast throws for null or for any other boxed type, including
        /// int.
        /// </summary>
        public override int ExecutePreconditions(object[] inputObjects)
        {
            if (inputObjects == null || inputObjects.Length != 1)
                return 0;

            var result = (long) inputObjects[0];
            if (_minimalUsbSize < result)
                return 1;

            return 0;
        }
    }
}
