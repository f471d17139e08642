/*
 * Keeps the latest known state of one tracker: the current navigation fix, channels keyed by Cid,
 * parameters keyed by Name, a general log and three separate failure lists. Data comes in through
 * explicitly implemented interface methods, so callers must hold the object as IBasicTracker,
 * IChannelwiseConfigurableTracker or ILoggingTracker to write to it. Readers use the public
 * properties and PropertyChanged. The channel store methods create a missing channel the first
 * time its id appears, so no registration call has to come first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;


using syraRio.Interfaces.Tracker;
using syraRio.Utils;

namespace syraRio.Tracker
{
  public partial class TrackerState : INotifyPropertyChanged, IBasicTracker, IChannelwiseConfigurableTracker, ILoggingTracker
  {
    #region events

    public event PropertyChangedEventHandler PropertyChanged;
    #endregion

    #region properties
    public Navigation CurrentNav
    {
      get{return nav;}
      protected set
      {
        // Navigation raises no change events itself, so a new fix replaces the whole object, and
        // this setter is the one place that signals it.
        if (nav == value) return;

        nav = value;
        OnPropertyChanged("CurrentNav");
      }
    }

    public ObservableKeyedCollection<string, DeviceChannel> Channels
    {
      get { return channels; }
      protected set
      {
        if (channels == value) return;

        channels = value;
        OnPropertyChanged("Channels");
      }
    }

    public ObservableKeyedCollection<string, StringRecord> Params 
    {
      get { return parameters; }
      protected set
      {
        if (parameters == value) return;

        parameters = value;
        OnPropertyChanged("Params");
      }
    }

    public ObservableCollection<LogRecord> Log
    {
      get { return log; }
      protected set
      {
        if (log == value) return;

        log = value;
        OnPropertyChanged("Log");
      }
    }

    public ObservableCollection<LogRecord> ChannelFailures
    {
      get { return channelFailures; }
      protected set
      {
        if (channelFailures == value) return;

        channelFailures = value;
        OnPropertyChanged("ChannelFailures");
      }
    }
    public ObservableCollection<LogRecord> HardwareFailures
    {
      get { return hardwareFailures; }
      protected set
      {
        if (hardwareFailures == value) return;

        hardwareFailures = value;
        OnPropertyChanged("HardwareFailures");
      }
    }
    public ObservableCollection<LogRecord> RequestFailures
    {
      get { return requestFailures; }
      protected set
      {
        if (requestFailures == value) return;

        requestFailures = value;
        OnPropertyChanged("RequestFailures");
      }
    }
    #endregion

    public TrackerState()
    {
      // Every collection and the navigation are created here, so none of these properties is null
      // after construction.
      Params = new ObservableKeyedCollection<string, StringRecord>(i => i.Name);
      Channels = new ObservableKeyedCollection<string, DeviceChannel>(i => i.Cid);

      Log = new ObservableCollection<LogRecord>();
      ChannelFailures = new ObservableCollection<LogRecord>();
      HardwareFailures = new ObservableCollection<LogRecord>();
      RequestFailures = new ObservableCollection<LogRecord>();

      CurrentNav = new Navigation();
    }

    #region Methods
    public TrackerState CloneConfiguration()
    {
      // The new instance keeps its default zero Navigation and empty logs; only parameters and
      // channel configurations are copied.
      var state = new TrackerState();
      state.Params.AddRange(Params.Select(p => new StringRecord(p)));
      state.Channels.AddRange(Channels.Select(c => c.CloneConfiguration()));

      return state;
    }

    #endregion

    #region IBasicTracker contract
    void IBasicTracker.StoreNavigation(DateTime timestamp, double latitude, double longitude, double velocity, double accuracy, double heading, double altitude) {
      CurrentNav = new Navigation(timestamp, latitude, longitude, velocity, accuracy, heading, altitude);
    }

    void IBasicTracker.StoreChannelValue(DateTime timestamp, string CID, double value) {
      // A reading for an unknown CID first adds an empty channel. Readout is then set before
      // Updated, so a listener on Updated already sees the new value.
      if (!Channels.Contains(CID)) { Channels.Add(new DeviceChannel(CID)); }
      Channels[CID].Readout = value;
      Channels[CID].Updated = timestamp;
    }

    void IBasicTracker.StoreParameterValue(string PID, string value) {
      // A new PID is added with its value. An existing one is updated in place, which raises that
      // record's Value change only if the text differs.
      if (!Params.Contains(PID)) { Params.Add(new StringRecord(PID, value)); }
      else { Params[PID].Value = value; }
    }
    #endregion

    #region IChannelwiseConfigurable Contract
    void IChannelwiseConfigurableTracker.StoreChannelParameterValue(string CID, string CPID, string value)
    {
      // Both levels are created on demand. A first call for an unseen CID and CPID adds the
      // channel and then the parameter.
      if (!Channels.Contains(CID)) { Channels.Add(new DeviceChannel(CID)); }
      if (!Channels[CID].Params.Contains(CPID)) { Channels[CID].Params.Add(new StringRecord(CPID, value)); }
      else { Channels[CID].Params[CPID].Value = value; }
    }

    void IChannelwiseConfigurableTracker.StoreRawChannelData(string CID, byte[] data)
    {
      if (!Channels.Contains(CID)) { Channels.Add(new DeviceChannel(CID)); }
      // The array reference is stored as given, so later changes made by the caller to that array
      // show through.
      Channels[CID].RawData = data;
    }
    #endregion

    #region ILoggingTracker Contract
    void ILoggingTracker.StoreLog(DateTime timestamp, string message)
    {
      Log.Add(new LogRecord(timestamp, message));
    }

    void ILoggingTracker.StoreRequestFailure(DateTime timestamp, string message, string request)
    {
      // The request text goes into Comment; for channel failures the CID goes there instead.
      RequestFailures.Add(new LogRecord(timestamp, message, request));
    }
    void ILoggingTracker.StoreChannelFailure(DateTime timestamp, string message, string CID)
    {
      ChannelFailures.Add(new LogRecord(timestamp, message, CID));
    }
    void ILoggingTracker.StoreHardwareFailure(DateTime timestamp, string message)
    {
      HardwareFailures.Add(new LogRecord(timestamp, message));
    }
    #endregion

    #region invokers
    public virtual void OnPropertyChanged(string propertyName)
    {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion

    #region private fields
    private Navigation nav;
    private ObservableKeyedCollection<string, DeviceChannel> channels;
    private ObservableKeyedCollection<string, StringRecord> parameters;
    private ObservableCollection<LogRecord> log, channelFailures, hardwareFailures, requestFailures;
    #endregion
  }
}
