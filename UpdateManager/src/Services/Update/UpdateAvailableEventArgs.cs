/*
 * Event data for an available update; DownloadState adds whether the download succeeded and where
 * the file went.
 */
using System;

namespace UpdateManager.Services.Update
{
    public class UpdateAvailableEventArgs : EventArgs
    {
        public string CurrentVersion { get; set; }

        public string LatestVersion { get; set; }

        public string Description { get; set; }
    }

    public class DownloadState : UpdateAvailableEventArgs
    {
        public bool Successful { get; set; }
        public string Location { get; set; }
    }
}
