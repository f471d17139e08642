using System;
using System.Linq;
using syraRio.DataItems;

namespace syraRio.Protocol.Commands
{
    /// <summary>
    /// Command: CHANNEL_VALUE
    /// </summary>
	[CommandLabel("CHANNEL_VALUE")]
	public class CmdChannelValue : AbstractCommand<CmdChannelValue>, ICommand
    {
        /// <summary>
        /// Gets or sets the device channel.
        /// </summary>
        /// <value>
        /// The device channel.
        /// </value>
		public DeviceChannel Channel { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdChannelValue" /> class.
        /// </summary>
		public CmdChannelValue()
		{
			// Leaves Channel null; Execute dereferences Channel, so an instance built this way
			// must have Channel set before it is executed.
			;
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdChannelValue" /> class.
        /// </summary>
        /// <param name="cid">The channel ID.</param>
        /// <param name="distanceTrh">The distance threshold in km.</param>
        /// <param name="periodRunning">The period when vehicle is running in hours.</param>
        /// <param name="periodStopped">The period when vehicle is stopped.</param>
        /// <param name="valueTrh">The value threshold in engineering units.</param>
        /// <param name="navigationSnap">if set to <c>true</c> then navigation snap-in is enabled.</param>
        public CmdChannelValue(string cid, double distanceTrh, double periodRunning, double periodStopped, double valueTrh, bool navigationSnap)
        {
            // A new DeviceChannel carries the check-in settings; Execute either adds this object
            // or copies its description onto the channel already known.
            Channel = new DeviceChannel(cid);
            Channel.CheckInDistance = distanceTrh;
            Channel.CheckInPeriodRunning = periodRunning;
            Channel.CheckInPeriodStopped = periodStopped;
            Channel.CheckInThreshold = valueTrh;
            Channel.CheckInNavigationSnap = navigationSnap;
        }

        /// <summary>
        /// Executes the command. Updates device state accordingly.
        /// </summary>
        /// <param name="State">The state.</param>
        public void Execute(ITrackerState State)
		{
			// A known CID keeps its existing channel object, so anything holding a reference to it
			// sees the update; only unknown CIDs add this instance.
			if (!State.Channels.Contains(this.Channel.Cid))
				State.Channels.Add(this.Channel);
			else
			{
				var ch = State.Channels[this.Channel.Cid];
                // Copies the description onto the existing channel instead of replacing it, so the
                // existing object stays in the collection.
                ch.UpdateDescription(this.Channel);
			}
		}
    }
}
