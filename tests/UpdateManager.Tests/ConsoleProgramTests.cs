/*
 * Starts the console programs through ProcessRunner and checks how they handle wrong arguments, a
 * real installer path and no arguments at all.
 */
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using Xunit;

namespace UpdateManager.Tests
{
    public class ConsoleProgramTests
    {
        [Fact]
        public void S225275InteropWithWrongArgumentsClosesThePipe()
        {
            // Given one argument instead of the expected two, the program still opens the named
            // pipe; ReadByte returning -1 means the pipe closed without sending a byte, and the
            // process must then exit within 30 seconds.
            using (var process = ProcessRunner.Start("S225275_Interop.exe", "only-one-argument"))
            using (var client = new NamedPipeClientStream(".", "PriledexUpdateManagerS2xx", PipeDirection.In))
            {
                client.Connect(30000);
                Assert.Equal(-1, client.ReadByte());
                Assert.True(process.WaitForExit(30000));
            }
        }

        [Fact]
        public void UpdateRunsTheInstallerSilently()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            // A script stands in for the installer and writes the arguments it receives to
            // arguments.txt, so the test sees exactly what UpdateManager.Update.exe passes on.
            var installer = Path.Combine(folder, RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "setup.cmd" : "setup.sh");
            var output = Path.Combine(folder, "arguments.txt");
            File.WriteAllText(installer, RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
                ? "@echo %* > \"" + output + "\""
                : "#!/bin/sh\necho \"$@\" > '" + output + "'\n");
            // On other platforms the shell script must be made executable, or the updater cannot
            // start it.
            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                System.Diagnostics.Process.Start("chmod", "+x \"" + installer + "\"").WaitForExit();

            using (var process = ProcessRunner.Start("UpdateManager.Update.exe", "-update \"" + installer + "\""))
            {
                Assert.True(process.WaitForExit(60000));
            }

            // Trim drops the newline and the trailing space that echo leaves, so the updater's
            // arguments are compared exactly.
            Assert.Equal("/COMPONENTS=UpdateManagerUpdate /SILENT", File.ReadAllText(output).Trim());
            Directory.Delete(folder, true);
        }

        [Fact]
        public void UpdateWithoutArgumentsPrintsItsCommands()
        {
            using (var process = ProcessRunner.Start("UpdateManager.Update.exe", string.Empty))
            {
                var text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                Assert.Contains("-update <path\\setup.exe>", text);
            }
        }
    }
}
