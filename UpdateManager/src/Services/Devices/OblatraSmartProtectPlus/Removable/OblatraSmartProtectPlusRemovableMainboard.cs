/*
 * Defines the removable OblatraSmartProtectPlus device and its mainboard on DiskDumpComponentBase.
 * The mainboard lists three steps that share the microSD card picture, each with its own
 * OblatraSmartProtectPlus key. It writes its name reference into the context before delegating to
 * the base update.
 */
namespace UpdateManager.Services.Devices.OblatraSmartProtectPlus.Removable
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    public abstract class OblatraSmartProtectPlusRemovableComponents : DiskDumpComponentBase
    {
        protected OblatraSmartProtectPlusRemovableComponents()
        {
        }
    }

    /// <summary>
    /// This device sets UseLicense to false, like the OblatraSmartProtect removable device.
    /// </summary>
    [LicenseConstraint(UseLicense = false)]
    public class OblatraSmartProtectPlusRemovableDevice : DeviceBase<OblatraSmartProtectPlusRemovableComponents>
    {
        public OblatraSmartProtectPlusRemovableDevice(System.Collections.Generic.IEnumerable<OblatraSmartProtectPlusRemovableComponents> boards)
            : base(boards)
        {
        }
        /// <summary>
        /// The picture is Resources.SmartProtectPlus, without the Oblatra prefix the other
        /// pictures carry.
        /// </summary>
        public override System.Drawing.Image Image => Resources.SmartProtectPlus;
        public override bool IsRemovable => true;
    }

    /// <summary>
    /// The connection is Removable, so no timeouts or transfer rate are set.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class OblatraSmartProtectPlusRemovableMainboard : OblatraSmartProtectPlusRemovableComponents
    {
        public OblatraSmartProtectPlusRemovableMainboard()
        {
            // Priority is 1, the value every removable mainboard here uses.
            Priority = 1;
            // Indexes 0 to 2 hold the steps in order.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartProtectPlusMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartProtectPlusMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartProtectPlusMainboardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // This name differs from the demo's OblatraSmartProtectPlusRemovableDemoMainboard,
            // though both use the same description keys.
            context.ComponentNameReference = "OblatraSmartProtectPlusRemovableMainboard";
            return base.UpdateAsync(context);
        }
    }
}
