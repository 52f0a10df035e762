/*
 * Tells whether a watched device was attached or was removed.
 */
namespace UpdateManager.Data.Adapter
{
    public enum DeviceChangedState
    {
        Attached,
        Removed
    }
}
