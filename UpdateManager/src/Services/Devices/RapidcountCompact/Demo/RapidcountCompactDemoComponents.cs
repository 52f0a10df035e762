/*
 * Abstract base for the Compact demo boards, built on DeviceComponentBase rather than the
 * double-power base used by the real Compact boards.
 */
namespace UpdateManager.Services.Devices.RapidcountCompact.Demo
{
    using SharedComponents;
    
    public abstract class RapidcountCompactDemoComponents : DeviceComponentBase
    {
        protected RapidcountCompactDemoComponents()
        {
        }
    }
}
