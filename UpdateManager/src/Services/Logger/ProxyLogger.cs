/*
 * Fans each log call out to the loggers passed to the constructor, in array order, skipping null
 * entries on every call. String messages are prefixed with the assembly name in brackets: with
 * name N, message "m" becomes "[N] m". The params array is kept by reference, not copied, so later
 * changes the caller makes to an array it passed are seen here.
 */
using System;
using System.Linq;
using System.Reflection;

namespace UpdateManager.Services.Logger
{
    public class ProxyLogger : ILogger
    {
        #region Fields

        private readonly ILogger[] _loggers;
        private readonly string _assemblyName;

        #endregion Fields

        #region Constructors

        public ProxyLogger(params ILogger[] logger)
        {
            _loggers = logger;
            // GetExecutingAssembly yields the assembly that contains ProxyLogger itself, not the
            // caller's, so the prefix is the same whoever logs.
            _assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
        }
        #endregion Constructors

        #region Methods
        public void Write(LogLevel level, char symbol)
        {
            foreach (var logger in _loggers.Where(logger => logger != null))
            {
                // The char is forwarded as a one-character string without the assembly prefix that
                // the string overloads add.
                logger.Write(level, symbol.ToString());
            }
        }

        public void Write(LogLevel level, string message)
        {
            foreach (var logger in _loggers.Where(logger => logger != null))
            {
                logger.Write(level, string.Format("[{0}] {1}", _assemblyName, message));
            }
        }

        public void WriteLine(LogLevel level, string message)
        {
            foreach (var logger in _loggers.Where(logger => logger != null))
            {
                logger.WriteLine(level, string.Format("[{0}] {1}", _assemblyName, message));
            }
        }

        public void WriteLine(LogLevel level, string message, Exception exception)
        {
            foreach (var logger in _loggers.Where(logger => logger != null))
            {
                logger.WriteLine(level, string.Format("[{0}] {1}", _assemblyName, message), exception);
            }
        }

        #endregion Methods
    }
}
