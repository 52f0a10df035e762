/*
 * Abstract base for the T200R2 demo boards, built on DeviceComponentBase.
 */
namespace UpdateManager.Services.Devices.RapidcountT200R2.Demo
{
    public abstract class RapidcountT200R2DemoComponents : DeviceComponentBase
    {
        protected RapidcountT200R2DemoComponents()
        {
        }
    }
}
