/*
 * Demo device for removable X400 updates. It carries a LicenseConstraint with UseLicense set to
 * false, reports itself as removable and shows the X400 image. Before an update,
 * ExecutePreconditions screens a single size value against a fixed threshold of 1024 cubed and
 * returns 1 to accept it or 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.Removable.Demo.RapidcountX400
{
    [LicenseConstraint(UseLicense = false)]
    public class RapidcountX400RemovableDemoDevice : DeviceBase<RapidcountX400RemovableDemoComponents>
    {
        #region Member variables

        /// <summary>
        /// Evaluates to 1073741824.0; the incoming long is converted to double for the comparison.
        /// </summary>
        private readonly double _minimalUsbSize = Math.Pow(1024.0, 3.0); 

        #endregion
        

        #region Constructors

        public RapidcountX400RemovableDemoDevice(IEnumerable<RapidcountX400RemovableDemoComponents> boards) : base(boards)
        {
        }

        #endregion


        #region Properties

        /// <summary>Gets the image.</summary>
        /// <value>The image.</value>
        public override Image Image { get { return Resources.X400; } }

        public override bool IsRemovable { get { return true; } }

        #endregion


        #region Methods

        /// <summary>
        /// Returns 0 for a null array or any length other than one. For example, 1073741825 gives
        /// 1, while 1073741824 gives 0 because the test is strict. The element must be a boxed
        /// long, since the unboxing cast throws for any other boxed type or for null.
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

        #endregion
    }

}
