/*
 * Picks among the RapidcountS 85 R2, 225 R1 and 275 R1 device types from a serial. Category D
 * serials in the 10- or 11-character layouts are dated from their prefix with one of two offsets
 * and checked against a cutoff month, and the 11-character revision letter chooses the model. The
 * short 08/09/10-prefixed layouts map straight to S85R2. Successor then runs with the same list.
 */
using System;
using System.Collections.Generic;
using UpdateManager.ExtensionMethods;
using UpdateManager.Services.Devices.RapidcountS225R1;
using UpdateManager.Services.Devices.RapidcountS275R1;
using UpdateManager.Services.Devices.RapidcountS85R2;
using static UpdateManager.Models.DeviceVerification.ValidationHelper;

namespace UpdateManager.Models.DeviceVerification
{
    public class RapidcountSValidator : ISerialValidator
    {
        public ISerialValidator Successor { get; set; }

        public void Validate(string serial, IList<ValidationResult> validation)
        {
            if (string.IsNullOrEmpty(serial) || validation == null) return;

            var match1 = Match(serial, "^((0[8-9])[C]{1}[0-9]{7})$");
            var match2 = Match(serial, "^(((0[8-9])|[1]0)[D]{1}[0-9]{7})$");
            
            var match3 = Match(serial, "^([1-9]{1}[0-9]{3}[C-Z]{1}[0-9]{5})$");
            var match4 = Match(serial, "^([C-Z]{1}[1-9]{1}[0-9]{8})$");
            var match5 = Match(serial, "^([1-9]{1}[0-9]{3}[B-Z]{1}[A-Z]{1}[0-9]{5})$");
            
            // match3, match4 and match5 exclude each other: match5 is 11 characters, and the other
            // two are 10 characters that differ in their first character. So match5.Success below
            // means oblatra is the 11-character form.
            var cargo = match4.Success ? match4 : match3;
            var oblatra = cargo.Success ? cargo : match5;
            // These forms start with 0, so they never match when oblatra does.
            var similar = match2.Success ? match2 : match1;

            if (oblatra.Success && GetCategory(oblatra) == "D")
            {
                // Both prefix and suffix must parse as integers. A D serial that passes neither
                // date check adds nothing, and the similar branch is not tried for it.
                if (Int32.TryParse(GetSerialPrefix(oblatra), out var prefix) && Int32.TryParse(GetSerialSuffix(oblatra), out var suffix) && ContainsProductionDate(GetSerialPrefix(oblatra), CargoOffset.Crd3737))
                {
                    // calculation of production date
                    // 37 appears to be unique offset within cargo qualities
                    var offset = prefix - 3737;
                    // Example: prefix 4746 gives offset 1009, month 10, year 2009, so October
                    // 2009, which meets the cutoff. The DateTime constructor needs a month from 1
                    // to 12.
                    var month = offset / 100;
                    var year = 2000 + offset % 100;

                    var d = new DateTime(year, month, 1);
                    if (d >= new DateTime(2009, 10, 1))
                    {
                        if (match5.Success)
                        {
                            // Revisions other than C and G add nothing; the two separate ifs
                            // cannot both hold.
                            if (GetRevision(match5) == "C")
                            {
                                validation.Add(new ValidationResult { Device = typeof(RapidcountS85R2Device) });
                            }
                            if (GetRevision(match5) == "G")
                            {
                                validation.Add(new ValidationResult { Device = typeof(RapidcountS275R1Device) });
                            }
                        }
                        else
                        {
                            // The 10-character forms have no revision letter and default to S85R2.
                            validation.Add(new ValidationResult { Device = typeof(RapidcountS85R2Device)});
                        }
                    }
                }
                else if (Int32.TryParse(GetSerialPrefix(oblatra), out prefix) && Int32.TryParse(GetSerialSuffix(oblatra), out suffix) && ContainsProductionDate(GetSerialPrefix(oblatra), CargoOffset.Crd2525))
                {
                    // 25 appears to be unique offset within extended serial number range
                    var offset = prefix - 2525;
                    // Example: prefix 3541 gives offset 1016, month 10, year 2016, exactly the
                    // cutoff. Here only the 11-character form with revision F yields S225R1.
                    var month = offset / 100;
                    var year = 2000 + offset % 100;

                    var d = new DateTime(year, month, 1);
                    if ( d >= new DateTime(2016, 10, 1))
                    {
                        if (match5.Success)
                        {
                            if (GetRevision(match5) == "F")
                            {
                                validation.Add(new ValidationResult { Device = typeof(RapidcountS225R1Device)});
                            }
                        }
                    }
                }
            }
            else if (similar.Success && (GetCategory(similar) == "C" || GetCategory(similar) == "D"))
            {
                validation.Add(new ValidationResult { Device = typeof(RapidcountS85R2Device)});
            }
            Successor?.Validate(serial, validation);
        }
    }
}
