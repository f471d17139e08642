/*
 * Represents one latitude or longitude as degrees, minutes, seconds and a hemisphere letter. It
 * converts to and from signed decimal degrees, where south and west are negative.
 */
using System;

namespace syraRio.DataItems
{
    [Serializable]
    public class GeoCoordinate
    {
        public double Degrees { get; set; }
        public double Minutes { get; set; }
        public double Seconds { get; set; }
        public GeoAxis Axis { get; set; }

        // Parameterless constructor for serialisation
        public GeoCoordinate() { }
        public GeoCoordinate(double value, GeoAxis axis)
        {
            // The passed axis only picks latitude (N/S) or longitude (E/W); the sign of value then
            // picks the hemisphere, so -12.5 with N gives S.
            if ((axis == GeoAxis.N || axis == GeoAxis.S))
            {
                Axis = value < 0 ? GeoAxis.S : GeoAxis.N;
            }
            else
            {
                Axis = value < 0 ? GeoAxis.W : GeoAxis.E;
            }

            // Splits the value using decimal arithmetic: 12.5 gives 12 degrees, then 0.5 × 60 = 30
            // minutes, then 0 seconds. Convert.ToDecimal throws for NaN or infinity.
            var dec = Math.Abs(Convert.ToDecimal(value));

            var deg = Math.Truncate(dec);
            dec = (dec - deg) * 60m;
            var min = Math.Truncate(dec);
            dec = (dec - min) * 60m;
            var sec = dec;

            Degrees = Convert.ToDouble(deg);
            Minutes = Convert.ToDouble(min);
            Seconds = Convert.ToDouble(sec);
        }

        public GeoCoordinate(double degrees, double minutes, double seconds, GeoAxis axis)
        {
            Degrees = degrees;
            Minutes = minutes;
            Seconds = seconds;
            Axis = axis;
        }

        public double ToDouble()
        {
            var dec = this.Degrees + this.Minutes/60 + this.Seconds/3600;
            // Reverses the splitting constructor: 12° 30' 0" S gives 12 + 30/60 = 12.5, negated to
            // -12.5.
            return this.Axis == GeoAxis.W || this.Axis == GeoAxis.S ? -dec : dec;
        }

        public override string ToString()
        {
            // Produces text such as 12° 30' 00.0000 S; degrees of 100 or more print all their
            // digits.
            return String.Format("{0:00}° {1:00}' {2:00.0000} {3}", Degrees, Minutes, Seconds, Axis);
        }

        public enum GeoAxis
        {
            N,
            E,
            S,
            W
        }
    }
}
