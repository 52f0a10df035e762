/*
 * Runs a component update on the model's device and turns its progress and outcome into bindable
 * state. The Update command clears the failure flags and awaits _model.Update with a progress
 * callback. That callback copies each UpdateState into CurrentState and sends taskbar progress
 * messages. On success it switches MainViewModel to one of two preparation views. On failure it
 * sets HasFailed, whose setter picks a failure flag from the model's CurrentStatus. Abort clears
 * the taskbar state and shows the summary view, and GoToOnlineShop opens a resource link chosen
 * from those flags and the device name.
 */
namespace UpdateManager.ViewModels
{
    using Data;
    using System;
    using System.Management;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Messaging;
    using CommonServiceLocator;
    using Models;
    using Newtonsoft.Json;
    using Services.Devices;
    using Services.Logger;
    using Services.Repositories;
    using System.Windows.Input;
    using System.Linq;
    using System.Windows.Shell;
    using UpdateManager.ViewModels.Messages;
    using UpdateManager.Services;
    using log4net;
    using UpdateManager.Converter;
    using UpdateManager.Models.DeviceVerification;
    using System.Diagnostics;
    using System.Windows;
    using System.IO.Ports;
    public class ProcessComponentUpdateViewModel : ViewModelBase
    {
        public ICommand GoToOnlineShop
        {
            get;
            private set;
        }

        public ICommand Update
        {
            get;
            private set;
        }

        public ICommand Abort
        {
            get;
            private set;
        }

        private readonly ProcessComponentUpdateModel _model;

        private UpdateState _currentState;
        private bool _hasFailed = false;
        private bool _unknownFailture = false;
        private bool _isACableProblem = false;
        private bool _isAOblatraProlificProblem = false;
        private bool _isAProlificMissingProblem = false;
        private bool _powerOnDevice = false;

        /// <summary>
        /// The setter also raises CurrentStateDescription, because that text depends on
        /// IsConnecting. It copies IsPowerOnDevice into PowerOnDevice so the view sees both from
        /// one assignment.
        /// </summary>
        public UpdateState CurrentState
        {
            get => _currentState;
            set
            {
                _currentState = value;
                RaisePropertyChanged(nameof(CurrentState));
                RaisePropertyChanged(nameof(CurrentStateDescription));
                PowerOnDevice = value.IsPowerOnDevice;
            }
        }

        public string CurrentStateDescription
        {
            get
            {               
                var tBoardCount = _model.Device.Boards.Count();
                // Counts the boards that cannot be updated, plus one. For example, with 5 boards
                // of which 3 have CanUpdate, this gives 5 - 3 + 1 = 3 while tBoardCount is 5. If
                // every board can be updated, it gives 1.
                var totalBoardCount = _model.Device.Boards.Count() - _model.Device.Boards.Count(x => x.CanUpdate) + 1;
                LocalizationConverter _converter = new LocalizationConverter();
                // totalBoardCount and tBoardCount fill the first and second placeholders of
                // whichever localized text IsConnecting selects.
                return string.Format(CurrentState.IsConnecting ? _converter.GetText("ProcessComponentUpdateConnectingState") : _converter.GetText("ProcessComponentUpdateUpdatingState"), totalBoardCount, tBoardCount);
            }
        }

        public bool PowerOnDevice
        {
            get => _powerOnDevice;
            private set
            {
                _powerOnDevice = value;
                RaisePropertyChanged(nameof(PowerOnDevice));
            }
        }

        public bool HasFailed
        {
            get => _hasFailed;
            private set
            {
                _hasFailed = value;
                // Only sets a flag and never clears one, so setting HasFailed to false leaves
                // earlier flags standing. The Update command clears them itself before each run.
                // TDeviceFailure maps to the cable flag, DriverMissing to the driver flag, and any
                // other status to the unknown flag.
                if (_hasFailed)
                {                   
                    switch (_model.CurrentStatus)
                    {
                        case UpdateResultStatus.TDeviceFailure:
                            IsACableProblem = true;
                            break;
                        case UpdateResultStatus.DriverMissing:
                            IsAProlificDriverMissingProblem = true;
                            break;
                        default:
                            IsUnknownFailture = true;
                            break;

                    }
                }

                // IsOnlineShopCase and IsNotOnlineShopCase are constants, but they are raised with
                // HasFailed so bindings re-read them together.
                RaisePropertyChanged(nameof(HasFailed));
                RaisePropertyChanged(nameof(IsOnlineShopCase));
                RaisePropertyChanged(nameof(IsNotOnlineShopCase));
            }
        }

        public bool IsOnlineShopCase
        {
            get => false;
        }

        public bool IsNotOnlineShopCase
        {
            get => true;
        }

        public bool IsUnknownFailture
        {
            get => _unknownFailture;
            set
            {
                _unknownFailture = value;
                RaisePropertyChanged(nameof(IsUnknownFailture));
            }
        }

        public bool IsACableProblem
        {
            get => _isACableProblem;
            set
            {
                _isACableProblem = value;
                RaisePropertyChanged(nameof(IsACableProblem));
                RaisePropertyChanged(nameof(IsNotACableProblem));
            }
        }

        /// <summary>
        /// Derived from _isACableProblem, which is why the IsACableProblem setter raises this
        /// property as well.
        /// </summary>
        public bool IsNotACableProblem
        {
            get => !_isACableProblem;
        }

        public bool IsAOblatraProlificProblem
        {
            get => _isAOblatraProlificProblem;
            set
            {
                _isAOblatraProlificProblem = value;
                RaisePropertyChanged(nameof(IsAOblatraProlificProblem));
            }

        }

        public bool IsAProlificDriverMissingProblem
        {
            get => _isAProlificMissingProblem;
            set
            {
                _isAProlificMissingProblem = value;
                RaisePropertyChanged(nameof(IsAProlificDriverMissingProblem));
            }
        }

        /// <summary>
        /// Read from the VerifySerialViewModel instance that the locator returns, each time the
        /// property is read.
        /// </summary>
        public string SerialNumber => ServiceLocator.Current.GetInstance<VerifySerialViewModel>().Serial;

        public ProcessComponentUpdateViewModel(ProcessComponentUpdateModel model)
        {
            _model = model;
            // Starts in the connecting state, so the description shows the connecting text before
            // any progress arrives.
            CurrentState = new UpdateState { IsConnecting = true };
            Update = new RelayCommand(async () =>
            {
                // Reset state
                IsUnknownFailture = false;
                // These resets must come before HasFailed = false, because that setter does not
                // clear the failure flags.
                IsACableProblem = false;
                IsAOblatraProlificProblem = false;
                IsAProlificDriverMissingProblem = false;
                // Starting at NotStarted means that an exception from _model.Update still leaves a
                // non-Success result, so the run is marked as failed.
                UpdateResult updateResult = new UpdateResult { Result = UpdateResultStatus.NotStarted };

                HasFailed = false;
                try
                {
                    // Progress<T> posts each report to the synchronization context captured when
                    // it is constructed, here inside the command handler.
                    updateResult = await _model.Update(new Progress<UpdateState>(changedState =>
                    {
                        try
                        {
                            CurrentState = changedState;
                            // A percentage becomes the 0 to 1 fraction the taskbar uses: a
                            // Progress of 45 is sent as 0.45. While connecting, only Indeterminate
                            // is sent.
                            if (!changedState.IsConnecting)
                            {
                                Messenger.Default.Send<TaskbarProgressState>(new TaskbarProgressState
                                {
                                    State = TaskbarItemProgressState.Normal,
                                    Progress = changedState.Progress / 100.0
                                });
                            }
                            else
                            {
                                Messenger.Default.Send<TaskbarProgressState>(new TaskbarProgressState
                                {
                                    State = TaskbarItemProgressState.Indeterminate,
                                });
                            }
                        }
                        catch (Exception)
                        {
                            // A failure while reporting progress is logged and swallowed, so it
                            // does not interrupt the running update.
                            var logger = ServiceLocator.Current.GetInstance<ILogger>();
                            logger.WriteLine(LogLevel.Error, "Cannot report taskbar progress");
                        }
                    }));
                }
                catch (Exception e)
                {
                    // Only the stack trace is logged, not the exception message.
                    ILogger logger = ServiceLocator.Current.GetInstance<ILogger>();
                    logger.WriteLine(LogLevel.Error, "Update failed with unhandled exception.");
                    logger.WriteLine(LogLevel.Error, e.StackTrace);
                }
                
                // The HasFailed setter reads _model.CurrentStatus at this point, so the failure
                // category reflects the model's status after Update returns or throws.
                HasFailed = !(updateResult.Result == UpdateResultStatus.Success);
               
                if (!HasFailed)
                {
                    MainViewModel main = ServiceLocator.Current.GetInstance<MainViewModel>();
                    // A non-empty TargetDrive in the data adapter metadata selects the
                    // removable-drive preparation view. Missing metadata or an empty drive selects
                    // the regular one.
                    if (_model.Device.DataAdapterMetadata != null && !string.IsNullOrEmpty(_model.Device.DataAdapterMetadata.TargetDrive))
                    {
                        main.CurrentViewModel = ServiceLocator.Current.GetInstance<PrepareComponentRemovableUpdateViewModel>();
                    }
                    else
                    {
                        main.CurrentViewModel = ServiceLocator.Current.GetInstance<PrepareComponentUpdateViewModel>();
                    }
                }
                else
                {
                    // Update failed, so report error to taskbar                   
                    Messenger.Default.Send<TaskbarProgressState>(new TaskbarProgressState
                    {
                        State = TaskbarItemProgressState.Error,
                        Progress = CurrentState.Progress / 100.0
                    });
                }
               
            });

            // Clears the taskbar indicator and switches to the summary view. It does not touch the
            // model's running update.
            Abort = new RelayCommand(() =>
            {
                Messenger.Default.Send<TaskbarProgressState>(new TaskbarProgressState
                {
                    State = TaskbarItemProgressState.None
                });

                MainViewModel main = ServiceLocator.Current.GetInstance<MainViewModel>();
                main.CurrentViewModel = ServiceLocator.Current.GetInstance<SummaryComponentUpdateViewModel>();
            });

            GoToOnlineShop = new RelayCommand(() =>
            {
                string _offerUrl = "";
                // The Oblatra case takes precedence over the cable case. An unlisted device name
                // leaves the link empty.
                if (IsAOblatraProlificProblem)
                {
                    // Matches on the text of the device name, so only these three names produce a
                    // link.
                    if(_model.Device.Name.ToString() == "OblatraSmartDevice")
                    {
                        _offerUrl = UpdateManager.Properties.Resources.OnlineShopLinkOblatraSmart;
                    }
                    else if (_model.Device.Name.ToString() == "OblatraSmartProDevice")
                    {
                        _offerUrl = UpdateManager.Properties.Resources.OnlineShopLinkOblatraSmartPro;
                    }
                    else if (_model.Device.Name.ToString() == "OblatraSmartProUsdDevice")
                    {
                        _offerUrl = UpdateManager.Properties.Resources.OnlineShopLinkOblatraSmartProUsd;
                    }                 
                }
                else if (IsACableProblem) {
                    // Used for any device when only the cable flag is set.
                    _offerUrl = UpdateManager.Properties.Resources.OnlineShopLinkRapidcountTAndRapidcountS;
                } 

                OrderOffer selectedOffer = new OrderOffer { OfferUrl = _offerUrl };
                // An empty link, as left for an unlisted device or when neither flag is set, skips
                // Process.Start, so nothing opens.
                if (!string.IsNullOrEmpty(selectedOffer?.OfferUrl))
                    Process.Start(selectedOffer.OfferUrl);

            });
        }
    }

}
