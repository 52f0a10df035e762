/*
 * Abstract base for the real Compact boards, placing them on DoublePowerComponentBase so that
 * RapidcountCompactDevice can group them.
 */
namespace UpdateManager.Services.Devices.RapidcountCompact
{
    using SharedComponents;
    
    public abstract class RapidcountCompactComponents : DoublePowerComponentBase
    {
        protected RapidcountCompactComponents()
        {
        }
    }
}
