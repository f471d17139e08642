/*
 * Implements the connection states of ProtocolController as a state machine. Each state overrides
 * only the events it accepts, and the rest throw InvalidOperationException. AwaitVersion moves to
 * AwaitID on a VERSION command, and AwaitID moves to ObtainIdMap on an ID command. Request-capable
 * states append to the controller's RequestQueue. AwaitResponse sends the head request, waits for
 * a reply or a timeout, and removes it before moving to RefreshTrackerState. Unsolicited lines
 * that arrive meanwhile are posted without disturbing the queue.
 */
using syraRio.Interfaces.Tracker;
using syraRio.Utils.StateMachine;
using Sprache;
using System;
using System.Linq;

namespace syraRio.Protocol.ProtocolControllerState
{
	/**
	 * Base state class with default (error) behaviour.
	 */
	abstract class BaseState : BaseState<ProtocolController>
	{
		/// <summary>
		/// This is the default for every event: a state that does not override it rejects the call,
		/// so using a method in the wrong state surfaces as an exception.
		/// </summary>
		public virtual void Receive(ProtocolController ctr, string cmd)
		{
			throw new InvalidOperationException();
		}

		public virtual void Timeout(ProtocolController ctr)
		{
			throw new InvalidOperationException();
		}

		public virtual void RequestParameterValue(ProtocolController ctr, string PID)
		{
			throw new InvalidOperationException();
		}

		public virtual void SetParameterValue(ProtocolController ctr, string PID, string value)
		{
			throw new InvalidOperationException();
		}

		public virtual void UpdateFirmware(ProtocolController ctr, int cpu, int slot, byte[] firmware)
		{
			throw new InvalidOperationException();
		}

		public virtual void Reboot(ProtocolController ctr)
		{
			throw new InvalidOperationException();
		}

		public virtual void RequestChannelParameterValue(ProtocolController ctr, string CID, string CPID)
		{
			throw new InvalidOperationException();
		}

		public virtual void SetChannelParameterValue(ProtocolController ctr, string CID, string CPID, string value)
		{
			throw new InvalidOperationException();
		}
	}

	/**
	 * The controller used to send commands to the tracker has just been created,
	 * and now awaits an initial <code>ID</code> command from the device
	 * to identify the connected tracker.
	 */
	[StateID(ProtocolController.ConnectionState.AwaitID)]
	class AwaitID : BaseState
	{
		public override void Receive(ProtocolController ctr, string cmd)
		{
			// Parse throws if the line is not an ID command, so a bad line leaves the controller
			// in this state.
			var id = Commands_3_2.Auth.Parse(cmd);

			// The device ID is stored on the tracker as an ordinary parameter named DEVICE_ID.
			ctr.RaiseCommandPosted(o => ((IBasicTracker)o).StoreParameterValue("DEVICE_ID", id));

			ctr.SwitchToState(ProtocolController.ConnectionState.ObtainIdMap);
		}
	}

	/**
	 * Common functionality shared by states where requests can be queued
	 */
	abstract class RequestCapableState : BaseState
	{
		/// <summary>
		/// This hook runs after each enqueue; the default does nothing, so queuing alone sends
		/// nothing.
		/// </summary>
		protected virtual void OnRequestQueued(ProtocolController ctr)
		{
			// do nothing
		}

		public override void RequestParameterValue(ProtocolController ctr, string PID)
		{
			// The response action parses the reply as PARAM_VALUE for this PID and posts the
			// resulting action. The timeout action does nothing, so an unanswered read is simply
			// removed.
			ctr.RequestQueue.Enqueue(new Request(
				Emitter.ParamRead(PID),
				(_ctr, s) => _ctr.RaiseCommandPosted(
					Commands_3_2.ParamValue(PID).ToActor(Interpreter.PARAM_VALUE).Parse(s)
				),
				_ctr => { }
			));

			OnRequestQueued(ctr);
		}

		public override void SetParameterValue(ProtocolController ctr, string PID, string value)
		{
			// Writes to read-only parameters are ignored silently: nothing is queued and
			// OnRequestQueued is not called.
			if (ProtocolController.ReadOnlyParameters.Contains(PID))
			{
				return;
			}

			ctr.RequestQueue.Enqueue(new Request(Emitter.ParamSet(PID, value)));
			OnRequestQueued(ctr);
		}

		public override void UpdateFirmware(ProtocolController ctr, int cpu, int slot, byte[] firmware)
		{
			// The load request is queued ahead of the update request so they are sent in that
			// order, and the hook runs once for both.
			ctr.RequestQueue.Enqueue(new Request(Emitter.FirmwareLoad(cpu, slot, firmware)));
			ctr.RequestQueue.Enqueue(new Request(Emitter.FirmwareUpdate(cpu, slot)));
			OnRequestQueued(ctr);
		}

		public override void Reboot(ProtocolController ctr)
		{
			ctr.RequestQueue.Enqueue(new Request(Emitter.PMReboot()));
			OnRequestQueued(ctr);
		}

		public override void RequestChannelParameterValue(ProtocolController ctr, string CID, string CPID)
		{
			ctr.RequestQueue.Enqueue(new Request(
				Emitter.ChannelParamRead(CID, CPID),
				(_ctr, s) => _ctr.RaiseCommandPosted(
					Commands_3_3.ChannelParamValue(CID, CPID).ToActor(Interpreter.CHPARAM_VALUE).Parse(s)
				),
				_ctr => { }
			));

			OnRequestQueued(ctr);
		}

		public override void SetChannelParameterValue(ProtocolController ctr, string CID, string CPID, string value)
		{
			ctr.RequestQueue.Enqueue(new Request(Emitter.ChannelParamSet(CID, CPID, value)));
			OnRequestQueued(ctr);
		}

		/// <summary>
		/// Alternatives are tried in order against the whole line. PING matches with a null action,
		/// which tells AwaitResponse.Receive to accept the line but post nothing. A line matching
		/// none of these is treated as the reply to the pending request.
		/// </summary>
		public static readonly Sprache.Parser<Action<object>> Unsolicited = Sprache.Parse.Or(
			Commands_3_2.Navigation.ToActor(Interpreter.NV),
			Commands_3_2.Navigation_3_0.ToActor(Interpreter.NAV)
		).Or(Commands_3_2.BoardControl.ToActor(Interpreter.BC)
		).Or(Commands_3_2.Log.ToActor(Interpreter.LOG)
		).Or(Commands_3_2.RequestFailure.ToActor(Interpreter.RQ_FAILURE)
		).Or(Commands_3_2.ChannelFailure.ToActor(Interpreter.CH_FAILURE)
		).Or(Commands_3_2.HardwareFailure.ToActor(Interpreter.HW_FAILURE)
		).Or(Commands_3_2.Ping.Return((Action<object>)null));
	}

	/**
	 * State where the controller awaits a reply from the tracker
	 */
	[StateID(ProtocolController.ConnectionState.AwaitResponse)]
	class AwaitResponse : RequestCapableState
	{
		/// <summary>
		/// This is how long a reply may take before the watchdog triggers Timeout.
		/// </summary>
		private const int c_ReplyTimeoutMs = 200;

		public override void Enter(ProtocolController ctr)
		{
			var rq = ctr.RequestQueue.Peek();

			// The ID-map end marker is never sent. Instead it is removed, configuration-complete
			// is raised, and the controller moves on.
			var fncRq = rq as ProtocolController.ReqIdmapQueueEndMarker;
			if (fncRq != null)
			{
				ctr.RequestQueue.Dequeue();

				ctr.RaiseConfigurationActualised();

				ctr.SwitchToState(ProtocolController.ConnectionState.RefreshTrackerState);

				return;
			}

			// Only the head request is sent. It stays queued until a reply or timeout arrives, or
			// it is removed at once below if it expects no response.
			ctr.RaiseDataPosted(rq.CommandText);

			if (rq.ResponseAction == null)
			{
				ctr.RequestQueue.Dequeue();
				ctr.SwitchToState(ProtocolController.ConnectionState.RefreshTrackerState);
			}
			else
			{
				ctr.Watchdog.Arm(c_ReplyTimeoutMs);
			}
		}

		public override void Timeout(ProtocolController ctr)
		{
			// The timeout action runs while the request is still at the head, and only then is the
			// request removed.
			if (ctr.RequestQueue.Peek().TimeoutAction != null)
			{
				ctr.RequestQueue.Peek().TimeoutAction(ctr);
			}

			ctr.RequestQueue.Dequeue();
			ctr.SwitchToState(ProtocolController.ConnectionState.RefreshTrackerState);
		}

		public override void Receive(ProtocolController ctr, string cmd)
		{
			// An unsolicited line leaves the pending request queued and the state unchanged, so
			// the reply is still awaited.
			var preply = Unsolicited.TryParse(cmd);

			if (preply.WasSuccessful) // received unsolicited data, repost
			{
				if (preply.Value != null)
				{
					ctr.RaiseCommandPosted(preply.Value);
				}
			}
			else // received solicited data, process
			{
				// The request is removed before its action runs. A failing parse is therefore
				// reported through RaiseErrorOccurred, and the controller still moves to
				// RefreshTrackerState.
				var rq = ctr.RequestQueue.Dequeue();

				try
				{
					rq.ResponseAction(ctr, cmd);
				}
				catch (Exception ex)
				{
					ctr.RaiseErrorOccurred(ex);
				}

				ctr.SwitchToState(ProtocolController.ConnectionState.RefreshTrackerState);
			}
		}
	}

	/**
	 * The controller has just been created and is awaiting <code>VERSION</code> command
	 * that indicates the firmware protocol version.
	 * If successful then will transition into <code>AwaitID</code> to receive a <code>ID</code>
	 * command from the device to identify the tracker.
	 */
	[StateID(ProtocolController.ConnectionState.AwaitVersion)]
	class AwaitVersion : BaseState
	{
		public override void Enter(ProtocolController ctr)
		{
			// Initiate conversation with version 3.0
			ctr.ActiveVersion = new Version(3, 0);
		}

		public override void Receive(ProtocolController ctr, string cmd)
		{
			// The VERSION field must be a valid System.Version string such as 3.2; otherwise the
			// constructor throws and the state is kept.
			ctr.ActiveVersion = new Version(Commands_3_2.Version.Parse(cmd));

			ctr.SwitchToState(ProtocolController.ConnectionState.AwaitID);
		}
	}
}
