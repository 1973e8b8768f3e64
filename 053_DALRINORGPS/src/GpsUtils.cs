/*
 * Static helpers for NMEA handling: an XOR checksum check, the great-circle distance between
 * coordinates in meters, serial port listing, and parsers that turn NMEA date, time and
 * degree-minute position fields into DateTime and decimal-degree values. The per-user data folder
 * path is built once in the static constructor, and the folder is created the first time
 * LocalAppDataPath is read. When digits don't parse, the Parse methods fall back instead of
 * throwing: dates fall back to today's UTC date, times to the current UTC moment, and positions to
 * 0.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Ports;

namespace DALRINOR.GPS {

    public static class GpsUtils {

        /// <summary>
        /// Degrees-to-radians factor, pi/180.
        /// </summary>
        public const double RADIAN = 0.017453292519943295;
        public const double METERS_PER_NAUTICAL_MILE = 1852.00;

        static GpsUtils() {
            GPSDATAPATH = "VELVATEC" + Path.DirectorySeparatorChar + "GPS" + Path.DirectorySeparatorChar;
        }

        public static string LocalAppDataPath {
            get {
                // Built and created on the first read, then cached, so later reads don't check
                // again that the folder still exists.
                if (string.IsNullOrEmpty(_LocalAppDataPath)) {
                    _LocalAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), GPSDATAPATH);
                    if (!Directory.Exists(_LocalAppDataPath)) {
                        Directory.CreateDirectory(_LocalAppDataPath);
                    }
                }
                return _LocalAppDataPath;
            }
        }
        private static string _LocalAppDataPath;

        private static readonly string GPSDATAPATH;

        /// <summary>
        /// XORs every character between '$' and '*' and compares the result with the two hex digits
        /// after '*', ignoring case. A sentence with no '*', or with fewer than two characters
        /// after it, counts as passing. For example, in "$AB*03", 'A' (0x41) XOR 'B' (0x42) is
        /// 0x03, so it matches.
        /// </summary>
        public static bool CheckNmeaSentenceChecksum(string nmeaSentence) {
        
            int startIndex = nmeaSentence.IndexOf('$');
            int checksumIndex = nmeaSentence.IndexOf('*');

            if (startIndex >= checksumIndex || checksumIndex + 3 > nmeaSentence.Length)
            {
                return true;
            }

            byte sum = 0;
            for (int i = startIndex + 1; i < checksumIndex; i++)
                sum = (byte)(sum ^ (byte)nmeaSentence[i]);

            // The value after the asterisk is the checksum in hex.
            var toCompare = nmeaSentence.Substring(checksumIndex + 1, 2);

            return sum.ToString("X2").Equals(toCompare, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Throws on null and returns NaN when either coordinate is Coordinate.Empty. The haversine
        /// central angle in radians is turned into degrees, then into 60 nautical miles per degree,
        /// then into 1852 m per mile. Two points one degree of latitude apart give 60 nmi, or
        /// 111,120 m.
        /// </summary>
        public static double Distance(Coordinate a, Coordinate b) {
            if (a == null) {
                throw new ArgumentNullException("a", "Parameter 'a' can not be null.");
            }
            if (b == null) {
                throw new ArgumentNullException("b", "Parameter 'b' can not be null.");
            }

            if (a.Equals(Coordinate.Empty) || b.Equals(Coordinate.Empty)) {
                return double.NaN;
            }

            // Added C# comment translations from
            // http://www.codeproject.com/Articles/15198/Distance-between-Two-Latitude-Longitude-Points

            //Latitude and Longitude values in RADIANS
            double theLong1 = GpsUtils.RADIAN * (-1.0 * a.Longitude);
            // Both longitudes are negated. The sign cancels inside the squared sine of their
            // difference, so it does not change the result.
            double theLat1 = GpsUtils.RADIAN * a.Latitude;
            double theLong2 = GpsUtils.RADIAN * (-1.0 * b.Longitude);
            double theLat2 = GpsUtils.RADIAN * b.Latitude;

            //Calculate the Haversine (Spherical) distance
            //This method used Spherical circle rather than Ecliptical circle
            double distanceRad = 2.0 * Math.Asin(
                Math.Sqrt(Math.Pow(Math.Sin((theLat1 - theLat2) / 2.0), 2.0) + Math.Cos(theLat1) * Math.Cos(theLat2) * 
                    Math.Pow(Math.Sin((theLong1 - theLong2) / 2.0), 2.0)));

            //Convert the calculated RAD distance to degrees, then to nautical miles
            //(60 per degree), then to meters.
            //One Nautical Mile = 1852 meters 
            //This method returns value in meters
            return (GpsUtils.METERS_PER_NAUTICAL_MILE * 60.0 * distanceRad) / GpsUtils.RADIAN;
        }

        public static string[] GetComPorts() {
            return SerialPort.GetPortNames();
        }

        public static class Parse {
            /// <summary>
            /// Expects ddmmyy text: the last two digits are the year, the two before them the
            /// month, and anything earlier the day. A year of 80 to 99 gets 1900 added and any
            /// other gets 2000, so 94 gives 1994 and 05 gives 2005.
            /// </summary>
            public static DateTime NMEADateStamp(string nmeaUtcDateStamp) {
                int yr, mth, day = yr = mth = 0;
                int length = nmeaUtcDateStamp.Length;
                DateTime dt;

                if (int.TryParse(nmeaUtcDateStamp.Substring(length - 2), out yr) && 
                    int.TryParse(nmeaUtcDateStamp.Substring(length - 4, 2), out mth) && 
                    int.TryParse(nmeaUtcDateStamp.Substring(0, length - 4), out day)) {    
                
                    if (yr >= 80 && yr <= 99) {
                        yr += 1900;
                    } else {
                        yr += 2000;
                    }

                    // An out-of-range month or day makes the DateTime constructor throw. Only
                    // digits that fail to parse take the fallback branch.
                    dt = new DateTime(yr, mth, day);

                } else {
                    System.Diagnostics.Trace.WriteLine("Failed parsing datestamp.", typeof(GpsUtils).Name);

                    // Use the current UTC date.
                    dt = DateTime.UtcNow.Date;
                }
                
                return dt;
        }

            /// <summary>
            /// Reads hhmmss from the first six characters, ignoring any fractional seconds, and
            /// places that time on today's UTC date. Digits that fail to parse give the current UTC
            /// time instead.
            /// </summary>
            public static DateTime NMEATimeStamp(string nmeaUtcTimestamp) {

                int hour, min, sec;
                hour = min = sec = 0;
                var currentUTC = DateTime.UtcNow;

                if (int.TryParse(nmeaUtcTimestamp.Substring(0, 2), out hour) && int.TryParse(nmeaUtcTimestamp.Substring(2, 2), out min) && int.TryParse(nmeaUtcTimestamp.Substring(4, 2), out sec)) {
                    TimeSpan ts = new TimeSpan(hour, min, sec);
                    currentUTC = currentUTC.Date.Add(ts);
                } else {
                    System.Diagnostics.Trace.WriteLine("Failed parsing timestamp.", typeof(GpsUtils).Name);
                    currentUTC = DateTime.UtcNow;
                }
                return currentUTC;
            }

            /// <summary>
            /// Splits the field two digits before the decimal point, so "10630.00" gives 106
            /// degrees and 30.00 minutes, which is 106.5. S or W, in either case, makes the result
            /// negative, giving -106.5 for W. Empty input gives NaN, while digits that fail to
            /// parse leave the result at 0.
            /// </summary>
            public static double NMEAPositionToDecimalDegrees(string nmeaText, string dir)
            {
                if (string.IsNullOrEmpty(nmeaText) || string.IsNullOrEmpty(dir))
                {
                    return double.NaN;
                }

                int nmeaTextLength = nmeaText.IndexOf('.');

                double minutes = 0;
                int degrees = 0;
                double decimalDegrees = 0;


                if (double.TryParse(nmeaText.Substring(nmeaTextLength - 2), NumberStyles.Float, CultureInfo.InvariantCulture, out minutes) && int.TryParse(nmeaText.Substring(0, nmeaTextLength - 2), out degrees))
                {
                    // The minutes needs to be divided by 60 to convert it to a decimal 
                    // (e.g. 30m is represented as 0.50 or 0.50 degrees.
                    // Add the degrees (e.g. 106 degrees) to the minutes place holder 
                    // (which is now represented as a decimal).
                    decimalDegrees = degrees + (minutes / 60F);

                    if (dir.Equals("s", StringComparison.OrdinalIgnoreCase) || dir.Equals("w", StringComparison.OrdinalIgnoreCase))
                    {
                        decimalDegrees = -decimalDegrees;
                    }
                }
                else 
                {
                    System.Diagnostics.Trace.WriteLine("Failed to parse NMEA position string: '" + nmeaText + "'", typeof(GpsUtils.Parse).Name);
                }

                return decimalDegrees;
            }
        }
    }
}
