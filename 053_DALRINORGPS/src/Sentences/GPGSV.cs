using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

namespace DALRINOR.GPS.Sentences
{
    /// <summary>
    /// Builds the satellites-in-view list from a run of GSV sentences. AddSentence returns true
    /// only when the last sentence of a run has been added.
    /// </summary>
    public class GPGSV
    {
        #region Private Variable Declarations
        // Used when determining if packets have been received out-of-sequence.
        private bool _FirstMessageParsed;
        // Tracks all the satellite information reported.
        private List<SatelliteInfo> _SatellitesList;
        #endregion // Private Variable Declarations

        public GPGSV()
        {
            _SatellitesList = new List<SatelliteInfo>();
        }

        #region Public Methods
        public bool AddSentence(String nmeaSentence)
        {
            bool messagesComplete = false;
            try
            {
                // Chop off the checksum (if present).
                if (nmeaSentence.IndexOf('*') > 0) { nmeaSentence = nmeaSentence.Substring(0, nmeaSentence.IndexOf('*')); }
                // Break the nmea fields into a more manageable string array for processing.
                String[] fields = nmeaSentence.Split(",".ToCharArray());
                // By position, currentSentance holds field 1, satsInView holds field 2 and
                // totalSatelliteData holds field 3. For "$GPGSV,3,2,12,..." they are 3, 2 and 12.
                int totalSatelliteData, currentSentance, satsInView;
                if (!int.TryParse(fields[3], out totalSatelliteData) 
                    || !int.TryParse(fields[1], out currentSentance)
                    || !int.TryParse(fields[2], out satsInView))
                {
                    Trace.WriteLine("Failed to parse msg count, msg number and/or sats-n-view: " + fields[1] + ", " + fields[2]
                        + ", " + fields[3], typeof(GPGSV).Name);
                    return false;
                }
                // Each GPGSV sentence carries up to four satellites, each as PRN, elevation, azimuth and SNR.
                // "$GPGSV,#SatNmsgs,thisSatMsg#,#SatsInView#,#SatID1,Elv1,Az1,SNR1#,#SatID2,Elv2,Az2,SNR2#,#SatID3,Elv3,Az3,SNR3#,#SatID4,Elv4,Az4,SNR4#*<CR><LF>"
                // ex:
                //"$GPGSV,3,2,12,15,70,192,20,18,50,329,,21,05,006,16,24,31,037,*47"
                if (currentSentance < satsInView)
                {
                    // Dropped when field 2 is larger than field 1.
                    return false; //ignore
                }
                if (satsInView < 1)
                {
                    return false; //ignore
                }
                // Field 2 equal to 1 starts a new run and clears the list. Until such a start has
                // been seen, every other sentence is ignored.
                if (satsInView == 1)
                {
                    // Clear the list, as this is the first packet in the sequence...
                    _SatellitesList.Clear();
                    _FirstMessageParsed = true;
                }
                else if (!_FirstMessageParsed)
                {
                    // Not the first message in the set, and the first one
                    //  hasn't been received yet.
                    return false; // Return false, which shouldn't do anything for us.
                }
                // Set before the records are read, so an exception while reading them still
                // returns true. For the last of 3 sentences reporting 10 satellites, the record
                // count is 10 - 4 * 2 = 2.
                messagesComplete = (currentSentance == satsInView);
                // Each packet (besides the last) in the full data set will have four (4) satellite records.
                int maxRecordsInPacket = 4;
                // If this is the last message, then calculate the number of satellite records
                //  we should expect in this packet.
                if (messagesComplete)
                    maxRecordsInPacket = (totalSatelliteData - (4 * (satsInView - 1)));
                // Extract satellite data from the packet.
                for (int i = 0; i < maxRecordsInPacket; i++)
                {
                    int prn = -1;
                    byte el = 0;
                    short az = 0;
                    byte snr = 0;
                    // All four values must parse, except an empty SNR, as in "18,50,329,," in the example
                    // above, which is kept as 0. An elevation or SNR above 255 drops that satellite.
                    if (!int.TryParse(fields[(i * 4) + 4], out prn)
                        || !byte.TryParse(fields[(i * 4) + 5], out el)
                        || !short.TryParse(fields[(i * 4) + 6], out az)
                        || (!String.IsNullOrEmpty(fields[(i * 4) + 7]) && !byte.TryParse(fields[(i * 4) + 7], out snr)))
                    {
                        Trace.WriteLine(String.Format("Failed to parse sat-info(prn,elev,az,snr): {0},{1},{2},{3}",
                            prn, el, az, snr), typeof(GPGSV).Name);
                        continue; //don't add records that we couldn't parse from the start
                    }
                    SatelliteInfo tmp = new SatelliteInfo(prn, el, az, snr);
                    _SatellitesList.Add(tmp);
                }
            }
            catch
            { 
                // Parsing failures are only traced; the sentence is otherwise ignored.
                Trace.WriteLine("Failed parsing GPGSV sentence: " + nmeaSentence, typeof(GPGSV).Name); }
            return messagesComplete;
        }

        public SatelliteInfo GetSatelliteByPRN(int prn)
        {
            // Returns null when no stored record has that PRN.
            return _SatellitesList.FirstOrDefault(sat => sat.PRN.Equals(prn));
        }

        #endregion // Public Methods

        #region Public Properties
        /// <summary>
        /// Counts the records actually stored, which can be fewer than field 3 reports when records
        /// are dropped.
        /// </summary>
        public int SatsInView { [DebuggerStepThrough] get { return _SatellitesList.Count; } }
        public IEnumerable<SatelliteInfo> Satellites { [DebuggerStepThrough] get { return _SatellitesList; } }
        #endregion // Public Properties

        #region Public Methods
        public override bool Equals(object obj)
        {
            return Equals(obj as GPGSV);
        }
        public bool Equals(GPGSV other)
        {
            if (null == (object)other)
                return false;
            // Equality is by reference.
            return Object.ReferenceEquals(this, other);
        }

        [DebuggerStepThrough]
        public static bool operator ==(GPGSV lhs, GPGSV rhs)
        {
            if (Object.ReferenceEquals(lhs, null))
                return Object.ReferenceEquals(rhs, null);
            return lhs.Equals(rhs);
        }

        [DebuggerStepThrough]
        public static bool operator !=(GPGSV lhs, GPGSV rhs)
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
            return "Tracking " + this.SatsInView.ToString() + " satellites.";
        }
        #endregion

        #region Inner Class Declarations
        /// <summary>
        /// Values from one satellite record: elevation and SNR fit in a byte, azimuth in a short.
        /// </summary>
        public class SatelliteInfo
        {
            #region Private Variable Declarations
            private readonly Int32 _PRN;
            private readonly Byte _Elevation;
            private readonly Int16 _Azimuth;
            private readonly Byte _SignalToNoiseRatio;
            #endregion

            public SatelliteInfo(int prn, byte elevation, short azimuth, byte snr)
            {
                _PRN = prn;
                _Elevation = elevation;
                _Azimuth = azimuth;
                _SignalToNoiseRatio = snr;
            }

            #region Public Properties
            public Int16 Azimuth { [DebuggerStepThrough] get { return _Azimuth; } }
            public Byte Elevation { [DebuggerStepThrough] get { return _Elevation; } }
            public Int32 PRN { [DebuggerStepThrough] get { return _PRN; } }
            public Byte SignalToNoiseRatio { [DebuggerStepThrough] get { return _SignalToNoiseRatio; } }
            #endregion
        }
        #endregion // Inner Class Declarations
    } // class GPGSV
} //namespace DALRINOR.GPS.Sentences
