/*
 * Defines the removable OblatraSmartPlusSd device and its mainboard on DiskDumpComponentBase. The
 * device shows the OblatraSmartPlus picture and reports itself removable. The mainboard sets
 * Priority 1 and three microSD card steps with its own description keys, and it writes its name
 * reference before the base update.
 */
namespace UpdateManager.Services.Devices.OblatraSmartSd.Removable
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    public abstract class OblatraSmartPlusSdRemovableComponents : DiskDumpComponentBase
    {
        protected OblatraSmartPlusSdRemovableComponents()
        {
        }
    }

    /// <summary>
    /// There is no LicenseConstraint here, unlike on the OblatraSmartProSd removable device.
    /// </summary>
    public class OblatraSmartPlusSdRemovableDevice : DeviceBase<OblatraSmartPlusSdRemovableComponents>
    {
        public OblatraSmartPlusSdRemovableDevice(System.Collections.Generic.IEnumerable<OblatraSmartPlusSdRemovableComponents> boards)
            : base(boards)
        { 
        }
        /// <summary>
        /// It shares the OblatraSmartPlus picture.
        /// </summary>
        public override System.Drawing.Image Image => Resources.OblatraSmartPlus;
        public override bool IsRemovable => true;
    }

    /// <summary>
    /// The connection is Removable, so there are no serial settings.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class OblatraSmartPlusSdRemovableMainboard : OblatraSmartPlusSdRemovableComponents
    {
        public OblatraSmartPlusSdRemovableMainboard()
        {
            Priority = 1;
            // These keys belong to this board alone and are not shared with the OblatraSmartPlus
            // cable mainboards.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartPlusSdRemovableMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartPlusSdRemovableMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartPlusSdRemovableMainboardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // The name is set before the base call so that call sees this board's name.
            context.ComponentNameReference = "OblatraSmartPlusSdRemovableMainboard";
            return base.UpdateAsync(context);
        }
    }
}
