using System;
using syraRio.DataItems;

namespace syraRio.Protocol.Commands
{
    /// <summary>
    /// Command: LOG
    /// </summary>
	[CommandLabel("LOG"), Unsolicited]
	public class CmdLog : AbstractCommand<CmdLog>, ICommand
    {
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
		public LogItem Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdLog" /> class.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="message">The message.</param>
        public CmdLog(DateTime timestamp, string message)
	    {
            // Wraps the device time and text once; Execute adds this same item.
            Data = new LogItem(timestamp, message);
        }

        /// <summary>
        /// Executes the command. Updates device state accordingly.
        /// </summary>
        /// <param name="state">The state.</param>
        public void Execute(ITrackerState state)
        {
			// Appends every log message in the order received, with no deduplication.
			state.Logs.Add(Data);
        }
    }
}
