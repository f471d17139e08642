using System;
using syraRio.DataItems;

namespace syraRio.Protocol.Commands
{
    /// <summary>
    /// Command: FAILURE_CHANNEL
    /// </summary>
	[Unsolicited, CommandLabel("FAILURE_CHANNEL")]
	public class CmdFailureChannel : AbstractCommand<CmdFailureChannel>, ICommand
    {
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
		public FailureChannelItem Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdFailureChannel" /> class.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="cid">The cid.</param>
        /// <param name="description">The description.</param>
        public CmdFailureChannel(DateTime timestamp, string cid, string description)
	    {
            // The timestamp, CID and description are packed into one item when the command is
            // built, and Execute adds that same item.
            Data = new FailureChannelItem(timestamp, cid, description);
        }

        /// <summary>
        /// Executes the command. Updates device state accordingly.
        /// </summary>
        /// <param name="state">The state.</param>
	    public void Execute(ITrackerState state)
        {
            // Appends and never deduplicates, so receiving the same failure twice adds it twice.
            state.FailureChannels.Add(Data);
        }
    }
}
