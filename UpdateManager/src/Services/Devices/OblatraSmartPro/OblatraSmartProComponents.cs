using UpdateManager.Data.Adapter;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.OblatraSmartPro
{
    /// <summary>
    /// Base for OblatraSmartPro components, on the same DoublePowerComponentBase as OblatraSmart.
    /// </summary>
    public abstract class OblatraSmartProComponents : DoublePowerComponentBase
    {
        protected OblatraSmartProComponents()
        {
        }
    }

}
