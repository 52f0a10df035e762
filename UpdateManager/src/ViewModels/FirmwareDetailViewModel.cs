/*
 * Loaded clears the license warning and raises change notices for values read through the model
 * and the shared device. NextView asks the model whether the update may run, then picks the next
 * page from the connection attributes on the device's board classes and the number of serial
 * ports.
 */
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Models;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// Shows the chosen firmware and leads on to the device's preparation once the update is
    /// allowed: a removable device to its drive choice, a serial one to the port choice when
    /// there is more than one port.
    /// </summary>
    public class FirmwareDetailViewModel : DevicePreparationViewModelBase
    {
        private readonly FirmwareDetailModel _model;
        private bool _isLicenseMissing;

        public Firmware Firmware => _model.Firmware;

        public string Description => _model.Description;

        public bool IsLicenseMissing
        {
            get { return _isLicenseMissing; }
            private set
            {
                _isLicenseMissing = value;
                RaisePropertyChanged(nameof(IsLicenseMissing));
            }
        }

        public ICommand Loaded { get; private set; }
        public ICommand PreviousView { get; private set; }
        public ICommand NextView { get; private set; }

        public FirmwareDetailViewModel(FirmwareDetailModel model)
        {
            _model = model;
            Loaded = new RelayCommand(() =>
            {
                IsLicenseMissing = false;
                // Firmware and Description are read from the model on each get, so these notices
                // refresh the view with the model's current values.
                RaisePropertyChanged(nameof(Firmware));
                RaisePropertyChanged(nameof(Description));
                RaisePropertyChanged(nameof(DeviceName));
            });
            PreviousView = new RelayCommand(MainViewModel.Navigate<FirmwareSelectionViewModel>);
            NextView = new RelayCommand(async () =>
            {
                // When the model refuses, the page stays put and IsLicenseMissing turns on the
                // warning.
                IsLicenseMissing = !await _model.IsUpdateAllowed(Device, Firmware);
                if (IsLicenseMissing)
                    return;

                // Any port stored under ManualSerialPortSelection is removed before moving on, so
                // a choice from an earlier pass doesn't carry over.
                if (SimpleIoc.Default.IsRegistered<string>("ManualSerialPortSelection"))
                    SimpleIoc.Default.Unregister<string>("ManualSerialPortSelection");

                // Gathers the ConnectionType of each DataAdapterConstraintAttribute on every
                // board's class; a board may contribute several or none.
                var connections = Device.Boards.SelectMany(board => board.GetType().GetCustomAttributes<DataAdapterConstraintAttribute>()).Select(x => x.Connection).ToList();
                // Removable wins over serial: a device with one Removable and one Rs232 board goes
                // to the drive page. With one serial port or none, the port choice is skipped.
                if (Device.IsRemovable || connections.Contains(ConnectionType.Removable))
                    MainViewModel.Navigate<PrepareComponentRemovableUpdateViewModel>();
                else if (connections.Contains(ConnectionType.Rs232) && SerialPort.GetPortNames().Length > 1)
                    MainViewModel.Navigate<SerialPortSelectionViewModel>();
                else
                    MainViewModel.Navigate<PrepareComponentUpdateViewModel>();
            });
        }
    }
}
