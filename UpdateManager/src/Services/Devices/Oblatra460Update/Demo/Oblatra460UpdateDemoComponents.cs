namespace UpdateManager.Services.Devices.Oblatra460Update.Demo
{
    /// <summary>
    /// This is a separate base type so DeviceBase can tell demo components apart from real
    /// Oblatra460UpdateComponents.
    /// </summary>
    public abstract class Oblatra460UpdateDemoComponents : DeviceComponentBase
    {
        protected Oblatra460UpdateDemoComponents()
        {
        }
    }
}
