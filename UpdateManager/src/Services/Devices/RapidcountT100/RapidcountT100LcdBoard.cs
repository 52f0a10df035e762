/*
 * Describes the T100 LCD board to the update process: a 9600 serial link, priority 0, three
 * illustrated steps and its own three frames. UpdateAsync writes the board name into the context
 * and returns the inherited update task. Its frames recur unchanged on both T200 LCD boards.
 */
namespace UpdateManager.Services.Devices.RapidcountT100
{
    using System.Threading.Tasks;
    using Data.Adapter;
    using Properties;

    /// <summary>
    /// The rate is 9600 rather than the mainboard's 38400, while the timeouts stay at 8000.
    /// </summary>
    [DataAdapterConstraint(
        Connection = ConnectionType.Rs232,
        ReadTimeout = 8000,
        WriteTimeout = 8000,
        TransferRate = 9600)]
    public class RapidcountT100LcdBoard : RapidcountT100Components
    {
        public RapidcountT100LcdBoard()
        {
            // Priority 0 here and 1 on the T100 mainboard keep the two boards' priorities
            // distinct.
            Priority = 0;

            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyLcdBoard_0,
                Description = "RapidcountT100LcdBoardDescription1"
            };

            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyLcdBoard_1,
                Description = "RapidcountT100LcdBoardDescription2"
            };

            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyLcdBoard_2,
                Description = "RapidcountT100LcdBoardDescription3"
            };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // The method is not async, so a null context throws NullReferenceException here,
            // synchronously.
            context.ComponentNameReference = "RapidcountT100LcdBoard";
            return base.UpdateAsync(context);
        }

        #region Helpers

        /// <summary>
        /// These frames are shared only with the other LCD boards, and each read returns a new
        /// array.
        /// </summary>
        protected override byte[] BoardFrame => new byte[]
        {
            0xCC, 0xDD, 0xD8, 0x08, 0x66, 0x50, 0x43, 0x4E, 0x54, 0x30, 0x30, 0x31, 0x00, 0x0C
        };

        protected override byte[] UpdateModeInitializerFrame => new byte[]
        {
            0xCC, 0xDD, 0x80, 0x08, 0xFF, 0xFF, 0xFF, 0xFF, 0x54, 0x30, 0x30, 0x31, 0x00, 0x3D
        };

        /// <summary>
        /// This awaited reply differs from the mainboards' awaited reply in a single byte.
        /// </summary>
        protected override byte[] UpdateModeAwaitedReplyFrame => new byte[]
        {
            0x33, 0xBB, 0x80, 0x07, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x88
        };

        #endregion
    }
}
