/*
 * Describes the OblatraSmart mainboard for the shared DoublePowerComponentBase update: an RS-232
 * link at 57600 baud with 1000 ms timeouts, priority 0, and three process steps with images.
 * UpdateAsync only puts the component name into the context and then hands the update to the base
 * class. Two fixed byte frames are returned through overrides, and
 * IsUpdateModeInitializerCalculated returns false.
 */
using System.Threading.Tasks;
using CommonServiceLocator;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;
using UpdateManager.Services.Devices.SharedComponents;
using UpdateManager.Services.Logger;

namespace UpdateManager.Services.Devices.OblatraSmart
{
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 1000, WriteTimeout = 1000, TransferRate = 57600)]
    public class OblatraSmartMainboard : OblatraSmartComponents
    {
        public OblatraSmartMainboard()
        {
            Priority = 0;
            // Description holds the resource name produced by nameof, not the resource text.
            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.OblatraSmart_0,
                Description = nameof(Resources.OblatraSmartMainboardDescription1)
            };
            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.OblatraSmart_1,
                Description = nameof(Resources.OblatraSmartMainboardDescription2)
            };
            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.OblatraSmart_2,
                Description = nameof(Resources.OblatraSmartMainboardDescription3)
            };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            context.ComponentNameReference = nameof(OblatraSmartMainboard);
            return base.UpdateAsync(context);
        }

        /// <summary>
        /// A new array is built on each read, so a caller that changes it does not alter later
        /// reads.
        /// </summary>
        protected override byte[] UpdateModeInitializerFrame
        {
            get { return new byte[] { 0xCC, 0xDD, 0x80, 0x08, 0x53, 0x4f, 0x4c, 0x44, 0x49, 0x53, 0x4D, 0x41, 0x00, 0x00 }; }
        }

        protected override byte[] UpdateModeAwaitedReplyFrame
        {
            get { return new byte[] { 0x33, 0xBB, 0x80, 0x07, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 }; }
        }

        protected override bool IsUpdateModeInitializerCalculated
        {
            get { return false; }
        }
    }
}
