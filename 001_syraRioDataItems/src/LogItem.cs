/*
 * Pairs a log message with its timestamp, set through the constructor or the properties.
 */
using System;

namespace syraRio.DataItems
{
    [Serializable]
    public class LogItem
    {
        public DateTime Timestamp { get; set; }
        public string Message { get; set; }

        public LogItem()
        {
        }

        public LogItem(DateTime timestamp, string message)
        {
            Timestamp = timestamp;
            Message = message;
        }
    }
}
