/*
 * Maps a serial to the RapidcountB20 and/or B40 device types by trying three serial layouts in
 * order and using only the first that fits with the right category. Whatever it adds, it then
 * passes the serial and list to Successor. Null or empty input returns early and skips the rest of
 * the chain.
 */
using System.Collections.Generic;
using UpdateManager.Services.Devices.RapidcountB20;
using UpdateManager.Services.Devices.RapidcountB40;
using static UpdateManager.Models.DeviceVerification.ValidationHelper;

namespace UpdateManager.Models.DeviceVerification
{
    public class RapidcountBValidator : ISerialValidator
    {
        public ISerialValidator Successor { get; set; }

        public void Validate(string serial, IList<ValidationResult> validation)
        {
            if (string.IsNullOrEmpty(serial) || validation == null) return;

            // B202014 is the old official serial range, B402014 is the new one
            var match1 = Match(serial, "^([B]{1}([2]|[4]){1}02014[0-9]{5})$");
            var match2 = Match(serial, "^([1-9]{1}[0-9]{3}[C-Z]{1}[0-9]{5})$");
            var match3 = Match(serial, "^([C-Z]{1}[1-9]{1}[0-9]{8})$");
            var match4 = Match(serial, "^([1-9]{1}[0-9]{3}[B-Z]{1}[A-Z]{1}[0-9]{5})$");
            var rs419 = match3.Success ? match3 : match2;

            if(match1.Success && GetCategory(match1) == "B")
            {
                // match1 always has B2 or B4 before 02014, so this test comes down to the second
                // character: B40201412345 gives B40, and B20201412345 gives B20.
                if (!match1.Value.Contains("B202014"))
                { 
                    validation.Add(new ValidationResult { Device = typeof(RapidcountB40Device) });
                }
                else
                {
                    validation.Add(new ValidationResult { Device = typeof(RapidcountB20Device) });
                }

            }
            else if(rs419.Success && GetCategory(rs419) == "W")
            {
                validation.Add(new ValidationResult { Device = typeof(RapidcountB20Device)}); //for now we support the old serial range too
                validation.Add(new ValidationResult { Device = typeof(RapidcountB40Device)});
            }
            else if(match4.Success && GetCategory(match4) == "W")
            {
                // In the 11-character form the revision picks the model; any revision other than A
                // or B adds nothing.
                if(GetRevision(match4) == "A")
                {
                    validation.Add(new ValidationResult { Device = typeof(RapidcountB20Device) });
                }
                else if(GetRevision(match4) == "B")
                {
                    validation.Add(new ValidationResult { Device = typeof(RapidcountB40Device) });
                }
            }
            Successor?.Validate(serial, validation);
        }
    }
}
