/*
 * Abstract base that places the UpdateBox boards under DeviceComponentBase and adds nothing.
 */
using UpdateManager.Data.Adapter;

namespace UpdateManager.Services.Devices.UpdateBox
{
    public abstract class UpdateBoxComponents : DeviceComponentBase
    {
        protected UpdateBoxComponents()
        {
        }
    }
}
