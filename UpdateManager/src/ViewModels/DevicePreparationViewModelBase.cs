using GalaSoft.MvvmLight;
using CommonServiceLocator;
using UpdateManager.Services.Devices;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// Base of the pages that get the chosen device ready for its update.
    /// </summary>
    public abstract class DevicePreparationViewModelBase : ViewModelBase
    {
        protected static IDevice<IDeviceComponent> Device => ServiceLocator.Current.GetInstance<IDevice<IDeviceComponent>>();

        public string DeviceName => Device.Name;
    }
}
