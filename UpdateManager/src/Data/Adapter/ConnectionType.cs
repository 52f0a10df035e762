namespace UpdateManager.Data.Adapter
{
    /// <summary>
    /// How a component is reached: a serial port or a removable drive.
    /// </summary>
    public enum ConnectionType
    {
        Rs232,
        Removable
    }
}
