/*
 * Each test starts a fresh Session, drives one job through TrackerConfigurationController or
 * ProtocolController, then checks the exact lines the fake tracker received, the ConnectionState
 * and what TrackerState now holds. Posted lines are handled before Post returns, so assertions can
 * follow at once; only the timeout test has to poll. SessionWithEdits and EditCommands provide a
 * shared edited state and the lines it should produce.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace syraRio.Tests
{
    /// <summary>
    /// Each job of the main window, through TrackerConfigurationController, ProtocolController and
    /// TrackerState after a session start.
    /// </summary>
    public class TrackerJobTests
    {
        [Fact]
        public void LiveDataIsStoredInIdleAndWhileAReplyIsAwaited()
        {
            var s = new Session();
            s.Tracker.Post("NV:240131 235959:55.75:-37.5:150\n");
            // One BC line carries cid and readout pairs, so it sets two channels.
            s.Tracker.Post("BC:U:AIN1:12.5:AIN2:3\n");
            s.Tracker.Post("PING\n");
            s.Tracker.Post("LOG:U:started\n");

            // A read is under way: unsolicited lines are stored without ending the wait.
            s.TCC.UpdateUID("TRK-2");
            // No reply is posted here, so the controller stays in AwaitResponse for the rest of
            // the test.
            Assert.Equal("AwaitResponse", s.TCC.ConnectionState);
            // Within a message "\\:" is an escaped colon, so the request field reads PARAM_SET:X
            // and the message reads refused.
            s.Tracker.Post("FAILURE_REQUEST:240131 120000:PARAM_SET\\:X:refused\n");
            s.Tracker.Post("FAILURE_CHANNEL:U:AIN2:open circuit\n");
            s.Tracker.Post("FAILURE_HARDWARE:U:GSM\n");
            Assert.Equal("AwaitResponse", s.TCC.ConnectionState);

            Assert.Equal(new DateTime(2024, 1, 31, 23, 59, 59), s.State.CurrentNav.Timestamp);
            // The last argument compares the values to nine decimal places.
            Assert.Equal(55.75, s.State.CurrentNav.Latitude, 9);
            Assert.Equal(-37.5, s.State.CurrentNav.Longitude, 9);
            Assert.Equal(12.5, s.State.Channels["AIN1"].Readout);
            Assert.Equal(3, s.State.Channels["AIN2"].Readout);
            Assert.Equal("started", s.State.Log.Single().Message);
            Assert.Equal("refused", s.State.RequestFailures.Single().Message);
            Assert.Equal("PARAM_SET:X", s.State.RequestFailures.Single().Comment);
            Assert.Equal("AIN2", s.State.ChannelFailures.Single().Comment);
            Assert.Equal("GSM", s.State.HardwareFailures.Single().Message);
            Assert.Empty(s.Errors);
        }

        [Fact]
        public void AnUnknownLineIsReportedAndTheSessionGoesOn()
        {
            var s = new Session();
            // HELLO is no known command: it adds one error, and the next line is still parsed.
            s.Tracker.Post("HELLO:1\n");
            s.Tracker.Post("LOG:U:after\n");

            Assert.Single(s.Errors);
            Assert.Equal("after", s.State.Log.Single().Message);
            Assert.Equal("Idle", s.TCC.ConnectionState);
        }

        [Fact]
        public void ChangeUidSetsThenReadsDeviceId()
        {
            var s = new Session();
            // The fake needs a DEVICE_ID value for the read that follows the set.
            s.Tracker.Params["DEVICE_ID"] = "TRK-2";
            s.TCC.UpdateUID("TRK-2");
            // Answers the PARAM_READ sent after the set, which brings the session back to Idle.
            s.Tracker.AnswerReads();

            Assert.Equal(new[] { "PARAM_SET:DEVICE_ID:TRK-2", "PARAM_READ:DEVICE_ID" }, s.Tracker.Sent);
            Assert.Equal("TRK-2", s.State.Params["DEVICE_ID"].Value);
            Assert.Equal("Idle", s.TCC.ConnectionState);
        }

        [Fact]
        public void UpdateFirmwareLoadsWithSha1AndBase64ThenUpdates()
        {
            var s = new Session();
            var image = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            s.TCC.UpdateFirmware(new MemoryStream(image));

            var sha1 = string.Concat(SHA1.HashData(image).Select(b => b.ToString("x2")));
            // The load line carries the lowercase hex SHA-1 of the image and its Base64 text; both
            // lines have the same two 0 fields.
            Assert.Equal(new[] { "FIRMWARE_LOAD:0:0:" + sha1 + ":" + Convert.ToBase64String(image), "FIRMWARE_UPDATE:0:0" }, s.Tracker.Sent);
        }

        [Fact]
        public void RebootSendsPmReboot()
        {
            var s = new Session();
            s.TCC.Reboot();
            Assert.Equal(new[] { "PM_REBOOT" }, s.Tracker.Sent);
        }

        static Session SessionWithEdits()
        {
            var s = new Session();
            s.State.Params["APN"].Value = "apn:2";
            // IMEI is changed too, yet EditCommands holds no line for it, just as a direct set on
            // IMEI sends nothing.
            s.State.Params["IMEI"].Value = "1";
            s.State.Channels["AIN2"].Params["RUN_TLD"].Value = "60";
            return s;
        }

        /// <summary>
        /// The colon in APN's value goes out escaped as "\:".
        /// </summary>
        static readonly string[] EditCommands = { "PARAM_SET:APN:apn\\:2", "CHANNEL_PARAM_SET:AIN2:RUN_TLD:60" };

        [Fact]
        public void SendUpdatesSendsChangedEditableValuesOnce()
        {
            var s = SessionWithEdits();
            s.TCC.SendUpdates();
            Assert.Equal(EditCommands, s.Tracker.Sent);

            s.Tracker.ClearSent();
            // The second call finds nothing new to send.
            s.TCC.SendUpdates();
            Assert.Empty(s.Tracker.Sent);
        }

        [Fact]
        public void PendingCommandsAreShownNotSentAndTheTrackerStaysBound()
        {
            var s = SessionWithEdits();
            // Each pending command ends in a newline, and they are joined with no separator.
            Assert.Equal(string.Concat(EditCommands.Select(c => c + "\n")), s.TCC.GetPendingCommands());
            Assert.Empty(s.Tracker.Sent);

            // Reboot still reaches the tracker, so showing the pending commands did not unbind it.
            s.TCC.Reboot();
            Assert.Equal(new[] { "PM_REBOOT" }, s.Tracker.Sent);
        }

        [Fact]
        public void SaveConfigurationWritesEditableParametersAndChannels()
        {
            var s = new Session();
            var mem = new MemoryStream();
            s.TCC.SaveConfiguration(mem);

            var cfg = JObject.Parse(Encoding.UTF8.GetString(mem.ToArray()));
            // Only APN is written; DEVICE_ID and IMEI are left out of Params.
            Assert.Equal(new[] { "APN" }, ((JObject)cfg["Params"]).Properties().Select(p => p.Name));
            Assert.Equal("internet", (string)cfg["Params"]["APN"]);
            Assert.Equal(new[] { "AIN1", "AIN2" }, ((JObject)cfg["Channels"]).Properties().Select(p => p.Name));
            // Every channel parameter is saved, six for AIN2.
            Assert.Equal(6, ((JObject)cfg["Channels"]["AIN2"]).Count);
            Assert.Equal("Input AIN2", (string)cfg["Channels"]["AIN2"]["NAME"]);
        }

        [Fact]
        public void OpenConfigurationWritesTheFileIntoTheStateAndSendUpdatesSendsIt()
        {
            var s = new Session();
            s.Tracker.Post("BC:U:AIN2:7.5\n");
            var file = "{\"Params\":{\"APN\":\"m2m\",\"DEVICE_ID\":\"TRK-9\",\"IMEI\":\"1\"},\"Channels\":{\"AIN2\":{\"RUN_TLD\":\"5\",\"STOP_TLD\":\"7\"}}}";
            s.TCC.LoadConfiguration(new MemoryStream(Encoding.UTF8.GetBytes(file)));

            var ain2 = s.State.Channels["AIN2"];
            Assert.Equal("m2m", s.State.Params["APN"].Value);
            // DEVICE_ID and IMEI keep the tracker's values, so the file's values for them have no
            // effect.
            Assert.Equal("TRK-1", s.State.Params["DEVICE_ID"].Value);
            Assert.Equal("350000000000001", s.State.Params["IMEI"].Value);
            Assert.Equal("5", ain2.Params["RUN_TLD"].Value);
            Assert.Equal("7", ain2.Params["STOP_TLD"].Value);
            // Parameters the file leaves out, and the readout posted before the load, are kept.
            Assert.Equal("Input AIN2", ain2.Params["NAME"].Value);
            Assert.Equal(6, ain2.Params.Count);
            Assert.Equal(7.5, ain2.Readout);

            s.TCC.SendUpdates();
            // Only the values the load changed are sent: APN and the two AIN2 parameters.
            Assert.Equal(new[] { "PARAM_SET:APN:m2m", "CHANNEL_PARAM_SET:AIN2:RUN_TLD:5", "CHANNEL_PARAM_SET:AIN2:STOP_TLD:7" }, s.Tracker.Sent);
        }

        [Fact]
        public void SaveLogWritesTheWholeTrackerState()
        {
            var s = new Session();
            s.Tracker.Post("BC:U:AIN1:12.5\n");
            s.Tracker.Post("LOG:U:started\n");
            var mem = new MemoryStream();
            s.TCC.SaveTrackerState(mem);

            var state = JObject.Parse(Encoding.UTF8.GetString(mem.ToArray()));
            // Unlike SaveConfiguration, the state dump writes arrays of objects and includes
            // DEVICE_ID.
            Assert.Equal("TRK-1", (string)state["Params"].Single(p => (string)p["Name"] == "DEVICE_ID")["Value"]);
            var ain1 = state["Channels"].Single(c => (string)c["Cid"] == "AIN1");
            Assert.Equal(12.5, (double)ain1["Readout"]);
            Assert.Equal(6, ain1["Params"].Count());
            Assert.Equal("started", (string)state["Log"].Single()["Message"]);
        }

        [Fact]
        public void AnUnansweredReadIsDroppedAfterTheTimeoutAndTheNextRequestIsSent()
        {
            var s = new Session();
            // The fake leaves this read unanswered, so the controller waits, and Reboot is held
            // back behind it.
            s.PC.RequestParameterValue("APN");
            s.TCC.Reboot();
            Assert.Equal(new[] { "PARAM_READ:APN" }, s.Tracker.Sent);

            // Polls every 20 ms for up to about two seconds, until the reboot line shows up after
            // the timeout.
            for (var i = 0; i < 100 && s.Tracker.Sent.Count < 2; i++) Thread.Sleep(20);
            Assert.Equal(new[] { "PARAM_READ:APN", "PM_REBOOT" }, s.Tracker.Sent);
            Assert.Equal("Idle", s.TCC.ConnectionState);
        }
    }
}
