/*
 * Abstract base for the real S275R1 boards, built on the shared S2xx component base.
 */
namespace UpdateManager.Services.Devices.RapidcountS275R1
{
    using SharedComponents.RapidcountS2xx;

    public abstract class RapidcountS275R1Components : RapidcountS2xxComponentBase
    {
        protected RapidcountS275R1Components()
        {
        }
    }
}
