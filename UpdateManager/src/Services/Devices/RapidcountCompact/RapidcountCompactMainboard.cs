/*
 * Describes the Compact mainboard to the update process: its serial settings, priority 0, four
 * illustrated steps and three byte frames. The constructor fills the descriptors. UpdateAsync tags
 * the context with the board name and returns the inherited update task, and the frame overrides
 * supply this board's bytes to the inherited code.
 */
namespace UpdateManager.Services.Devices.RapidcountCompact
{
    using System.Threading.Tasks;
    using Data.Adapter;
    using Properties;

    /// <summary>
    /// The link is RS-232 with read and write timeouts of 8000 and a transfer rate of 38400, as on
    /// the other mainboards; the LCD and IR boards use 9600.
    /// </summary>
    [DataAdapterConstraint(
        Connection = ConnectionType.Rs232,
        ReadTimeout = 8000,
        WriteTimeout = 8000,
        TransferRate = 38400)]
    public class RapidcountCompactMainboard : RapidcountCompactComponents
    {
        public RapidcountCompactMainboard()
        {
            Priority = 0;

            // Steps use indexes 0 to 3. Picture suffixes follow the index, while description
            // suffixes run one higher, from 1 to 4.
            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.CompactMainboard_0,
                Description = "RapidcountCompactMainboardDescription1"
            };

            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.CompactMainboard_1,
                Description = "RapidcountCompactMainboardDescription2"
            };

            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.CompactMainboard_2,
                Description = "RapidcountCompactMainboardDescription3"
            };

            Descriptors[3] = new ComponentProcessDescriptor
            {
                Image = Resources.CompactMainboard_3,
                Description = "RapidcountCompactMainboardDescription4"
            };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // The method is not async, so a null context throws NullReferenceException to the
            // caller here, before any task exists.
            context.ComponentNameReference = "RapidcountCompactMainboard";
            return base.UpdateAsync(context);
        }

        #region Helpers

        /// <summary>
        /// Each frame property builds a new array on every read, so bytes changed by a caller never
        /// reach the next read.
        /// </summary>
        protected override byte[] BoardFrame => new byte[]
        {
            0xCC, 0xDD, 0x80, 0x08, 0x64, 0x70, 0x6F, 0x77, 0x65, 0x72, 0x73, 0x7A, 0x00, 0xD6
        };

        protected override byte[] UpdateModeInitializerFrame => new byte[]
        {
            0xCC, 0xDD, 0x80, 0x08,
            0xFF, 0xFF, 0xFF, 0xFF,
            0x54, 0x30, 0x30, 0x31, 0x00,
            0x00
        };

        protected override byte[] UpdateModeAwaitedReplyFrame => new byte[]
        {
            0x33, 0xBB, 0x80, 0x07,
            0x00, 0x43, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x88
        };

        #endregion
    }
}
