/*
 * Checks a serial against two formats and adds the Oblatra 460 device at most once, then passes
 * the serial and the same list to Successor so later validators can add their own. A null or empty
 * serial, or a null list, returns before Successor is called, which ends the chain there.
 */
using System.Collections.Generic;
using UpdateManager.Services.Devices.Oblatra460Update;
using static UpdateManager.Models.DeviceVerification.ValidationHelper;

namespace UpdateManager.Models.DeviceVerification
{
    public class Oblatra460Validator : ISerialValidator
    {
        public ISerialValidator Successor { get; set; }

        public void Validate(string serial, IList<ValidationResult> validation)
        {
            if (string.IsNullOrEmpty(serial) || validation == null) return;

            var match2 = Match(serial, "^(((0[8-9])|[1]0)[D]{1}[0-9]{7})$");

            var match3 = Match(serial, "^([1-9]{1}[0-9]{3}[C-Z]{1}[0-9]{5})$");
            var match4 = Match(serial, "^([C-Z]{1}[1-9]{1}[0-9]{8})$");

            // match3 starts with a digit and match4 with a letter, so at most one succeeds; rs419
            // takes whichever did, or the failed match3.
            var rs419 = match4.Success ? match4 : match3;

            if (match2.Success && GetCategory(match2) == "D")
            {
                validation.Add(new ValidationResult { Device = typeof(Oblatra460UpdateDevice) });
            }
            else if(rs419.Success && (GetCategory(rs419) == "H" || GetCategory(rs419) == "M" || GetCategory(rs419) == "N") && ContainsProductionDate(GetSerialPrefix(rs419), CargoOffset.Crd3737))
            {
                validation.Add(new ValidationResult { Device = typeof(Oblatra460UpdateDevice) });
            }
            Successor?.Validate(serial, validation);
        }
    }
}
