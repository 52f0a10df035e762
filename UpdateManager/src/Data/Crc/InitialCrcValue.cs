namespace UpdateManager.Data.Crc
{
    /// <summary>
    /// The value the CRC register starts from.
    /// </summary>
    public enum InitialCrcValue : ushort
    {
        Zeros = 0x0000
    }
}
