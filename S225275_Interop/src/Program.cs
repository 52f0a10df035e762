/*
 * Flashes a firmware image into a serial-attached bootloader and reports progress to a client over
 * a named pipe. Main takes a firmware file name and a device type from args, ParseFirmware pulls
 * the matching component's image out of the firmware XML, and GetPortNumbers supplies COM port
 * numbers to probe. On the first port that answers the connect packet, Main requests info, syncs
 * the packet number, sends the image in 64-byte packets counted by GetBlocks, then issues the run
 * command. All exchanges go through the native sio_* calls via two unmanaged 64-byte buffers
 * shared by every write and read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.InteropServices;

namespace S225275_Interop
{
    public struct LayoutInteger
    {
        public Int32 Value;
    }

    public struct LayoutBytes
    {
        public byte Byte1;
        public byte Byte2;
        public byte Byte3;
        public byte Byte4;
    }

    /// <summary>
    /// Overlays a 32-bit integer and four bytes at offset 0 so Main can split packet numbers and
    /// image sizes into bytes; on a little-endian machine Byte1 is the low byte, so 300 (0x12C)
    /// reads as Byte1 0x2C and Byte2 0x01.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Union
    {
        [FieldOffset(0)] public LayoutInteger LayoutInteger;

        [FieldOffset(0)] public LayoutBytes LayoutBytes;
    }
    
    /// <summary>
    /// P/Invoke declarations for the native serial library plus its constants; the functions take
    /// the port number itself, so Main opens, configures, reads, writes and closes ports by the
    /// number from GetPortNumbers.
    /// </summary>
    public class SioImports
    {
        /*Win32 API ioctl mode definition =( BaudRate | Parity | ByteSize | StopBits) */
        public const int B115200 = 16;
        public const int BIT_8 = 3;
        public const int STOP_1 = 0;
        public const int P_NONE = 0;

        /// <summary>
        /// Return codes of the sio_* calls; Main only compares results against 0 and does not refer
        /// to these names.
        /// </summary>
        public enum SIO_CODES
        {
            SIO_OK = 0,
            SIO_BADPORT = -1,
            SIO_OUTCONTROL = -2,
            SIO_NODATA = -4,
            SIO_OPENFAIL = -5,
            SIO_RTS_BY_HW = -6,
            SIO_BADPARM = -7,
            SIO_WIN32FAIL = -8, /* comm port allocated failed */
            SIO_BOARDNOTSUPPORT = -9, /* board or IC setting doesn't support this function */
            SIO_FAIL = -10,
            SIO_ABORTWRITE = -11,
            SIO_WRITETIMEOUT = -12
        }

        public enum SIO_FILE_TRANSFEER_CODES
        {
            SIOFT_OK = 0, /* Done normally */
            SIOFT_BADPORT = -1, /* Illegal port number */
            SIOFT_TIMEOUT = -2, /* Port time out Error */
            SIOFT_ABORT = -3, /* Port abort Error */
            SIOFT_FUNC = -4, /* Function Selection Error */
            SIOFT_FOPEN = -5, /* File open Error */
            SIOFT_CANABORT = -6, /* Transfer has been aborted by user */
            SIOFT_PROTOCOL = -7, /* Protocol Error */
            SIOFT_SKIP = -8, /* File exist and skip flag is on. */
            SIOFT_LACKRBUF = -9, /* Need More Read Buffer Size */
            SIOFT_WIN32FAIL = -10, /* comm port allocated failed */
            SIOFT_BOARDNOTSUPPORT = -11, /* board or IC setting doesn't support this function */
        }

        /// <summary>
        /// Command bytes placed in byte 0 of each 64-byte packet; Main also compares byte 0 of
        /// replies with some of these values to recognise the expected answer.
        /// </summary>
        public enum COMM_CMD
        {
            CMD_SEND_FORMAT2 = 0x00,
            CMD_UPDATE_APROM = 0xA0,
            CMD_UPDATE_CONFIG = 0xA1,
            CMD_READ_CONFIG = 0xA2,
            CMD_ERASE_ALL = 0xA3,
            CMD_SYNC_PACKNO = 0xA4,
            CMD_GET_FWVER = 0xA6,
            CMD_RUN_APROM = 0xAB,
            CMD_RUN_LDROM = 0xAC,
            CMD_RESET = 0xAD,
            CMD_CONNECT = 0xAE,
            CMD_DISCONNECT = 0xAF,
            CMD_GET_DEVICEID = 0xB1,
            CMD_UPDATE_DATAFLASH = 0xC3,
            CMD_WRITE_CHECKSUM = 0xC9,
            CMD_GET_FLASHMODE = 0xCA,
            CMD_RESEND_PACKET = 0xFF,
            CMD_ERASE_FLASHCHIP = 0xD0,
            CMD_UPDATE_FLASHCHIP = 0xD1,
            CMD_READ_FLASHCHIP = 0xD2,
            CMD_GET_INFO = 0xDA
        }

        [DllImport("pcomm.dll", EntryPoint = "sio_open")]
        public static extern int sio_open(int port);

        [DllImport("pcomm.dll", EntryPoint = "sio_ioctl")]
        public static extern int sio_ioctl(int port, int baud, int mode);

        [DllImport("pcomm.dll", EntryPoint = "sio_flush")]
        public static extern int sio_flush(int port, int func);

        [DllImport("pcomm.dll", EntryPoint = "sio_SetReadTimeouts")]
        public static extern int sio_SetReadTimeouts(int port, uint TotalTimeouts, uint IntervalTimeouts);

        [DllImport("pcomm.dll", EntryPoint = "sio_close")]
        public static extern int sio_close(int port);

        /// <summary>
        /// Writes len bytes from unmanaged memory, so Main copies the managed send array into an
        /// AllocHGlobal block before each call.
        /// </summary>
        [DllImport("pcomm.dll", EntryPoint = "sio_write", SetLastError = true)]
        public static extern int sio_write(int port, IntPtr buf, int len);

        /// <summary>
        /// Returns how many bytes were read into buf; Main treats only a full 64-byte read as a
        /// reply.
        /// </summary>
        [DllImport("pcomm.dll", EntryPoint = "sio_read", SetLastError = true)]
        public static extern int sio_read(int port, IntPtr buf, int len);
    }

    internal class Program
    {
        /// <summary>
        /// Connect packets sent to one port before the next is tried: at 25 ms a read, about a
        /// minute for the user to power the device on.
        /// </summary>
        private const int MaxConnectTries = 2400;

        /// <summary>
        /// Turns port names such as COM7 into 7; a name that is not COM followed by digits makes
        /// int.Parse throw, which Main's outer catch turns into a silent exit.
        /// </summary>
        private static IList<int> GetPortNumbers()
        {
            return SerialPort.GetPortNames().Select(x => x.Replace("COM", string.Empty)).Select(x => int.Parse(x))
                .ToList();
        }

        /// <summary>
        /// Counts packets for an image of len bytes, where the first packet carries 48 data bytes
        /// and each later one 56. For 48 it gives 1, for 104 it gives 1 + 56/56 = 2, and for 105 it
        /// gives 2 plus 1 for the one-byte remainder = 3; a len of 0 still gives 1.
        /// </summary>
        private static int GetBlocks(int len)
        {
            int iBlocks = 0;

            if (len <= 48)
            {
                iBlocks = 1;
            }
            else
            {
                iBlocks = 1;

                len -= 48;
                iBlocks += len / 56;

                if ((len % 56) > 0)
                {
                    iBlocks++;
                }
            }

            return iBlocks;
        }

        /// <summary>
        /// Loads the firmware XML, picks the component whose name is the device type with Device
        /// replaced by Mainboard, and base64-decodes that component's first data text node. Missing
        /// data or text decodes as an empty string, which yields an empty array and a null return
        /// so that Main stops; First throws when no component matches, and FromBase64String throws
        /// on text that is not valid base64.
        /// </summary>
        private static byte[] ParseFirmware(string filename, string deviceType)
        {
            var xmlSerializer = new XmlEntitySerializer(filename);
            var firmware = xmlSerializer.Deserialize<Firmware>();

            var componentName = deviceType.Replace("Device", "Mainboard");
            var component = firmware.Components.First(x => x.Name == componentName);
            var base64Image = component?.Data?.Text?.FirstOrDefault() ?? string.Empty;
            var value = Convert.FromBase64String(base64Image);
            
            if (value.Length == 0)
            {
                return null;
            }

            return value;
        }

        /// <summary>
        /// Expects exactly two arguments, a firmware file name and one of the two accepted device
        /// types; anything else only lets a pipe client connect and then closes the pipe, so the
        /// client sees the stream end without receiving any progress message.
        /// </summary>
        private static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                using (var pipe = new NamedPipeServerStream("PriledexUpdateManagerS2xx", PipeDirection.Out))
                {
                    pipe.WaitForConnection();
                    pipe.Close();
                    return;
                }
            }

            if (args[1] != "RapidcountS225R1Device" && args[1] != "RapidcountS275R1Device")
            {
                using (var pipe = new NamedPipeServerStream("PriledexUpdateManagerS2xx", PipeDirection.Out))
                {
                    pipe.WaitForConnection();
                    pipe.Close();
                    return;
                }
            }

            try
            {
                // send firmware bytes, trying COM ports in descending order
                var firmwarePath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "priledex",
                    "UpdateManager", "firmware", args[0]);

                // An empty image returns before the pipe is created, so no client connection is
                // ever awaited.
                var buffer = ParseFirmware(firmwarePath, args[1]);
                if (buffer == null)
                    return;

                var ports = GetPortNumbers().OrderByDescending(x => x);
                // With no COM ports present the program exits here, also before any pipe exists.
                if (ports != null && ports.Count() == 0)
                    return;

                using (var pipe = new NamedPipeServerStream("PriledexUpdateManagerS2xx", PipeDirection.Out))
                {
                    // Blocks until the progress client connects; no port is touched before that.
                    pipe.WaitForConnection();

                    // Progress message of 4 bytes: byte 0 is the stage, byte 1 the step, byte 2 an
                    // error code. Main sends 1/1 for each port it tries, 1/2 after the connect
                    // reply, 1/3 after the info exchange, 1/3 with 255 when no port answered, 2/1
                    // after sync and 3/1 when finished.
                    var dataSend = new byte[4];

                    var sSendBuf = new byte[64];
                    var sRecvBuf = new byte[64];
                    // Unmanaged copies of the send and receive buffers passed to sio_write and
                    // sio_read; they are freed on the no-device path and at the end.
                    var _pSendBuf = Marshal.AllocHGlobal(sSendBuf.Length);
                    var _pRecvBuf = Marshal.AllocHGlobal(sRecvBuf.Length);

                    bool bComplete = false;

                    int length = 0;

                    // Holds the last port tried; after the loop, the no-device branch closes it
                    // and every later stage talks to it.
                    var port = -1;
                    var bFound = false;

                    foreach (var p in ports)
                    {
                        port = p;

                        var res = SioImports.sio_open(port);

                        if (res == 0)
                        {
                            // Configures 115200 baud, 8 data bits, 1 stop bit and no parity; a
                            // port that rejects this is closed and skipped.
                            var ires = SioImports.sio_ioctl(port, SioImports.B115200,
                                SioImports.BIT_8 | SioImports.STOP_1 | SioImports.P_NONE);

                            if (ires != 0)
                            {
                                SioImports.sio_close(port);
                                continue;
                            }

                            SioImports.sio_flush(port, 2);
                            SioImports.sio_SetReadTimeouts(port, 25, 0);

                            dataSend[0] = 1;
                            dataSend[1] = 1;
                            pipe.Write(dataSend, 0, dataSend.Length);

                            // Connect packet: command in byte 0 and the value 1 in byte 4, the
                            // position where later packets carry their packet number.
                            sSendBuf[0] = (byte)SioImports.COMM_CMD.CMD_CONNECT;
                            sSendBuf[4] = 1;

                            // Reply buffer, flag and length are reset for each port, so a reply
                            // read on an earlier port cannot count as an answer on this one.
                            sRecvBuf = new byte[64];
                            bComplete = false;
                            length = 0;
                            var connectTries = 0;

                            // This loop runs until a 64-byte reply starting with CMD_DISCONNECT's
                            // value arrives, at most MaxConnectTries times on this port.
                            while (bComplete == false && connectTries++ < MaxConnectTries)
                            {
                                // Exceptions from the native calls are swallowed so polling
                                // continues until the try limit.
                                try
                                {
                                    Marshal.Copy(sSendBuf, 0, _pSendBuf, sSendBuf.Length);
                                    SioImports.sio_write(port, _pSendBuf, 64);
                                    length = SioImports.sio_read(port, _pRecvBuf, 64);
                                }
                                catch (TimeoutException)
                                {
                                }
                                catch (Exception)
                                {
                                }

                                // Only a full 64-byte read is inspected; shorter reads count as no
                                // answer and the packet is sent again.
                                if (length == 64)
                                {
                                    Marshal.Copy(_pRecvBuf, sRecvBuf, 0, 64);
                                    bComplete = sRecvBuf[0] == (byte)SioImports.COMM_CMD.CMD_DISCONNECT;
                                }
                            }

                            // No bootloader answered on this port; the next one is tried.
                            if (bComplete == false)
                            {
                                SioImports.sio_close(port);
                                continue;
                            }

                            dataSend[0] = 1;
                            dataSend[1] = 2;
                            pipe.Write(dataSend, 0, dataSend.Length);

                            // After a connect reply the read timeout grows from 25 to 1000 for the
                            // slower exchanges that follow.
                            SioImports.sio_SetReadTimeouts(port, 1000, 0);
                            sSendBuf = new byte[64];

                            // Info request: command in byte 0 and 3 in byte 4; a 64-byte reply
                            // whose byte 0 is 0xDD ends the loop.
                            sSendBuf[0] = (byte)SioImports.COMM_CMD.CMD_GET_INFO;
                            sSendBuf[4] = 3;

                            sRecvBuf = new byte[64];
                            bComplete = false;
                            while (bComplete == false)
                            {
                                length = 0;

                                try
                                {
                                    Marshal.Copy(sSendBuf, 0, _pSendBuf, sSendBuf.Length);
                                    SioImports.sio_write(port, _pSendBuf, 64);
                                    length = SioImports.sio_read(port, _pRecvBuf, 64);
                                }
                                catch (Exception)
                                {
                                }

                                if (length == 0)
                                {
                                    bComplete = true;
                                    break;
                                }

                                if (length == 64)
                                {
                                    Marshal.Copy(_pRecvBuf, sRecvBuf, 0, 64);
                                    bComplete = sRecvBuf[0] == 0xDD;
                                }
                            }

                            // Success reports step 3 and leaves the port loop with this port still
                            // open for flashing.
                            if (bComplete)
                            {
                                dataSend[0] = 1;
                                dataSend[1] = 3;
                                pipe.Write(dataSend, 0, dataSend.Length);

                                bFound = true;
                                break;
                            }
                        }
                    }

                    // Reached when every port failed to open, to configure, or to answer the
                    // connect packet.
                    if (bFound == false)
                    {
                        SioImports.sio_close(port);

                        dataSend[0] = 1;
                        dataSend[1] = 3;
                        dataSend[2] = 255;
                        pipe.Write(dataSend, 0, dataSend.Length);

                        Marshal.FreeHGlobal(_pSendBuf);
                        Marshal.FreeHGlobal(_pRecvBuf);
                        return;
                    }

                    // Sync packet number
                    sSendBuf = new byte[64];
                    // Sync packet carries 1 in byte 4 and 1 in byte 8, and is resent until a
                    // 64-byte reply whose byte 0 equals CMD_GET_FWVER's value arrives.
                    sSendBuf[0] = (byte)SioImports.COMM_CMD.CMD_SYNC_PACKNO;
                    sSendBuf[4] = 1;
                    sSendBuf[8] = 1;

                    sRecvBuf = new byte[64];
                    bComplete = false;
                    while (bComplete == false)
                    {
                        length = 0;

                        try
                        {
                            Marshal.Copy(sSendBuf, 0, _pSendBuf, sSendBuf.Length);
                            SioImports.sio_write(port, _pSendBuf, 64);
                            length = SioImports.sio_read(port, _pRecvBuf, 64);
                        }
                        catch (Exception)
                        {
                        }

                        if (length == 64)
                        {
                            Marshal.Copy(_pRecvBuf, sRecvBuf, 0, 64);
                            bComplete = sRecvBuf[0] == (byte)SioImports.COMM_CMD.CMD_GET_FWVER;
                        }
                    }

                    // Stage 2, step 1 tells the client that sync is done and the image transfer
                    // begins.
                    dataSend[0] = 2;
                    dataSend[1] = 1;
                    pipe.Write(dataSend, 0, dataSend.Length);

                    // Update APROM
                    sSendBuf = new byte[64];

                    sSendBuf[0] = (byte)SioImports.COMM_CMD.CMD_UPDATE_APROM;

                    // The image size goes into bytes 12 to 15 of the first packet, low byte first
                    // on a little-endian machine. The branches differ only in how many bytes they
                    // copy, and the others are already zero in the fresh array; for 70000
                    // (0x11170) bytes 12 to 14 become 0x70, 0x11 and 0x01.
                    var iImageSize = new Union();
                    iImageSize.LayoutInteger.Value = buffer.Length;

                    if (buffer.Length <= 255)
                    {
                        sSendBuf[12] = iImageSize.LayoutBytes.Byte1;
                    }
                    else if (buffer.Length <= 65535)
                    {
                        sSendBuf[12] = iImageSize.LayoutBytes.Byte1;
                        sSendBuf[13] = iImageSize.LayoutBytes.Byte2;
                    }
                    else if (buffer.Length <= 16777215)
                    {
                        sSendBuf[12] = iImageSize.LayoutBytes.Byte1;
                        sSendBuf[13] = iImageSize.LayoutBytes.Byte2;
                        sSendBuf[14] = iImageSize.LayoutBytes.Byte3;
                    }
                    else
                    {
                        sSendBuf[12] = iImageSize.LayoutBytes.Byte1;
                        sSendBuf[13] = iImageSize.LayoutBytes.Byte2;
                        sSendBuf[14] = iImageSize.LayoutBytes.Byte3;
                        sSendBuf[15] = iImageSize.LayoutBytes.Byte4;
                    }

                    var blockCount = GetBlocks(buffer.Length);
                    var blockIndex = 0;
                    sRecvBuf = new byte[64];

                    // Packet numbers start at 1, the value the sync packet used, and grow by 2
                    // before each packet, so a two-packet image uses 3 and 5 and the run command
                    // then gets 7.
                    var packetNumber = new Union();
                    packetNumber.LayoutInteger.Value = 0x1;

                    length = 0;
                    var imageIndex = 0;

                    for (var j = 0; j < blockCount; j++)
                    {
                        packetNumber.LayoutInteger.Value += 2;

                        // Writes the packet number into bytes 4 to 7, low byte first, using only
                        // as many bytes as the value needs; the earlier bytes have the same layout
                        // in every branch.
                        if (packetNumber.LayoutInteger.Value <= 255)
                        {
                            sSendBuf[4] = packetNumber.LayoutBytes.Byte1;
                        }
                        else if (packetNumber.LayoutInteger.Value <= 65535)
                        {
                            sSendBuf[4] = packetNumber.LayoutBytes.Byte1;
                            sSendBuf[5] = packetNumber.LayoutBytes.Byte2;
                        }
                        else if (packetNumber.LayoutInteger.Value <= 16777215)
                        {
                            sSendBuf[4] = packetNumber.LayoutBytes.Byte1;
                            sSendBuf[5] = packetNumber.LayoutBytes.Byte2;
                            sSendBuf[6] = packetNumber.LayoutBytes.Byte3;
                        }
                        else
                        {
                            sSendBuf[4] = packetNumber.LayoutBytes.Byte1;
                            sSendBuf[5] = packetNumber.LayoutBytes.Byte2;
                            sSendBuf[6] = packetNumber.LayoutBytes.Byte3;
                            sSendBuf[7] = packetNumber.LayoutBytes.Byte4;
                        }

                        // The first packet's data starts at byte 16, after the command, packet
                        // number and size fields; later packets start at byte 8, which gives the
                        // 48 and 56 data bytes per packet that GetBlocks counts.
                        var dataStart = blockIndex > 0 ? 8 : 16;
                        var dataLength = 64 - dataStart;
                        for (var offset = dataStart; offset < 64; offset++)
                        {
                            var diff = buffer.Length - imageIndex;
                            // In the last packet, once the image runs out, the remaining positions
                            // are filled with 0xFF. For a 100-byte image the second packet puts
                            // image bytes 48 to 99 at offsets 8 to 59 and pads offsets 60 to 63.
                            if (blockIndex == (blockCount - 1) && diff < dataLength)
                            {
                                sSendBuf[offset] = diff > 0 ? buffer[imageIndex++] : (byte)0xFF;
                            }
                            else
                            {
                                sSendBuf[offset] = buffer[imageIndex++];
                            }
                        }

                        bComplete = false;
                        // Each data packet is resent until a 64-byte read returns; the reply's
                        // content is not inspected.
                        while (bComplete == false)
                        {
                            try
                            {
                                Marshal.Copy(sSendBuf, 0, _pSendBuf, sSendBuf.Length);
                                SioImports.sio_write(port, _pSendBuf, 64);
                                length = SioImports.sio_read(port, _pRecvBuf, 64);
                            }
                            catch (Exception)
                            {
                            }

                            bComplete = length == 64;
                        }

                        blockIndex++;
                    }

                    // Run command with the next packet number, written once with no reply read,
                    // after which the port is closed.
                    sSendBuf = new byte[64];
                    sSendBuf[0] = (byte)SioImports.COMM_CMD.CMD_RUN_APROM;

                    packetNumber.LayoutInteger.Value += 2;

                    if (packetNumber.LayoutInteger.Value <= 255)
                    {
                        sSendBuf[4] = packetNumber.LayoutBytes.Byte1;
                    }
                    else if (packetNumber.LayoutInteger.Value <= 65535)
                    {
                        sSendBuf[4] = packetNumber.LayoutBytes.Byte1;
                        sSendBuf[5] = packetNumber.LayoutBytes.Byte2;
                    }
                    else if (packetNumber.LayoutInteger.Value <= 16777215)
                    {
                        sSendBuf[4] = packetNumber.LayoutBytes.Byte1;
                        sSendBuf[5] = packetNumber.LayoutBytes.Byte2;
                        sSendBuf[6] = packetNumber.LayoutBytes.Byte3;
                    }
                    else
                    {
                        sSendBuf[4] = packetNumber.LayoutBytes.Byte1;
                        sSendBuf[5] = packetNumber.LayoutBytes.Byte2;
                        sSendBuf[6] = packetNumber.LayoutBytes.Byte3;
                        sSendBuf[7] = packetNumber.LayoutBytes.Byte4;
                    }

                    try
                    {
                        Marshal.Copy(sSendBuf, 0, _pSendBuf, sSendBuf.Length);
                        SioImports.sio_write(port, _pSendBuf, 64);
                    }
                    catch (Exception)
                    {
                    }

                    SioImports.sio_close(port);

                    // Write response
                    dataSend[0] = 3;
                    // Stage 3, step 1 tells the client that the image was sent and the run command
                    // issued.
                    dataSend[1] = 1;
                    pipe.Write(dataSend, 0, dataSend.Length);

                    // Unmanaged buffers are released here and on the no-device path; closing the
                    // pipe ends the client's stream.
                    Marshal.FreeHGlobal(_pSendBuf);
                    Marshal.FreeHGlobal(_pRecvBuf);

                    pipe.Close();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
