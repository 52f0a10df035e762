using UpdateManager.Data;

namespace UpdateManager.Models
{
    /// <summary>
    /// A firmware package as the selection pages show it.
    /// </summary>
    public class FirmwareSelectionInfo
    {
        public Firmware Content { get; set; }

        public decimal Version => Content.Version;

        /// <summary>
        /// The package's first currency, or its category when it names none.
        /// </summary>
        public string Label { get; set; }

        public string LabelVersion { get; set; }

        /// <summary>
        /// The package's description in the UI language.
        /// </summary>
        public string LabelDescription { get; set; }
    }
}
