/*
 * Describes the T275R1 mainboard for an update run. It declares an RS232 connection at a 38400
 * transfer rate with 8000 read and write timeouts, the highest priority of the three boards (2),
 * three descriptors and three fixed byte frames overridden from its base. UpdateAsync names the
 * board on the context and then delegates the update to the base class.
 */
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT275R1
{
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 8000, WriteTimeout = 8000, TransferRate = 38400)]
    public class RapidcountT275R1Mainboard : RapidcountT275R1Components
    {
        #region Constructors

        public RapidcountT275R1Mainboard()
        {
            Priority = 2;

            // Indexes 0 to 2 are written directly, so the inherited Descriptors must already hold
            // at least three slots.
            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyMainboard_0,
                Description = "RapidcountT275R1MainboardDescription1"
            };
            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyMainboard_1,
                Description = "RapidcountT275R1MainboardDescription2"
            };
            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.TFamilyMainboard_2,
                Description = "RapidcountT275R1MainboardDescription3"
            };
        }
        #endregion


        #region Methods

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // Set ahead of the base call, so the name is on the context before any of the base
            // update runs.
            context.ComponentNameReference = "RapidcountT275R1Mainboard";
            return base.UpdateAsync(context);
        }

        #endregion


        #region Properties

        protected override byte[] BoardFrame
        {
            // Returns a new 14-byte array on every read; a caller may change its copy without
            // affecting later reads.
            get { return new byte[] { 0xcc, 0xdd, 0x80, 8, 0x64, 0x70, 0x6f, 0x77, 0x65, 0x72, 0x73, 0x7A, 0, 0xD6 }; }
        }

        protected override byte[] UpdateModeInitializerFrame
        {
            // Shares its first thirteen bytes with the IR receiver and LCD initializer frames and
            // differs from them in the last byte.
            get { return new byte[] { 0xcc, 0xdd, 0x80, 8, 0xff, 0xff, 0xff, 0xff, 0x54, 0x30, 0x30, 0x31, 00, 0 }; }
        }

        protected override byte[] UpdateModeAwaitedReplyFrame
        {
            // 13 bytes; it differs from the other two boards' reply frames at index 5.
            get { return new byte[] { 0x33, 0xbb, 0x80, 7, 0x00, 0x43, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, 0x88 }; }
        }
        #endregion
    }

}
