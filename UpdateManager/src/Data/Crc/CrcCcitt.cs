using System;
using System.Linq;

namespace UpdateManager.Data.Crc
{
    /// <summary>
    /// Class CrcCcitt.
    /// </summary>
    /// <remarks>Implementation from AN2346</remarks>
    /// <seealso href="http://www.ti.com/lit/an/slaa469/slaa469.pdf"/>
    public class CrcCcitt
    {
        private int _crcValue;

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Init()
        {
            // Init must be called before each calculation, otherwise Update continues from the
            // previous value.
            _crcValue = 33999;
        }

        /// <summary>
        /// Gets this instance.
        /// </summary>
        /// <returns>System.Int32.</returns>
        public int Get()
        {
            return _crcValue;
        }

        /// <summary>
        /// Updates the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="dataLength">Length of the data.</param>
        public void Update(byte[] data, int dataLength)
        {
            // dataLength must not exceed data.Length, and only the first dataLength bytes are
            // used.
            for (var i = 0; i < dataLength; i++)
            {
                for (var j = 0; j < 8; j++)
                {
                    var bCrcTop = Convert.ToBoolean(_crcValue & 0x8000);
                    // Message bits are shifted into the low end MSB first, so the final register
                    // needs the flush done in Complete.
                    _crcValue = (_crcValue << 1) | ((data[i] >> (7 - j)) & 0x0001);
                    if (bCrcTop)
                    {
                        _crcValue ^= 0x1021;
                    }
                }
                // Bits above 16 build up during the eight shifts but never affect the 0x8000 test,
                // so masking once per byte is enough.
                _crcValue &= UInt16.MaxValue;
            }
        }

        /// <summary>
        /// Completes this instance.
        /// </summary>
        public void Complete()
        {
            // This shifts in 16 zero bits. Call it once after the last Update and before Get,
            // because a second call changes the result.
            for (var i = 0; i < 16; i++)
            {
                var bCrcTop = Convert.ToBoolean(_crcValue & 0x8000);
                _crcValue = (_crcValue << 1) | 0;
                if (bCrcTop)
                {
                    _crcValue ^= 0x1021;
                }
            }
            _crcValue &= UInt16.MaxValue;
        }
    }
}
