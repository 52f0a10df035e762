/*
 * Defines a device made of RapidcountT250R2Components boards. It hands the board sequence to
 * DeviceBase unchanged and supplies only the family image, so board handling comes from the base
 * class.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT250R2
{
    public class RapidcountT250R2BankingDevice : DeviceBase<RapidcountT250R2Components>
    {
        #region Constructors

        /// <summary>
        /// The board sequence goes to DeviceBase exactly as given; this constructor adds no checks
        /// or ordering of its own.
        /// </summary>
        public RapidcountT250R2BankingDevice(IEnumerable<RapidcountT250R2Components> boards) : base(boards)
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
