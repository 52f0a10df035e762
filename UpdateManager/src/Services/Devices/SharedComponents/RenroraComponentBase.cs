/*
 * Installs firmware onto a removable drive. The named component's base64 text is written as a zip
 * file to a temporary folder, the first data adapter's drive is formatted as FAT32, the archive is
 * extracted onto it, and the drive is then ejected. Progress advances in 100 ms steps between
 * fixed marks, and a failed format or eject returns Failed.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UpdateManager.Data.Adapter;
using Ionic.Zip;

namespace UpdateManager.Services.Devices.SharedComponents
{
    public class RenroraComponentBase : DeviceComponentBase
    {
        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            context.Progress.Report(new UpdateState { IsConnecting = true });
            await IncrementProgressBarAsync(0, 1, context);
            var firmwareComponent = context.Firmware.Components.First(x => x.Name == context.ComponentNameReference);
            var base64String = firmwareComponent?.Data?.Text?.FirstOrDefault(); 
            var drive = context.DataAdapters.First() as RemovableDataAdapter;
            var targetDirPath = @"C:\ProgramData\priledex\UpdateManager\tmp\";
            var targetFilePath = $@"{targetDirPath}removeable.zip";

            // Deleting and recreating the folder clears files left by an earlier run before the
            // new archive is written.
            if (Directory.Exists(targetDirPath))
            {
                Directory.Delete(targetDirPath, true);
            }
            Directory.CreateDirectory(targetDirPath);
            await IncrementProgressBarAsync(0, 15, context);

            File.WriteAllBytes(targetFilePath, Convert.FromBase64String(base64String ?? string.Empty));
            await IncrementProgressBarAsync(15, 20, context);

            var letter= drive.FormatDrive("FAT32", true, 16384);
            // FormatDrive returns a bool; false stops the update before anything is extracted.
            if (!letter)
                return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };
            await IncrementProgressBarAsync(20, 25, context);
            var zip = new ZipFile(targetFilePath);
            zip.ExtractAll(drive.TargetDrive);
            zip.Dispose();
            await IncrementProgressBarAsync(25, 50, context);

            // Makes eleven attempts (i from 0 to 10), each after a one-second wait, so the drive
            // gets about 11 s to eject before the update fails.
            for (int i = 0; i <= 10; i++)
            {
                await Task.Delay(1000);

                if (drive.Eject())
                {
                    await IncrementProgressBarAsync(50, 100, context);
                    return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Succeed };
                }
            }

            return new UpdateResult { Result = UpdateResult = UpdateResultStatus.Failed };
        }

        /// <summary>
        /// Each step waits 100 ms, so 50 to 100 makes 51 reports and takes about 5 s.
        /// </summary>
        private async Task IncrementProgressBarAsync(int currentPercent, int aimPercent, UpdateContext context)
        {
            for (int i = currentPercent; i <= aimPercent; i++)
            {
                context.Progress.Report(new UpdateState
                {
                    Progress = i,
                });
                await Task.Delay(100);
            }
        }

    }
}
