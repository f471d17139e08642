/*
 * A timestamped message with an optional comment; TrackerState puts a request text or a channel id
 * in the comment for failures.
 */
using System;

namespace syraRio.Tracker {
  public class LogRecord {
    #region properties
    public DateTime Timestamp { get; set; }

    public string Message { get; set; }

    public string Comment { get; set; }
    #endregion

    #region Constructors
    public LogRecord(DateTime timestamp, string message, string comment = "") {
      Timestamp = timestamp;
      Message = message;
      Comment = comment;
    }
    #endregion
  }
}
