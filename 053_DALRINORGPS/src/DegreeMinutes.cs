/*
 * Splits a decimal-degree value into whole degrees and decimal minutes and joins them back. Its
 * implicit conversions to and from double and DegreesMinutesSeconds all pass through the decimal
 * value, and equality compares both stored parts exactly.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace DALRINOR.GPS {
	/// <summary>
	/// The sign lives on Degrees, or on Minutes when Degrees is zero; otherwise Minutes stays in [0, 60).
	/// </summary>
	public struct DegreeMinutes {
		private int _Degrees;
		private double _Minutes;

		/// <summary>
		/// Stores the parts as given, without normalizing the sign or the minute range.
		/// </summary>
		public DegreeMinutes(int degrees, double minutes) {
			this._Degrees = degrees;
			this._Minutes = minutes;
		}

		public DegreeMinutes(double decimalDegrees) {
			double dd = Math.Abs(decimalDegrees);
			this._Degrees = (int)Math.Floor(dd);
			// Example: -12.25 gives dd 12.25, Degrees 12 and Minutes 15, then Degrees becomes -12.
			// -0.5 cannot show its sign on a Degrees of 0, so Minutes becomes -30.
			this._Minutes = (dd - this._Degrees) * 60;

			if (decimalDegrees < 0 && this._Degrees == 0) this._Minutes = -this._Minutes;
			else if (decimalDegrees < 0) this._Degrees = -this._Degrees;
		}

		public static implicit operator double(DegreeMinutes dm) {
			// Inverts the constructor: -12 and 15 give -(12 + 0.25) = -12.25, while 0 and -30 give
			// 0 + (-0.5) = -0.5 because the negative minutes carry the sign.
			double retVal = (Math.Abs(dm._Degrees) + dm._Minutes / 60);
			if (dm._Degrees < 0) retVal = -retVal;
			return retVal;
		}

		public static implicit operator DegreesMinutesSeconds(DegreeMinutes dm) {
			double dd = dm;
			return new DegreesMinutesSeconds(dd);
		}

		public static implicit operator DegreeMinutes(double decimalDegrees) {
			return new DegreeMinutes(decimalDegrees);
		}

		public int Degrees {
			[DebuggerStepThrough]
			get { return this._Degrees; }
		}

		public double Minutes {
			[DebuggerStepThrough]
			get { return this._Minutes; }
		}

		#region Equality

		public override bool Equals(object obj) {
			// The direct cast means a null or a boxed value of another type throws instead of
			// returning false.
			return Equals((DegreeMinutes)obj);
		}

		public bool Equals(DegreeMinutes other) {
			return this._Degrees.Equals(other._Degrees) && this._Minutes.Equals(other._Minutes);
		}

		[DebuggerStepThrough]
		public static bool operator ==(DegreeMinutes lhs, DegreeMinutes rhs) {
			return lhs.Equals(rhs);
		}

		[DebuggerStepThrough]
		public static bool operator !=(DegreeMinutes lhs, DegreeMinutes rhs) {
			return !(lhs == rhs);
		}

		[DebuggerStepThrough]
		public override int GetHashCode() {
			return (this._Degrees.GetHashCode() ^ this._Minutes.GetHashCode()); // Bitwise XOR 
		}

		#endregion // Equality

		#region Converters

		[DebuggerStepThrough]
		public override string ToString() { return this.ToString(OutputFormat.DegreeMinutes, null); }

		public string ToString(OutputFormat format) { return this.ToString(format, null); }
		public string ToString(OutputFormat format, IFormatProvider formatProvider) {
			StringBuilder sb = new StringBuilder();
			switch (format) {
				case OutputFormat.DegreeMinutes:
					// 0## pads degrees to three digits, so -12.25 prints as -012°15.000'.
					sb.AppendFormat(formatProvider, "{0:0##}°{1:0#.000}'", this._Degrees, this._Minutes);
					break;

				case OutputFormat.DegreeMinuteSeconds:
					DegreesMinutesSeconds dms = (DegreesMinutesSeconds)this;
					sb.Append(dms.ToString(format, formatProvider));
					break;

				case OutputFormat.DecimalDegrees:
				default:
					double decDeg = (double)this;
					sb.AppendFormat(formatProvider, "{0:0##.0000}°", decDeg);
					break;
			}
			return sb.ToString();
		}

		#endregion // Converters
	}
}
