namespace UpdateManager.Services.Devices.RapidcountB20.Demo
{
    /// <summary>
    /// Base for the simulated B20 boards. It carries no frames and no serial settings.
    /// </summary>
    public abstract class RapidcountB20DemoComponents : DeviceComponentBase
    {
        protected RapidcountB20DemoComponents()
        {
        }
    }
}
