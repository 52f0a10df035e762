namespace UpdateManager.Helper
{
    /// <summary>
    /// This shares its name with System.OperatingSystem, so qualify it wherever both namespaces are
    /// imported.
    /// </summary>
    public enum OperatingSystem
    {
        Windows7,
        Windows8,
        Windows81,
        Windows10
    }
}
