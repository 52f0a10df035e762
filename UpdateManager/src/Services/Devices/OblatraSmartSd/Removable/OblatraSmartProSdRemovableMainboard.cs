/*
 * Defines the removable mainboard for OblatraSmartProSdRemovableDevice. It sets Priority 1 and
 * three microSD card steps, and it writes a name reference into the context before the base
 * update.
 */
namespace UpdateManager.Services.Devices.OblatraSmartSd.Removable
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;

    /// <summary>
    /// The mainboard of the OblatraSmartProSdRemovableDevice. It shares its description keys with
    /// the OblatraSmartSdRemovableMainboard.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class OblatraSmartProSdRemovableMainboard : OblatraSmartProSdRemovableComponents
    {
        public OblatraSmartProSdRemovableMainboard()
        {
            // Priority is 1, like on the other removable mainboards.
            Priority = 1;
            // One card picture serves all three steps, and the index order gives the step order.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartSdRemovableMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartSdRemovableMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartSdRemovableMainboardDescription3" };
        }

        /// <summary>
        /// This method sets a name reference that differs from this class's own name, then returns
        /// the base update's task unchanged.
        /// </summary>
        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // Both SD removable mainboards look up the same firmware component.
            context.ComponentNameReference = "OblatraSmartSdRemovableMainboard";
            return base.UpdateAsync(context);
        }
    }
}
