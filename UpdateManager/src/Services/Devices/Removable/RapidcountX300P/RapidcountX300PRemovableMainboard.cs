/*
 * Configures the X300P removable mainboard. It declares a Removable connection constraint and
 * priority 1, and sets three descriptors that share the SD card image and differ only in
 * description. UpdateAsync puts the board's name on the context and then hands the update to
 * DiskDumpComponentBase.
 */
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.Removable.RapidcountX300P
{
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class RapidcountX300PRemovableMainboard : RapidcountX300PRemovableComponents
    {
        #region Constructors

        public RapidcountX300PRemovableMainboard()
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
            // Written before the base call, so the name is on the context when the
            // DiskDumpComponentBase update starts. The base task is returned without being awaited
            // here.
            context.ComponentNameReference = "RapidcountX300PRemovableMainboard";
            return base.UpdateAsync(context);
        }

        #endregion
    }
}
