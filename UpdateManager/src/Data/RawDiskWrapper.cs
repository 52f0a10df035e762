using DeviceIOControlLib.Objects.Disk;
using RawDiskLib;
using System.IO;

namespace UpdateManager.Data
{
    /// <summary>
    /// Wrapper for RawDiskLib
    /// </summary>
    public class RawDiskWrapper : IDisk
    {
        public string DosDeviceName { get; private set; }

        /// <summary>
        /// The size is captured at construction and never changes afterwards.
        /// </summary>
        public long SizeBytes => _sizeBytes;
        public DISK_GEOMETRY DiskInfo { get; private set; }

        private long _sizeBytes = 0;

        /// <summary>
        /// No disk is opened by this constructor, so DiskInfo keeps its default value.
        /// </summary>
        public RawDiskWrapper(string DosDeviceName, long SizeBytes)
        {
            this.DosDeviceName = DosDeviceName;
            this._sizeBytes = SizeBytes;
        }

        /// <summary>
        /// Name, size and geometry are copied from an already opened RawDisk. No reference to it is
        /// kept, so its handle stays with the caller.
        /// </summary>
        public RawDiskWrapper(RawDisk rawDisk)
        {
            this.DosDeviceName = rawDisk.DosDeviceName;
            this._sizeBytes = rawDisk.SizeBytes;
            this.DiskInfo = rawDisk.DiskInfo;
        }

        /// <summary>
        /// Open a handle to the logical volume on the drive specified by DOS drive letter.
        /// The physical drive handle is not accessible.  To open the physical drive, use
        /// the constructor that accepts a drive number.
        /// </summary>

        public RawDiskWrapper(char driveLetter, FileAccess access = FileAccess.Read)
        {
            // Only the name, size and geometry of the RawDisk opened here are kept; it is closed
            // once they are read.
            RawDisk rawdisk = new RawDisk(driveLetter, access);

            this.DosDeviceName = rawdisk.DosDeviceName;
            this._sizeBytes = rawdisk.SizeBytes;
            this.DiskInfo = rawdisk.DiskInfo;
            rawdisk.Dispose();
        }

        /// <summary>
        /// Open a handle to the logical volume on the drive specified by DOS drive letter.
        /// The physical drive handle is not accessible.  To open the physical drive, use
        /// the constructor that accepts a drive number.
        /// </summary>

        public RawDiskWrapper(DriveInfo drive, FileAccess access = FileAccess.Read)
        {
            // The same values are captured as in the drive-letter constructor.
            RawDisk rawdisk = new RawDisk(drive, access);

            this.DosDeviceName = rawdisk.DosDeviceName;
            this._sizeBytes = rawdisk.SizeBytes;
            this.DiskInfo = rawdisk.DiskInfo;
            rawdisk.Dispose();
        }

        /// <summary>
        /// Open a handle to the physical drive and logical volume at the specifed device number.
        /// </summary>

        public RawDiskWrapper(DiskNumberType type, int number, FileAccess access = FileAccess.Read)
        {
            // Opens by device number and captures the same three values as the other constructors.
            RawDisk rawdisk = new RawDisk(type, number, access);

            this.DosDeviceName = rawdisk.DosDeviceName;
            this._sizeBytes = rawdisk.SizeBytes;
            this.DiskInfo = rawdisk.DiskInfo;
            rawdisk.Dispose();


        }

    }
}
