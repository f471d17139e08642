/*
 * Holds one channel entry of a tracker ID map: its identifier, a count and its parameter names.
 */
using System.Collections.Generic;

namespace syraRio.Protocol
{
  public class ChannelConfigDescriptor
  {
    public string ID { get; internal set; }
    public int Count { get; internal set; }
    public IEnumerable<string> Parameters { get; internal set; }
  }
}
