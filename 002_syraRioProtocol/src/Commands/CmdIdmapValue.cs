using System.Collections.Generic;

namespace syraRio.Protocol.Commands
{
    /// <summary>
    /// Command: IDMAP_VALUE
    /// </summary>
	[CommandLabel("IDMAP_VALUE")]
	public class CmdIdmapValue : AbstractCommand<CmdIdmapValue>, ICommand
    {
        /// <summary>
        /// Gets or sets the parameter IDs.
        /// </summary>
        public IEnumerable<string> pids { get; protected set; }

        /// <summary>
        /// Gets or sets the cookie IDs.
        /// </summary>
        public IEnumerable<string> cuids { get; protected set; }

        /// <summary>
        /// Gets or sets the channel IDs.
        /// </summary>
        public IEnumerable<string> cids { get; protected set; }

        /// <summary>
        /// Gets or sets the ocids.
        /// </summary>
        public IEnumerable<string> ocids { get; protected set; }

        /// <summary>
        /// Gets or sets the eids.
        /// </summary>
        public IEnumerable<int> eids { get; protected set; }

        /// <summary>
        /// Gets or sets the aids.
        /// </summary>
        public IEnumerable<int> aids { get; protected set; }

        /// <summary>
        /// Gets or sets the cnids.
        /// </summary>
        public IEnumerable<int> cnids { get; protected set; }

        /// <summary>
        /// Gets or sets the zids.
        /// </summary>
        public IEnumerable<int> zids { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CmdIdmapValue" /> class.
        /// Missing lists are replaced by empty ones.
        /// </summary>
        public CmdIdmapValue(IEnumerable<string> pids = null, IEnumerable<string> cuids = null, IEnumerable<string> cids = null, IEnumerable<string> ocids = null, IEnumerable<int> eids = null, IEnumerable<int> aids = null, IEnumerable<int> cnids = null, IEnumerable<int> zids = null)
        {
            // Any omitted or null list becomes an empty array, so every ID list is non-null and
            // can be enumerated without checks.
            this.pids = pids ?? new string[0];
            this.cuids = cuids ?? new string[0];
            this.cids = cids ?? new string[0];
            this.ocids = ocids ?? new string[0];
            // The last four lists hold integer IDs, while the first four hold string IDs.
            this.eids = eids ?? new int[0];
            this.aids = aids ?? new int[0];
            this.cnids = cnids ?? new int[0];
            this.zids = zids ?? new int[0];
        }

        /// <summary>
        /// Executes the command. Leaves the device state unchanged.
        /// </summary>
        /// <param name="state">The state.</param>
        public void Execute(ITrackerState state)
        {
        }
    }
}
