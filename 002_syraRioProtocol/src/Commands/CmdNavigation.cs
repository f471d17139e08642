using System;
using syraRio.DataItems;

namespace syraRio.Protocol.Commands
{
    /// <summary>
    /// Command: NAV
    /// </summary>
	[CommandLabel("NAV"), Unsolicited]
	public class CmdNavigation : AbstractCommand<CmdNavigation>, ICommand
    {
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
		public Navigation Data { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdNavigation" /> class.
        /// </summary>
        /// <param name="timestamp">The timestamp.</param>
        /// <param name="lat">The latitude (dec. degrees).</param>
        /// <param name="lon">The longitude (dec. degrees).</param>
        /// <param name="vel">The velocity (km/h).</param>
        /// <param name="aux">The auxilliary parameters: <c>(heading(0 = North, 90 = East),</c> <c>HDOP,</c> <c>2 * RMS)</c>.</param>
        public CmdNavigation(DateTime timestamp, double lat, double lon, double vel, params double[] aux)
	    {
		    // Treats a null aux array like an empty one; aux values are positional, so a value
		    // can't be given without the ones before it.
		    int c = (aux == null ? 0 : aux.Length);
		    // A missing value becomes NaN, not 0, since 0 is a valid heading (North). For example,
		    // aux {90} gives heading 90, HDOP NaN and RMS NaN.
		    double h = (c > 0 ? aux[0] : double.NaN);
		    double s = (c > 1 ? aux[1] : double.NaN);
		    double r = (c > 2 ? aux[2] : double.NaN);

		    Data = new Navigation(timestamp, lat, lon, vel, h, s, r);
	    }

        /// <summary>
        /// Executes the command. Updates device state accordingly.
        /// </summary>
        /// <param name="state">The state.</param>
        public void Execute(ITrackerState state)
		{
			// Replaces the whole position; earlier fixes are not kept here.
			state.CurrentNav = this.Data;
		}
    }
}
