/*
 * Writes a base64 firmware image from the update context to a temporary file and copies it onto a
 * removable drive, reporting progress along the way. UpdateAsync runs its stages in a fixed order.
 * It decodes and saves the image, then checks administrator rights and inputs. It asks diskpart
 * for the volume list to find the volume number of the adapter's target drive, runs diskpart again
 * on that volume, then runs an external copy tool and ejects the drive. Each failed check or
 * non-zero exit code returns a Failed result, and IncrementProgressBarAsync fills the progress bar
 * between stages.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;

namespace UpdateManager.Services.Devices.SharedComponents
{
    public abstract class DiskDumpComponentBase : DeviceComponentBase
    {
        private enum Status
        {
            OK = 1,
            DriveNotFound = 2,
            Error = 3
        }

        // Update the current firmware
        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // Tell UpdateManager that we're trying to connect
            context.Progress.Report(new UpdateState { IsConnecting = true });
            
            await IncrementProgressBarAsync(0, 1, context);

            Process process = new Process();

            // Read the base64-encoded component text
            var components = context.Firmware.Components;
            // First throws if no component has the ComponentNameReference name; missing Data or
            // Text leaves encodedComponent null, which the input check below rejects.
            string encodedComponent = components.First(x => x.Name == context.ComponentNameReference).Data?.Text?.FirstOrDefault();

            // Load the DataAdapter and cast it
            var removableDataAdapter = context.DataAdapters.First() as RemovableDataAdapter;

            var installationFolder = @"C:\ProgramData\priledex\UpdateManager\tmp\";
            var installationFile = installationFolder+"removeable.iso";

            // The folder is deleted with its contents and recreated, so each run starts empty and
            // no earlier image remains when the new one is written.
            if (Directory.Exists(installationFolder))
               Directory.Delete(installationFolder, true);
            Directory.CreateDirectory(installationFolder);
            
            // Check if the process is running as admin
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            // Formatting a volume through diskpart needs administrator rights; this flag is only
            // acted on after the image file has been written.
            bool isAdministrator = principal.IsInRole(WindowsBuiltInRole.Administrator);

            await IncrementProgressBarAsync(0, 15, context);

            // Save the firmware in a seperate file in order to work with it
            File.WriteAllBytes(installationFile, Convert.FromBase64String(encodedComponent ?? string.Empty));

            // A null component is written as an empty file, because an empty string decodes to
            // zero bytes; the check below then fails the update.
            await IncrementProgressBarAsync(15, 20, context);

            // Check if all data is useable
            if (string.IsNullOrEmpty(encodedComponent) || !isAdministrator || removableDataAdapter == null ||
                !File.Exists(installationFile))
            {
                return new UpdateResult { Result = UpdateResultStatus.Failed };
            }

            // Dismount Vol2
            process= new Process();
            // The first diskpart session only lists volumes; its redirected output is read after
            // the process has exited.
            await Task.Run(() =>
            {
                process.StartInfo.FileName = "diskpart.exe";
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardInput = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.Start();				
			    		
				process.StandardInput.WriteLine("list volume");
				process.StandardInput.WriteLine("exit");
				process.WaitForExit();
            });

            await IncrementProgressBarAsync(20, 50, context);

            var output = process.StandardOutput.ReadToEnd();

            // Int32.MaxValue marks that no volume matched and stays only if no row's letter equals
            // the target drive.
            int targetDeviceIndex = Int32.MaxValue;
            // Index 1 is the text after the first prompt, which holds the table printed for "list
            // volume"; output without any prompt throws here.
            var listing = output.Split(new[] {"DISKPART>"}, StringSplitOptions.None)[1];
            var splitLines = listing.Split(new[] {"\n"}, StringSplitOptions.None);

            // The first three lines of the listing are skipped, and any line without "Volume" is
            // ignored.
            for (int i = 3; i < splitLines.Length; i++)
            {
                if (splitLines[i].Contains("Volume"))
                {
                    // Fields are taken by position after splitting on single spaces, and each
                    // repeated space yields an empty string. For example, "  Volume 3     E"
                    // splits into "", "", "Volume", "3", four empty strings and "E", which puts
                    // the number at index 3. The letter is the third field without the empty
                    // strings, as the padding shrinks when the number has more digits.
                    var volumeNumber = Int32.Parse(splitLines[i].Split(new[] {" "},StringSplitOptions.None)[3]);
                    var driveLetter = splitLines[i].Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries)[2];

                    // A TargetDrive of "E:" becomes "E" for this comparison; drive C is never
                    // chosen, and if several rows match, the last one wins.
                    if (removableDataAdapter.TargetDrive.Replace(":","") == driveLetter && driveLetter != "C")
                    {
                        targetDeviceIndex = volumeNumber;
                        
                    }

                    driveLetter = null;
                }
            }
            if (targetDeviceIndex == Int32.MaxValue)
            {
                return new UpdateResult{Result = UpdateResultStatus.Failed};
            }
         
            await Task.Run(() =>
            {
                // Start reuses the StartInfo set for the first session, so diskpart runs again
                // with redirected streams, this time acting on the chosen volume.
                process.Start();				
                process.StandardInput.WriteLine("select volume "+targetDeviceIndex);
                process.StandardInput.WriteLine("format FS=FAT32 quick");
                process.StandardInput.WriteLine("clean");
                process.StandardInput.WriteLine("clean");
                process.StandardInput.WriteLine("exit");
                
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            });

            await IncrementProgressBarAsync(50, 80, context);

            // A non-zero exit code from the second diskpart session stops the update before
            // flashing.
            if (process.ExitCode != 0)
            {
                return new UpdateResult{Result = UpdateResultStatus.Failed};
            }
			

            //Flashing
            try
            {
                process = new Process();
                
                await Task.Run(() =>
                {
                    process.StartInfo.FileName = @"C:\ProgramData\priledex\UpdateManager\dd-removable.exe";
                    // With TargetDrive "E:" the tool gets the image path, "E:" and a block size of
                    // 512.
                    process.StartInfo.Arguments = "if="+installationFile+" od="+removableDataAdapter.TargetDrive+" bs=512";
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.StartInfo.RedirectStandardInput = true;
                    process.StartInfo.RedirectStandardOutput = true;
                    process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    process.Start();				
                    process.WaitForExit();

                });
                // Eject runs before the exit code is checked, so the drive is ejected even when
                // the tool fails, and its return value is ignored.
                removableDataAdapter.Eject();

                if (process.ExitCode != 0)
                {
                    return new UpdateResult{Result = UpdateResultStatus.Failed};
                }
                await IncrementProgressBarAsync(80, 100, context);
                
            }
            catch (Exception)
            {
                // Exceptions from starting or waiting on the tool, or from Eject, become a Failed
                // result; earlier stages are outside this try.
                return new UpdateResult{Result = UpdateResultStatus.Failed};
            }

            // Return the update result
            var result = new UpdateResult();
            // The inherited UpdateResult is assigned only on this path; the Failed returns above
            // leave it unchanged.
            this.UpdateResult = result.Result = UpdateResultStatus.Successful;
            return result;
        }

        private async Task IncrementProgressBarAsync(int currentPercent, int aimPercent, UpdateContext context)
        {
            // The range is inclusive, so a call from 0 to 15 reports 16 values and takes about 1.6
            // seconds; consecutive calls repeat their shared boundary value.
            for (int i = currentPercent; i <= aimPercent; i++)
            {
                context.Progress.Report(new UpdateState { Progress = i });
                await Task.Delay(100);
            }
        }
    }
}
