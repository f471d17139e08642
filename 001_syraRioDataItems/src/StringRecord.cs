/*
 * A named string value that raises change notifications. With opt-in JSON serialization, it writes
 * only its Name and Value properties. Setters skip unchanged values using ordinal comparison.
 */
using System;
using Caliburn.Micro;
using Newtonsoft.Json;

namespace syraRio.DataItems
{
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class StringRecord : PropertyChangedBase, IEquatable<StringRecord>
    {
        private string _name;
        [JsonProperty]
        public string Name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        private string _value;
        [JsonProperty]
        public string Value
        {
            get { return _value; }
            set
            {
                if (string.Equals(_value, value, StringComparison.Ordinal)) return;
                _value = value;
                NotifyOfPropertyChange(() => Value);
            }
        }

        public StringRecord(string in_Name, string in_Value)
        {
            Name = in_Name;
            Value = in_Value;
        }

        public override void NotifyOfPropertyChange(string propertyName)
        {
            base.NotifyOfPropertyChange(propertyName);
        }

        public override string ToString()
        {
            // Produces text like ('key' = 'value').
            return String.Format("('{0}' = '{1}')", Name, Value);
        }

        bool IEquatable<StringRecord>.Equals(StringRecord other)
        {
            // Equal when both Name and Value match ordinally; other must not be null.
            return (Name == other.Name && Value == other.Value);
        }

        public override int GetHashCode()
        {
            // Hashes Name only, which stays consistent with equality because equal records always
            // share a Name; a null Name hashes as empty.
            return (Name ?? string.Empty).GetHashCode();
        }
    } ;

}
