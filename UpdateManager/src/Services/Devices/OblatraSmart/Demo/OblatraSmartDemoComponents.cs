/*
 * Abstract base that places the demo OblatraSmart boards under DeviceComponentBase and adds
 * nothing.
 */
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.OblatraSmart.Demo
{
    public abstract class OblatraSmartDemoComponents : DeviceComponentBase
    {
        protected OblatraSmartDemoComponents()
        {
        }
    }
}
