namespace syraRio.Protocol.Commands
{
    /// <summary>
    /// Command: PARAM_VALUE
    /// </summary>
	[CommandLabel("PARAM_VALUE")]
	public class CmdParamValue : AbstractCommand<CmdParamValue>, ICommand
    {
        /// <summary>
        /// Gets or sets the parameter ID.
        /// </summary>
        /// <value>
        /// The PID.
        /// </value>
		public string PID { get; set; }
        
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
		public string Value { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdParamValue" /> class.
        /// </summary>
        /// <param name="pid">The parameter ID.</param>
        /// <param name="val">The parameter value.</param>
		public CmdParamValue(string pid, string val)
        {
            PID = pid;
            Value = val;
        }

        /// <summary>
        /// Executes the command. Updates device state accordingly.
        /// </summary>
        /// <param name="state">The state.</param>
        public void Execute(ITrackerState state)
        {
			// Writes into an existing parameter entry only; no entry is created for an unknown
			// PID.
			state.Params[PID].Value = Value;
        }
    }
}
