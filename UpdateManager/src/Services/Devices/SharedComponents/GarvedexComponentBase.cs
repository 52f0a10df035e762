using System;
using System.Linq;
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using System.IO;
using UpdateManager.Services.Devices.RapidcountT575.Removable;
using UpdateManager.Services.Devices.RapidcountX500R2.Removable;

namespace UpdateManager.Services.Devices.SharedComponents
{
    /// <summary>
    /// Copies the firmware file onto the formatted removable drive under a device-specific folder
    /// and extension, then ejects the drive.
    /// </summary>
    public class GarvedexComponentBase : DeviceComponentBase
    {
        // Update the current firmware
        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {

            // Tell UpdateManager that we're trying to connect
            context.Progress.Report(new UpdateState { IsConnecting = true });

            await IncrementProgressBarAsync(0, 1, context);

            // Read the base64-encoded component text
            var component = context.Firmware.Components.First(x => x.Name == context.ComponentNameReference);
            string encodedComponent = component.Data?.Text?.FirstOrDefault();

            // A component without firmware data fails before the drive is touched.
            if (string.IsNullOrEmpty(encodedComponent))
                return new UpdateResult { Result = this.UpdateResult = UpdateResultStatus.Failed };

            // Load the DataAdapter and cast it
            var removableDataAdapter = context.DataAdapters.First() as RemovableDataAdapter;

            // The reference names the firmware file and must be a plain file name
            var reference = component.Reference;
            // Rejecting invalid file-name characters keeps path separators out of both paths built
            // from it.
            if (reference != null && reference.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                var invalidResult = new UpdateResult();
                this.UpdateResult = invalidResult.Result = UpdateResultStatus.Failed;
                return invalidResult;
            }

            // Create temporary folder for the firmware file
            var installationFolder = $@"C:\ProgramData\priledex\UpdateManager\tmp\";
            // For example, reference "FW12" gives tmp\FW12.APPU. A null reference gives ".APPU".
            var installationFile = $@"{installationFolder}{reference}.APPU";

            // Check if the installation directory already exists
            if (Directory.Exists(installationFolder))
                Directory.Delete(installationFolder, true);
            Directory.CreateDirectory(installationFolder);

            await IncrementProgressBarAsync(0, 15, context);

            // Save the firmware in a seperate file in order to work with it
            File.WriteAllBytes(installationFile, Convert.FromBase64String(encodedComponent ?? string.Empty));

            await IncrementProgressBarAsync(15, 20, context);

            // Format the drive using the removable DataAdapter
            var formattingCompleted = removableDataAdapter.FormatDrive("FAT32", true, 16 * 1024, "", false);
            if (!formattingCompleted)
                return new UpdateResult { Result = this.UpdateResult = UpdateResultStatus.Failed };

            await IncrementProgressBarAsync(20, 25, context);

            // Prepare the target drive
            var targetDrive = removableDataAdapter.TargetDrive + @"\";

            // These instances exist only to supply type names, which are compared with
            // ComponentNameReference to pick the device layout.
            var projectRapidcountX500R2RemovableMainboard = new RapidcountX500R2RemovableMainboard();
            var projectRapidcountT575RemovableMainboard = new RapidcountT575RemovableMainboard();

            var rcX500R2 = projectRapidcountX500R2RemovableMainboard.GetType().Name;
            var rcT575 = projectRapidcountT575RemovableMainboard.GetType().Name;

            var rcX500R2Selected = context.ComponentNameReference.Equals(rcX500R2);
            var rcT575Selected = context.ComponentNameReference.Equals(rcT575);

            if (rcX500R2Selected)
            {
                // File.Copy does not create directories, so the folder must exist first. For
                // example, TargetDrive "E:" with reference "FW12" yields "E:\AIN\FW12.AIN".
                Directory.CreateDirectory($"{removableDataAdapter.TargetDrive}\\AIN");
                targetDrive += $@"AIN\" + reference + ".AIN";
            }
            else if (rcT575Selected)
            {
                Directory.CreateDirectory($"{removableDataAdapter.TargetDrive}\\UPFILE");
                targetDrive += $@"UPFILE\" + reference + ".CSB";
            }
            else
            {
                targetDrive += reference + ".APPU";
            }


            // Without overwrite, this throws if the file already exists on the drive. This method
            // does not catch that exception.
            File.Copy(installationFile, targetDrive);

            await IncrementProgressBarAsync(25, 50, context);


            // Allows up to 11 eject attempts, each preceded by a one-second wait, so it takes
            // about 11 s before reporting failure.
            for (var i = 0; i <= 10; i++)
            {
                await Task.Delay(1000);
                if (removableDataAdapter.Eject())
                {
                    await IncrementProgressBarAsync(50, 100, context);

                    // Return the update result
                    var result = new UpdateResult();
                    this.UpdateResult = result.Result = UpdateResultStatus.Successful;
                    return result;

                }

            }

            // Return the update result
            var failedResult = new UpdateResult();
            this.UpdateResult = failedResult.Result = UpdateResultStatus.Failed;
            return failedResult;
        }

        private async Task IncrementProgressBarAsync(int currentPercent, int aimPercent, UpdateContext context)
        {
            for (int i = currentPercent; i <= aimPercent; i++)
            {
                context.Progress.Report(new UpdateState { Progress = i });
                await Task.Delay(100);
            }
        }
    }
}
