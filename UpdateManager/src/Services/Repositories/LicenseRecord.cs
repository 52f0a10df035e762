/*
 * Holds one usage record: a key, when it was used, and the firmware name and numeric version.
 */
using System;

namespace UpdateManager.Services.Repositories
{
    public class LicenseRecord
    {
        public string Key { get; set; }

        public DateTime UsedDate { get; set; }

        public string FirmwareName { get; set; }

        public decimal FirmwareVersion { get; set; }
    }
}
