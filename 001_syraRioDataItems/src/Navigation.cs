/*
 * Holds one navigation fix: timestamp, position, velocity, accuracy, heading and altitude.
 * Latitude and longitude are stored as GeoCoordinate objects. They are read back either as signed
 * decimal degrees or as degree-minute-second text.
 */
using System;

namespace syraRio.DataItems
{
    [Serializable]
    public class Navigation
    {
        #region fields

        /// <summary>
        /// Both start at 0, so the getters work on an object built with the empty constructor.
        /// </summary>
        private GeoCoordinate m_lat = new GeoCoordinate(0, GeoCoordinate.GeoAxis.N);
        private GeoCoordinate m_lon = new GeoCoordinate(0, GeoCoordinate.GeoAxis.E);

        #endregion fields

        #region properties

        public DateTime Timestamp { get; set; }

        public double Latitude 
        {
            // Recomputed from degrees, minutes and seconds on every read; the sign given to the
            // setter decides N or S.
            get { return m_lat.ToDouble(); }
            set { this.m_lat = new GeoCoordinate(value, GeoCoordinate.GeoAxis.N); }
        }

        public double Longitude 
        {
            // The E axis only marks this as a longitude; a negative value is stored as W.
            get { return m_lon.ToDouble(); }
            set { this.m_lon = new GeoCoordinate(value, GeoCoordinate.GeoAxis.E); }
        }

        public string LatitudeText 
        {
            get { return m_lat.ToString(); }
        }

        public string LongitudeText 
        {
            get { return m_lon.ToString(); }
        }

        public double Velocity { get; set; }
        public double Accuracy { get; set; }
        public double Heading { get; set; }
        public double Altitude { get; set; }

        #endregion properties

        public Navigation()
        {
        }

        public Navigation(DateTime timestamp, double latitude, double longitude, double velocity, double accuracy, double heading, double altitude) 
        {
            Timestamp = timestamp;
            Latitude = latitude;
            Longitude = longitude;
            Velocity = velocity;
            Accuracy = accuracy;
            Heading = heading;
            Altitude = altitude;
        }
    }
}
