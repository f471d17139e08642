using System;
using syraRio.DataItems;

namespace syraRio.Protocol.Requests
{
    /// <summary>
    /// Request: CHANNEL_SET
    /// </summary>
    public class ReqChannelSet : AbstractRequest
    {
        /// <summary>
        /// Gets or sets the device channel to set.
        /// </summary>
        /// <value>
        /// The device channel.
        /// </value>
        public DeviceChannel ChannelSettings { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReqChannelSet" /> class.
        /// </summary>
        /// <param name="ch">The channel.</param>
        public ReqChannelSet(DeviceChannel ch)
        {
            // Holds a reference to the caller's channel, so changes made to it before ToString
            // show up in the sent line.
            ChannelSettings = ch;
        }

        #region Overrides of AbstractRequest

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        /// <remarks>
        /// Include an ending newline since otherwise the final arguments aren't properly terminated.
        /// </remarks>
        public override string ToString()
        {
            // Field order is CID, distance, running period, stopped period, threshold, snap. Snap
            // is sent as 1 or 0 because a bool would be written as "True" or "False".
            return Format("CHANNEL_SET", ChannelSettings.Cid, ChannelSettings.CheckInDistance, ChannelSettings.CheckInPeriodRunning, ChannelSettings.CheckInPeriodStopped, ChannelSettings.CheckInThreshold, ChannelSettings.CheckInNavigationSnap ? 1 : 0);
        }

        /// <summary>
        /// Determines whether the specified command is the expected response to the request.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <returns>
        ///   <c>true</c> if the specified command is response the the request; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>
        /// This request gets OK or Failure for response.
        /// </remarks>
        public override bool IsExpectedResponse(ICommand cmd)
        {
            // Any command is accepted, because OK or Failure is the only answer.
            return true;
        }

        #endregion
    }
}
