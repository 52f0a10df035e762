/*
 * Logging contract: Write and WriteLine take a LogLevel of Debug, Info or Error with a character,
 * a message, or a message and exception.
 */
using System;

namespace UpdateManager.Services.Logger
{
    public enum LogLevel
    {
        Debug,
        Info,
        Error
    }

    public interface ILogger
    {
        void Write(LogLevel level, char symbol);

        void Write(LogLevel level, string message);

        void WriteLine(LogLevel level, string message);

        void WriteLine(LogLevel level, string message, Exception exception);
    }
}
