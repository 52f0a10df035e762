namespace UpdateManager.Services.Devices.RapidcountBc1000
{
    /// <summary>
    /// Base for the real BC1000 boards, which receive their firmware over YMODEM.
    /// </summary>
    public abstract class RapidcountBc1000Components : DeviceComponentBase
    {
        protected RapidcountBc1000Components()
        {
        }
    }
}
