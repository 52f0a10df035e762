/*
 * Defines the data passed through a component update: UpdateState for progress reports,
 * UpdateResult for the outcome and any exception, ComponentProcessDescriptor for image-and-text
 * steps, and UpdateContext, which bundles the firmware, progress sink and data adapters handed to
 * UpdateAsync.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using RawDiskLib;
using UpdateManager.Data;
using UpdateManager.Data.Adapter;
using UpdateManager.Properties;
using UpdateManager.Services.Logger;

namespace UpdateManager.Services.Devices
{
    public class UpdateState
    {
        public bool IsPowerOnDevice { get; set; }
        public bool IsConnecting { get; set; }
        public int Progress { get; set; }
    }

    public class UpdateResult
    {
        public UpdateResultStatus Result { get; set; }
        public Exception ThrownException { get; set; }
    }

    public class ComponentProcessDescriptor
    {
        public Image Image { get; set; }
        public string Description { get; set; }
    }

    public class UpdateContext
    {
        /// <summary>
        /// Private setter: after construction only setRsFirmware can replace the firmware.
        /// </summary>
        public Firmware Firmware { get; private set; }
        public IProgress<UpdateState> Progress { get; }
        public string ComponentNameReference { get; set; }
        public IEnumerable<DataAdapterBase> DataAdapters { get; set; }
        
        public UpdateContext(Firmware firmware, IProgress<UpdateState> progress, IEnumerable<DataAdapterBase> dataAdapters)
        {
            Firmware = firmware;
            Progress = progress;
            DataAdapters = dataAdapters;
        }

        /// <summary>
        /// Swaps in the new firmware only when both it and the current firmware name
        /// RsScaleR1Device, and returns whether it did; the current Firmware must not be null.
        /// </summary>
        public bool setRsFirmware(Firmware firmware)
        {
            if (firmware.Device == "RsScaleR1Device" && Firmware.Device == "RsScaleR1Device")
            {
                Firmware = firmware;
                return true;
            }
            else return false;
        }
    }
}
