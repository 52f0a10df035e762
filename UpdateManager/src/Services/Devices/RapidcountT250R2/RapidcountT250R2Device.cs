/*
 * Defines a device made of RapidcountT250R2Components boards. Its shown members match the T250R2
 * banking device: the board sequence goes to DeviceBase unchanged, and the image is the shared
 * TFamily resource.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT250R2
{
    public class RapidcountT250R2Device : DeviceBase<RapidcountT250R2Components>
    {

        #region Constructors

        public RapidcountT250R2Device(IEnumerable<RapidcountT250R2Components> boards) : base(boards)
        {
        }
        #endregion


        #region Properties

        /// <summary>Gets the image.</summary>
        /// <value>The image.</value>
        public override Image Image { get { return Resources.TFamily; } }
        #endregion
    }
}
