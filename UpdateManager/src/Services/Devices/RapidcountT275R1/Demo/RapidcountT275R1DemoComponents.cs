/*
 * Empty abstract base for the T275R1 demo boards. It derives from DeviceComponentBase, not from
 * the DoublePowerComponentBase used by the real T275R1 boards.
 */
namespace UpdateManager.Services.Devices.RapidcountT275R1.Demo
{
    public abstract class RapidcountT275R1DemoComponents : DeviceComponentBase
    {
        #region Constructors

        protected RapidcountT275R1DemoComponents()
        {
        }
        #endregion
    }
}
