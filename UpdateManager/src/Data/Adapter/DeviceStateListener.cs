using System;
using System.Management;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace UpdateManager.Data.Adapter
{
    /// <summary>
    /// Class DeviceStateListener.
    /// </summary>
    public class DeviceStateListener
    {
        #region Private fields
        /// <summary>
        /// WITHIN 2 makes WMI poll every two seconds, so attach and removal events can arrive up to
        /// about two seconds late.
        /// </summary>
        const string attachQuery = "SELECT * FROM __InstanceCreationEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_PnPEntity'";
        const string removalQuery = "SELECT TargetInstance FROM __InstanceDeletionEvent WITHIN 2 WHERE TargetInstance ISA 'Win32_PnPEntity'";

        private Guid _deviceClass = Guid.Empty;
        private ManagementEventWatcher _attachWatcher = null;
        private ManagementEventWatcher _removalWatcher = null;
        #endregion

        /// <summary>
        /// Occurs when [device changed].
        /// </summary>
        public event EventHandler<DeviceChangedEventArgs> DeviceChanged;


        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceStateListener"/> class.
        /// </summary>
        /// <param name="deviceClass">The device class.</param>
        public DeviceStateListener(Guid deviceClass)
        {
            // The watchers start here, so Start is needed only after Stop.
            _deviceClass = deviceClass;
            _attachWatcher = new ManagementEventWatcher(attachQuery);
            _attachWatcher.EventArrived += AttachWatcherEventArrived;
            _attachWatcher.Start();
            _removalWatcher = new ManagementEventWatcher(removalQuery);
            _removalWatcher.EventArrived += RemovalWatcherEventArrived;
            _removalWatcher.Start();
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            _attachWatcher.Start();
            _removalWatcher.Start();
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            _attachWatcher.Stop();
            _removalWatcher.Stop();
        }

        /// <summary>
        /// Attaches the watcher event arrived.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArrivedEventArgs"/> instance containing the event data.</param>
        private void AttachWatcherEventArrived(object sender, EventArrivedEventArgs e)
        {
            // EventArrived is raised on a WMI worker thread, not the UI thread, so subscribers
            // must marshal UI updates.
            if (DeviceChanged != null)
            {
                var targetInstance = e.NewEvent["TargetInstance"] as ManagementBaseObject;
                // Only entities whose ClassGuid equals the class given to the constructor are
                // reported. An entity without a ClassGuid is not.
                if (targetInstance != null && Guid.TryParse(targetInstance["ClassGuid"] as string, out var classGuid) && classGuid == _deviceClass)
                {
                    DeviceChanged.Invoke(this, new DeviceChangedEventArgs
                    {
                        Name = targetInstance.Properties["Name"].Value.ToString(),
                        ChangedState = DeviceChangedState.Attached
                    });
                }
            }
        }

        /// <summary>
        /// Removals the watcher event arrived.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArrivedEventArgs"/> instance containing the event data.</param>
        private void RemovalWatcherEventArrived(object sender, EventArrivedEventArgs e)
        {
            if (DeviceChanged != null)
            {
                // As on attach, only entities of the class given to the constructor whose registry
                // entry has a FriendlyName are reported.
                var targetInstance = (ManagementBaseObject)e.NewEvent.Properties["TargetInstance"].Value;
                if (!Guid.TryParse(targetInstance["ClassGuid"] as string, out var classGuid) || classGuid != _deviceClass) return;
                var deviceName = GetDeviceName(targetInstance.Properties["DeviceID"].Value.ToString());
                // Devices with no registry key or no FriendlyName are not reported.
                if (string.IsNullOrEmpty(deviceName) || deviceName.Length <= 0) return;

                DeviceChanged.Invoke(this, new DeviceChangedEventArgs
                {
                    Name = deviceName,
                    ChangedState = DeviceChangedState.Removed
                });
            }
        }

        /// <summary>
        /// Gets the name of the device.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>Returns the device friendly name.</returns>
        private string GetDeviceName(string deviceId)
        {
            // A DeviceID "A\B\C" is looked up under HKLM\SYSTEM\CurrentControlSet\Enum\A\B\C.
            // Parts beyond the third are ignored, and fewer than three give an empty name.
            var splittedDeviceString = deviceId.Split(@"\".ToCharArray());

            if (splittedDeviceString.Length >= 3)
            {
                var enumerator = splittedDeviceString[0];
                var subDevice = splittedDeviceString[1];
                var instancePath = splittedDeviceString[2];
                var registryPath = @"SYSTEM\CurrentControlSet\Enum\" + enumerator + @"\" + subDevice + @"\" + instancePath;

                using (var instanceKey = Registry.LocalMachine.OpenSubKey(registryPath))
                {
                    if (instanceKey != null)
                    {
                        return instanceKey.GetValue("FriendlyName")?.ToString();
                    }
                }
            }
            return String.Empty;
        }
    }

    /// <summary>
    /// Class DeviceChangedEventArgs.
    /// </summary>
    public class DeviceChangedEventArgs : EventArgs
    {
        public string Name { get; set; }
        public DeviceChangedState ChangedState { get; set; }
    }
}
