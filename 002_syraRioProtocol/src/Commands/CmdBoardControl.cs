using System;

namespace syraRio.Protocol.Commands
{
    /// <summary>
    /// Cid-value pair helper class.
    /// </summary>
	public class CidValuePair
	{
		/// <summary>
		/// The CID
		/// </summary>
		public string CID;
		/// <summary>
		/// The value
		/// </summary>
		public double Value;

		/// <summary>
		/// Initializes a new instance of the <see cref="CidValuePair" /> class.
		/// </summary>
		/// <param name="cid">The cid.</param>
		/// <param name="value">The value.</param>
		public CidValuePair(string cid, double value)
		{
			CID = cid;
			Value = value;
		}
	}
	
	/// <summary>
	/// Command: BOARD_CONTROL
	/// </summary>
	[Unsolicited, CommandLabel("BC")]
	public class CmdBoardControl : AbstractCommand<CmdBoardControl>, ICommand
    {
        /// <summary>
        /// Gets or sets the timestamp.
        /// </summary>
        /// <value>
        /// The timestamp.
        /// </value>
	    public DateTime Timestamp { get; set; }
        
        /// <summary>
        /// Gets or sets the readout values.
        /// </summary>
        /// <value>
        /// The readout values.
        /// </value>
		public CidValuePair[] Readouts { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdBoardControl" /> class.
        /// </summary>
        /// <param name="timestamp">The board control timestamp.</param>
        /// <param name="readouts">The readout values.</param>
	    public CmdBoardControl(DateTime timestamp, params CidValuePair[] readouts)
	    {
	        Timestamp = timestamp;
	        Readouts = readouts;
	    }

	    #region ICommand Members

        /// <summary>
        /// Executes the command. Updates device state accordingly.
        /// </summary>
        /// <param name="state">The state.</param>
	    public void Execute(ITrackerState state)
        {
			// Every readout in one message gets the same timestamp. Readouts come from a params
			// array, so a message with no pairs changes nothing.
			foreach (var b in Readouts)
			{
				// Looks up an existing channel by CID and never adds one, so channels have to be
				// described (for example by CHANNEL_VALUE) before board readouts for them arrive.
				var channel = state.Channels[b.CID];
				// The raw reading and its time are set together, so LatestUpdate always matches
				// the value last written.
				channel.RawValue = b.Value;
				channel.LatestUpdate = Timestamp;
			}
        }

        #endregion
    }
}
