/*
 * Wraps one SerialPort. LineTerminal is the port's NewLine, and the synchronous calls go straight
 * to the port, so they obey its ReadTimeout and WriteTimeout. The async Read polls the port on a
 * thread-pool task until the requested count has arrived or the token is cancelled.
 */
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;

namespace UpdateManager.Data.Adapter
{
    /// <summary>
    /// A data adapter over one serial port, with the port's baud rate and timeouts.
    /// </summary>
    public class Rs232DataAdapter : DataAdapterBase
    {
        private readonly SerialPort _serialPort;

        /// <summary>
        /// The adapter takes ownership of the port, and Dispose disposes it.
        /// </summary>
        public Rs232DataAdapter(SerialPort serialPort)
        {
            _serialPort = serialPort;
        }

        public string PortName => _serialPort.PortName;

        public override bool IsOpen => _serialPort.IsOpen;

        public override string LineTerminal
        {
            get { return _serialPort.NewLine; }
            set { _serialPort.NewLine = value; }
        }

        /// <summary>
        /// Open and Close check IsOpen first, so repeated calls do nothing instead of throwing.
        /// </summary>
        public override void Open()
        {
            if (!_serialPort.IsOpen)
                _serialPort.Open();
        }

        public override void Close()
        {
            if (_serialPort.IsOpen)
                _serialPort.Close();
        }

        public override Task<byte[]> Read(int length, CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
                var buffer = new byte[length];
                var count = 0;
                while (count < length)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    // Sleeping while the buffer is empty keeps the loop from spinning and rechecks
                    // the token about every millisecond, so a read can only be cancelled between
                    // these waits.
                    if (_serialPort.BytesToRead == 0)
                    {
                        Thread.Sleep(1);
                        continue;
                    }
                    // SerialPort.Read may return fewer bytes than asked for; if it returns 4 of
                    // 10, the next pass asks for 6 bytes at offset 4.
                    count += _serialPort.Read(buffer, count, length - count);
                }
                return buffer;
            }, cancellationToken);
        }

        public override int ReadByteSync()
        {
            return _serialPort.ReadByte();
        }

        public override string ReadLineSync()
        {
            return _serialPort.ReadLine();
        }

        public override Task Write(byte[] buffer, CancellationToken cancellationToken)
        {
            // The token only keeps the task from starting; a write that is already under way runs
            // until it finishes or hits the port's write timeout.
            return Task.Run(() => _serialPort.Write(buffer, 0, buffer.Length), cancellationToken);
        }

        public override void WriteSync(byte[] buffer)
        {
            _serialPort.Write(buffer, 0, buffer.Length);
        }

        public override void Dispose()
        {
            _serialPort.Dispose();
        }
    }
}
