/*
 * Parses one GGA fix sentence into read-only values. It cuts the text at the first '*' after the
 * start, splits the rest on commas, and reads the time, position, fix quality, satellite count and
 * HDOP by field index. All parsing happens in the constructor; any exception is caught and traced,
 * so values assigned before the failure are kept and the rest stay at their defaults. Equality is
 * reference identity, and ToString shows only the position.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace DALRINOR.GPS.Sentences
{
    public class GPGGA
    {
        #region Public Type Declarations
        /// <summary>
        /// The implicit values Invalid=0, GPS=1 and DGPS=2 let Enum.Parse map the numeric
        /// fix-quality field directly: "1" becomes GPS.
        /// </summary>
        public enum FixQualityValue
        {
            Invalid,
            GPS,
            DGPS
        }
        #endregion

        #region Private Variable Declarations
        private readonly Coordinate _Coordinate;
        private readonly DateTime _TimeOfFix;
        private readonly FixQualityValue _FixQuality;
        private readonly byte _NumSats;
        private readonly double _Altitude;
        private readonly char _AltitudeUnits;
        private readonly double _HDOP;
        private readonly double _HeightOfGeoid;
        private readonly double _DGPSUpdate;
        private readonly String _DGPSStationID;
        #endregion

        /// <summary>
        /// Only the Coordinate is created, so Position is never null here; every other value keeps
        /// its default.
        /// </summary>
        public GPGGA()
        {
            _Coordinate = new Coordinate();
        }
        /// <summary>
        /// The time is read only when field 1 has at least six characters; otherwise TimeOfFixUTC
        /// stays DateTime.MinValue. If parsing throws before the Coordinate is built, for example
        /// on a null sentence or a short field array, Position stays null, unlike with the
        /// parameterless constructor.
        /// </summary>
        public GPGGA(String nmeaSentence)
        {
            try
            {
                // Chop off the checksum if present.
                if (nmeaSentence.IndexOf('*') > 0) { nmeaSentence = nmeaSentence.Substring(0, nmeaSentence.IndexOf('*')); }
                // Break the fields into an array of strings for processing.
                String[] fields = nmeaSentence.Split(",".ToCharArray());
                // Parse the time of fix.
                if (fields[1].Length >= 6)
                    _TimeOfFix = GpsUtils.Parse.NMEATimeStamp(fields[1]);
                double lat = GpsUtils.Parse.NMEAPositionToDecimalDegrees(fields[4], fields[5]);
                double lon = GpsUtils.Parse.NMEAPositionToDecimalDegrees(fields[2], fields[3]);
                _Coordinate = new Coordinate(lat, lon);
                // Enum.Parse accepts any numeric string, so "6" gives an undefined value 6 rather
                // than an error, while an empty field throws and ends parsing with NumSats and
                // HDOP left at 0.
                _FixQuality = (FixQualityValue)Enum.Parse(typeof(FixQualityValue), fields[6], true);
                // "08" becomes 8; an empty or non-numeric field throws, so HDOP is never reached.
                _NumSats = Convert.ToByte(fields[7]);
                // On failure the out parameter sets HDOP to 0 and only a trace line is written;
                // the other fields are kept.
                if (!Double.TryParse(fields[8], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _HDOP))
                {
                    Trace.WriteLine("Failed parsing DOP: '" + fields[8] + "'", typeof(GPGGA).Name);
                }
            }
            catch 
            {
                // Parsing failures are only traced; the sentence is otherwise ignored.
                Trace.WriteLine("Failed parsing GPGGA sentence: " + nmeaSentence, typeof(GPGGA).Name);
             }
        }

        #region Public Properties
        public DateTime TimeOfFixUTC { [DebuggerStepThrough] get { return _TimeOfFix; } }
        public Coordinate Position { [DebuggerStepThrough] get { return _Coordinate; } }
        public FixQualityValue FixQuality { [DebuggerStepThrough] get { return _FixQuality; } }
        public byte NumSats { [DebuggerStepThrough] get { return _NumSats; } }
        public double Altitude { [DebuggerStepThrough] get { return _Altitude; } }
        public char AltitudeUnits { [DebuggerStepThrough] get { return _AltitudeUnits; } }
        public double HDOP { [DebuggerStepThrough] get { return _HDOP; } }
        public double HeightOfGeoid { [DebuggerStepThrough] get { return _HeightOfGeoid; } }
        public double DGPSUpdate { [DebuggerStepThrough] get { return _DGPSUpdate; } }
        public String DGPSStationID { [DebuggerStepThrough] get { return _DGPSStationID; } }
        #endregion

        #region Public Methods
        /// <summary>
        /// A non-GPGGA object becomes null through 'as', so the typed overload returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as GPGGA);
        }
        public bool Equals(GPGGA other)
        {
            if (null == (object)other)
                return false;
            // Two instances parsed from identical text are still unequal; only the same object
            // matches.
            return Object.ReferenceEquals(this, other);
        }

        /// <summary>
        /// The null check on lhs comes first, so null == null is true and null == instance is false
        /// without calling Equals.
        /// </summary>
        [DebuggerStepThrough]
        public static bool operator ==(GPGGA lhs, GPGGA rhs)
        {
            if (Object.ReferenceEquals(lhs, null))
                return Object.ReferenceEquals(rhs, null);
            return lhs.Equals(rhs);
        }

        [DebuggerStepThrough]
        public static bool operator !=(GPGGA lhs, GPGGA rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// The base hash matches the reference equality above.
        /// </summary>
        [DebuggerStepThrough]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        [DebuggerStepThrough]
        public override string ToString()
        {
            return this.Position.ToString();
        }
        #endregion
     } // class GPGGA
} // namespace DALRINOR.GPS.Sentences
