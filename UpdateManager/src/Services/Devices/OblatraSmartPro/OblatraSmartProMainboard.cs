/*
 * Sets up the OblatraSmartPro mainboard for a serial update. It gives three process steps with the
 * board's own images and keys, writes the name reference into the context ahead of the base
 * UpdateAsync, and returns fixed update-mode frames.
 */
namespace UpdateManager.Services.Devices.OblatraSmartPro
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;

    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 1000, WriteTimeout = 1000, TransferRate = 57600)]
    public class OblatraSmartProMainboard : OblatraSmartProComponents
    {
        public OblatraSmartProMainboard()
        {
            // OblatraSmartProDemoMainboard copies this Priority and these Descriptors from a new
            // instance.
            Priority = 0;
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPro_0, Description = "OblatraSmartProMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPro_1, Description = "OblatraSmartProMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.OblatraSmartPro_2, Description = "OblatraSmartProMainboardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            context.ComponentNameReference = "OblatraSmartProMainboard";
            return base.UpdateAsync(context);
        }

        /// <summary>
        /// These are the same bytes as on the other cable mainboards. Each read returns a new
        /// array, 14 bytes here and 13 in the reply.
        /// </summary>
        protected override byte[] UpdateModeInitializerFrame => new byte[] { 0xcc, 0xdd, 0x80, 0x08, 0x53, 0x4F, 0x4C, 0x44, 0x49, 0x53, 0x4d, 0x41, 0x00, 0x00 };
        protected override byte[] UpdateModeAwaitedReplyFrame => new byte[] { 0x33, 0xbb, 0x80, 0x07, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
        protected override bool IsUpdateModeInitializerCalculated => false;
    }
}
