/*
 * Runs a tracker connection as a state machine. Incoming bytes are decoded, split into
 * newline-terminated commands and passed one at a time to the current state's Receive. The public
 * request methods likewise delegate to whichever state is current. A Watchdog calls the current
 * state's Timeout, and every state switch cancels it first. Entry points lock m_syncRoot, the same
 * object handed to the Watchdog. Outgoing text, state changes, errors and posted commands leave
 * through events.
 */
using syraRio.Interfaces;
using syraRio.Interfaces.Protocol;
using syraRio.Interfaces.Tracker;
using syraRio.Utils;
using syraRio.Utils.StateMachine;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.RegularExpressions;

namespace syraRio.Protocol {
    public class ProtocolController :
        AbstractStateMachine<ProtocolController>, IBidirectionalCommunication<RawDataEventArgs>, IBasicTrackerGovernor, IChannelwiseConfigurationGovernor ,IDisposable
    {
        /// <summary>
        /// Carries no data, since all base arguments are null, so it can be told apart in
        /// RequestQueue only by its type.
        /// </summary>
        internal class ReqIdmapQueueEndMarker : Request {
            public ReqIdmapQueueEndMarker() : base(null, null, null) { }
        }

        /// <summary>
        /// Apart from Unknown, each value names one of the states registered in the constructor.
        /// Unknown is reported when a state has no ID.
        /// </summary>
        public enum ConnectionState
        {
            Closed,
            AwaitVersion,
            AwaitID,
            ObtainIdMap,
            RefreshTrackerState,
            AwaitResponse,
            Idle,
            Unknown
        }

        public static readonly String[] ChannelCriteriaPrameters = {"RUN_TLD", "STOP_TLD", "PATH_TLD", "VAL_TLD", "GEOSNAP"};
        public static readonly String[] MandatoryChannelParameters = {"RUN_TLD", "STOP_TLD", "PATH_TLD", "VAL_TLD", "GEOSNAP"};

        // currently known, but not manageable parameters
        public static readonly String[] ReadOnlyParameters = {
            "CPU_COUNT",
            "IMEI", "ICCID",
            "HARDWARE_VERSION",
            "CORE_DUMP_START", "CORE_DUMP_SIZE", "LATEST_DUMP",
            "CPU0_FWVER_UPDATE", "CPU0_FWVER_BACKUP", "CPU0_FWVER_INSTALLED", "CPU1_FWVER_UPDATE", "CPU1_FWVER_BACKUP", "CPU1_FWVER_INSTALLED", "CPU2_FWVER_UPDATE", "CPU2_FWVER_BACKUP", "CPU2_FWVER_INSTALLED"
        };

        // parameters that are "invisible" to ProtocolController itself.
        public static readonly String[] OutOfConfigParameters = { "DEVICE_ID", "CONFIG_CHANGED", "CONNECTION" };

        internal Queue<Request> RequestQueue { get; set; }

        IState<ProtocolController> m_currentState;

        /// <summary>
        /// The Watchdog must exist before SwitchToState(Closed), because SwitchToState calls
        /// Watchdog.Cancel. States are registered before the switch so that Closed can be found.
        /// </summary>
        public ProtocolController () {
            RequestQueue = new Queue<Request>();

            // define and register states
            Watchdog = new Watchdog(() => {((ProtocolControllerState.BaseState)CurrentState).Timeout(this);}, m_syncRoot);
            RegisterState(new ProtocolControllerState.Closed());
            RegisterState(new ProtocolControllerState.AwaitVersion());
            RegisterState(new ProtocolControllerState.AwaitID());
            RegisterState(new ProtocolControllerState.ObtainIdMap());
            RegisterState(new ProtocolControllerState.RefreshTrackerState());
            RegisterState(new ProtocolControllerState.AwaitResponse());
            RegisterState(new ProtocolControllerState.Idle());
            SwitchToState(ConnectionState.Closed);
        }

        protected internal Watchdog Watchdog { get; protected set; }
        object m_syncRoot = new object();

        public override IState<ProtocolController> CurrentState {
            get {
                return m_currentState;
            }
            protected set {
                m_currentState = value;
                // Every assignment raises StateChanged with the new state's ID read as a
                // ConnectionState, falling back to Unknown when that ID is null.
                RaiseStateChanged((ConnectionState)(value.ID ?? ConnectionState.Unknown));
            }
        }

        /// <summary>
        /// Cancelling under the lock stops a timeout armed for the old state from firing against
        /// the new one.
        /// </summary>
        public override void SwitchToState (object newStateID)
        {
            lock (m_syncRoot) {
                Watchdog.Cancel();
                base.SwitchToState(newStateID);
            }
        }

        /// <summary>
        /// Holds text received after the last complete command until the rest of that command
        /// arrives.
        /// </summary>
        string m_cmdTail = String.Empty;
        /// <summary>
        /// A single decoder is kept across calls, so a multi-byte UTF-8 character split between two
        /// chunks is completed on the next call instead of being lost.
        /// </summary>
        Decoder m_decoder = Encoding.UTF8.GetDecoder();
        /// <summary>
        /// Splits after each newline that follows an even number of backslashes (each pair an
        /// escaped backslash), so escaped newlines stay inside one command. The lookbehind keeps
        /// the newline on the preceding part.
        /// </summary>
        static readonly String rx_delimiter = @"(?<=[^" + Regex.Escape('\\'.ToString()) + "](?:" + Regex.Escape(@"\\") + ")*" + Regex.Escape('\n'.ToString()) + ")";

        public TrackerConfigDescriptor ConfigDescriptor { get; protected internal set; }
        public Version ActiveVersion { get; protected internal set; }

        /// <summary>
        /// Example: a buffered "A:1" followed by the chunk "\nB:" gives the parts "A:1\n" and "B:".
        /// "A:1\n" is fed to the current state, and "B:" stays as the new tail. When the data ends
        /// in a newline, the last part is "" and the tail becomes empty.
        /// </summary>
        public void ReceiveData (object sender, syraRio.Interfaces.RawDataEventArgs args)
        {
            lock (m_syncRoot) {
                // convert received bytewise data to utf-8
                Char[] chars = new char[Encoding.UTF8.GetMaxCharCount(args.Data.Length)];
                int charCount = m_decoder.GetChars(args.Data, 0, args.Data.Length, chars, 0);
                m_cmdTail += new String(chars, 0, charCount);

                // split data into commands
                var parts = Regex.Split(m_cmdTail, rx_delimiter);
                // The last part never ends in a delimiter, so it is either incomplete or empty.
                // With no delimiter present, Split returns the whole buffer as the only part and
                // nothing is fed.
                m_cmdTail = parts[parts.Length - 1];

                try {
                    // feed each command
                    for (int i = 0; i < parts.Length - 1; i++) {
                        ((ProtocolControllerState.BaseState)CurrentState).Receive(this, parts[i]);
                    }
                } catch (Exception e) {
                    // An exception stops the rest of this batch from being fed and is reported
                    // through ErrorOccurred instead of reaching the caller.
                    RaiseErrorOccurred(e);
                }
            }
        }

        #region events
        public event EventHandler<RawDataEventArgs> DataPosted;
        /// <summary>
        /// Outgoing command text is encoded to UTF-8 bytes for the subscriber to transmit.
        /// </summary>
        protected internal void RaiseDataPosted (String data) {
            if (DataPosted != null) {
                DataPosted(this, new RawDataEventArgs(Encoding.UTF8.GetBytes(data)));
            }
        }

        public event EventHandler ConfigurationActualised;
        protected internal void RaiseConfigurationActualised () {
            if (ConfigurationActualised != null) {
                ConfigurationActualised(this, null);
            }
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;
        protected internal void RaiseStateChanged (ConnectionState newState) {
            if (StateChanged != null) {
                // Subscribers receive the state name as a string, for example "Idle".
                StateChanged(this, new StateChangedEventArgs(newState.ToString()));
            }
        }

        public event EventHandler<ErrorEventArgs> ErrorOccurred;
        protected internal void RaiseErrorOccurred (Exception e) {
            if(ErrorOccurred != null) {
                ErrorOccurred(this, new ErrorEventArgs(e));
            }
        }

        public event EventHandler<CommandPostedEventArgs> CommandPosted;
        protected internal void RaiseCommandPosted (Action<object> a) {
            if (CommandPosted != null) {
                CommandPosted(this, new CommandPostedEventArgs(a));
            }
        }
        #endregion

        /// <summary>
        /// Only the Watchdog is released here.
        /// </summary>
        public void Dispose () {
            Watchdog.Dispose();
        }

        /// <summary>
        /// This method and the request methods below all lock and hand the call to the current
        /// state, so the outcome depends on which state the connection is in.
        /// </summary>
        public void RequestParameterValue (String PID) {
            lock (m_syncRoot) {
                ((ProtocolControllerState.BaseState)CurrentState).RequestParameterValue(this, PID);
            }
        }

        public void SetParameterValue (String PID, String value) {
            lock (m_syncRoot) {
                ((ProtocolControllerState.BaseState)CurrentState).SetParameterValue(this, PID, value);
            }
        }

        public void UpdateFirmware (int cpu, int slot, byte[] firmware) {
            lock (m_syncRoot) {
                ((ProtocolControllerState.BaseState)CurrentState).UpdateFirmware(this, cpu, slot, firmware);
            }
        }

        public void Reboot () {
            lock (m_syncRoot) {
                ((ProtocolControllerState.BaseState)CurrentState).Reboot(this);
            }
        }

        public void RequestChannelParameterValue (String CID, String CPID) {
            lock (m_syncRoot) {
                ((ProtocolControllerState.BaseState)CurrentState).RequestChannelParameterValue(this, CID, CPID);
            }
        }

        public void SetChannelParameterValue (String CID, String CPID, String value) {
            lock (m_syncRoot) {
                ((ProtocolControllerState.BaseState)CurrentState).SetChannelParameterValue(this, CID, CPID, value);
            }
        }
    }
}
