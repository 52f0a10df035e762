/*
 * Describes the T100 mainboard: a 38400 serial link, priority 1, three illustrated steps and the
 * frames shared with the other mainboards. UpdateAsync names the board in the context and returns
 * the inherited task. Its pictures are the T-family mainboard set, which both T200 mainboards also
 * use.
 */
namespace UpdateManager.Services.Devices.RapidcountT100
{
    using System.Threading.Tasks;
    using Data.Adapter;
    using Properties;

    /// <summary>
    /// This rate is faster than the T100 LCD board's 9600, while both boards use timeouts of 8000.
    /// </summary>
    [DataAdapterConstraint(
        Connection = ConnectionType.Rs232,
        ReadTimeout = 8000,
        WriteTimeout = 8000,
        TransferRate = 38400)]
    public class RapidcountT100Mainboard : RapidcountT100Components
    {
        public RapidcountT100Mainboard()
        {
            // Priority 1 here compares with 0 on the T100 LCD board.
            Priority = 1;

            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyMainboard_0,
                Description = "RapidcountT100MainboardDescription1"
            };

            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyMainboard_1,
                Description = "RapidcountT100MainboardDescription2"
            };

            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyMainboard_2,
                Description = "RapidcountT100MainboardDescription3"
            };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // The method is not async, so a null context fails here before a task is created.
            context.ComponentNameReference = "RapidcountT100Mainboard";
            return base.UpdateAsync(context);
        }

        #region Helpers

        /// <summary>
        /// These are the same bytes as the Compact, S85R2 and T200 mainboard frames, and a new
        /// array is built on each read.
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
