namespace UpdateManager.Services.Devices.Removable.RapidcountX400
{
    /// <summary>
    /// Common base for the X400 removable boards. The update itself comes from
    /// GarvedexComponentBase.
    /// </summary>
    public abstract class RapidcountX400RemovableComponents : Devices.SharedComponents.GarvedexComponentBase
    {
    }
}
