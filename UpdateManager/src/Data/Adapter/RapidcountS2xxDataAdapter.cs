using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using UpdateManager.Data.Protocols;

namespace UpdateManager.Data.Adapter
{
    /// <summary>
    /// The data adapter for the S2xx counting components.
    /// </summary>
    public class RapidcountS2xxDataAdapter : DataAdapterBase
    {
        private ProcessStartInfo _processStartInfo;

        /// <summary>
        /// Gets the start information of the interop process.
        /// </summary>
        /// <value>The start information of the interop process.</value>
        public ProcessStartInfo InteropProcessStartInfo
        {
            get
            {
                if(_processStartInfo == null)
                {
                    // The start info is created once and cached, so changes a caller makes
                    // persist. The relative file name is resolved only when the process starts.
                    _processStartInfo = new ProcessStartInfo("S225275_Interop.exe");
                }
                return _processStartInfo;
            }
        }

        /// <summary>
        /// This adapter does no byte I/O. Every member except Open and InteropProcessStartInfo
        /// throws NotSupportedException, so generic read, write or state code must not be used with
        /// it.
        /// </summary>
        public override bool IsOpen { get { throw new System.NotSupportedException(); } }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public override void Close()
        {
            // Close also throws, so code that closes every adapter in turn would stop at this one.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Opens the connection.
        /// </summary>
        public override void Open()
        {
        }

        /// <summary>
        /// Reads from serial port asynchronous.
        /// </summary>
        /// <param name="length">Length of the data.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Task&lt;System.Byte[]&gt;.</returns>
        public override Task<byte[]> Read(int length, CancellationToken cancellationToken)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Reads a single byte synchronous
        /// </summary>
        /// <returns>System.Int32.</returns>
        public override int ReadByteSync()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Reads the line synchronous.
        /// </summary>
        /// <returns>System.String.</returns>
        public override string ReadLineSync()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Writes the asynchronous.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>Task.</returns>
        public override Task Write(byte[] buffer, CancellationToken cancellationToken)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Writes the synchronous.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        public override void WriteSync(byte[] buffer)
        {
            throw new System.NotSupportedException();
        }
    }
}
