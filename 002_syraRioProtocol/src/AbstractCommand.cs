namespace syraRio.Protocol
{
    /// <summary>
    /// Generic abstract command.
    /// </summary>
    /// <typeparam name="T">Command type (this), for extracting Attributes.</typeparam>
    public abstract class AbstractCommand<T> where T : ICommand
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="AbstractCommand{T}"/> is unsolicited.
        /// True if class has attribute CmdAttribute with Unsolicited flag set. False otherwise.
        /// </summary>
        /// <value>
        ///   <c>true</c> if command is unsolicited; otherwise, <c>false</c>.
        /// </value>
        public bool IsUnsolicited
        {
			// Reflection runs on every read and looks only at the runtime type's own attributes
			// (inherit is false), so a subclass of an unsolicited command is not unsolicited
			// unless it is marked too.
			get { return GetType().GetCustomAttributes(typeof(UnsolicitedAttribute), false).Length > 0; }
        }
    }
}
