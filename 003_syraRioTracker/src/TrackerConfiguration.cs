/*
 * Captures a TrackerState as plain dictionaries of channel settings, params and cookies, each
 * keyed by name. It round-trips them as indented JSON and writes them back with Apply. Params
 * named in m_ServiceParams are left out on capture and skipped again on Apply, so editing the JSON
 * cannot set them.
 */
using System.Collections.Generic;
using System.Linq;

namespace syraRio.Tracker {
	public class TrackerConfiguration {
		public Dictionary<string, DeviceChannelConfiguration> Channels { get; set; }
		public Dictionary<string, string> Params { get; set; }
		public Dictionary<string, string> Cookies { get; set; }

		/// <summary>
		/// Being private, this field is not written by the JSON serializer, and each new instance
		/// gets the set from the field initializer.
		/// </summary>
		private HashSet<string> m_ServiceParams = new HashSet<string>() {
			"DEVICE_ID",
			"ICCID",
			"IMEI",
			"CPU_COUNT",
			"CPU0_FWVER_INSTALLED",
			"CONFIG_CHANGED"
		};

		public TrackerConfiguration() {
			Channels = new Dictionary<string, DeviceChannelConfiguration>();
			Params = new Dictionary<string, string>();
			Cookies = new Dictionary<string, string>();
		}

		public TrackerConfiguration( TrackerState ts )
			: this() {
			// Dictionary.Add throws if ts has a repeated channel id, param name or cookie name.
			foreach (var i in ts.Channels)
				Channels.Add( i.Cid, new DeviceChannelConfiguration( i ) );
			foreach (var k in ts.Params.Where( sr => !m_ServiceParams.Contains( sr.Name ) ))
				Params.Add( k.Name, k.Value );
			foreach (var z in ts.Cookies)
				Cookies.Add( z.Name, z.Value );
		}

		public string ToJson() {
			return Newtonsoft.Json.JsonConvert.SerializeObject( this, Newtonsoft.Json.Formatting.Indented );
		}
		public static TrackerConfiguration FromJson( string cfg ) {
			return Newtonsoft.Json.JsonConvert.DeserializeObject<TrackerConfiguration>( cfg );
		}

		public void Apply( TrackerState ts ) {
			foreach (var i in Params.Where( p => !m_ServiceParams.Contains( p.Key ) ))
				ts.Params[i.Key].Value = i.Value;
			foreach (var k in Cookies)
				ts.Cookies[k.Key].Value = k.Value;
			foreach (var z in Channels)
				z.Value.Apply( ts.Channels[z.Key] );
		}

	}
}
