/*
 * Defines a banking device made of RapidcountT275VdComponents boards. It passes them to DeviceBase
 * unchanged and shows the shared TFamily image.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT275Vd
{
    public class RapidcountT275VdBankingDevice : DeviceBase<RapidcountT275VdComponents>
    {
        #region Constructors

        public RapidcountT275VdBankingDevice(IEnumerable<RapidcountT275VdComponents> boards) : base(boards)
        {
        }

        #endregion


        #region Properties

        public override Image Image { get { return Resources.TFamily; } }

        #endregion
    }
}
