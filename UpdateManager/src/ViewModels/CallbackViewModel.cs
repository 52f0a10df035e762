using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using CommonServiceLocator;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// A page passed through on the way back to Recent, so that Recent's view is built anew, for
    /// example in a newly chosen language. Recent is cleared once the way back is taken.
    /// </summary>
    public class CallbackViewModel : ViewModelBase
    {
        private ViewModelBase _recent;

        public ViewModelBase Recent
        {
            get { return _recent; }
            set
            {
                _recent = value;
                RaisePropertyChanged(nameof(Recent));
            }
        }

        public ICommand Loaded { get; private set; }

        public CallbackViewModel()
        {
            Loaded = new RelayCommand(() =>
            {
                var recent = Recent ?? ServiceLocator.Current.GetInstance<HomeViewModel>();
                Recent = null;
                ServiceLocator.Current.GetInstance<MainViewModel>().CurrentViewModel = recent;
            });
        }
    }
}
