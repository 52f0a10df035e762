// Stand-in for RawDiskLib (not served here): opens a volume, a physical drive, or the plain file
// or block device a drive names, and reads its name, size and a geometry derived from the size.
// The handle stays open until Dispose.
using System.IO;
using DeviceIOControlLib.Objects.Disk;

namespace RawDiskLib
{
    public enum DiskNumberType
    {
        PhysicalDisk,
        Volume
    }

    public class RawDisk : System.IDisposable
    {
        private readonly FileStream _stream;

        private const uint BytesPerSector = 512;
        private const uint SectorsPerTrack = 63;
        private const uint TracksPerCylinder = 255;

        public string DosDeviceName { get; }

        public long SizeBytes { get; }

        public DISK_GEOMETRY DiskInfo { get; }

        public RawDisk(char driveLetter, FileAccess access = FileAccess.Read)
            : this($@"\\.\{char.ToUpperInvariant(driveLetter)}:", access)
        {
        }

        public RawDisk(DriveInfo drive, FileAccess access = FileAccess.Read)
            : this(drive.Name.TrimEnd('\\'), access)
        {
        }

        public RawDisk(DiskNumberType type, int number, FileAccess access = FileAccess.Read)
            : this(type == DiskNumberType.PhysicalDisk ? $@"\\.\PhysicalDrive{number}" : $@"\\.\Harddisk{number}Partition1", access)
        {
        }

        private RawDisk(string path, FileAccess access)
        {
            DosDeviceName = path;
            _stream = new FileStream(path, FileMode.Open, access, FileShare.ReadWrite);
            SizeBytes = _stream.Seek(0, SeekOrigin.End);

            DiskInfo = new DISK_GEOMETRY
            {
                BytesPerSector = BytesPerSector,
                SectorsPerTrack = SectorsPerTrack,
                TracksPerCylinder = TracksPerCylinder,
                Cylinders = SizeBytes / (BytesPerSector * SectorsPerTrack * TracksPerCylinder)
            };
        }

        public void Dispose() => _stream.Dispose();
    }
}
