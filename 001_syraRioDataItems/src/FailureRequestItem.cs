/*
 * Records a failed request as its timestamp, the request text and a description of the failure;
 * the empty constructor leaves all three at their defaults.
 */
using System;

namespace syraRio.DataItems
{
    [Serializable]
    public class FailureRequestItem
    {
        public DateTime Timestamp { get; set; }
        public string RequestText { get; set; }
        public string Description { get; set; }

        public FailureRequestItem()
        {
        }

        public FailureRequestItem(DateTime timestamp, string requestText, string description) 
        {
            Timestamp = timestamp;
            RequestText = requestText;
            Description = description;
        }
    }
}
