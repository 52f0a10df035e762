/*
 * Describes the T200R1 LCD board: a 9600 serial link, priority 1, three illustrated steps and
 * frames identical to those of the T100 and T200R2 LCD boards. UpdateAsync stores the board name
 * in the context and returns the inherited task. Its steps reuse the T-family LCD pictures with
 * description strings specific to the T200R1.
 */
namespace UpdateManager.Services.Devices.RapidcountT200R1
{
    using System.Threading.Tasks;
    using Data.Adapter;
    using Properties;

    /// <summary>
    /// The rate is 9600, as on the IR board; only the mainboard uses 38400.
    /// </summary>
    [DataAdapterConstraint(
        Connection = ConnectionType.Rs232,
        ReadTimeout = 8000,
        WriteTimeout = 8000,
        TransferRate = 9600)]
    public class RapidcountT200R1LcdBoard : RapidcountT200R1Components
    {
        public RapidcountT200R1LcdBoard()
        {
            // Priority 1 sits between the IR board's 0 and the mainboard's 2.
            Priority = 1;

            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyLcdBoard_0,
                Description = "RapidcountT200R1LcdBoardDescription1"
            };

            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyLcdBoard_1,
                Description = "RapidcountT200R1LcdBoardDescription2"
            };

            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyLcdBoard_2,
                Description = "RapidcountT200R1LcdBoardDescription3"
            };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // The method is not async, so a null context throws to the caller at this point.
            context.ComponentNameReference = "RapidcountT200R1LcdBoard";
            return base.UpdateAsync(context);
        }

        #region Helpers

        /// <summary>
        /// These match the T100 LCD frames byte for byte, and a new array is built on each read.
        /// </summary>
        protected override byte[] BoardFrame => new byte[]
        {
            0xCC, 0xDD, 0xD8, 0x08, 0x66, 0x50, 0x43, 0x4E, 0x54, 0x30, 0x30, 0x31, 0x00, 0x0C
        };

        protected override byte[] UpdateModeInitializerFrame => new byte[]
        {
            0xCC, 0xDD, 0x80, 0x08, 0xFF, 0xFF, 0xFF, 0xFF, 0x54, 0x30, 0x30, 0x31, 0x00, 0x3D
        };

        protected override byte[] UpdateModeAwaitedReplyFrame => new byte[]
        {
            0x33, 0xBB, 0x80, 0x07, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x88
        };

        #endregion
    }
}
