/*
 * Holds one device channel's identity, latest reading and check-in settings as a bindable object
 * that raises change notifications through Caliburn.Micro's PropertyChangedBase. Every setter
 * returns early when the value is unchanged, so listeners only hear about real changes. Setters of
 * values that feed a computed property also announce that property: RawValue announces ValueText,
 * and each check-in setting announces IsActive. IsActive is derived from the five check-in
 * settings and can also be written to switch them all off at once. The copy constructor reuses
 * UpdateDescription for the check-in part.
 */
using System;
using Caliburn.Micro;

namespace syraRio.DataItems
{
    [Serializable]
    public partial class DeviceChannel : PropertyChangedBase, IEquatable<DeviceChannel>
    {
        #region fields

        private string _cid;
        private string _name;
        private string _unit;
        private double _rawValue;
        private DateTime _latestUpdate;

        /// <summary>
        /// Check-in settings. IsActive reports true as long as any of the four numbers is nonzero
        /// or the snap flag is set.
        /// </summary>
        private double _checkInPeriodRunning;
        private double _checkInPeriodStopped;
        private double _checkInDistance;
        private double _checkInThreshold;
        private bool _checkInNavigationSnap;

        #endregion fields

        #region constructors

        public DeviceChannel(string cid = null)
        {
            Cid = cid;
            // Name and Unit start as empty strings rather than null, while Cid keeps whatever was
            // passed, null included.
            Name = "";
            Unit = "";
        }

        /// <summary>
        /// Copies the name and unit, the check-in settings, then the current reading and its time,
        /// so the copy starts with the source's state.
        /// </summary>
        public DeviceChannel(DeviceChannel c) : this(c.Cid)
        {
            Name = c.Name;
            Unit = c.Unit;
            // Settings are copied before the reading, through the same setters, so each assignment
            // raises its own notification; c must not be null.
            UpdateDescription(c);

            // Provide existing data
            RawValue = c.RawValue;
            LatestUpdate = c.LatestUpdate;
        }

        #endregion constructors

        #region properties
        public string Cid
        {
            get { return _cid; }
            set {
                if (string.Equals(_cid, value, StringComparison.Ordinal)) return;
                _cid = value;
                NotifyOfPropertyChange(() => Cid);
            }
        }

        public string Name
        {
            get { return _name; }
            set {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }
        
        public string Unit
        {
            get {
                return _unit;
            }
            set {
                if (string.Equals(_unit, value, StringComparison.Ordinal)) return;
                _unit = value;
                NotifyOfPropertyChange(() => Unit);
            }
        }

        public double RawValue
        {
            get { return _rawValue; }
            set {
                // This is an exact comparison, and NaN never equals itself, so assigning NaN
                // notifies every time.
                if(_rawValue == value) return;
                _rawValue = value;
                // ValueText is computed from RawValue, so bindings to it must hear about the
                // change too.
                NotifyOfPropertyChange(() => ValueText);
                NotifyOfPropertyChange(() => RawValue);
            }
        }

        public DateTime LatestUpdate
        {
            get { return _latestUpdate; }
            set {
                if (DateTime.Equals(_latestUpdate, value)) return;
                _latestUpdate = value;
                NotifyOfPropertyChange(() => LatestUpdate);
            }
        }

        public double CheckInPeriodRunning
        {
            get { return _checkInPeriodRunning; }
            set {
                if(_checkInPeriodRunning == value) return;
                _checkInPeriodRunning = value;
                // IsActive is computed from this setting, so it is announced along with it even
                // when its result stays the same.
                NotifyOfPropertyChange(() => IsActive);
                NotifyOfPropertyChange(() => CheckInPeriodRunning);
            }
        }

        public double CheckInPeriodStopped
        {
            get { return _checkInPeriodStopped; }
            set {
                if(_checkInPeriodStopped == value) return;
                _checkInPeriodStopped = value;
                NotifyOfPropertyChange(() => IsActive);
                NotifyOfPropertyChange(() => CheckInPeriodStopped);
            }
        }

        public double CheckInDistance
        {
            get { return _checkInDistance; }
            set {
                if(_checkInDistance == value) return;
                _checkInDistance = value;
                NotifyOfPropertyChange(() => IsActive);
                NotifyOfPropertyChange(() => CheckInDistance);
            }
        }
        
        public double CheckInThreshold
        {
            get { return _checkInThreshold; }
            set {
                if(_checkInThreshold == value) return;
                _checkInThreshold = value;
                NotifyOfPropertyChange(() => IsActive);
                NotifyOfPropertyChange(() => CheckInThreshold);
            }
        }

        public bool CheckInNavigationSnap
        {
            get { return _checkInNavigationSnap; }
            set {
                if(_checkInNavigationSnap == value) return;
                _checkInNavigationSnap = value;
                NotifyOfPropertyChange(() => IsActive);
                NotifyOfPropertyChange(() => CheckInNavigationSnap);
            }
        }

        public string ValueText
        {
            // Formats with the current culture, so 1.5 shows as "1,5" under a culture that uses a
            // decimal comma.
            get { return RawValue.ToString(); }
        }
        
        public bool IsActive
        {
            get {
                // For example, CheckInPeriodRunning = 30 with every other setting zero or false
                // gives true.
                return CheckInPeriodRunning != 0 || CheckInPeriodStopped != 0 || CheckInDistance != 0 || CheckInThreshold != 0 || CheckInNavigationSnap;
            }
            set {
                if(IsActive == value) return;
                if (value)
                {
                    // Turning on only sets the snap flag and leaves the numeric settings as they
                    // are; that flag alone makes the getter return true.
                    CheckInNavigationSnap = true;
                }
                else
                {
                    // Turning off must clear all five, since any one left nonzero or true would
                    // keep the getter returning true.
                    CheckInPeriodRunning = 0;
                    CheckInPeriodStopped = 0;
                    CheckInDistance = 0;
                    CheckInThreshold = 0;
                    CheckInNavigationSnap = false;
                }
                NotifyOfPropertyChange(() => IsActive);
            }
        }

        #endregion properties


        #region public methods

        /// <summary>
        /// Copies only the check-in settings from chn and leaves Cid, Name, Unit and the reading
        /// untouched; chn must not be null.
        /// </summary>
        public void UpdateDescription(DeviceChannel chn)
        {
            CheckInDistance = chn.CheckInDistance;
            CheckInPeriodRunning = chn.CheckInPeriodRunning;
            CheckInPeriodStopped = chn.CheckInPeriodStopped;
            CheckInThreshold = chn.CheckInThreshold;
            CheckInNavigationSnap = chn.CheckInNavigationSnap;
        }

        #endregion public methods


        #region overrides

        /// <summary>
        /// Channels are equal when their Cids are; other must not be null.
        /// </summary>
        bool IEquatable<DeviceChannel>.Equals(DeviceChannel other)
        {
            return Cid == other.Cid;
        }

        public override int GetHashCode()
        {
            // Hashes the Cid, the same key that equality uses, with null treated as an empty
            // string so channels without a Cid still hash.
            return (Cid ?? string.Empty).GetHashCode();
        }

        #endregion overrides
    }
}
