/*
 * Loaded builds a new collection each time from every device DeviceFactory returns and the current
 * UI culture's name, so a language change shows on the next visit.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using UpdateManager.Data;
using UpdateManager.Models;
using UpdateManager.Services.Devices;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// Lists the calibration and last-steps guides of the devices in the UI language.
    /// </summary>
    public class GuidanceViewModel : ViewModelBase
    {
        private readonly GuidanceModel _model;
        private ObservableCollection<DeviceGuidanceContainer> _deviceGuidances;

        public ICommand Loaded { get; private set; }
        public ICommand PreviousView { get; private set; }

        public ObservableCollection<DeviceGuidanceContainer> DeviceGuidances
        {
            get { return _deviceGuidances; }
            private set
            {
                _deviceGuidances = value;
                // Replacing the whole collection raises one notice for the property rather than
                // one per item.
                RaisePropertyChanged(nameof(DeviceGuidances));
            }
        }

        public GuidanceViewModel(GuidanceModel model)
        {
            _model = model;
            // The culture name, such as "de-DE", is passed as read; how it is matched is up to
            // GuidanceModel.
            Loaded = new RelayCommand(() => DeviceGuidances = new ObservableCollection<DeviceGuidanceContainer>(
                _model.GetDeviceGuidances(DeviceFactory.GetAll().ToList(), CultureInfo.CurrentUICulture.Name)));
            PreviousView = new RelayCommand(MainViewModel.Navigate<HomeViewModel>);
        }
    }
}
