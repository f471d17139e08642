/*
 * Adds the version 3.3 parsers: an ID-map format in which each channel carries its own count and
 * parameter list, and a reply parser for per-channel parameter values. Both ID-map parsers are
 * built in the static constructor, and IdmapValue reuses IdmapChannelDescr.
 */
using Sprache;
using System;
using System.Collections.Generic;
using System.Linq;

namespace syraRio.Protocol
{
	public static class Commands_3_3
	{
		public static readonly Parser<ChannelConfigDescriptor> IdmapChannelDescr;
		public static readonly Parser<TrackerConfigDescriptor> IdmapValue;

		/// <summary>
		/// A reply only parses when its channel and parameter fields equal CID and CPID exactly.
		/// </summary>
		public static Parser<Tuple<string, string, string>> ChannelParamValue(string CID, string CPID)
		{
			return Grammar.Command("CHANNEL_PARAM_VALUE",
				Grammar.Param(Parse.String(CID).Text()),
				Grammar.Param(Parse.String(CPID).Text()),
				Grammar.Param(Lexer.String)
			);
		}

		static Commands_3_3()
		{
			// A channel ID tuple followed by zero or more '/name' parameters. For example, a tuple
			// whose second item is 2, followed by /a/b, gives Count 2 and Parameters a, b.
			IdmapChannelDescr = (
				from cid in Grammar.CID_Tuple
				from chparams in Parse.Char('/').Then(c => Lexer.Identifier).Many()
				select new ChannelConfigDescriptor
				{
					ID = cid.Item1,
					Count = cid.Item2,
					Parameters = chparams
				}
			);

			// Indices follow the group order here: CHPARAMS at 1 replaces the separate channel and
			// output groups of 3.2, and SCHEDULES at 6 fills Schedules.
			IdmapValue = Grammar.Command("IDMAP_VALUE",
				Grammar.Param(
					SpracheExtensions.DelimitedPermutations<char, object>(
						Parse.Char(':'),
						Grammar.Group("PARAMS", Lexer.Identifier),
						Grammar.Group("CHPARAMS", IdmapChannelDescr),
						Grammar.Group("EVENTS", Lexer.Int),
						Grammar.Group("ACTIONS", Lexer.Int),
						Grammar.Group("CONTOURS", Lexer.Int),
						Grammar.Group("ZONES", Lexer.Int),
						Grammar.Group("SCHEDULES", Lexer.Int)
					).Select(lists => new
						{
							a = lists,
							b = lists.ToArray()
						}).Select(a => new TrackerConfigDescriptor()
						{
							Parameters = (IEnumerable<string>)a.b[0],
							Channels = (IEnumerable<ChannelConfigDescriptor>)a.b[1],
							Events = (IEnumerable<int>)a.b[2],
							Actions = (IEnumerable<int>)a.b[3],
							Contours = (IEnumerable<int>)a.b[4],
							Zones = (IEnumerable<int>)a.b[5],
							Schedules = (IEnumerable<int>)a.b[6]
						}
					)
				)
			);
		}
	}
}
