namespace UpdateManager.ViewModels
{
    using log4net;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using CommonServiceLocator;
    using Models;
    using Properties;
    using Services.Devices;
    using Services.Logger;
    using Services.Repositories;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using Data;
    using System.Threading;
    using System;
    using rt.Devices.RsScale;
    using System.Threading.Tasks;
    using System.Windows;

    /// <summary>
    /// Logic for selecting RS Scale Firmware.
    /// </summary>
    public class RsScaleFirmwareSelectionViewModel : ViewModelBase
    {
        #region Commands

        /// <summary>
        /// Gets a command for connecting to the RS Scale.
        /// </summary>
        public ICommand ConnectToRS
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a command for moving to the previous view.
        /// </summary>
        public ICommand PreviousView
        {
            get;
            private set;
        }

        /// <summary>
        /// Command to go to the next view.
        /// </summary>
        public ICommand NextView
        {
            get;
            private set;
        }

        /// <summary>
        /// Loads all firmware data.
        /// </summary>
        public ICommand LoadFirmwareData
        {
            get;
            private set;
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets a list of all loaded firmwares
        /// </summary>
        public ObservableCollection<FirmwareSelectionInfo> Firmwares => _model.Firmwares;
        /// <summary>
        /// Gets the main board machine
        /// </summary>

        public System.Drawing.Image RsScaleR1Mainboard_0_rounded_edge => UpdateManager.Properties.Resources.RsScaleR1Mainboard_0_rounded_edge;


        /// <summary>
        /// Gets the secondary board machine
        /// </summary>

        public System.Drawing.Image RsScaleR1Mainboard_1_rounded_edge => UpdateManager.Properties.Resources.RsScaleR1Mainboard_1_rounded_edge;


        /// <summary>
        /// Gets the tutorial image for the drag and drop
        /// </summary>
        public System.Drawing.Image DragNDropTutorialPath => UpdateManager.Properties.Resources.DragNDropTutorialPath;


        /// <summary>
        /// Gets the button to close the tutorial
        /// </summary>
        public System.Drawing.Image Close => UpdateManager.Properties.Resources.icon_web_kreuz_01;

        /// <summary>
        /// Gets the name of the device 
        /// </summary>
        public string DeviceName => _model.DeviceName;

        /// <summary>
        /// Gets the firmware version for profil 1
        /// </summary>
        private decimal _versionProfil1 = decimal.Zero;
        /// <summary>
        /// Zero stands for no firmware wanted for this profile. NextView compares the string form
        /// of this value with the firmware versions.
        /// </summary>
        public decimal VersionProfil1
        {
            get => _versionProfil1;
            set
            {
                _versionProfil1 = value;
                RaisePropertyChanged(nameof(VersionProfil1));
            }
        }

        /// <summary>
        /// Gets the firmware version for profil 2
        /// </summary>
        private decimal _versionProfil2 = decimal.Zero;
        public decimal VersionProfil2
        {
            get => _versionProfil2;
            set
            {
                _versionProfil2 = value;
                RaisePropertyChanged(nameof(VersionProfil2));
            }
        }


        /// <summary>
        /// Gets the firmware version for profil 3.
        /// </summary>
        private decimal _versionProfil3 = decimal.Zero;
        public decimal VersionProfil3
        {
            get => _versionProfil3;
            set
            {
                _versionProfil3 = value;
                RaisePropertyChanged(nameof(VersionProfil3));
            }
        }

        /// <summary>
        /// Holds this default until ConnectToRS loads the stored setting.
        /// </summary>
        private bool _userDidNotSkipInstruction = true;

        /// <summary>
        /// Gets whether the user did not skip the instruction
        /// </summary>
        public bool UserDidNotSkipInstruction
        {
            get => _userDidNotSkipInstruction;
            set
            {
                _userDidNotSkipInstruction = value;
                RaisePropertyChanged(nameof(UserDidNotSkipInstruction));
            }
        }

        private bool _isNotConnected = true;

        /// <summary>
        /// Gets whether the RS Scale is not connected
        /// </summary>
        public bool IsNotConnected
        {           
            get => _isNotConnected;
            // Writes are dropped while any profile name is empty, so this must be set after the
            // names are filled. ResetAllProfils bypasses the guard through the field.
            set
            {
                //to prevent the overlay to be closed before is the connection completed 
                if (!string.IsNullOrEmpty(_profil1) && !string.IsNullOrEmpty(_profil2) && !string.IsNullOrEmpty(_profil3) )
                {
                    _isNotConnected = value;
                    RaisePropertyChanged(nameof(IsNotConnected));
                }
            }
        }
        private bool _isReTry = false;

        /// <summary>
        /// Gets the state of the retries of the connection
        /// </summary>
        public bool IsReTry
        {
            get => _isReTry;
            set
            {
                _isReTry = value;
                RaisePropertyChanged(nameof(IsReTry));
            }
        }

    
        private bool _overlayCanNotBeClosed = true;

      
        /// <summary>
        /// Gets whether the overlay can not be closed
        /// </summary>
        public bool OverlayCanNotBeClosed
        {
            get => _overlayCanNotBeClosed;
            set
            {   //to prevent the overlay to be closed before is the connection completed 
                if (!string.IsNullOrEmpty(_profil1) && !string.IsNullOrEmpty(_profil2) && !string.IsNullOrEmpty(_profil3))
                {
                    // Same guard as IsNotConnected: with any empty profile name the value stays
                    // unchanged and no notification is raised.
                    _overlayCanNotBeClosed = value;
                    RaisePropertyChanged(nameof(OverlayCanNotBeClosed));
                }
            }
        }

        private string _profil1 = string.Empty;

        /// <summary>
        /// Gets the profil 1 name
        /// </summary>
        public string Profil1
        {
            get => _profil1;
            set
            {
                _profil1 = value;
                RaisePropertyChanged(nameof(Profil1));
            }
        }

        private string _profil2 = string.Empty;

        /// <summary>
        /// Gets the profil 2 name
        /// </summary>
        public string Profil2
        {
            get => _profil2;
            set
            {
                _profil2 = value;
                RaisePropertyChanged(nameof(Profil2));
            }
        }
        private string _profil3 = string.Empty;

        /// <summary>
        /// Gets the profil 3 name
        /// </summary>
        public string Profil3 { get => _profil3;
            set
            {
                _profil3 = value;
                RaisePropertyChanged(nameof(Profil3));
            }
        }

        private bool _hasUserAccepted;
        public bool HasUserAccepted
        {
            get => _hasUserAccepted;
            set
            {
                _hasUserAccepted = value;
                RaisePropertyChanged(nameof(HasUserAccepted));
            }
        }


        #endregion
        #region Member

        private readonly FirmwareSelectionModel _model;
        private readonly ISettingsRepository _settingsRepository;
        /// <summary>
        /// Resolved when the instance is created, so the logger must be registered before this view
        /// model is built.
        /// </summary>
        private ILogger _logger = ServiceLocator.Current.GetInstance<ILogger>();

        /// <summary>
        /// Represents a connection to a rs scale device.
        /// </summary>
        private rt.Devices.RsScale.RsScale rsScale = null;

        /// <summary>
        /// The old profil names
        /// </summary>
        private string[] _oldProfil;

        /// <summary>
        /// Cancellation token source for stopping async.
        /// </summary>
        private CancellationTokenSource cancelToken;
        #endregion
        #region Konstruktor

        /// <summary>
        /// Initializes a new instance of the <see cref="RsScaleFirmwareSelectionViewModel"/> class.
        /// </summary>
        /// <param name="model">Model for user selection.</param>
        /// <param name="settingsRepository">The settings repository.</param>
        public RsScaleFirmwareSelectionViewModel(FirmwareSelectionModel model, ISettingsRepository settingsRepository)
        {
            _model = model;
            _settingsRepository = settingsRepository;

            // Init cancel token
            cancelToken = new CancellationTokenSource();

            // Move to previous view
            PreviousView = new RelayCommand(() =>
            {
                // Cancel task
                cancelToken.Cancel();

                // Close connection
                if (rsScale != null)
                {
                    rsScale.CloseAsync();
                }

                // Set varaibles back to old value
                this.IsNotConnected = true;
                // Both writes take effect only while all three names are set. ResetAllProfils then
                // forces the fields to their start values either way.
                this.OverlayCanNotBeClosed = false;
              
                // Reset all profile information
                ResetAllProfils();
                // Set new view model
                MainViewModel main = ServiceLocator.Current.GetInstance<MainViewModel>();             
                main.CurrentViewModel = ServiceLocator.Current.GetInstance<VerifySerialViewModel>();
            });

            // On press next, load firmware data
       
            NextView = new RelayCommand(async () =>
            {
            
                // Configuration
                if (HasUserAccepted)
                {
                    // Stored as the string "False". The next ConnectToRS reads it back as a bool,
                    // so HasUserAccepted then starts true.
                    await _settingsRepository.Update("UserDidNotSkipInstruction", false.ToString());
                }

                bool isValid = true;


                // Get firmware for each profil
                FirmwareSelectionInfo[] firmwareProfil = new FirmwareSelectionInfo[3];
                // Matched by string form, so a version must print exactly as the firmware's
                // Version does. Decimal keeps trailing zeros, so 1.50 prints as "1.50", not "1.5".
                // The current culture sets the decimal separator.
                string[] versionProfil = { VersionProfil1.ToString(), VersionProfil2.ToString(), VersionProfil3.ToString() };


                for (int i = 0; i < versionProfil.Length; i++)
                {
                    // There is no break, so when several firmwares share a version string, the
                    // last one wins.
                    foreach(var firmwareInfo in _model.Firmwares)
                    {
                        if (versionProfil[i] == firmwareInfo.Version.ToString())
                        {
                            firmwareProfil[i] = firmwareInfo;
                        }
                    }
                  
                }             


                int failCounter = 0;
                for (int i = 0; i < firmwareProfil.Length; i++)
                {
                    // Runs once per press, before any name is overwritten below. It checks the
                    // names as read from the scale, or as an earlier press left them.
                    if( i == 0)
                    {
                        // Count failed currency profiles, when one of them is RT MX, try again
                        if (Profil1.Contains("RT MIX Verknüpfung") || Profil2.Contains("RT MIX Verknüpfung") || Profil3.Contains("RT MIX Verknüpfung"))
                        {
                            // One such name blocks moving on, however many profiles contain it.
                            failCounter++;
                        }
                        _logger.WriteLine(LogLevel.Debug, "new Profils:");
                    }
                    if (firmwareProfil[i] != null)
                    {
                        // Only accept profils, which firmware version exists.
                        _logger.WriteLine(LogLevel.Debug, $"Profil {i+1}: {firmwareProfil[i].Label} {firmwareProfil[i].Version}");
                        switch (i)
                        {
                            case 0:
                                Profil1 = firmwareProfil[0].Label;
                                break;
                            case 1:
                                Profil2 = firmwareProfil[1].Label;
                                break;
                            case 2:
                                Profil3 = firmwareProfil[2].Label;
                                break;                               
                        
                        }
                    }
                    else
                    {
                        // Needs _oldProfil from ConnectToRS; pressing Next before a connection has
                        // filled it throws here.
                        _logger.WriteLine(LogLevel.Debug, $"Profil {i + 1}: {_oldProfil[i]}");

                        // A version of zero means no firmware is wanted for this profile and is
                        // not a failure; decimal zero prints as "0".
                        isValid = versionProfil[i] == "0";
                        if (!isValid)
                        {
                            // Keep the old profil name and mark the missing version

                            switch (i)
                            {
                                case 0:
                                    // Example: "EUR" with version 2.1 missing becomes "EUR (V 2.1
                                    // nicht vorhanden)". The version drops to zero, so the next
                                    // press treats this profile as not wanted.
                                    Profil1 = _oldProfil[0] + " (V " + versionProfil[0] + " nicht vorhanden)";
                                    this.VersionProfil1 = decimal.Zero;
                                    break;
                                case 1:
                                    Profil2 = _oldProfil[1] + " (V " + versionProfil[1] + " nicht vorhanden)";
                                    this.VersionProfil2 = decimal.Zero;
                                    break;
                                case 2:
                                    Profil3 = _oldProfil[2] + " (V " + versionProfil[2] + " nicht vorhanden)";
                                    this.VersionProfil3 = decimal.Zero;
                                    break;
                               
                            }
                            failCounter++;
                        }

                    }
                }



                // Check if firmware profiles were found
                if (failCounter == 0        // No invalid profils
                    && (firmwareProfil[0] != null
                    || firmwareProfil[1] != null
                    || firmwareProfil[2] != null))
                {
                    // Get current view
                    MainViewModel mainVm = ServiceLocator.Current.GetInstance<MainViewModel>();

                    //setting variables to start value. so the overlay can be closed if user goes a step back
                    this.IsNotConnected = true;
                    // Must run before ResetAllProfils empties the names; after that, the setter
                    // guards would drop these writes.
                    this.OverlayCanNotBeClosed = false;

                    // The update opens the scale itself.
                    rsScale?.CloseAsync();


                    // Reset all profile information
                    ResetAllProfils();

                    // Always three entries, null where a profile has no firmware, so positions
                    // stay aligned with profiles 1 to 3.
                    _model.RegisterFirmware(firmwareProfil.Select(x => x?.Content).ToList());

                    // Set component model to select update it
                    mainVm.CurrentViewModel = ServiceLocator.Current.GetInstance<ProcessComponentUpdateViewModel>();
                    return;
                }
                failCounter = 0;
            });

            // Load update files, so a user can select a profil
            LoadFirmwareData = new RelayCommand(async () =>
            {
                // Reset selected profil               
                _model.SelectedFirmwareInfo = null;

                // Search for firmware files
                await _model.SearchFirmwareFiles();

                // Are there any firmwares?
                if (!Firmwares.Any())
                {
                    // Get current view
                    MainViewModel mainVm = ServiceLocator.Current.GetInstance<MainViewModel>();

                    // Set component model to select update it
                    mainVm.CurrentViewModel = ServiceLocator.Current.GetInstance<SummaryComponentUpdateViewModel>();
                }
                else
                {
                    // Notify view, there is new data
                    RaisePropertyChanged(nameof(Firmwares));
                }
            });

            //Connect to RS Scale
            ConnectToRS = new RelayCommand(async () =>
            {
                //getting configurations
                UserDidNotSkipInstruction = await _settingsRepository.Get<bool>("UserDidNotSkipInstruction");
                // Set variable for tutorial if it should open
                HasUserAccepted = !UserDidNotSkipInstruction;

                // Demo device: fixed names and no scale connection. The names are set first so the
                // guarded setters below accept their values.
                if(ServiceLocator.Current.GetInstance<IDevice<IDeviceComponent>>().Name == "RsScaleR1DemoDevice")
                {
                    Profil1 = "EUR";
                    Profil2 = "GBP";
                    Profil3 = "CHF";
                    // NextView reads these as the original names for logging and for the
                    // not-present labels.
                    this._oldProfil = new[] { Profil1, Profil2, Profil3 };

                    this.OverlayCanNotBeClosed = false;
                    this.IsNotConnected = false;
                }
                else
                {
                    //getting configurations
                    UserDidNotSkipInstruction = await _settingsRepository.Get<bool>("UserDidNotSkipInstruction");
                    // Set variable for tutorial if it should open
                    HasUserAccepted = !UserDidNotSkipInstruction;

                    // Init cancel token
                    cancelToken = new CancellationTokenSource();

                    // Connect to rs scale                   
                    await Task.Run(async () =>
                    {
                        // The token given to Task.Run only stops the task from starting. The loop
                        // itself checks the cancelToken field, which PreviousView cancels. A scale
                        // opened by an earlier attempt is closed first.
                        rsScale?.CloseAsync();
                        rsScale = new rt.Devices.RsScale.RsScale();

                        // Disable retry Button form overlay
                        this.IsReTry = false;

                        // While RS is not connect, try it again
                        while (IsNotConnected && !cancelToken.IsCancellationRequested && !IsReTry)
                        {
                            // Try to ping scale
                            try
                            {
                                // The loop ends on a connection with all three names read, on
                                // cancellation, or on an exception. If OpenAsync returns without a
                                // connection, it simply tries again.
                                await rsScale.OpenAsync(1000);
                                if (rsScale.IsConnected)
                                {
                                    // Get currency names from profiles
                                    Profil1 = await rsScale.GetCurrencyNameAsync(1);
                                    Profil2 = await rsScale.GetCurrencyNameAsync(2);
                                    Profil3 = await rsScale.GetCurrencyNameAsync(3);
                                    this._oldProfil = new[] {Profil1, Profil2, Profil3};

                                    //for minResolution Screens 
                                    this.OverlayCanNotBeClosed = rsScale.IsConnected && !HasUserAccepted;

                                    // Accepted only once all three names are non-empty. An empty
                                    // currency name leaves this true, and the loop reads the names
                                    // again.
                                    this.IsNotConnected = !rsScale.IsConnected;

                                }

                            }
                            catch
                            {
                                _logger.WriteLine(LogLevel.Debug, "Error can not connect to RS Scale");
                                // Ends the loop. A new attempt needs ConnectToRS again.
                                this.IsReTry = true;
                            }
                        }
                    }, cancelToken.Token);
                }
            });
        }
        #endregion

        /// <summary>
        /// Reset all profile information
        /// </summary>
        public void ResetAllProfils()
        {
            // The two flags are written to their fields because the names are cleared just above
            // and the setter guards would drop them. No change notification is raised for these
            // two flags.
            this.VersionProfil1 = decimal.Zero;
            this.VersionProfil2 = decimal.Zero;
            this.VersionProfil3 = decimal.Zero;

            this.Profil1 = string.Empty;
            this.Profil2 = string.Empty;
            this.Profil3 = string.Empty;

            this._overlayCanNotBeClosed = true;
            this._isNotConnected = true;
        }
        
    }
}
