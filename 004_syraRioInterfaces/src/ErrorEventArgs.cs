using System;

namespace syraRio.Interfaces
{
    /// <summary>
    /// An event that communicates that some error was encountered.
    /// </summary>
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// A mesage describing what happened.
        /// </summary>
        public string WhatHappened { get; protected set; }

        /// <summary>
        /// Any .NET exception that was involved with the error.
        /// </summary>
        public Exception WhatException { get; protected set; }

        /// <summary>
        /// Constructor using a .NET exception, optionally with some additional information.
        /// </summary>
        /// <param name="e">Any .NET exception that was involved with the error.</param>
        /// <param name="message">Additional details about the encountered error.</param>
        public ErrorEventArgs(Exception e, string message = null) : this(message ?? e.Message) { WhatException = e; }

        /// <summary>
        /// Constructor using a plain text message.
        /// </summary>
        /// <param name="message">A description of the error that was encountered.</param>
        public ErrorEventArgs(string message) { WhatHappened = message; }
    }
}
