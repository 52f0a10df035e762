/*
 * Defines the OblatraSmartProSd device and its serial mainboard on DoublePowerComponentBase. The
 * mainboard reuses the OblatraSmartPro step images and keys and sets its own name reference in the
 * context before the base update. It also returns the same fixed update-mode frames and serial
 * settings as the OblatraSmartPro mainboard.
 */
namespace UpdateManager.Services.Devices.OblatraSmartProSd
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    /// <summary>
    /// This empty abstract base fixes the board type that OblatraSmartProSdDevice accepts.
    /// </summary>
    public abstract class OblatraSmartProSdComponents : DoublePowerComponentBase
    {
        protected OblatraSmartProSdComponents()
        {
        }
    }

    /// <summary>
    /// This device has no LicenseConstraint attribute, unlike the demo devices, which set
    /// UseLicense to false.
    /// </summary>
    public class OblatraSmartProSdDevice : DeviceBase<OblatraSmartProSdComponents>
    {
        public OblatraSmartProSdDevice(System.Collections.Generic.IEnumerable<OblatraSmartProSdComponents> boards)
            : base(boards)
        {
        }
        /// <summary>
        /// It shares the OblatraSmartPro picture.
        /// </summary>
        public override System.Drawing.Image Image => Resources.OblatraSmartPro;
    }

    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 1000, WriteTimeout = 1000, TransferRate = 57600)]
    public class OblatraSmartProSdMainboard : OblatraSmartProSdComponents
    {
        public OblatraSmartProSdMainboard()
        {
            // Priority is 0, the same as on the OblatraSmartPro mainboard.
            Priority = 0;
            // The OblatraSmartPro images and description keys are reused. Only the name reference
            // differs.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPro_0, Description = "OblatraSmartProMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPro_1, Description = "OblatraSmartProMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPro_2, Description = "OblatraSmartProMainboardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // The name is written before the base call, which receives this same context.
            context.ComponentNameReference = "OblatraSmartProSdMainboard";
            return base.UpdateAsync(context);
        }

        /// <summary>
        /// Every read builds a new 14-byte array, and the reply frame below builds a new 13-byte
        /// array.
        /// </summary>
        protected override byte[] UpdateModeInitializerFrame => new byte[] { 0xcc, 0xdd, 0x80, 0x08, 0x53, 0x4F, 0x4C, 0x44, 0x49, 0x53, 0x4d, 0x41, 0x00, 0x00 };
        protected override byte[] UpdateModeAwaitedReplyFrame => new byte[] { 0x33, 0xbb, 0x80, 0x07, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        protected override bool IsUpdateModeInitializerCalculated => false;
    }
}
