/*
 * Describes the T200R2 IR receiver board: a 9600 serial link, priority 0, three illustrated steps
 * and frames identical to those of the T200R1 IR board. UpdateAsync writes the board name into the
 * context and returns the inherited task. The T200R2 demo IR board copies the priority and
 * descriptors that this constructor sets.
 */
namespace UpdateManager.Services.Devices.RapidcountT200R2
{
    using System.Threading.Tasks;
    using Data.Adapter;
    using Properties;

    /// <summary>
    /// The rate and timeouts are the same as on the T200R2 LCD board.
    /// </summary>
    [DataAdapterConstraint(
        Connection = ConnectionType.Rs232,
        ReadTimeout = 8000,
        WriteTimeout = 8000,
        TransferRate = 9600)]
    public class RapidcountT200R2IrReceiverBoard : RapidcountT200R2Components
    {
        public RapidcountT200R2IrReceiverBoard()
        {
            // This is the lowest priority of the T200R2 boards, with the LCD board at 1 and the
            // mainboard at 2.
            Priority = 0;

            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyIrReceiver_0,
                Description = "RapidcountT200R2IrReceiverBoardDescription1"
            };

            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyIrReceiver_1,
                Description = "RapidcountT200R2IrReceiverBoardDescription2"
            };

            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyIrReceiver_2,
                Description = "RapidcountT200R2IrReceiverBoardDescription3"
            };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // A null context throws synchronously here.
            context.ComponentNameReference = "RapidcountT200R2IrReceiverBoard";
            return base.UpdateAsync(context);
        }

        #region Helpers

        /// <summary>
        /// Each read returns a fresh array, and the LCD board's board and initializer frames differ
        /// from these.
        /// </summary>
        protected override byte[] BoardFrame => new byte[]
        {
            0xCC, 0xDD, 0xD8, 0x08, 0x30, 0x50, 0x43, 0x4E, 0x54, 0x30, 0x30, 0x31, 0x00, 0xD6
        };

        protected override byte[] UpdateModeInitializerFrame => new byte[]
        {
            0xCC, 0xDD, 0x80, 0x08, 0xFF, 0xFF, 0xFF, 0xFF, 0x54, 0x30, 0x30, 0x31, 0x00, 0xED
        };

        protected override byte[] UpdateModeAwaitedReplyFrame => new byte[]
        {
            0x33, 0xBB, 0x80, 0x07, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x88
        };

        #endregion
    }
}
