/*
 * Runs each RS-232 board updater through TestServices.Run against a ScriptedAdapter whose lambda
 * plays the board, then checks the result status, the progress reports and the bytes the updater
 * wrote. Each board script counts its writes in a captured variable, so every frame gets the
 * answer its place in the exchange calls for. A fresh script is built per run, so no count carries
 * over between runs. Unescape, Crc and IntelHex build and check the UpdateBox framing and the hex
 * package. The Ymodem test checks packet building alone, without an adapter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Crc;
using UpdateManager.Data.Protocols;
using UpdateManager.Services.Devices;
using UpdateManager.Services.Devices.Oblatra460Update;
using UpdateManager.Services.Devices.RapidcountS225R1;
using UpdateManager.Services.Devices.RapidcountT200R1;
using UpdateManager.Services.Devices.UpdateBox;
using Xunit;

namespace UpdateManager.Tests.Devices
{
    /// <summary>The RS-232 update mechanisms, each over a script that answers as the board's protocol expects.</summary>
    public class SerialComponentTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so Ensure runs before every
        /// test.
        /// </summary>
        public SerialComponentTests()
        {
            TestServices.Ensure();
        }

        /// <summary>The T200R1 mainboard: board frame and initializer, then 128-byte packets each acknowledged.</summary>
        private static ScriptedAdapter DoublePowerBoard(byte firstAckByte, byte eighthAckByte = 0)
        {
            // Captured by the lambda, so each adapter built here keeps its own count and starts at
            // zero.
            var writes = 0;
            return new ScriptedAdapter(frame =>
            {
                writes++;
                // The first write, the board frame, gets no answer; WriteSync turns null into an
                // empty answer.
                if (writes == 1)
                    return null;
                if (writes == 2)
                {
                    var reply = new byte[] { 0x33, 0xBB, 0x80, 0x07, 0x00, 0x43, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
                    // The last byte is the low byte of the sum of bytes 2 to 10: 0x80 + 0x07 +
                    // 0x43 + 0x01 = 0xCB.
                    reply[12] = (byte)reply.Skip(2).Take(9).Sum(b => b);
                    return reply;
                }
                // Every later write is acknowledged with the frame's own byte 2 echoed at index 2,
                // while firstAckByte and eighthAckByte let a test make the acknowledgement a
                // refusal.
                return new byte[] { firstAckByte, 0xBB, frame[2], 0x07, 0, 0, 0, 0, eighthAckByte, 0, 0, 0, 0 };
            });
        }

        [Fact]
        public async Task DoublePowerUpdateSendsEveryPacketAndSucceeds()
        {
            // At 128 bytes a packet, 200 bytes take two packets, one full and one of 72 bytes.
            var image = FirmwareBuilder.Image(200);
            var adapter = DoublePowerBoard(0x33);

            var (result, progress) = await TestServices.Run(new RapidcountT200R1Mainboard(), FirmwareBuilder.With("RapidcountT200R1Device", "RapidcountT200R1Mainboard", image), adapter);

            Assert.Equal(UpdateResultStatus.Success, result.Result);
            Assert.Equal(100, progress.Last);
            // Skips the board frame and the initializer, leaving only the data packets.
            var packets = adapter.Written.Skip(2).ToList();
            Assert.Equal(2, packets.Count);
            // Each packet carries its data between a four-byte head and a one-byte tail, and the
            // pieces joined in order must give back the image.
            Assert.Equal(image, packets.SelectMany(p => p.Skip(4).Take(p.Length - 5)).ToArray());
            // The tail byte is the low byte of the sum of every byte from index 2 up to the tail.
            Assert.Equal((byte)packets[1].Skip(2).Take(packets[1].Length - 3).Sum(b => b), packets[1].Last());
        }

        /// <summary>
        /// The timeout makes the test fail after 60 seconds instead of hanging if the updater keeps
        /// waiting.
        /// </summary>
        [Fact(Timeout = 60000)]
        public async Task DoublePowerUpdateFailsWhenTheBoardDeclinesAPacket()
        {
            // Two ways to refuse: a wrong first byte, or 0x01 at index 8 behind a correct first
            // byte.
            foreach (var adapter in new[] { DoublePowerBoard(0x00), DoublePowerBoard(0x33, 0x01) })
            {
                var (result, _) = await TestServices.Run(new RapidcountT200R1Mainboard(), FirmwareBuilder.With("RapidcountT200R1Device", "RapidcountT200R1Mainboard", FirmwareBuilder.Image(100)), adapter);

                Assert.Equal(UpdateResultStatus.Failed, result.Result);
                // After the two opening writes, exactly four more writes happen before the updater
                // reports failure.
                Assert.Equal(2 + 4, adapter.Written.Count);
            }
        }

        [Fact]
        public async Task SerialBoardsFailWhenThePackageLacksTheirComponent()
        {
            // Neither name matches any of the three boards, and the adapter never answers.
            var firmware = FirmwareBuilder.With("AnyDevice", "OtherBoard", FirmwareBuilder.Image(128));
            foreach (var board in new DeviceComponentBase[] { new Oblatra460UpdateMainboard(), new RapidcountT200R1Mainboard(), new RapidcountS225R1Mainboard() })
                Assert.Equal(UpdateResultStatus.Failed, (await TestServices.Run(board, firmware, new ScriptedAdapter(frame => null))).Result.Result);
        }

        /// <summary>The Oblatra 460: 0x30 echoed, length answered 0x31, each packet echoed between 0x32 and 0x33/0x34, 0x36 echoed.</summary>
        private static ScriptedAdapter Oblatra460Board(int imageLength, bool corruptEcho)
        {
            // Ceiling division: 300 bytes give (300 + 127) / 128 = 3 packets.
            var packets = (imageLength + 127) / 128;
            var writes = 0;
            return new ScriptedAdapter(frame =>
            {
                writes++;
                // The first write is echoed back as it stands.
                if (writes == 1)
                    return frame;
                if (writes == 2)
                    return new byte[] { 0x31 };
                if (frame.Length == 1 && frame[0] == 0x36)
                    return frame;
                // A copy, so corrupting the echo does not change the array already recorded in
                // Written.
                var echo = frame.ToArray();
                if (corruptEcho)
                    echo[0] ^= 0xFF;
                // With 300 bytes the packets are writes 3 to 5; at write 5, 5 - 2 = 3 reaches the
                // packet count and the frame is also short, so 0x34 ends it.
                var last = frame.Length < 128 || writes - 2 >= packets;
                return new byte[] { 0x32 }.Concat(echo).Concat(new[] { last ? (byte)0x34 : (byte)0x33 });
            });
        }

        [Fact]
        public async Task Oblatra460UpdateSucceedsWithEveryPacketEchoed()
        {
            var image = FirmwareBuilder.Image(300);
            var adapter = Oblatra460Board(image.Length, false);

            var (result, progress) = await TestServices.Run(new Oblatra460UpdateMainboard(), FirmwareBuilder.With("Oblatra460UpdateDevice", "Oblatra460UpdateMainboard", image), adapter);

            Assert.Equal(UpdateResultStatus.Success, result.Result);
            Assert.Equal(100, progress.Last);
            // Pairs each non-connecting report with the next one, so progress must never go down.
            Assert.All(progress.Reports.Where(r => !r.IsConnecting).Zip(progress.Reports.Where(r => !r.IsConnecting).Skip(1), (a, b) => b.Progress >= a.Progress), Assert.True);
            // The length goes out big-endian: 300 = 0x012C.
            Assert.Equal(new byte[] { 0x01, 0x2C }, adapter.Written[1]);
            // Writes 3 to 5 together must hold the whole image, in order.
            Assert.Equal(image, adapter.Written.Skip(2).Take(3).SelectMany(p => p).ToArray());
        }

        [Fact]
        public async Task Oblatra460UpdateFailsWhenTheEchoIsWrong()
        {
            // A 128-byte image fits in one packet, whose echo comes back with its first byte
            // flipped.
            var adapter = Oblatra460Board(128, true);

            var (result, _) = await TestServices.Run(new Oblatra460UpdateMainboard(), FirmwareBuilder.With("Oblatra460UpdateDevice", "Oblatra460UpdateMainboard", FirmwareBuilder.Image(128)), adapter);

            Assert.Equal(UpdateResultStatus.Failed, result.Result);
            // As with the T200R1, four writes follow the two opening ones before failure.
            Assert.Equal(2 + 4, adapter.Written.Count);
        }

        [Fact]
        public async Task Oblatra460UpdateTriesTheNextAdapterAfterASilentOneAndReleasesOneSilentAtTheLength()
        {
            var image = FirmwareBuilder.Image(128);
            var firmware = FirmwareBuilder.With("Oblatra460UpdateDevice", "Oblatra460UpdateMainboard", image);

            // The first adapter never answers; success shows the updater moved on to the second.
            var result = await new Oblatra460UpdateMainboard().UpdateAsync(new UpdateContext(firmware, new ProgressLog(), new[] { new ScriptedAdapter(frame => null), Oblatra460Board(image.Length, false) }));
            Assert.Equal(UpdateResultStatus.Success, result.Result);

            // Echoes only one-byte frames, so the first command is answered but the two-byte
            // length gets nothing.
            var silentAtLength = new ScriptedAdapter(frame => frame.Length == 1 ? frame : null);
            (result, _) = await TestServices.Run(new Oblatra460UpdateMainboard(), firmware, silentAtLength);
            Assert.Equal(UpdateResultStatus.Failed, result.Result);
            // The adapter the update stopped at must be closed again.
            Assert.False(silentAtLength.IsOpen);
        }

        /// <summary>
        /// The UpdateBox bootloader: the autobaud run is answered by its identifier, every frame
        /// (STX, escaped payload and CRC, ETX) by the command plus 0x80 and a version.
        /// </summary>
        private static ScriptedAdapter UpdateBoxBootloader(List<byte> flash, bool breakCrc)
        {
            return new ScriptedAdapter(frame =>
            {
                // A frame made only of 0x55 bytes is the autobaud run.
                if (frame.All(b => b == 0x55))
                    return new byte[] { 0x02, 0x63, 0x34, 0x35, 0x62, 0x33, 0x03 };
                var payload = Unescape(frame);
                // After unescaping, the last two bytes must be the big-endian CRC of all bytes
                // before them.
                Assert.Equal(Crc(payload, payload.Count - 2), payload[payload.Count - 2] * 256 + payload[payload.Count - 1]);
                payload.RemoveRange(payload.Count - 2, 2);
                // Command 0x22 carries flash data after its command byte; the script collects it
                // so tests can compare it with the image.
                if (payload[0] == 0x22)
                    flash.AddRange(payload.Skip(1));
                var reply = new List<byte> { (byte)(payload[0] + 0x80), 1, 2 };
                // Flipping the lowest CRC bit makes every reply fail its check.
                var crc = Crc(reply, reply.Count) ^ (breakCrc ? 1 : 0);
                reply.Add((byte)(crc >> 8));
                reply.Add((byte)crc);
                // 0x02, 0x03 and 0x1B inside the frame are sent as 0x1B followed by the byte plus
                // 0x80, so 0x02 becomes 0x1B 0x82.
                return new byte[] { 0x02 }.Concat(reply.SelectMany(b => b == 0x02 || b == 0x03 || b == 0x1B ? new[] { (byte)0x1B, (byte)(b + 0x80) } : new[] { b })).Concat(new byte[] { 0x03 });
            });
        }

        private static List<byte> Unescape(byte[] frame)
        {
            var payload = new List<byte>();
            // Starts after STX and stops before ETX; on 0x1B the next byte is consumed and 0x80
            // taken off, so 0x1B 0x83 gives 0x03.
            for (var i = 1; i < frame.Length - 1; i++)
                payload.Add(frame[i] == 0x1B ? (byte)(frame[++i] - 0x80) : frame[i]);
            return payload;
        }

        /// <summary>
        /// Runs Init, Update over the first length bytes, Complete, and Get, in that order.
        /// </summary>
        private static int Crc(IList<byte> data, int length)
        {
            var crc = new CrcCcitt();
            crc.Init();
            crc.Update(data.ToArray(), length);
            crc.Complete();
            return crc.Get();
        }

        /// <summary>
        /// Writes the image as Intel HEX data records of up to 16 bytes; 150 bytes give nine full
        /// records, one of 6 bytes and the end record.
        /// </summary>
        private static byte[] IntelHex(byte[] image, string newLine = "\r\n", int badRecord = -1)
        {
            var lines = new List<string>();
            for (var offset = 0; offset < image.Length; offset += 16)
            {
                // Byte count, big-endian address, and record type 0.
                var record = new List<byte> { (byte)System.Math.Min(16, image.Length - offset), (byte)(offset >> 8), (byte)offset, 0 };
                record.AddRange(image.Skip(offset).Take(16));
                // The checksum is the low byte of the negated sum, so a record's bytes add up to 0
                // modulo 256; the record numbered badRecord gets 1 added.
                record.Add((byte)(-record.Sum(b => b) + (offset / 16 == badRecord ? 1 : 0)));
                lines.Add(":" + string.Concat(record.Select(b => b.ToString("X2"))));
            }
            // The Intel HEX end-of-file record.
            lines.Add(":00000001FF");
            return System.Text.Encoding.ASCII.GetBytes(string.Concat(lines.Select(l => l + newLine)));
        }

        [Fact]
        public async Task UpdateBoxBootloaderFlashesTheHexImage()
        {
            var image = FirmwareBuilder.Image(150);
            var flash = new List<byte>();

            var (result, progress) = await TestServices.Run(new UpdateBoxMainboard(), FirmwareBuilder.With("UpdateBoxDevice", "UpdateBoxMainboard", IntelHex(image)), UpdateBoxBootloader(flash, false));

            Assert.Equal(UpdateResultStatus.Success, result.Result);
            Assert.Equal(100, progress.Last);
            Assert.Equal(image, flash.ToArray());

            flash.Clear();
            (result, _) = await TestServices.Run(new UpdateBoxMainboard(), FirmwareBuilder.With("UpdateBoxDevice", "UpdateBoxMainboard", IntelHex(image, "\n")), UpdateBoxBootloader(flash, false));
            Assert.Equal(UpdateResultStatus.Success, result.Result);
            Assert.Equal(image, flash.ToArray());
        }

        [Fact]
        public async Task UpdateBoxUpdateFailsOnAWrongChecksum()
        {
            var flash = new List<byte>();

            var (result, _) = await TestServices.Run(new UpdateBoxMainboard(), FirmwareBuilder.With("UpdateBoxDevice", "UpdateBoxMainboard", IntelHex(FirmwareBuilder.Image(32))), UpdateBoxBootloader(flash, true));

            Assert.Equal(UpdateResultStatus.Failed, result.Result);
            // An empty flash shows that no 0x22 frame reached the board once a reply failed its
            // CRC.
            Assert.Empty(flash);

            (result, _) = await TestServices.Run(new UpdateBoxMainboard(), FirmwareBuilder.With("UpdateBoxDevice", "UpdateBoxMainboard", IntelHex(FirmwareBuilder.Image(64), badRecord: 0)), UpdateBoxBootloader(flash, false));
            Assert.Equal(UpdateResultStatus.Failed, result.Result);
            Assert.Empty(flash);
        }

        [Fact]
        public void YmodemPacketCarriesTheCrc16CcittOfItsData()
        {
            var data = System.Text.Encoding.ASCII.GetBytes("123456789");

            var packet = new Ymodem().CreatePacket(Ymodem.PacketType.SOH, 1, data);

            // SOH, block number 1 and its complement 0xFE.
            Assert.Equal(new byte[] { 0x01, 0x01, 0xFE }, packet.Take(3).ToArray());
            // The two bytes after the data are the CRC of the nine ASCII digits, high byte first.
            Assert.Equal(new byte[] { 0x31, 0xC3 }, packet.Skip(3 + data.Length).ToArray());
        }
    }
}
