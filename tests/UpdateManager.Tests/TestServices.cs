/*
 * Supplies the shared test helpers. Ensure points CommonServiceLocator at SimpleIoc's default
 * container and registers a DebugLogger if none is registered. Run drives one component's update
 * over a single adapter and returns the result together with every progress report. ProgressLog
 * and RecordingLogger keep what they are given in lists, so tests can assert on it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Devices;
using UpdateManager.Services.Logger;

namespace UpdateManager.Tests
{
    /// <summary>Registers what the program's start registers before the components run: the service locator and a logger.</summary>
    internal static class TestServices
    {
        /// <summary>
        /// Serialises Ensure, so two test classes created at once cannot both pass the IsRegistered
        /// check and register ILogger twice.
        /// </summary>
        private static readonly object Lock = new object();

        public static void Ensure()
        {
            lock (Lock)
            {
                // Set on every call; each call installs the same provider.
                ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
                if (!SimpleIoc.Default.IsRegistered<ILogger>())
                    SimpleIoc.Default.Register<ILogger>(() => new DebugLogger());
            }
        }

        /// <summary>Runs one component's update with the firmware over one adapter.</summary>
        public static async Task<(UpdateResult Result, ProgressLog Progress)> Run(DeviceComponentBase component, Firmware firmware, DataAdapterBase adapter)
        {
            var progress = new ProgressLog();
            // The single adapter is wrapped in a one-element array because UpdateContext takes a
            // list of adapters.
            var result = await component.UpdateAsync(new UpdateContext(firmware, progress, new[] { adapter }));
            return (result, progress);
        }
    }

    /// <summary>Collects every progress report synchronously.</summary>
    internal sealed class ProgressLog : IProgress<UpdateState>
    {
        public List<UpdateState> Reports { get; } = new List<UpdateState>();

        public void Report(UpdateState value)
        {
            // Adds on the reporting thread, unlike Progress<T>, which posts to a context; the lock
            // covers reports made from several threads.
            lock (Reports)
                Reports.Add(value);
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException if nothing was reported, because the index becomes
        /// -1.
        /// </summary>
        public int Last => Reports[Reports.Count - 1].Progress;
    }

    /// <summary>Keeps every line written to it.</summary>
    internal sealed class RecordingLogger : ILogger
    {
        public List<string> Lines { get; } = new List<string>();

        /// <summary>
        /// Every overload drops the level and any exception, and keeps only the text, so a symbol
        /// becomes a one-character line.
        /// </summary>
        public void Write(LogLevel level, char symbol) => Add(symbol.ToString());

        public void Write(LogLevel level, string message) => Add(message);

        public void WriteLine(LogLevel level, string message) => Add(message);

        public void WriteLine(LogLevel level, string message, Exception exception) => Add(message);

        private void Add(string line)
        {
            lock (Lines)
                Lines.Add(line);
        }
    }
}
