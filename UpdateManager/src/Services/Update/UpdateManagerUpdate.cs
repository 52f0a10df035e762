/*
 * Reacts to arriving application updates and drives their installation. UpdateArrived records the
 * arrival and, depending on whether the window is minimized, either shows a tray balloon or asks
 * at once; ShowUpdateInstallPrompt asks the user, downloads the update, writes out the bundled
 * updater, starts it on the downloaded file and closes the app. IsMinimized and TrayIcon must be
 * set by the host beforehand, since an arrival while minimized uses the tray icon.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using UpdateManager.Converter;
using UpdateManager.Helper;
using UpdateManager.Properties;
using UpdateManager.Services.Logger;
using UpdateManager.ViewModels;
using Application = System.Windows.Application;
using Cursors = System.Windows.Input.Cursors;

namespace UpdateManager.Services.Update
{
    internal class UpdateManagerUpdate
    {
        private bool _isMinimized;

        private System.Windows.Forms.NotifyIcon _trayIcon;

        /// <summary>
        /// Replaced on each arrival, so only the latest update is kept for the balloon click.
        /// </summary>
        private ArrivedUpdate _arrivedUpdate;

        /// <summary>
        /// Set by App as its window is minimized to the tray or restored.
        /// </summary>
        public bool IsMinimized { set { _isMinimized = value; } }

        public System.Windows.Forms.NotifyIcon TrayIcon { set { _trayIcon = value; } }

        /// <summary>
        /// The last arrival, for the install prompt that a click on the tray balloon opens.
        /// </summary>
        public ArrivedUpdate ArrivedUpdate => _arrivedUpdate;

        public void UpdateArrived(object sender, UpdateAvailableEventArgs e)
        {
            // The sender is cast with as, so a sender that is not an UpdateManager leaves the
            // manager null and the later prompt asks but downloads nothing.
            _arrivedUpdate = new ArrivedUpdate
            {
                UpdateManager = sender as UpdateManager,
                Details = e
            };
            if (_isMinimized)
            {
                LocalizationConverter localizer = new LocalizationConverter();
                // The balloon timeout is 30000 ms, and the balloon text is the update description
                // rather than the version number.
                _trayIcon.ShowBalloonTip(30000, localizer.GetText("CommonUpdateNotificationTitle"), e.Description, System.Windows.Forms.ToolTipIcon.Info);
            }
            else
            {
                ShowUpdateInstallPrompt(_arrivedUpdate.UpdateManager, _arrivedUpdate.Details.LatestVersion);
            }
        }

        /// <summary>
        /// async void, so callers cannot await it and it returns to them at the first await;
        /// answering No, a null manager or a failed download ends it with no further message.
        /// </summary>
        public async void ShowUpdateInstallPrompt(UpdateManager updateManager, string latestVersion)
        {
            LocalizationConverter localizer = new LocalizationConverter();
            if (MessageBoxResult.Yes == MessageBox.Show(string.Format(localizer.GetText("CommonUpdateNotificationText"), latestVersion), localizer.GetText("CommonUpdateNotificationTitle"), MessageBoxButton.YesNo, MessageBoxImage.Question))
            {
                if (updateManager != null)
                {
                    ILogger logger = ServiceLocator.Current.GetInstance<ILogger>();
                    var download = await updateManager.DownloadUpdate();
                    if (download.Successful)
                    {
                        logger.WriteLine(LogLevel.Info, $"Update {download.LatestVersion} downloaded successful.");
                        // The completion box blocks until dismissed, so the updater is started
                        // only after the user closes it.
                        MessageBox.Show(localizer.GetText("CommonUpdateCompletedText"), localizer.GetText("CommonUpdateNotificationTitle"), MessageBoxButton.OK, MessageBoxImage.Information);

                        try
                        {
                            // Invoke runs the delegate on the UI dispatcher and waits for it, so
                            // this catch also sees exceptions thrown while the delegate runs.
                            await Task.Run(() => Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                // Copy updater to the updater folder.
                                string basePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Resources.WorkingDirCompany, Resources.WorkingDirApplication);
                                string updaterPath = Path.Combine(basePath, "update", "UpdateManager.Update.exe");
                                // The updater bytes come from the embedded resource and are
                                // written to a fixed path under the common application data
                                // folder.
                                FileHelper.CreateIfNotExist(updaterPath, () => File.WriteAllBytes(updaterPath, Properties.Resources.UpdateManager_Update));
                                // The download location is quoted so a path containing spaces
                                // reaches the updater as one argument.
                                Process.Start(updaterPath, $"-update \"{download.Location}\"");

                                // Close application
                                MainViewModel viewModel = ServiceLocator.Current.GetInstance<MainViewModel>();
                                // Runs after Process.Start has returned, so the updater is already
                                // launched when the application closes.
                                viewModel.CloseApplication.Execute(null);
                            })));
                        }
                        catch (Exception ex)
                        {
                            logger.WriteLine(LogLevel.Error, "Failed to run downloaded update.", ex);
                        }
                    }
                }
            }
        }
    }
}
