using System;

namespace syraRio.Protocol
{

    /// <summary>
    /// Holds the arguments of the event of received unsolicited command.
    /// </summary>
    public class CommandPostedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the action initiating processing chosen by the protocol.
        /// </summary>
        public Action<object> Action { get; protected set; }

        /// <summary>
        /// The action is taken from the protocol grammar; handlers decide when to invoke it.
        /// </summary>
        public CommandPostedEventArgs(Action<object> action)
        {
            this.Action = action;
        }
    }

}
