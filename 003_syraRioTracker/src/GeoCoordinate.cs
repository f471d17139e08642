/*
 * Represents one latitude or longitude as degrees, minutes, seconds and a compass letter, and
 * converts it to and from signed decimal degrees.
 */
using System;


namespace syraRio.Tracker {
  [Serializable]
  public class GeoCoordinate {
    #region public properties
    public double Degrees { get; set; }

    public double Minutes { get; set; }

    public double Seconds { get; set; }

    public GeoAxis Axis { get; set; }
    #endregion

    #region enums
    public enum GeoAxis {
      N = 0,
      E = 1,
      S = 2,
      W = 3
    }
    #endregion

    #region constructors
    public GeoCoordinate() { }

    public GeoCoordinate(double value, GeoAxis axis) {
      // The axis argument only chooses latitude or longitude, and the sign of value chooses the
      // letter: -12.5 with N gives S.
      if(axis == GeoAxis.N || axis == GeoAxis.S)
        Axis = value < 0 ? GeoAxis.S : GeoAxis.N;
      else
        Axis = value < 0 ? GeoAxis.W : GeoAxis.E;

      // Decimal keeps the truncation steps exact. For 45.7625, 45 is the degrees, 0.7625*60 =
      // 45.75 gives 45 minutes, and 0.75*60 = 45 seconds.
      var decValue = Math.Abs(Convert.ToDecimal(value));
      
      var degrees = decimal.Truncate(decValue);
      decValue = (decValue - degrees) * 60;
      var minutes = decimal.Truncate(decValue);
      decValue = (decValue - minutes) * 60;

      Degrees = Convert.ToDouble(degrees);
      Minutes = Convert.ToDouble(minutes);
      Seconds = Convert.ToDouble(decValue);
    }

    public GeoCoordinate(double degrees, double minutes, double seconds, GeoAxis axis) {
      Degrees = degrees;
      Minutes = minutes;
      Seconds = seconds;
      Axis = axis;
    }
    #endregion

    #region methods
    public double ToDouble() {
      // Reverses the decimal constructor: 45 + 45/60 + 45/3600 = 45.7625, which is negated for S
      // and W.
      var doubleResult = Degrees + Minutes / 60 + Seconds / 3600;
      if (Axis == GeoAxis.W || Axis == GeoAxis.S) doubleResult = -doubleResult;
      return doubleResult;
    }

    public override string ToString() {
      return string.Format("{0:00}° {1:00}' {2:00.0000} {3}", Degrees, Minutes, Seconds, Axis); 
    }
    #endregion
  }
}
