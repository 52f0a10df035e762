using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UpdateManager.Data.Adapter;

namespace UpdateManager.Tests.Devices
{
    /// <summary>
    /// A data adapter whose far end is a script: every write is handed to the script, and the
    /// bytes it answers are what later reads return. Synchronous reads time out when nothing is
    /// there, as a serial port does.
    /// </summary>
    internal sealed class ScriptedAdapter : DataAdapterBase
    {
        private readonly Func<byte[], IEnumerable<byte>> _device;
        private readonly Queue<byte> _answers = new Queue<byte>();
        private bool _open;

        /// <param name="greeting">What the far end sends before anything is written to it.</param>
        public ScriptedAdapter(Func<byte[], IEnumerable<byte>> device, params byte[] greeting)
        {
            _device = device;
            foreach (var b in greeting)
                _answers.Enqueue(b);
        }

        public List<byte[]> Written { get; } = new List<byte[]>();

        public override bool IsOpen => _open;

        public override void Open() => _open = true;

        public override void Close() => _open = false;

        public override void Dispose() => Close();

        public override async Task<byte[]> Read(int length, CancellationToken cancellationToken)
        {
            while (true)
            {
                lock (_answers)
                {
                    if (_answers.Count >= length)
                        return Enumerable.Range(0, length).Select(_ => _answers.Dequeue()).ToArray();
                }
                await Task.Delay(1, cancellationToken);
            }
        }

        public override int ReadByteSync()
        {
            lock (_answers)
            {
                if (_answers.Count == 0)
                    throw new TimeoutException();
                return _answers.Dequeue();
            }
        }

        public override string ReadLineSync()
        {
            var line = new StringBuilder();
            while (!line.ToString().EndsWith(LineTerminal, StringComparison.Ordinal))
                line.Append((char)ReadByteSync());
            return line.ToString();
        }

        public override Task Write(byte[] buffer, CancellationToken cancellationToken)
        {
            WriteSync(buffer);
            return Task.CompletedTask;
        }

        public override void WriteSync(byte[] buffer)
        {
            Written.Add(buffer);
            var answer = _device(buffer)?.ToArray() ?? new byte[0];
            lock (_answers)
                foreach (var b in answer)
                    _answers.Enqueue(b);
        }
    }
}
