using System;

namespace syraRio.Protocol.Requests
{
    /// <summary>
    /// Request: PARAM_SET
    /// </summary>
    public class ReqParamSet : AbstractRequest
    {
        /// <summary>
        /// Gets or sets the PID.
        /// </summary>
        /// <value>
        /// The PID.
        /// </value>
        public string PID { get; protected set; }
        
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReqParamSet" /> class.
        /// </summary>
        /// <param name="pid">The PID.</param>
        /// <param name="value">The value.</param>
        public ReqParamSet(string pid, string value)
        {
            // Both fields are sent escaped.
            PID = pid;
            // A null value becomes an empty field.
            Value = value;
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
            // Produces "PARAM_SET:<pid>:<value>\n".
            return Format("PARAM_SET", PID, Value);
        }

        /// <summary>
        /// Determines whether the specified command is the expected response to the request.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <returns>
        ///   <c>true</c> if the specified command is response the the request; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>
        /// This request gets OK or Failure for response.
        /// </remarks>
        public override bool IsExpectedResponse(ICommand cmd)
        {
            // Any command is accepted, because OK or Failure is the only answer.
            return true;
        }

        #endregion
    }
}
