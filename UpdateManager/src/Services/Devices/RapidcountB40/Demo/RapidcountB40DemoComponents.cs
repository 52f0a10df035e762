namespace UpdateManager.Services.Devices.RapidcountB40.Demo
{
    /// <summary>
    /// Base for the simulated B40 boards. It carries no frames and no serial settings.
    /// </summary>
    public abstract class RapidcountB40DemoComponents : DeviceComponentBase
    {
        protected RapidcountB40DemoComponents()
        {
        }
    }
}
