namespace UpdateManager.Models.DeviceVerification
{
    /// <summary>
    /// Category letters of serial numbers.
    /// </summary>
    public static class SerialTypes
    {
        public const string D = "D";
        public const string S = "S";
        public const string U = "U";
        public const string X = "X";
    }
}
