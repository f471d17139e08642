using System;
using syraRio.DataItems;

namespace syraRio.Protocol.Commands
{
    /// <summary>
    /// Command: FAILURE_HARDWARE
    /// </summary>
	[CommandLabel("FAILURE_HARDWARE"), Unsolicited]
	public class CmdFailureHardware : AbstractCommand<CmdFailureHardware>, ICommand
    {
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public FailureHardwareItem Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdFailureHardware" /> class.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="description">The description.</param>
        public CmdFailureHardware(DateTime timestamp, string description)
        {
            // The timestamp and description are wrapped once here; Execute adds this same item to
            // the state.
            Data = new FailureHardwareItem(timestamp, description);
        }

        /// <summary>
        /// Executes the command. Updates device state accordingly.
        /// </summary>
        /// <param name="state">The state.</param>
        public void Execute(ITrackerState state)
        {
            // Appends and never deduplicates, so a repeated hardware failure shows up twice.
            state.FailureHardware.Add(Data);
        }
    }
}
