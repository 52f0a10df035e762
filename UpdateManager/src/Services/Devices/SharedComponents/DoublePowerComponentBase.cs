/*
 * Runs a two-stage firmware update over the component's data adapters. First it decodes the named
 * firmware component from Base64 and builds an initializer frame that carries the packet count and
 * the remainder. It then tries each adapter in turn until one returns a reply matching the awaited
 * frame. After that it streams the firmware in 128-byte packets, checking each acknowledgement and
 * resending on mismatch. If no adapter answers, a WMI query over Plug and Play entities picks the
 * result status. Both stages use the same byte-truncated sum as checksum, and the packet stage
 * relies on the adapter stored in DataAdapter during connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using UpdateManager.Data.Adapter;

namespace UpdateManager.Services.Devices.SharedComponents
{
    using UpdateManager.Properties;
    using UpdateManager.Services.Logger;

    /// <summary>
    /// Base device component for devices with double power update process: power on while connecting, power off and connect while updating.
    /// </summary>
    public abstract class DoublePowerComponentBase : DeviceComponentBase
    {
        /// <summary>
        /// Outcome of the WMI lookup in isACableProblem, used only when no adapter answered the
        /// initializer frame.
        /// </summary>
        private enum Status
        {
            OK = 1,
            ProlificNotFound = 2,
            Error = 3,
            DriverMissing = 4
        };

        /// <summary>
        /// Gets the frame that initializes bootloader.
        /// </summary>
        protected abstract byte[] UpdateModeInitializerFrame { get; }

        /// <summary>
        /// Gets an template for the frame that acknowledges the correct connection.
        /// </summary>
        protected abstract byte[] UpdateModeAwaitedReplyFrame { get; }

        /// <inheritdoc />
        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            {
                // Size of each firmware packet body; the last packet carries the remainder and can
                // be shorter.
                const int maxBodyLength = 128;

                // The logger is resolved through the service locator on every call, so one must be
                // registered before UpdateAsync runs.
                var logger = CommonServiceLocator.ServiceLocator.Current.GetInstance<ILogger>();

                // Announces the connecting phase; most later failure paths reset progress by
                // reporting an empty UpdateState.
                context.Progress.Report(new UpdateState { IsConnecting = true });
                // A missing component gives null, which is rejected below. This runs before any try
                // block, so invalid Base64 leaves UpdateAsync with its exception.
                var arm = context.Firmware.Components.FirstOrDefault(x => x.Name == context.ComponentNameReference)?.Data?.Text?.FirstOrDefault(); // Some devices have 2 *.bin files, need first file always
                var bytes = Convert.FromBase64String(arm ?? string.Empty);
                
                // This return leaves this.UpdateResult untouched, unlike the connection and packet
                // failures below.
                if (bytes.Length == 0) return new UpdateResult { Result = UpdateResultStatus.Failed }; // Must have at least 1 byte

                // Replaced by byte 5 of the accepted reply and used later as a threshold that
                // forces packet resends.
                var headerSum = 0; // Header of Firmware file does not need to be summed up
                // Packet count is the ceiling of length over 128: 300 bytes gives 300 / 128 = 2
                // with remainder 44, so 3 packets.
                var maximumBodyLength = bytes.Length / maxBodyLength;
                var remainder = bytes.Length % maxBodyLength;
                if (remainder != 0) maximumBodyLength++;

                // Used both for the cancellation tokens and for the explicit delay that races the
                // initial read.
                const int timeoutTime = 5000; // 5 sec.

                // The adapter being tried, so that the catch below can release it.
                DataAdapterBase triedAdapter = null;
                // Covers the whole adapter search; exceptions not handled per adapter land in the
                // catch that disposes triedAdapter.
                try
                {
                    var frame = this.UpdateModeInitializerFrame;
                    // The checksum below reads bytes 2 through 11 and writes the last byte, so
                    // shorter frames are rejected before any adapter is opened.
                    if (frame == null || frame.Length < 14) return new UpdateResult { Result = UpdateResultStatus.Failed }; // Some Device have 14 Byte Frames

                    if (this.IsUpdateModeInitializerCalculated)
                    {
                        // The (byte) casts keep only the low 8 bits; for 300 bytes, bytes 4 and 5
                        // become 3 and bytes 6 and 7 become 44.
                        frame[4] = frame[5] = (byte)maximumBodyLength;
                        frame[6] = frame[7] = (byte)remainder;
                    }

                    // The last byte gets the sum of bytes 2 through 11; in a 14-byte frame, byte
                    // 12 is not part of the sum.
                    frame[frame.Length - 1] = this.ComputeChecksum(frame, 2, 10);

                    // Builds a hex dump such as "0A FF " so the exact frame sent can be checked in
                    // the debug log.
                    string writtenFrame = string.Empty;
                    for (int i = 0; i < frame.Length; i++)
                    {
                        writtenFrame += frame[i].ToString("X2") + " ";
                    }

                    logger.WriteLine(LogLevel.Debug, writtenFrame);

                    // Adapters are tried in order, and the first whose reply matches the template
                    // becomes this.DataAdapter.
                    foreach (var adapter in context.DataAdapters)
                    {
                        // Recorded before Open so an unexpected exception can dispose the adapter
                        // that was in use.
                        triedAdapter = adapter;
                        try
                        {
                            adapter.Open();
                        }
                        catch (Exception)
                        {
                            // An adapter that cannot be opened is skipped without logging.
                            continue;
                        }

                        byte[] received;
                        try
                        {
                            // The board frame is optional; the default empty array skips this
                            // write and its 500 ms pause.
                            if (this.BoardFrame != null && this.BoardFrame.Length > 0
)
                            {
                                var cts = new System.Threading.CancellationTokenSource();
                                // The token cancels the write after 5 seconds; an
                                // OperationCanceledException closes this adapter and moves on.
                                cts.CancelAfter(timeoutTime);

                                await adapter.Write(this.BoardFrame, cts.Token);
                            
                                await Task.Delay(500);
                            }
                            {
                                var cts = new System.Threading.CancellationTokenSource();
                                cts.CancelAfter(timeoutTime);
                                await adapter.Write(frame, cts.Token);
                                
                                await Task.Delay(500);
                            }                     
                            
                            {
                                var cts = new System.Threading.CancellationTokenSource();
                                cts.CancelAfter(timeoutTime);
                                // The read is raced against a plain 5-second delay, so a timeout
                                // is detected even if Read does not watch its token.
                                var timeout = Task.Delay(timeoutTime);                            
                                var response = adapter.Read(13, cts.Token);                                 

                                await Task.WhenAny(response, timeout);

                                // When the delay wins, the same cancellation exception is raised
                                // so the handler below closes the adapter and tries the next one.
                                if (!response.IsCompleted) throw new OperationCanceledException();

                                received = await response;
                                
                                string readbytes = string.Empty;
                                for (int i = 0; i < received.Length; i++)
                                {
                                    readbytes += (received[i].ToString("X2") + " ");
                                }

                                logger.WriteLine(LogLevel.Debug, readbytes);
                            }
                        }
                        catch (OperationCanceledException)
                        {
                            adapter.Close();
                            // A timed-out or cancelled exchange is not fatal; the next adapter is
                            // tried.
                            continue;
                        }

                        var reply = this.UpdateModeAwaitedReplyFrame; // 13 bytes always
                        // The template's last byte gets the sum of bytes 2 through 10.
                        reply[reply.Length - 1] = this.ComputeChecksum(reply, 2, 9);

                        // A short reply closes the adapter, and the loop goes on to the next one
                        // because nothing follows this branch.
                        if (received.Length < 13 || reply.Length < 13)
                        {
                            adapter.Close();
                            logger.WriteLine(LogLevel.Debug, String.Format("Port {0} closed.", adapter));
                            logger.WriteLine(LogLevel.Debug, String.Format("Connecting {0} failed. Reply needs 13 bytes at least. Retry on next data adapter.", context.ComponentNameReference));
                        }
                        else
                        {
                            // Bytes 5, 6 and 12 come from the device, so only the other positions
                            // must equal the template.
                            reply[5] = received[5];
                            reply[6] = received[6];
                            reply[12] = received[12];

                            if (!reply.SequenceEqual(received))
                            {
                                adapter.Close();
                                logger.WriteLine(LogLevel.Debug, String.Format("Port {0} closed.", adapter));
                                logger.WriteLine(LogLevel.Debug, String.Format("Connecting {0} failed. Received buffer differs from awaited reply. Retry on next data adapter.", context.ComponentNameReference));
                                continue;
                            }
                            else
                            {
                                // The matching adapter stays open and is kept for the packet
                                // stage, and byte 5 of its reply becomes headerSum.
                                this.DataAdapter = adapter;
                                headerSum = received[5];
                                logger.WriteLine(LogLevel.Debug, String.Format("Connected to {0}.", context.ComponentNameReference));
                                break;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Only the last adapter tried is disposed before reporting failure.
                    triedAdapter?.Dispose();
                    logger.WriteLine(LogLevel.Error, String.Format("Connecting {0} failed.", context.ComponentNameReference), e);
                    context.Progress.Report(new UpdateState());
                    return new UpdateResult { Result = this.UpdateResult = UpdateResultStatus.Failed };
                }

                // Reached when every adapter failed to open, timed out or replied differently.
                if (this.DataAdapter == null)
                {
                    logger.WriteLine(LogLevel.Error, String.Format("No connected data adapter found for {0}.", context.ComponentNameReference));
                    // The WMI result decides between a generic failure and device-specific
                    // statuses.
                    var result = this.isACableProblem();
                    switch (result)
                    {
                        case Status.OK:
                            logger.WriteLine(LogLevel.Info, "Not a cable problem, Status OK");
                            break;
                        case Status.Error:
                                // For these component names an Error status gives specific
                                // results; every branch returns, so no break is needed.
                                if (context.ComponentNameReference == "OblatraSmartMainboard"
                                    || context.ComponentNameReference == "OblatraSmartProMainboard" || context.ComponentNameReference == "OblatraSmartProUsdMainboard")
                                {
                                    logger.WriteLine(LogLevel.Error, String.Format("Old Prolific chip for {0}, please use a Win 7 OS or purchase a new {1}.", context.ComponentNameReference, context.ComponentNameReference));
                                    context.Progress.Report(new UpdateState());
                                    return new UpdateResult { Result = UpdateResultStatus.OblatraFailure };
                                }
                                else
                                if (context.ComponentNameReference == "OblatraSmartPlusMainboard")
                                {
                                    return new UpdateResult { Result = UpdateResultStatus.Failed };
                                }
                                else
                                {
                                    logger.WriteLine(LogLevel.Error, String.Format("Wrong cable for {0}, please use a new cable or a Win 7 OS.", context.ComponentNameReference));
                                    context.Progress.Report(new UpdateState());
                                    return new UpdateResult { Result = UpdateResultStatus.TDeviceFailure };
                                }
                        // For most names this case only logs hints and then falls through to the
                        // generic Failed result below.
                        case Status.ProlificNotFound:
                            if (context.ComponentNameReference == "OblatraSmartMainboard" || context.ComponentNameReference == "OblatraSmartProMainboard")
                            {
                                logger.WriteLine(LogLevel.Error, String.Format("{0}, Prolific Chip not found.", context.ComponentNameReference));
                                logger.WriteLine(LogLevel.Info, String.Format("{0}, Possible problems: Device is not in the right mode, cable is not connected or cable break", context.ComponentNameReference));
                            }
                            else 
                                if(context.ComponentNameReference == "OblatraSmartPlusMainboard"){
                                    return new UpdateResult { Result = UpdateResultStatus.Failed };
                                }
                            else
                                {
                                    logger.WriteLine(LogLevel.Error, String.Format("{0}, Prolific not found.", context.ComponentNameReference));
                                    logger.WriteLine(LogLevel.Info, String.Format("{0}, Possible problems: cable is not connected or cable break", context.ComponentNameReference));
                                }
                            break;
                        // Returns without resetting progress, unlike the Error and generic paths.
                        case Status.DriverMissing:
                            return new UpdateResult { Result = UpdateResultStatus.DriverMissing };
                    }
                    context.Progress.Report(new UpdateState());
                    // Status.OK also ends here, since no adapter is connected either way.
                    return new UpdateResult { Result = UpdateResultStatus.Failed };
                }

                try
                {
                    // Example: with 3 packets, progress reports 0, 33 and 66 before the packets
                    // and 100 once all are accepted.
                    var onePercentProgress = 100.0 / maximumBodyLength;
                    // A single retry budget is shared by all packets. It is restored to 3 whenever
                    // a packet's compared bytes all match.
                    var retry = 3;

                    // A resend decrements j so the loop's ++j repeats the same packet.
                    for (var j = 0; j < maximumBodyLength; ++j)
                    {
                        // Progress is truncated to an integer: with 3 packets, packet 1 reports
                        // 33.
                        context.Progress.Report(new UpdateState { Progress = (Int32)(onePercentProgress * j) });

                        var body = bytes.Skip(maxBodyLength * j).Take(maxBodyLength).ToArray();
                        // Packet layout is sequence j mod 64, body length minus one, body, then a
                        // checksum over those bytes; 0xCC 0xDD are prepended after the sum and
                        // stay outside it. For a 44-byte last packet with j = 2 this gives CC DD
                        // 02 2B, the 44 bytes, and the sum.
                        var packet = new List<byte> { (byte)(j % 64), (byte)(body.Length - 1) };
                        packet.AddRange(body);

                        packet.Add(this.ComputeChecksum(packet));
                        packet.Insert(0, 0xCC);
                        packet.Insert(1, 0xDD);

                        // Open is called before every packet, including resends; Close is only
                        // called when the update finishes or fails.
                        this.DataAdapter.Open();

                        var writeCts = new System.Threading.CancellationTokenSource();
                        writeCts.CancelAfter(timeoutTime);
                        // Cancellation here or in the read below goes to the
                        // OperationCanceledException handler, which closes the adapter and fails.
                        await this.DataAdapter.Write(packet.ToArray(), writeCts.Token);
                        writeCts.Dispose();
                        await Task.Delay(400);

                        var readCts = new System.Threading.CancellationTokenSource();
                        readCts.CancelAfter(timeoutTime);
                        // Up to 13 bytes are requested; a shorter buffer is handled by the length
                        // check below.
                        var response = (await this.DataAdapter.Read(13, readCts.Token)).ToArray();
                        readCts.Dispose();
                        await Task.Delay(400);

                        logger.WriteLine(LogLevel.Debug, String.Format("Packet {0}/{1} length: {2} sent. Received buffer length: {3}.", j, maximumBodyLength - 1, packet.Count(), response.Length));

                        if (response.Length < 7)
                        {
                            // Post-decrement tests before reducing, so from 3 the packet is resent
                            // three times and the fourth failure ends the update.
                            if (retry-- > 0)
                            {
                                logger.WriteLine(LogLevel.Debug, String.Format("Packet {0} re-sent.", j));
                                --j;
                                continue;
                            }
                            else
                            {
                                this.DataAdapter.Close();
                                logger.WriteLine(LogLevel.Error, String.Format("Device declines packet {0} too many times.", j));
                                return new UpdateResult { Result = this.UpdateResult = UpdateResultStatus.Failed };
                            }
                        }

                        // After the two inserts the template has 13 entries: 33 BB, response[2],
                        // 07, response[4..6], five zeros and a checksum. The copies below
                        // overwrite positions 3, 7 and 12, and on the last packet also 1 and 2.
                        // What is actually checked is byte 0 = 0x33, byte 1 = 0xBB (except on the
                        // last packet), and bytes 8 to 11 = 0.
                        var awaited = new List<byte> { response[2], 0x07, response[4], response[5], response[6], 0x00, 0x00, 0x00, 0x00, 0x00 };
                        awaited.Add(this.ComputeChecksum(awaited));
                        awaited.Insert(0, 0x33);
                        awaited.Insert(1, 0xBB);

                        if (j == maximumBodyLength - 1)
                        {
                            awaited[1] = response[1];
                            awaited[2] = response[2];
                        }
                        awaited[3] = response[3];

                        awaited[7] = response[7];
                        awaited[12] = response[12];

                        // loopEnd is 12, so the checksum byte at index 12 is never compared.
                        int loopEnd = awaited.Count() - 1;
                        for (int i = 0; i < loopEnd; i++)
                        {
                            if (response[i] != awaited[i])
                            {
                                // A resend also happens when byte 5 of the reply exceeds headerSum
                                // + 50, even with no budget left; retry is still decremented
                                // because it is evaluated first.
                                if (retry-- > 0 || response[5] > headerSum + 50)
                                {
                                    logger.WriteLine(LogLevel.Debug, String.Format("Packet {0} re-sent.", j));
                                    --j;
                                    // Leaving the compare loop with j reduced makes the outer loop
                                    // send the same packet again.
                                    break;
                                }
                                else
                                {
                                    this.DataAdapter.Close();
                                    logger.WriteLine(LogLevel.Error, String.Format("Device declines re-sent packet {0} too many times.", j));
                                    return new UpdateResult { Result = this.UpdateResult = UpdateResultStatus.Failed };
                                }
                            }
                            else
                            {
                                // Only a packet whose compared bytes all match restores the
                                // budget, so a reply that keeps differing at byte 8 runs it out.
                                if (i == loopEnd - 1 && retry < 3) retry = 3;
                            }
                        }

                        body = null; 
                        packet = null; 
                        response = null; 
                        awaited = null;
                    }
                    // Reached only after every packet has passed the comparison; progress is then
                    // set to 100.
                    this.DataAdapter.Close();
                    context.Progress.Report(new UpdateState { Progress = 100 });
                    return new UpdateResult { Result = this.UpdateResult = UpdateResultStatus.Success };
                }
                catch (OperationCanceledException)
                {
                    // DataAdapter is set here because the earlier null check returns, but the
                    // null-conditional guards the close anyway.
                    this.DataAdapter?.Close();
                    logger.WriteLine(LogLevel.Error, String.Format("Updating {0} failed.", context.ComponentNameReference));
                    return new UpdateResult { Result = this.UpdateResult = UpdateResultStatus.Failed };
                }
                catch (Exception e)
                {
                    // Any other exception disposes the adapter rather than just closing it.
                    this.DataAdapter?.Dispose();
                    logger.WriteLine(LogLevel.Error, String.Format("Updating {0} failed.", context.ComponentNameReference), e);
                    return new UpdateResult { Result = this.UpdateResult = UpdateResultStatus.Failed };
                }

            }
        }

        /// <summary>
        /// Gets a checksum for the block of an array.
        /// </summary>
        /// <param name="offset">Zero-based index of the first element in <paramref name="packet"/>.</param>
        /// <param name="length">Numbner of elements in <paramref name="packet"/>.</param>
        /// <returns>Checksum for the block of elements of the <paramref name="packet"/>.</returns>
        /// <remarks>This method must not for 32-bit integers because this method uses default int type.</remarks>
        protected byte ComputeChecksum(IEnumerable<byte> packet, int offset, int length)
        {
            // Sums into an int and keeps the low 8 bits, i.e. the sum mod 256: 0xFF + 0x02 = 257
            // gives 0x01. A range beyond the array throws IndexOutOfRangeException.
            var checksum = 0;
            var packetArray = packet.ToArray();
            int end = offset + length;
            for (int i = offset; i < end; i++) checksum += packetArray[i];
            return (byte)checksum;
        }

        /// <summary>
        /// Gets a checksum for an array.
        /// </summary>
        /// <remarks>This method must not for 32-bit integers because this method uses default byte type.</remarks>
        protected byte ComputeChecksum(IEnumerable<byte> packet) => this.ComputeChecksum(packet, 0, packet.Count()); // only array of bytes

        /// <summary>
        /// Gets the frame that initializes Uart on board.
        /// </summary>
        protected virtual byte[] BoardFrame => new byte[] { };

        /// <summary>
        /// Gets a flag if the header is calculated.
        /// Default value is true.
        /// </summary>
        protected virtual bool IsUpdateModeInitializerCalculated => true;

        /// <summary>
        /// Walks every Win32_PnPEntity through WMI, and the first entity whose DeviceID contains
        /// the fragment decides the result. Service "Ser2pl" with Status "OK" gives OK, another
        /// status gives Error, and any other service or none gives DriverMissing. No match, or a
        /// ManagementException, gives ProlificNotFound.
        /// </summary>
        private Status isACableProblem()
        {
            var logger = CommonServiceLocator.ServiceLocator.Current.GetInstance<ILogger>();

            try
            {
                ManagementObjectSearcher searchPnP =
       new ManagementObjectSearcher("root\\CIMV2",
       "SELECT * FROM Win32_PnPEntity");

                foreach (ManagementObject queryObj in searchPnP.Get())
                {
                    // The check does not use property, so a matching entity returns on the first
                    // pass, and a non-matching one repeats the same test once per property.
                    foreach (PropertyData property in queryObj.Properties)
                    {
                        if (queryObj["DeviceID"] != null && queryObj["DeviceID"].ToString().Contains("VID_067B&PID_2303"))
                        {
                            if (queryObj["Service"] != null && queryObj["Service"].ToString() == "Ser2pl")
                            {
                                if (queryObj["Status"].ToString() == "OK")
                                {
                                    return Status.OK;                               // Status OK if installed, working an recognized
                                }
                                else {
                                    return Status.Error;
                                }
                            }
                            else {
                                return Status.DriverMissing;
                            }
                        }
                    }
                }
                // Logged only when no entity matched and the query finished without error.
                logger.WriteLine(LogLevel.Info, "ready");

            }
            catch (ManagementException e)
            {
                // Only the stack trace is logged, and the method then reports ProlificNotFound as
                // if nothing matched.
                logger.WriteLine(LogLevel.Error, e.StackTrace);
            }
            return Status.ProlificNotFound;
        }
    }
}
