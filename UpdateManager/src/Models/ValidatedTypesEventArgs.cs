using System;
using System.Collections.Generic;
using UpdateManager.Models.DeviceVerification;

namespace UpdateManager.Models
{
    /// <summary>
    /// Argument for serial number validated event
    /// </summary>
    public class ValidatedTypesEventArgs : EventArgs
    {
        /// <summary>
        /// List of device types the validated serial number belongs to
        /// </summary>
        public IEnumerable<ValidationResult> Validations { get; set; }
    }
}
