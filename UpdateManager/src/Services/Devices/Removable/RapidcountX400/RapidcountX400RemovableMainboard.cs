/*
 * Configures the X400 removable mainboard. It declares a Removable connection constraint and
 * priority 1, and sets three descriptors that share the USB image and differ only in description.
 * UpdateAsync records the board's name on the context and then runs the GarvedexComponentBase
 * update inherited through RapidcountX400RemovableComponents.
 */
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;

namespace UpdateManager.Services.Devices.Removable.RapidcountX400
{
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class RapidcountX400RemovableMainboard : RapidcountX400RemovableComponents
    {
        #region Constructors

        public RapidcountX400RemovableMainboard()
        {
            Priority = 1;

            // Indexes 0 to 2 are written directly, so the inherited Descriptors must already hold
            // at least three slots.
            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.Removeable_Update_USB,
                Description = "RapidcountX500RemovableMainboardDescription1"
            };
            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.Removeable_Update_USB,
                Description = "RapidcountX500RemovableMainboardDescription2"
            };
            Descriptors[2] = new ComponentProcessDescriptor
            {
                Image = Resources.Removeable_Update_USB,
                Description = "RapidcountX500RemovableMainboardDescription3"
            };
        }
        #endregion


        #region Methods

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // Set first, so the name is on the context before any of the base update runs. The
            // base task is returned without being awaited.
            context.ComponentNameReference = "RapidcountX400RemovableMainboard";
            return base.UpdateAsync(context);
        }

        #endregion
    }
}
