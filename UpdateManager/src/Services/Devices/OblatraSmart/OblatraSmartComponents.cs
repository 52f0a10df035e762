using UpdateManager.Data.Adapter;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.OblatraSmart
{
    /// <summary>
    /// Base for OblatraSmart components; builds on DoublePowerComponentBase and adds nothing.
    /// </summary>
    public abstract class OblatraSmartComponents : DoublePowerComponentBase
    {
        protected OblatraSmartComponents()
        {
        }
    }
}
