/*
 * Makes a demo of the removable OblatraSmartProtect device on DiskDumpComponentBase. Unlike the
 * cable demos, the mainboard sets its own removable steps and name reference rather than copying a
 * real board. Its UpdateAsync runs DemoComponent and then reports Success.
 */
namespace UpdateManager.Services.Devices.OblatraSmartProtect.Removable.Demo
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    public abstract class OblatraSmartProtectRemovableDemoComponents : DiskDumpComponentBase
    {
        protected OblatraSmartProtectRemovableDemoComponents()
        {
        }
    }

    [LicenseConstraint(UseLicense = false)]
    public class OblatraSmartProtectRemovableDemoDevice : DeviceBase<OblatraSmartProtectRemovableDemoComponents>
    {
        public OblatraSmartProtectRemovableDemoDevice(System.Collections.Generic.IEnumerable<OblatraSmartProtectRemovableDemoComponents> boards)
            : base(boards)
        { 
        }
        public override System.Drawing.Image Image => Resources.OblatraSmartProtect;
        /// <summary>
        /// This marks the device as removable, matching the real
        /// OblatraSmartProtectRemovableDevice.
        /// </summary>
        public override bool IsRemovable => true;
    }

    /// <summary>
    /// The connection is Removable, so no serial settings are given.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class OblatraSmartProtectRemovableDemoMainboard : OblatraSmartProtectRemovableDemoComponents
    {
        public OblatraSmartProtectRemovableDemoMainboard()
        {
            // Priority is 1, as on every removable mainboard here.
            Priority = 1;
            // All three steps use the same microSD card picture, and only the description key
            // changes.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartProtectMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartProtectMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartProtectMainboardDescription3" };
        }

        public override async Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            context.ComponentNameReference = "OblatraSmartProtectRemovableDemoMainboard";
            // The DemoComponent result is not read, so unless that call throws, both the stored
            // status and the returned result are Success.
            await new DemoComponent().UpdateAsync(context);
            UpdateResult = UpdateResultStatus.Success;
            var updateResult = new UpdateResult { Result = UpdateResultStatus.Success };
            return updateResult;
        }
    }
}
