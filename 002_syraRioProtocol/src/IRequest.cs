namespace syraRio.Protocol
{
    /// <summary>
    /// Request interface
    /// </summary>
    public interface IRequest
    {
        /// <summary>
        /// Determines whether the specified command is the expected response to the request.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <returns>
        /// True if command is expected response. False otherwise.
        /// </returns>
        bool IsExpectedResponse(ICommand cmd);
    }
}
