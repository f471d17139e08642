using System;

namespace syraRio.Interfaces
{
    /// <summary>
    /// An event that is raised when a remote party connects to a listening syraRio daemon.
    /// </summary>
    public class TrackerConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// The ID of that remote party.
        /// </summary>
        public string ID { get; protected set; }

        /// <summary>
        /// Constructor using the ID of the remote party.
        /// </summary>
        /// <param name="id">The remote party's ID.</param>
        public TrackerConnectionEventArgs(string id) { ID = id; }
    }
}
