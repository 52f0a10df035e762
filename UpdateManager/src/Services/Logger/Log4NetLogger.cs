/*
 * Routes log calls to log4net. The constructor loads settings from log4net-config.xml, resolved
 * against the current working directory, and keeps watching that file so edits apply while
 * running. It then takes the logger whose name is the empty string. Write forwards to WriteLine,
 * so even a single char becomes its own complete entry. Each WriteLine maps LogLevel onto Info,
 * Error or Debug, and a level matching none of the three checks writes nothing.
 */
using System;
using System.IO;
using System.Windows.Controls;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;

namespace UpdateManager.Services.Logger
{
    public class Log4NetLogger : ILogger
    {
        #region Fields

        private readonly ILog _logger;

        #endregion Fields

        #region Constructors

        public Log4NetLogger()
        {
            XmlConfigurator.ConfigureAndWatch(new FileInfo("log4net-config.xml"));
            _logger = LogManager.GetLogger(string.Empty);
        }
        #endregion Constructors

        #region Methods

        public void Write(LogLevel level, char symbol)
        {
            Write(level, symbol.ToString());
        }

        public void Write(LogLevel level, string message)
        {
            WriteLine(level, message);
        }

        public void WriteLine(LogLevel level, string message)
        {
            // The checks are independent ifs rather than else-ifs, but a level equals only one
            // value, so at most one log4net call runs.
            if (level == LogLevel.Info)
                _logger.Info(message);

            if (level == LogLevel.Error)
                _logger.Error(message);

            if (level == LogLevel.Debug)
                _logger.Debug(message);
        }

        public void WriteLine(LogLevel level, string message, Exception exception)
        {
            if (level == LogLevel.Info)
                _logger.Info(message, exception);

            if (level == LogLevel.Error)
                _logger.Error(message, exception);

            if (level == LogLevel.Debug)
                _logger.Debug(message, exception);
        }

        #endregion Methods
    }
}
