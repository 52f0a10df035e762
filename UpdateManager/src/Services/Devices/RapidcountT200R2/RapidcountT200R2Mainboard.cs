/*
 * Describes the T200R2 mainboard: a 38400 serial link, priority 2, three T-family mainboard steps
 * and the frames common to every mainboard that declares them. UpdateAsync stores the board name
 * in the context and returns the inherited task. The T200R2 demo mainboard takes its priority and
 * descriptors from this constructor.
 */
namespace UpdateManager.Services.Devices.RapidcountT200R2
{
    using System.Threading.Tasks;
    using Data.Adapter;
    using Properties;

    /// <summary>
    /// This is the faster rate shared by the mainboards, while the T200R2 IR and LCD boards use
    /// 9600.
    /// </summary>
    [DataAdapterConstraint(
        Connection = ConnectionType.Rs232,
        ReadTimeout = 8000,
        WriteTimeout = 8000,
        TransferRate = 38400)]
    public class RapidcountT200R2Mainboard : RapidcountT200R2Components
    {
        public RapidcountT200R2Mainboard()
        {
            // Priority 2 is the highest of the three T200R2 boards.
            Priority = 2;

            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyMainboard_0,
                Description = "RapidcountT200R2MainboardDescription1"
            };

            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyMainboard_1,
                Description = "RapidcountT200R2MainboardDescription2"
            };

            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyMainboard_2,
                Description = "RapidcountT200R2MainboardDescription3"
            };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // A null context throws here, synchronously.
            context.ComponentNameReference = "RapidcountT200R2Mainboard";
            return base.UpdateAsync(context);
        }

        #region Helpers

        /// <summary>
        /// These match the other mainboard frames, and each read builds a new array.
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
