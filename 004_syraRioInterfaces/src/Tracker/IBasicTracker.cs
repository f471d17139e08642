using System;

namespace syraRio.Interfaces.Tracker
{
    /// <summary>
    /// A tracking device that communicates current navigation status along with channel values and
    /// some global configuration parameters.
    /// </summary>
    public interface IBasicTracker
    {
        /// <summary>
        /// Store a navigation status update.
        /// </summary>
        /// <param name="timestamp">The time when the status update was generated (GPS time).</param>
        /// <param name="latitude">Current latitude, in degrees.</param>
        /// <param name="longitude">Current longitude, in degrees.</param>
        /// <param name="velocity">Current velocity along the estimated heading.</param>
        /// <param name="accuracy">An indication of the current accuracy of the position estimate.</param>
        /// <param name="heading">The estimated heading.</param>
        /// <param name="altitude">The current altitude.</param>
        void StoreNavigation(DateTime timestamp, double latitude, double longitude, double velocity, double accuracy, double heading, double altitude);

        
        /// <summary>
        /// Store a new scalar value from one of the tracker's channels.
        /// </summary>
        /// <param name="timestamp">The time of the update (GPS time).</param>
        /// <param name="CID">The channel ID.</param>
        /// <param name="value">The value that was read from the channel.</param>
        void StoreChannelValue(DateTime timestamp, string CID, double value);
        

        /// <summary>
        /// Store the value of a global configuration parameter.
        /// </summary>
        /// <param name="PID">The parameter ID.</param>
        /// <param name="value">The value of the parameter.</param>
        void StoreParameterValue(string PID, string value);
    }
}
