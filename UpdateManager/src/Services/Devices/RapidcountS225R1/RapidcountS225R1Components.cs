/*
 * Abstract base for the real S225R1 boards, built on the shared S2xx component base.
 */
namespace UpdateManager.Services.Devices.RapidcountS225R1
{
    using SharedComponents.RapidcountS2xx;

    public abstract class RapidcountS225R1Components : RapidcountS2xxComponentBase
    {
        protected RapidcountS225R1Components()
        {
        }
    }
}
