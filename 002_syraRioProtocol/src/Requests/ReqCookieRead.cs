using System;

namespace syraRio.Protocol.Requests
{
    /// <summary>
    /// Request: COOKIE_READ
    /// </summary>
    public class ReqCookieRead : AbstractRequest
    {
        /// <summary>
        /// Gets or sets the cooID.
        /// </summary>
        /// <value>
        /// The cooID.
        /// </value>
        public string CooID { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReqCookieRead" /> class.
        /// </summary>
        /// <param name="cooid">The cooID.</param>
        public ReqCookieRead(string cooid)
        {
            // Stored as given; Format escapes separators in it.
            CooID = cooid;
        }

        #region Overrides of AbstractRequest

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        /// <remarks>
        /// Include an ending newline since otherwise the final arguments aren't properly terminated.
        /// </remarks>
        public override string ToString()
        {
            // Produces "COOKIE_READ:<id>\n".
            return Format("COOKIE_READ", CooID);
        }

        /// <summary>
        /// Determines whether the specified command is the expected response to the request.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <returns>
        ///   <c>true</c> if the specified command is response the the request; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsExpectedResponse(ICommand cmd)
        {
            // Any COOKIE_VALUE matches; its CUID is not checked against CooID.
            return cmd is Commands.CmdCookieValue;
        }

        #endregion
    }
}
