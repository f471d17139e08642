using System;

namespace syraRio.Protocol.Requests
{
    /// <summary>
    /// Request: COOKIE_SET
    /// </summary>
    public class ReqCookieSet : AbstractRequest
    {
        /// <summary>
        /// Gets or sets the cooID.
        /// </summary>
        /// <value>
        /// The cooID.
        /// </value>
        public string CooID { get; protected set; }
        
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReqCookieSet" /> class.
        /// </summary>
        /// <param name="cooid">The cooID.</param>
        /// <param name="value">The value.</param>
        public ReqCookieSet(string cooid, string value)
        {
            // A null value is sent as an empty field.
            CooID = cooid;
            // Keeps the raw value; escaping happens only when ToString builds the line.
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
            // Produces "COOKIE_SET:<id>:<value>\n", with ':' and '\' in the value escaped.
            return Format("COOKIE_SET", CooID, Value);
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
