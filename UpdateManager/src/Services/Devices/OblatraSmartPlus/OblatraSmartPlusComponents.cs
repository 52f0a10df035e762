/*
 * Defines the OblatraSmartPlus device and its serial mainboard, which builds on
 * DoublePowerComponentBase. The mainboard constructor fills three process steps with the board's
 * own images and description keys. UpdateAsync writes the board's name reference into the context
 * and then hands off to the base update. The frame overrides give the base class fixed update-mode
 * bytes.
 */
namespace UpdateManager.Services.Devices.OblatraSmartPlus
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    public abstract class OblatraSmartPlusComponents : DoublePowerComponentBase
    {
        protected OblatraSmartPlusComponents()
        {
        }
    }

    public class OblatraSmartPlusDevice : DeviceBase<OblatraSmartPlusComponents>
    {
        public OblatraSmartPlusDevice(System.Collections.Generic.IEnumerable<OblatraSmartPlusComponents> boards)
            : base(boards)
        {
        }
        /// <summary>
        /// It uses its own OblatraSmartPlus picture.
        /// </summary>
        public override System.Drawing.Image Image => Resources.OblatraSmartPlus;
    }

    /// <summary>
    /// This is a cable link over RS-232 with a transfer rate of 57600 and read and write timeouts
    /// of 1000. Every cable mainboard in these files uses the same values.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 1000, WriteTimeout = 1000, TransferRate = 57600)]
    public class OblatraSmartPlusMainboard : OblatraSmartPlusComponents
    {
        public OblatraSmartPlusMainboard()
        {
            // The removable mainboards use Priority 1 instead.
            Priority = 0;
            // These images and description keys are its own. OblatraSmartPlusSdMainboard reuses
            // them.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPlus_0, Description = "OblatraSmartPlusMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPlus_1, Description = "OblatraSmartPlusMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPlus_2, Description = "OblatraSmartPlusMainboardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            context.ComponentNameReference = "OblatraSmartPlusMainboard";
            return base.UpdateAsync(context);
        }

        /// <summary>
        /// Each read builds a new array, 14 bytes here and 13 for the reply frame below. Every
        /// cable mainboard in these files returns these same two frames.
        /// </summary>
        protected override byte[] UpdateModeInitializerFrame => new byte[] { 0xcc, 0xdd, 0x80, 0x08, 0x53, 0x4F, 0x4C, 0x44, 0x49, 0x53, 0x4d, 0x41, 0x00, 0x00 };
        protected override byte[] UpdateModeAwaitedReplyFrame => new byte[] { 0x33, 0xbb, 0x80, 0x07, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        protected override bool IsUpdateModeInitializerCalculated => false;
    }

}
