using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using CommonServiceLocator;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// The main window's page: every page changes it through CurrentViewModel, which starts on
    /// Home.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        private ViewModelBase _currentViewModel;

        public ViewModelBase CurrentViewModel
        {
            get { return _currentViewModel ?? (_currentViewModel = ServiceLocator.Current.GetInstance<HomeViewModel>()); }
            set
            {
                _currentViewModel = value;
                RaisePropertyChanged(nameof(CurrentViewModel));
            }
        }

        public ICommand CloseApplication { get; private set; }

        /// <summary>
        /// Shows the page of type T.
        /// </summary>
        public static void Navigate<T>() where T : ViewModelBase
        {
            ServiceLocator.Current.GetInstance<MainViewModel>().CurrentViewModel = ServiceLocator.Current.GetInstance<T>();
        }

        public MainViewModel()
        {
            CloseApplication = new RelayCommand(() => Application.Current.Shutdown());
        }
    }
}
