using System;

namespace syraRio.Interfaces
{
    /// <summary>
    /// An event that communicates the reception of raw data from some sort of connection.
    /// </summary>
    public class RawDataEventArgs : EventArgs
    {
        /// <summary>
        /// The raw data that was received.
        /// </summary>
        public byte[] Data { get; protected set; }

        /// <summary>
        /// Constructor using a byte array for the raw data.
        /// </summary>
        public RawDataEventArgs(byte[] data) { Data = data; }
    }
}
