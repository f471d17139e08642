using System;

namespace syraRio.Protocol
{
    /// <summary>
    /// Command Label attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    internal sealed class CommandLabelAttribute : Attribute
    {
        /// <summary>
        /// Gets the designated label.
        /// </summary>
        /// <value>
        /// The label.
        /// </value>
        public string Label { get; private set; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CommandLabelAttribute" /> class.
        /// </summary>
        /// <param name="label">The label.</param>
        public CommandLabelAttribute(string label)
        {
            // The wire label can differ from the class name; for example, CmdAuth is labelled "ID"
            // and CmdBoardControl is labelled "BC".
            this.Label = label;
        }
    }

    /// <summary>
    /// Unsolicited attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    internal sealed class UnsolicitedAttribute : Attribute {
    }
}
