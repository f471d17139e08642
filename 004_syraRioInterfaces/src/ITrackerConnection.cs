using System;

namespace syraRio.Interfaces
{
    /// <summary>
    /// An open connection to a tracker.
    /// </summary>
    public interface ITrackerConnection : IBidirectionalCommunication<RawDataEventArgs>, IDisposable
    {
        /// <summary>
        /// The unique ID of this connection.
        /// </summary>
        string ConnectionID { get; }

        /// <summary>
        /// Terminate the connection.
        /// </summary>
        void Disconnect();

        /// <summary>
        /// Raised when a communication error has occurred.
        /// </summary>
        event EventHandler<ErrorEventArgs> ErrorOccurred;

        /// <summary>
        /// Raised when the connection is broken.
        /// </summary>
        event EventHandler<TrackerConnectionEventArgs> Disconnected;
    }
}
