using System.Collections.Generic;

namespace UpdateManager.Models.DeviceVerification
{
    /// <summary>
    /// A link of the serial number verification chain: adds the device types a serial belongs
    /// to and hands the serial on to its successor.
    /// </summary>
    public interface ISerialValidator
    {
        ISerialValidator Successor { get; set; }

        void Validate(string serial, IList<ValidationResult> validation);
    }
}
