/*
 * Adds the RapidcountCompact device when a serial has category C and ContainsProductionDate
 * accepts its prefix with the Crd1313 offset. This holds for either 10-character layout, or for
 * the 11-character layout with revision A. The device is added at most once, then Successor runs
 * with the same list.
 */
using System.Collections.Generic;
using UpdateManager.Services.Devices.RapidcountCompact;
using static UpdateManager.Models.DeviceVerification.ValidationHelper;

namespace UpdateManager.Models.DeviceVerification
{
    public class RapidcountCompactValidator : ISerialValidator
    {
        public ISerialValidator Successor { get; set; }

        public void Validate(string serial, IList<ValidationResult> validation)
        {
            if (string.IsNullOrEmpty(serial) || validation == null) return;

            // C13 hardware falls outside the normal serial range
            var match1 = Match(serial, "^([1-9]{1}[0-9]{3}[C-Z]{1}[0-9]{5})$");
            var match2 = Match(serial, "^([C-Z]{1}[1-9]{1}[0-9]{8})$");
            var match3 = Match(serial, "^([1-9]{1}[0-9]{3}[B-Z]{1}[A-Z]{1}[0-9]{5})$");
            
            // match1 begins with a digit and match2 with a letter, so match4 is whichever
            // succeeded, or the failed match1.
            var match4 = match2.Success ? match2 : match1;

            if(match4.Success && GetCategory(match4) == "C" && ContainsProductionDate(GetSerialPrefix(match4), CargoOffset.Crd1313))
            {
                validation.Add(new ValidationResult { Device = typeof(RapidcountCompactDevice) });
            }
            else if (match3.Success && GetCategory(match3) == "C" && GetRevision(match3) == "A" && ContainsProductionDate(GetSerialPrefix(match3), CargoOffset.Crd1313))
            {
                validation.Add(new ValidationResult { Device = typeof(RapidcountCompactDevice) });
            }
            Successor?.Validate(serial, validation);
        }
    }
}
