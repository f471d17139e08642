/*
 * Wraps one DeviceChannel for data binding: Cid, Name, Unit, Value and IsActive are derived live
 * from the channel and its string parameter records. Channel property changes are mapped onto the
 * view-model's property names. Each NAME, UNIT or criteria record gets a handler that re-raises
 * notifications for the properties it feeds. Handlers are attached to the records present at
 * construction, and later to records as they arrive through the parameter collection's change
 * events. Two views over the same parameters are offered: a keyed view and a filtered list without
 * the mandatory protocol parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using syraRio.Tracker;
using syraRio.Utils;
using System.Collections;
using syraRio.Protocol;
using System.Collections.Specialized;
using System.Globalization;
using System.Windows.Data;

namespace syraRio.ViewModels
{
    public class DeviceChannelViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged

        /// <summary>
        /// Private backing event; the public PropertyChanged only forwards add and remove to it, so
        /// RaisePropertyChanged can invoke it directly.
        /// </summary>
        event PropertyChangedEventHandler NotifyPropertyChanged;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { this.NotifyPropertyChanged += value; }
            remove { this.NotifyPropertyChanged -= value; }
        }
        protected void RaisePropertyChanged(string propname)
        {
            if (NotifyPropertyChanged != null)
                NotifyPropertyChanged(this, new PropertyChangedEventArgs(propname));
        }
        /// <summary>
        /// Raises one notification per name, in the order given, so a single change can refresh
        /// every property derived from it.
        /// </summary>
        private void NotifyFor(params string[] props) // We might need to raise property-changed notifications on behalf of other properties.
        {
            foreach (var prop in props) 
                RaisePropertyChanged(prop);
        }
        #endregion

        /// <summary>
        /// The wrapped model, set once in the constructor; every derived property reads from it on
        /// each get rather than caching.
        /// </summary>
        private DeviceChannel m_channel { get; set; }

        public ShadowedKeyedObservableCollectionView<string, StringRecord> Params { get; set; }
        public ListCollectionView FilteredParams { get; set; }

        public DeviceChannelViewModel(DeviceChannel dc)
        {
            m_channel = dc;


            // Records already present are subscribed before the change handler is attached;
            // records added later are subscribed by Params_CollectionChanged.
            SubscribeToInterestingParams(m_channel.Params);
            m_channel.Params.CollectionChanged += Params_CollectionChanged;

            m_channel.PropertyChanged += OnChannelPropertyChanged;

            // Cid is held as a copy and refreshed only by OnChannelPropertyChanged.
            Cid = m_channel.Cid;

            // A missing key yields a new record with an empty value, and an existing key resolves
            // to the channel's own record.
            Params = new ShadowedKeyedObservableCollectionView<string, StringRecord>(m_channel.Params, s => new StringRecord (s, ""), (c, s) => m_channel.Params[s]);

            FilteredParams = new ListCollectionView (m_channel.Params);
            FilteredParams.Filter = o =>
            {
                // Hides any parameter whose name is in the protocol's mandatory set, leaving only
                // optional parameters in this list.
                return !ProtocolController.MandatoryChannelParameters.Contains((o as StringRecord).Name);
            };
        }


        #region Delegation to channel model

        /// <summary>
        /// A Cid change also notifies CidPrefix and Name, since Name falls back to Cid; a Readout
        /// change only affects Value. Other channel properties are ignored.
        /// </summary>
        void OnChannelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(DeviceChannel.Cid) :
                    Cid = m_channel.Cid;
                    NotifyFor(nameof(Cid), nameof(CidPrefix), nameof(Name));
                    break;
                case nameof(DeviceChannel.Readout) :
                    NotifyFor(nameof(Value));
                    break;
            }
        }
        /// <summary>
        /// Only Add and Replace carry new records to subscribe; Remove and Move attach nothing.
        /// </summary>
        void Params_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Replace:
                    SubscribeToInterestingParams(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // A reset does not carry the items, so all items in the collection get subscribed
                    SubscribeToInterestingParams(m_channel.Params);
                    break;
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Move:
                default:
                    break;
            }
        }

        /// <summary>
        /// Exposes the channel's user-given name for the view-model (The name given to the channel in the static configuration)
        /// </summary>
        public string UserGivenName { get {
                // Null when no NAME record exists; HasUserGivenName also treats an empty or
                // whitespace value as absent, so a NAME of "  " makes Name fall back to Cid.
                if (m_channel.Params.Contains("NAME")) return m_channel.Params["NAME"].Value;
                else return null;
            } }
        public bool HasUserGivenName { get { return !string.IsNullOrWhiteSpace(UserGivenName); } }
        /// Defer the `Name` property to either the `UserGivenName` or the hardware-given function identifier (CID)
        public string Name { get { return (HasUserGivenName ? UserGivenName : Cid); } }
        /// <summary>
        /// Null when no UNIT record exists; Value then formats as the readout followed by a
        /// trailing space, while readout 12.5 and unit "V" give "12.5 V".
        /// </summary>
        public string Unit { get {
                if (m_channel.Params.Contains("UNIT")) return m_channel.Params["UNIT"].Value;
                else return null;
            } }


        /// Get the value of the channel, and add the unit/suffix to it
        public string Value { get { return String.Format("{0} {1}", m_channel.Readout, Unit); } }

        public bool IsActive {
            // True as soon as any criteria parameter exists with a value that parses as an
            // invariant-culture float other than zero; "0.0" counts as inactive, "1e-3" as active,
            // and unparsable text is skipped.
            get {
                foreach (var crit in ProtocolController.ChannelCriteriaPrameters) {
                    double n;
                    if (m_channel.Params.Contains (crit) &&
                       !String.IsNullOrWhiteSpace (m_channel.Params [crit].Value) &&
                       Double.TryParse(m_channel.Params[crit].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out n) &&
                       n != 0
                       ) return true;
                }
                return false;
            }
            // Setting true writes "1" to GEOSNAP only, while setting false writes "0" to every
            // criteria parameter.
            set {
                if (value) m_channel.Params ["GEOSNAP"].Value = "1";
                else {
                    foreach (var crit in ProtocolController.ChannelCriteriaPrameters) {
                        m_channel.Params [crit].Value = "0";
                    }
                }
            }
        }

        /// We listen for certain parameters to change to indicate the channel-state has changed (one of the 'criteria' parameters, or its name has been updated or its Unit suffix has been updated.
        private void SubscribeToInterestingParams (IEnumerable list)
        { // This gets called back whenever parameters are added to the channels params record
            // Each record is notified on once immediately, because its arrival can itself change
            // the derived value. The default branch raises IsActive even for records that are not
            // criteria parameters, though only criteria records get a handler.
            foreach (StringRecord rec in list)
            {
                switch(rec.Name)
                {
                    case "NAME": rec.PropertyChanged += delegate(object s, PropertyChangedEventArgs a) {
                            NotifyFor(nameof(UserGivenName), nameof(HasUserGivenName), nameof(Name));
                        };
                        NotifyFor(nameof(UserGivenName), nameof(HasUserGivenName), nameof(Name));
                        break;
                    case "UNIT": rec.PropertyChanged += delegate(object s, PropertyChangedEventArgs a) {
                            NotifyFor(nameof(Unit), nameof (Value));
                        };
                        NotifyFor(nameof(Unit), nameof (Value));
                        break;
                    default :
                        if (ProtocolController.ChannelCriteriaPrameters.Contains(rec.Name)) rec.PropertyChanged += delegate(object s, PropertyChangedEventArgs a) {
                            NotifyFor(nameof(IsActive));
                        };
                        NotifyFor(nameof(IsActive));
                        break;
                }
            }
        }

        /// Channel's device function identifier.
        public string Cid { get; protected set; }
        /// <summary>
        /// Used as the grouping key by TrackerStateViewModel; a Cid shorter than three characters
        /// makes Substring throw.
        /// </summary>
        public string CidPrefix { get { return Cid.Substring (0, 3); } }
        #endregion
    }
}
