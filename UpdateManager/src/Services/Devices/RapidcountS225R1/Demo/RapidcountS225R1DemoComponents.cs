/*
 * Abstract base for the S225R1 demo boards, built on the shared S2xx demo component base.
 */
namespace UpdateManager.Services.Devices.RapidcountS225R1.Demo
{
    using SharedComponents.RapidcountS2xx;

    public abstract class RapidcountS225R1DemoComponents : RapidcountS2xxDemoComponentBase
    {
        protected RapidcountS225R1DemoComponents()
        {
        }
    }
}
