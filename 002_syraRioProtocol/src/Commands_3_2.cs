/*
 * Defines the Sprache parsers for the text commands of protocol version 3.2. Each parser is built
 * with Grammar.Command from a keyword and its Grammar.Param fields. Fixed parsers are built once
 * in the static constructor. ParamValue is built on each call because it has to match one specific
 * parameter ID. Results are plain tuples or TrackerConfigDescriptor objects, several of which the
 * state classes route to Interpreter methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sprache;

namespace syraRio.Protocol
{
	public static class Commands_3_2
	{
		public static readonly Parser<string> Version;
		public static readonly Parser<string> Auth;
		public static readonly Parser<object> Ping;

		public static readonly Parser<Tuple<DateTime, double[]>> Navigation_3_0;
		public static readonly Parser<Tuple<DateTime, double[]>> Navigation;
		public static readonly Parser<Tuple<DateTime, Tuple<string, double>[]>> BoardControl;

		/// <summary>
		/// A reply only parses when its first field is exactly PID, so an answer about a different
		/// parameter fails instead of being credited to this request.
		/// </summary>
		public static Parser<Tuple<string, string>> ParamValue(string PID)
		{
			return Grammar.Command("PARAM_VALUE",
				Grammar.Param(Parse.String(PID).Text()),
				Grammar.Param(Lexer.String)
			);
		}

		public static readonly Parser<Tuple<DateTime, string>> Log;
		public static readonly Parser<Tuple<DateTime, string, string>> RequestFailure;
		public static readonly Parser<Tuple<DateTime, string, string>> ChannelFailure;
		public static readonly Parser<Tuple<DateTime, string>> HardwareFailure;
		public static readonly Parser<TrackerConfigDescriptor> IdmapValue;
		public static readonly Parser<Tuple<string, double[], bool>> ChannelValue;

		static Commands_3_2()
		{
			Version = Grammar.Command("VERSION",
				Grammar.Param(Lexer.String)
			);

			Auth = Grammar.Command("ID",
				Grammar.Param(Lexer.String)
			);

			Ping = Grammar.Command("PING");

			// The older navigation form requires exactly five numbers after the timestamp.
			Navigation_3_0 = Grammar.Command("NAV",
				Grammar.Param(Lexer.Timestamp),
				Grammar.Param(Lexer.Double).Repeat(5).Select(d => d.ToArray()));

			// Accepts three to six numbers. For example, a line with only latitude, longitude and
			// altitude yields a three-element array, and Interpreter.NV passes NaN for the missing
			// trailing values.
			Navigation = Grammar.Command("NV",
				Grammar.Param(Lexer.Timestamp),
				Grammar.Param(Lexer.Double).Repeat(3, 6).Select(d => d.ToArray())
			);

			// A Timestamp_U timestamp followed by one or more channel-ID/value pairs; a command
			// with no pairs does not parse.
			BoardControl = Grammar.Command("BC",
				Grammar.Param(Lexer.Timestamp_U),
				(
					from cid in Grammar.Param(Grammar.CID_String)
					from val in Grammar.Param(Lexer.Double)
					select Tuple.Create(cid, val)
				).AtLeastOnce().Select(readouts => readouts.ToArray())
			);

			Log = Grammar.Command("LOG",
				Grammar.Param(Lexer.Timestamp_U),
				Grammar.Param(Lexer.String)
			);

			RequestFailure = Grammar.Command("FAILURE_REQUEST",
				Grammar.Param(Lexer.Timestamp_U),
				Grammar.Param(Lexer.String),
				Grammar.Param(Lexer.String)
			);

			ChannelFailure = Grammar.Command("FAILURE_CHANNEL",
				Grammar.Param(Lexer.Timestamp_U),
				Grammar.Param(Grammar.CID_String),
				Grammar.Param(Lexer.String)
			);

			HardwareFailure = Grammar.Command("FAILURE_HARDWARE",
				Grammar.Param(Lexer.Timestamp_U),
				Grammar.Param(Lexer.String)
			);

			// The casts below pick results by each group's position in this argument list (PARAMS
			// 0, CHANNELS 2, OUTPUTS 3, EVENTS 4 and so on), so adding or moving a group means
			// renumbering every index. Channels and outputs are merged with Union, which drops
			// duplicate IDs, and each becomes a descriptor with Count 1 and no parameters.
			// Schedules is left unset.
			IdmapValue = Grammar.Command("IDMAP_VALUE",
				Grammar.Param(
					SpracheExtensions.DelimitedPermutations<char, object>(
						Parse.Char(':'),
						Grammar.Group("PARAMS", Lexer.Identifier),
						Grammar.Group("COOKIES", Lexer.Identifier),
						Grammar.Group("CHANNELS", Grammar.CID_String),
						Grammar.Group("OUTPUTS", Grammar.CID_String),
						Grammar.Group("EVENTS", Lexer.Int),
						Grammar.Group("ACTIONS", Lexer.Int),
						Grammar.Group("CONTOURS", Lexer.Int),
						Grammar.Group("ZONES", Lexer.Int)
					).Select(lists => new
						{
							a = lists,
							b = lists.ToArray()
						}).Select(a => new TrackerConfigDescriptor()
						{
							Parameters = (IEnumerable<string>)a.b[0],
							Channels = ((IEnumerable<string>)a.b[2]).Union((IEnumerable<string>)a.b[3])
								.Select(c => new ChannelConfigDescriptor()
									{
										ID = c,
										Count = 1,
										Parameters = Enumerable.Empty<string>()
									}
								),
							Events = (IEnumerable<int>)a.b[4],
							Actions = (IEnumerable<int>)a.b[5],
							Contours = (IEnumerable<int>)a.b[6],
							Zones = (IEnumerable<int>)a.b[7]
						}
					)
				)
			);

			// Four numbers followed by an integer flag; only 1 becomes true, and any other integer
			// gives false.
			ChannelValue = Grammar.Command("CHANNEL_VALUE",
				Grammar.Param(Grammar.CID_String),
				Grammar.Param(Lexer.Double).Repeat(4).Select(list => list.ToArray()),
				Grammar.Param(Lexer.Int).Select(b => b == 1)
			);
		}
	}
}
