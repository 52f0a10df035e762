using System.Collections.Generic;
using System.Drawing;
using UpdateManager.Data;

namespace UpdateManager.Services.Devices
{
    /// <summary>
    /// A device with its boards. Covariant, so a device of any component type is usable as
    /// IDevice&lt;IDeviceComponent&gt;.
    /// </summary>
    public interface IDevice<out T> where T : IDeviceComponent
    {
        Image Image { get; }

        string Name { get; }

        IEnumerable<T> Boards { get; }

        bool IsRemovable { get; }

        DataAdapterMetadata DataAdapterMetadata { get; set; }

        int ExecutePreconditions(object[] inputObjects);
    }
}
