/*
 * Starts the program as a single instance that lives in the system tray. A second process only
 * signals the running one over a named pipe and shuts down. The first process keeps a background
 * pipe server that brings its window forward on each connection. It then seeds the shared data
 * folder with the bundled database and firmware schema, registers loggers and repositories in the
 * service locator, runs database migrations and applies the stored language. Finally it opens the
 * main window, hidden when started with a minimized flag. After the window loads, an update check
 * may run and report to the tray through the shared UpdateManagerUpdate object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using UpdateManager.Data;
using UpdateManager.Migrations;
using UpdateManager.Services.Logger;
using Forms = System.Windows.Forms;

namespace UpdateManager
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        public Forms.NotifyIcon TrayIcon => _trayIcon;

        /// <summary>
        /// Tracks whether the window counts as minimized. It is set from the startup arguments and
        /// then on every window state change, and each time it is copied into
        /// _updateManagerUpdate.IsMinimized.
        /// </summary>
        private bool _isMinimized;

        private Forms.NotifyIcon _trayIcon;

        private static void RunUpdateByExternal()
        {
        }

        private void App_OnStartup(object sender, StartupEventArgs e)
        {
            var pipeName = "PriledexUpdateManagerNamedPipe";
            // The count includes this process, so more than one means an instance with the same
            // process name is already running.
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Count() > 1)
            {
                try
                {
                    using (var namedPipeClient = new NamedPipeClientStream(".", pipeName, PipeDirection.In))
                    {
                        // Connecting is the whole signal and no data is sent; the running
                        // instance's server reacts by showing its window.
                        namedPipeClient.Connect();
                        namedPipeClient.Close();
                        Current.Shutdown();
                    }
                }
                catch (Exception)
                {
                    // Even if the running instance could not be reached, this process still shuts
                    // down instead of starting a second copy.
                    try
                    {
                        Current.Shutdown();
                    }
                    catch (InvalidOperationException)
                    {
                        // InvalidOperationException expected to be thrown if we are in compiled "debug mode"
                        // as there were probably 2 instances of UpdateManager running at the same time but the
                        // first one already took the named pipe and therefore the second one can't find anything that 
                        // could be shutdowns.
                    }
                }
                // Returning keeps the rest of startup from running while shutdown is pending.
                return;
            }

            Task.Run(delegate
            {
                // Each pass creates a fresh server for one client and disposes it afterwards, so
                // the pipe name is free again for the next instance.
                while (true)
                {
                    try
                    {
                        using (var namedPipeServer = new NamedPipeServerStream(pipeName, PipeDirection.Out))
                        {
                            namedPipeServer.WaitForConnection();
                            // This runs on a pool thread, so the window is shown through the
                            // Dispatcher, using the same handler as a tray click.
                            Dispatcher.BeginInvoke(new Action(() => TrayIconClick(this, EventArgs.Empty)));
                        }
                    }
                    catch (Exception)
                    {
                        // If a server cannot be created, the listener ends and the program keeps
                        // running, but later instances can no longer reach it.
                        MessageBox.Show("NamedPipes resources are already in use. Try to restart the application. If the problem persists please restart your maschine and try again.");
                        return;
                    }
                }
            });

            // The working folder is CommonApplicationData combined with the company and
            // application names stored in the resources.
            var workingDirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), UpdateManager.Properties.Resources.WorkingDirCompany, UpdateManager.Properties.Resources.WorkingDirApplication);

            var sqliteDbPath = Path.Combine(workingDirPath, "data.db");
            // The helper is handed a callback that writes the bundled database bytes to the data
            // folder path.
            Helper.FileHelper.CreateIfNotExist(sqliteDbPath, () => File.WriteAllBytes(sqliteDbPath, UpdateManager.Properties.Resources.data));
            var firmwareSchemaPath = Path.Combine(workingDirPath, "firmware", "firmware-1.0-schema.xsd");
            Helper.FileHelper.CreateIfNotExist(firmwareSchemaPath, () => File.WriteAllBytes(firmwareSchemaPath, UpdateManager.Properties.Resources.firmware_1_0_schema));

            // Initialize ViewModelLocator
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);
            SimpleIoc.Default.Register<ILogger>(() => new DebugLogger(), "Debug");
            SimpleIoc.Default.Register<ILogger>(() => new Log4NetLogger(), "Log4Net");

            // The two named loggers are resolved before the unnamed proxy is registered, so the
            // proxy receives them and not itself.
            var loggers = SimpleIoc.Default.GetAllInstances<ILogger>().ToArray();
            SimpleIoc.Default.Register<ILogger>(() => new ProxyLogger(loggers));
            
            try
            {
                // The migrations share the database path and run in list order, from 2 to 5.
                var migrations = new List<MigrationBase>
                {
                    new Migrations.Migration2(sqliteDbPath),
                    new Migrations.Migration3(sqliteDbPath),
                    new Migrations.Migration4(sqliteDbPath),
                    new Migrations.Migration5(sqliteDbPath)
                };

                foreach (var migration in migrations)
                {
                    migration.Migrate();
                }
            }
            catch (Exception ex)
            {
                // Once a migration throws, the ones after it are skipped, the error is logged
                // through the proxy logger, and startup continues with the database as it is.
                var logger = ServiceLocator.Current.GetInstance<ILogger>();
                logger.WriteLine(LogLevel.Error, "Error migrating database.");
                logger.WriteLine(LogLevel.Error, ex.StackTrace);
            } 


            // Passing true creates the context at once, so both repositories below share one
            // database context.
            SimpleIoc.Default.Register<Data.IDatabaseContext>(() => new SqliteDataContext(sqliteDbPath), true);

            // Setup service locator to do auto dependency injection
            SimpleIoc.Default.Register<Services.Repositories.ILicenseRepository>(() => new Services.Repositories.LicenseRepository(ServiceLocator.Current.GetInstance<Data.IDatabaseContext>()));
            SimpleIoc.Default.Register<Services.Repositories.ISettingsRepository>(() => new Services.Repositories.SettingsRepository(ServiceLocator.Current.GetInstance<Data.IDatabaseContext>()));

            // The thread is captured because the code inside Task.Run executes on a pool thread
            // but must set the main thread's cultures.
            var mainThread = Thread.CurrentThread;
            // Wait blocks startup until the language is applied, so the window built below uses
            // that culture.
            Task.Run(async () =>
                     {
                         var settings = ServiceLocator.Current.GetInstance<Services.Repositories.ISettingsRepository>();
                         var language = await settings.Get<string>("Language");
                         mainThread.CurrentUICulture = CultureInfo.GetCultureInfo(language);
                         mainThread.CurrentCulture = CultureInfo.GetCultureInfo(language);
                     }).Wait();

            // Setup the tray icon
            _trayIcon = new Forms.NotifyIcon { Icon = UpdateManager.Properties.Resources.rtlogo };
            _trayIcon.Click += TrayIconClick;
            _trayIcon.BalloonTipClicked += TrayIconBalloonTipClicked;
            // The update helper gets the same icon so it can show balloon tips on it.
            _updateManagerUpdate.TrayIcon = _trayIcon;

            // Only the exact arguments "/minimized" or "-minimized" start the program minimized.
            _updateManagerUpdate.IsMinimized = _isMinimized = e.Args.Contains("/minimized") || e.Args.Contains("-minimized");
            MainWindow = new MainWindow();
            MainWindow.Loaded += MainWindowLoaded;
            MainWindow.StateChanged += MainWindowStateChanged;

            // A zero-size window without a border or taskbar entry can be shown without flashing;
            // MainWindowLoaded then restores its size and minimizes it.
            if (_isMinimized) HideStartupSize(MainWindow);

            MainWindow.Show();
        }

        /// <summary>
        /// Shared by startup, state changes and balloon clicks; it holds the minimized flag, the
        /// tray icon and the last arrived update.
        /// </summary>
        private Services.Update.UpdateManagerUpdate _updateManagerUpdate = new Services.Update.UpdateManagerUpdate();

        private async void MainWindowLoaded(object sender, RoutedEventArgs e)
        {
            if (_isMinimized)
            {
                RestoreStartupSize(MainWindow);
                MainWindow.WindowState = WindowState.Minimized;
            }

            var settings = ServiceLocator.Current.GetInstance<Services.Repositories.ISettingsRepository>();
            // The update check runs only when the AutoUpdate setting is true, and any arrival is
            // forwarded to _updateManagerUpdate.UpdateArrived.
            if (await settings.Get<bool>("AutoUpdate"))
            {
                var updateManager = new Services.Update.UpdateManager(ServiceLocator.Current.GetInstance<Services.Logger.ILogger>(), ServiceLocator.Current.GetInstance<Services.Repositories.ISettingsRepository>(), _trayIcon);
                updateManager.UpdateArrived += _updateManagerUpdate.UpdateArrived;
                updateManager.RequestUpdate();
            }     
        }

        /// <summary>
        /// Minimizing hides the window into the tray, and the icon is visible only while minimized.
        /// For example, a tray click sets Maximized, which raises this handler: the flag becomes
        /// false, the icon is hidden and the state is turned into Normal.
        /// </summary>
        private void MainWindowStateChanged(object sender, EventArgs e)
        {
            _updateManagerUpdate.IsMinimized = _isMinimized = MainWindow.WindowState == WindowState.Minimized;
            if (_isMinimized) MainWindow.Visibility = Visibility.Hidden;
            if (MainWindow.WindowState == WindowState.Maximized) MainWindow.WindowState = WindowState.Normal;
            _trayIcon.Visible = _isMinimized;
        }

        private void TrayIconBalloonTipClicked(object sender, EventArgs e)
        {
            MainWindow.Visibility = Visibility.Visible;
            MainWindow.WindowState = WindowState.Maximized;

            
            // ArrivedUpdate is null when no update has arrived; then the window is only shown,
            // with no install prompt.
            var arrivedUpdate = _updateManagerUpdate.ArrivedUpdate;
            if(arrivedUpdate != null)
                _updateManagerUpdate.ShowUpdateInstallPrompt(arrivedUpdate.UpdateManager, arrivedUpdate.Details.LatestVersion);
        }

        private void TrayIconClick(object sender, EventArgs e)
        {
            MainWindow.Visibility = Visibility.Visible;
            MainWindow.WindowState = WindowState.Maximized;
        }

        private void HideStartupSize(Window window)
        {
            window.Width = 0;
            window.Height = 0;
            window.WindowStyle = WindowStyle.None;
            window.ShowInTaskbar = false;
            window.ShowActivated = false;
        }

        private void RestoreStartupSize(Window window)
        {
            // Undoes HideStartupSize with a 1000 by 750 window that has a normal border and
            // appears in the taskbar.
            window.Width = 1000;
            window.Height = 750;
            window.WindowStyle = WindowStyle.SingleBorderWindow;
            window.ShowInTaskbar = true;
            window.ShowActivated = true;
        }
    }
}
