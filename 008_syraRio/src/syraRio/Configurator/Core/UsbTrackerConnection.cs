/*
 * Wraps a serial port as a tracker connection. Connect sets up a port for the given id and
 * subscribes to its data event. Each received chunk is forwarded through DataPosted, and
 * ReceiveData writes outgoing bytes to the port. Read and write failures are reported through
 * ErrorOccurred instead of being thrown. Connect must run before ReceiveData or Disconnect, since
 * they use the port it creates.
 */
using System;
using System.Text;
using syraRio.Interfaces;
using syraRio.Tracker;
using System.IO.Ports;

namespace syraRio.Configurator.Core
{
	public class UsbTrackerConnection : ITrackerConnection
	{
		public UsbTrackerConnection()
		{

		}

		#region ITrackerConnection Members

		private ExceptionFreeSerialPort m_port;

		public string ConnectionID { get; protected set; }

		public event System.EventHandler<syraRio.Interfaces.ErrorEventArgs> ErrorOccurred;

		protected void RaiseErrorOccurred(System.Exception e)
		{
			if (this.ErrorOccurred != null)
			{
				this.ErrorOccurred(this, new syraRio.Interfaces.ErrorEventArgs(e));
			}
		}

		public event System.EventHandler<TrackerConnectionEventArgs> Disconnected;

		protected void RaiseDisconnected(string id)
		{
			if (this.Disconnected != null)
			{
				this.Disconnected(this, new TrackerConnectionEventArgs(id));
			}
		}

		public  event System.EventHandler<syraRio.Interfaces.RawDataEventArgs> DataPosted;

		protected void RaiseDataPosted(byte[] data)
		{
			if (this.DataPosted != null)
			{
				this.DataPosted(this, new syraRio.Interfaces.RawDataEventArgs(data));
			}
		}

		#endregion

		#region ITrackerEndpoint Members

		internal void Connect( string id )
		{
			m_port = new ExceptionFreeSerialPort(id);
			this.ConnectionID = id;
			m_port.Handshake = Handshake.None;
			// A threshold of 1 makes DataReceived fire as soon as any byte is buffered.
			m_port.ReceivedBytesThreshold = 1;
			m_port.ReadTimeout = 1;
			m_port.Encoding = UTF8Encoding.UTF8;
			m_port.DataReceived += new SerialDataReceivedEventHandler(ProcessDataReceived);
			m_port.DtrEnable = true;
		}

		private void ProcessDataReceived(object sender, SerialDataReceivedEventArgs args)
		{
			try
			{
				// Reads only what is buffered when the event fires, so one incoming burst may
				// arrive as several DataPosted calls.
				int bytesToRead = m_port.BytesToRead;
				byte[] data = new byte[bytesToRead];
				m_port.Read(data, 0, bytesToRead);
				RaiseDataPosted(data);
			}
			catch (Exception e)
			{
				RaiseErrorOccurred(e);
			}
		}

		#endregion

		#region IBidirectionalCommunication<RawDataEventArgs> Members


		public void Disconnect()
		{
			try
			{
				// Errors from lowering DTR or closing are swallowed, so Disconnected is still
				// raised.
				m_port.DtrEnable = false;
				m_port.Close();
			}
			catch
			{
			}
			RaiseDisconnected(ConnectionID);
		}

		public void ReceiveData(object sender, RawDataEventArgs args)
		{
			try
			{
				m_port.Write(args.Data, 0, args.Data.Length);
			}
			catch (Exception e)
			{
				RaiseErrorOccurred(e);
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			// Disconnecting first means Disposed connections also raise Disconnected.
			this.Disconnect();
			if (m_port != null)
			{
				m_port.Dispose();	
			}
			
		}

		#endregion
	}
}
