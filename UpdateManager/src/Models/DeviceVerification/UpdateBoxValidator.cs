using System.Collections.Generic;
using UpdateManager.Services.Devices.UpdateBox;
using static UpdateManager.Models.DeviceVerification.ValidationHelper;

namespace UpdateManager.Models.DeviceVerification
{
    /// <summary>
    /// Adds the UpdateBox for category U serials whose prefix holds a production date with
    /// Crd1919, e.g. "2135U00042", September 2016.
    /// </summary>
    public class UpdateBoxValidator : ISerialValidator
    {
        public ISerialValidator Successor { get; set; }

        public void Validate(string serial, IList<ValidationResult> validation)
        {
            if (string.IsNullOrEmpty(serial) || validation == null) return;

            var match = Match(serial, "^([1-9]{1}[0-9]{3}[C-Z]{1}[0-9]{5})$");
            if (match.Success && GetCategory(match) == SerialTypes.U && ContainsProductionDate(GetSerialPrefix(match), CargoOffset.Crd1919))
            {
                validation.Add(new ValidationResult { Device = typeof(UpdateBoxDevice) });
            }

            Successor?.Validate(serial, validation);
        }
    }
}
