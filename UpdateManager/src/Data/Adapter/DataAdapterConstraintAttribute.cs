using System;

namespace UpdateManager.Data.Adapter
{
    /// <summary>
    /// A custom attribute <see cref="Attribute"/> for constraint between device
    /// instances and data adapter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DataAdapterConstraintAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets the connection.
        /// </summary>
        /// <value>The connection.</value>
        public ConnectionType Connection { get; set; }

        /// <summary>
        /// Gets or sets the transfer rate.
        /// </summary>
        /// <value>The transfer rate.</value>
        public int TransferRate { get; set; }

        /// <summary>
        /// Gets or sets the read timeout.
        /// </summary>
        /// <value>The read timeout.</value>
        public int ReadTimeout { get; set; }

        /// <summary>
        /// Gets or sets the write timeout.
        /// </summary>
        /// <value>The write timeout.</value>
        public int WriteTimeout { get; set; }
    }
}
