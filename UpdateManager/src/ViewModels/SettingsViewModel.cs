/*
 * Runs the settings page: it exposes language, auto-update and licence state to the view, keeping
 * language and auto-update in the injected SettingsModel. The Loaded command pulls licence data
 * from the model. It also decides whether the page's "next" target is the home page or firmware
 * selection. Changing the language and the PreviousView command both work through the shared
 * CallbackViewModel: Recent is set to the page to return to, and CallbackViewModel is then made
 * the MainViewModel's current view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using CommonServiceLocator;
using UpdateManager.Models;
using UpdateManager.Services.Devices;
using UpdateManager.Services.Logger;
using UpdateManager.Services.Repositories;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// <para>This class contains properties that a View can data bind to.</para>
    /// </summary>
    public class SettingsViewModel : ViewModelBase
    {
        private readonly SettingsModel _model;
        private bool _showLicensePrompt;
        private bool _hasEnteredValidLicense;
        private bool _isGlobalLicensed;
        /// <summary>
        /// Holds the CallbackViewModel's Recent value as it was just before a language change
        /// replaced it with this page. PreviousView puts it back when Recent has been cleared.
        /// </summary>
        private ViewModelBase _tmpCallbackVm;
        private bool _isNextHome;
        private bool _isNextFirmwareSelection;
        private ObservableCollection<LicenseRecord> _enduserLicenses;

        public ICommand Loaded { get; private set; }
        public ICommand AcceptLicensing { get; private set; }
        public ICommand AddLicense { get; private set; }

        public ICommand PreviousView { get; private set; }

        public bool ShowLicensePrompt
        {
            get { return _showLicensePrompt; }
            private set
            {
                _showLicensePrompt = value;
                RaisePropertyChanged("ShowLicensePrompt");
            }
        }
        
        /// <summary>
        /// A new list is built on every read and sorted by DisplayName. The Language getter matches
        /// the model's stored culture name against it, so a stored name outside these five (for
        /// example "en-US") makes Language return null.
        /// </summary>
        public IEnumerable<CultureInfo> Languages => new List<CultureInfo>()
        {
            new CultureInfo("en-GB"),
            new CultureInfo("de-DE"),
            new CultureInfo("it-IT"),
            new CultureInfo("es-ES"),
            new CultureInfo("fr-FR"),
        }.OrderBy(x => x.DisplayName);
        public CultureInfo Language
        {
            get { return Languages.FirstOrDefault(x => x.Name == _model.Language); }
            // Only the culture name is written to the model, and no PropertyChanged is raised. The
            // previous Recent page is kept in _tmpCallbackVm before Recent is replaced, so
            // returning from the callback view can restore it. A null value throws here, because
            // value.Name is read.
            set
            {
                _model.Language = value.Name;

                MainViewModel mainVm = ServiceLocator.Current.GetInstance<MainViewModel>();
                CallbackViewModel callbackVm = ServiceLocator.Current.GetInstance<CallbackViewModel>();
                _tmpCallbackVm = callbackVm.Recent;
                callbackVm.Recent = this; // Set as recent so the user can switch the language from any page
                mainVm.CurrentViewModel = callbackVm;
            }
        }
        
        public bool AutoUpdate
        {
            get { return _model.AutoUpdate; }
            set
            {
                _model.AutoUpdate = value;
                RaisePropertyChanged("AutoUpdate");
            }
        }

        public bool HasEnteredValidLicense
        {
            get { return _hasEnteredValidLicense; }
            set
            {
                _hasEnteredValidLicense = value;
                RaisePropertyChanged("HasEnteredValidLicense");
            }
        }

        public bool IsGlobalLicensed
        {
            get { return _isGlobalLicensed; }
            set
            {
                _isGlobalLicensed = value;
                RaisePropertyChanged("IsGlobalLicensed");
            }
        }


        /// <summary>
        /// This flag and IsNextHome are kept as opposites. Setting either one writes the other's
        /// backing field and raises change notifications for both, so a view bound to both sees a
        /// consistent pair.
        /// </summary>
        public bool IsNextFirmwareSelection
        {
            get { return _isNextFirmwareSelection; }
            set
            {
                _isNextFirmwareSelection = value;
                _isNextHome = !_isNextFirmwareSelection;
                RaisePropertyChanged("IsNextFirmwareSelection");
                RaisePropertyChanged("IsNextHome");
            }
        }

        public bool IsNextHome
        {
            get { return _isNextHome; }
            set
            {
                _isNextHome = value;
                _isNextFirmwareSelection = !_isNextHome;
                RaisePropertyChanged("IsNextHome");
                RaisePropertyChanged("IsNextFirmwareSelection");
            }
        }

        public ObservableCollection<LicenseRecord> EnduserLicenses
        {
            get { return _enduserLicenses; }
            set
            {
                _enduserLicenses = value;
                RaisePropertyChanged("EnduserLicenses");
            }
        }

        /// <summary>
        /// Initializes a new instance of the SettingsViewModel class.
        /// </summary>
        public SettingsViewModel(SettingsModel model)
        {
            _model = model;
            // The awaits run in order: licence existence, then global licensing, then the end-user
            // licence list. HasEnteredValidLicense is reset to true on every load, so a key
            // rejected on an earlier visit does not leave the page in an invalid-key state.
            Loaded = new RelayCommand(async () =>
            {
                ShowLicensePrompt = ! await _model.LicenseExist;
                HasEnteredValidLicense = true;

                IsGlobalLicensed = ! await _model.IsGlobalLicensed;
                // A new collection replaces the old one rather than being filled in place, so the
                // EnduserLicenses setter raises a single change notification.
                EnduserLicenses = new ObservableCollection<LicenseRecord>(await _model.GetEnduserLicenses());

                var callbackVm = ServiceLocator.Current.GetInstance<CallbackViewModel>();
                var mainVm = ServiceLocator.Current.GetInstance<HomeViewModel>();

                if (callbackVm != null)
                {
                    // The result is true when there is no recent page, or when the recent page has
                    // the same runtime type as the registered HomeViewModel. Otherwise the
                    // IsNextHome setter makes IsNextFirmwareSelection true.
                    IsNextHome = callbackVm.Recent == null || callbackVm.Recent.GetType() == mainVm.GetType();
                }
            });
            AcceptLicensing = new RelayCommand(() => ShowLicensePrompt = false);
            // The key is checked before anything is stored. A rejected key only sets
            // HasEnteredValidLicense to false and leaves the licence data as it was. An accepted
            // key is added and then both licence views are reloaded from the model.
            AddLicense = new RelayCommand<string>(async (licenseKey) =>
            {
                HasEnteredValidLicense = await _model.ValidateKey(licenseKey);
                if (HasEnteredValidLicense)
                {
                    await _model.AddLicense(licenseKey);

                    IsGlobalLicensed = ! await _model.IsGlobalLicensed;
                    EnduserLicenses = new ObservableCollection<LicenseRecord>(await _model.GetEnduserLicenses());
                }});
            PreviousView = new RelayCommand(() =>
            {
                MainViewModel mainVm = ServiceLocator.Current.GetInstance<MainViewModel>();
                CallbackViewModel callbackVm = ServiceLocator.Current.GetInstance<CallbackViewModel>();

                // Precedence: a non-null Recent is kept as it is. If Recent is null, the page
                // saved by the language setter is used. If that is also null, the home page is
                // used. Either way the callback view is then shown.
                if (_tmpCallbackVm != null && callbackVm.Recent == null)
                {
                    callbackVm.Recent = _tmpCallbackVm;
                }
                else if (callbackVm.Recent == null)
                {
                    callbackVm.Recent = ServiceLocator.Current.GetInstance<HomeViewModel>();
                }

                mainVm.CurrentViewModel = callbackVm;
            });
        }
    }
}
