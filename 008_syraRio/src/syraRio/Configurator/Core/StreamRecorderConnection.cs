/*
 * Bridges two byte streams to the event interface: TransmitStream reads Playback to its end and
 * raises DataPosted once per block read, while ReceiveData, which has an event-handler signature,
 * appends each payload to Record. A null stream makes that direction do nothing.
 */
using System; 
using System.IO; 
using syraRio.Interfaces;

namespace syraRio.Configurator.Core
{ 
	internal class StreamRecorderConnection : IBidirectionalCommunication<RawDataEventArgs>
    {   
		public Stream Playback { get; set; } 
		public Stream Record { get; set; }

        public StreamRecorderConnection(Stream record = null, Stream playback = null)
        {
            Playback = playback;
            Record = record;
        }

        public void TransmitStream()
        {
            if (Playback == null)
                return;
            byte[] buffer = new byte[16384];
            int read;
            while ((read = Playback.Read(buffer, 0, buffer.Length)) > 0)
            {
                // Each event gets its own exact-size array, because buffer is overwritten by the
                // next Read; a final read of 100 bytes yields a 100-byte chunk, not 16384.
                byte[] chunk = new byte[read];
                Array.Copy(buffer, chunk, read);
                RaiseDataPosted(chunk);
            }
        }

        public event EventHandler<RawDataEventArgs> DataPosted;
        public void ReceiveData(object sender, RawDataEventArgs args) 
		{
            if (Record == null)
                return;
            Record.Write(args.Data, 0, args.Data.Length);
		}

        protected void RaiseDataPosted(byte[] data)
        {
            if (DataPosted != null)
            {
                DataPosted(this, new RawDataEventArgs(data));
            }
        }
    }
}
