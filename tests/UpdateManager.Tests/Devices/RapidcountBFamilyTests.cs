/*
 * Runs the B40 and Bc1000 mainboards through TestServices; the B40 goes through the native update
 * library, while the Bc1000 talks YMODEM to a scripted receiver that collects and checks what is
 * sent.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UpdateManager.Data.Crc;
using UpdateManager.Data.Protocols;
using UpdateManager.Services.Devices;
using UpdateManager.Services.Devices.RapidcountB40;
using UpdateManager.Services.Devices.RapidcountBc1000;
using Xunit;

namespace UpdateManager.Tests.Devices
{
    public class RapidcountBFamilyTests
    {
        public RapidcountBFamilyTests()
        {
            // xUnit builds a new instance for each test, so the shared services are ensured before
            // every one.
            TestServices.Ensure();
        }

        [Fact]
        public async Task B40UpdatesThroughTheNativeLibraryAndEachUpdateReportsIntoItsOwnContext()
        {
            var firmware = FirmwareBuilder.With("RapidcountB40Device", "RapidcountB40Mainboard", FirmwareBuilder.Image(4000));

            var (first, firstProgress) = await TestServices.Run(new RapidcountB40Mainboard(), firmware, null);
            var firstReports = firstProgress.Reports.Count;
            var (second, secondProgress) = await TestServices.Run(new RapidcountB40Mainboard(), firmware, null);

            Assert.Equal(UpdateResultStatus.Success, first.Result);
            Assert.Equal(UpdateResultStatus.Success, second.Result);
            Assert.Equal(100, firstProgress.Last);
            // The first run's report count is read again after the second run; if it grew, the
            // second update would have reported into the first run's progress.
            Assert.Equal(firstReports, firstProgress.Reports.Count);
            // Besides reaching 100, the second run must report more than once strictly between 0
            // and 100 outside connecting.
            Assert.True(secondProgress.Reports.Count(r => !r.IsConnecting && r.Progress > 0 && r.Progress < 100) > 1);
            Assert.Equal(100, secondProgress.Last);
        }

        /// <summary>A YMODEM receiver: asks with 'C', checks each packet's CRC and acknowledges it, or cancels after the file header.</summary>
        private static ScriptedAdapter YmodemReceiver(List<byte> received, bool cancel)
        {
            var headers = 0;
            return new ScriptedAdapter(packet =>
            {
                // EOT is answered with ACK and then C, asking for the closing batch header.
                if (packet.Length == 1 && packet[0] == Ymodem.EOT)
                    return new[] { Ymodem.ACK, Ymodem.CRC };
                // A packet is 3 header bytes (start byte, block number, its complement), the data,
                // then a 2-byte CRC-16 CCITT computed from zero.
                var data = packet.Skip(3).Take(packet.Length - 5).ToArray();
                Assert.Equal(new Crc16Ccitt(InitialCrcValue.Zeros).ComputeChecksumBytes(data), packet.Skip(packet.Length - 2).ToArray());
                // A non-zero block number is a data packet; block 0 is a header.
                if (packet[1] != 0)
                {
                    received.AddRange(data);
                    return cancel ? new byte[] { 0x18, 0x18 } : new[] { Ymodem.ACK };
                }
                // The first header (the file header) gets ACK and C to start the data; any later
                // header, the batch end, gets ACK only.
                return ++headers == 1 ? new[] { Ymodem.ACK, Ymodem.CRC } : new[] { Ymodem.ACK };
            }, Ymodem.CRC);
        }

        [Fact]
        public async Task Bc1000SendsTheFirmwareOverYmodem()
        {
            var image = FirmwareBuilder.Image(1500);
            var received = new List<byte>();

            var (result, progress) = await TestServices.Run(new RapidcountBc1000Mainboard(), FirmwareBuilder.With("RapidcountBc1000Device", "RapidcountBc1000Mainboard", image), YmodemReceiver(received, false));

            Assert.Equal(UpdateResultStatus.Success, result.Result);
            Assert.Equal(100, progress.Last);
            Assert.Equal(image, received.Take(image.Length).ToArray());
            // Bytes past the image are the padding of the last data packet, all 0x1A.
            Assert.All(received.Skip(image.Length), b => Assert.Equal(0x1A, b));
        }

        [Fact]
        public async Task Bc1000UpdateFailsWhenTheReceiverCancels()
        {
            var (result, _) = await TestServices.Run(new RapidcountBc1000Mainboard(), FirmwareBuilder.With("RapidcountBc1000Device", "RapidcountBc1000Mainboard", FirmwareBuilder.Image(3000)), YmodemReceiver(new List<byte>(), true));

            // Two 0x18 (CAN) bytes after the first data packet cancel the transfer, and the update
            // must report Failed.
            Assert.Equal(UpdateResultStatus.Failed, result.Result);
        }
    }
}
