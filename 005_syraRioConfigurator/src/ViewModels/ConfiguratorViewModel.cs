/*
 * Follows USB tracker attach and detach events and keeps one live connection bound to a
 * configuration controller. Each handler posts its work to the parent window's dispatcher before
 * Connect, Disconnect or error handling runs. Connecting releases any current connection first.
 * Disconnecting unbinds and disposes it, then calls Reset, which replaces the tracker model,
 * protocol controller and configuration controller with fresh instances and raises change
 * notifications.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

using syraRio.Interfaces;
using syraRio.Protocol;
using syraRio.ViewModels;
using syraRio.Configurator.Core;
using syraRio.Configurator.WPF;

namespace syraRio.Configurator.ViewModels
{
	public class ConfiguratorViewModel : INotifyPropertyChanged
	{
		private Window						m_parent;
		private ITrackerConnection			m_connection;
		private ITrackerConnectionManager	m_connManager;

		public event PropertyChangedEventHandler PropertyChanged;

		#region Data Fields
		public TrackerStateViewModel			TrackerVM
		{
			get { return _trackerVM; }
			protected set
			{
				// Notification is raised only when a different instance is set; assigning the same
				// object is silent.
				if (ReferenceEquals(_trackerVM, value))
					return;
				_trackerVM = value;
				OnPropertyChanged("TrackerVM");
			}
		}
		TrackerStateViewModel _trackerVM;

		public TrackerConfigurationController	TCC
		{
			get { return _tcc; }
			protected set
			{
				if (ReferenceEquals(_tcc, value))
					return;
				_tcc = value;
				OnPropertyChanged("TCC");
			}
		}
		TrackerConfigurationController _tcc;

		public ProtocolController PC
		{
			get { return _pc; }
			protected set
			{
				if (ReferenceEquals(_pc, value))
					return;
				_pc = value;
				OnPropertyChanged("PC");
			}
		}
		ProtocolController _pc;

		public string ConfigPath
		{
			get { return _configPath; }
			set
			{
				// string.Equals compares text, so setting an equal path raises no notification.
				if (string.Equals(_configPath, value))
					return;
				_configPath = value;
				OnPropertyChanged("ConfigPath");
			}
		}
		string _configPath;

		#endregion

		public ConfiguratorViewModel(Window parent)
		{
			m_parent = parent;

			// Reset runs before the manager's events are subscribed, so TCC exists before any
			// attach can reach Connect.
			Reset();

			m_connManager = new syraRio.Configurator.WPF.UsbTrackerConnectionManager();
			((WPF.UsbTrackerConnectionManager)m_connManager).BindToWindowLifetime(parent);
			m_connManager.TrackerAttached += HandleTrackerAttached;
			m_connManager.TrackerDetached += HandleTrackerDetached;
		}

		public void Reset()
		{
			TrackerVM = new TrackerStateViewModel();
			PC  = new ProtocolController();
			// The controller shares the tracker created just above and gets a callback that queues
			// actions on the window's dispatcher.
			TCC = new TrackerConfigurationController(TrackerVM.Tracker, PC, (a) => m_parent.Dispatcher.BeginInvoke(a));
		}

		private void HandleTrackerDetached(object sender, TrackerConnectionEventArgs e)
		{
			// This handler also serves each connection's Disconnected event, so both sources end
			// in Disconnect by ID.
			m_parent.Dispatcher.BeginInvoke((Action<string>)Disconnect, e.ID);
		}

		private void HandleTrackerAttached(object sender, TrackerConnectionEventArgs e)
		{
			m_parent.Dispatcher.BeginInvoke((Action<string>)Connect, e.ID);
		}

		private void HandleErrorOccurred(object sender, global::syraRio.Interfaces.ErrorEventArgs e)
		{
			m_parent.Dispatcher.BeginInvoke((Action<string>)ProcessError, e.WhatHappened);
		}

		private void Connect(string id)
		{
			try
			{
				// A tracker already connected is released first, as on its detach.
				if (m_connection != null)
					Disconnect(m_connection.ConnectionID);
				m_connection = m_connManager.Connect(id);
				m_connection.Disconnected += HandleTrackerDetached;
				m_connection.ErrorOccurred += HandleErrorOccurred;

				TCC.BindToTracker(m_connection);
			}
			catch (Exception e)
			{
				// Failures from the manager's Connect or from binding are routed like connection
				// errors, through the dispatcher to ProcessError.
				HandleErrorOccurred(this, new global::syraRio.Interfaces.ErrorEventArgs(e, null));
			}
		}

		private void Disconnect(string id)
		{
			// Only the current connection's ID is acted on. For example, a second detach for the
			// same ID finds m_connection null and is ignored.
			if (m_connection != null && m_connection.ConnectionID == id)
			{
				TCC.Unbind();
				m_connection.Dispose();
				m_connection = null;
				// Fresh models replace the old ones, so state from the released tracker does not
				// remain after the disconnect.
				Reset();
			}
		}

		private void ProcessError(string message)
		{ }

		#region Notification

		public virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}
