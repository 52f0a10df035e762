/*
 * Demo device for removable X300P updates. It carries a LicenseConstraint with UseLicense set to
 * false, reports itself as removable and shows the X_300_P image. It screens a single size value
 * against 1024 cubed before updating.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.Removable.Demo.RapidcountX300P
{
    [LicenseConstraint(UseLicense = false)]
    public class RapidcountX300PRemovableDemoDevice : DeviceBase<RapidcountX300PRemovableDemoComponents>
    {
        #region Member variables

        /// <summary>
        /// Evaluates to 1073741824.0; the long input is converted to double when compared.
        /// </summary>
        private readonly double _minimalUsbSize = Math.Pow(1024.0, 3.0); 

        #endregion


        public RapidcountX300PRemovableDemoDevice(IEnumerable<RapidcountX300PRemovableDemoComponents> boards) : base(boards)
        {
        }


        public override Image Image { get { return Resources.X_300_P; } }

        public override bool IsRemovable { get { return true; } }

        /// <summary>
        /// Returns 0 for a null array or any length other than one. For example, 5000000000 gives
        /// 1, while 1073741824 gives 0 because the test is strict. The single element must be a
        /// boxed long, or the unboxing cast throws.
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
