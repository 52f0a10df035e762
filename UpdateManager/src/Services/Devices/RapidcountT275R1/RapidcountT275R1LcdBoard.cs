/*
 * Describes the T275R1 LCD board for an update run. It declares an RS232 connection at a 9600
 * transfer rate with 8000 read and write timeouts, priority 1 and three descriptors with images
 * and descriptions. It also overrides three fixed byte frames from its base. UpdateAsync records
 * the board's name on the context and then returns the base update's task unchanged.
 */
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT275R1
{
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 8000, WriteTimeout = 8000, TransferRate = 9600)]
    public class RapidcountT275R1LcdBoard : RapidcountT275R1Components
    {
        #region Constructors

        public RapidcountT275R1LcdBoard()
        {
            Priority = 1;

            // Indexes 0 to 2 are written directly, so the inherited Descriptors must already hold
            // at least three slots.
            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyLcdBoard_0,
                Description = "RapidcountT275R1LcdBoardDescription1"
            };
            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyLcdBoard_1,
                Description = "RapidcountT275R1LcdBoardDescription2"
            };
            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyLcdBoard_2,
                Description = "RapidcountT275R1LcdBoardDescription3"
            };
        }
        #endregion


        #region Methods

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // Must come before the base call, so the name is on the context for the whole base
            // update.
            context.ComponentNameReference = "RapidcountT275R1LcdBoard";
            return base.UpdateAsync(context);
        }

        #endregion


        #region Properties

        protected override byte[] BoardFrame
        {
            // A fresh 14-byte array on every read; changes made by a caller do not carry over to
            // later reads.
            get { return new byte[] { 0xcc, 0xdd, 0xd8, 8, 0x66, 0x50, 0x43, 0x4e, 0x54, 0x30, 0x30, 0x31, 0, 12}; }
        }

        protected override byte[] UpdateModeInitializerFrame
        {
            // Differs from the IR receiver board's initializer frame only in its final byte.
            get { return new byte[] { 0xcc, 0xdd, 0x80, 8, 0xff, 0xff, 0xff, 0xff, 0x54, 0x30, 0x30, 0x31, 00, 61 }; }
        }

        protected override byte[] UpdateModeAwaitedReplyFrame 
        {
            // 13 bytes; 0x07 here is the same value as the 7 written in the IR receiver board's
            // reply frame.
            get { return new byte[] { 0x33, 0xbb, 0x80, 0x07, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x88 }; }
        }
        #endregion
    }
}
