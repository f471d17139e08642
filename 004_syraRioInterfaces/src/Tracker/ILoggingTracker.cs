using System;
namespace syraRio.Interfaces.Tracker
{
    /// <summary>
    /// A tracking device that is able to send log messages.
    /// </summary>
    public interface ILoggingTracker
    {
        /// <summary>
        /// Store a log message.
        /// </summary>
        /// <param name="timestamp">When the log message was created.</param>
        /// <param name="message">The contents of the note.</param>
        void StoreLog(DateTime timestamp, string message);

        /// <summary>
        /// Relay a message about a request failing.
        /// </summary>
        /// <param name="timestamp">When the request failed.</param>
        /// <param name="message">A message describing the failure.</param>
        /// <param name="request">The request that failed.</param>
        void StoreRequestFailure(DateTime timestamp, string message, string request);

        /// <summary>
        /// Relay a report from a CPU of a channel failure.
        /// </summary>
        /// <param name="timestamp">When the channel failed.</param>
        /// <param name="message">A message describing the failure.</param>
        /// <param name="CID">The ID of the channel that failed.</param>
        void StoreChannelFailure(DateTime timestamp, string message, string CID);

        /// <summary>
        /// Relay a hardware related failure.
        /// </summary>
        /// <param name="timestamp">When the failure occured.</param>
        /// <param name="message">A message describing the failure.</param>
        void StoreHardwareFailure(DateTime timestamp, string message);
    }
}
