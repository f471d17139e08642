using System;

namespace syraRio.Protocol.Requests
{
    /// <summary>
    /// Request: PARAM_READ
    /// </summary>
    public class ReqParamRead : AbstractRequest
    {
        /// <summary>
        /// Gets or sets the PID.
        /// </summary>
        /// <value>
        /// The PID.
        /// </value>
        public string PID { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReqParamRead" /> class.
        /// </summary>
        /// <param name="pid">The PID.</param>
        public ReqParamRead(string pid)
        {
            // Stored as given; Format escapes it.
            PID = pid;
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
            // Produces "PARAM_READ:<pid>\n".
            return Format("PARAM_READ", PID);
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
            // Any PARAM_VALUE matches; its PID is not compared with the one requested.
            return cmd is Commands.CmdParamValue;
        }

        #endregion
    }
}
