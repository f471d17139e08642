/*
 * Records a hardware failure as a timestamp and a text description; the empty constructor leaves
 * both at their defaults.
 */
using System;

namespace syraRio.DataItems
{
    [Serializable]
    public class FailureHardwareItem
    {
        public DateTime Timestamp { get; set; }
        public string Description { get; set; }

        public FailureHardwareItem()
        {
        }

        public FailureHardwareItem(DateTime timestamp, string description) 
        {
            Timestamp = timestamp;
            Description = description;
        }
    }
}
