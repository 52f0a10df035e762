namespace UpdateManager.Services.Devices.Removable.Demo.RapidcountX400
{
    /// <summary>
    /// Demo boards derive directly from DeviceComponentBase, not from the Garvedex base used by the
    /// real X400 boards.
    /// </summary>
    public abstract class RapidcountX400RemovableDemoComponents : DeviceComponentBase
    {
    }
}
