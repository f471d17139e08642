using System;

namespace syraRio.Protocol
{

    /// <summary>
    /// Holds the arguments of the notification event of a seeker state change.
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the new seeker state.
        /// </summary>
        public string NewState { get; protected set; }

        /// <summary>
        /// Carries the new state as text, not as a state enum value.
        /// </summary>
        public StateChangedEventArgs(string newState)
        {
            this.NewState = newState;
        }
    }

}
