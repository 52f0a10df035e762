/*
 * Configures the X300PVb removable mainboard. It declares a Removable connection constraint and
 * priority 1, and sets three descriptors that share the SD card image and use the X300P
 * description strings. UpdateAsync sets this board's own name on the context and then delegates
 * the update to DiskDumpComponentBase.
 */
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.Removable.RapidcountX300PVb
{
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class RapidcountX300PVbRemovableMainboard : RapidcountX300PVbRemovableComponents
    {
        #region Constructors

        public RapidcountX300PVbRemovableMainboard()
        {
            Priority = 1;

            // Indexes 0 to 2 are written directly, so the inherited Descriptors must already hold
            // at least three slots.
            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.Removeable_Update_SD_Karte,
                Description = "RapidcountX300PRemovableMainboardDescription1"
            };
            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.Removeable_Update_SD_Karte,
                Description = "RapidcountX300PRemovableMainboardDescription2"
            };
            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.Removeable_Update_SD_Karte,
                Description = "RapidcountX300PRemovableMainboardDescription3"
            };
        }
        #endregion


        #region Methods

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // Set before the base call, so the DiskDumpComponentBase update starts with this
            // board's name on the context. The returned task is the base one, unchanged.
            context.ComponentNameReference = "RapidcountX300PVbRemovableMainboard";
            return base.UpdateAsync(context);
        }

        #endregion
    }
}
