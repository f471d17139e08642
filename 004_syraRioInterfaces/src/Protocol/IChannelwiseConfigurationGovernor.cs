namespace syraRio.Interfaces.Protocol
{
    /// <summary>
    /// A tracking device that has channel-wise configurable parameters.
    /// </summary>
    public interface IChannelwiseConfigurationGovernor
    {
        /// <summary>
        /// Ask the tracker for the value of a parameter associated with one of its channels.
        /// </summary>
        /// <param name="CID">The ID of the channel.</param>
        /// <param name="CPID">The ID of the parameter.</param>
        void RequestChannelParameterValue(string CID, string CPID);

        /// <summary>
        /// Set a new parameter on one of the tracker's channels.
        /// </summary>
        /// <param name="CID">The ID of the channel.</param>
        /// <param name="CPID">The ID of the parameter.</param>
        /// <param name="value">The value to set.</param>
        void SetChannelParameterValue(string CID, string CPID, string value);
    }
}
