using System;
using System.Collections.Generic;
using System.Linq;
using UpdateManager.Data.Crc;

namespace UpdateManager.Data.Protocols
{
    /// <summary>
    /// The Ymodem protocol for serial communication
    /// </summary>
    /// <remarks>To communcicate in this case a rs232 serial inteface is used.</remarks>
    public class Ymodem
    {
        public const byte EOT = 0x04;
       
        public const byte ACK = 0x06;

        public const byte NAK = 0x15;

        public const byte CRC = 0x43;

        private Crc16Ccitt _crc;

        public Ymodem()
        {
            // The packet CRC starts from zero.
            _crc = new Crc16Ccitt(InitialCrcValue.Zeros);
        }

        public enum PacketType
        {
            /// <summary>
            /// SOH frames carry 128 data bytes and STX frames carry 1024. CreatePacket does not
            /// check that data matches the type.
            /// </summary>
            SOH = 0x01,
            STX = 0x02
        }

        /// <summary>
        /// Create a ymodem packet.
        /// </summary>
        /// <param name="type">SOH 128 bytes and STX 1024 bytes</param>
        /// <param name="packetNumber">Number of transmitted packages.</param>
        /// <param name="data">The data to transmitt.</param>
        /// <returns>Returns a packet bytes array.</returns>
        public byte[] CreatePacket(PacketType type, int packetNumber, byte[] data)
        {
            // This is the one's complement of the packet number. Both are truncated to a byte, so
            // 1 gives 0x01/0xFE and 256 gives 0x00/0xFF.
            byte secondPacketNumber = (byte) (255 - packetNumber);

            // The CRC covers the data only, not the three header bytes.
            var crcBytes = _crc.ComputeChecksumBytes(data);

            // The layout is type, number, complement, data, then the CRC high byte first. An SOH
            // packet is therefore 133 bytes.
            var packet = new List<byte>
            {
                  (byte) type,
                  (byte)packetNumber,
                  secondPacketNumber
             };
            packet.AddRange(data);
            packet.AddRange(crcBytes);

            return packet.ToArray();
        }

        /// <summary>
        /// Create an initialize packet.
        /// </summary>
        /// <param name="firmwareFileName">Name of the firmware file.</param>
        /// <param name="contentLength">Length of the content.</param>
        /// <returns>Returns an ymodem packet.</returns>
        /// <remarks>Indicate firmware download to the device, before sending data.</remarks>
        public byte[] CreateInitializePacket(string firmwareFileName, int contentLength)
        {
            List<byte> data = new List<byte>();
            // Each char is cast to a byte, so non-ASCII characters keep only their low byte. A NUL
            // separates the name from the decimal length.
            data.AddRange(firmwareFileName.ToCharArray().Select(x => (byte)x));
            data.Add(0x00);
            data.AddRange(contentLength.ToString().ToCharArray().Select(x => (byte) x));

            // If the name plus length exceed 128 bytes, dataCount is negative and nothing is
            // padded, so the data keeps its full length.
            var dataCount = 128 - data.Count;
            for (var i = 0; i < dataCount; i++)
                data.Add(0x00);

            return CreatePacket(PacketType.SOH, 0, data.ToArray());
        }

        /// <summary>
        /// Create an closing packet.
        /// </summary>
        /// <param name="packetType">Type of the packet.</param>
        /// <returns>Returns an ymodem packet.</returns>
        /// <remarks>Indicate end of firmware download to the device, after sending data.</remarks>
        public byte[] CreateClosingPacket(PacketType packetType)
        {
            int chunck = (packetType == PacketType.SOH) ? 128 : 1024;

            byte[] data = new byte[chunck];
            // A closing packet is number 0 with all-zero data of the frame size.
            return CreatePacket(packetType, 0, data);
        }
    }
}
