/*
 * Supplies the data that one T200Vd board needs for the update flow inherited from
 * DoublePowerComponentBase: port settings, a priority, three descriptors, and three fixed byte
 * frames exposed through protected overrides. UpdateAsync only puts the board's name on the
 * context and then runs the inherited update.
 */
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT200Vd
{
    /// <summary>
    /// RS-232 at 9600, a quarter of the mainboard's 38400. Both timeouts are 8000.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 8000, WriteTimeout = 8000, TransferRate = 9600)]
    public class RapidcountT200VdIrReciverBoard : RapidcountT200VdComponents
    {
        public RapidcountT200VdIrReciverBoard()
        {
            // Priority is 0 here, 1 for the LCD board and 2 for the mainboard.
            Priority = 0;
            // These indexed writes need Descriptors to exist before this body runs, or they throw.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.TFamilyIrReceiver_0, Description = "RapidcountT200VdIrReceiverBoardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.TFamilyIrReceiver_1, Description = "RapidcountT200VdIrReceiverBoardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.TFamilyIrReceiver_2, Description = "RapidcountT200VdIrReceiverBoardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // Set before delegating, so the inherited update runs with this board's name on the
            // context.
            context.ComponentNameReference = "RapidcountT200VdIrReciverBoard";
            return base.UpdateAsync(context);
        }

        /// <summary>
        /// Each getter builds a new array, so changing the returned bytes never changes later
        /// reads. This frame and the initializer are 14 bytes; the awaited reply is 13.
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
                        0xCC, 0xDD, 0x80, 0x08, 0xF3, 0xF3, 0x78, 0x78, 0x54, 0x30, 0x30, 0x31, 0x00, 0x43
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
