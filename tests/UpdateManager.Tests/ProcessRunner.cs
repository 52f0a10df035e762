using System;
using System.Diagnostics;
using System.IO;

namespace UpdateManager.Tests
{
    /// <summary>Starts one of the built console programs beside the tests, under Mono where it runs.</summary>
    internal static class ProcessRunner
    {
        public static Process Start(string exe, string arguments)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe);
            var onMono = Type.GetType("Mono.Runtime") != null;
            var info = new ProcessStartInfo(onMono ? "mono" : path, onMono ? "\"" + path + "\" " + arguments : arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            return Process.Start(info);
        }
    }
}
