/*
 * Records a failure tied to one channel: when it happened, the channel's CID and a text
 * description, set through the full constructor or the properties.
 */
using System;

namespace syraRio.DataItems
{
    [Serializable]
    public class FailureChannelItem
    {
        public DateTime Timestamp { get; set; }
        public string CID { get; set; }
        public string Description { get; set; }

        public FailureChannelItem()
        {
        }

        public FailureChannelItem(DateTime timestamp, string cid, string description) 
        {
            Timestamp = timestamp;
            CID = cid;
            Description = description;
        }
    }
}
