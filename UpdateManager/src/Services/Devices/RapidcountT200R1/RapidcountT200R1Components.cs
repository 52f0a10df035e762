/*
 * Abstract base for the real T200R1 boards, built on DoublePowerComponentBase.
 */
namespace UpdateManager.Services.Devices.RapidcountT200R1
{
    using SharedComponents;

    public abstract class RapidcountT200R1Components : DoublePowerComponentBase
    {
        protected RapidcountT200R1Components()
        {
        }
    }
}
