using System.Collections.Generic;

namespace syraRio.Protocol
{
    /// <summary>
    /// Describes the tracker configuration, as stored in tracker's internal memory.
    /// </summary>
    public class TrackerConfigDescriptor
    {
        /// <summary>
        /// Gets the list of adjustable tracker parameters.
        /// </summary> 
        public IEnumerable<string> Parameters { get; internal set; }

        /// <summary>
        /// Gets the list of single-instanced, multi-indexed channels available on the tracker.
        /// </summary>
        public IEnumerable<ChannelConfigDescriptor> Channels { get; internal set; }

        /// <summary>
        /// Gets the list of supported trigger events.
        /// </summary>
        public IEnumerable<int> Events { get; internal set; }

        /// <summary>
        /// Gets the list of supported actions.
        /// </summary>
        public IEnumerable<int> Actions { get; internal set; }

        /// <summary>
        /// Gets the numbers of available contour channels.
        /// </summary>
        public IEnumerable<int> Contours { get; internal set; }

        /// <summary>
        /// Gets the numbers of available zone channels.
        /// </summary>
        public IEnumerable<int> Zones { get; internal set; }

        /// <summary>
        /// Gets the numbers of available schedule channels.
        /// </summary>
        public IEnumerable<int> Schedules { get; internal set; }
    }
}
