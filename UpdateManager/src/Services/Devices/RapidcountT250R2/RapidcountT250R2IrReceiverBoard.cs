/*
 * Supplies the data that the T250R2 IR receiver board needs for the inherited update flow: RS-232
 * settings, a priority, three descriptors, and three fixed byte frames exposed through protected
 * overrides. UpdateAsync only names the board on the context; the demo board copies Priority and
 * Descriptors from here.
 */
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT250R2
{
    /// <summary>
    /// RS-232 at 9600, a quarter of the mainboard's 38400, with both timeouts at 8000.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 8000, WriteTimeout = 8000, TransferRate = 9600)]
    public class RapidcountT250R2IrReceiverBoard : RapidcountT250R2Components
    {
        public RapidcountT250R2IrReceiverBoard()
        {
            // Priority is 0 here, 1 for the LCD board and 2 for the mainboard.
            Priority = 0;
            // These indexed writes need Descriptors to exist before this body runs, or they throw.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.TFamilyIrReceiver_0, Description = "RapidcountT250R2IrReceiverBoardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.TFamilyIrReceiver_1, Description = "RapidcountT250R2IrReceiverBoardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.TFamilyIrReceiver_2, Description = "RapidcountT250R2IrReceiverBoardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // Set before delegating, so the inherited update runs with this board's name on the
            // context.
            context.ComponentNameReference = "RapidcountT250R2IrReceiverBoard";
            return base.UpdateAsync(context);
        }

        /// <summary>
        /// Each getter builds a new array, so changing returned bytes never alters later reads.
        /// This frame and the initializer are 14 bytes; the reply is 13.
        /// </summary>
        protected override byte[] BoardFrame
        {
            get
            {
                return new byte[]
                {
                    0xCC, 0xDD, 0xD8, 0x08, 0x30, 0x50, 0x43, 0x4E, 0x54, 0x30, 0x30, 0x31, 0x00, 0xD6
                };
            }
        }

        protected override byte[] UpdateModeInitializerFrame
        {
            get
            {
                return new byte[]
                {
                    0xCC, 0xDD, 0x80, 0x08, 0xFF, 0xFF, 0xFF, 0xFF, 0x54, 0x30, 0x30, 0x31, 0x00, 0xED
                };
            }
        }

        protected override byte[] UpdateModeAwaitedReplyFrame
        {
            get
            {
                return new byte[]
                {
                    0x33, 0xBB, 0x80, 0x07, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x88
                };
            }
        }
    }
}
