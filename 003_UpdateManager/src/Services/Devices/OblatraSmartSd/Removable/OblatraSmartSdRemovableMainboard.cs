namespace UpdateManager.Services.Devices.OblatraSmartSd.Removable
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Instrumentation;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.OblatraSmartSd.Removeable;

    /// <summary>
    /// This shares its class name and description keys with the mainboard in the Removeable
    /// namespace. It derives OblatraSmartProSdRemovableComponents, so it fits only a
    /// OblatraSmartProSdRemovableDevice.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class OblatraSmartSdRemovableMainboard : OblatraSmartProSdRemovableComponents
    {
        public OblatraSmartSdRemovableMainboard()
        {
            Priority = 1;
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartSdRemovableMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartSdRemovableMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartSdRemovableMainboardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // The name string is the same as the other OblatraSmartSdRemovableMainboard's, so
            // both run under one name.
            context.ComponentNameReference = "OblatraSmartSdRemovableMainboard";
            return base.UpdateAsync(context);
        }
    }
}
