namespace syraRio.Protocol.Commands
{
    /// <summary>
    /// Command: AUTH
    /// </summary>
    [CommandLabel("ID")]
    public class CmdAuth : AbstractCommand<CmdAuth>, ICommand
    {
        /// <summary>
        /// Gets or sets the UID - device unique identification string.
        /// </summary>
        /// <value>
        /// The UID.
        /// </value>
        public string UID { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdAuth" /> class.
        /// </summary>
        /// <param name="uid">The UID.</param>
        public CmdAuth(string uid)
        {
            this.UID = uid;
        }

        #region ICommand Members

        /// <summary>
        /// Executes the command. Updates device state accordingly.
        /// </summary>
        /// <param name="state">The state.</param>
        public void Execute(ITrackerState state)
        {
			// Writes into the existing "DEVICE_ID" parameter entry; it does not add one, so that
			// entry has to be in Params before an ID message is executed.
			state.Params["DEVICE_ID"].Value = UID;
        }

        #endregion
    }
}
