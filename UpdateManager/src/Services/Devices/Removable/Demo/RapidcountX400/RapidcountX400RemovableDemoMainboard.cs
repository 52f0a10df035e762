/*
 * Demo mainboard for removable X400 updates. It declares a Removable connection, priority 1 and
 * three descriptors that share the USB image and differ only in description. Its update names the
 * board on the context, awaits a DemoComponent run and then always reports Ok whenever that run
 * completes.
 */
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.Removable.Demo.RapidcountX400
{
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class RapidcountX400RemovableDemoMainboard : RapidcountX400RemovableDemoComponents
    {
        #region Constructors

        public RapidcountX400RemovableDemoMainboard()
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

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // Set before the demo run, so the DemoComponent sees this board's name on the context.
            context.ComponentNameReference = "RapidcountX400RemovableDemoMainboard";
            await new DemoComponent().UpdateAsync(context);
            // The demo's result is dropped. If the await does not throw, both the stored
            // UpdateResult and the returned result are Ok.
            UpdateResult = UpdateResultStatus.Ok;
            return(new UpdateResult { Result = UpdateResultStatus.Ok });
        }

        #endregion
    }
}
