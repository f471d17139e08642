/*
 * Keeps a working TrackerState and a reference clone of it, taken whenever the configuration is
 * treated as matching the device. GetConfigUpdateActions compares the two and builds one
 * set-parameter delegate per changed value. SendUpdates runs those delegates against the
 * ProtocolController and then takes a new reference clone. ProtocolController events go through
 * the dispatch delegate, which by default runs them inline. These events refresh the reference,
 * apply posted commands to the working state and announce ConnectionState changes. BindToTracker
 * must come before GetPendingCommands, which briefly swaps the connection for a recorder to
 * capture the commands as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using syraRio.Interfaces.Protocol;
using syraRio.Protocol;
using syraRio.Tracker;
using syraRio.Interfaces;
using Newtonsoft.Json;

namespace syraRio.Configurator.Core
{
    public class TrackerConfigurationController : IDisposable, INotifyPropertyChanged
    {
        ProtocolController m_protoCtrl;
		TrackerState m_refTracker;
		ITrackerConnection m_conn = null;

		TrackerState m_tracker;
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// MarkAsActual runs before the events are hooked, so a baseline exists from the start.
		/// </summary>
		public TrackerConfigurationController(TrackerState ts, ProtocolController pc, Action<Action> dispatch = null) {
			this.m_tracker = ts;
			this.MarkAsActual();

			this.m_protoCtrl = pc;
			this.bindProtocolController(m_protoCtrl, dispatch ?? (a => a()) );
		}

		void bindProtocolController(ProtocolController pc, Action<Action> dispatch) {
			pc.ConfigurationActualised += (s, a) => dispatch(MarkAsActual);

			pc.CommandPosted += (s, a) => dispatch(() => a.Action(m_tracker));

			pc.StateChanged += (s, a) => dispatch(() => RaisePropertyChanged("ConnectionState"));

			// Unlike the other handlers, errors are not passed through dispatch.
			pc.ErrorOccurred += (s, a) => this.HandleError(a.WhatHappened);
		}

		protected void HandleError(string error)
        {

        }

		public string ConnectionState { get { return this.m_protoCtrl.CurrentState.ID.ToString(); } }


		private void RaisePropertyChanged(string propName) {
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
		}

		private void MarkAsActual() {
			// This clone is the baseline every later diff is measured against.
			m_refTracker = this.m_tracker.CloneConfiguration();
		}

		//
		// ACTIONS
		//

		public void SendUpdates() {
			foreach (var action in GetConfigUpdateActions())
				action(this.m_protoCtrl);

			// Resetting the baseline stops the same changes from being sent again.
			MarkAsActual();
		}


		public void UpdateUID(string value) {
			m_protoCtrl.SetParameterValue("DEVICE_ID", value);
			m_protoCtrl.RequestParameterValue("DEVICE_ID");
		}

		/// <summary>
		/// The whole stream is buffered in memory first, since the controller takes a byte array.
		/// </summary>
		public void UpdateFirmware(Stream stream) {
			var memory = new MemoryStream();
			stream.CopyTo(memory);
			
			m_protoCtrl.UpdateFirmware(0, 0, memory.ToArray());
		}

		public void Reboot() {
			m_protoCtrl.Reboot();
		}

		public void LoadConfiguration(Stream stream) {
			// Disposing the reader also closes the caller's stream.
			using( var reader = new StreamReader(stream)) {
				ParseConfigurationString(reader.ReadToEnd());
			}
		}

		public void ParseConfigurationString(string cfg)
		{
			// Loaded values go into the working state only, so they show up as pending changes
			// until sent.
			TrackerConfiguration.FromJson(cfg).ApplyTo(this.m_tracker);
		}

		public void SaveConfiguration(Stream stream) {
			using (var writer = new StreamWriter(stream)) {
				writer.Write(GetConfigurationString());
			}
		}

		public void SaveTrackerState(Stream stream) {
			using (var writer = new StreamWriter(stream)) {
				writer.Write(JsonConvert.SerializeObject(m_tracker, Newtonsoft.Json.Formatting.Indented));
			}
		}

		public string GetConfigurationString() {
			return TrackerConfiguration.FromState(m_tracker).ToJson();
		}


		public IEnumerable<Action<object>> GetConfigUpdateActions() {
			// If no snapshot exists, every value is diffed against a default TrackerState.
			var ref_tracker = this.m_refTracker ?? new TrackerState();

			// The inner join means only parameters present on both sides are compared. For
			// example, X=5 against a reference X=3 gives one action setting X to 5.
			var systemParamActions = m_tracker.Params
								.Join(ref_tracker.Params,
										p => p.Name, p_ref => p_ref.Name,
										(p, p_ref) => new { p, p_ref }).Where(a => a.p.Value != a.p_ref.Value)
								.Select(a => {
									// The argument is cast when the action runs, so it must
									// implement IBasicTrackerGovernor.
									return (Action<object>)(g => {	//IBasicTrackerGovernor: work with system parameters
										((IBasicTrackerGovernor)g).SetParameterValue(a.p.Name, a.p.Value);
                                    });
								});

			// Channels are matched by Cid, then their parameters by Name, and only the
			// per-parameter actions are kept.
			var channelParamActions = m_tracker.Channels
				.Join(ref_tracker.Channels, c => c.Cid, ref_c => ref_c.Cid, (c, ref_c) => new { c, ref_c })
				.SelectMany(a => a.c.Params
									.Join(a.ref_c.Params,
											cp => cp.Name, ref_cp => ref_cp.Name,
											(cp, ref_cp) => new { cp, ref_cp })
									.Where(e => e.cp.Value != e.ref_cp.Value)
									.Select( e =>  {
										return (Action<object>)(g => {	//IChannelwiseConfigurationGovernor: work with channel parameters
											((IChannelwiseConfigurationGovernor)g).SetChannelParameterValue(a.c.Cid, e.cp.Name, e.cp.Value);
										});
									}),
							(a, value) => value);

			// System actions come first, and the sequence is lazy, so it reflects the state at the
			// time it is enumerated.
			return systemParamActions.Concat(channelParamActions);
		}

		public string GetPendingCommands() {
			if (m_conn == null)
				return string.Empty;

			var mem = new MemoryStream();
			var rec = new StreamRecorderConnection(mem);

			// Swapping connections sends the commands to the recorder instead of the device. The
			// baseline is not reset, so the changes stay pending.
			m_protoCtrl.Unbind(m_conn);
			m_protoCtrl.Bind(rec);

			foreach (var action in GetConfigUpdateActions())
				action(this.m_protoCtrl);

			m_protoCtrl.Unbind(rec);
			m_protoCtrl.Bind(m_conn);

			using (var reader = new StreamReader(mem, Encoding.UTF8)) {
				String result;
				// The recorder left the position at the end, so the stream is rewound before
				// reading.
				mem.Position = 0;
				result = reader.ReadToEnd();
				return result;
			}
		}

		public void Dispose() {
			this.Unbind();
			m_protoCtrl.Dispose();
		}

		public void BindToTracker(ITrackerConnection connection) {
			this.m_conn = connection;

			m_protoCtrl.Bind(this.m_conn);
			m_protoCtrl.SwitchToState(ProtocolController.ConnectionState.AwaitVersion);
		}

		public void Unbind() {
			// Clearing m_conn makes GetPendingCommands return an empty string until the next bind.
			m_protoCtrl.SwitchToState(ProtocolController.ConnectionState.Closed);
			m_protoCtrl.Unbind(m_conn);
			m_conn = null;
		}
	}
}
