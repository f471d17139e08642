/*
 * Holds one device channel's id, its latest reading and time, its raw bytes and a name-keyed set
 * of string parameters, and raises PropertyChanged for each property. Setters skip the event when
 * the new value equals the old one. CloneConfiguration makes a fresh channel that carries only the
 * id and copies of the parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


using syraRio.Utils;


namespace syraRio.Tracker {
  public class DeviceChannel : INotifyPropertyChanged {
    #region events

    public event PropertyChangedEventHandler PropertyChanged;
    #endregion

    #region properties

    public string Cid {
      get { return cid; }
      private set {
        if (string.Equals(cid, value, StringComparison.Ordinal)) return;

        cid = value;
        OnPropertyChanged("Cid");
      }
    }

    public double Readout {
      get { return readout; }
      set {
        // NaN never equals itself, so assigning NaN again still raises the event.
        if (readout == value) return;
        
        readout = value;
        OnPropertyChanged("Readout");
      }
    }

    public DateTime Updated {
      get { return updated; }
      set {
        if (DateTime.Equals(updated, value)) return;

        updated = value;
        OnPropertyChanged("Updated");
      }
    }

    public byte[] RawData {
      get { return rawData; }
      set {
        // This is a reference comparison, so refilling the same array in place and assigning it
        // again raises no event.
        if (rawData == value) return;

        rawData = value;
        OnPropertyChanged("RawData");
      }
    }

    public ObservableKeyedCollection<string, StringRecord> Params {
      get { return parameters; }
      protected set {
        if (parameters == value) return;

        parameters = value;
        OnPropertyChanged("Params");
      }
    }
    #endregion

    #region Constructors
    public DeviceChannel(string cid) {
      Cid = cid;
      Params = new ObservableKeyedCollection<string, StringRecord>(i => i.Name);
      // NaN and MinValue mark a channel that has not received a reading yet.
      Readout = double.NaN;
      Updated = DateTime.MinValue;
    }
    #endregion

    #region Methods
    public DeviceChannel CloneConfiguration() {
      // Readout, Updated and RawData are not copied, so the clone starts at NaN, MinValue and
      // null. Each parameter is a new StringRecord, so edits to the clone leave the source
      // untouched.
      var channel = new DeviceChannel(Cid);
      channel.Params.AddRange(Params.Select(p => new StringRecord(p)));
      return channel;
    }
    #endregion

    #region invokers
    public virtual void OnPropertyChanged(string propertyName) {
      // The handler is read into a local once, so an unsubscribe between the null check and the
      // call cannot leave it null.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion

    #region private fields
    private string cid;
    private double readout;
    private DateTime updated;
    private byte[] rawData;
    private ObservableKeyedCollection<string, StringRecord> parameters;
    #endregion
  }
}
