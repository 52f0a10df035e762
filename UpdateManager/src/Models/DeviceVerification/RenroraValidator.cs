/*
 * Adds the RenroraSt150 device for any serial made of EC, three digits, one capital letter and
 * four digits, such as EC123A4567, with no category or date check. It then hands the list to
 * Successor.
 */
using System.Collections.Generic;
using UpdateManager.Services.Devices.RenroraSt150;
using static UpdateManager.Models.DeviceVerification.ValidationHelper;

namespace UpdateManager.Models.DeviceVerification
{
    public class RenroraValidator : ISerialValidator
    {
        public ISerialValidator Successor { get; set; }

        public void Validate(string serial, IList<ValidationResult> validation)
        {
            if (string.IsNullOrEmpty(serial) || validation == null) return;

            var match1 = Match(serial, "^EC[0-9]{3}[A-Z][0-9]{4}$");

            if(match1.Success)
            {
                validation.Add(new ValidationResult { Device = typeof(RenroraSt150Device) });
            }
            Successor?.Validate(serial, validation);
        }
    }
}
