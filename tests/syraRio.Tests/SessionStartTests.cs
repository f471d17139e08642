/*
 * Starts one Session and checks the whole start sequence: the exact lines sent, in order, and what
 * the state, the active version and the pending commands hold afterwards.
 */
using System.Linq;
using syraRio.Protocol;
using Xunit;

namespace syraRio.Tests
{
    public class SessionStartTests
    {
        [Fact]
        public void SessionStartReadsIdMapParametersAndChannelsThenGoesIdle()
        {
            var s = new Session();

            // Each channel is read for the same six parameters in this order, and all of AIN1's
            // reads come before AIN2's.
            var channelReads = new[] { "AIN1", "AIN2" }.SelectMany(cid =>
                new[] { "RUN_TLD", "STOP_TLD", "PATH_TLD", "VAL_TLD", "GEOSNAP", "NAME" }
                    .Select(cpid => "CHANNEL_PARAM_READ:" + cid + ":" + cpid));
            Assert.Equal(new[] { "IDMAP_READ", "PARAM_READ:APN", "PARAM_READ:IMEI" }.Concat(channelReads), s.StartLines);

            // DEVICE_ID takes the value the tracker gave in its ID line, not a PARAM_VALUE reply.
            Assert.Equal("TRK-1", s.State.Params["DEVICE_ID"].Value);
            Assert.Equal("internet", s.State.Params["APN"].Value);
            Assert.Equal("350000000000001", s.State.Params["IMEI"].Value);
            Assert.Equal(new[] { "AIN1", "AIN2" }, s.State.Channels.Select(c => c.Cid));
            foreach (var ch in s.State.Channels)
            {
                Assert.Equal(6, ch.Params.Count);
                Assert.Equal("0", ch.Params["GEOSNAP"].Value);
                Assert.Equal("Input " + ch.Cid, ch.Params["NAME"].Value);
            }
            // The active version follows the VERSION line posted first.
            Assert.Equal(new System.Version(3, 3), s.PC.ActiveVersion);
            Assert.Equal("Idle", s.TCC.ConnectionState);
            Assert.Equal("", s.TCC.GetPendingCommands());
            Assert.Empty(s.Errors);
        }
    }
}
