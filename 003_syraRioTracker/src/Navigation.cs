/*
 * A position fix with time, speed, accuracy, heading and altitude. Latitude and longitude are kept
 * as GeoCoordinate values and exposed both as signed decimals and as degree-minute-second text.
 */
using System;

namespace syraRio.Tracker {
  [Serializable]
  public class Navigation {
    #region public properties
    public DateTime Timestamp { get; set; }
    public double Latitude {
      get { return lat.ToDouble(); }
      // Each set rebuilds the coordinate, and the sign picks N or S. A read recomputes the decimal
      // from the stored degrees, minutes and seconds.
      set { lat = new GeoCoordinate(value, GeoCoordinate.GeoAxis.N); }
    }
    public double Longitude {
      get { return lon.ToDouble(); }
      set { lon = new GeoCoordinate(value, GeoCoordinate.GeoAxis.E); }
    }

    public string LatitudeText {
      get { return lat.ToString(); }
    }

    public string LongitudeText {
      get { return lon.ToString(); }
    }
    public double Velocity {get;set;}
    public double Accuracy {get;set;}
    public double Heading {get;set;}
    public double Altitude {get;set;}
    #endregion

    #region private fields
    /// <summary>
    /// Starting at zero lets the default constructor give 0 values and readable text instead of
    /// null coordinates.
    /// </summary>
    GeoCoordinate lat = new GeoCoordinate(0, GeoCoordinate.GeoAxis.N);
    GeoCoordinate lon = new GeoCoordinate(0, GeoCoordinate.GeoAxis.E);
    #endregion

    #region constructors
    public Navigation() { }
    public Navigation(DateTime timestamp, double latitude, double longitude, double velocity, double accuracy, double heading, double altitude) {
      Timestamp = timestamp;
      Latitude = latitude;
      Longitude = longitude;
      Velocity = velocity;
      Accuracy = accuracy;
      Heading = heading;
      Altitude = altitude;
    }
    #endregion
  }
}
