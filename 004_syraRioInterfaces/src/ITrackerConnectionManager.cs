using System;
using System.Collections.Generic;

namespace syraRio.Interfaces
{
    /// <summary>
    /// Something that allows the creation of connections to trackers.
    /// </summary>
    public interface ITrackerConnectionManager
    {
        /// <summary>
        /// A collection of the IDs of all available trackers.
        /// </summary>
        IEnumerable<string> AvailableTrackers { get;  }

        /// <summary>
        /// Raised when a tracker becomes available to make a connection (i.e. the IDs has been set up).
        /// </summary>
        event EventHandler<TrackerConnectionEventArgs> TrackerAttached;

        /// <summary>
        /// Raised when a tracker is no longer available (i.e. that cELL is no longer monitoring).
        /// </summary>
        event EventHandler<TrackerConnectionEventArgs> TrackerDetached;

        /// <summary>
        /// Create a connection to a tracker.
        /// </summary>
        /// <param name="ConnectionID">The ID of the tracker to open a connection to.</param>
        /// <returns>An open connection to the tracker.</returns>
        ITrackerConnection Connect(string ConnectionID);
    }
}
