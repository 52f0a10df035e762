/*
 * Every command except Loaded and Exit switches the main page through MainViewModel.Navigate, and
 * Exit runs the main view model's close command. Loaded checks the connection each time it runs
 * and sets IsOnline.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using CommonServiceLocator;
using UpdateManager.Helper;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// The start page: the way to serial verification, guidance, settings, support and exit.
    /// </summary>
    public class HomeViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts true, so the offline notice stays hidden until the first check answers.
        /// </summary>
        private bool _isOnline = true;

        public ICommand Loaded { get; private set; }
        public ICommand Update { get; private set; }
        public ICommand Guidance { get; private set; }
        public ICommand Settings { get; private set; }
        public ICommand SupportAndContact { get; private set; }
        public ICommand Exit { get; private set; }

        /// <summary>
        /// Without a connection no firmware packages arrive, which the page tells.
        /// </summary>
        public bool IsOnline
        {
            get { return _isOnline; }
            private set
            {
                _isOnline = value;
                RaisePropertyChanged(nameof(IsOnline));
                // IsOffline is computed from IsOnline, so this one setter raises both notices.
                RaisePropertyChanged(nameof(IsOffline));
            }
        }

        public bool IsOffline => !IsOnline;

        public HomeViewModel()
        {
            // A new helper runs the check on every load, and its awaited result replaces the last
            // one.
            Loaded = new RelayCommand(async () => IsOnline = await new OnlineStatusHelper().IsOnline);
            Update = new RelayCommand(MainViewModel.Navigate<VerifySerialViewModel>);
            Guidance = new RelayCommand(MainViewModel.Navigate<GuidanceViewModel>);
            Settings = new RelayCommand(MainViewModel.Navigate<SettingsViewModel>);
            SupportAndContact = new RelayCommand(MainViewModel.Navigate<SupportAndContactViewModel>);
            Exit = new RelayCommand(() => ServiceLocator.Current.GetInstance<MainViewModel>().CloseApplication.Execute(null));
        }
    }
}
