/*
 * Picks out serials of older devices and gives each a NoOffer result; VerifySerialModel treats any
 * result from here as an unsupported device. A serial in the excluded Bc700 ranges maps straight
 * to RapidcountB40Device. Otherwise, a ten-character serial of category S has its four-digit
 * prefix turned into a production month and year. That date, the prefix and the suffix then choose
 * OblatraSmartProUsd, OblatraSmartPro or OblatraSmart. Serials that fit none of these tests add
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UpdateManager.Services.Devices.RapidcountB40;
using UpdateManager.Services.Devices.OblatraSmartPro;
using UpdateManager.Services.Devices.OblatraSmartProUsd;
using UpdateManager.Services.Devices.OblatraSmart;

namespace UpdateManager.Models.DeviceVerification
{
    public class OfferValidator : ISerialValidator
    {
        public ISerialValidator Successor { get; set; }

        /// <summary>
        /// Matches E120800001 to E120800019, E120800100 to E120800110 and 11C1020501 to 11C1020590,
        /// anchored at both ends.
        /// </summary>
        private const string ExcludedRangeBc700 = @"^((E120800((00[1-9])|(01\d)|(10\d)|(110)))|(11C10205((0[1-9])|([1-8]\d)|(90))))$";

        public void Validate(string serial, IList<ValidationResult> validation)
        {
            if (String.IsNullOrEmpty(serial) || validation == null) return;
            // Upper-casing lets lower-case input match the upper-case letter classes in the
            // patterns below.
            serial = serial.ToUpper();

            // Exclude serial for Bc700 whom are not set to R4
            if (ValidationHelper.Match(serial, ExcludedRangeBc700).Success)
            {
                validation.Add(
                    new ValidationResult
                    {
                        Device = typeof(RapidcountB40Device),
                        OrderOffer = new NoOffer()
                    });
                // Excluded serials return at once and never reach the date checks.
                return;
            }

            // Both patterns need ten characters: four digits starting 1-9, a letter C-Z and five
            // digits, or a letter C-Z followed by nine digits starting 1-9. The first character
            // decides which pattern can match, so at most one succeeds.
            var deviceX300Match = ValidationHelper.Match(serial, @"^([1-9]{1}[0-9]{3}[C-Z]{1}[0-9]{5})$");
            var deviceOldX300Match = ValidationHelper.Match(serial, @"^([C-Z]{1}[1-9]{1}[0-9]{8})$");

            Match match = deviceOldX300Match.Success ? deviceOldX300Match : deviceX300Match;

            // oblatraSmartPro / oblatraSmart
            if (match.Success && ValidationHelper.GetCategory(match) == SerialTypes.S)
            {
                var productionYear = ValidationHelper.GetSerialPrefix(match);
                int serialPrefix = 0;
                // A prefix that does not parse as an integer adds nothing.
                if (!Int32.TryParse(productionYear, out serialPrefix))
                    return;

                // 25
                if (ValidationHelper.ContainsProductionDate(productionYear, CargoOffset.Crd2525))
                {
                    // The prefix minus 2525 gives month then two-digit year: 3238 gives 713, so
                    // month 7 and year 2013. A hundreds part outside 1 to 12 would make the
                    // DateTime constructor throw.
                    var monthYear = serialPrefix - 2525;
                    var month = monthYear / 100;
                    var year = 2000 + monthYear % 100;
                    var serialProductionDate = new DateTime(year, month, 1);
                    // Only January 2012 to December 2013 inclusive, and prefix 2739 (February
                    // 2014) for its USD range below; other dates add nothing.
                    if ((serialProductionDate >= new DateTime(2012, 01, 01) &&
                             serialProductionDate <= new DateTime(2013, 12, 01)) || productionYear == "2739")
                    {
                        int serialSuffix;
                        // A suffix that does not parse leaves serialSuffix at 0, which fails both
                        // suffix ranges below.
                        Int32.TryParse(ValidationHelper.GetSerialSuffix(match), out serialSuffix);
                        
                        // Prefix 3238 is July 2013. Only suffixes 26 to 73 count as
                        // OblatraSmartProUsd; any other suffix returns with nothing added and does
                        // not fall back to OblatraSmartPro.
                        if (ValidationHelper.GetSerialPrefix(match) == "3238")
                        {
                            if (26 <= serialSuffix && serialSuffix <= 73)
                            {
                                // oblatraSmartProUsd
                                validation.Add(
                                    new ValidationResult
                                    {
                                        Device = typeof(OblatraSmartProUsdDevice),
                                        OrderOffer = new NoOffer()
                                    });
                            }
                            else return;
                        }
                        else if (ValidationHelper.GetSerialPrefix(match) == "2739")
                        {
                            // Prefix 2739 gets here only through the explicit exception in the
                            // date test; suffixes 1001 to 1050 are added and any other suffix adds
                            // nothing.
                            if (1001 <= serialSuffix && serialSuffix <= 1050)
                            {
                                // oblatraSmartProUsd
                                validation.Add(
                                    new ValidationResult
                                    {
                                        Device = typeof(OblatraSmartProUsdDevice),
                                        OrderOffer = new NoOffer()
                                    });
                            }
                            else return;
                        }
                        else
                        {
                            // oblatraSmartPro
                            validation.Add(
                                new ValidationResult
                                {
                                    Device = typeof(OblatraSmartProDevice),
                                    OrderOffer = new NoOffer()
                                });
                        }
                    }
                }
                // 13
                else if (ValidationHelper.ContainsProductionDate(productionYear, CargoOffset.Crd1313))
                {
                    // Same encoding with offset 1313: prefix 2424 gives 1111, so November 2011.
                    var monthYear = serialPrefix - 1313;
                    var month = monthYear / 100;
                    var year = 2000 + monthYear % 100;
                    var serialProductionDate = new DateTime(year, month, 1);
                    // Both branches add OblatraSmart, so any date up to January 2013 qualifies;
                    // later dates add nothing.
                    if (serialProductionDate >= new DateTime(2011, 01, 01) &&
                             serialProductionDate <= new DateTime(2013, 01, 01))
                    {
                        // oblatraSmart from 01.2011 to 01.2013
                        validation.Add(
                            new ValidationResult
                        {
                            Device = typeof(OblatraSmartDevice),
                            OrderOffer = new NoOffer()
                        });
                    }
                    else if (serialProductionDate <= new DateTime(2010, 12, 01))
                    {
                        // oblatraSmart to 2010
                        validation.Add(
                            new ValidationResult
                            {
                                Device = typeof(OblatraSmartDevice),
                                OrderOffer = new NoOffer()
                            });
                    }
                }
            }
        }
    }
}
