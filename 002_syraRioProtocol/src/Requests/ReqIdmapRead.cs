using System;

namespace syraRio.Protocol.Requests
{
    /// <summary>
    /// Request: IDMAP_READ
    /// </summary>
	public class ReqIdmapRead : AbstractRequest
    {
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
            // A request with no parameters is just the name and a newline: "IDMAP_READ\n".
            return Format("IDMAP_READ");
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
            // The response is an IDMAP_VALUE, whose Execute leaves the state unchanged.
            return cmd is Commands.CmdIdmapValue;
        }

        #endregion
    }
}
