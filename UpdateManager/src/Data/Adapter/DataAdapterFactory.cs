/*
 * Builds data adapters for a device component type from the DataAdapterConstraintAttribute
 * instances on that type, with one branch per connection type. An RS-232 constraint gives one
 * serial adapter per candidate port, set up with the attribute's rate and timeouts. A removable
 * constraint gives a single adapter for the drive in the metadata. CreateRemoveableDataAdapter
 * builds one removable adapter directly from a drive string.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Reflection;
using UpdateManager.Services.Devices;

namespace UpdateManager.Data.Adapter
{
    /// <summary>
    /// Factory class for initialize data adapters.
    /// </summary>
    public static class DataAdapterFactory
    {
        /// <summary>
        /// Creates the adapter.
        /// </summary>
        /// <param name="deviceComponentBase">The device component base.</param>
        /// <param name="dataAdapterMetadata">The configuration.</param>
        /// <returns>Returns a generic list <see cref="IEnumerable{T}"/> of <see cref="T:DataAdapterBase"/>.</returns>
        /// <exception cref="System.ArgumentException">Component is null or is not assignable from IDeviceComponent</exception>
        public static IEnumerable<DataAdapterBase> CreateAdapter(Type deviceComponentBase, DataAdapterMetadata dataAdapterMetadata)
        {
            // The type must implement IDeviceComponent. Without this check, attributes would be
            // read from an unrelated type.
            if (deviceComponentBase == null || !typeof(IDeviceComponent).IsAssignableFrom(deviceComponentBase))
                throw new ArgumentException($"Component is null or is not assignable from {nameof(IDeviceComponent)}");

            var adapterList = new List<DataAdapterBase>();

            var constraints = deviceComponentBase.GetCustomAttributes(typeof(DataAdapterConstraintAttribute))
                                 ?.Select(x => (DataAdapterConstraintAttribute)x);

            if (constraints == null)
                return adapterList;

            // A type with several constraints gets adapters for each one, so the list can hold
            // mixed adapter types. Constraints with other connection types add nothing.
            foreach (var dataAdapterConstraintAttribute in constraints)
            {
                switch (dataAdapterConstraintAttribute.Connection)
                {
                    case ConnectionType.Rs232:
                        adapterList.AddRange(CreateRs232DataAdapters(dataAdapterConstraintAttribute));
                        break;

                    case ConnectionType.Removable:
                        // TargetDrive has already had backslashes and dots removed by
                        // DataAdapterMetadata, so "E:\" arrives as "E:" (length 2) and is
                        // accepted. A longer name such as "E:\fw" becomes "E:fw" (length 4) and
                        // adds no adapter.
                        if(dataAdapterMetadata == null || dataAdapterMetadata.TargetDrive == null || dataAdapterMetadata.TargetDrive.Length > 2)
                            break;

                        var removableDataAdapters = new List<RemovableDataAdapter>();

                        var removableDataAdapter = new RemovableDataAdapter() {TargetDrive = dataAdapterMetadata.TargetDrive};

                        removableDataAdapters.Add(removableDataAdapter);
                        adapterList.AddRange(removableDataAdapters);
                        break;

                }
            }

            return adapterList;
        }

        /// <summary>
        /// Creates the remove able data adapter.
        /// </summary>
        /// <param name="TargetDrive">The target drive.</param>
        /// <returns>Returns <see cref="RemovableDataAdapter"/>.</returns>
        public static RemovableDataAdapter CreateRemoveableDataAdapter(string TargetDrive)
        {
            // Unlike CreateAdapter, this applies no length check. A null drive returns null rather
            // than throwing, so callers must check the result.
            RemovableDataAdapter removableDataAdapter = null;
            if (TargetDrive != null)
            {
                removableDataAdapter = new RemovableDataAdapter() {TargetDrive = TargetDrive};
            }
            return removableDataAdapter;

        }

        /// <summary>
        /// Creates the RS-232 data adapters.
        /// </summary>
        /// <param name="constraints">The constraints.</param>
        /// <returns>Returns all instances of <see cref="IEnumerable{T}"/> <see cref="T:DataAdapterBase"/> that has
        /// the given component assignable from.</returns>
        private static IEnumerable<DataAdapterBase> CreateRs232DataAdapters(DataAdapterConstraintAttribute constraints)
        {
            var adapterList = new List<Rs232DataAdapter>();

            // If a string named "ManualSerialPortSelection" is registered in SimpleIoc, only that
            // one port is used. Otherwise every port name the system reports is tried.
            var portNames = SimpleIoc.Default.IsRegistered<string>("ManualSerialPortSelection")
                ? new[] { SimpleIoc.Default.GetInstance<string>("ManualSerialPortSelection") }
                : SerialPort.GetPortNames();

            // TransferRate becomes the baud rate. The ports are only constructed here, not opened.
            foreach (var serialPort in portNames.Select(portName => new SerialPort(portName, constraints.TransferRate)))
            {
                serialPort.ReadTimeout = constraints.ReadTimeout;
                serialPort.WriteTimeout = constraints.WriteTimeout;
                // With DTR enabled, the Data Terminal Ready line is asserted once the port is
                // opened.
                serialPort.DtrEnable = true;
                adapterList.Add(new Rs232DataAdapter(serialPort));
            }
            // This sorts by port name as text, not by number, so COM3, COM10, COM1 comes out in
            // that order. The sort is deferred and runs when the caller enumerates the result.
            var orderedPortNames = adapterList.OrderByDescending(port => port.PortName).AsEnumerable();

            return orderedPortNames;
        }
    }
}
