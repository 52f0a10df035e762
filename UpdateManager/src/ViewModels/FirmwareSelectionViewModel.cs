/*
 * The list and selection live in the model, and the view model forwards them with change notices.
 * Loaded clears the choice and searches for firmware files again, and each IFirmwareUpdated
 * message repeats Loaded on the UI thread.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using UpdateManager.Models;
using UpdateManager.ViewModels.Messages;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// Lists the firmware packages for the chosen device; the list is read again when new
    /// firmware has arrived.
    /// </summary>
    public class FirmwareSelectionViewModel : ViewModelBase
    {
        private readonly FirmwareSelectionModel _model;

        public ObservableCollection<FirmwareSelectionInfo> Firmwares => _model.Firmwares;

        public string DeviceName => _model.DeviceName;

        public FirmwareSelectionInfo SelectedFirmware
        {
            get { return _model.SelectedFirmwareInfo; }
            set
            {
                _model.SelectedFirmwareInfo = value;
                RaisePropertyChanged(nameof(SelectedFirmware));
            }
        }

        public ICommand Loaded { get; private set; }
        public ICommand PreviousView { get; private set; }
        public ICommand NextView { get; private set; }

        public FirmwareSelectionViewModel(FirmwareSelectionModel model)
        {
            _model = model;
            Loaded = new RelayCommand(async () =>
            {
                // Cleared first, so NextView stays disabled until the user picks from the new
                // list.
                SelectedFirmware = null;
                await _model.SearchFirmwareFiles();
                RaisePropertyChanged(nameof(DeviceName));
            });
            // Dispatcher.Invoke runs Loaded on the UI thread whichever thread sent the message.
            Messenger.Default.Register<IFirmwareUpdated>(this, message => Application.Current.Dispatcher.Invoke(() => Loaded.Execute(null)));
            PreviousView = new RelayCommand(MainViewModel.Navigate<VerifySerialViewModel>);
            NextView = new RelayCommand(() =>
            {
                // The can-execute check disables NextView while nothing is selected; the chosen
                // package's Content is registered with the model before the detail page opens.
                _model.RegisterFirmware(SelectedFirmware.Content);
                MainViewModel.Navigate<FirmwareDetailViewModel>();
            }, () => SelectedFirmware != null);
        }
    }
}
