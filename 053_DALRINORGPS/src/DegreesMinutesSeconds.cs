/*
 * Splits a decimal-degree value into whole degrees, whole minutes and decimal seconds, keeping the
 * sign in a separate flag so values between -1 and 0 keep their sign. Conversions to double and
 * DegreeMinutes, and from double, all pass through the decimal value, and ToString hands the
 * DegreeMinutes format over to that type.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace DALRINOR.GPS {
	public struct DegreesMinutesSeconds {
		private readonly int _Degrees;
		private readonly int _Minutes;
		private readonly double _Seconds;
		/// <summary>
		/// Needed because an int Degrees of zero cannot be negative, so -0.5 is stored as 0, 30 and
		/// 0 with this flag set.
		/// </summary>
		private readonly bool _Negative;

		/// <summary>
		/// The flag comes only from degrees being negative, so this constructor cannot express a
		/// negative value under one degree.
		/// </summary>
		public DegreesMinutesSeconds(int degrees, int minutes, double seconds) {
			this._Degrees = degrees;
			this._Negative = degrees < 0;
			this._Minutes = minutes;
			this._Seconds = seconds;
		}

		public DegreesMinutesSeconds(double decimalDegrees) {
			double dd = Math.Abs(decimalDegrees);  // No sense having negative minutes or seconds

			this._Degrees = (int)Math.Floor(dd);
			dd = (dd - this._Degrees) * 60;       // Strip the integral portion. Now times by 60 to get the minutes.

			this._Minutes = (int)Math.Floor(dd);
			// Minutes and seconds are computed from the absolute value, so both stay non-negative;
			// for 10.5 the steps give 10, 30 and 0.
			this._Seconds = (dd - this._Minutes) * 60;

			if (decimalDegrees < 0) this._Degrees = -this._Degrees;
			this._Negative = decimalDegrees < 0;
		}

		public static implicit operator double(DegreesMinutesSeconds dms) {
			// 60d forces floating-point division, because _Minutes is an int and 30 / 60 would
			// truncate to 0.
			double retVal = (Math.Abs(dms._Degrees) + dms._Minutes / 60d + dms._Seconds / 3600);
			if (dms._Negative) retVal = -retVal;

			return retVal;
		}

		public static implicit operator DegreeMinutes(DegreesMinutesSeconds dms) {
			double dd = dms;
			return new DegreeMinutes(dd);
		}

		public static implicit operator DegreesMinutesSeconds(double decimalDegrees) {
			return new DegreesMinutesSeconds(decimalDegrees);
		}

		public int Degrees {
			[DebuggerStepThrough]
			get { return this._Degrees; }
		}

		public int Minutes {
			[DebuggerStepThrough]
			get { return this._Minutes; }
		}

		public double Seconds {
			[DebuggerStepThrough]
			get { return this._Seconds; }
		}

		#region Equality

		public override bool Equals(object obj) {
			return Equals((DegreesMinutesSeconds)obj);
		}

		public bool Equals(DegreesMinutesSeconds other) {
			return this._Degrees.Equals(other._Degrees) && this._Minutes.Equals(other._Minutes) && this._Seconds.Equals(other._Seconds) && this._Negative == other._Negative;
		}

		[DebuggerStepThrough]
		public static bool operator ==(DegreesMinutesSeconds lhs, DegreesMinutesSeconds rhs) {
			return lhs.Equals(rhs);
		}

		[DebuggerStepThrough]
		public static bool operator !=(DegreesMinutesSeconds lhs, DegreesMinutesSeconds rhs) {
			return !(lhs == rhs);
		}

		[DebuggerStepThrough]
		public override int GetHashCode() {
			return base.GetHashCode();
		}

		#endregion // Equality

		#region Converters

		[DebuggerStepThrough]
		public override string ToString() { return this.ToString(OutputFormat.DegreeMinuteSeconds, null); }

		public string ToString(OutputFormat format) { return this.ToString(format, null); }
		public string ToString(OutputFormat format, IFormatProvider formatProvider) {
			StringBuilder sb = new StringBuilder();
			switch (format) {
				case OutputFormat.DegreeMinutes:
					DegreeMinutes dm = (DegreeMinutes)this;
					sb.Append(dm.ToString(format, formatProvider));
					break;

				case OutputFormat.DegreeMinuteSeconds:
					// The sign is written by hand only when Degrees is zero, because a negative
					// Degrees already formats with its own minus: -0.5 prints -000°30'00.0" and
					// -10.5 prints -010°30'00.0".
					if (this._Negative && this._Degrees == 0) sb.Append('-');
					sb.AppendFormat(formatProvider, "{0:0##}°{1:0#}'{2:0#.0}\"", this._Degrees, this._Minutes, this._Seconds);
					break;

				case OutputFormat.DecimalDegrees:
				default:
					double decDeg = (double)this;
					sb.AppendFormat(formatProvider, "{0:##0.000000}°", decDeg);
					break;
			}
			return sb.ToString();
		}

		#endregion // Converters
	}
}
