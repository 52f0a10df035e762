// Stand-in for DeviceIOControlLib (not served here): only the disk geometry structure that
// UpdateManager's RawDiskWrapper keeps.
namespace DeviceIOControlLib.Objects.Disk
{
    public struct DISK_GEOMETRY
    {
        public long Cylinders;
        public uint TracksPerCylinder;
        public uint SectorsPerTrack;
        public uint BytesPerSector;

        public long DiskSize => Cylinders * TracksPerCylinder * SectorsPerTrack * BytesPerSector;
    }
}
