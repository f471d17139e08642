namespace syraRio.Interfaces.Protocol
{
    /// <summary>
    /// A tracking device that has a basic parameters and supports firmware updates.
    /// </summary>
    public interface IBasicTrackerGovernor
    {
        /// <summary>
        /// Ask the tracker for the value of one of its global configuration parameters.
        /// </summary>
        /// <param name="PID">The parameter ID.</param>
        void RequestParameterValue(string PID);

        /// <summary>
        /// Set a new value for one of the tracker's global configuration parameters.
        /// </summary>
        /// <param name="PID">The parameter ID.</param>
        /// <param name="value">The value to use.</param>
        void SetParameterValue(string PID, string value);

        /// <summary>
        /// Please update the firmware of one of the tracker's sub-devices.
        /// </summary>
        /// <param name="cpu">The ID of the CPU to install the update onto.</param>
        /// <param name="slot">The memory slot of the CPU to install the firmware update onto.</param>
        /// <param name="firmware">The actual firmware data to install.</param>
        void UpdateFirmware(int cpu, int slot, byte[] firmware);

        /// <summary>
        /// Reboot the tracker.
        /// </summary>
        void Reboot();
    }
}
