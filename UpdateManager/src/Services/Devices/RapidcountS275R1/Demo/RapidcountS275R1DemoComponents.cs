/*
 * Abstract base for the S275R1 demo boards, built on the shared S2xx demo component base.
 */
namespace UpdateManager.Services.Devices.RapidcountS275R1.Demo
{
    using SharedComponents.RapidcountS2xx;

    public abstract class RapidcountS275R1DemoComponents : RapidcountS2xxDemoComponentBase
    {
        protected RapidcountS275R1DemoComponents()
        {
        }
    }
}
