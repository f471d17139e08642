using System;

namespace syraRio.Protocol.Requests
{
    /// <summary>
    /// Request: PM_REBOOT
    /// </summary>
	public class ReqPMReboot : AbstractRequest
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
            // A request with no parameters: "PM_REBOOT\n".
            return Format("PM_REBOOT");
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
