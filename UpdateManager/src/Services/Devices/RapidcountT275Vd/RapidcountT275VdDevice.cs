/*
 * Defines the T275Vd device made of RapidcountT275VdComponents boards. It hands the sequence to
 * DeviceBase as given and overrides only Image.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT275Vd
{
    public class RapidcountT275VdDevice : DeviceBase<RapidcountT275VdComponents>
    {
        #region Constructors

        public RapidcountT275VdDevice(IEnumerable<RapidcountT275VdComponents> boards) : base(boards)
        {
            
        }

        #endregion


        #region Properties

        public override Image Image { get { return Resources.TFamily; } }

        #endregion
   
    }
}
