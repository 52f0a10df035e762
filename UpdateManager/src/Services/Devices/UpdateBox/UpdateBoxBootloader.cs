/*
 * Runs the UpdateBox bootloader protocol over a serial data adapter. Connect sends autobaud bytes
 * and waits for an identifier sequence. The version reads and SetAddress each exchange one command
 * frame, and FlashWrite streams the image in 64-byte frames followed by an empty finish frame.
 * Every exchange goes through SendFrame, which appends a CRC-CCITT, escapes control bytes and adds
 * start and end markers, and through ReceiveFrame, which undoes this and checks the CRC. The send
 * and receive buffers and the CRC object are shared fields, so exchanges must not overlap.
 * FlashWrite and SetAddress refuse to run until Connect has set IsConnected.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using CommonServiceLocator;
using UpdateManager.Data.Adapter;
using UpdateManager.Data.Crc;
using UpdateManager.Services.Logger;

namespace UpdateManager.Services.Devices.UpdateBox
{
    public class UpdateBoxBootloader
    {
        private readonly DataAdapterBase _dataAdapter;
        private readonly IProgress<UpdateState> _progress;

        /// <summary>
        /// Holds the unescaped payload. SendFrame writes two CRC bytes right after
        /// _sendBufferLength, so a payload may use at most 1022 of the 1024 bytes.
        /// </summary>
        private readonly byte[] _sendBuffer;
        private int _sendBufferLength;

        /// <summary>
        /// Holds the unescaped reply including its two CRC bytes. After a frame with a good CRC,
        /// _receiveBufferLength is the payload length without them.
        /// </summary>
        private readonly byte[] _receiveBuffer;
        private int _receiveBufferLength;

        /// <summary>
        /// One CRC instance serves both directions and is reset with Init before each frame.
        /// </summary>
        private readonly CrcCcitt _crc;

        private const int BufferLength = 1024;
        /// <summary>
        /// Data bytes per flash-write frame.
        /// </summary>
        private const int BytesPerFrame = 64;

        /// <summary>
        /// Command bytes. A reply whose first byte is the command plus 0x80 means success, for
        /// example 0x11 answered by 0x91. The bare command echoed back means the bootloader
        /// refused.
        /// </summary>
        private const byte CmdReadVersionBootloader = 0x11;
        private const byte CmdReadVersionFirmware = 0x12;
        private const byte CmdSetAddress = 0x21;
        private const byte CmdFlashWriteData = 0x22;


        public bool IsConnected { get; private set; }

        public int VersionBootloaderMajor { get; private set; }
        public int VersionBootloaderMinor { get; private set; }

        public int VersionFirmwareTargetMajor { get; private set; }
        public int VersionFirmwareTargetMinor { get; private set; }


        private readonly byte[] _autobaudCharacter = {
            0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x55,
            0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x55, 0x55
        };

        /// <summary>
        /// Any payload or CRC byte equal to one of these three framing bytes is sent as the escape
        /// byte followed by that byte plus 0x80.
        /// </summary>
        private readonly byte[] _startOfFrame = { 0x02 };
        private readonly byte[] _endOfFrame = { 0x03 };

        private readonly byte[] _escapeCharacter = { 0x1B };

        /// <summary>
        /// Sequence that Connect waits for after sending the autobaud bytes.
        /// </summary>
        private readonly byte[] _bootloaderIdentifier = { 0x02, 0x63, 0x34, 0x35, 0x62, 0x33, 0x03 };



        public UpdateBoxBootloader(DataAdapterBase dataAdapter, IProgress<UpdateState> progress)
        {
            _dataAdapter = dataAdapter;
            _progress = progress;
            
            // The end-of-frame byte is the default terminator for line reads. Connect replaces it
            // only during its handshake and restores it afterwards.
            _dataAdapter.LineTerminal = Encoding.ASCII.GetString(_endOfFrame);

            _crc = new CrcCcitt();

            _sendBuffer = new byte[BufferLength];
            _receiveBuffer = new byte[BufferLength];
        }

        public void Connect()
        {
            var logger = ServiceLocator.Current.GetInstance<ILogger>();

            // UpdateBoxMainboard.Connect opens the adapter before calling this, so here usually
            // only the log line differs.
            if (!_dataAdapter.IsOpen)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: Opening COM port...");
                _dataAdapter.Open();
            }
            else
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: COM port is already open...");
            }

            logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: Sending autobaud characters...");
            Thread.Sleep(250);
            _dataAdapter.WriteSync(_autobaudCharacter);

            try
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: Trying to connect bootloader... ");
                // The whole identifier sequence becomes the line terminator, so ReadLineSync
                // returns once that sequence has arrived. Nothing arriving within the read timeout
                // means no bootloader answered.
                _dataAdapter.LineTerminal = Encoding.ASCII.GetString(_bootloaderIdentifier);
                _dataAdapter.ReadLineSync();
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: connected.");
                IsConnected = true;
                _dataAdapter.LineTerminal = Encoding.ASCII.GetString(_endOfFrame);
            }
            catch (TimeoutException)
            {
                // Only a timeout is caught here. Any other exception from the read propagates to
                // the caller and leaves IsConnected unchanged.
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: connect timeout");
                IsConnected = false;
                _dataAdapter.LineTerminal = Encoding.ASCII.GetString(_endOfFrame);
            }
        }
        
        public bool ReadBootloaderVersion()
        {
            var logger = ServiceLocator.Current.GetInstance<ILogger>();

            logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: Reading bootloader version...");
            // The request is the bare command byte. On success the reply payload is the command
            // plus 0x80, then the major version byte, then the minor version byte.
            _sendBuffer[0] = CmdReadVersionBootloader;
            _sendBufferLength = 1;
            SendFrame();

            var retVal = ReceiveFrame();
            
            // ReceiveFrame returns -2 for a CRC mismatch and -1 when reading throws, as on a
            // timeout.
            if (retVal == -2)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: ReadBootloaderVersion: CRC error.");
                return false;
            }


            if (retVal == -1)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: ReadBootloaderVersion: timeout.");
                return false;
            }

            // For example, a reply of 0x91 0x02 0x05 sets bootloader version 2.5.
            if (_receiveBuffer[0] == CmdReadVersionBootloader + 0x80)
            {
                VersionBootloaderMajor = _receiveBuffer[1];
                VersionBootloaderMinor = _receiveBuffer[2];
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: ReadBootloaderVersion: done.");
                return true;
            }

            // On a refusal the earlier bootloader version values are kept.
            if (_receiveBuffer[0] == CmdReadVersionBootloader)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: ReadBootloaderVersion: failed.");
                return false;
            }

            logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: ReadBootloaderVersion: wrong answer: {_receiveBuffer[0]} {Encoding.ASCII.GetString(_receiveBuffer),2}");
            return false;
        }

        public bool ReadTargetFirmwareVersion()
        {
            var logger = ServiceLocator.Current.GetInstance<ILogger>();

            logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: Reading target firmware version... ");
            _sendBuffer[0] = CmdReadVersionFirmware;
            _sendBufferLength = 1;
            SendFrame();

            var retVal = ReceiveFrame();

            if (retVal == -2)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: ReadTargetFirmwareVersion: CRC error.");
                return false;
            }

            if (retVal == -1)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: ReadTargetFirmwareVersion: timeout.");
                return false;
            }

            if (_receiveBuffer[0] == CmdReadVersionFirmware + 0x80)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: ReadTargetFirmwareVersion: done.");
                VersionFirmwareTargetMajor = _receiveBuffer[1];
                VersionFirmwareTargetMinor = _receiveBuffer[2];
                return true;
            }

            // Unlike the bootloader read, a refusal here sets both parts of the target version to
            // -1. UpdateBoxMainboard.Connect also rejects the adapter in that case.
            if (_receiveBuffer[0] == CmdReadVersionFirmware)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: ReadTargetFirmwareVersion: failed.");
                VersionFirmwareTargetMajor = -1;
                VersionFirmwareTargetMinor = -1;
                return false;
            }
            // Before the buffer is logged, the byte just after the payload is zeroed; it held the
            // first CRC byte.
            _receiveBuffer[_receiveBufferLength] = 0;
            logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: ReadTargetFirmwareVersion: wrong answer: {_receiveBuffer[0]} {Encoding.ASCII.GetString(_receiveBuffer),2}");
            return false;
        }

        public bool FlashWrite(UpdateBoxHexObject updateBoxHex)
        {
            var logger = ServiceLocator.Current.GetInstance<ILogger>();

            logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: FlashWrite: Programming flash memory...");
            if (!IsConnected)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: FlashWrite: not connected");
                return false;
            }

            // Only address 0 is ever sent, so Buffer[0] through Buffer[BufferLength-1] is streamed
            // as one block, including any 0xFF gaps left by the hex parser.
            if (!SetAddress(0))
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: FlashWrite: set address failed");
                return false;
            }

            var lastPacket = false;
            var dataCounter = 0;

            int retVal;

            // Example: a BufferLength of 128 gives packetTotal 2 and percentage 50. A BufferLength
            // of 130 gives 3 packets, and the last one carries 2 bytes. The caller must pass a
            // BufferLength above 0, which UpdateBoxMainboard checks.
            var packetTotal = (int)Math.Ceiling((double)updateBoxHex.BufferLength / BytesPerFrame);
            var percentage = 100d / packetTotal;
            var packetCurrent = 0;

            do
            {
                int index = 0;
                // Each data frame is the command byte followed by up to 64 image bytes taken from
                // dataCounter onwards.
                _sendBuffer[index++] = CmdFlashWriteData;
                // retVal only counts here and is overwritten by ReceiveFrame. The loop stops at
                // the image end, so the last frame may be shorter than BytesPerFrame bytes.
                for (retVal = 0; retVal < BytesPerFrame; retVal++)
                {
                    _sendBuffer[index++] = updateBoxHex.Buffer[dataCounter++];
                    if (dataCounter >= (updateBoxHex.BufferLength))
                    {
                        lastPacket = true;
                        break;
                    }
                }

                _sendBufferLength = index;
                SendFrame();

                // retVal is reused here for the reply length or an error code.
                retVal = ReceiveFrame();

                if (retVal == -2)
                {
                    logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: FlashWrite: CRC error during flash programming.");
                    return false;
                }

                if (retVal == -1)
                {
                    logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: FlashWrite: timeout during flash programming.");
                    return false;
                }

                if (_receiveBuffer[0] == CmdFlashWriteData + 0x80)
                {
                    // Progress uses packetCurrent before it is incremented. The first acknowledged
                    // frame therefore reports 0, and the last reports (packetTotal-1)*percentage,
                    // which is 50 in the 128-byte example.
                    _progress.Report(new UpdateState { IsConnecting = false, Progress = (int)(packetCurrent * percentage) });
                    logger.WriteLine(LogLevel.Debug, $"Sent packet {packetCurrent}/{packetTotal}");
                    packetCurrent++;
                }
                else
                {
                    if (_receiveBuffer[0] == CmdFlashWriteData)
                    {
                        logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: FlashWrite: failed during flash programming.");
                        return false;
                    }
                    _receiveBuffer[_receiveBufferLength] = 0;
                    logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: FlashWrite: wrong answer: {_receiveBuffer[0]} {Encoding.ASCII.GetString(_receiveBuffer),2}");
                    return false;
                }
            }
            while (!lastPacket);

            // The command byte with no data ends programming. It is acknowledged like a data
            // frame, and its progress report reaches packetTotal*percentage, which is 100 for 128
            // bytes.
            _sendBuffer[0] = CmdFlashWriteData;
            _sendBufferLength = 1;
            SendFrame();

            retVal = ReceiveFrame();

            if (retVal == -2)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: FlashWrite: CRC error during flash finish.");
                return false;
            }

            if (retVal == -1)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: FlashWrite: timeout during flash finish.");
                return false;
            }

            if (_receiveBuffer[0] == CmdFlashWriteData + 0x80)
            {
                //report 100%
                _progress.Report(new UpdateState { IsConnecting = false, Progress = (int)(packetCurrent * percentage) });
            }
            else
            {
                if (_receiveBuffer[0] == CmdFlashWriteData)
                {
                    logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: FlashWrite: failed during flash finish.");
                    return false;
                }
                _receiveBuffer[_receiveBufferLength] = 0;
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: FlashWrite: wrong answer: {_receiveBuffer[0]} {Encoding.ASCII.GetString(_receiveBuffer),2}");
                return false;
            }

            logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: FlashWrite: flash done.");
            return true;
        }



        private bool SetAddress(uint address)
        {
            // No frame is sent without a completed Connect.
            if (!IsConnected) return false;

            var logger = ServiceLocator.Current.GetInstance<ILogger>();

            logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: Sending memory address... ");
            _sendBuffer[0] = CmdSetAddress;
            // The address goes out big-endian: 0x00012345 becomes 0x00 0x01 0x23 0x45.
            _sendBuffer[1] = (byte)((address >> 24) & 0xFF);
            _sendBuffer[2] = (byte)((address >> 16) & 0xFF);
            _sendBuffer[3] = (byte)((address >> 8) & 0xFF);
            _sendBuffer[4] = (byte)(address & 0xFF);
            _sendBufferLength = 5;
            SendFrame();


            var retVal = ReceiveFrame();

            if (retVal == -2)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: SetAddress: CRC error.");
                return false;
            }

            if (retVal == -1)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: SetAddress: timeout.");
                return false;
            }

            if (_receiveBuffer[0] == CmdSetAddress + 0x80)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: SetAddress: done.");
                return true;
            }

            if (_receiveBuffer[0] == CmdSetAddress)
            {
                logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: SetAddress: failed.");
                return false;
            }
            
            _receiveBuffer[_receiveBufferLength] = 0;
            logger.WriteLine(LogLevel.Debug, $"{nameof(UpdateBoxBootloader)}: SetAddress: wrong answer: {_receiveBuffer[0]} {Encoding.ASCII.GetString(_receiveBuffer),2}");
            return false;
        }

        private void SendFrame()
        {
            int i = 0;
            var byteTxBuffer = new byte[BufferLength * 2];

            int offset = 0;
         

            int index = _sendBufferLength;

            // The CRC covers only the payload, not the markers. It is stored high byte first after
            // the payload, so the CRC bytes are escaped like data bytes.
            _crc.Init();
            _crc.Update(_sendBuffer, index);
            _crc.Complete();
            var crcResult = _crc.Get();

            _sendBuffer[index++] = (byte)((crcResult >> 8) & 0xff);
            _sendBuffer[index++] = (byte)(crcResult & 0xff);

            byteTxBuffer[offset++] = _startOfFrame[0];


            do
            {
                var c = _sendBuffer[i];

                // Example: a payload byte 0x02 goes out as 0x1B 0x82, and ReceiveFrame subtracts
                // 0x80 from the byte that follows an escape.
                if (c == _startOfFrame[0] || c == _endOfFrame[0] || (c == _escapeCharacter[0]))
                {
                    byteTxBuffer[offset++] = _escapeCharacter[0];
                    c += 0x80;
                }


                byteTxBuffer[offset++] = c;
                i++;
            }
            while (i < index);


            byteTxBuffer[offset++] = _endOfFrame[0];

            

            // Write errors are swallowed. A failed send shows up only through the reply that
            // ReceiveFrame then receives or times out on.
            try
            {
                _dataAdapter.WriteSync(byteTxBuffer.Take(offset).ToArray());
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Reads one byte at a time until the end-of-frame byte and unescapes the bytes into
        /// _receiveBuffer. It then checks the last two bytes as a high-byte-first CRC over the
        /// rest. It returns the payload length, -2 on a CRC mismatch, or -1 when any exception
        /// occurs during reading or checking.
        /// </summary>
        private int ReceiveFrame()
        {
            var logger = ServiceLocator.Current.GetInstance<ILogger>();
            int count = 0;
            byte escape = 0;

            try
            {
                do
                {
                    var tempval = (byte) _dataAdapter.ReadByteSync();
                    if (tempval == _startOfFrame[0])
                    {
                        // A start byte restarts the frame, so bytes received before it are
                        // dropped.
                        count = 0;
                    }
                    else if (tempval == _escapeCharacter[0])
                    {
                        // The escape offset applies to the next data byte only and is cleared once
                        // that byte is stored.
                        escape = 0x80;
                    }
                    else if (tempval == _endOfFrame[0])
                    {
                        break;
                    }
                    else
                    {
                        _receiveBuffer[count++] = (byte)(tempval - escape);
                        escape = 0;
                    }
                } while (count < BufferLength);

                // Reading also stops when 1024 bytes have been stored without an end byte, and the
                // CRC is then checked over what was read.
                _crc.Init();

                _crc.Update(_receiveBuffer, count - 2);
                _crc.Complete();

                if ((_receiveBuffer[count - 2] * 256 + _receiveBuffer[count - 1]) == _crc.Get())
                {
                    _receiveBufferLength = count - 2;
                    return _receiveBufferLength;
                }

                return -2;
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
