/*
 * Updates the Oblatra 460 mainboard firmware over a serial adapter in two stages. UpdateAsync
 * decodes the Base64 image from the context, then tries each adapter in context.DataAdapters in
 * turn: it opens the adapter, sends 0x30 and expects it echoed, then sends the image length and
 * expects 0x31. The first adapter that passes both steps is stored in the inherited DataAdapter
 * property. The download stage then sends the image through it in 128-byte packets, each echoed
 * back between a status byte and an end byte, and finishes with a 0x36 byte. Progress goes to
 * context.Progress, and each failure path returns Failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Logger;

namespace UpdateManager.Services.Devices.Oblatra460Update
{
    /// <summary>
    /// Component for the Oblatra 460 mainboard firmware update.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 1000, WriteTimeout = 1000,
        TransferRate = 9600)]
    public class Oblatra460UpdateMainboard : Oblatra460UpdateComponents
    {
        /// <summary>
        /// Sets Priority 0 and three descriptors, each pairing a step image with a description key;
        /// the demo mainboard copies both values from a new instance of this class.
        /// </summary>
        public Oblatra460UpdateMainboard()
        {
            Priority = 0;

            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Properties.Resources.Oblatra460Update_0,
                Description = "Oblatra460UpdateMainboardDescription1"
            };

            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Properties.Resources.Oblatra460Update_1,
                Description = "Oblatra460UpdateMainboardDescription2"
            };

            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Properties.Resources.Oblatra460Update_2,
                Description = "Oblatra460UpdateMainboardDescription3"
            };
        }

        /// <summary>
        /// The connection region and the download region each catch their own exceptions and turn
        /// them into a Failed result.
        /// </summary>
        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            #region Update

            // This name selects the firmware component below and appears in the log messages.
            context.ComponentNameReference = "Oblatra460UpdateMainboard";
            // This 5000 ms limit applies to every write and read below, each with a fresh
            // CancellationTokenSource; the handshake reads also race a Task.Delay of the same
            // length.
            int timeout = 5000;
            var logger = ServiceLocator.Current.GetInstance<ILogger>();

            context.Progress.Report(new UpdateState { IsConnecting = true });

            // Data.Text holds the image as Base64. A missing component or value becomes an empty
            // string, which decodes to zero bytes and is rejected just below.
            string firmware = context.Firmware.Components.FirstOrDefault(x => x.Name == context.ComponentNameReference)?.Data?
                .Text?.FirstOrDefault();
            // A string that is not valid Base64 makes FromBase64String throw FormatException here,
            // outside both try blocks.
            var firmwareBytes = Convert.FromBase64String(firmware ?? string.Empty);

            if (firmwareBytes.Length == 0)
                return new UpdateResult { Result = UpdateResultStatus.Failed };

            // The adapter being tried, so that the catch below can release it.
            DataAdapterBase dataAdapter = null;
            try
            {
                foreach (var adapter in context.DataAdapters)
                {
                    dataAdapter = adapter;

                    try
                    {
                        // An adapter that cannot be opened is skipped without being closed.
                        dataAdapter.Open();
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    // Stage 1: the device must echo this single 0x30 byte.
                    var handshake1 = new byte[] { 0x30 };
                    var cancellationToken = new CancellationTokenSource();
                    cancellationToken.CancelAfter(timeout);

                    logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #1");

                    await dataAdapter.Write(handshake1, cancellationToken.Token);

                    logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #2");

                    cancellationToken = new CancellationTokenSource();
                    cancellationToken.CancelAfter(timeout);

                    byte[] receivedHandshakeBytes;

                    try
                    {
                        // The read is raced against a delay, so the wait ends after the timeout
                        // whether or not Read observes its token; a lost race is treated as a
                        // cancellation, and the adapter is closed before the next one is tried.
                        var delayTask = Task.Delay(timeout);

                        var readTask = dataAdapter.Read(1, cancellationToken.Token);
                        await Task.WhenAny(readTask, delayTask);

                        if (!readTask.IsCompleted)
                            throw new OperationCanceledException();

                        receivedHandshakeBytes = await readTask;

                        logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #3");
                    }
                    catch (OperationCanceledException)
                    {
                        logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #4");

                        dataAdapter.Close();

                        continue;
                    }

                    if (!receivedHandshakeBytes.SequenceEqual(handshake1))
                    {
                        dataAdapter.Close();

                        logger.WriteLine(LogLevel.Debug,
                            $"Handshake stage 1 failed for {context.ComponentNameReference}. Retry on next data adapter.");

                        continue;
                    }

                    // Stage 2 sends the image length as two bytes, high byte first: 1000 bytes
                    // gives 3 and 232, since 3 × 256 + 232 = 1000.
                    var handshake2 = new[] { (byte)(firmwareBytes.Length / 256), (byte)(firmwareBytes.Length % 256) };

                    cancellationToken = new CancellationTokenSource();
                    cancellationToken.CancelAfter(timeout);

                    await dataAdapter.Write(handshake2, cancellationToken.Token);

                    logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #5");

                    cancellationToken = new CancellationTokenSource();
                    cancellationToken.CancelAfter(timeout);

                    var delayTask2 = Task.Delay(timeout);

                    var readTask2 = dataAdapter.Read(1, cancellationToken.Token);
                    await Task.WhenAny(readTask2, delayTask2);

                    // A timeout here is thrown outside the inner try, so it reaches the outer
                    // catch, which disposes the adapter and ends the update as Failed instead of
                    // moving on to the next adapter.
                    if (!readTask2.IsCompleted)
                        throw new OperationCanceledException();

                    var receivedHandshake2Bytes = readTask2.Result;

                    logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #6");

                    // The device answers 0x31 when it accepts the length.
                    if (!receivedHandshake2Bytes.SequenceEqual(new byte[] { 0x31 })) // Not successful
                    {
                        dataAdapter.Close();

                        logger.WriteLine(LogLevel.Debug,
                            $"Handshake stage 2 failed for {context.ComponentNameReference}. Retry on next data adapter.");

                        continue;
                    }

                    // DataAdapter is only set here, so the null check after the loop means that no
                    // adapter passed both handshakes, and the download region uses this adapter.
                    DataAdapter = dataAdapter;

                    logger.WriteLine(LogLevel.Debug, $"Connected to {context.ComponentNameReference}.");

                    break;
                }
            }
            catch (Exception ex)
            {
                dataAdapter?.Dispose();

                logger.WriteLine(LogLevel.Error, $"Connecting {context.ComponentNameReference} failed.", ex);

                // Sets the component's UpdateResult as well as the returned result.
                return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };
            }

            if (DataAdapter == null)
            {
                logger.WriteLine(LogLevel.Error,
                    $"No connected data adapter found for {context.ComponentNameReference}.");

                // Reports a default UpdateState, without the connecting flag, before giving up.
                context.Progress.Report(new UpdateState());

                return new UpdateResult { Result = UpdateResultStatus.Failed };
            }
            #endregion

            #region Download
            try
            {
                // maxTry limits both the resends per packet and the attempts at the finish byte.
                const int maxTry = 3;
                var actualTry = maxTry;
                // Full 128-byte packets plus one short packet for any remainder. For example, 1000
                // bytes gives 7 full packets and then 8 packets in all (percentByPacket is 100/8).
                var packets = firmwareBytes.Length / 128;
                // Each packet reply ends with 0x33, or with 0x34 for the last packet; the switch
                // happens just before the check.
                var endByte = (byte)0x33;
                var remainingBytes = firmwareBytes.Length % 128;

                if (remainingBytes != 0)
                    packets++;
                // With 8 packets, each one adds 12.5, so the report after packet index 3 is
                // (int)(12.5 × 4) = 50.
                var percentByPacket = 100.0 / packets;

                for (var i = 0; i < packets; i++)
                {
                    context.Progress.Report(new UpdateState { Progress = (int)(percentByPacket * i) });

                    // The last packet holds only the remainder: for a 1000-byte image, bytes 896
                    // to 999, which is 104 bytes.
                    var txPacket = firmwareBytes.Skip(128 * i).Take(128).ToArray();
                    var cancellationToken = new CancellationTokenSource();
                    cancellationToken.CancelAfter(timeout);

                    logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #7");

                    await DataAdapter.Write(txPacket, cancellationToken.Token);

                    logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #8");

                    await Task.Delay(200);

                    cancellationToken = new CancellationTokenSource();
                    cancellationToken.CancelAfter(timeout);

                    // The reply is read one byte at a time: a status byte, then txPacket.Length
                    // echoed bytes, then the end byte, so a full packet yields 130 bytes; a read
                    // that returns nothing adds 0 through FirstOrDefault.
                    var response = new List<byte>();
                    var enumerable = await DataAdapter.Read(1, cancellationToken.Token);

                    response.Add(enumerable.FirstOrDefault());

                    logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #9");

                    for (var n = 0; n < txPacket.Length; n++)
                    {
                        cancellationToken = new CancellationTokenSource();
                        cancellationToken.CancelAfter(timeout);

                        var bytes = await DataAdapter.Read(1, cancellationToken.Token);

                        response.Add(bytes.FirstOrDefault());

                        logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #10");
                    }

                    cancellationToken = new CancellationTokenSource();
                    cancellationToken.CancelAfter(timeout);

                    var bytes2 = await DataAdapter.Read(1, cancellationToken.Token);

                    response.Add(bytes2.FirstOrDefault());

                    logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #11");

                    // Drops the leading status byte, leaving the echo to compare with the packet
                    // sent.
                    var received = response.Skip(1).Take(txPacket.Length);

                    if (i == packets - 1)
                        endByte = 0x34;

                    // A packet is accepted only if the reply starts with 0x32, ends with the
                    // expected end byte and echoes the packet exactly.
                    if (response.FirstOrDefault() != 0x32 || response.LastOrDefault() != endByte
                        || !received.SequenceEqual(txPacket))
                    {
                        // The post-decrement compares before decrementing, so starting from 3 a
                        // packet is resent three times and the fourth rejection, at 0, fails the
                        // update; i-- together with continue repeats the same index.
                        if (actualTry-- != 0)
                        {
                            logger.WriteLine(LogLevel.Debug, $"Packet {i} re-sent.");

                            i--;

                            continue;
                        }

                        DataAdapter.Close();

                        logger.WriteLine(LogLevel.Error, $"Device declines packet {i} too many times.");

                        return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };
                    }

                    // A good packet restores the full budget, so retries count per packet and not
                    // over the whole image.
                    if (actualTry < maxTry)
                        actualTry = maxTry;

                    logger.WriteLine(LogLevel.Debug, $"Packet {i}/{packets - 1} sent.");

                    context.Progress.Report(new UpdateState { Progress = (int)(percentByPacket * (i + 1)) });
                }

                // actualTry is back at maxTry here, because the last packet succeeded, so the 0x36
                // byte is sent up to three times, each time waiting for it to be echoed.
                var finish = new byte[] { 0x36 };

                while (actualTry != 0)
                {
                    var cancellationToken = new CancellationTokenSource();
                    cancellationToken.CancelAfter(timeout);

                    await DataAdapter.Write(finish, cancellationToken.Token);

                    logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #12");

                    await Task.Delay(200);

                    cancellationToken = new CancellationTokenSource();
                    cancellationToken.CancelAfter(timeout);

                    var response = await DataAdapter.Read(1, cancellationToken.Token);

                    logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #13");

                    if (response.SequenceEqual(finish))
                    {
                        DataAdapter.Close();

                        // Success closes the adapter and also records Successful in UpdateResult.
                        return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Successful };
                    }

                    actualTry--;
                }

                DataAdapter.Close();

                logger.WriteLine(LogLevel.Error, "Device declines finish packet too many times.");

                return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };
            }
            catch (OperationCanceledException)
            {
                // A timed-out write or read in the download ends here and only closes the adapter,
                // while any other exception below disposes it.
                logger.WriteLine(LogLevel.Debug, $"{nameof(Oblatra460UpdateMainboard)} #14");

                DataAdapter?.Close();

                logger.WriteLine(LogLevel.Error, $"Updating {context.ComponentNameReference} failed.");

                return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };
            }
            catch (Exception ex)
            {
                DataAdapter?.Dispose();

                logger.WriteLine(LogLevel.Error, $"Updating {context.ComponentNameReference} failed.", ex);

                return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };
            }
            #endregion
        }
    }
}
