/*
 * UpdateAsync decodes the base64 firmware of the component named after the board. It then probes
 * the offered adapters until one sends the CRC request, and sends the header, the data packets,
 * EOT and the closing header through Send. Send and ReadByte share the chosen DataAdapter, so it
 * must be set before they use it.
 */
namespace UpdateManager.Services.Devices.RapidcountBc1000
{
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using CommonServiceLocator;
    using Data.Adapter;
    using Data.Protocols;
    using Logger;
    using Properties;

    /// <summary>
    /// Sends the firmware over YMODEM: the receiver asks with 'C', gets the file header, the data
    /// in 1024-byte packets and EOT, each acknowledged, and an empty header that ends the batch.
    /// </summary>
    [DataAdapterConstraint(
        Connection = ConnectionType.Rs232,
        ReadTimeout = 1000,
        WriteTimeout = 1000,
        TransferRate = 115200)]
    public class RapidcountBc1000Mainboard : RapidcountBc1000Components
    {
        private const int DataLength = 1024;
        /// <summary>
        /// Counts resends after a NAK, so Send writes a packet at most four times.
        /// </summary>
        private const int MaxTry = 3;
        /// <summary>
        /// Milliseconds allowed for each single write and each single byte read.
        /// </summary>
        private const int Timeout = 10000;

        private readonly Ymodem _ymodem = new Ymodem();

        public RapidcountBc1000Mainboard()
        {
            Priority = 0;

            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.Bc1000,
                Description = "RapidcountBc1000MainboardDescription1"
            };

            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.Bc1000,
                Description = "RapidcountBc1000MainboardDescription2"
            };
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            context.ComponentNameReference = "RapidcountBc1000Mainboard";
            var logger = ServiceLocator.Current.GetInstance<ILogger>();

            context.Progress.Report(new UpdateState { IsConnecting = true });

            // The firmware must hold a component with this name, because First throws otherwise,
            // and nothing here catches it.
            var component = context.Firmware.Components.First(x => x.Name == context.ComponentNameReference);
            // Missing data text gives an empty string, which decodes to zero bytes and fails the
            // update before any adapter is opened.
            var firmwareBytes = Convert.FromBase64String(component.Data?.Text?.FirstOrDefault() ?? string.Empty);
            if (firmwareBytes.Length == 0)
                return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };

            // The first adapter whose receiver asks for a CRC transfer is used.
            foreach (var adapter in context.DataAdapters)
            {
                // An adapter that fails to open or read is skipped, while the chosen one stays
                // open for the transfer.
                try
                {
                    adapter.Open();
                    if (await ReadByte(adapter) == Ymodem.CRC)
                    {
                        DataAdapter = adapter;
                        break;
                    }
                }
                catch (Exception)
                {
                }

                // Only adapters that were not chosen get here, whether they answered something
                // else or threw.
                adapter.Close();
            }

            if (DataAdapter == null)
            {
                logger.WriteLine(LogLevel.Error, $"No connected data adapter found for {context.ComponentNameReference}.");
                context.Progress.Report(new UpdateState());
                return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };
            }

            try
            {
                // The header holds the component's Reference as the file name, falling back to
                // RapidcountBc1000Mainboard.bin, together with the byte length. After
                // acknowledging it, the receiver must ask with 'C' again before any data goes out.
                var fileName = component.Reference ?? context.ComponentNameReference + ".bin";
                if (!await Send(_ymodem.CreateInitializePacket(fileName, firmwareBytes.Length)) || await ReadByte(DataAdapter) != Ymodem.CRC)
                    return Failed(logger, context, "file header");

                // Ceiling division: 2500 bytes give (2500 + 1023) / 1024 = 3 packets, and the last
                // one holds 452 bytes plus 572 padding bytes.
                var packets = (firmwareBytes.Length + DataLength - 1) / DataLength;
                for (var i = 0; i < packets; i++)
                {
                    // This is reported before each packet, so 3 packets show 0, 33 and 66, and 100
                    // follows only after the closing header.
                    context.Progress.Report(new UpdateState { Progress = 100 * i / packets });

                    // The last packet is padded with SUB (0x1A) as YMODEM asks.
                    var data = Enumerable.Repeat((byte)0x1A, DataLength).ToArray();
                    // Copies at most the bytes left from offset i * 1024, so a short final packet
                    // keeps its padding.
                    Array.Copy(firmwareBytes, i * DataLength, data, 0, Math.Min(DataLength, firmwareBytes.Length - i * DataLength));

                    // Block numbers start at 1 and wrap modulo 256, so the 256th packet is
                    // numbered 0.
                    if (!await Send(_ymodem.CreatePacket(Ymodem.PacketType.STX, (i + 1) % 256, data)))
                        return Failed(logger, context, $"packet {i}");
                }

                // EOT must be acknowledged, then the receiver asks with 'C' again, and the empty
                // SOH header ends the batch.
                if (!await Send(new[] { Ymodem.EOT }) || await ReadByte(DataAdapter) != Ymodem.CRC
                    || !await Send(_ymodem.CreateClosingPacket(Ymodem.PacketType.SOH)))
                    return Failed(logger, context, "end of transfer");

                // On success the adapter is closed only here, while the other exits after
                // selection close it through Failed or the catch.
                DataAdapter.Close();
                context.Progress.Report(new UpdateState { Progress = 100 });
                return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Success };
            }
            catch (Exception exception)
            {
                // Errors from any write or read during the transfer land here.
                DataAdapter.Close();
                logger.WriteLine(LogLevel.Error, $"Updating {context.ComponentNameReference} failed.", exception);
                context.Progress.Report(new UpdateState());
                return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };
            }
        }

        /// <summary>
        /// Sends a packet until the receiver acknowledges it; a NAK resends it up to MaxTry times,
        /// a cancel or any other answer gives up.
        /// </summary>
        private async Task<bool> Send(byte[] packet)
        {
            // attempt runs from 0 to MaxTry inclusive, which means one first write plus up to
            // three resends.
            for (var attempt = 0; attempt <= MaxTry; attempt++)
            {
                // The token source is disposed right after the write, so the read below gets a
                // fresh ten seconds.
                using (var cancellation = new CancellationTokenSource(Timeout))
                {
                    await DataAdapter.Write(packet, cancellation.Token);
                }

                var answer = await ReadByte(DataAdapter);
                if (answer == Ymodem.ACK)
                    return true;
                // Any answer other than ACK or NAK, such as a cancel, stops the retries at once.
                if (answer != Ymodem.NAK)
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Reads exactly one byte, bounded by the adapter honouring the ten-second token.
        /// </summary>
        private static async Task<byte> ReadByte(DataAdapterBase adapter)
        {
            using (var cancellation = new CancellationTokenSource(Timeout))
            {
                return (await adapter.Read(1, cancellation.Token))[0];
            }
        }

        /// <summary>
        /// Shared exit for protocol failures: closes the chosen adapter, logs the failed step and
        /// sets both the returned status and the board's own status to Failed.
        /// </summary>
        private UpdateResult Failed(ILogger logger, UpdateContext context, string step)
        {
            DataAdapter.Close();
            logger.WriteLine(LogLevel.Error, $"Updating {context.ComponentNameReference} failed at {step}.");
            context.Progress.Report(new UpdateState());
            return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };
        }
    }
}
