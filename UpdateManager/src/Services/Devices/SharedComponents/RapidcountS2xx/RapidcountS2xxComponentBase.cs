/*
 * Updates an S2xx device by starting S225275_Interop.exe, with the firmware file name and device
 * as quoted arguments, and reading four-byte state messages from it over a named pipe. The decoded
 * image is only checked for being non-empty; the helper receives the file name, not the bytes.
 * While the helper runs, the pipe is polled once a second: 01 02 animates progress to 90, 01 03 FF
 * fails the update, and empty reads count toward a limit of 1000. After the helper exits, the last
 * message read must start with 03 01 for the bar to finish at 100 and the update to succeed.
 */
using System;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using CommonServiceLocator;
using UpdateManager.Services.Logger;
using System.Diagnostics;

namespace UpdateManager.Services.Devices.SharedComponents.RapidcountS2xx
{
    public abstract class RapidcountS2xxComponentBase : DeviceComponentBase
    {
        private enum States
        {
            Booting = 0,
            UpdateMode = 1,
            Updating = 2,
            NormalMode = 3,
        }

        private enum OperationStatus
        {
            Succeeded = 0,
            Failed = 1,
            Timeout = 2,
            Unknown = 3,
        }

        private ILogger _logger;

        private UpdateContext _context;

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            #region INIT

            bool firstRun = true;

            var logger = ServiceLocator.Current.GetInstance<ILogger>();

            context.Progress.Report(new UpdateState { IsConnecting = true });

            #endregion

            #region Update firmware.

            var firmwareComponent = context.Firmware.Components.FirstOrDefault(x => x.Name == context.ComponentNameReference);

            var base64String = firmwareComponent?.Data?.Text?.FirstOrDefault();

            var firmwareContent = Convert.FromBase64String(base64String ?? string.Empty);

            // A missing component or an empty image fails here, before the helper is started.
            if (firmwareContent.Length == 0)
            {
                return new UpdateResult { Result = UpdateResultStatus.Failed };
            }

            ProcessStartInfo entryPoint = new ProcessStartInfo("S225275_Interop.exe")
            {
                Arguments = $"\"{context.Firmware.FileName}\" \"{context.Firmware.Device}\"",
                WindowStyle = ProcessWindowStyle.Minimized,
            };

            var pipeName = "PriledexUpdateManagerS2xx";
            logger.WriteLine(LogLevel.Debug, $"Starting NamedPipe IPC on {pipeName} with args: {entryPoint.Arguments}.");

            // The buffer is declared outside the pipe block so its contents survive for the
            // completion check. A read of zero bytes leaves the previous message in place, so both
            // later checks see the last non-empty message.
            byte[] lRead = new byte[4];
            using (var pipeServer = new NamedPipeClientStream(".", pipeName, PipeDirection.In))
            {
                var entryProcess = Process.Start(entryPoint);
                // Connect is called without a timeout, so this blocks until the helper opens a
                // pipe under this name.
                pipeServer.Connect();

                int connectionRetryCounter = 0;
                int maxRetryCounter = 1000; // 1 retry per sec. = 1000sec. = 16:40min.
                int bytesRead = 1;

                // Polls the pipe once per second while the helper is running, until the retry limit.
                while (!entryProcess.HasExited && connectionRetryCounter < maxRetryCounter)
                {
                    await Task.Delay(1000);

                    if (firstRun)
                    {
                        // Sent once, on the first poll, to switch the display from connecting to
                        // the power-on prompt.
                        context.Progress.Report(new UpdateState { IsConnecting = false, IsPowerOnDevice = true });
                        firstRun = false;
                    }

                    try
                    {
                        // While running we read the 4byte IPC statemachine
                        bytesRead = pipeServer.Read(lRead, 0, lRead.Length);
                        // A pipe read returns 0 at end of stream, so once the helper closes its
                        // end, each poll adds one retry.
                        if (bytesRead > 0)
                        {
                            logger.WriteLine(LogLevel.Debug, "Read IPC state:");
                            var sb = new StringBuilder();
                            for (int i = 0; i < bytesRead; ++i)
                            {
                                // Logs the bytes in hex; for example, the bytes 01 02 00 00 are
                                // logged as "01 02 00 00 ".
                                sb.Append(lRead[i].ToString("X2") + " ");
                            }
                            logger.WriteLine(LogLevel.Debug, $"  {sb.ToString()}");
                            if (lRead[0] == 0x01 && lRead[1] == 0x02)
                            {
                                Trace.WriteLine(DateTime.Now);
                                context.Progress.Report(new UpdateState { Progress = 0, IsPowerOnDevice = false, IsConnecting = false });
                                // This await lasts 91 steps of 10 ms, and the pipe is not read
                                // during that time.
                                await this.IncrementProgressBarAsync(0, 90, context);
                            }
                            sb = null;
                        }
                        else
                        {
                            logger.WriteLine(LogLevel.Debug, "No more IPC data to read.");
                            ++connectionRetryCounter;
                        }

                        var noDevice = (lRead[0] == 0x01 && lRead[1] == 0x03 && lRead[2] == 0xFF);
                        if (noDevice)
                        {
                            logger.WriteLine(LogLevel.Error, "No device has been found.");
                            entryProcess.Dispose();
                            return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };
                        }
                    }
                    catch (Exception exP)
                    {
                        // Read errors are logged and do not count toward the retry limit; the loop
                        // keeps polling.
                        logger.WriteLine(LogLevel.Debug, "IPC read exception", exP);
                    }
                }

                //We can emerge here through process_end too
                if (connectionRetryCounter >= maxRetryCounter)
                {
                    Trace.WriteLine(DateTime.Now);
                    logger.WriteLine(LogLevel.Debug, "S225275_Interop.exe ended abnormal");
                    entryProcess.Dispose();
                    return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };
                }
                logger.WriteLine(LogLevel.Debug, "S225275_Interop.exe terminated...");
                pipeServer.Close();
                entryProcess.Dispose();
                entryProcess = null;
            }

            // Example: if the helper exits without ever writing, lRead is still all zeros and the
            // update fails.
            var isDone = (lRead[0] == 0x03 && lRead[1] == 0x01);
            if (!isDone)
            {
                logger.WriteLine(LogLevel.Error, "Payload transfer not completed.");
                return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };
            }

            await this.IncrementProgressBarAsync(90, 100, context);

            return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Succeed };

            #endregion
        }
        /// <summary>
        /// Reports each whole percent from currentPercent to aimPercent inclusive, 10 ms apart. For
        /// example, 90 to 100 gives 11 reports, and nothing is reported if currentPercent exceeds
        /// aimPercent.
        /// </summary>
        private async Task IncrementProgressBarAsync(int currentPercent, int aimPercent, UpdateContext context)
        {
            for (int i = currentPercent; i <= aimPercent; i++)
            {
                context.Progress.Report(new UpdateState
                {
                    Progress = i,
                    IsPowerOnDevice = false,
                    IsConnecting = false
                });
                await Task.Delay(10);
            }
        }
    }
}
