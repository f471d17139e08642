/*
 * Models a named string setting that reports changes to its value, plus a comparer that treats two
 * records as equal when both name and value match. The name is set only by the constructor.
 * DeviceChannel and TrackerState use it as the key in their parameter collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace syraRio.Tracker {
  public class StringRecord : INotifyPropertyChanged {
    #region events

    public event PropertyChangedEventHandler PropertyChanged;
    #endregion

    #region properties

    public string Name {
      get { return name; }
      private set {
        if (name == value) return;
        if (name != null && name.Equals(value, StringComparison.Ordinal)) return;

        name = value;
        OnPropertyChanged("Name");
      }
    }

    public string Value {
      get { return value; }
      set {
        // Assigning an equal string raises no event, so storing an unchanged value again stays
        // silent.
        if (this.value == value) return;
        if (this.value != null && this.value.Equals(value, StringComparison.Ordinal)) return;

        this.value = value;
        OnPropertyChanged("Value");
      }
    }
    #endregion

    #region Constructors
    public StringRecord(string name, string value = "") {
      Name = name;
      Value = value;
    }

    /// <summary>
    /// Copy constructor used when configurations are cloned; it gives an independent record.
    /// </summary>
    public StringRecord(StringRecord p) : this(p.Name, p.Value) { }
    #endregion

    public override string ToString() {
      // For example, name "rate" and value "5" print as ('rate' = '5').
      return string.Format("('{0}' = '{1}')", Name, Value);
    }

    #region invokers

    public virtual void OnPropertyChanged(string propertyName) {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion

    #region private fields
    private string name;
    private string value;
    #endregion
  }

  public class StringRecordComparer : IEqualityComparer<StringRecord> {
    public bool Equals(StringRecord x, StringRecord y) {
      // Two nulls count as equal, and a single null never equals a record.
      if (object.ReferenceEquals(x, y)) return true;
      if (object.ReferenceEquals(x, null) || object.ReferenceEquals(y, null)) return false;

      return x.Name == y.Name && x.Value == y.Value;
    }

    public int GetHashCode(StringRecord record) {
      if (object.ReferenceEquals(record, null)) return 0;
      return (record.Name == null ? 0 : record.Name.GetHashCode()) ^ (record.Value == null ? 0 : record.Value.GetHashCode());
    }
  }
}
