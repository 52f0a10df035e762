/*
 * Defines the T275R1 device made of RapidcountT275R1Components boards. The demo device creates an
 * instance with a null board list only to borrow this Image.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT275R1
{
    public class RapidcountT275R1Device : DeviceBase<RapidcountT275R1Components>
    {

        #region Constructors

        public RapidcountT275R1Device(IEnumerable<RapidcountT275R1Components> boards) : base(boards)
        {
        }
        #endregion


        #region Properties

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>The image.</value>
        public override Image Image { get { return Resources.TFamily; } }
        #endregion
    }
}
