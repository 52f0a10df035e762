/*
 * Recognises the literal serial "DEMO" as one link in a chain of serial validators. For that exact
 * string it appends one ValidationResult for each of 28 demo device types and stops the chain
 * there. These cover the Oblatra and Rapidcount families plus Renrora and RsScale. Any other
 * input, including null, empty or a lower-case "demo", goes unchanged to Successor if one is set,
 * so callers upper-case the serial first, as VerifySerialModel does. Every result carries only a
 * Device type and leaves OrderOffer unset.
 */
using System;
using System.Collections.Generic;
using UpdateManager.Services.Devices.Oblatra460Update.Demo;
using UpdateManager.Services.Devices.RapidcountS225R1.Demo;
using UpdateManager.Services.Devices.RapidcountS275R1.Demo;
using UpdateManager.Services.Devices.RsScaleR1;
using UpdateManager.Services.Devices.Demo.RenroraSt150;
using UpdateManager.Services.Devices.RapidcountB20.Demo;
using UpdateManager.Services.Devices.RapidcountB40.Demo;
using UpdateManager.Services.Devices.RapidcountBc1000.Demo;
using UpdateManager.Services.Devices.RapidcountCompact.Demo;
using UpdateManager.Services.Devices.RapidcountS85R2.Demo;
using UpdateManager.Services.Devices.RapidcountT200R1.Demo;
using UpdateManager.Services.Devices.RapidcountT200R2.Demo;
using UpdateManager.Services.Devices.RapidcountT225R1.Demo;
using UpdateManager.Services.Devices.RapidcountT250R1.Demo;
using UpdateManager.Services.Devices.RapidcountT250R2.Demo;
using UpdateManager.Services.Devices.RapidcountT275R1.Demo;
using UpdateManager.Services.Devices.Removable.Demo.RapidcountX300P;
using UpdateManager.Services.Devices.Removable.Demo.RapidcountX400;
using UpdateManager.Services.Devices.RapidcountX500R1.Removable.Demo;
using UpdateManager.Services.Devices.Demo.OblatraSmartSd.Removable;
using UpdateManager.Services.Devices.OblatraSmartProtect.Removable.Demo;
using UpdateManager.Services.Devices.OblatraSmartProtectPlus.Removable.Demo;
using UpdateManager.Services.Devices.OblatraSmartPlus.Demo;
using UpdateManager.Services.Devices.OblatraSmartPro.Demo;
using UpdateManager.Services.Devices.OblatraSmartProUsd.Demo;
using UpdateManager.Services.Devices.OblatraSmart.Demo;

namespace UpdateManager.Models.DeviceVerification
{
    /// <summary>
    /// Holds no state besides Successor, so the same instance gives the same results for the same
    /// serial on every call.
    /// </summary>
    public class DemoValidator : ISerialValidator
    {
        /// <summary>
        /// Next validator in the chain; it receives the call only when the serial is not exactly
        /// "DEMO", and a null Successor ends the chain without adding anything.
        /// </summary>
        public ISerialValidator Successor { get; set; }

        /// <summary>
        /// Appends to the caller's list instead of returning results, so entries added by earlier
        /// links stay in front; nothing here removes duplicates, which VerifySerialModel does when
        /// it merges results by Device.
        /// </summary>
        public void Validate(string serial, IList<ValidationResult> validation)
        {
            // A null list also fails this test, so a "DEMO" serial with no list falls through to
            // Successor together with the null list.
            if (!String.IsNullOrEmpty(serial) && validation != null && serial == "DEMO")
            {
                // Entries are appended in the order written, so the list starts with the
                // OblatraSmart demo types; each ValidationResult leaves OrderOffer null, which
                // OpenWebshop treats as having no offer URL.
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(OblatraSmartDemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(OblatraSmartProDemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(OblatraSmartProUsdDemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(OblatraSmartPlusDemoDevice)
                    });
                // Five removable OblatraSmart demo variants follow, each its own type from a
                // Removable demo namespace rather than a subtype choice made at runtime.
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(OblatraSmartSdRemovableDemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(OblatraSmartProSdRemovableDemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(OblatraSmartPlusSdRemovableDemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(OblatraSmartProtectRemovableDemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(OblatraSmartProtectPlusRemovableDemoDevice)
                    });
                // Oblatra460 and Rapidcount demo types follow the OblatraSmart family; a new demo
                // model needs only one more entry here.
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(Oblatra460UpdateDemoDevice)
                    });
                // The Rapidcount demo types begin here: Compact, the B and Bc counters, then the S
                // and T model revisions, each added as a separate entry.
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountCompactDemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountB20DemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountB40DemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountBc1000DemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountS85R2DemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountS225R1DemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountS275R1DemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountT200R1DemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountT200R2DemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountT225R1DemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountT250R1DemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountT250R2DemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountT275R1DemoDevice)
                    });
                // The three X-series demo types come from removable-device namespaces, like the
                // removable Oblatra entries above.
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountX300PRemovableDemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountX400RemovableDemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountX500R1RemovableDemoDevice)
                    });
                // Renrora and RsScale demo types close the list; neither belongs to the Oblatra or
                // Rapidcount groups above.
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RenroraSt150DemoDevice)
                    });
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RsScaleR1DemoDevice)
                    });
            }
            else
            {
                // Reached for every serial other than exact "DEMO"; with no Successor set, the
                // null-conditional call leaves the list as it was.
                Successor?.Validate(serial, validation);
            }
        }
    }
}
