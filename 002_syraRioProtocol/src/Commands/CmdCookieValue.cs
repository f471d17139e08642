namespace syraRio.Protocol.Commands
{
    /// <summary>
    /// Command: COOKIE_VALUE
    /// </summary>
	[CommandLabel("COOKIE_VALUE")]
	public class CmdCookieValue : AbstractCommand<CmdCookieValue>, ICommand
    {
        /// <summary>
        /// Gets or sets the cookie ID.
        /// </summary>
        /// <value>
        /// The CUID.
        /// </value>
		public string CUID { get; set; }
        
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
		public string Cookie { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdCookieValue" /> class.
        /// </summary>
        /// <param name="cuid">The cookie ID.</param>
        /// <param name="cookie">The cookie value.</param>
		public CmdCookieValue(string cuid, string cookie)
		{
			CUID = cuid;
			Cookie = cookie;
		}

        /// <summary>
        /// Executes the command. Updates device state accordingly.
        /// </summary>
        /// <param name="state">The state.</param>
        public void Execute(ITrackerState state)
        {
			// Overwrites the value of a cookie that is already in Cookies; no entry is created for
			// an unknown CUID.
			state.Cookies[CUID].Value = Cookie;
        }
    }
}
