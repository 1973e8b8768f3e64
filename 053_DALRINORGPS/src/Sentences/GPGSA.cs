/*
 * Parses one GSA sentence into the receiver mode, the fix dimension, the PRNs used in the solution
 * and the three DOP values. The text is cut at the first '*' after the start, split on commas, and
 * read by fixed field index, with fields 3 to 14 as PRN slots and 15 to 17 as PDOP, HDOP and VDOP.
 * Any exception is caught and traced, so parsing stops there and the remaining values keep their
 * defaults. The PRN list is built by the parameterless constructor, so it exists even when parsing
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace DALRINOR.GPS.Sentences
{
    public class GPGSA
    {
        #region Public Type Declarations
        /// <summary>
        /// Unknown is the default and remains only when field 1 is empty.
        /// </summary>
        public enum GSAMode
        {
            Unknown,
            Manual,
            Automatic
        }

        /// <summary>
        /// The explicit values match the digits in field 2; FixNotAvailable (0) is also what any
        /// other value, such as "1", leaves in place.
        /// </summary>
        public enum GSAFixMode
        {
            FixNotAvailable = 0,
            TwoD = 2,
            ThreeD = 3
        }
        #endregion

        #region Private Variable Declarations
        private readonly GSAMode _Mode;
        private readonly GSAFixMode _FixMode;
        private readonly List<int> _PRNsInFix;
        private readonly double _PDOP;
        private readonly double _HDOP;
        private readonly double _VDOP;
        #endregion

        public GPGSA()
        {
            _PRNsInFix = new List<int>();
        }
        /// <summary>
        /// Chaining to this() creates the PRN list before any field is read.
        /// </summary>
        public GPGSA(String nmeaSentence)
            : this()
        {
            try
            {
                // Chop off the checksum if present.
                if (nmeaSentence.IndexOf('*') > 0) { nmeaSentence = nmeaSentence.Substring(0, nmeaSentence.IndexOf('*')); }
                // Break the fields into an array of strings for processing.
                String[] fields = nmeaSentence.Split(",".ToCharArray());
                // Parse the mode, ('m' or 'a').
                if (fields[1].Length > 0)
                {
                    // Any non-empty value other than "m" or "M" is taken as Automatic.
                    if (fields[1].Equals("m", StringComparison.OrdinalIgnoreCase))
                        _Mode = GSAMode.Manual;
                    else
                        _Mode = GSAMode.Automatic;
                }
                // Parse the FixMode.
                if (fields[2].Length > 0)
                {
                    // Only an exact "2" or "3" changes the fix mode.
                    if (fields[2].Equals("2"))
                        _FixMode = GSAFixMode.TwoD;
                    else if (fields[2].Equals("3"))
                        _FixMode = GSAFixMode.ThreeD;
                }
                _PRNsInFix.Clear();
                // The twelve PRN slots are fields 3 to 14. Blank or non-numeric slots are skipped,
                // so "12,,,05" adds only 12 and 5, in that order.
                for (int i = 3; i <= 14; i++)
                {
                    int tmp;
                    if (!String.IsNullOrEmpty(fields[i].Trim())
                        && Int32.TryParse(fields[i].Trim(), out tmp))
                    {
                        _PRNsInFix.Add(tmp);
                    }
                }
                // A failed parse sets PDOP to 0 and writes a trace line; a sentence with fewer
                // than 18 fields throws at one of these indexes and is caught below.
                if (!double.TryParse(fields[15], NumberStyles.Float, CultureInfo.InvariantCulture, out _PDOP))
                {
                    Trace.WriteLine("Failed parsing PDOP: '" + fields[15] + "'", typeof(GPGSA).Name);
                }
                if (!double.TryParse(fields[16], NumberStyles.Float, CultureInfo.InvariantCulture, out _HDOP))
                {
                    Trace.WriteLine("Failed parsing HDOP: '" + fields[16] + "'", typeof(GPGSA).Name);
                }
                if (!double.TryParse(fields[17], NumberStyles.Float, CultureInfo.InvariantCulture, out _VDOP))
                {
                    Trace.WriteLine("Failed parsing VDOP: '" + fields[17] + "'", typeof(GPGSA).Name);
                }
            }
            catch 
            {
                // Parsing failures are only traced; the sentence is otherwise ignored.
                Trace.WriteLine("Failed parsing GPGSA sentence: " + nmeaSentence, typeof(GPGSA).Name);
            }
        }

        #region Public Properties
        public GSAMode Mode { get { return _Mode; } }
        public GSAFixMode FixMode { get { return _FixMode; } }
        /// <summary>
        /// Returns the internal list itself, so a caller who changes it changes this object's data.
        /// </summary>
        public List<Int32> PRNInSolution { get { return _PRNsInFix; } }
        public double PDOP { get { return _PDOP; } }
        public double HDOP { get { return _HDOP; } }
        public double VDOP { get { return _VDOP; } }
        #endregion
    } // class GPGSA
} // namespace DALRINOR.GPS.Sentences
