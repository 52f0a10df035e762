/*
 * Abstract base shared by the T275Vd IR receiver, LCD and main boards. It derives from
 * DoublePowerComponentBase and adds no members.
 */
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.RapidcountT275Vd
{
    public abstract class RapidcountT275VdComponents : DoublePowerComponentBase
    {
        #region Constructors

        protected RapidcountT275VdComponents()
        {
        }

        #endregion
    }
}
