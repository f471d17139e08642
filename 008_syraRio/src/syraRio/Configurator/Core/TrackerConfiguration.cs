/*
 * Converts tracker state to and from a JSON configuration. FromState copies writable global
 * parameter values and every channel's parameter values into string dictionaries. ToJson and
 * FromJson round-trip those dictionaries through Newtonsoft.Json, and ApplyTo writes them back
 * into a TrackerState. Global names in ProtocolController.ReadOnlyParameters or
 * OutOfConfigParameters are dropped on capture and skipped on apply, while channel parameters are
 * not filtered.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using syraRio.Protocol;
using syraRio.Tracker;

namespace syraRio.Configurator.Core
{
    class TrackerConfiguration
    {
        public IDictionary<string, string> Params { get; set; }
        public IDictionary<string, IDictionary<string, string>> Channels { get; set; }

        /// <summary>
        /// Callers outside the class cannot build an empty instance; FromState constructs them
        /// here.
        /// </summary>
        private TrackerConfiguration() {}

        public static TrackerConfiguration FromState(TrackerState ts)
        {
            // Except yields distinct names, so repeated parameter names collapse to one key; for
            // example names A, B, C with B read-only give {A, C}. Two channels sharing a Cid make
            // the Channels ToDictionary throw.
            return new TrackerConfiguration()
            {
                Params = ts.Params.Select(sr => sr.Name)
                    .Except(ProtocolController.ReadOnlyParameters)
                    .Except(ProtocolController.OutOfConfigParameters)
                    .ToDictionary(
                        s => s,
                        s => ts.Params[s].Value),
                Channels = ts.Channels
                    .ToDictionary(
                        ch => ch.Cid,
                        ch => (IDictionary<string, string>)ch.Params.ToDictionary(
                            sr => sr.Name,
                            sr => sr.Value))
            };
        }

        /// <summary>
        /// Only keys present in this configuration are written, less the read-only and
        /// out-of-config names that FromState leaves out; other state entries stay as they were.
        /// Params and Channels must not be null, which happens when the JSON lacks them.
        /// </summary>
        public void ApplyTo(TrackerState ts)
        {
            foreach (var param in Params.Where(p => !ProtocolController.ReadOnlyParameters.Contains(p.Key) && !ProtocolController.OutOfConfigParameters.Contains(p.Key)))
            {
                ts.Params[param.Key] = new StringRecord(param.Key, param.Value);
            }

            foreach (var channel in Channels)
            {
                foreach (var param in channel.Value)
                {
                    // The channel is created only inside the inner loop, so a channel whose
                    // dictionary is empty in the configuration is not added to the state.
                    if (!ts.Channels.Contains(channel.Key)) ts.Channels.Add(new DeviceChannel(channel.Key));
                    ts.Channels[channel.Key].Params[param.Key] = new StringRecord(param.Key, param.Value);
                }
            }
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public static TrackerConfiguration FromJson(string json)
        {
            return JsonConvert.DeserializeObject<TrackerConfiguration>(json);
        }
    }
}
