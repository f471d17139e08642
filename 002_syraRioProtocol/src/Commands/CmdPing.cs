using System;

namespace syraRio.Protocol.Commands
{
    /// <summary>
    /// Command: PING
    /// </summary>
    [CommandLabel("PING"), Unsolicited]
    public class CmdPing : AbstractCommand<CmdPing>, ICommand, IRequest
    {
        #region ICommand Members

        /// <summary>
        /// Executes the command. Updates device state accordingly.
        /// </summary>
        /// <param name="state">The state.</param>
        public void Execute(ITrackerState state) {
            // Records local receive time, not device time, because PING carries no timestamp.
            state.LatestPing = DateTime.Now;
        }

        #endregion

        #region IRequest Members

        /// <summary>
        /// Determines whether the specified command is the expected response to the request.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <returns>
        /// True if command is expected response. False otherwise.
        /// </returns>
        public bool IsExpectedResponse(ICommand cmd)
        {
            // Counts as answered only when there is no response command, since nothing is sent
            // back to a ping.
            return cmd == null; // Ping is unsolicited, so having no responses sent, hence null
        }

        #endregion

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Returns the bare label without the newline that Format adds to request lines.
            return "PING";
        }
    }
}
