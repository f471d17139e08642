/*
 * FakeTracker takes the place of a serial connection. The controller's writes arrive through
 * ReceiveData, and Post raises DataPosted as if the tracker had sent those bytes. Each sent line
 * is stored twice: in a history that tests assert on, and in a queue that AnswerReads drains.
 * Because of that queue, a reply that makes the controller send new reads gets those reads
 * answered in the same call. Session builds the usual start: it fills the fake's values, binds the
 * controller, posts VERSION, ID and the ID map, answers every read, then clears the history so
 * each test sees only its own traffic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using syraRio.Configurator.Core;
using syraRio.Interfaces;
using syraRio.Protocol;
using syraRio.Tracker;

namespace syraRio.Tests
{
    /// <summary>
    /// Plays the tracker: records every line the controller sends and posts the tracker's lines
    /// back, answering PARAM_READ and CHANNEL_PARAM_READ from its own values.
    /// </summary>
    class FakeTracker : ITrackerConnection
    {
        /// <summary>
        /// Every line sent since the last ClearSent, in order. Its lock also guards m_unanswered.
        /// </summary>
        readonly List<string> m_sent = new List<string>();
        /// <summary>
        /// Lines AnswerReads has not yet looked at. Lines other than the two read commands are
        /// dequeued and skipped.
        /// </summary>
        readonly Queue<string> m_unanswered = new Queue<string>();

        /// <summary>
        /// Params is keyed by parameter name and ChannelParams by "cid/cpid", such as "AIN2/NAME".
        /// A read for a key that is absent makes AnswerReads throw KeyNotFoundException.
        /// </summary>
        public Dictionary<string, string> Params = new Dictionary<string, string>();
        public Dictionary<string, string> ChannelParams = new Dictionary<string, string>();

        public string ConnectionID { get { return "COM-TEST"; } }
        public event EventHandler<RawDataEventArgs> DataPosted;
        public event EventHandler<ErrorEventArgs> ErrorOccurred;
        public event EventHandler<TrackerConnectionEventArgs> Disconnected;

        /// <summary>
        /// Returns a copy, so a test can keep the list while more lines arrive.
        /// </summary>
        public List<string> Sent { get { lock (m_sent) return m_sent.ToList(); } }

        public void ReceiveData(object sender, RawDataEventArgs args)
        {
            lock (m_sent)
            {
                // One write may carry several lines, and the trailing newline leaves an empty last
                // piece that is dropped; "A\nB\n" gives A and B.
                foreach (var line in Encoding.UTF8.GetString(args.Data).Split('\n').Where(l => l.Length > 0))
                {
                    m_sent.Add(line);
                    m_unanswered.Enqueue(line);
                }
            }
        }

        public void Post(string line)
        {
            // The subscribed handlers run before Post returns, so the controller has already seen
            // the line when a test asserts.
            DataPosted(this, new RawDataEventArgs(Encoding.UTF8.GetBytes(line)));
        }

        /// <summary>
        /// Answers each read the controller has sent, including those sent while answering.
        /// </summary>
        public void AnswerReads()
        {
            // Loops until the queue is empty, so a read sent in answer to a reply is answered too.
            while (true)
            {
                string line;
                lock (m_sent)
                {
                    if (m_unanswered.Count == 0) return;
                    line = m_unanswered.Dequeue();
                }
                // "CHANNEL_PARAM_READ:AIN2:NAME" splits into three fields and is answered with
                // "CHANNEL_PARAM_VALUE:AIN2:NAME:Input AIN2".
                var f = line.Split(':');
                if (f[0] == "PARAM_READ")
                    Post(string.Format("PARAM_VALUE:{0}:{1}\n", f[1], Params[f[1]]));
                else if (f[0] == "CHANNEL_PARAM_READ")
                    Post(string.Format("CHANNEL_PARAM_VALUE:{0}:{1}:{2}\n", f[1], f[2], ChannelParams[f[1] + "/" + f[2]]));
            }
        }

        public void ClearSent()
        {
            // Clears both lists, so reads left over from earlier are not answered later.
            lock (m_sent) { m_sent.Clear(); m_unanswered.Clear(); }
        }

        public void Disconnect() { }
        public void Dispose() { }
    }

    /// <summary>
    /// A tracker session started as the program joins it: TrackerState, ProtocolController and
    /// TrackerConfigurationController bound to a FakeTracker that has sent VERSION and ID and
    /// answered the ID map and every read.
    /// </summary>
    class Session
    {
        public readonly TrackerState State = new TrackerState();
        public readonly ProtocolController PC = new ProtocolController();
        public readonly FakeTracker Tracker = new FakeTracker();
        public readonly TrackerConfigurationController TCC;
        public readonly List<string> Errors = new List<string>();
        public readonly List<string> StartLines;

        public const string IdMap = "IDMAP_VALUE:PARAMS{APN,IMEI}:CHPARAMS{AIN2/NAME}\n";

        public Session()
        {
            TCC = new TrackerConfigurationController(State, PC);
            PC.ErrorOccurred += (s, a) => Errors.Add(a.WhatHappened);
            Tracker.Params["APN"] = "internet";
            Tracker.Params["IMEI"] = "350000000000001";
            // AIN1 and AIN2 each get "0" for every mandatory channel parameter plus a NAME, so
            // every channel read made during the start finds a value.
            foreach (var cid in new[] { "AIN1", "AIN2" })
            {
                foreach (var cpid in ProtocolController.MandatoryChannelParameters)
                    Tracker.ChannelParams[cid + "/" + cpid] = "0";
                Tracker.ChannelParams[cid + "/NAME"] = "Input " + cid;
            }
            // Binding has to come before the posts, since Post raises DataPosted directly.
            TCC.BindToTracker(Tracker);
            Tracker.Post("VERSION:3.3\n");
            Tracker.Post("ID:TRK-1\n");
            Tracker.Post(IdMap);
            Tracker.AnswerReads();
            // Sent returns a copy, so ClearSent does not empty StartLines.
            StartLines = Tracker.Sent;
            Tracker.ClearSent();
        }
    }
}
