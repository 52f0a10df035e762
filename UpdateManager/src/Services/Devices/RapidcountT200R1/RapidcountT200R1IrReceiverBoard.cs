/*
 * Describes the T200R1 IR receiver board: a 9600 serial link, the lowest priority of the three
 * T200R1 boards, three illustrated steps and its own frames. UpdateAsync writes the board name
 * into the context and returns the inherited task. The frames recur unchanged on the T200R2 IR
 * board.
 */
namespace UpdateManager.Services.Devices.RapidcountT200R1
{
    using System.Threading.Tasks;
    using Data.Adapter;
    using Properties;

    /// <summary>
    /// The rate of 9600 and the timeouts of 8000 match the LCD boards, while the mainboard runs at
    /// 38400.
    /// </summary>
    [DataAdapterConstraint(
        Connection = ConnectionType.Rs232,
        ReadTimeout = 8000,
        WriteTimeout = 8000,
        TransferRate = 9600)]
    public class RapidcountT200R1IrReceiverBoard : RapidcountT200R1Components
    {
        public RapidcountT200R1IrReceiverBoard()
        {
            // Priority 0 here, 1 for the LCD board and 2 for the mainboard give each T200R1 board
            // its own priority.
            Priority = 0;

            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyIrReceiver_0,
                Description = "RapidcountT200R1IrReceiverBoardDescription1"
            };

            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyIrReceiver_1,
                Description = "RapidcountT200R1IrReceiverBoardDescription2"
            };

            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyIrReceiver_2,
                Description = "RapidcountT200R1IrReceiverBoardDescription3"
            };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // A null context throws here, before the base is reached.
            context.ComponentNameReference = "RapidcountT200R1IrReceiverBoard";
            return base.UpdateAsync(context);
        }

        #region Helpers

        /// <summary>
        /// The board and initializer frames differ from the LCD board's frames, and each read
        /// returns a fresh array.
        /// </summary>
        protected override byte[] BoardFrame => new byte[]
        {
            0xCC, 0xDD, 0xD8, 0x08, 0x30, 0x50, 0x43, 0x4E, 0x54, 0x30, 0x30, 0x31, 0x00, 0xD6
        };

        protected override byte[] UpdateModeInitializerFrame => new byte[]
        {
            0xCC, 0xDD, 0x80, 0x08,
            0xFF, 0xFF, 0xFF, 0xFF,
            0x54, 0x30, 0x30, 0x31, 0x00,
            0xED
        };

        /// <summary>
        /// This frame is identical to the LCD boards' awaited reply.
        /// </summary>
        protected override byte[] UpdateModeAwaitedReplyFrame => new byte[]
        {
            0x33, 0xBB, 0x80, 0x07,
            0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00,
            0x88
        };

        #endregion
    }
}
