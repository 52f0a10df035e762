using System;

namespace UpdateManager.Data.Crc
{
    /// <summary>
    /// Class Crc16Ccitt.
    /// </summary>
    public class Crc16Ccitt
    {
        #region Private/Public field
        const ushort Poly = 4129;

        /// <summary>
        /// The table
        /// </summary>
        readonly ushort[] _table = new ushort[256];

        /// <summary>
        /// The initial value
        /// </summary>
        readonly ushort _initialValue = 0;

#endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Crc16Ccitt"/> class.
        /// </summary>
        /// <param name="initialValue">The initial value.</param>
        public Crc16Ccitt(InitialCrcValue initialValue)
        {
            // The enum value is used as the CRC register start for every ComputeChecksum call.
            _initialValue = (ushort)initialValue;

            ushort temp, a;
            for (var i = 0; i < _table.Length; ++i)
            {
                temp = 0;
                // Table entry i is the CRC of byte i fed MSB first. This lets ComputeChecksum
                // process a whole byte per step.
                a = (ushort)(i << 8);
                for (var j = 0; j < 8; ++j)
                {
                    if (((temp ^ a) & 0x8000) != 0)
                    {
                        temp = (ushort)((temp << 1) ^ Poly);
                    }
                    else
                    {
                        temp <<= 1;
                    }
                    a <<= 1;
                }
                _table[i] = temp;
            }
        }

        /// <summary>
        /// Computes the checksum.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>System.UInt16.</returns>
        public ushort ComputeChecksum(byte[] bytes)
        {
            var crc = _initialValue;
            for (var i = 0; i < bytes.Length; ++i)
            {
                // The high byte of crc XOR the input byte selects the entry. The ushort cast drops
                // bits shifted past 16.
                crc = (ushort)((crc << 8) ^ _table[((crc >> 8) ^ (0xff & bytes[i]))]);
            }
            return crc;
        }

        /// <summary>
        /// Computes the checksum bytes.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns>System.Byte[].</returns>
        public byte[] ComputeChecksumBytes(byte[] bytes)
        {
            var crc = ComputeChecksum(bytes);
            // The result is big-endian, so 0x1234 gives {0x12, 0x34}. Empty input yields the
            // initial value.
            return new[] { (byte)(crc >> 8), (byte)(crc & 0xFF) };
        }
    }
}
