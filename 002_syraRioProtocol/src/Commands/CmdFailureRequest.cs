using System;
using syraRio.DataItems;

namespace syraRio.Protocol.Commands
{
    /// <summary>
    /// Command: FAILURE_REQUEST
    /// </summary>
	[CommandLabel("FAILURE_REQUEST"), Unsolicited]
	public class CmdFailureRequest : AbstractCommand<CmdFailureRequest>, ICommand
    {
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public FailureRequestItem Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdFailureRequest" /> class.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="requestText">The request text.</param>
        /// <param name="description">The description.</param>
        public CmdFailureRequest(DateTime timestamp, string requestText, string description)
	    {
            // Keeps the text of the failed request next to the failure description and time.
            Data = new FailureRequestItem(timestamp, requestText, description);
	    }

        /// <summary>
        /// Executes the command. Updates device state accordingly.
        /// </summary>
        /// <param name="state">The state.</param>
        public void Execute(ITrackerState state)
        {
            // Appends and never deduplicates, so each failure message adds one entry.
            state.FailureRequest.Add(Data);
        }
    }
}
