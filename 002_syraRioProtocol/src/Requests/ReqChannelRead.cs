using System;

namespace syraRio.Protocol.Requests
{
    /// <summary>
    /// Request: CHANNEL_READ
    /// </summary>
    public class ReqChannelRead : AbstractRequest
    {
        /// <summary>
        /// Gets or sets the CID.
        /// </summary>
        /// <value>
        /// The CID.
        /// </value>
        public string CID { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReqChannelRead" /> class.
        /// </summary>
        /// <param name="cid">The CID.</param>
        public ReqChannelRead(string cid)
        {
            // Stored as given; Format escapes it when the line is built.
            CID = cid;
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
            // Produces "CHANNEL_READ:<cid>\n".
            return Format("CHANNEL_READ", CID);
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
            // Any CHANNEL_VALUE counts as the response; its CID is not compared with the one
            // requested.
            return cmd is Commands.CmdChannelValue;
        }

        #endregion
    }
}
