/*
 * Drives the serial verification page. A typed Serial is handed to VerifySerialModel.Validate, and
 * the page state follows from the model's SerialValidated, DeviceSpecified and LicenseEntered
 * events, which are subscribed in the constructor. Validation can produce several candidate device
 * types, which opens a selection list. It can produce an offer for an unsupported device, or it
 * can select a device directly. Once a device is specified, its details are read from the device
 * registered in the service locator, and NextView chooses a firmware selection page by the
 * device's type. Offer lives in the model, so the flags derived from it all read model state.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using UpdateManager.Converter;
using UpdateManager.Helper;
using UpdateManager.Models;
using UpdateManager.Models.DeviceVerification;
using UpdateManager.Services.Devices;
using UpdateManager.Services.Devices.RsScaleR1;
using UpdateManager.Services.Logger;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// <para>This class contains properties that a View can data bind to.</para>
    /// </summary>
    public class VerifySerialViewModel : ViewModelBase
    {
        private readonly VerifySerialModel _model;
        /// <summary>
        /// Runtime type of the last specified device. NextView uses it to pick the firmware
        /// selection page.
        /// </summary>
        private Type _type;

        private string _serial;
        private string _deviceName;
        private string _deviceBoardCount;
        private Image _deviceImage;
        private ObservableCollection<DeviceTypeSelection> _deviceTypeSelections;
        private bool _isDeviceSelected;
        private bool _showDeviceModelSelection;
        private bool _showLicenseEnteredMessage;

        public string Serial
        {
            get { return _serial; }
            set
            {
                _serial = value;
                // Every assignment, including string.Empty, is passed to the model for validation.
                _model.Validate(_serial);
                RaisePropertyChanged("Serial");
            }
        }

        public string DeviceName
        {
            get { return _deviceName; }
            private set
            {
                _deviceName = value;
                RaisePropertyChanged("DeviceName");
            }
        }

        public string DeviceBoardCount
        {
            get { return _deviceBoardCount; }
            private set
            {
                _deviceBoardCount = value;
                RaisePropertyChanged("DeviceBoardCount");
            }
        }

        public Image DeviceImage
        {
            get { return _deviceImage; }
            private set
            {
                _deviceImage = value;
                RaisePropertyChanged("DeviceImage");
            }
        }

        public ObservableCollection<DeviceTypeSelection> DeviceTypes
        {
            get { return _deviceTypeSelections; }
            private set
            {
                _deviceTypeSelections = value;
                RaisePropertyChanged("DeviceTypes");
            }
        }

        public bool ShowDeviceModelSelection
        {
            get { return _showDeviceModelSelection; }
            set
            {
                _showDeviceModelSelection = value;
                RaisePropertyChanged("ShowDeviceModelSelection");
            }
        }
        public bool ShowLicenseEnteredMessage
        {
            get { return _showLicenseEnteredMessage; }
            set
            {
                _showLicenseEnteredMessage = value;
                RaisePropertyChanged("ShowLicenseEnteredMessage");
            }
        }

        public bool IsDeviceSelected 
        {
            get { return _isDeviceSelected; }
            set 
            {
                // Selecting or unselecting a device always clears Offer. That raises the
                // notifications for every offer-dependent flag, so the device state and the offer
                // state are not shown at the same time.
                _isDeviceSelected = value;
                Offer = null;
                RaisePropertyChanged("IsDeviceSelected");
                RaisePropertyChanged("IsDeviceNotSelected");
            }
        }

        public ValidationResult Offer
        {
            get { return _model.Offer; }
            set
            {
                _model.Offer = value;
                RaisePropertyChanged("Offer");
                RaisePropertyChanged("IsDeviceNotSelected");
                RaisePropertyChanged("IsDeviceSelected");
                RaisePropertyChanged("IsDeviceUnsupported");
                RaisePropertyChanged("IsOfferSelected");
                RaisePropertyChanged("UnsupportedDeviceDescription");
            }
        }

        /// <summary>
        /// True only when no device is selected and the model holds no offer.
        /// </summary>
        public bool IsDeviceNotSelected => !_isDeviceSelected && _model.Offer == null;
        public bool IsOfferSelected => _model.Offer != null && 
                _model.Offer.OrderOffer.GetType() != typeof(NoOffer) && !IsDeviceSelected;

        public bool IsDeviceUnsupported 
        {
            get
            {
                // If Offer is null, the null-conditional chain compares null with typeof(NoOffer),
                // which is false. The device counts as unsupported only when the model flags it,
                // the offer is a NoOffer, and no device is selected.
                return _model.IsDeviceUnsupported &&
                    _model.Offer?.OrderOffer.GetType() == typeof(NoOffer) &&
                    !IsDeviceSelected;
            }
        }

        public string UnsupportedDeviceDescription 
        {
            get 
            {
                LocalizationConverter localizationConverter = new LocalizationConverter();
                // The offer text takes precedence over the plain unsupported text. When neither
                // flag is set, an empty string is returned.
                if (IsOfferSelected)
                    return localizationConverter.GetText("VerifySerialDeviceUnsupportedWithOfferText");
                else if (IsDeviceUnsupported)
                    return localizationConverter.GetText("VerifySerialDeviceUnsupportedText");

                return string.Empty;
            }
        }

        public ICommand PreviousView { get; private set; }
        public ICommand NextView { get; private set; }
        public ICommand Loaded { get; private set; }
        public ICommand SelectDevice { get; private set; }
        public ICommand OpenWebshop { get; private set; }
        public ICommand AcceptErrorMessage { get; private set; }

        /// <summary>
        /// Initializes a new instance of the VerifySerialViewModel class.
        /// </summary>
        public VerifySerialViewModel(VerifySerialModel model)
        {
            _model = model;
            _model.SerialValidated += ModelSerialValidated;
            _model.DeviceSpecified += ModelDeviceSpecified;
            _model.LicenseEntered += ModelLicenseEntered;
            Loaded = new RelayCommand(
                () =>
                {
                    // Runs only when a device is already registered. If none of its boards can
                    // update (this includes an empty board list, where All is true), the serial is
                    // cleared, which validates an empty string, and the device is unselected.
                    // Otherwise the device's own type is selected through the model.
                    if (SimpleIoc.Default.IsRegistered<IDevice<IDeviceComponent>>())
                    {
                        var device = ServiceLocator.Current.GetInstance<IDevice<IDeviceComponent>>();

                        if (device.Boards.All(board => !board.CanUpdate))
                        {
                            Serial = string.Empty;
                            IsDeviceSelected = false;
                        }
                        else
                        {
                            _model.SelectDevice(device.GetType());
                        }
                    }
                });
            SelectDevice = new RelayCommand(() => 
            {
                // The first checked entry wins. If nothing is checked, no device is selected, but
                // the selection list still closes.
                var type = DeviceTypes.FirstOrDefault(x => x.IsSelected);
                if (type != null)
                    _model.SelectDevice(type.Type); 
                ShowDeviceModelSelection = false;
            });
            OpenWebshop = new RelayCommand(() => _model.OpenWebshop());
            AcceptErrorMessage = new RelayCommand(() => 
            { 
                ShowLicenseEnteredMessage = false;
                IsDeviceSelected = false;
            });

            PreviousView = new RelayCommand(() =>
            {
                MainViewModel mainVm = ServiceLocator.Current.GetInstance<MainViewModel>();
                mainVm.CurrentViewModel = ServiceLocator.Current.GetInstance<HomeViewModel>();
            });
            NextView = new RelayCommand(() =>
            {
                MainViewModel mainVm = ServiceLocator.Current.GetInstance<MainViewModel>();
                var logger = ServiceLocator.Current.GetInstance<ILogger>();

                // RsScale R1 devices, real or demo, go to the RsScale firmware page. Every other
                // recorded type goes to the generic firmware selection page. The command can run
                // only while IsDeviceSelected is true.
                if (_type == typeof(RsScaleR1Device) || _type == typeof(RsScaleR1DemoDevice))
                {
                    mainVm.CurrentViewModel =
                        ServiceLocator.Current.GetInstance<RsScaleFirmwareSelectionViewModel>();
                }
                else if (_type != typeof(RsScaleR1Device))
                {
                    mainVm.CurrentViewModel =
                        ServiceLocator.Current.GetInstance<FirmwareSelectionViewModel>();
                }
            }, () => IsDeviceSelected);
        }

        private void ModelLicenseEntered(object sender, EventArgs e)
        {
            ShowLicenseEnteredMessage = true;
        }

        private void ModelSerialValidated(object sender, ValidatedTypesEventArgs e)
        {
            // Three outcomes. No validations unselects the device. More than one lists the
            // candidates for the user to choose from. Exactly one either shows an offer or selects
            // that device directly.
            if (e.Validations?.Any() == true)
            {
                if (e.Validations?.Count() > 1)
                {
                    // More than more device fitting, let the user choose.

                    DeviceTypes = new ObservableCollection<DeviceTypeSelection>(
                        e.Validations.Select(x => new DeviceTypeSelection
                        {
                            Type = x.Device,
                            Name = x.Device?.Name,
                            IsSelected = false
                        }));
                    ShowDeviceModelSelection = true;
                }
                else
                {
                    // The offer path is taken only when some validation carries an OrderOffer and
                    // the platform is Windows 8 or higher. A NoOffer first unselects the device,
                    // which clears any old offer, and then the new offer is stored, so
                    // IsDeviceUnsupported can become true.
                    var offer = e.Validations.FirstOrDefault(x => x.OrderOffer != null);

                    if (offer != null && PlatformHelper.IsPlatformOrHigher(Helper.OperatingSystem.Windows8))
                    {
                        var debugLogger = ServiceLocator.Current.GetInstance<ILogger>("Debug");
                        debugLogger.WriteLine(LogLevel.Debug, $"Offer for {offer.Device?.Name}, " +
                            $"Percentage: {offer.OrderOffer.Discount}");
                        if (offer.OrderOffer?.GetType() == typeof(NoOffer))
                            IsDeviceSelected = false;
                        Offer = offer;
                    }
                    else
                    {
                        // With no usable offer, or on an older platform, the single candidate's
                        // device type is selected through the model.
                        _model.SelectDevice(e.Validations.First()?.Device);
                    }
                }
            }
            else
            {
                // No validations, insert a valid serial...
                IsDeviceSelected = false;
            }
        }

        private void ModelDeviceSpecified(object sender, EventArgs e)
        {
            // The device is read from the service locator, not from the event arguments. Setting
            // IsDeviceSelected last also clears Offer and enables NextView.
            var device = ServiceLocator.Current.GetInstance<IDevice<IDeviceComponent>>();
            _type = device.GetType();
            DeviceName = device.Name;
            DeviceBoardCount = device.Boards.Count().ToString();
            DeviceImage = device.Image;
            IsDeviceSelected = true;
        }
    }

    /// <summary>
    /// One row of the device type choice list. The SelectDevice command reads IsSelected to find
    /// the type to pass to the model.
    /// </summary>
    public class DeviceTypeSelection
    {
        public string Name { get; set; }
        public Type Type { get; set; }
        public bool IsSelected { get; set; }
    }
}
