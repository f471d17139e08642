using System;
using System.Collections.ObjectModel;
using syraRio.DataItems;
using syraRio.Utils;

namespace syraRio.Protocol
{
    /// <summary>
    /// Tracker state, as seen from the Commands.
    /// </summary>
    public interface ITrackerState
    {
        /// <summary>
        /// Gets or sets the protocol version.
        /// </summary>
        /// <value>
        /// The protocol version.
        /// </value>
        string ProtocolVersion { get; set; }
		
        /// <summary>
        /// Gets or sets the current navigation.
        /// </summary>
        /// <value>
        /// The current navigation.
        /// </value>
        Navigation CurrentNav { get; set; }

        /// <summary>
        /// Gets or sets the latest ping.
        /// </summary>
        /// <value>
        /// The latest ping.
        /// </value>
        DateTime LatestPing { get; set; }

		/// <summary>
		/// Gets or sets the device channels.
		/// </summary>
		/// <value>
		/// The channels.
		/// </value>
        ObservableKeyedCollection<string, DeviceChannel> Channels { get; set; }

        /// <summary>
        /// Gets or sets the device paramters.
        /// </summary>
        /// <value>
        /// The parameters.
        /// </value>
        ObservableKeyedCollection<string, StringRecord> Params { get; set; }

        /// <summary>
        /// Gets or sets the cookies.
        /// </summary>
        /// <value>
        /// The cookies.
        /// </value>
        ObservableKeyedCollection<string, StringRecord> Cookies { get; set; }

        /// <summary>
        /// Gets or sets the log items.
        /// </summary>
        /// <value>
        /// The log items.
        /// </value>
        ObservableCollection<LogItem> Logs { get; set; }

        /// <summary>
        /// Gets or sets the failure channel items.
        /// </summary>
        /// <value>
        /// The failure channels.
        /// </value>
        ObservableCollection<FailureChannelItem> FailureChannels { get; set; }

        /// <summary>
        /// Gets or sets the failure hardware items.
        /// </summary>
        /// <value>
        /// The failure hardware.
        /// </value>
        ObservableCollection<FailureHardwareItem> FailureHardware { get; set; }

        /// <summary>
        /// Gets or sets the failure request items.
        /// </summary>
        /// <value>
        /// The failure request.
        /// </value>
        ObservableCollection<FailureRequestItem> FailureRequest { get; set; }
    }
}
