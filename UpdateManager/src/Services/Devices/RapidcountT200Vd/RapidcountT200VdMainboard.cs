/*
 * Supplies the data that the T200Vd mainboard needs for the update flow inherited from
 * DoublePowerComponentBase: faster RS-232 settings, a priority, three descriptors, and three fixed
 * byte frames exposed through protected overrides. UpdateAsync only names the board on the context
 * and then runs the inherited update unchanged.
 */
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT200Vd
{
    /// <summary>
    /// 38400 is four times the 9600 used by the IR receiver and LCD boards. Both timeouts stay at
    /// 8000.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 8000, WriteTimeout = 8000, TransferRate = 38400)]
    public class RapidcountT200VdMainboard : RapidcountT200VdComponents
    {
        public RapidcountT200VdMainboard()
        {
            // Priority 2 is the highest of the three T200Vd boards.
            Priority = 2;
            // These indexed writes need Descriptors to exist already; they would throw on a
            // missing array.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.TFamilyMainboard_0, Description = "RapidcountT200VdMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.TFamilyMainboard_1, Description = "RapidcountT200VdMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.TFamilyMainboard_2, Description = "RapidcountT200VdMainboardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // Set before delegating, so the inherited update runs with the mainboard's name on the
            // context.
            context.ComponentNameReference = "RapidcountT200VdMainboard";
            return base.UpdateAsync(context);
        }

        /// <summary>
        /// A new array is built on every read, so edits to the result cannot leak into later
        /// frames. This frame and the initializer are 14 bytes; the awaited reply is 13.
        /// </summary>
        protected override byte[] BoardFrame
        {
            get
            {
                return new byte[]
                {
                    0xCC, 0xDD, 0x80, 0x08, 0x64, 0x70, 0x6F, 0x77, 0x65, 0x72, 0x73, 0x7A, 0x00, 0xD6
                 };
            }
        }

        protected override byte[] UpdateModeInitializerFrame
        {
            get
            {
                return new byte[]
                {
                    0xCC, 0xDD, 0x80, 0x08, 0xFF, 0xFF, 0xFF, 0xFF, 0x54, 0x30, 0x30, 0x31, 0x00, 0x00
                 };
            }
        }

        protected override byte[] UpdateModeAwaitedReplyFrame
        {
            get
            {
                return new byte[]
                {
                    0x33, 0xBB, 0x80, 0x07, 0x00, 0x43, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x88
                 };
            }
        }
    }
}
