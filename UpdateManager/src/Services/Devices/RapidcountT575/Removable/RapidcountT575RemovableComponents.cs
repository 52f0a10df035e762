namespace UpdateManager.Services.Devices.RapidcountT575.Removable
{
    /// <summary>
    /// Common base for the T575 removable boards. The update itself comes from
    /// GarvedexComponentBase.
    /// </summary>
    public abstract class RapidcountT575RemovableComponents : Devices.SharedComponents.GarvedexComponentBase
    {
    }
}
