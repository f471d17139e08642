using System;

namespace syraRio.Protocol
{

    /// <summary>
    /// Represents a command along with corresponding actions to be performed upon receiving the response or timeouting.
    /// </summary>
    class Request
    {

        /// <summary>
        /// Gets the command text.
        /// </summary>
        public string CommandText { get; protected set; }

        /// <summary>
        /// Gets the action to be called when the corresponding response arrives.
        /// Action's arguments are (ProtocolController controller, string responseText).
        /// </summary>
        public Action<ProtocolController, string> ResponseAction { get; protected set; }

        /// <summary>
        /// Gets the action to be called when no response from the device arrives within the given timeout.
        /// Action's arguments are (ProtocolController controller).
        /// </summary>
        public Action<ProtocolController> TimeoutAction { get; protected set; }

        /// <summary>
        /// All arguments are optional, so a request may carry no command text or no handlers; users
        /// of ResponseAction and TimeoutAction must allow for null.
        /// </summary>
        public Request(string command = null,
                       Action<ProtocolController, string> responseAction = null,
                       Action<ProtocolController> timeoutAction = null)
        {
            this.CommandText = command;
            this.ResponseAction = responseAction;
            this.TimeoutAction = timeoutAction;
        }
    }

}
