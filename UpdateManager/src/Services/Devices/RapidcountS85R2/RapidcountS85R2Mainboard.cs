/*
 * Describes the S85R2 mainboard: priority 0, four illustrated steps and RS-232 settings.
 * UpdateAsync names the board in the context and returns the inherited task, and the frame
 * overrides supply the bytes the inherited code works with. The settings and all three frames
 * match the Compact mainboard byte for byte.
 */
namespace UpdateManager.Services.Devices.RapidcountS85R2
{
    using System.Threading.Tasks;
    using Data.Adapter;
    using Properties;

    /// <summary>
    /// Timeouts of 8000 and a rate of 38400 are shared by every mainboard that declares a
    /// constraint.
    /// </summary>
    [DataAdapterConstraint(
        Connection = ConnectionType.Rs232,
        ReadTimeout = 8000,
        WriteTimeout = 8000,
        TransferRate = 38400)]
    public class RapidcountS85R2Mainboard : RapidcountS85R2Components
    {
        public RapidcountS85R2Mainboard()
        {
            Priority = 0;

            // Picture suffixes run from 0 to 3 with the index, while description suffixes run from
            // 1 to 4.
            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.S85R2Mainboard_0,
                Description = "RapidcountS85MainboardDescription1"
            };

            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.S85R2Mainboard_1,
                Description = "RapidcountS85MainboardDescription2"
            };

            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.S85R2Mainboard_2,
                Description = "RapidcountS85MainboardDescription3"
            };

            Descriptors[3] = new ComponentProcessDescriptor
            {
                Image = Resources.S85R2Mainboard_3,
                Description = "RapidcountS85MainboardDescription4"
            };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // The context is dereferenced without a null check, so a null context throws at once
            // rather than inside the returned task.
            context.ComponentNameReference = "RapidcountS85R2Mainboard";
            return base.UpdateAsync(context);
        }

        #region Helpers

        /// <summary>
        /// A new array is built on every read, so edits to a returned array never reach the next
        /// read.
        /// </summary>
        protected override byte[] BoardFrame => new byte[]
        {
            0xCC, 0xDD, 0x80, 0x08, 0x64, 0x70, 0x6F, 0x77, 0x65, 0x72, 0x73, 0x7A, 0x00, 0xD6
        };

        protected override byte[] UpdateModeInitializerFrame => new byte[]
        {
            0xCC, 0xDD, 0x80, 0x08, 0xFF, 0xFF, 0xFF, 0xFF, 0x54, 0x30, 0x30, 0x31, 0x00, 0x00
        };

        protected override byte[] UpdateModeAwaitedReplyFrame => new byte[]
        {
            0x33, 0xBB, 0x80, 0x07, 0x00, 0x43, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x88
        };

        #endregion
    }
}
