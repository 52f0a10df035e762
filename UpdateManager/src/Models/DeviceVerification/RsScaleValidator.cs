/*
 * Adds the RsScale R1 device at most once when a serial is the one serial compared literally, a
 * 10-character category B serial, or an 11-character category B serial with an accepted revision.
 * Six-character serials are checked with the trailing digits dropped. Successor then runs with the
 * same list.
 */
using System.Collections.Generic;
using UpdateManager.ExtensionMethods;
using UpdateManager.Services.Devices.RsScaleR1;
using static UpdateManager.Models.DeviceVerification.ValidationHelper;

namespace UpdateManager.Models.DeviceVerification
{
    public class RsScaleValidator : ISerialValidator
    {
        public ISerialValidator Successor { get; set; }

        public void Validate(string serial, IList<ValidationResult> validation)
        {
            if (string.IsNullOrEmpty(serial) || validation == null) return;

            var match1 = Match(serial, "^([1-9]{1}[0-9]{3}[B]{1}[0-9]{5})$");
            var match2 = Match(serial, "^([1-9]{1}[0-9]{3}[B-Z]{1}[A-Z]{1}[0-9]{5})$");

            // A 6-character serial such as 1234BA can never fit match1, so only the replaced
            // match2 can accept it.
            if (serial.Length == 6)
            {
                // 6-digit-serial-number special case for Rs Scales
                match2 = Match(serial, "^([1-9]{1}[0-9]{3}[B-Z]{1}[A-Z]{1})$");
            }

            if (serial == "D120120206" || match1.Success && GetCategory(match1) == "B")
            {
                    validation.Add(new ValidationResult { Device = typeof(RsScaleR1Device) });
            }
            else if( match2.Success && GetCategory(match2) == "B" && GetRevision(match2).In("A", "B", "C", "D", "E", "F", "K", "L", "G", "R", "S"))
            {
                validation.Add(new ValidationResult { Device = typeof(RsScaleR1Device) }); 
            }
            Successor?.Validate(serial, validation);
        }
    }
}
