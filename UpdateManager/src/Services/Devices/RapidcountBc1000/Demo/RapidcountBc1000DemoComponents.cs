namespace UpdateManager.Services.Devices.RapidcountBc1000.Demo
{
    /// <summary>
    /// Base for the simulated Bc1000 boards. It carries no frames and no serial settings.
    /// </summary>
    public abstract class RapidcountBc1000DemoComponents : DeviceComponentBase
    {
        protected RapidcountBc1000DemoComponents()
        {
        }
    }
}
