/*
 * Abstract base for the real S85R2 boards, built on DoublePowerComponentBase.
 */
namespace UpdateManager.Services.Devices.RapidcountS85R2
{
    using SharedComponents;

    public abstract class RapidcountS85R2Components : DoublePowerComponentBase
    {
        protected RapidcountS85R2Components()
        {
        }
    }
}
