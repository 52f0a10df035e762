namespace UpdateManager.Services.Devices.RapidcountB20
{
    using SharedComponents;

    /// <summary>
    /// Base for the real B20 boards, which update through the native B20/B40 update library.
    /// </summary>
    public abstract class RapidcountB20Components : RapidcountBComponentBase
    {
        protected RapidcountB20Components()
        {
        }
    }
}
