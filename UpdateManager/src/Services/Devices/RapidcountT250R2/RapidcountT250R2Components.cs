/*
 * Abstract base shared by the T250R2 boards. It derives from DoublePowerComponentBase and adds
 * nothing, so each board's behaviour comes from that base and the board's own overrides.
 */
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountT250R2
{
    public abstract class RapidcountT250R2Components : DoublePowerComponentBase
    {
        #region Constructors

        protected RapidcountT250R2Components()
        {
        }
        #endregion
    }


}
