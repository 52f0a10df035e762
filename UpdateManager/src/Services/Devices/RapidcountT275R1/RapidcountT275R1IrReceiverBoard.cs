/*
 * Describes the T275R1 IR receiver board for an update run. It declares an RS232 connection
 * constraint, priority 0 and three descriptors that pair an image with a description, and it
 * overrides three fixed byte frames from its base. UpdateAsync only writes the board's name into
 * the context and then hands the whole update to the base class. The demo IR receiver board builds
 * one of these to copy its Priority and Descriptors.
 */
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT275R1
{
    /// <summary>
    /// Same RS232 settings as the LCD board (9600 transfer rate, 8000 read and write timeouts); the
    /// mainboard differs only in its 38400 rate.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 8000, WriteTimeout = 8000, TransferRate = 9600)]
    public class RapidcountT275R1IrReceiverBoard : RapidcountT275R1Components
    {
        #region Constructors

        public RapidcountT275R1IrReceiverBoard()
        {
            Priority = 0;

            // Indexes 0 to 2 are written directly, so the inherited Descriptors must already hold
            // at least three slots.
            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyIrReceiver_0,
                Description = "RapidcountT275R1IrReceiverBoardDescription1"
            };
            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyIrReceiver_1,
                Description = "RapidcountT275R1IrReceiverBoardDescription2"
            };
            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyIrReceiver_2,
                Description = "RapidcountT275R1IrReceiverBoardDescription3"
            };
        }
        #endregion


        #region Methods

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // Set before the base call, so the name is already on the context when the base update
            // starts.
            context.ComponentNameReference = "RapidcountT275R1IrReceiverBoard";
            return base.UpdateAsync(context);
        }

        #endregion


        #region Properties

        /// <summary>
        /// Each getter builds a new 14-byte array, so a caller that changes the bytes does not
        /// alter later reads.
        /// </summary>
        protected override byte[] BoardFrame
        {
            get { return new byte[] { 0xcc, 0xdd, 0xd8, 8, 0x30, 0x50, 0x43, 0x4e, 0x54, 0x30, 0x30, 0x31, 0, 0xd6 }; }
        }

        protected override byte[] UpdateModeInitializerFrame
        {
            get { return new byte[] { 0xcc, 0xdd, 0x80, 8, 0xff, 0xff, 0xff, 0xff, 0x54, 0x30, 0x30, 0x31, 00, 0xed }; }
        }

        /// <summary>
        /// 13 bytes long, one byte shorter than the two frames above, and byte for byte the same as
        /// the LCD board's reply frame.
        /// </summary>
        protected override byte[] UpdateModeAwaitedReplyFrame 
        {
            get { return new byte[] { 0x33, 0xbb, 0x80, 7, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x88 }; }
        }
        #endregion
    }
}
