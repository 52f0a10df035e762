/*
 * Assigns RapidcountT device types to category E serials by decoding a production month from the
 * prefix and, where present, a revision letter from the 11-character layout. Offsets are tried in
 * a fixed order (Crd2424, Crd3737, Crd2525, Crd1919, Crd1313), and only the first branch whose
 * offset and revision checks pass is used. Inside that branch, month windows and suffix ranges
 * select the model, often adding a plain variant and a Banking variant together. Serials outside
 * these windows add nothing, and Successor then runs with the same list.
 */
using System;
using System.Collections.Generic;
using UpdateManager.Services.Devices.RapidcountT100;
using UpdateManager.Services.Devices.RapidcountT200R1;
using UpdateManager.Services.Devices.RapidcountT200R2;
using UpdateManager.Services.Devices.RapidcountT200Vd;
using UpdateManager.Services.Devices.RapidcountT225R1;
using UpdateManager.Services.Devices.RapidcountT250R1;
using UpdateManager.Services.Devices.RapidcountT250R2;
using UpdateManager.Services.Devices.RapidcountT275R1;
using UpdateManager.Services.Devices.RapidcountT275Vd;
using UpdateManager.Services.Devices.RapidcountT575.Removable;
using static UpdateManager.Models.DeviceVerification.ValidationHelper;

namespace UpdateManager.Models.DeviceVerification
{
    public class RapidcountTValidator : ISerialValidator
    {
        public ISerialValidator Successor { get; set; }

        public void Validate(string serial, IList<ValidationResult> validation)
        {
            if (string.IsNullOrEmpty(serial) || validation == null) return;

            var match1 = Match(serial, "^([1-9]{1}[0-9]{3}[C-Z]{1}[0-9]{5})$");
            var match2 = Match(serial, "^([C-Z]{1}[1-9]{1}[0-9]{8})$");
            var match3 = Match(serial, "^([1-9]{1}[0-9]{3}[B-Z]{1}[A-Z]{1}[0-9]{5})$");
            // cargo prefers the letter-first form, then the digit-first 10-character form, then
            // the 11-character form. banknote is the 11-character match alone, so banknote.Success
            // tells that layout apart in the branches below.
            var cargo = match2.Success ? match2 : match1.Success ? match1 : match3;
            var banknote = match3;

            if (cargo.Success && GetCategory(cargo) == "E")
            {
                // If the prefix or suffix does not parse, this validator adds nothing.
                if (Int32.TryParse(GetSerialPrefix(cargo), out var prefix) && Int32.TryParse(GetSerialSuffix(cargo), out var suffix))
                {
                    // E level appears also in the 24xx rapid serial range
                    if (ContainsProductionDate(GetSerialPrefix(match3), CargoOffset.Crd2424) && GetRevision(match3) == "G")
                    {
                        validation.Add(new ValidationResult { Device = typeof(RapidcountT575RemovableDevice) });
                    }
                    else if(ContainsProductionDate(GetSerialPrefix(cargo), CargoOffset.Crd3737) && (GetRevision(match3) == string.Empty || GetRevision(match3) == "C" )) // calculation of production date // 37 appears to be unique offset within cargo qualities
                    {
                        // Example: prefix 4748 gives offset 1011, month 10, year 2011. With suffix
                        // 195 that is October 2011 inside the 191 to 200 window, so it yields
                        // T225R1.
                        var offset = prefix - 3737;
                        var month = offset / 100;
                        var year = 2000 + offset % 100;

                        var d = new DateTime(year, month, 1);

                        // This window is tested first, so October 2011 serials with suffix 191 to
                        // 200 never reach the later T250R2 range that also covers that month.
                        if (d == new DateTime(2011, 10, 1) && suffix >= 191 && suffix <= 200)
                        {
                            validation.Add(new ValidationResult { Device = typeof(RapidcountT225R1Device) });
                        }
                        else if (d >= new DateTime(2009, 12, 1) && d <= new DateTime(2011, 1, 1) 
                            || d == new DateTime(2011, 2, 1) && suffix <= 60)
                        {
                            // && binds tighter than ||, so the condition reads as December 2009
                            // through January 2011, or February 2011 with a suffix up to 60.
                            validation.Add(new ValidationResult { Device = typeof(RapidcountT250R1Device) });
                            validation.Add(new ValidationResult { Device = typeof(RapidcountT250R1BankingDevice) });
                        }
                        else if (d == new DateTime(2011, 2, 1) && suffix >= 61 
                            || d >= new DateTime(2011, 6, 1) && d <= new DateTime(2013, 4, 1))
                        {
                            // This branch covers February 2011 from suffix 61 on, or June 2011
                            // through April 2013; March to May 2011 match no branch. In the
                            // 11-character form only revision C adds T250R2.
                            if (banknote.Success)
                            {
                                if (GetRevision(banknote) == "C")
                                {
                                    validation.Add(new ValidationResult { Device = typeof(RapidcountT250R2Device) });
                                    validation.Add(new ValidationResult { Device = typeof(RapidcountT250R2BankingDevice) });
                                }
                            }
                            else
                            {
                                validation.Add(new ValidationResult { Device = typeof(RapidcountT250R2Device) });
                                validation.Add(new ValidationResult { Device = typeof(RapidcountT250R2BankingDevice) });
                            }
                        }
                        else if (d >= new DateTime(2013, 5, 1))
                        {
                            // From May 2013 on, the 11-character form with revision C gets the Vd
                            // pair, while 10-character serials get the R1 pair.
                            if (banknote.Success)
                            {
                                if (GetRevision(banknote) == "C")
                                {
                                    validation.Add(new ValidationResult { Device = typeof(RapidcountT275VdDevice) });
                                    validation.Add(new ValidationResult { Device = typeof(RapidcountT275VdBankingDevice) });
                                }
                            }
                            else
                            {
                                validation.Add(new ValidationResult { Device = typeof(RapidcountT275R1Device) });
                                validation.Add(new ValidationResult { Device = typeof(RapidcountT275R1BankingDevice) });
                            }
                        }
                    }
                    else if (ContainsProductionDate(GetSerialPrefix(cargo), CargoOffset.Crd2525) && (GetRevision(match3) == string.Empty || GetRevision(match3) == "B" )) // 25 appears to be unique offset within extended serial number range
                    {
                        // Example: prefix 3036 gives offset 511, month 5, year 2011. May 2011 only
                        // counts with a suffix up to 100, so a 10-character serial with suffix 80
                        // leads to T200R2.
                        var offset = prefix - 2525;
                        var month = offset / 100;
                        var year = 2000 + offset % 100;

                        var d = new DateTime(year, month, 1);

                        if (d >= new DateTime(2009, 12, 1) && d <= new DateTime(2011, 1, 1)
                            || d == new DateTime(2011, 2, 1) && suffix <= 60)
                        {
                            validation.Add(new ValidationResult { Device = typeof(RapidcountT200R1Device) });
                        }
                        else if (d == new DateTime(2011, 2, 1) && suffix >= 61
                            || d >= new DateTime(2011, 6, 1)
                            || d == new DateTime(2011, 5, 1) && suffix <= 100)
                        {
                            // In the 11-character form only revision B adds T200Vd. March and
                            // April 2011, and May 2011 with a suffix above 100, add nothing.
                            if (banknote.Success)
                            {
                                if (GetRevision(banknote) == "B")
                                {
                                    validation.Add(new ValidationResult { Device = typeof(RapidcountT200VdDevice) });
                                }
                            }
                            else
                            {
                                validation.Add(new ValidationResult { Device = typeof(RapidcountT200R2Device) });
                            }
                        }
                    }
                    else if (ContainsProductionDate(GetSerialPrefix(cargo), CargoOffset.Crd1919) && (GetRevision(match3) == string.Empty || GetRevision(match3) == "D" )) // 19 appears to be unique offset within extended serial number range
                    {
                        // Example: prefix 2030 gives offset 111, month 1, year 2011, which is the
                        // first month accepted for T225R1.
                        var offset = prefix - 1919;
                        var month = offset / 100;
                        var year = 2000 + offset % 100;

                        var d = new DateTime(year, month, 1);

                        if (d >= new DateTime(2011, 1, 1))
                        {
                            if (banknote.Success)
                            {
                                if (GetRevision(banknote) == "D")
                                {
                                    validation.Add(new ValidationResult { Device = typeof(RapidcountT225R1Device) });
                                }
                            }
                            else
                            {
                                validation.Add(new ValidationResult {Device = typeof(RapidcountT225R1Device)});
                            }
                        }
                    }
                    else if (ContainsProductionDate(GetSerialPrefix(cargo), CargoOffset.Crd1313) && (GetRevision(match3) == string.Empty || GetRevision(match3) == "A" )) // 13 appears to be unique offset within extended serial number range
                    {
                        // Two separate windows qualify. For example, prefix 2522 gives offset
                        // 1209, December 2009, which yields T100, while prefix 2322 gives October
                        // 2009 and adds nothing.
                        var offset = prefix - 1313;
                        var month = offset / 100;
                        var year = 2000 + offset % 100;

                        var d = new DateTime(year, month, 1);

                        if (d >= new DateTime(2009, 12, 1) && d <= new DateTime(2011, 3, 1)
                            || d >= new DateTime(2013, 10, 1) && d <= new DateTime(2015, 3, 1))
                        {
                            validation.Add(new ValidationResult { Device = typeof(RapidcountT100Device) });
                        }
                    }
                }

            }
            Successor?.Validate(serial, validation);
        }
    }
}
