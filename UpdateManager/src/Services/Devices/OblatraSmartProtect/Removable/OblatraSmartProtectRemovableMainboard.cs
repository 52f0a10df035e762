/*
 * Defines the removable OblatraSmartProtect device and mainboard on DiskDumpComponentBase. The
 * device reports itself removable and shows the OblatraSmartProtect picture. The mainboard lists
 * three steps that share one microSD card picture and puts its name reference into the context
 * before the base update runs.
 */
namespace UpdateManager.Services.Devices.OblatraSmartProtect.Removable
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    public abstract class OblatraSmartProtectRemovableComponents : DiskDumpComponentBase
    {
        protected OblatraSmartProtectRemovableComponents()
        {
        }
    }

    /// <summary>
    /// This device carries UseLicense = false, as the demo device does.
    /// </summary>
    [LicenseConstraint(UseLicense = false)]
    public class OblatraSmartProtectRemovableDevice : DeviceBase<OblatraSmartProtectRemovableComponents>
    {
        public OblatraSmartProtectRemovableDevice(System.Collections.Generic.IEnumerable<OblatraSmartProtectRemovableComponents> boards)
            : base(boards)
        {
        }
        public override System.Drawing.Image Image => Resources.OblatraSmartProtect;
        public override bool IsRemovable => true;
    }

    /// <summary>
    /// The connection is Removable, with no serial timeouts or transfer rate.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class OblatraSmartProtectRemovableMainboard : OblatraSmartProtectRemovableComponents
    {
        public OblatraSmartProtectRemovableMainboard()
        {
            // Priority is 1 here, where the cable mainboards use 0.
            Priority = 1;
            // These are the same description keys as on the demo mainboard.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartProtectMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartProtectMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartProtectMainboardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            context.ComponentNameReference = "OblatraSmartProtectRemovableMainboard";
            return base.UpdateAsync(context);
        }
    }
}
