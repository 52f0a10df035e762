/*
 * Starts the UpdateService.exe console program as a child process that serves a temp folder on the
 * port of the first client endpoint in the app configuration, so the program's generated client
 * reaches it without changes. The constructor lays out release and beta trees of setup zips,
 * firmware zips and text descriptions before starting it. Start waits for the process's first
 * output line, then polls the port until a TCP connect succeeds; Stop kills the process and waits
 * for it to exit. Through IClassFixture, xUnit shares one instance across a test class and
 * disposes it afterwards, which stops the service and removes the folder.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.ServiceModel.Configuration;
using System.Threading;
using Ionic.Zip;

namespace UpdateManager.Tests.Update
{
    /// <summary>
    /// The update service's stand-in on the localhost port of the program's client endpoint,
    /// serving a folder made here.
    /// </summary>
    public sealed class UpdateServiceFixture : IDisposable
    {
        private Process _service;

        /// <summary>
        /// The initializer runs before the constructor body, so the folder exists before the first
        /// Write.
        /// </summary>
        public string Folder { get; } = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public int Port { get; }

        public UpdateServiceFixture()
        {
            Write("release/setup/1.0.1/setup.zip", Zip("setup.exe", "installer 1.0.1"));
            Write("release/setup/1.0.1/en-GB.txt", "Faster counting");
            Write("release/setup/0.9.0/en-GB.txt", "Old");
            Write("beta/setup/1.0.0/setup.zip", Zip("setup.exe", "installer 1.0.0"));
            Write("beta/firmware/2024-01-10.zip", Zip("old.xml", "old"));
            Write("beta/firmware/2024-03-05.zip", Zip("new.xml", "new"));
            Write("beta/firmware/2024-03-05.de-DE.txt", "Neue Währungen");

            var client = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            // Uses the configured client address's port, so the service listens where the client
            // will call.
            Port = client.Endpoints[0].Address.Port;
            Start();
        }

        public void Start()
        {
            _service = ProcessRunner.Start("UpdateService.exe", $"\"{Folder}\" {Port}");
            // Blocks until the program prints its first line; the text itself is ignored.
            _service.StandardOutput.ReadLine();
            // Up to 100 attempts 100 ms apart, about ten seconds; if no connect succeeds, Start
            // returns without throwing.
            for (var attempt = 0; attempt < 100; attempt++)
            {
                try
                {
                    new TcpClient("127.0.0.1", Port).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Stop()
        {
            _service.Kill();
            // Waiting for exit lets a later Start bind the same port again.
            _service.WaitForExit();
        }

        public void Write(string path, string text) => Write(path, System.Text.Encoding.UTF8.GetBytes(text));

        public void Write(string path, byte[] content)
        {
            var file = Path.Combine(Folder, path);
            // Creates the nested folders a path such as release/setup/1.0.1 needs.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, content);
        }

        /// <summary>
        /// Builds a one-entry zip in memory and keeps the entry name exactly as given, so a test
        /// can put "../" in it.
        /// </summary>
        public static byte[] Zip(string entry, string content)
        {
            using (var zip = new ZipFile())
            using (var stream = new MemoryStream())
            {
                zip.AddEntry(entry, content);
                zip.Save(stream);
                return stream.ToArray();
            }
        }

        public void Dispose()
        {
            Stop();
            Directory.Delete(Folder, true);
        }
    }
}
