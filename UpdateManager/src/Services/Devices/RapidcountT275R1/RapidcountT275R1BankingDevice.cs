/*
 * Defines a device made of RapidcountT275R1Components boards. It passes the boards to DeviceBase
 * unchanged and shows the shared TFamily image.
 */
using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT275R1
{
    public class RapidcountT275R1BankingDevice : DeviceBase<RapidcountT275R1Components>
    {
        #region Constructors

        public RapidcountT275R1BankingDevice(IEnumerable<RapidcountT275R1Components> boards) : base(boards)
        {
        }
        #endregion


        #region Properties

        public override Image Image { get { return Resources.TFamily; } }

        #endregion
    }
}
