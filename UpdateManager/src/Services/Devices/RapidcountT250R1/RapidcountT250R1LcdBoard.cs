/*
 * Supplies the data that the T250R1 LCD board needs for the update flow inherited from
 * DoublePowerComponentBase: RS-232 settings, a priority, three descriptors, and three fixed byte
 * frames exposed through protected overrides. UpdateAsync only names the board on the context, and
 * the demo LCD board copies Priority and Descriptors from here.
 */
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT250R1
{
    /// <summary>
    /// Same settings as the IR receiver board: 9600, a quarter of the mainboard's 38400, with both
    /// timeouts at 8000.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 8000, WriteTimeout = 8000, TransferRate = 9600)]
    public class RapidcountT250R1LcdBoard : RapidcountT250R1Components
    {
        public RapidcountT250R1LcdBoard()
        {
            // Priority 1 sits between the IR receiver board's 0 and the mainboard's 2.
            Priority = 1;
            // These indexed writes rely on Descriptors having been created before this body runs.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.TFamilyLcdBoard_0, Description = "RapidcountT250R1LcdBoardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.TFamilyLcdBoard_1, Description = "RapidcountT250R1LcdBoardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.TFamilyLcdBoard_2, Description = "RapidcountT250R1LcdBoardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // Set before delegating, so the inherited update sees this board's name on the
            // context.
            context.ComponentNameReference = "RapidcountT250R1LcdBoard";
            return base.UpdateAsync(context);
        }

        /// <summary>
        /// Each getter returns a fresh array, so edits by a caller cannot affect later reads. This
        /// frame and the initializer are 14 bytes; the reply is 13.
        /// </summary>
        protected override byte[] BoardFrame
        {
            get
            {
                return new byte[]
                {
                    0xCC, 0xDD, 0xD8, 0x08, 0x66, 0x50, 0x43, 0x4E, 0x54, 0x30, 0x30, 0x31, 0x00, 0x0C
                };
            }
        }

        protected override byte[] UpdateModeInitializerFrame
        {
            get
            {
                return new byte[]
                {
                    0xCC, 0xDD, 0x80, 0x08, 0xFF, 0xFF, 0xFF, 0xFF, 0x54, 0x30, 0x30, 0x31, 0x00, 0x3D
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
