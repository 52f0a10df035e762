/*
 * Makes a demo of the removable OblatraSmartProtectPlus device on DiskDumpComponentBase. The
 * device shows Resources.SmartProtectPlus and reports itself removable. The mainboard sets
 * Priority 1, three microSD card steps with OblatraSmartProtectPlus keys, and its own name
 * reference, then runs DemoComponent and reports Success.
 */
namespace UpdateManager.Services.Devices.OblatraSmartProtectPlus.Removable.Demo
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    public abstract class OblatraSmartProtectPlusRemovableDemoComponents : DiskDumpComponentBase
    {
        protected OblatraSmartProtectPlusRemovableDemoComponents()
        {
        }
    }

    [LicenseConstraint(UseLicense = false)]
    public class OblatraSmartProtectPlusRemovableDemoDevice : DeviceBase<OblatraSmartProtectPlusRemovableDemoComponents>
    {
        public OblatraSmartProtectPlusRemovableDemoDevice(System.Collections.Generic.IEnumerable<OblatraSmartProtectPlusRemovableDemoComponents> boards)
            : base(boards)
        { 
        }
        public override System.Drawing.Image Image => Resources.SmartProtectPlus;
        /// <summary>
        /// The device is removable, as the real OblatraSmartProtectPlusRemovableDevice is.
        /// </summary>
        public override bool IsRemovable => true;
    }

    /// <summary>
    /// There are no serial settings, since the connection is Removable.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class OblatraSmartProtectPlusRemovableDemoMainboard : OblatraSmartProtectPlusRemovableDemoComponents
    {
        public OblatraSmartProtectPlusRemovableDemoMainboard()
        {
            Priority = 1;
            // The keys and picture are the same as on the real removable mainboard; only the name
            // reference differs.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartProtectPlusMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartProtectPlusMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartProtectPlusMainboardDescription3" };
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // The cable demo mainboards set no name reference at all.
            context.ComponentNameReference = "OblatraSmartProtectPlusRemovableDemoMainboard";
            // Only the await matters here, because the demo result is dropped. Success is stored
            // and returned unless the call throws.
            await new DemoComponent().UpdateAsync(context);
            UpdateResult = UpdateResultStatus.Success;
            var updateResult = new UpdateResult { Result = UpdateResultStatus.Success };
            return updateResult;
        }
    }
}
