/*
 * Adds RapidcountBc1000Device for serials of category D in either of two formats. Both need an
 * integer prefix and suffix and a passing ContainsProductionDate check with the 2525 offset. A
 * serial then qualifies by a production month of August or November 2013 with suffix 1 to 210, or,
 * in the eleven-character format, by revision D. Unless the serial is empty or the list null, the
 * serial then goes on to Successor.
 */
using System;
using System.Collections.Generic;
using UpdateManager.Services.Devices.RapidcountBc1000;

namespace UpdateManager.Models.DeviceVerification
{
    /// <summary>
    /// Validator for serialnumbers of "BC1000" device(s)
    /// </summary>
    public class RapidcountBcValidator : ISerialValidator
    {

        public ISerialValidator Successor { get; set; }

        public void Validate(string serial, IList<ValidationResult> validation)
        {
            if (String.IsNullOrEmpty(serial) || validation == null) return;

            // Ten characters: four digits starting 1-9, a letter C-Z and five digits.
            var deviceBc8xxMultiPocketRegex = ValidationHelper.Match(serial,
                @"^([1-9]{1}[0-9]{3}[C-Z]{1}[0-9]{5})$");

            // Eleven characters, with two letters after the four digits; because the lengths
            // differ, at most one of the two patterns matches.
            var deviceBc8xxMultiPocketNoGaenseMatch = ValidationHelper.Match(serial,
                @"^([1-9]{1}[0-9]{3}[B-Z]{1}[A-Z]{1}[0-9]{5})$");

            var match = deviceBc8xxMultiPocketNoGaenseMatch.Success
                ? deviceBc8xxMultiPocketNoGaenseMatch
                : deviceBc8xxMultiPocketRegex;

            if (match.Success && ValidationHelper.GetCategory(match) == SerialTypes.D)
            {
                int serialPrefix;
                int serialSuffix;
                if (Int32.TryParse(ValidationHelper.GetSerialPrefix(match), out serialPrefix) &&
                    Int32.TryParse(ValidationHelper.GetSerialSuffix(match), out serialSuffix) &&
                    ValidationHelper.ContainsProductionDate(ValidationHelper.GetSerialPrefix(match),
                        CargoOffset.Crd2525))
                {
                    // Prefix 3338 gives 813, August 2013, and 3638 gives 1113, November 2013;
                    // those are the only two accepted months.
                    var monthYear = serialPrefix - 2525;
                    var month = monthYear / 100;
                    var year = 2000 + monthYear % 100;
                    var serialProductionDate = new DateTime(year, month, 1);
                    if ((serialProductionDate == new DateTime(2013, 08, 01)
                         || serialProductionDate == new DateTime(2013, 11, 01))
                        && serialSuffix >= 1 && serialSuffix <= 210)
                    {
                        validation.Add(
                            new ValidationResult
                            {
                                Device = typeof(RapidcountBc1000Device)
                            });
                    }
                    else if (deviceBc8xxMultiPocketNoGaenseMatch.Success && ValidationHelper.GetRevision(deviceBc8xxMultiPocketNoGaenseMatch) == "D")
                    {
                        // Reached when the date or suffix test fails; an eleven-character serial
                        // with revision D still counts as Bc1000.
                        validation.Add(
                        new ValidationResult
                        {
                           Device = typeof(RapidcountBc1000Device)
                        });
                }
                }
            }
            // Runs whether or not a result was added here, so one serial can collect results from
            // several validators.
            Successor?.Validate(serial, validation);
        }
    }
}
