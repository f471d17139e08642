using System;

namespace syraRio.Protocol.Requests
{
    /// <summary>
    /// Request: FIRMWARE_UPDATE
    /// </summary>
    public class ReqFirmwareUpdate : AbstractRequest
    {
        /// <summary>
        /// Gets or sets the cpu.
        /// </summary>
        /// <value>
        /// The cpu.
        /// </value>
        public int CPU { get; protected set; }

        /// <summary>
        /// Gets or sets the slot.
        /// </summary>
        /// <value>
        /// The slot.
        /// </value>
        public int Slot { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReqFirmwareUpdate" /> class.
        /// </summary>
        /// <param name="cpu">The cpu.</param>
        /// <param name="slot">The slot.</param>
        public ReqFirmwareUpdate(int cpu, int slot) {
            // Identifies which CPU and slot to update; the values are not checked here.
            CPU = cpu;
            Slot = slot;
        }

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
        public override string ToString() {
            // Produces "FIRMWARE_UPDATE:<cpu>:<slot>\n".
            return Format("FIRMWARE_UPDATE", CPU, Slot);
        }

        /// <summary>
        /// Determines whether the specified command is the expected response to the request.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <returns>
        ///   <c>true</c> if the specified command is response the the request; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsExpectedResponse(ICommand cmd) {
            // Any command is accepted as the reply.
            return true;
        }

        #endregion
    }
}
