/*
 * Forwards parsed command tuples to the tracker interfaces, with one static method per command.
 * Each method reorders fields or fills gaps where the parser result and the store call differ.
 */
using syraRio.Interfaces.Tracker;
using System;

namespace syraRio.Protocol
{
	internal static class Interpreter
	{
		public static void NV(IBasicTracker trk, Tuple<DateTime, double[]> t)
		{
			// Navigation commands carry three to six numbers, and any position past the received
			// length is passed as NaN. For example, a four-value command supplies course and
			// leaves the last two arguments NaN.
			var arglen = t.Item2.Length;

			trk.StoreNavigation(t.Item1,
				t.Item2[0], // LATITUDE
				t.Item2[1], // LONGITUDE
				t.Item2[2], // ALTITUDE
				arglen > 3 ? t.Item2[3] : double.NaN, // COURSE
				arglen > 4 ? t.Item2[4] : double.NaN, // SPEED
				arglen > 5 ? t.Item2[5] : double.NaN // VALID
			);
		}

		/// <summary>
		/// The older form always has exactly five numbers. Course is passed as NaN, and the fourth
		/// and fifth numbers fill the last two arguments.
		/// </summary>
		public static void NAV(IBasicTracker trk, Tuple<DateTime, double[]> t)
		{
			trk.StoreNavigation(t.Item1,
				t.Item2[0], // LATITUDE
				t.Item2[1], // LONGITUDE
				t.Item2[2], // ALTITUDE
				double.NaN, // COURSE
				t.Item2[3], // VALID
				t.Item2[4] // SATELLITES
			);
		}

		/// <summary>
		/// Each channel/value pair becomes its own store call, and all of them share the command's
		/// timestamp.
		/// </summary>
		public static void BC(IBasicTracker trk, Tuple<DateTime, Tuple<string, double>[]> t)
		{
			foreach (var readout in t.Item2)
			{
				trk.StoreChannelValue(t.Item1, readout.Item1, readout.Item2);
			}
		}

		public static void PARAM_VALUE(IBasicTracker trk, Tuple<string, string> t)
		{
			trk.StoreParameterValue(t.Item1, t.Item2);
		}

		public static void LOG(ILoggingTracker trk, Tuple<DateTime, string> t)
		{
			trk.StoreLog(t.Item1, t.Item2);
		}

		public static void RQ_FAILURE(ILoggingTracker trk, Tuple<DateTime, string, string> t)
		{
			// The arguments go as timestamp, third field, then second field; CH_FAILURE below uses
			// the same order.
			trk.StoreRequestFailure(t.Item1, t.Item3, t.Item2);
		}

		public static void CH_FAILURE(ILoggingTracker trk, Tuple<DateTime, string, string> t)
		{
			trk.StoreChannelFailure(t.Item1, t.Item3, t.Item2);
		}

		public static void HW_FAILURE(ILoggingTracker trk, Tuple<DateTime, string> t)
		{
			trk.StoreHardwareFailure(t.Item1, t.Item2);
		}

		public static void CHPARAM_VALUE(IChannelwiseConfigurableTracker trk, Tuple<string, string, string> t)
		{
			trk.StoreChannelParameterValue(t.Item1, t.Item2, t.Item3);
		}
	}
}
