/*
 * Implements the logger interface with methods that produce no output: every Write and WriteLine
 * overload returns without acting. The char overload forwards to the string overload with an empty
 * message, so the symbol is discarded, and the two format constants are never read by these
 * methods.
 */
using System;
namespace UpdateManager.Services.Logger
{
    public class DebugLogger : ILogger
    {
        #region Fields

        private const string FormatSimple = "{0} {1}\t{2}";
        private const string FormatException = "{0} {1}\t{2} (Excpetion: \"{3}\", Message: \"{4}\")";

        #endregion Fields

        #region Methods

        public void Write(LogLevel level, char symbol)
        {
            Write(level, string.Empty);
        }

        public void Write(LogLevel level, string message)
        {
            
        }

        public void WriteLine(LogLevel level, string message)
        {
           
        }

        public void WriteLine(LogLevel level, string message, Exception exception)
        {
            if (exception != null)
            {
            }
        }

        #endregion Methods
    }
}
