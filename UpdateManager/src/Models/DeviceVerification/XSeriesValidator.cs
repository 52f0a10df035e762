/*
 * Maps serials of category X to removable X-series device types by revision letter, then passes
 * the serial on to Successor. Revision P with the 2424 offset splits at January 2018 into X300P
 * and X300PVb. Revision B with the 2626 offset gives X400. Revision A with the 2525 offset splits
 * at May 2022 into X500R1 and X500R2. A serial may use either ten-character format or the
 * eleven-character one.
 */
using System;
using System.Collections.Generic;
using UpdateManager.Services.Devices.Removable.RapidcountX300P;
using UpdateManager.Services.Devices.Removable.RapidcountX300PVb;
using UpdateManager.Services.Devices.Removable.RapidcountX400;
using UpdateManager.Services.Devices.RapidcountX500R1.Removable;
using UpdateManager.Services.Devices.RapidcountX500R2.Removable;

namespace UpdateManager.Models.DeviceVerification
{
    /// <summary>
    /// Validator for serialnumbers of "X series" device(s)
    /// </summary>
    public class XSeriesValidator : ISerialValidator
    {
        public ISerialValidator Successor { get; set; }

        public void Validate(string serial, IList<ValidationResult> validation)
        {
            if (String.IsNullOrEmpty(serial) || validation == null) return;

            var deviceX300Match = ValidationHelper.Match(serial, @"^([1-9]{1}[0-9]{3}[C-Z]{1}[0-9]{5})$");
            var deviceOldX300Match = ValidationHelper.Match(serial, @"^([C-Z]{1}[1-9]{1}[0-9]{8})$");

            var match = deviceOldX300Match.Success ? deviceOldX300Match : deviceX300Match;

            var deviceX400Match = ValidationHelper.Match(serial, @"^([1-9]{1}[0-9]{3}[B-Z]{1}[A-Z]{1}[0-9]{5})$");

            // The patterns need ten, ten and eleven characters, and the two ten-character ones
            // differ in their first character, so at most one matches. The fallback order only
            // decides which failed Match is kept.
            match = match.Success ? match : deviceX400Match;

            if (match.Success && ValidationHelper.GetCategory(match) == SerialTypes.X)
            {
                // ContainsProductionDate gets the first four characters of the raw serial, while
                // the date below is computed from GetSerialPrefix.
                if (ValidationHelper.GetRevision(match) == "P" &&
                    ValidationHelper.ContainsProductionDate(serial.Substring(0, 4), CargoOffset.Crd2424))
                {
                    int serialPrefix = 0;
                    if (Int32.TryParse(ValidationHelper.GetSerialPrefix(match), out serialPrefix))
                    {
                        // Here year holds the month and month holds the full year, so DateTime
                        // receives them in the right order. Prefix 3441 gives 1017, October 2017,
                        // which maps to X300P; prefix 2542 gives 118, January 2018, which maps to
                        // X300PVb.
                        var monthYear = serialPrefix - 2424;
                        var year = monthYear / 100;
                        var month = 2000 + monthYear % 100;
                        var serialProductionDate = new DateTime(month, year, 1);
                        if (serialProductionDate < new DateTime(2018, 01, 01))
                        {
                            validation.Add(
                                new ValidationResult
                                {
                                    Device = typeof(RapidcountX300PRemovableDevice)
                                });
                        }
                        else
                        {
                            validation.Add(
                                new ValidationResult
                                {
                                    Device = typeof(RapidcountX300PVbRemovableDevice)
                                });
                        }
                    }
                }
                else if (ValidationHelper.GetRevision(match) == "B" &&
                         ValidationHelper.ContainsProductionDate(serial.Substring(0, 4), CargoOffset.Crd2626))
                {
                    // X400 has no date split, so its prefix is never parsed.
                    validation.Add(
                        new ValidationResult
                        {
                            Device = typeof(RapidcountX400RemovableDevice)
                        });
                }
                else if (ValidationHelper.GetRevision(match) == "A" &&
                         ValidationHelper.ContainsProductionDate(serial.Substring(0, 4), CargoOffset.Crd2525))
                {
                    int serialPrefix = 0;
                    if (Int32.TryParse(ValidationHelper.GetSerialPrefix(match), out serialPrefix))
                    {
                        // Same naming with offset 2525: prefix 2947 gives 422, April 2022, which
                        // maps to X500R1; prefix 3047 gives 522, May 2022, which maps to X500R2.
                        var monthYear = serialPrefix - 2525;
                        var year = monthYear / 100;
                        var month = 2000 + monthYear % 100;
                        var serialProductionDate = new DateTime(month, year, 1);
                        if (serialProductionDate < new DateTime(2022, 05, 1))
                        {
                            validation.Add(
                                new ValidationResult
                                {
                                    Device = typeof(RapidcountX500R1RemovableDevice)
                                });
                        }
                        else
                        {
                            validation.Add(
                                new ValidationResult
                                {
                                    Device = typeof(RapidcountX500R2RemovableDevice)
                                });
                        }
                    }
                }

            }

            // Called both after a result is added here and for serials that no branch accepted.
            Successor?.Validate(serial, validation);
        }
    }
}
