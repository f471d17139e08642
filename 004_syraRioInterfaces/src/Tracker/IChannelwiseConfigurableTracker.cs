namespace syraRio.Interfaces.Tracker
{
    /// <summary>
    /// A tracking device that supports channel-wise configuration parameters, with standard-based
    /// parameters that can be understood without proprietary information.
    /// </summary>
    public interface IChannelwiseConfigurableTracker
    {
        /// <summary>
        /// Store the value of a channel configuration parameter.
        /// </summary>
        /// <param name="CID">The channel ID.</param>
        /// <param name="CPID">The parameter ID.</param>
        /// <param name="value">The value of the the parameter.</param>
        void StoreChannelParameterValue(string CID, string CPID, string value);
        

        /// <summary>
        /// Store raw data from one of the tracker's channels.
        /// </summary>
        /// <param name="CID">The ID of the channel that generated the data.</param>
        /// <param name="data">The raw data.</param>
        void StoreRawChannelData(string CID, byte[] data);
    }
}
