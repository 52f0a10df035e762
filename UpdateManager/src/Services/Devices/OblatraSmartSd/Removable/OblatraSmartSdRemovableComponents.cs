/*
 * Defines the removable OblatraSmartSd device and mainboard on DiskDumpComponentBase. The device
 * reports itself removable. The mainboard sets Priority 1, three microSD card steps and its name
 * reference, then delegates to the base update. OblatraSmartProSdRemovableMainboard uses the same
 * keys and name reference.
 */
namespace UpdateManager.Services.Devices.OblatraSmartSd.Removable
{
    using System.Threading.Tasks;
    using UpdateManager.Data.Adapter;
    using UpdateManager.Properties;
    using UpdateManager.Services.Devices.SharedComponents;

    /// <summary>
    /// This abstract base limits OblatraSmartSdRemovableDevice to these boards.
    /// </summary>
    public abstract class OblatraSmartSdRemovableComponents : DiskDumpComponentBase
    {
        protected OblatraSmartSdRemovableComponents()
        {
        }
    }

    /// <summary>
    /// This device has no LicenseConstraint attribute, unlike OblatraSmartProSdRemovableDevice.
    /// </summary>
    public class OblatraSmartSdRemovableDevice : DeviceBase<OblatraSmartSdRemovableComponents>
    {
        public OblatraSmartSdRemovableDevice(System.Collections.Generic.IEnumerable<OblatraSmartSdRemovableComponents> boards)
            : base(boards)
        { 
        }
        /// <summary>
        /// It uses the OblatraSmart picture, also used by the cable OblatraSmartSdDevice.
        /// </summary>
        public override System.Drawing.Image Image => Resources.OblatraSmart;
        /// <summary>
        /// This marks the device as the removable counterpart of OblatraSmartSdDevice.
        /// </summary>
        public override bool IsRemovable => true;
    }

    /// <summary>
    /// The connection is Removable, with no serial timeouts or transfer rate.
    /// </summary>
    [DataAdapterConstraint(Connection = ConnectionType.Removable)]
    public class OblatraSmartSdRemovableMainboard : OblatraSmartSdRemovableComponents
    {
        public OblatraSmartSdRemovableMainboard()
        {
            // Priority is 1, like on every removable mainboard here.
            Priority = 1;
            // The description keys are the same as on the mainboard in OblatraSmartSd.Removable.
            // The same card picture appears for every step.
            Descriptors[0] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartSdRemovableMainboardDescription1" };
            Descriptors[1] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartSdRemovableMainboardDescription2" };
            Descriptors[2] = new ComponentProcessDescriptor { Image = Resources.Removeable_Update_microSD_Karte, Description = "OblatraSmartSdRemovableMainboardDescription3" };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            // This is the same string that OblatraSmartProSdRemovableMainboard writes, and it is
            // set before the base update sees the context.
            context.ComponentNameReference = "OblatraSmartSdRemovableMainboard";
            return base.UpdateAsync(context);
        }
    }
}
