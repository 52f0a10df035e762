namespace UpdateManager.Services.Devices.RapidcountB40
{
    using SharedComponents;

    /// <summary>
    /// Base for the real B40 boards, which update through the native B20/B40 update library.
    /// </summary>
    public abstract class RapidcountB40Components : RapidcountBComponentBase
    {
        protected RapidcountB40Components()
        {
        }
    }
}
