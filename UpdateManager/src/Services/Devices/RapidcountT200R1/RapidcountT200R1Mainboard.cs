/*
 * Describes the T200R1 mainboard: a 38400 serial link, priority 2, three illustrated steps and the
 * frames shared by every mainboard that declares them. UpdateAsync names the board in the context
 * and returns the inherited task.
 */
namespace UpdateManager.Services.Devices.RapidcountT200R1
{
    using System.Threading.Tasks;
    using Data.Adapter;
    using Properties;

    /// <summary>
    /// The rate is 38400 with timeouts of 8000, compared with 9600 for the LCD and IR boards.
    /// </summary>
    [DataAdapterConstraint(
        Connection = ConnectionType.Rs232,
        ReadTimeout = 8000,
        WriteTimeout = 8000,
        TransferRate = 38400)]
    public class RapidcountT200R1Mainboard : RapidcountT200R1Components
    {
        public RapidcountT200R1Mainboard()
        {
            // Priority 2 is the highest value among the T200R1 boards.
            Priority = 2;

            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyMainboard_0,
                Description = "RapidcountT200R1MainboardDescription1"
            };

            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyMainboard_1,
                Description = "RapidcountT200R1MainboardDescription2"
            };

            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyMainboard_2,
                Description = "RapidcountT200R1MainboardDescription3"
            };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // A null context throws here, since nothing checks for it first.
            context.ComponentNameReference = "RapidcountT200R1Mainboard";
            return base.UpdateAsync(context);
        }

        #region Helpers

        /// <summary>
        /// These are the same bytes as the Compact, S85R2, T100 and T200R2 mainboard frames,
        /// rebuilt on every read.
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
