namespace syraRio.Protocol
{
    /// <summary>
    /// Command interface
    /// </summary>
    public interface ICommand
    {
		/// <summary>
		/// Gets a value indicating whether this <see cref="ICommand"/> is unsolicited.
		/// This property must only be called when Command type is known.
		/// </summary>
		/// <value>
		///   <c>true</c> if unsolicited; otherwise, <c>false</c>.
		/// </value>
		bool IsUnsolicited { get; }
        
        /// <summary>
        /// Executes the command. Updates device state accordingly.
        /// </summary>
        /// <param name="State">The state.</param>
        void Execute(ITrackerState State);
    }
}
