using DeviceIOControlLib.Objects.Disk;

namespace UpdateManager.Data
{
    /// <summary>
    /// A raw disk or volume: its device name, size and geometry.
    /// </summary>
    public interface IDisk
    {
        string DosDeviceName { get; }

        long SizeBytes { get; }

        DISK_GEOMETRY DiskInfo { get; }
    }
}
