using System;

namespace syraRio.Protocol.Commands
{
    /// <summary>
    /// Command: VERSION
    /// </summary>
	[CommandLabel("VERSION")]
	public class CmdVersion : AbstractCommand<CmdVersion>, ICommand
    {
        /// <summary>
        /// Gets or sets the protocol version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
		public string Version { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdVersion" /> class.
        /// </summary>
        /// <param name="version">The protocol version.</param>
		public CmdVersion(string version)
		{
			// Stored as text with no parsing, so any version string is accepted.
			Version = version;
		}

        /// <summary>
        /// Executes the command. Updates device state accordingly.
        /// </summary>
        /// <param name="state">The state.</param>
		public void Execute(ITrackerState state)
		{
			// Overwrites the version on every VERSION message; the last one received wins.
			state.ProtocolVersion = Version;
		}
	}
}
