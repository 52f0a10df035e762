/*
 * Registers the application's view models and models with MVVM Light's SimpleIoc default container
 * and exposes each view model as a property for XAML bindings. Registration happens once, in the
 * constructor. Every getter resolves through the CommonServiceLocator's ServiceLocator.Current
 * rather than SimpleIoc.Default directly. So the location provider must already be set, and it
 * must resolve from SimpleIoc.Default, before these registrations can be found. SimpleIoc returns
 * the same cached default instance on each GetInstance call, so every property read, and every
 * view bound to it, shares one object per view model type.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;
using UpdateManager.Models;

namespace UpdateManager.ViewModels
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {
            // Checking first means a missing provider fails at construction with a clear message
            // rather than on the first property read inside a binding.
            if (!ServiceLocator.IsLocationProviderSet)
            {
                throw new ActivationException("LocationProvider is empty");
            }

            // view models
            SimpleIoc.Default.Register<MainViewModel>();
            // Register only records the type; SimpleIoc builds the instance on the first
            // GetInstance, so an exception from a view model constructor surfaces later in a
            // property getter, not here.
            SimpleIoc.Default.Register<HomeViewModel>();
            SimpleIoc.Default.Register<GuidanceViewModel>();
            SimpleIoc.Default.Register<VerifySerialViewModel>();
            SimpleIoc.Default.Register<FirmwareSelectionViewModel>();
            SimpleIoc.Default.Register<FirmwareDetailViewModel>();
            SimpleIoc.Default.Register<PrepareComponentUpdateViewModel>();
            SimpleIoc.Default.Register<PrepareComponentRemovableUpdateViewModel>();
            SimpleIoc.Default.Register<ProcessComponentUpdateViewModel>();
            SimpleIoc.Default.Register<RsScaleFirmwareSelectionViewModel>();
            SimpleIoc.Default.Register<SummaryComponentUpdateViewModel>();
            SimpleIoc.Default.Register<SettingsViewModel>();
            SimpleIoc.Default.Register<SupportAndContactViewModel>();
            SimpleIoc.Default.Register<SerialPortSelectionViewModel>();
            SimpleIoc.Default.Register<CallbackViewModel>();


            // models
            SimpleIoc.Default.Register<GuidanceModel>();
            // SimpleIoc builds a registered type by resolving its constructor parameters from its
            // own registrations, so any model a registered view model's constructor takes must be
            // registered here as well.
            SimpleIoc.Default.Register<VerifySerialModel>();
            SimpleIoc.Default.Register<FirmwareSelectionModel>();
            SimpleIoc.Default.Register<FirmwareDetailModel>();
            SimpleIoc.Default.Register<PrepareComponentUpdateModel>();
            SimpleIoc.Default.Register<ProcessComponentUpdateModel>();
            SimpleIoc.Default.Register<SettingsModel>();
            SimpleIoc.Default.Register<SupportAndContactModel>();
            SimpleIoc.Default.Register<SerialPortSelectionModel>();
        }

        /// <summary>
        /// Gets the Main property.
        /// </summary>
        public MainViewModel Main
        {
            get
            {
                // Resolution is lazy: the first read of this property creates MainViewModel and
                // its dependencies, and later reads return that same instance.
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }

        public HomeViewModel Home
        {
            get
            {
                return ServiceLocator.Current.GetInstance<HomeViewModel>();
            }
        }

        public GuidanceViewModel Guidance
        {
            get
            {
                return ServiceLocator.Current.GetInstance<GuidanceViewModel>();
            }
        }

        public VerifySerialViewModel VerifySerial
        {
            get
            {
                return ServiceLocator.Current.GetInstance<VerifySerialViewModel>();
            }
        }

        public FirmwareSelectionViewModel FirmwareSelection
        {
            get
            {
                return ServiceLocator.Current.GetInstance<FirmwareSelectionViewModel>();
            }
        }

        public FirmwareDetailViewModel FirmwareDetail
        {
            get
            {
                return ServiceLocator.Current.GetInstance<FirmwareDetailViewModel>();
            }
        }

        /// <summary>
        /// XAML bindings refer to these property names as strings, so renaming one, such as this
        /// one whose name differs from its type, breaks its bindings without a compile error.
        /// </summary>
        public PrepareComponentRemovableUpdateViewModel PrepareRemoveableUpdate
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PrepareComponentRemovableUpdateViewModel>();
            }
        }

        public PrepareComponentUpdateViewModel PrepareComponentUpdate
        {
            get
            {
                return ServiceLocator.Current.GetInstance<PrepareComponentUpdateViewModel>();
            }
        }
        
        public ProcessComponentUpdateViewModel ProcessComponentUpdate
        {
            get
            {
                return ServiceLocator.Current.GetInstance<ProcessComponentUpdateViewModel>();
            }
        }

        public RsScaleFirmwareSelectionViewModel RsScaleFirmwareSelection
        {
            get
            {
                return ServiceLocator.Current.GetInstance<RsScaleFirmwareSelectionViewModel>();
            }
        }

        public SummaryComponentUpdateViewModel SummaryComponentUpdate
        {
            get
            {
                return ServiceLocator.Current.GetInstance<SummaryComponentUpdateViewModel>();
            }
        }
        
        public SettingsViewModel Settings
        {
            get
            {
                return ServiceLocator.Current.GetInstance<SettingsViewModel>();
            }
        }
        public SupportAndContactViewModel SupportAndContact
        {
            get
            {
                return ServiceLocator.Current.GetInstance<SupportAndContactViewModel>();
            }
        }

        public SerialPortSelectionViewModel SerialPortSelection
        {
            get
            {
                return ServiceLocator.Current.GetInstance<SerialPortSelectionViewModel>();
            }
        }
        
        /// <summary>
        /// Resolves CallbackViewModel the same way as the other getters, and it relies on the
        /// CallbackViewModel registration in the constructor.
        /// </summary>
        public CallbackViewModel Callback
        {
            get
            {
                return ServiceLocator.Current.GetInstance<CallbackViewModel>();
            }
        }
    }
}
