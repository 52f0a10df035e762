/*
 * Abstract base shared by the T275R1 IR receiver, LCD and main boards. It derives from
 * DoublePowerComponentBase and adds nothing of its own.
 */
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountT275R1
{
    public abstract class RapidcountT275R1Components : DoublePowerComponentBase
    {
        #region Constructors

        protected RapidcountT275R1Components()
        {
        }
        #endregion
    }


}
