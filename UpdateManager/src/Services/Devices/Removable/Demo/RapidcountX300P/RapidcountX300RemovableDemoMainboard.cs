/*
 * Demo mainboard for removable X300P updates. It declares a Removable connection, priority 1 and
 * three descriptors that share the SD card image and differ only in description. Its update names
 * the board on the context, awaits a DemoComponent run and then reports success.
 */
using System.Threading.Tasks;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.Removable.Demo.RapidcountX300P
{
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class RapidcountX300RemovableDemoMainboard : RapidcountX300PRemovableDemoComponents
    {
        #region Constructors

        public RapidcountX300RemovableDemoMainboard()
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

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // Set before the demo run, so the DemoComponent sees this board's name on the context.
            context.ComponentNameReference = "RapidcountX300RemovableDemoMainboard";
            await new DemoComponent().UpdateAsync(context);
            // Whatever the demo run returned is ignored. If the await completes without throwing,
            // both the stored and the returned result are Ok.
            UpdateResult = UpdateResultStatus.Ok;
            return(new UpdateResult { Result = UpdateResultStatus.Ok });
        }

        #endregion
    }
}
