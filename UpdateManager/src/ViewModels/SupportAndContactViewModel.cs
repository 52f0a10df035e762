/*
 * Backs the support and contact page. It builds a display string from the executing assembly's
 * name and version, loads version details from the injected SupportAndContactModel when the page
 * loads, and offers commands that open the FAQ page in the default handler, start remote support
 * through the model, and return to the home view.
 */
using System.Diagnostics;
using System.Reflection;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using CommonServiceLocator;
using UpdateManager.Models;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// <para>This class contains properties that a View can data bind to.</para>
    /// </summary>
    public class SupportAndContactViewModel : ViewModelBase
    {
        private readonly SupportAndContactModel _model;
        private string _versionDetails;

        public ICommand PreviousView { get; private set; }
        public ICommand FrequentlyAskedQuestions { get; private set; }
        public ICommand RemoteSupport { get; private set; }
        public ICommand Loaded { get; private set; }

        public string AppNameAndVersion
        {
            get
            {
                var assemblyName = Assembly.GetExecutingAssembly().GetName();

                return $"{assemblyName.Name} {assemblyName.Version.Major}.{assemblyName.Version.Minor}" +
                    $".{assemblyName.Version.Build}";
            }
        }

        public bool HasVersionDetails => !string.IsNullOrEmpty(VersionDetails);
        
        public string VersionDetails
        {
            get { return _versionDetails; }
            set
            {
                // HasVersionDetails is computed from this value, so its notification is raised
                // together with this one.
                _versionDetails = value;
                RaisePropertyChanged("VersionDetails");
                RaisePropertyChanged("HasVersionDetails");
            }
        }

        /// <summary>
        /// Initializes a new instance of the SupportAndContactViewModel class.
        /// </summary>
        public SupportAndContactViewModel(SupportAndContactModel model)
        {
            _model = model;
            FrequentlyAskedQuestions = new RelayCommand(() => 
                Process.Start("https://www.vendor.example/faqs"));
            RemoteSupport = new RelayCommand(() => _model.StartRemoteSupport());
            // The details are fetched asynchronously each time the Loaded command runs, replacing
            // any earlier value.
            Loaded = new RelayCommand(async () => VersionDetails = await _model.GetVersionDetails());
            PreviousView = new RelayCommand(() => 
            {
                MainViewModel mainVm = ServiceLocator.Current.GetInstance<MainViewModel>();
                mainVm.CurrentViewModel = ServiceLocator.Current.GetInstance<HomeViewModel>();
            });
        }
    }
}
