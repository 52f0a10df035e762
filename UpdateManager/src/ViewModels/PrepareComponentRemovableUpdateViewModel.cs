/*
 * Loaded asks the model for the device's next board, then either moves to the summary or fills the
 * drive list. ReloadDrives keeps ready removable drives the device accepts and selects the first.
 * AcceptFormatDrive formats the chosen drive, and only on exit code 0 stores it as the device's
 * target and moves to the update process.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Models;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// Lets the user choose the removable drive the firmware is written to, formats it once the
    /// user accepted that its data is erased, and starts the update; when no board is left the
    /// summary follows.
    /// </summary>
    public class PrepareComponentRemovableUpdateViewModel : DevicePreparationViewModelBase
    {
        private DriveInfo _selectedDrive;
        private bool _isBusy;
        /// <summary>
        /// Set after every format attempt, so a later successful retry clears the error.
        /// </summary>
        private bool _hasFormatFailed;

        public ObservableCollection<DriveInfo> Drives { get; } = new ObservableCollection<DriveInfo>();

        public DriveInfo SelectedDrive
        {
            get { return _selectedDrive; }
            set
            {
                _selectedDrive = value;
                RaisePropertyChanged(nameof(SelectedDrive));
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            private set
            {
                _isBusy = value;
                RaisePropertyChanged(nameof(IsBusy));
            }
        }

        public bool HasFormatFailed
        {
            get { return _hasFormatFailed; }
            private set
            {
                _hasFormatFailed = value;
                RaisePropertyChanged(nameof(HasFormatFailed));
            }
        }

        public ICommand Loaded { get; private set; }
        public ICommand ReloadDrives { get; private set; }
        public ICommand AcceptFormatDrive { get; private set; }
        public ICommand PreviousView { get; private set; }

        public PrepareComponentRemovableUpdateViewModel(PrepareComponentUpdateModel model)
        {
            Loaded = new RelayCommand(() =>
            {
                // A null board sends the user to the summary instead of the drive choice.
                if (model.NextBoard(Device) == null)
                {
                    MainViewModel.Navigate<SummaryComponentUpdateViewModel>();
                    return;
                }
                ReloadDrives.Execute(null);
            });
            ReloadDrives = new RelayCommand(() =>
            {
                // Cleared first, so a reload drops drives that were removed since.
                Drives.Clear();
                // A device refuses a drive that is too small for its firmware with 0.
                foreach (var drive in DriveInfo.GetDrives().Where(x => x.DriveType == DriveType.Removable && x.IsReady && Device.ExecutePreconditions(new object[] { x.TotalSize }) != 0))
                    Drives.Add(drive);
                // With no matching drive SelectedDrive becomes null, which disables
                // AcceptFormatDrive.
                SelectedDrive = Drives.FirstOrDefault();
            });
            AcceptFormatDrive = new RelayCommand(async () =>
            {
                // IsBusy is raised for the whole format and cleared before the exit code is
                // checked.
                IsBusy = true;
                // The drive's root name, such as "E:\", is both the format target and later the
                // device's target drive.
                var metadata = new DataAdapterMetadata { TargetDrive = SelectedDrive.Name };
                var exitCode = await new DiskpartFormatter().FormatDrive(DataAdapterFactory.CreateRemoveableDataAdapter(metadata.TargetDrive));
                IsBusy = false;
                // Any nonzero exit code from the formatter counts as a failure and keeps the page
                // open.
                HasFormatFailed = exitCode != 0;
                if (HasFormatFailed)
                    return;

                // The metadata is handed to the device only after a successful format, so a failed
                // format leaves the device's earlier metadata in place.
                Device.DataAdapterMetadata = metadata;
                MainViewModel.Navigate<ProcessComponentUpdateViewModel>();
            }, () => SelectedDrive != null);
            PreviousView = new RelayCommand(MainViewModel.Navigate<FirmwareDetailViewModel>);
        }
    }
}
