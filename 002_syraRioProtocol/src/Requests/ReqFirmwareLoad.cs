using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace syraRio.Protocol.Requests
{
    /// <summary>
    /// Request: FIRMWARE_LOAD
    /// </summary>
    public class ReqFirmwareLoad : AbstractRequest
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
        /// Gets or sets the firmware.
        /// </summary>
        /// <value>
        /// The firmware.
        /// </value>
        public byte[] Firmware { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReqFirmwareLoad" /> class.
        /// </summary>
        /// <param name="cpu">The cpu.</param>
        /// <param name="slot">The slot.</param>
        /// <param name="firmware">The firmware.</param>
        public ReqFirmwareLoad(int cpu, int slot, Stream firmware) : this(cpu, slot, (byte[])null) {
            // Chains to the array constructor with null, then fills Firmware by copying the stream
            // from its current position to its end; the stream is not closed here.
            var ms = new MemoryStream();
            firmware.CopyTo(ms);
            Firmware = ms.ToArray();
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ReqFirmwareLoad" /> class.
        /// </summary>
        /// <param name="cpu">The cpu.</param>
        /// <param name="slot">The slot.</param>
        /// <param name="firmware">The firmware.</param>
        public ReqFirmwareLoad(int cpu, int slot, byte[] firmware) {
            // CPU and slot are sent as invariant-culture integers.
            CPU = cpu;
            Slot = slot;
            // The array is kept by reference, so changing it afterwards changes both the hash and
            // the payload that are sent.
            Firmware = firmware;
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
            // The checksum lets the receiver check the payload: a SHA-1 digest of 20 bytes,
            // written as 40 lowercase hex characters.
            string hash;
            using (var sha = new SHA1CryptoServiceProvider()) {
                // "x2" gives two lowercase hex digits per byte with a leading zero; for example,
                // byte 10 becomes "0a".
                hash = String.Join(String.Empty, sha. ComputeHash(Firmware).Select(b => b.ToString("x2")));
            }
            // Base64 avoids ':', '\' and newline, so the payload needs no escaping. It grows to
            // about 4/3 of the size; for example, 3000 bytes become 4000 characters.
            return Format("FIRMWARE_LOAD", CPU, Slot, hash, Convert.ToBase64String(Firmware));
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
