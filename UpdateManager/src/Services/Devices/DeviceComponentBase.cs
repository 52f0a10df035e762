/*
 * Base for the components (boards) of a device: each holds its data adapter, last update status
 * and four process descriptor slots, and components order by ascending Priority so that List.Sort
 * in DeviceFactory arranges them.
 */
using System;
using System.Threading.Tasks;
using UpdateManager.Data.Adapter;

namespace UpdateManager.Services.Devices
{
    public abstract class DeviceComponentBase : IDeviceComponent, IComparable<DeviceComponentBase>
    {
        public DataAdapterBase DataAdapter { get; set; }

        internal int Priority { get; set; }
        
        public virtual string Name => GetType().Name;
        /// <summary>
        /// Stays true after a failed update, so only a Success status blocks another attempt.
        /// </summary>
        public virtual bool CanUpdate => UpdateResult != UpdateResultStatus.Success;

        public abstract Task<UpdateResult> UpdateAsync(UpdateContext context);

        public UpdateResultStatus UpdateResult { get; set; }

        public ComponentProcessDescriptor[] Descriptors { get; set; }

        protected DeviceComponentBase()
        {
            // The four slots start as null; subclasses fill the ones they use.
            Descriptors = new ComponentProcessDescriptor[4];
        }

        #region Implementation of IComparable

        public virtual int CompareTo(DeviceComponentBase other)
        {
            return Priority - other.Priority;
        }
        #endregion
    }
}
