/*
 * Declares the abstract disk-dump base and the removable device for the OblatraSmartProSd
 * removable boards.
 */
namespace UpdateManager.Services.Devices.OblatraSmartSd.Removable
{
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    /// <summary>
    /// This is the base for OblatraSmartProSdRemovableDevice boards.
    /// OblatraSmartSd.Removable.OblatraSmartProSdRemovableMainboard derives it.
    /// </summary>
    public abstract class OblatraSmartProSdRemovableComponents : DiskDumpComponentBase
    {
        protected OblatraSmartProSdRemovableComponents()
        {
        }
    }

    /// <summary>
    /// UseLicense is false here, unlike on OblatraSmartPlusSdRemovableDevice and
    /// OblatraSmartSdRemovableDevice.
    /// </summary>
    [LicenseConstraint(UseLicense = false)]
    public class OblatraSmartProSdRemovableDevice : DeviceBase<OblatraSmartProSdRemovableComponents>
    {
        public OblatraSmartProSdRemovableDevice(System.Collections.Generic.IEnumerable<OblatraSmartProSdRemovableComponents> boards)
            : base(boards)
        { 
        }
        /// <summary>
        /// The picture is the same as on the cable OblatraSmartProSdDevice, and IsRemovable is
        /// true.
        /// </summary>
        public override System.Drawing.Image Image => Resources.OblatraSmartPro;
        public override bool IsRemovable => true;
    }
}
