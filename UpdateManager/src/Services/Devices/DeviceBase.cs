/*
 * Defines the abstract base for devices: a device is built around a set of component boards passed
 * to its constructor and exposed unchanged through Boards, while subclasses supply the image and
 * may override the name, board list and preconditions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Services.Logger;
using UpdateManager.Services.Repositories;

namespace UpdateManager.Services.Devices
{
    [AttributeUsage(AttributeTargets.Class)]
    public class LicenseConstraintAttribute : Attribute
    {
        public bool UseLicense { get; set; }
    }

    [LicenseConstraint(UseLicense = true)]
    public abstract class DeviceBase<T> : IDevice<T> where T : IDeviceComponent
    {
        protected readonly IEnumerable<T> DeviceComponents;

        public abstract Image Image { get; }

        public virtual string Name => GetType().Name;

        public virtual IEnumerable<T> Boards => DeviceComponents;

        public virtual bool IsRemovable { get; private set; }

        public DataAdapterMetadata DataAdapterMetadata { get; set; }

        /// <summary>
        /// The default returns -1 and ignores the inputs; subclasses override it to run their own
        /// precondition checks.
        /// </summary>
        public virtual int ExecutePreconditions(object[] inputObjects)
        {
            return -1;
        }

        protected DeviceBase(IEnumerable<T> boards)
        {
            DeviceComponents = boards;
        }
    }
}
