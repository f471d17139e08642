/*
 * Checks single rules directly against Emitter, Lexer, Grammar and Commands_3_2 through their
 * Sprache parsers, or through a fresh Session whose fake tracker posts raw text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sprache;
using syraRio.Protocol;
using Xunit;

namespace syraRio.Tests
{
    /// <summary>
    /// The rules the jobs rest on: the protocol's text, the controller's line splitting and the
    /// read-only parameters.
    /// </summary>
    public class ProtocolRuleTests
    {
        [Fact]
        public void EmitterEscapesWhatLexerStringReadsBack()
        {
            // The value holds a colon, a backslash and a newline, and each of them gains one
            // leading backslash in the emitted line.
            var value = "a:b\\c\nd";
            var line = Emitter.ParamSet("APN", value);
            Assert.Equal("PARAM_SET:APN:a\\:b\\\\c\\\nd\n", line);
            // Renaming the command lets the PARAM_VALUE parser read the set line back, which
            // proves the round trip.
            Assert.Equal(value, Commands_3_2.ParamValue("APN").Parse(line.Replace("PARAM_SET", "PARAM_VALUE")).Item2);
        }

        [Fact]
        public void DoubleReadsNanAndInfinities()
        {
            Assert.True(double.IsNaN(Lexer.Double.Parse("NAN")));
            Assert.Equal(double.PositiveInfinity, Lexer.Double.Parse("+INF"));
            Assert.Equal(double.NegativeInfinity, Lexer.Double.Parse("-INF"));
            Assert.Equal(-2.5, Lexer.Double.Parse("-2.5"));
        }

        [Fact]
        public void ChannelIdsHaveNoLeadingZeroAndTimestampsMayBeUnknown()
        {
            Assert.Equal("ABC0", Grammar.CID_String.End().Parse("ABC0"));
            Assert.Equal("ABC12", Grammar.CID_String.End().Parse("ABC12"));
            // ABC012 is refused because its digits start with 0, while ABC0 alone is accepted.
            Assert.False(Grammar.CID_String.End().TryParse("ABC012").WasSuccessful);
            Assert.Equal(DateTime.MinValue, Lexer.Timestamp_U.Parse("U"));
        }

        [Fact]
        public void LinesSplitAcrossChunksOrHoldingEscapedNewlinesGiveOneCommandEach()
        {
            var s = new Session();
            // The first line arrives in two chunks. Within a message, "\\\n" is an escaped
            // newline, while "\\\\" followed by "\n" is an escaped backslash and then the real end
            // of the line.
            s.Tracker.Post("LOG:U:fir");
            s.Tracker.Post("st\nLOG:U:two\\\nlines\n");
            s.Tracker.Post("LOG:U:dir\\\\\nLOG:U:last\n");

            Assert.Equal(new[] { "first", "two\nlines", "dir\\", "last" }, s.State.Log.Select(l => l.Message));
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void AFailedStateSwitchLeavesTheControllerWorking()
        {
            var s = new Session();
            // The switch to Unknown throws, and the reboot that follows shows the controller still
            // sends and returns to Idle.
            Assert.Throws<KeyNotFoundException>(() => s.PC.SwitchToState(ProtocolController.ConnectionState.Unknown));

            s.TCC.Reboot();
            Assert.Equal(new[] { "PM_REBOOT" }, s.Tracker.Sent);
            Assert.Equal("Idle", s.TCC.ConnectionState);
        }

        [Fact]
        public void ASetOnAReadOnlyParameterSendsNothing()
        {
            var s = new Session();
            s.PC.SetParameterValue("IMEI", "1");
            Assert.Empty(s.Tracker.Sent);
            Assert.Equal("Idle", s.TCC.ConnectionState);
        }
    }
}
