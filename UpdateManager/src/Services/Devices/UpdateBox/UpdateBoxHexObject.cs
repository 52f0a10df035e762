/*
 * Parses an Intel HEX firmware file into a 1048576-byte image for UpdateBoxBootloader.FlashWrite.
 * The constructor fills the image with 0xFF and then passes the raw file bytes to the Buffer
 * setter. The setter reads line by line and decodes data, end-of-file and extended segment address
 * records. It writes each data byte at its computed address and keeps BufferLength at the highest
 * written address plus one. After parsing, ReadVersion searches the image for a fixed marker
 * followed by a two-digit major and a two-digit minor version.
 */
using System;
using System.IO;
using System.Linq;

namespace UpdateManager.Services.Devices.UpdateBox
{
  public class UpdateBoxHexObject
    {
        private readonly byte[] _buffer;

        public byte[] Buffer
        {
            get
            {
                return _buffer;
            }

            // Does not replace _buffer; it parses value into the existing image. A line ends at CR
            // or LF, so CRLF and LF-only files split line by line.
            set
            {
                // Holds one text line. A line longer than 1024 characters is cut into
                // 1024-character pieces that are parsed one after another.
                var buffer = new byte[1024];
                // Segment base from a type 2 record; data addresses add upperAddress * 16.
                ushort upperAddress =0;

                bool endOfFile = false;

                 using( var ms = new MemoryStream(value))
                {
                    BufferLength = 0;
              
                    do
                    {
                        int i = 0;
                        do
                        {
                            int t = ms.ReadByte();

                            if (t == -1)
                            {
                                endOfFile = true;
                                break;
                            }

                            buffer[i] = (byte)t;
                            // The CR or LF is stored but not counted. In a CRLF file the LF then
                            // forms an empty line whose first byte is not ':', and that line is
                            // skipped.
                            if (buffer[i] == '\r' || buffer[i] == '\n')
                                break;
                            i++;
                        }
                        while (i < 1024);

                        // Lines that do not start with ':' are skipped. A last line that runs into
                        // the end of the stream without CR or LF is not parsed, because endOfFile
                        // is already set.
                        if (buffer[0] == ':' && !endOfFile)
                        {
                            // After ':' come two hex digits of length, four of load offset and two
                            // of type. Data starts at character 9, and the checksum follows the
                            // data at character recordLength*2+9.
                            byte recordLength = AsciiToHex(buffer[1], buffer[2]);
                            byte checkSum = recordLength;
                            ushort loadOffset = AsciiToHex(buffer[3], buffer[4]);
                            checkSum += (byte)loadOffset;
                            // Example: offset digits 12 then 34 give loadOffset 0x1234. The high
                            // byte is added to checkSum before the shift and the low byte after
                            // it.
                            loadOffset = (ushort)((loadOffset << 8) + AsciiToHex(buffer[5], buffer[6]));
                            checkSum += (byte)(loadOffset & 0xff);
                            byte recordType = AsciiToHex(buffer[7], buffer[8]);
                            checkSum += recordType;

                            byte crc = AsciiToHex(buffer[recordLength * 2 + 9], buffer[recordLength * 2 + 10]);
                            switch (recordType)
                            {
                                case 0:
                                    int j = 0;
                                    for (; j < 2 * recordLength; j += 2)
                                    {
                                        byte t = AsciiToHex(buffer[j + 9], buffer[j + 10]);
                                        checkSum += t;
                                        // The target is loadOffset + upperAddress*16 + byte index.
                                        // For example, upperAddress 0x1000 with loadOffset 0x0010
                                        // puts the first byte at 0x10010. An address of 1048576 or
                                        // more throws IndexOutOfRangeException out of the setter
                                        // and the constructor.
                                        Buffer[loadOffset + (upperAddress * 16) + (j >> 1)] = t;
                                    }
                                    // BufferLength only grows, so it counts up to the highest
                                    // address rather than the data bytes. A 4-byte record at
                                    // 0x10010 makes it at least 0x10014.
                                    if (BufferLength < loadOffset + (upperAddress * 16) + (j >> 1))
                                    {
                                        BufferLength = loadOffset + (upperAddress * 16) + (j >> 1);
                                    }
                                    break;
                                case 1:
                                    endOfFile = true;
                                    break;
                                case 2:
                                    // A type 2 record carries four hex digits of segment, and both
                                    // of its bytes are added to checkSum like data.
                                    upperAddress = (ushort)(AsciiToHex(buffer[9], buffer[10]) << 8);
                                    checkSum += (byte)((upperAddress >> 8));
                                    upperAddress += AsciiToHex(buffer[11], buffer[12]);
                                    checkSum += (byte)((upperAddress & 0xff));
                                    break;
                                // Other record types write nothing to the image.
                                default:
                                    break;
                            }


                            // All record bytes plus the checksum must sum to 0 modulo 256; a
                            // mismatch sets BufferLength to 0 and ends parsing, so it stays 0.
                            if (((checkSum + crc) & 0xff) != 0)
                            {
                                BufferLength = 0;
                                endOfFile = true;
                            }


                        }
                    }
                    while (!endOfFile);


                    // The version search runs after every parse, once BufferLength is final.
                    ReadVersion();
                }

            }
        }

        public int BufferLength { get; set; }
        public int VersionMajor { get; private set; }
        public int VersionMinor { get; private set; }



        public UpdateBoxHexObject(byte[] firmwareBuffer)
        {
            // The version parts stay -1 unless ReadVersion finds the marker.
            VersionMajor = -1;
            VersionMinor = -1;

            _buffer = new byte[1048576];
            for (int i = 0; i < 1048576; i++)
            {
                Buffer[i] = 0xff;
            }
            // Parses firmwareBuffer into the 0xFF-filled image. A checksum error leaves
            // BufferLength at 0, which UpdateBoxMainboard treats as nothing to flash.
            Buffer = firmwareBuffer;
        }

        // Try to find firmware version
        private void ReadVersion()
        {
            // Fixed marker bytes, compared one by one against the image.
            byte[] versionCharacter = { 0x46, 0x57, 0x5F, 0x56, 0x45, 0x52, 0x53, 0x49, 0x4F, 0x4E, 0x3A };

            if (versionCharacter.Length > BufferLength)
                return;

            // Start positions run from 0 to BufferLength - marker length - 1. Each mismatch sets
            // both parts back to -1, so other values remain only when the marker is found.
            for (var i = 0; i < BufferLength - versionCharacter.Length; i++)
            {
                var methodFunc = !versionCharacter.Where((t, j) => !(Buffer[i + j] == t)).Any();

                if (methodFunc)
                {
                    i += versionCharacter.Length;
                    // After the marker, characters 0 and 1 form the major version and characters 3
                    // and 4 the minor, read as decimal digits with the character between them
                    // skipped. For example, '1','2', any byte, '0','5' gives 12 and 5. Non-digit
                    // bytes are not checked.
                    VersionMajor = (Buffer[i] - '0') * 10 + (Buffer[i + 1] - '0');
                    VersionMinor = (Buffer[i + 3] - '0') * 10 + (Buffer[i + 4] - '0');
                    return;
                }
                VersionMajor = -1;
                VersionMinor = -1;
            }
        }

        /// <summary>
        /// Maps one hex digit by range only. Bytes from 'a' upwards use the lowercase offset, bytes
        /// from 'A' the uppercase one and bytes from '0' the digit one, while bytes below '0' give
        /// 0. Other characters are not rejected.
        /// </summary>
        private static byte AsciiToHex(byte value)
        {
            byte myhex = 0;

            if (value >= 'a')
            {
                myhex = (byte)(value - 'a' + 10);
            }
            else if (value >= 'A')
            {
                myhex = (byte)(value - 'A' + 10);
            }
            else if (value >= '0')
            {
                myhex = (byte)(value - '0');
            }
            return myhex;
        }


        /// <summary>
        /// Combines two hex digits into one byte, high digit first: '3','F' gives 3*16+15 = 63.
        /// </summary>
        private static byte AsciiToHex(byte highByte, byte lowByte)
        {
            return (byte)((AsciiToHex(highByte) << 4) + AsciiToHex(lowByte));
        }
    }
}
