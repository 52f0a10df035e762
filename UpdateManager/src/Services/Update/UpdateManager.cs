/*
 * Checks a web service for newer program versions and firmware packages, downloads and unpacks
 * them under the common application data folder, and notifies the UI. RequestUpdate reads the
 * branch setting and compares versions. It raises UpdateArrived when the server's version is
 * higher, and otherwise starts a timer that runs PollFirmwareUpdates now and on each interval.
 * DownloadUpdate relies on the branch and _foundNew left by RequestUpdate, so it only downloads
 * after a check has completed. Firmware polling downloads listed packages through
 * RequestFirmwareUpdate, records the package date in settings and writes per-language release
 * notes, and both download paths unpack through ExtractArchive.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using Ionic.Zip;
using UpdateManager.Converter;
using UpdateManager.Helper;
using UpdateManager.Services.Logger;
using UpdateManager.Services.Repositories;
using UpdateManager.ViewModels.Messages;
using GalaSoft.MvvmLight.Messaging;
using UpdateManager.Properties;

namespace UpdateManager.Services.Update
{
    /// <summary>
    /// Owns the service wrapper and the poll timer, and releases both in Dispose.
    /// </summary>
    public class UpdateManager : IDisposable
    {
        private readonly ILogger _logger;
        private readonly ISettingsRepository _settings;
        /// <summary>
        /// Set by RequestUpdate from the UpdateBranch setting and reused by DownloadUpdate and the
        /// firmware poll; it keeps its default until a check has run.
        /// </summary>
        private UpdateBranch _branch;
        private readonly UpdateServiceWrapper _service;
        /// <summary>
        /// Taken while RequestUpdate builds the current version string and while DownloadUpdate
        /// reads _foundNew.
        /// </summary>
        private readonly object _lock;
        /// <summary>
        /// True when the last completed comparison found a higher server version; a comparison that
        /// throws leaves the previous value in place.
        /// </summary>
        private bool _foundNew;
        private System.Timers.Timer _firmwarePollTimer;
        /// <summary>
        /// False until the first package of a poll rewrites the release-note files.
        /// WriteFirmwareLogLocales then sets it so later packages prepend instead of clearing, and
        /// a successful poll resets it.
        /// </summary>
        private bool _fwLogFileCleared;
        private NotifyIcon _trayIcon;
        private bool fwUpdateSucceeded = false;
        public bool FirmwareUpdateSucceeded { get { return fwUpdateSucceeded; } }

        /// <summary>
        /// Raised from a thread-pool thread, so handlers that touch UI controls must marshal to the
        /// UI thread.
        /// </summary>
        public event EventHandler<UpdateAvailableEventArgs> UpdateArrived;

        public UpdateManager(ILogger logger, ISettingsRepository settings, NotifyIcon trayIcon)
        {
            _logger = logger;
            _settings = settings;
            _trayIcon = trayIcon;
            // The wrapper is created here and closed in Dispose.
            _service = new UpdateServiceWrapper(_logger);
            _lock = new object();
        }

        /// <summary>
        /// Requests a version of the selected update branch
        /// </summary>
        public void RequestUpdate()
        {
            // The async lambda becomes an async void delegate, so the task completes at its first
            // await and RequestUpdate returns before the check is done.
            var t = new Task(async () =>
            {
                _branch = await _settings.Get<UpdateBranch>("UpdateBranch");

                var currentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                var currentVersionNumbers = currentVersion.Split('.').Take(3).Select(x => Convert.ToInt32(x)).ToArray();
                var currentVersionNumberString = string.Empty;

                var latestVersionNumberString = string.Empty;

                // GetVersion returns an empty string on failure; Convert.ToInt32 then throws below
                // and the catch skips the comparison.
                var latestVersion = await _service.GetVersion(_branch);
                var latestVersionNumbers = new int[3];

                try
                {
                    // All parts of the server version are used, not just three; an empty or
                    // non-numeric part throws here, leaving _foundNew unchanged.
                    latestVersionNumbers = latestVersion.Split('.').Select(x => Convert.ToInt32(x)).ToArray();

                    lock (_lock)
                    {
                        foreach (var currentVer in currentVersionNumbers)
                        {
                            // Each part is padded to two digits and concatenated, so 1.2.3 gives
                            // "010203".
                            currentVersionNumberString += currentVer.ToString("D2");
                        }
                    }

                    foreach (var latestVer in latestVersionNumbers)
                    {
                        latestVersionNumberString += latestVer.ToString("D2");
                    }

                    //convert to int for compare
                    int currentVersionNumber = 0;
                    int latestVersionNumber = 0;
                    // Example: current 1.2.3 gives 10203 and server 1.3.0 gives 10300, so an
                    // update is found. If the digits exceed int range, TryParse yields 0 for that
                    // side.
                    int.TryParse(currentVersionNumberString, out currentVersionNumber);
                    int.TryParse(latestVersionNumberString, out latestVersionNumber);

                    _foundNew = currentVersionNumber < latestVersionNumber;


                    // The description is fetched even when the version is not newer, but it is
                    // only used in the event.
                    var updateDescription = await _service.GetVersionDescription(_branch, latestVersion, await _settings.Get<string>("Language"));

                    if (_foundNew)
                    {
                        UpdateArrived?.Invoke(this,
                            new UpdateAvailableEventArgs
                            {
                                CurrentVersion = currentVersion,
                                LatestVersion = latestVersion,
                                Description = updateDescription
                            });
                    }

                   
                }
                catch (Exception)
                {
                }

                // start polling firmware updates
                try
                {
                    // Firmware is polled only when no program update is pending, which includes a
                    // comparison that failed while _foundNew was still false.
                    if (!_foundNew)
                    {
                        // start polling for firmware updates if there's no new program version available
                        var firmwarePollInterval = await _settings.Get<int>("FirmwarePollInterval");
                        // Disposing the previous timer keeps repeated checks from stacking timers.
                        // The interval is in milliseconds, and zero or negative values make the
                        // Timer constructor throw into the catch below.
                        _firmwarePollTimer?.Dispose();
                        _firmwarePollTimer = new System.Timers.Timer(firmwarePollInterval);
                        _firmwarePollTimer.Elapsed += PollFirmwareUpdates;
                        _firmwarePollTimer.Start();

                        // poll once immediately
                        PollFirmwareUpdates(this, null);
                    }
                }
                catch (Exception) { }
            });
            t.Start();
        }

        /// <summary>
        /// Starts the download request of the latest setup version
        /// </summary>
        /// <returns></returns>
        public async Task<DownloadState> DownloadUpdate()
        {
            // Returned as-is when no newer version was found, without touching the disk.
            var downloadState = new DownloadState();

            bool foundNew;
            lock (_lock)
            {
                foundNew = _foundNew;
            }

            if (foundNew)
            {
                var currentVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                // Fetched again rather than reused from RequestUpdate, so it reports what the
                // server offers at download time.
                var latestVersion = await _service.GetVersion(_branch);
                
                string workingDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    Resources.WorkingDirCompany, Resources.WorkingDirApplication);
                var downloadLocation = Path.Combine(workingDirectory, "update");
                var localFilePath = Path.Combine(downloadLocation, "setup.zip");
                // Location is set to setup.exe in the update folder; nothing checks that
                // extraction produced that file.
                var localUnzippedFilePath = Path.Combine(downloadLocation, "setup.exe");

                if (!Directory.Exists(downloadLocation))
                    Directory.CreateDirectory(downloadLocation);

                downloadState.CurrentVersion = currentVersion;
                downloadState.LatestVersion = latestVersion;
                downloadState.Location = localUnzippedFilePath;

                // downloading compressed file
                try
                {
                    using (WebClient webClient = new WebClient())
                    {
                        // Only WebException is handled here. Other exceptions, such as a
                        // UriFormatException from an empty URI or errors from ExtractArchive,
                        // reach the caller.
                        await webClient.DownloadFileTaskAsync(new Uri(await _service.GetFileUri(_branch)), localFilePath);
                        downloadState.Successful = true;
                    }
                }
                catch (WebException e)
                {
                    _logger.WriteLine(LogLevel.Error, $"Download for update {latestVersion} failed.", e);

                    // remove downloaded incomplete files
                    FileHelper.TryDelete(localFilePath);

                    // Successful is not set on this path, and the partial zip has already been
                    // removed.
                    return downloadState;
                }

                // unzip the compressed file
                ExtractArchive(localFilePath, downloadLocation);

                // cleanup
                FileHelper.TryDelete(localFilePath);
            }

            return downloadState;
        }

        /// <summary>
        /// Runs on a timer thread at each interval and once directly from RequestUpdate.
        /// </summary>
        private async void PollFirmwareUpdates(object sender, ElapsedEventArgs e)
        {
            var fwDates = await _service.GetFirmwareReleaseDates(_branch);

            // GetFirmwareReleaseDates returns an empty list on failure; that passes this check and
            // ends below as up to date, because the last date becomes MinValue.
            if (fwDates == null)
                return;

            var recentDownload = await _settings.Get<string>("RecentFirmwareDownload");
            DateTime recentDownloadDate;
            if (string.IsNullOrEmpty(recentDownload) || !DateTime.TryParse(recentDownload, out recentDownloadDate))
                recentDownloadDate = DateTime.MinValue;
     
            // Only the last entry decides whether anything is new. If the recorded download is
            // older than it, the loop fetches every listed package.
            var lastFwDate = fwDates.LastOrDefault();
            DateTime lastReleaseDate;
            if (string.IsNullOrEmpty(lastFwDate) || !DateTime.TryParse(lastFwDate, out lastReleaseDate))
                lastReleaseDate = DateTime.MinValue;

            // Equal dates count as up to date, so the package recorded by the last successful
            // download is not fetched again.
            if (recentDownloadDate >= lastReleaseDate)
            {
                _logger.WriteLine(LogLevel.Info, $"Nothing to update. All firmware files are up to date.");
                return;
            }
            fwUpdateSucceeded = false;
            // Every listed package is downloaded in order, not only the newer ones. Each success
            // overwrites RecentFirmwareDownload, so it ends at the last package that succeeded.
            foreach (var fwDate in fwDates)
            {
                var fwPackageUri = await _service.GetFirmwareReleaseFileUri(_branch, fwDate);


                if (!string.IsNullOrEmpty(fwPackageUri))
                {
                    var download = await RequestFirmwareUpdate(fwPackageUri, fwDate + ".zip", fwDate);
                    if (download.Successful)
                    {
                        fwUpdateSucceeded = true;
                        await WriteFirmwareLogLocales(fwDate);
                        _logger.WriteLine(LogLevel.Info, $"Installed firmware package '{fwDate}'.");
                    }
                }
            }

            if (fwUpdateSucceeded)
            {
                // Sends a null payload; subscribers react to the IFirmwareUpdated message type
                // alone.
                Messenger.Default.Send<IFirmwareUpdated>(null);

                // Resetting here makes the next poll that finds new firmware start fresh
                // release-note files.
                _fwLogFileCleared = false;
                LocalizationConverter localizer = new LocalizationConverter();
                _trayIcon.Visible = true;
                _trayIcon.ShowBalloonTip(30000,
                    localizer.GetText("CommonUpdateNotificationTitle"),
                    localizer.GetText("FirmwareFilesUpdated"),
                    ToolTipIcon.Info);

            }
        }

        private async Task WriteFirmwareLogLocales(string firmwarePackageDate)
        {
            // A language whose description comes back empty keeps its file untouched for this
            // package.
            var languages = new List<string>() { "de-DE", "en-GB", "it-IT", "fr-FR", "es-ES" };

            string workingDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                Resources.WorkingDirCompany, Resources.WorkingDirApplication);

            foreach (var language in languages)
            {
                var firmwareLogDescription = await _service.GetFirmwareReleaseDescription(_branch, firmwarePackageDate, language);
                if (!string.IsNullOrEmpty(firmwareLogDescription))
                {
                    // One file per language under the firmware folder, holding lines of the form
                    // "date;description;".
                    var firmwareLogLocale = Path.Combine(workingDirectory, "firmware", language + ".txt");
                    try
                    {
                        // remove each language's file at the first package of a poll (new fw)
                        if (!_fwLogFileCleared)
                        {
                            try
                            {
                                // On the first package of a poll the file is deleted, so notes
                                // from earlier polls are dropped.
                                File.Delete(firmwareLogLocale);
                            }
                            catch (Exception) { /* innocent, ignore delete exception */ }
                        }

                        string oldContent = string.Empty;

                        if (_fwLogFileCleared)
                        {
                            // yet unupdated versions: store old ones and push them up after the current entry
                            try
                            {
                                // Later packages read the existing lines so the new entry is
                                // written above them. For example, packages A then B leave B's
                                // line first.
                                oldContent = File.ReadAllText(firmwareLogLocale);
                                File.Delete(firmwareLogLocale);
                            }

                            catch (Exception) { }

                        }

                        using (StreamWriter writer = File.AppendText(firmwareLogLocale))
                        {
                            await writer.WriteLineAsync($"{firmwarePackageDate};{firmwareLogDescription};");
                            if (_fwLogFileCleared && oldContent != string.Empty)
                            {
                                await writer.WriteAsync(oldContent);
                            }

                        }
                    }
                    catch (Exception) { /* log writing useless, ignore error */}
                }
            }
            // later packages of this poll keep the entries written so far
            _fwLogFileCleared = true;
        }

        /// <summary>
        /// Downloads one firmware zip into the firmware folder, unpacks it there and then stores
        /// firmwarePackageDate as RecentFirmwareDownload; Location is the folder, not a file.
        /// </summary>
        public async Task<DownloadState> RequestFirmwareUpdate(string url, string filename, string firmwarePackageDate)
        {
            var downloadState = new DownloadState();

            string workingDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                Resources.WorkingDirCompany, Resources.WorkingDirApplication);
            var downloadLocation = Path.Combine(workingDirectory, "firmware");
            // Colons are replaced because Windows file names cannot contain them.
            var localFilePath = Path.Combine(downloadLocation, filename.Replace(":", "-"));

            if (!Directory.Exists(downloadLocation))
                Directory.CreateDirectory(downloadLocation);

            downloadState.Location = downloadLocation;

            // downloading compressed file
            try
            {
                using (System.Net.WebClient webClient = new System.Net.WebClient())
                {
                    await webClient.DownloadFileTaskAsync(new Uri(url), localFilePath);
                    downloadState.Successful = true;
                }
            }
            catch (WebException e)
            {
                _logger.WriteLine(LogLevel.Error, $"Download for firmware update package {filename} failed.", e);

                // remove downloaded incomplete files
                FileHelper.TryDelete(localFilePath);

                // The recorded date is left unchanged here, so a later poll still sees newer
                // firmware and tries again.
                return downloadState;
            }

            // unzip the compressed file
            ExtractArchive(localFilePath, downloadLocation);

            // cleanup
            FileHelper.TryDelete(localFilePath);

            // Written only after extraction returns, so an extraction exception keeps the previous
            // date.
            await _settings.Update("RecentFirmwareDownload", firmwarePackageDate);

            return downloadState;
        }

        /// <summary>
        /// Every entry is checked before anything is written, so one entry resolving outside
        /// targetDirectory aborts the whole extraction with InvalidDataException.
        /// </summary>
        private static void ExtractArchive(string archivePath, string targetDirectory)
        {
            // The trailing separator keeps a sibling folder such as "firmware2" from matching the
            // prefix "firmware".
            var basePath = Path.GetFullPath(targetDirectory)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;

            using (ZipFile zip = ZipFile.Read(archivePath))
            {
                foreach (ZipEntry entry in zip)
                {
                    var entryPath = Path.GetFullPath(Path.Combine(targetDirectory, entry.FileName));
                    // GetFullPath has already resolved ".." segments, and the comparison ignores
                    // case as Windows paths do.
                    if (!entryPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                        throw new InvalidDataException($"Archive entry '{entry.FileName}' lies outside of the target directory.");
                }

                // Files already present with the same names are replaced without prompting.
                zip.ExtractAll(targetDirectory, ExtractExistingFileAction.OverwriteSilently);
            }
        }

        #region IDisposable Support
        protected virtual void Dispose(bool disposing)
        {
            if(disposing)
            {
                // Stops further polls; the wrapper then closes its WCF channel, or aborts it when
                // faulted.
                _firmwarePollTimer?.Dispose();
                _service.Dispose();
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
