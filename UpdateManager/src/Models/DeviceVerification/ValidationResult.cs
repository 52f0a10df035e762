using System;

namespace UpdateManager.Models.DeviceVerification
{
    /// <summary>
    /// A device type a serial belongs to, with the offer made for it, if any.
    /// </summary>
    public class ValidationResult
    {
        public Type Device { get; set; }

        public IOrderOffer OrderOffer { get; set; }
    }
}
