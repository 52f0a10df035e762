/*
 * Abstract base for the S85R2 demo boards, built on DeviceComponentBase.
 */
namespace UpdateManager.Services.Devices.RapidcountS85R2.Demo
{
    public abstract class RapidcountS85R2DemoComponents : DeviceComponentBase
    {
        protected RapidcountS85R2DemoComponents()
        {
        }
    }
}
