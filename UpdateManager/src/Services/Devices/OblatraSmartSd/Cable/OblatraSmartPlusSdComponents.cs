/*
 * Holds two cable device families on DoublePowerComponentBase, OblatraSmartPlusSd and
 * OblatraSmartSd, each with an abstract board base, a device and a serial mainboard. Both
 * mainboards use the same serial settings and update-mode frames as the other cable mainboards,
 * and both set their name reference in the context before the base update. The OblatraSmartPlusSd
 * board reuses the OblatraSmartPlus step images and keys, while the OblatraSmartSd board has its
 * own. Only the OblatraSmartPlusSd device carries a LicenseConstraint.
 */
namespace UpdateManager.Services.Devices.OblatraSmartSd.Cable
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    /// <summary>
    /// This abstract base fixes which boards OblatraSmartPlusSdDevice accepts.
    /// </summary>
    public abstract class OblatraSmartPlusSdComponents : DoublePowerComponentBase
    {
        protected OblatraSmartPlusSdComponents()
        {
        }
    }

    /// <summary>
    /// Unlike OblatraSmartSdDevice below, this device carries LicenseConstraint with UseLicense
    /// set to false.
    /// </summary>
    [LicenseConstraint(UseLicense = false)]
    public class OblatraSmartPlusSdDevice : DeviceBase<OblatraSmartPlusSdComponents>
    {
        public OblatraSmartPlusSdDevice(System.Collections.Generic.IEnumerable<OblatraSmartPlusSdComponents> boards)
            : base(boards)
        {
        }
        /// <summary>
        /// The device uses the same picture as OblatraSmartPlusDevice.
        /// </summary>
        public override System.Drawing.Image Image => Resources.OblatraSmartPlus;
    }

    /// <summary>
    /// The link is RS-232 at 57600 with read and write timeouts of 1000, as on the OblatraSmartPlus
    /// mainboard.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 1000, WriteTimeout = 1000, TransferRate = 57600)]
    public class OblatraSmartPlusSdMainboard : OblatraSmartPlusSdComponents
    {
        public OblatraSmartPlusSdMainboard()
        {
            // The OblatraSmartPlus images and description keys are reused. Only the name
            // reference differs.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPlus_0, Description = "OblatraSmartPlusMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPlus_1, Description = "OblatraSmartPlusMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPlus_2, Description = "OblatraSmartPlusMainboardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // The name is written first, so the base update gets this board's name rather than the
            // OblatraSmartPlus one.
            context.ComponentNameReference = "OblatraSmartPlusSdMainboard";
            return base.UpdateAsync(context);
        }

        /// <summary>
        /// Each read returns a fresh 14-byte array, and the reply frame below is 13 bytes.
        /// </summary>
        protected override byte[] UpdateModeInitializerFrame => new byte[] { 0xcc, 0xdd, 0x80, 0x08, 0x53, 0x4F, 0x4C, 0x44, 0x49, 0x53, 0x4d, 0x41, 0x00, 0x00 };
        protected override byte[] UpdateModeAwaitedReplyFrame => new byte[] { 0x33, 0xbb, 0x80, 0x07, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        protected override bool IsUpdateModeInitializerCalculated => false;
    }

    /// <summary>
    /// This is a separate abstract base for the OblatraSmartSd boards, so they cannot be passed to
    /// OblatraSmartPlusSdDevice.
    /// </summary>
    public abstract class OblatraSmartSdComponents : DoublePowerComponentBase
    {
        protected OblatraSmartSdComponents()
        {
        }
    }

    public class OblatraSmartSdDevice : DeviceBase<OblatraSmartSdComponents>
    {
        public OblatraSmartSdDevice(System.Collections.Generic.IEnumerable<OblatraSmartSdComponents> boards)
            : base(boards)
        {
        }
        /// <summary>
        /// It shares the OblatraSmart picture with the removable OblatraSmartSdRemovableDevice.
        /// </summary>
        public override System.Drawing.Image Image => Resources.OblatraSmart;
    }


    /// <summary>
    /// The serial settings are the same as on the OblatraSmartPlusSd mainboard above.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 1000, WriteTimeout = 1000, TransferRate = 57600)]
    public class OblatraSmartSdMainboard : OblatraSmartSdComponents
    {
        public OblatraSmartSdMainboard()
        {
            // These are its own OblatraSmart images and description keys, one step per index from
            // 0 to 2.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.OblatraSmart_0, Description = "OblatraSmartMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.OblatraSmart_1, Description = "OblatraSmartMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.OblatraSmart_2, Description = "OblatraSmartMainboardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // This board's name reference is set ahead of the base UpdateAsync.
            context.ComponentNameReference = "OblatraSmartSdMainboard";
            return base.UpdateAsync(context);
        }

        /// <summary>
        /// These are the same fixed frames as on every cable mainboard, built new on each read.
        /// </summary>
        protected override byte[] UpdateModeInitializerFrame => new byte[] { 0xcc, 0xdd, 0x80, 0x08, 0x53, 0x4F, 0x4C, 0x44, 0x49, 0x53, 0x4d, 0x41, 0x00, 0x00 };
        protected override byte[] UpdateModeAwaitedReplyFrame => new byte[] { 0x33, 0xbb, 0x80, 0x07, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        /// <summary>
        /// The value is false, as on every cable mainboard here.
        /// </summary>
        protected override bool IsUpdateModeInitializerCalculated => false;
    }

}
