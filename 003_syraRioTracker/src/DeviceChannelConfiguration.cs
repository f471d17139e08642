/*
 * Holds the five check-in settings of a device channel as a detached value. The constructor copies
 * them out of a DeviceChannel, and Apply writes the same five back. This lets a copy be stored,
 * compared or edited, then pushed onto a channel later. Equality and hashing use exactly those
 * five fields.
 */
using System;
using syraRio.DataItems;

namespace syraRio.Tracker {
	public class DeviceChannelConfiguration : IEquatable<DeviceChannelConfiguration> {

		public double CheckInDistance { get; set; }
		public double CheckInPeriodRunning { get; set; }
		public double CheckInPeriodStopped { get; set; }
		public double CheckInThreshold { get; set; }
		public bool CheckInNavigationSnap { get; set; }

		public DeviceChannelConfiguration() { }

		/// <summary>
		/// Reads dc once, so later changes to dc do not show in this copy.
		/// </summary>
		public DeviceChannelConfiguration( DeviceChannel dc ) {
			CheckInDistance = dc.CheckInDistance;
			CheckInNavigationSnap = dc.CheckInNavigationSnap;
			CheckInPeriodRunning = dc.CheckInPeriodRunning;
			CheckInPeriodStopped = dc.CheckInPeriodStopped;
			CheckInThreshold = dc.CheckInThreshold;
		}


		public void Apply( DeviceChannel dc ) {
			dc.CheckInDistance = CheckInDistance;
			dc.CheckInNavigationSnap = CheckInNavigationSnap;
			dc.CheckInPeriodRunning = CheckInPeriodRunning;
			dc.CheckInPeriodStopped = CheckInPeriodStopped;
			dc.CheckInThreshold = CheckInThreshold;
		}

		/// <summary>
		/// This is an explicit implementation, so it is reached only through IEquatable. Doubles
		/// are compared with exact ==.
		/// </summary>
		bool IEquatable<DeviceChannelConfiguration>.Equals( DeviceChannelConfiguration other ) {
			return (
				CheckInPeriodRunning == other.CheckInPeriodRunning &&
				CheckInPeriodStopped == other.CheckInPeriodStopped &&
				CheckInDistance == other.CheckInDistance &&
				CheckInThreshold == other.CheckInThreshold &&
				CheckInNavigationSnap == other.CheckInNavigationSnap
			);
		}

		public override int GetHashCode() {
			return CheckInPeriodRunning.GetHashCode() ^
				CheckInPeriodStopped.GetHashCode() ^
				CheckInDistance.GetHashCode() ^
				CheckInThreshold.GetHashCode() ^
				CheckInNavigationSnap.GetHashCode();
		}
	}
}
