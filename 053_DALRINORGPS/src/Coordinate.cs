/*
 * Holds a longitude/latitude pair in decimal degrees and gives it value equality and text output;
 * NaN in both fields marks the shared Empty value. ToString splits each axis through DegreeMinutes
 * or DegreesMinutesSeconds and prints the absolute parts with an N/S or E/W letter, so only the
 * letter shows the sign. CourseEventArgs, also here, carries a single course value fixed at
 * construction.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace DALRINOR.GPS {
	public class Coordinate {
		public static readonly Coordinate Empty = new Coordinate();

		private double _Latitude;
		private double _Longitude;

		public Coordinate() : this(double.NaN, double.NaN) {
		}

		/// <summary>
		/// Takes longitude first and latitude second, and Equals(x, y) uses the same order.
		/// </summary>
		public Coordinate(double lon, double lat) {
			this._Longitude = lon;
			this._Latitude = lat;
		}

		public double Latitude {
			[DebuggerStepThrough]
			get { return _Latitude; }
			[DebuggerStepThrough]
			set { _Latitude = value; }
		}

		public double Longitude {
			[DebuggerStepThrough]
			get { return _Longitude; }
			[DebuggerStepThrough]
			set { _Longitude = value; }
		}

		#region Equality

		/// <summary>
		/// x is compared with longitude and y with latitude. A NaN field matches only a NaN
		/// argument, so Empty.Equals(double.NaN, double.NaN) is true.
		/// </summary>
		public bool Equals(double x, double y) {
			bool xNaN = double.IsNaN(this._Longitude);
			bool yNaN = double.IsNaN(this._Latitude);
			bool retVal = false;

			if (xNaN) retVal = double.IsNaN(x);
			else retVal = this._Longitude.Equals(x);

			if (yNaN) retVal &= double.IsNaN(y);
			else retVal &= this._Latitude.Equals(y);

			return retVal;
		}

		public override bool Equals(object obj) { return this.Equals(obj as Coordinate); }
		public bool Equals(Coordinate other) {
			// double.Equals treats NaN as equal to NaN, so any coordinate with both fields NaN
			// equals Empty, and a null other gives false.
			return ((object)other != null) && (this._Longitude.Equals(other._Longitude) && this._Latitude.Equals(other._Latitude));
		}

		[DebuggerStepThrough]
		public static bool operator ==(Coordinate lhs, Coordinate rhs) {
			// Two nulls are equal and a null and a non-null are not; otherwise Equals handles a
			// null rhs.
			if ((object)lhs == null) return (object)rhs == null;
			return lhs.Equals(rhs);
		}

		[DebuggerStepThrough]
		public static bool operator !=(Coordinate lhs, Coordinate rhs) {
			return !(lhs == rhs);
		}

		[DebuggerStepThrough]
		public override int GetHashCode() {
			unchecked { return (this._Longitude.GetHashCode() * 397) ^ this._Latitude.GetHashCode(); }
		}

		#endregion // Equality

		#region Converters

		public override string ToString() {
			return this.ToString(OutputFormat.DecimalDegrees);
		}

		public string ToString(OutputFormat format) { return this.ToString(format, null); }
		public string ToString(OutputFormat format, IFormatProvider formatProvider) {
			StringBuilder sb = new StringBuilder();
			if (this.Equals(Coordinate.Empty)) sb.Append("[EMPTY COORDINATE]");
			else {
				switch (format) {
					case OutputFormat.DegreeMinutes:
						DegreeMinutes dmLong = new DegreeMinutes(this.Longitude);
						DegreeMinutes dmLat = new DegreeMinutes(this.Latitude);
						// Abs is needed because DegreeMinutes puts the sign on Degrees, or on
						// Minutes when Degrees is zero. For example, latitude -0.5 becomes 0 and
						// -30 and prints as 00°30.000'S.
						sb.AppendFormat(formatProvider, "{0:0#}°{1:0#.000}'{2} ", Math.Abs(dmLat.Degrees), Math.Abs(dmLat.Minutes), this.Latitude >= 0 ? "N" : "S");
						sb.AppendFormat(formatProvider, "{0:0##}°{1:0#.000}'{2}", Math.Abs(dmLong.Degrees), Math.Abs(dmLong.Minutes), this.Longitude >= 0 ? "E" : "W");
						break;

					case OutputFormat.DegreeMinuteSeconds:
						DegreesMinutesSeconds dmsLong = new DegreesMinutesSeconds(this.Longitude);
						DegreesMinutesSeconds dmsLat = new DegreesMinutesSeconds(this.Latitude);
						sb.AppendFormat(formatProvider, "{0:0#}°{1:0#}'{2:0#.0}\"{3} ", Math.Abs(dmsLat.Degrees), dmsLat.Minutes, dmsLat.Seconds, this.Latitude >= 0 ? "N" : "S");
						sb.AppendFormat(formatProvider, "{0:0##}°{1:0#}'{2:0#.0}\"{3}", Math.Abs(dmsLong.Degrees), dmsLong.Minutes, dmsLong.Seconds, this.Longitude >= 0 ? "E" : "W");
						break;

					default:
						sb.AppendFormat(formatProvider, "{0:0#.0000}°{1} {2:0##.0000}°{3}", Math.Abs(this._Latitude), this._Latitude > 0 ? "N" : "S", Math.Abs(this._Longitude), this._Longitude > 0 ? "E" : "W");
						break;
				}
			}
			return sb.ToString();
		}

		#endregion // Converters
	}

	public class CourseEventArgs : EventArgs {
		private readonly double _Course;

		public double Course {
			[DebuggerStepThrough]
			get { return _Course; }
		}

		public CourseEventArgs(double course) {
			this._Course = course;
		}
	}
}
