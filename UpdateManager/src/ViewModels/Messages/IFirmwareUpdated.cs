namespace UpdateManager.ViewModels.Messages
{
    /// <summary>
    /// Message sent when new firmware packages have been downloaded.
    /// </summary>
    public interface IFirmwareUpdated
    {
    }
}
