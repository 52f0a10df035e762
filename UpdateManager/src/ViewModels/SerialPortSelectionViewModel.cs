namespace UpdateManager.ViewModels
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using CommonServiceLocator;
    using Models;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Services.Logger;

    using System.Windows;
    using System.Windows.Controls;
    using System.Management;
    using System.Security.Principal;
    using System.IO.Ports;
    using GalaSoft.MvvmLight.Ioc;
    using System.Windows.Input;
    using Data.Adapter;

    /// <summary>
    /// Logic for selecting a port for serial device update.
    /// </summary>
    public class SerialPortSelectionViewModel : DevicePreparationViewModelBase
    {
        #region Properties

        /// <summary>
        /// Model for user selection.
        /// </summary>
        private readonly SerialPortSelectionModel _model;

        /// <summary>
        /// Gets a list of connected serial ports.
        /// </summary>
        public ObservableCollection<Rs232PortRecord> ConnectedPorts => _model.ConnectedPorts;

        /// <summary>
        /// Gets or sets the selected COM port.
        /// </summary>
        public Rs232PortRecord SelectedPort
        {
            // Looked up by name, so this is null when the stored port is no longer in
            // ConnectedPorts.
            get => ConnectedPorts.FirstOrDefault(x => x.PortName == _model.SelectedPort);
            set
            {
                // Every assignment, including null, stores the name, logs and moves to
                // CallbackViewModel, so setting this from code also navigates.
                _model.SelectedPort = value?.PortName;

                ILogger logger = ServiceLocator.Current.GetInstance<ILogger>();
                logger.WriteLine(LogLevel.Info, $"User selected port \"{value}\" manually.");

                // Set new view model
                MainViewModel main = ServiceLocator.Current.GetInstance<MainViewModel>();
                var viewModel = ServiceLocator.Current.GetInstance<CallbackViewModel>();
                // Passes this instance to the callback view as Recent.
                viewModel.Recent = this;
                main.CurrentViewModel = viewModel;
            }
        }

        /// <summary>
        /// Gets the command for moving to the previous view.
        /// </summary>
        public ICommand PreviousView { get; private set; }

        /// <summary>
        /// Gets the command for moving to the next view.
        /// </summary>
        public ICommand NextView { get; private set; }

        /// <summary>
        /// A command called when the view is render.
        /// </summary>
        public ICommand Loaded { get; private set; }
        #endregion

        #region Konstruktor
        /// <summary>
        /// Initializes a new instance of the <see cref="SerialPortSelectionViewModel"/> class.
        /// </summary>
        /// <param name="model">Model for manual port selection.</param>
        public SerialPortSelectionViewModel(SerialPortSelectionModel model)
        {
            _model = model;

            // Start search for serial number ports
            Loaded = new RelayCommand(() =>
            {
                // Only start listening, if scanner is not listening so far
                if (!_model.IsListening)
                    _model.StartPortDetection();
            });

            // Go back to firmware details
            PreviousView = new RelayCommand(() =>
            {
                // Stop port detection
                _model.StopPortDetection();

                // Set new view model
                MainViewModel main = ServiceLocator.Current.GetInstance<MainViewModel>();
                main.CurrentViewModel = ServiceLocator.Current.GetInstance<FirmwareDetailViewModel>();
            });

            // Go to the next view
            NextView = new RelayCommand(() =>
            {
                // Stop port detection
                _model.StopPortDetection();

                // Drops an earlier registration so the key is registered only once.
                if (SimpleIoc.Default.IsRegistered<string>("ManualSerialPortSelection"))
                    SimpleIoc.Default.Unregister<string>("ManualSerialPortSelection");

                // The factory reads _model.SelectedPort when it is resolved, not now, so later
                // changes to the selection show through.
                SimpleIoc.Default.Register(() => _model.SelectedPort, "ManualSerialPortSelection");
                
                // Set new view model
                MainViewModel mainVm = ServiceLocator.Current.GetInstance<MainViewModel>();
                // Next stays disabled until a port name is selected.
                mainVm.CurrentViewModel = ServiceLocator.Current.GetInstance<PrepareComponentUpdateViewModel>();

            }, () => !string.IsNullOrEmpty(_model.SelectedPort));

        }
        #endregion
    }
}
