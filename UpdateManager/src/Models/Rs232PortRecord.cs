namespace UpdateManager.Models
{
    /// <summary>
    /// A serial port found on this computer.
    /// </summary>
    public class Rs232PortRecord
    {
        public string PortName { get; set; }

        public override string ToString() => PortName;
    }
}
