/*
 * Configures the T575 removable mainboard. It declares a Removable connection constraint and
 * priority 1, and sets three descriptors that share one image and differ only in description.
 * UpdateAsync puts the board's name on the context and then runs the GarvedexComponentBase update
 * inherited through RapidcountT575RemovableComponents.
 */
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.RapidcountT575.Removable
{
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class RapidcountT575RemovableMainboard : RapidcountT575RemovableComponents
    {
        #region Constructors

        public RapidcountT575RemovableMainboard()
        {
            Priority = 1;

            // Indexes 0 to 2 are written directly, so the inherited Descriptors must already hold
            // at least three slots.
            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.Removeable_Update_USB,
                Description = "RapidcountT575RemovableMainboardDescription1"
            };
            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.Removeable_Update_USB,
                Description = "RapidcountT575RemovableMainboardDescription2"
            };
            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.Removeable_Update_USB,
                Description = "RapidcountT575RemovableMainboardDescription3"
            };
        }
        #endregion


        #region Methods

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // The name is written first, so it is already on the context before any of the base
            // update runs. The base task is returned as is, without being awaited here.
            context.ComponentNameReference = "RapidcountT575RemovableMainboard";
            return base.UpdateAsync(context);
        }

        #endregion
    }
}
