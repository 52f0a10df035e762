using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using UpdateManager.Helper;
using UpdateManager.Models.DeviceVerification;
using UpdateManager.Services.Devices;
using UpdateManager.Services.Logger;

namespace UpdateManager.Models
{
    /// <summary>
    /// MVVM-Model for verification of serial numbers
    /// </summary>
    public class VerifySerialModel
    {
        readonly SettingsModel _settingsModel;

        #region Events

        /// <summary>
        /// Event that is raised when the serial number could be successfully verified
        /// </summary>
        public event EventHandler<ValidatedTypesEventArgs> SerialValidated;

        /// <summary>
        /// Event that is raised when a device has been specified for verification
        /// </summary>
        public event EventHandler<EventArgs> DeviceSpecified;

        /// <summary>
        /// Event that is raised when a license has been added
        /// </summary>
        public event EventHandler<EventArgs> LicenseEntered;



        #endregion

        /// <summary>
        /// Read by OpenWebshop; null or without an OfferUrl makes that a no-op.
        /// </summary>
        public ValidationResult Offer { get; set; }

        /// <summary>
        /// Reset to false at the start of every ValidateChain call.
        /// </summary>
        public bool IsDeviceUnsupported { get; set; }

        /// <summary>
        /// Creates a new VerifySerialModel instance
        /// </summary>
        public VerifySerialModel(SettingsModel settingsModel)
        {
            _settingsModel = settingsModel;
        }

        #region Methods

        /// <summary>
        /// Validate the given serial number
        /// </summary>
        /// <remarks>
        /// Raises the SerialValidated event if the serial number has been
        /// validated or LicenseEntered event if the serial number is a valid
        /// end user license
        /// </remarks>
        /// <param name="serial">Serial number to verifiy</param>
        public void Validate(string serial)
        {
            // Blank input raises no event at all.
            if (String.IsNullOrWhiteSpace(serial)) return;

            // The licence check comes first, so a 24-digit string passing the checksum is never
            // treated as a serial.
            if (_settingsModel.ValidateEnduserLicense(serial))
            {
                LicenseEntered?.Invoke(this, EventArgs.Empty);
                return;
            }

            var validation = new List<ValidationResult>();

            // Upper-cased once here because the validators match upper-case patterns.
            ValidateChain(serial.ToUpper(), validation);

            // Raised even with an empty list, so subscribers must handle no match.
            SerialValidated?.Invoke(this, new ValidatedTypesEventArgs { Validations = validation });
        }

        /// <summary>
        /// Appends the device types the serial belongs to, skipping types already in the list.
        /// </summary>
        public void ValidateChain(string serial, IList<ValidationResult> validation)
        {
            if (String.IsNullOrEmpty(serial) || validation == null) return;

            // Collected apart from the caller's list so results can be deduplicated before
            // merging.
            List<ValidationResult> validations = new List<ValidationResult>();
            IsDeviceUnsupported = false;

            // Offer checks run only on Windows 8 or later; older systems go straight to the demo
            // and model checks.
            if (PlatformHelper.IsPlatformOrHigher(Helper.OperatingSystem.Windows8))
            {
                var offerValidator = new OfferValidator();
                offerValidator.Validate(serial.ToUpper(), validations);
                // Serials the offer validator knows belong to devices that cannot be updated.
                IsDeviceUnsupported = validations.Count > 0;
            }

            // DEMO is checked only when no offer matched.
            if (validations.Count == 0)
            {
                var demoValidator = new DemoValidator();
                demoValidator.Validate(serial.ToUpper(), validations);
            }

            if (validations.Count == 0)
            {
                var bc1000Validator = new RapidcountBcValidator();
                var bc700Validator = new RenroraValidator();
                var xSeriesValidator = new XSeriesValidator();
                var bc650Validator = new RapidcountBValidator();
                var rapidcountSValidator = new RapidcountSValidator();
                var st150Validator = new RapidcountTValidator();
                var bc850Validator = new RapidcountCompactValidator();
                var bc450Validator = new Oblatra460Validator();
                var sValidator = new OblatraSmartValidator();
                var rsValidator = new RsScaleValidator();
                var updateBoxValidator = new UpdateBoxValidator();

                // The chain starts at bc650Validator and runs in this order; validators that pass
                // the serial on after a match let one serial collect several devices.
                bc650Validator.Successor = bc1000Validator;
                bc1000Validator.Successor = bc700Validator;
                bc700Validator.Successor = xSeriesValidator;
                xSeriesValidator.Successor = rapidcountSValidator;
                rapidcountSValidator.Successor = st150Validator;
                st150Validator.Successor = bc850Validator;
                bc850Validator.Successor = bc450Validator;
                bc450Validator.Successor = sValidator;
                sValidator.Successor = rsValidator;
                rsValidator.Successor = updateBoxValidator;

                bc650Validator.Validate(serial, validations);
            }

            // Keeps the first result per Device type and skips types the caller already has.
            foreach (var item in validations)
                if (validation.All(x => x.Device != item.Device))
                    validation.Add(item);
        }

        /// <summary>
        /// Configures the device by the given device type
        /// </summary>
        /// <remarks>
        /// Raises the DeviceSpecified event
        /// </remarks>
        /// <param name="deviceType">Type of the device to specify</param>
        public void SelectDevice(Type deviceType)
        {
            // The old registration is removed first so the new factory can be registered; it stays
            // removed even when no device can be created.
            if (SimpleIoc.Default.IsRegistered<IDevice<IDeviceComponent>>())
                SimpleIoc.Default.Unregister<IDevice<IDeviceComponent>>();

            // A null device registers nothing and raises no DeviceSpecified.
            var device = DeviceFactory.CreateDevice(deviceType);

            if (device != null)
            {
                var logger = ServiceLocator.Current.GetInstance<ILogger>();
                // Null when the attribute is missing, which logs as empty.
                var licenseAttribute = device.GetType().GetCustomAttribute<LicenseConstraintAttribute>()?.UseLicense;
                logger.WriteLine(LogLevel.Debug, $"Selected device is {device.Name} (using licensing: {licenseAttribute}).");
                // The factory always returns this one instance.
                SimpleIoc.Default.Register<IDevice<IDeviceComponent>>(() => device);

                DeviceSpecified?.Invoke(this, EventArgs.Empty);
            }
        }

        public void OpenWebshop()
        {
            // NoOffer and demo results carry no URL, so nothing is started for them.
            if(!String.IsNullOrEmpty(Offer?.OrderOffer?.OfferUrl))
                Process.Start(Offer?.OrderOffer.OfferUrl);
        }

        #endregion
    }
}
