namespace UpdateManager.Services.Devices.OblatraSmartProUsd
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    /// <summary>
    /// This uses the same DoublePowerComponentBase as the other cable boards.
    /// </summary>
    public abstract class OblatraSmartProUsdComponents : DoublePowerComponentBase
    {
        protected OblatraSmartProUsdComponents()
        {
        }
    }

    public class OblatraSmartProUsdDevice : DeviceBase<OblatraSmartProUsdComponents>
    {
        public OblatraSmartProUsdDevice(System.Collections.Generic.IEnumerable<OblatraSmartProUsdComponents> boards)
            : base(boards)
        {
        }
        /// <summary>
        /// It shares the OblatraSmartPro picture.
        /// </summary>
        public override System.Drawing.Image Image => Resources.OblatraSmartPro;
    }

    /// <summary>
    /// The serial settings are identical to the OblatraSmartPro mainboard's.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 1000, WriteTimeout = 1000, TransferRate = 57600)]
    public class OblatraSmartProUsdMainboard : OblatraSmartProUsdComponents
    {
        public OblatraSmartProUsdMainboard()
        {
            Priority = 0;
            // The OblatraSmartPro images and description keys are reused here. Only the class and
            // the name reference differ.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPro_0, Description = "OblatraSmartProMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPro_1, Description = "OblatraSmartProMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPro_2, Description = "OblatraSmartProMainboardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // This name differs from the OblatraSmartPro board's and is set before the base
            // update runs.
            context.ComponentNameReference = "OblatraSmartProUsdMainboard";
            return base.UpdateAsync(context);
        }

        /// <summary>
        /// The frames match the other cable mainboards byte for byte: 14 bytes out, 13 expected
        /// back.
        /// </summary>
        protected override byte[] UpdateModeInitializerFrame => new byte[] { 0xcc, 0xdd, 0x80, 0x08, 0x53, 0x4F, 0x4C, 0x44, 0x49, 0x53, 0x4d, 0x41, 0x00, 0x00 };
        protected override byte[] UpdateModeAwaitedReplyFrame => new byte[] { 0x33, 0xbb, 0x80, 0x07, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        protected override bool IsUpdateModeInitializerCalculated => false;
    }

}
