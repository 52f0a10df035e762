/*
 * Works a removable volume as a whole rather than as a byte stream. IsOpen checks that the drive's
 * root folder exists, FormatDrive formats the volume through WMI, and Eject takes the volume
 * offline and ejects its medium through Win32 device calls on a handle to the volume. Open and
 * Close do nothing, and every byte read or write throws NotSupportedException, so callers reach
 * the drive only through these volume operations and the file system.
 */
using System;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32.SafeHandles;

namespace UpdateManager.Data.Adapter
{
    /// <summary>
    /// A removable drive, such as "E:", that components write firmware files onto. It has no byte
    /// stream: the drive is formatted, written as a file system and ejected.
    /// </summary>
    public class RemovableDataAdapter : DataAdapterBase
    {
        /// <summary>
        /// Access, share and creation values for CreateFile, and control codes for DeviceIoControl;
        /// only Eject uses them.
        /// </summary>
        private const uint GenericRead = 0x80000000;
        private const uint GenericWrite = 0x40000000;
        private const uint FileShareReadWrite = 0x3;
        private const uint OpenExisting = 3;
        private const uint FsctlLockVolume = 0x00090018;
        private const uint FsctlDismountVolume = 0x00090020;
        private const uint IoctlStorageMediaRemoval = 0x002D4804;
        private const uint IoctlStorageEjectMedia = 0x002D4808;

        /// <summary>
        /// A drive letter with its colon and no backslash, such as "E:". FormatDrive compares it
        /// with Win32_Volume.DriveLetter, and Eject builds the device path \\.\E: from it.
        /// </summary>
        public string TargetDrive { get; set; }

        /// <summary>
        /// With "E:" this checks "E:\"; a null TargetDrive gives false without touching the disk.
        /// </summary>
        public override bool IsOpen => TargetDrive != null && Directory.Exists(TargetDrive + @"\");

        /// <summary>
        /// There is nothing to open or close, because the drive is reached by its path each time.
        /// </summary>
        public override void Open()
        {
        }

        public override void Close()
        {
        }

        /// <summary>
        /// Formats the drive through the volume's WMI Format method; true when it reports success.
        /// </summary>
        public virtual bool FormatDrive(string fileSystem, bool quickFormat, int clusterSize, string label = "", bool enableCompression = false)
        {
            try
            {
                // Only the volume whose letter equals TargetDrive is selected; when none matches,
                // the loop never runs and the method falls through to false.
                using (var searcher = new ManagementObjectSearcher($"select * from Win32_Volume where DriveLetter = '{TargetDrive}'"))
                {
                    foreach (ManagementObject volume in searcher.Get())
                    {
                        // The arguments follow the order the WMI Format method takes them in; it
                        // returns 0 on success, and any other code gives false.
                        var result = volume.InvokeMethod("Format", new object[] { fileSystem, quickFormat, clusterSize, label, enableCompression });
                        return Convert.ToInt32(result) == 0;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached when no volume matched or when a WMI call threw.
            return false;
        }

        /// <summary>
        /// Locks and dismounts the volume, then ejects its medium; true when the medium was
        /// ejected.
        /// </summary>
        public virtual bool Eject()
        {
            try
            {
                // Opens the volume itself, not a file on it, for reading and writing while other
                // handles may still share it; the using block closes the handle on every path.
                using (var handle = CreateFile($@"\\.\{TargetDrive}", GenericRead | GenericWrite, FileShareReadWrite, IntPtr.Zero, OpenExisting, 0, IntPtr.Zero))
                {
                    // When CreateFile fails it gives an invalid handle rather than throwing an
                    // exception.
                    if (handle.IsInvalid)
                        return false;

                    // The single zero byte asks the device to allow removal of its medium, which
                    // the eject request that follows needs.
                    var preventRemoval = new byte[] { 0 };
                    // The && chain runs the four requests in order and stops at the first one that
                    // fails. The volume is locked so no other handle writes during the dismount,
                    // then dismounted, then media removal is allowed, and finally the medium is
                    // ejected.
                    return DeviceIoControl(handle, FsctlLockVolume, null, 0, null, 0, out _, IntPtr.Zero)
                           && DeviceIoControl(handle, FsctlDismountVolume, null, 0, null, 0, out _, IntPtr.Zero)
                           && DeviceIoControl(handle, IoctlStorageMediaRemoval, preventRemoval, 1, null, 0, out _, IntPtr.Zero)
                           && DeviceIoControl(handle, IoctlStorageEjectMedia, null, 0, null, 0, out _, IntPtr.Zero);
                }
            }
            catch (Exception)
            {
                // An exception is reported as false, the same as a failed request.
                return false;
            }
        }

        /// <summary>
        /// This adapter has no byte stream, so all of the read and write methods throw.
        /// </summary>
        public override Task<byte[]> Read(int length, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        public override int ReadByteSync()
        {
            throw new NotSupportedException();
        }

        public override string ReadLineSync()
        {
            throw new NotSupportedException();
        }

        public override Task Write(byte[] buffer, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        public override void WriteSync(byte[] buffer)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// SetLastError lets callers read the Win32 error through Marshal.GetLastWin32Error after a
        /// failure.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern SafeFileHandle CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flags, IntPtr template);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle device, uint ioControlCode, byte[] inBuffer, int inBufferSize, byte[] outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);
    }
}
