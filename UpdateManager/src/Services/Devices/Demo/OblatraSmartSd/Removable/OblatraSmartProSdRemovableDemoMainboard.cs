/*
 * Provides the single simulated mainboard of the OblatraSmart Pro removable demo, and marks it
 * with a Removable connection constraint. The constructor sets priority 1 and fills descriptor
 * slots 0 to 2, each with the microSD image and with description keys 1 to 3. UpdateAsync writes
 * the component name into the context, awaits a DemoComponent run and then reports success.
 */
using System.Threading.Tasks;
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Devices.SharedComponents;

namespace UpdateManager.Services.Devices.Demo.OblatraSmartSd.Removable
{
    [DataAdapterConstraint(
        Connection = ConnectionType.Removable)]
    public class OblatraSmartProSdRemovableDemoMainboard : OblatraSmartProSdRemovableDemoComponents
    {
        public OblatraSmartProSdRemovableDemoMainboard() :
            base()
        {
            this.Priority = 1;
            
            // These keys are the same ones the plain OblatraSmart removable demo mainboard uses,
            // not the Plus pattern, so both boards carry the same descriptions.
            this.Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Properties.Resources.Removeable_Update_microSD_Karte,
                Description = "OblatraSmartSdRemovableMainboardDescription1"
            };
            this.Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Properties.Resources.Removeable_Update_microSD_Karte,
                Description = "OblatraSmartSdRemovableMainboardDescription2"
            };
            this.Descriptors[2] = new ComponentProcessDescriptor
            {                
                Image = Properties.Resources.Removeable_Update_microSD_Karte,
                Description = "OblatraSmartSdRemovableMainboardDescription3"
            };
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            context.ComponentNameReference = "OblatraSmartProSdRemovableDemoMainboard";
            await new DemoComponent().UpdateAsync(context);
            return new UpdateResult { Result = this.UpdateResult = UpdateResultStatus.Success };
        }
    }
}
