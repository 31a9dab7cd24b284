/*
 * Pairs the text of a log message with a severity of info, warning or error.
 */
namespace InControl
{
    public struct LogMessage
    {
        public string text;
        public LogMessageType type;
    }

    public enum LogMessageType
    {
        Info = 0,
        Warning = 1,
        Error = 2,
    }
}
