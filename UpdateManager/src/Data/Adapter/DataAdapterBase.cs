using System;
using System.Threading;
using System.Threading.Tasks;

namespace UpdateManager.Data.Adapter
{
    /// <summary>
    /// The connection a component talks to its board through: reads and writes that end when
    /// their token is cancelled, and synchronous reads and writes bound by the adapter's timeouts.
    /// </summary>
    public abstract class DataAdapterBase : IDisposable
    {
        public abstract bool IsOpen { get; }

        /// <summary>
        /// The text that ends a line for ReadLineSync.
        /// </summary>
        public virtual string LineTerminal { get; set; } = "\n";

        public abstract void Open();

        public abstract void Close();

        /// <summary>
        /// Reads exactly length bytes; throws OperationCanceledException when the token is
        /// cancelled first.
        /// </summary>
        public abstract Task<byte[]> Read(int length, CancellationToken cancellationToken);

        public abstract int ReadByteSync();

        public abstract string ReadLineSync();

        public abstract Task Write(byte[] buffer, CancellationToken cancellationToken);

        public abstract void WriteSync(byte[] buffer);

        public virtual void Dispose()
        {
        }
    }
}
