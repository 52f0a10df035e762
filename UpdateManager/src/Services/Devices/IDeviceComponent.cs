/*
 * Contract for one updatable board: the update models pick boards by CanUpdate and run them
 * through UpdateAsync.
 */
using System.Threading.Tasks;
using UpdateManager.Data.Adapter;

namespace UpdateManager.Services.Devices
{
    /// <summary>
    /// One updatable board of a device.
    /// </summary>
    public interface IDeviceComponent
    {
        string Name { get; }

        /// <summary>
        /// ProcessComponentUpdateModel updates the first board for which this is true.
        /// </summary>
        bool CanUpdate { get; }

        UpdateResultStatus UpdateResult { get; set; }

        ComponentProcessDescriptor[] Descriptors { get; }

        DataAdapterBase DataAdapter { get; set; }

        Task<UpdateResult> UpdateAsync(UpdateContext context);
    }
}
