/*
 * Abstract base for the real T100 boards, built on DoublePowerComponentBase.
 */
namespace UpdateManager.Services.Devices.RapidcountT100
{
    using SharedComponents;

    public abstract class RapidcountT100Components : DoublePowerComponentBase
    {
        protected RapidcountT100Components()
        {
        }
    }
}
