using System;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using UpdateManager.Data.Adapter;

namespace UpdateManager.Models
{
    /// <summary>
    /// The serial ports of this computer, kept current while ports come and go, and the one the
    /// user chose.
    /// </summary>
    public class SerialPortSelectionModel
    {
        /// <summary>
        /// The device class of serial and parallel ports.
        /// </summary>
        private static readonly Guid PortsClass = new Guid("4D36E978-E325-11CE-BFC1-08002BE10318");

        private DeviceStateListener _listener;

        public ObservableCollection<Rs232PortRecord> ConnectedPorts { get; } = new ObservableCollection<Rs232PortRecord>();

        public string SelectedPort { get; set; }

        public bool IsListening { get; private set; }

        public void StartPortDetection()
        {
            if (_listener == null)
            {
                _listener = new DeviceStateListener(PortsClass);
                _listener.DeviceChanged += (sender, e) => Application.Current.Dispatcher.Invoke(RefreshPorts);
            }
            else
            {
                _listener.Start();
            }

            IsListening = true;
            RefreshPorts();
        }

        public void StopPortDetection()
        {
            _listener?.Stop();
            IsListening = false;
        }

        public void RefreshPorts()
        {
            ConnectedPorts.Clear();
            foreach (var portName in SerialPort.GetPortNames().OrderBy(x => x))
                ConnectedPorts.Add(new Rs232PortRecord { PortName = portName });
        }
    }
}
