/*
 * Parses one GLL sentence into a position, a UTC time of fix and a validity flag, cutting the text
 * at the first '*' after the start and splitting on commas. All parsing is in the constructor; an
 * exception is caught and traced, so later fields stay at their defaults and Position stays null
 * if the failure comes before the Coordinate is built. Equality is reference identity and ToString
 * shows the position.
 */
using System;
using System.Diagnostics;

namespace DALRINOR.GPS.Sentences
{
    public class GPGLL
    {
        #region Private Variable Declarations
        private readonly Coordinate _Coordinate;
        private readonly DateTime _TimeOfFixUTC;
        private readonly Boolean _IsDataValid;
        #endregion

        /// <summary>
        /// Gives a non-null Position with everything else at its default.
        /// </summary>
        public GPGLL()
        {
            _Coordinate = new Coordinate();
        }
        public GPGLL(String nmeaSentence)
        {
            try
            {
                // Chop off the checksum if present.
                if (nmeaSentence.IndexOf('*') > 0) { nmeaSentence = nmeaSentence.Substring(0, nmeaSentence.IndexOf('*')); }
                // Break the fields into an array of strings for processing.
                String[] fields = nmeaSentence.Split(",".ToCharArray());
                double lat = GpsUtils.Parse.NMEAPositionToDecimalDegrees(fields[3], fields[4]);
                double lon = GpsUtils.Parse.NMEAPositionToDecimalDegrees(fields[1], fields[2]);
                _Coordinate = new Coordinate(lat, lon);
                // Parse the time of fix.
                if (fields[5].Length >= 6)
                    _TimeOfFixUTC = GpsUtils.Parse.NMEATimeStamp(fields[5]);
                // Only "A" or "a" gives true; "V", an empty field, or a sentence too short to
                // reach field 6 leaves DataValid false.
                _IsDataValid = fields[6].Equals("A", StringComparison.OrdinalIgnoreCase);
            }
            catch 
            {
                // Parsing failures are only traced; the sentence is otherwise ignored.
                Trace.WriteLine("Failed parsing GPGLL sentence: " + nmeaSentence, typeof(GPGLL).Name);
            }
        }
        #region Public Properties
        public Coordinate Position { [DebuggerStepThrough] get { return _Coordinate; } }
        public DateTime TimeOfFixUTC { [DebuggerStepThrough] get { return _TimeOfFixUTC; } }
        public bool DataValid { [DebuggerStepThrough] get { return _IsDataValid; } }
        #endregion

        #region Public Methods
        public override bool Equals(object obj)
        {
            return Equals(obj as GPGLL);
        }
        /// <summary>
        /// Returns true only for the very same instance.
        /// </summary>
        public bool Equals(GPGLL other)
        {
            if (null == (object)other)
                return false;
            return Object.ReferenceEquals(this, other);
        }

        /// <summary>
        /// A null lhs is handled before Equals is called, so null == null is true.
        /// </summary>
        [DebuggerStepThrough]
        public static bool operator ==(GPGLL lhs, GPGLL rhs)
        {
            if (Object.ReferenceEquals(lhs, null))
                return Object.ReferenceEquals(rhs, null);
            return lhs.Equals(rhs);
        }

        [DebuggerStepThrough]
        public static bool operator !=(GPGLL lhs, GPGLL rhs)
        {
            return !(lhs == rhs);
        }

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
     } // class GPGLL
} // namespace DALRINOR.GPS.Sentences
