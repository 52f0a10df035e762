/*
 * Abstract base for the T200R1 demo boards, built on DeviceComponentBase.
 */
namespace UpdateManager.Services.Devices.RapidcountT200R1.Demo
{
    public abstract class RapidcountT200R1DemoComponents : DeviceComponentBase
    {
        protected RapidcountT200R1DemoComponents()
        {
        }
    }
}
