namespace UpdateManager.Models.DeviceVerification
{
    /// <summary>
    /// How a serial prefix encodes its production date: the prefix is the month and the two-digit
    /// year, each raised by the offset's two digits. With Crd3737 the prefix 4948 is 49 - 37 = 12
    /// and 48 - 37 = 11, December 2011.
    /// </summary>
    public enum CargoOffset
    {
        Crd1313 = 1313,
        Crd1919 = 1919,
        Crd2424 = 2424,
        Crd2525 = 2525,
        Crd2626 = 2626,
        Crd3737 = 3737
    }
}
