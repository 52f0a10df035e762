using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using UpdateManager.Data.Adapter;

namespace UpdateManager.Services.Devices.SharedComponents
{
    /// <summary>
    /// Formats drive with Diskpart
    /// </summary>
    public class DiskpartFormatter
    {
        /// <summary>
        /// Formats drive with FAT32
        /// </summary>
        /// <param name="removableDataAdapter">RemovableDataAdapter</param>
        /// <returns>int</returns>
        public async Task<int> FormatDrive(RemovableDataAdapter removableDataAdapter)
        {
            // One Process object runs diskpart twice: first to list volumes, then to run the
            // format script. The exit code of the second run is returned.
            var p = new Process();

            await Task.Run(() =>
            {
                p.StartInfo.FileName = "diskpart.exe";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardInput = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;

                p.Start();

                p.StandardInput.WriteLine("list volume");          //1. select all volumes
                p.StandardInput.WriteLine("exit");                 //2. exit 

                p.WaitForExit();
            });

            var output = p.StandardOutput.ReadToEnd();          // read output
            var targetDeviceIndex = int.MaxValue;
            // Element 1 is the text after the first prompt, which holds the "list volume" table.
            // If the output has no prompt, this throws IndexOutOfRangeException.
            var table = output.Split(new [] { "DISKPART>" }, StringSplitOptions.None)[1];  //cut all commands and header
            var rows = table.Split(new [] { "\n" }, StringSplitOptions.None);              // split in rows

            // Rows 0 to 2 hold the header and separator lines, so they are skipped.
            for (var i = 3; i < rows.Length; i++)
            {
                if (rows[i].Contains("Volume"))
                {
                    // Splitting on single spaces keeps empty entries, so the number's position
                    // depends on the column padding in diskpart's output. The letter is taken
                    // without the empty entries, as the padding shrinks for longer numbers.
                    var index = int.Parse(rows[i].Split(new [] { " " }, StringSplitOptions.None)[3]); //3rd element 0-3
                    var label = rows[i].Split(new [] { " " }, StringSplitOptions.RemoveEmptyEntries)[2]; //3rd non-empty element
                    // A volume is chosen only when its letter equals the target drive without the
                    // colon. C is never chosen. On several matches, the last one wins.
                    if (removableDataAdapter.TargetDrive.Replace(":", "") == label && label != "C") targetDeviceIndex = index;
                }
            }

            // int.MaxValue means no matching volume. The caller receives it in place of an exit
            // code.
            if (targetDeviceIndex == int.MaxValue) return int.MaxValue;

            await Task.Run(() =>
            {
                p.Start();

                p.StandardInput.WriteLine("select volume " + targetDeviceIndex);    // select device
                p.StandardInput.WriteLine("format FS=FAT32 quick");                 // quick format FAT32
                p.StandardInput.WriteLine("clean");                                 // delete all partitions
                p.StandardInput.WriteLine("clean");                                 // second deletion (cache)
                p.StandardInput.WriteLine("exit");                                  // close

                output = p.StandardOutput.ReadToEnd();  
                
                p.WaitForExit();
            });

            return p.ExitCode;
        }
    }
}
