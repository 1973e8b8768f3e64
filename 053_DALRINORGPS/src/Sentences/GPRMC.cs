using System;
using System.Diagnostics;
using System.Globalization;

namespace DALRINOR.GPS.Sentences
{
    /// <summary>
    /// One parsed RMC sentence (recommended minimum: position, speed and course). A sentence whose
    /// status is not A (valid) carries an empty position. A parse error is traced and leaves the
    /// remaining fields at their defaults; nothing is thrown to the caller.
    /// </summary>
    public class GPRMC
    {
        #region Private Variable Declarations
        private readonly Coordinate _Coordinate = new Coordinate();
        private readonly DateTime _TimeOfFix;
        private readonly double _SpeedKnots = double.NaN;
        private readonly double _Course = double.NaN;
        #endregion

        public GPRMC(String nmeaSentence)
        {
            try
            {
                // Chop off the checksum if present.
                if (nmeaSentence.IndexOf('*') > 0) { nmeaSentence = nmeaSentence.Substring(0, nmeaSentence.IndexOf('*')); }
                // $GPRMC,time,status,lat,N/S,lon,E/W,knots,course,date,...
                String[] fields = nmeaSentence.Split(",".ToCharArray());
                if (fields[1].Length >= 6)
                    _TimeOfFix = fields[9].Length >= 6
                        ? GpsUtils.Parse.NMEADateStamp(fields[9]).Add(GpsUtils.Parse.NMEATimeStamp(fields[1]).TimeOfDay)
                        : GpsUtils.Parse.NMEATimeStamp(fields[1]);
                if (fields[2] == "A")
                    _Coordinate = new Coordinate(GpsUtils.Parse.NMEAPositionToDecimalDegrees(fields[5], fields[6]),
                                                 GpsUtils.Parse.NMEAPositionToDecimalDegrees(fields[3], fields[4]));
                if (!Double.TryParse(fields[7], NumberStyles.Float, CultureInfo.InvariantCulture, out _SpeedKnots))
                    _SpeedKnots = double.NaN;
                if (!Double.TryParse(fields[8], NumberStyles.Float, CultureInfo.InvariantCulture, out _Course))
                    _Course = double.NaN;
            }
            catch
            {
                // Parsing failures are only traced; the sentence is otherwise ignored.
                Trace.WriteLine("Failed parsing GPRMC sentence: " + nmeaSentence, typeof(GPRMC).Name);
            }
        }

        #region Public Properties
        public DateTime TimeOfFixUTC { [DebuggerStepThrough] get { return _TimeOfFix; } }
        public Coordinate Position { [DebuggerStepThrough] get { return _Coordinate; } }
        public double SpeedKnots { [DebuggerStepThrough] get { return _SpeedKnots; } }
        public double Course { [DebuggerStepThrough] get { return _Course; } }
        #endregion

        [DebuggerStepThrough]
        public override string ToString()
        {
            return this.Position.ToString();
        }
    } // class GPRMC
} // namespace DALRINOR.GPS.Sentences
