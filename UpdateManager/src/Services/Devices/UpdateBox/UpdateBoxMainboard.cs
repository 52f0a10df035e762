/*
 * Updates the UpdateBox mainboard over a serial adapter using UpdateBoxBootloader. UpdateAsync
 * runs on a thread-pool task. Connect tries each adapter from the context until one completes the
 * bootloader handshake and both version reads. The component's Base64 firmware text is then
 * decoded, parsed by UpdateBoxHexObject and flashed. On failure DataAdapter is disposed and Failed
 * is returned. On success the adapter stays open and _hasUpdated is set, after which IsConnected
 * reports true without searching Windows Plug and Play devices through WMI.
 */
using System;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using CommonServiceLocator;
using Newtonsoft.Json.Linq;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;
using UpdateManager.Services.Logger;

namespace UpdateManager.Services.Devices.UpdateBox
{
    [DataAdapterConstraint(Connection = ConnectionType.Rs232, ReadTimeout = 2000, WriteTimeout = 1000, TransferRate = 115200)]
    public class UpdateBoxMainboard : UpdateBoxComponents
    {
        /// <summary>
        /// Bootloader on the adapter that Connect chose, or null when no adapter answered.
        /// </summary>
        private UpdateBoxBootloader _updateBoxBootloader;
        /// <summary>
        /// Set only after a successful flash; while it is true, IsConnected skips the WMI query.
        /// </summary>
        private bool _hasUpdated;

        public bool IsConnected
        {
            get
            {
                return SearchByDeviceId();
            }
        }

        public UpdateBoxMainboard()
        {
            Priority = 0;
            // Description holds the resource name produced by nameof, not the resource text.
            Descriptors[0] = new ComponentProcessDescriptor
            {
                Image = Resources.UpdateBoxMainboard_1,
                Description = nameof(Resources.UpdateBoxDeviceMainboardDescription1)
            };
            
            Descriptors[1] = new ComponentProcessDescriptor
            {
                Image = Resources.UpdateBoxMainboard_2,
                Description = nameof(Resources.UpdateBoxDeviceMainboardDescription2)
            };
        }

        public override Task<UpdateResult> UpdateAsync(UpdateContext context)
        {
            return Task.Run(() =>
            {
                // The name selects this board's firmware component below and appears in the log
                // messages.
                context.ComponentNameReference = nameof(UpdateBoxMainboard);
                var logger = ServiceLocator.Current.GetInstance<ILogger>();

                _hasUpdated = false;

                Connect(context);

                // Connect keeps a bootloader only for an adapter that passed, so this test catches
                // every failed connection.
                if (_updateBoxBootloader == null || (_updateBoxBootloader != null && !_updateBoxBootloader.IsConnected))
                {
                    DataAdapter?.Dispose();
                    logger.WriteLine(LogLevel.Error, $"Connecting {context.ComponentNameReference} failed.");
                    context.Progress.Report(new UpdateState());
                    return new UpdateResult { Result = UpdateResultStatus.Failed };
                }

                // First throws InvalidOperationException when the firmware has no component with
                // this name, and that exception faults the returned task.
                var firmware = context.Firmware.Components.First(x => x.Name == context.ComponentNameReference);
                // Only the first text entry is used. A null Data or Text, or an empty list, gives
                // an empty string, so hex is empty and the update fails. Text that is not valid
                // Base64 throws FormatException.
                var hexString = firmware.Data?.Text?.FirstOrDefault();
                var hex = Convert.FromBase64String(hexString ?? string.Empty);

                if (hex.Length == 0)
                {
                    DataAdapter?.Dispose();
                    return new UpdateResult { Result = UpdateResultStatus.Failed };
                }

                var updateBoxHex = new UpdateBoxHexObject(hex);


                // A record with a wrong checksum leaves BufferLength at 0, and nothing is flashed.
                if (updateBoxHex.BufferLength > 0 && _updateBoxBootloader.FlashWrite(updateBoxHex))
                {
                    logger.WriteLine(LogLevel.Error, "Flash written");

                    // Both versions are read again after flashing. Their results are not checked
                    // and do not change the outcome.
                    _updateBoxBootloader.ReadBootloaderVersion();
                    _updateBoxBootloader.ReadTargetFirmwareVersion();

                    _hasUpdated = true;

                    return new UpdateResult { Result = UpdateResultStatus.Passed };
                }
                DataAdapter?.Dispose();
                logger.WriteLine(LogLevel.Error, $"Updating {context.ComponentNameReference} failed.");
                context.Progress.Report(new UpdateState());
                return new UpdateResult { Result = UpdateResultStatus.Failed };

            });
        }
        
        /// <summary>
        /// Returns true when any Win32_PnPEntity has a DeviceID containing the fixed VID/PID
        /// string. Each call runs a fresh WMI query.
        /// </summary>
        private bool SearchByDeviceId()
        {
            if (_hasUpdated)
            {
                return true;
            }


            var myScope = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_PnPEntity");
            var names = new string[0];

            foreach (var baseObject in myScope.Get())
            {
                foreach (PropertyData pd in baseObject.Properties)
                {
                    if (baseObject["DeviceID"] != null && baseObject["DeviceID"].ToString().Contains("VID_0403+PID_6001"))
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Tries the adapters in order: open, create a bootloader on it, handshake, then read both
        /// versions. The first adapter that passes every step becomes DataAdapter and stays open,
        /// and each adapter that fails is closed. A refused target-version read also rejects an
        /// adapter.
        /// </summary>
        private void Connect(UpdateContext context)
        {
            context.Progress.Report(new UpdateState { IsConnecting = true });
            
            foreach (var dataAdapter in context.DataAdapters)
            {
                try
                {
                    dataAdapter.Open();
                    _updateBoxBootloader = new UpdateBoxBootloader(dataAdapter, context.Progress);
                    // The adapter is already open here, so the bootloader's Connect only sends the
                    // autobaud bytes and waits for the identifier.
                    _updateBoxBootloader.Connect();
                    
                    if (_updateBoxBootloader.IsConnected && _updateBoxBootloader.ReadBootloaderVersion() && _updateBoxBootloader.ReadTargetFirmwareVersion())
                    {
                        DataAdapter = dataAdapter;
                        return;
                    }

                    dataAdapter.Close();
                }
                catch (Exception e)
                {
                    // Any exception, such as a read error other than a timeout during the
                    // handshake, closes this adapter and moves on to the next.
                    dataAdapter.Close();
                    ServiceLocator.Current.GetInstance<ILogger>().WriteLine(LogLevel.Debug, $"Connecting {context.ComponentNameReference} failed on an adapter.", e);
                }
            }

            // No adapter answered, so no bootloader of a failed adapter is kept.
            _updateBoxBootloader = null;
        }
    }
}
