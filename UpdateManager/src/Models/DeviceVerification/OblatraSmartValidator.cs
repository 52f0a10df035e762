/*
 * Splits a serial number into category, revision letter and dated prefix with ValidationHelper,
 * then picks device types from a table keyed by revision and date offset and appends one result
 * per type. The offsets are tried in the order Crd1313, Crd1919, Crd2525, and the first one that
 * both decodes a valid date and has a table entry decides. A serial without a revision letter adds
 * nothing under Crd1313 on or before January 2013, or under Crd2525 on or before December 2013.
 * Every non-empty serial is then passed on to the successor, whether or not this link added
 * anything.
 */
using System;
using System.Collections.Generic;
using UpdateManager.Services.Devices.OblatraSmart;
using UpdateManager.Services.Devices.OblatraSmartPlus;
using UpdateManager.Services.Devices.OblatraSmartPro;
using UpdateManager.Services.Devices.OblatraSmartProSd;
using UpdateManager.Services.Devices.OblatraSmartProtect.Removable;
using UpdateManager.Services.Devices.OblatraSmartProtectPlus.Removable;
using UpdateManager.Services.Devices.OblatraSmartProUsd;
using UpdateManager.Services.Devices.OblatraSmartSd.Cable;
using UpdateManager.Services.Devices.OblatraSmartSd.Removable;
using static UpdateManager.Models.DeviceVerification.ValidationHelper;

namespace UpdateManager.Models.DeviceVerification
{
    /// <summary>
    /// Adds the Oblatra Smart models for category S serials. The date offset tells the line:
    /// Crd1313 Smart, Crd1919 Smart Plus, Crd2525 Smart Pro; the revision letter of the
    /// eleven-character form tells the variant: D with an SD card (updated by cable or by card),
    /// P Protect, U the USD model. Smart serials up to January 2013 and Smart Pro serials up to
    /// December 2013 are the offer validator's.
    /// </summary>
    public class OblatraSmartValidator : ISerialValidator
    {
        public ISerialValidator Successor { get; set; }

        /// <summary>
        /// An empty revision stands for the two ten-character forms. A D revision yields two types,
        /// one updated by cable and one by removable card, and both are added.
        /// </summary>
        private static readonly Dictionary<(string Revision, CargoOffset Offset), Type[]> Models = new Dictionary<(string, CargoOffset), Type[]>
        {
            { (string.Empty, CargoOffset.Crd1313), new[] { typeof(OblatraSmartDevice) } },
            { (string.Empty, CargoOffset.Crd1919), new[] { typeof(OblatraSmartPlusDevice) } },
            { (string.Empty, CargoOffset.Crd2525), new[] { typeof(OblatraSmartProDevice) } },
            { ("U", CargoOffset.Crd2525), new[] { typeof(OblatraSmartProUsdDevice) } },
            { ("D", CargoOffset.Crd1313), new[] { typeof(OblatraSmartSdDevice), typeof(OblatraSmartSdRemovableDevice) } },
            { ("D", CargoOffset.Crd1919), new[] { typeof(OblatraSmartPlusSdDevice), typeof(OblatraSmartPlusSdRemovableDevice) } },
            { ("D", CargoOffset.Crd2525), new[] { typeof(OblatraSmartProSdDevice), typeof(OblatraSmartProSdRemovableDevice) } },
            { ("P", CargoOffset.Crd1313), new[] { typeof(OblatraSmartProtectRemovableDevice) } },
            { ("P", CargoOffset.Crd1919), new[] { typeof(OblatraSmartProtectPlusRemovableDevice) } },
        };

        public void Validate(string serial, IList<ValidationResult> validation)
        {
            // Null or empty input ends the chain here, because the successor is not called.
            if (string.IsNullOrEmpty(serial) || validation == null) return;

            var match1 = Match(serial, "^([1-9]{1}[0-9]{3}[C-Z]{1}[0-9]{5})$");
            var match2 = Match(serial, "^([C-Z]{1}[1-9]{1}[0-9]{8})$");
            var match3 = Match(serial, "^([1-9]{1}[0-9]{3}[B-Z]{1}[A-Z]{1}[0-9]{5})$");
            // The three shapes can never match the same text, so this picks whichever one
            // succeeded, or a failed match when none did.
            var match = match2.Success ? match2 : match1.Success ? match1 : match3;

            if (match.Success && GetCategory(match) == SerialTypes.S)
            {
                var prefix = GetSerialPrefix(match);
                foreach (var offset in new[] { CargoOffset.Crd1313, CargoOffset.Crd1919, CargoOffset.Crd2525 })
                {
                    // An earlier offset wins even when a later one would also decode. Prefix 2526
                    // gives December 2013 under Crd1313, so June 2007 under Crd1919 is never
                    // tried.
                    if (!ContainsProductionDate(prefix, offset) || !Models.TryGetValue((GetRevision(match), offset), out var models))
                        continue;

                    // Subtracting the whole offset equals subtracting the month and year digits
                    // separately, because ContainsProductionDate made both differences
                    // non-negative. For example, 2526 - 1313 = 1213 gives month 12 and year 13, so
                    // the date is 1 December 2013.
                    var monthYear = int.Parse(prefix) - (int)offset;
                    var date = new DateTime(2000 + monthYear % 100, monthYear / 100, 1);
                    // A serial caught here ends the search with nothing added, because break
                    // leaves the offset loop.
                    if (GetRevision(match) == string.Empty
                        && (offset == CargoOffset.Crd1313 && date <= new DateTime(2013, 1, 1) || offset == CargoOffset.Crd2525 && date <= new DateTime(2013, 12, 1)))
                        break;

                    foreach (var model in models)
                        validation.Add(new ValidationResult { Device = model });
                    break;
                }
            }

            Successor?.Validate(serial, validation);
        }
    }
}
