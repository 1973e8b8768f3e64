using System;

namespace DALRINOR.GPS.Linq
{
    /// <summary>
    /// Helpers on raw NMEA text.
    /// </summary>
    internal static class SentenceExtensions
    {
        /// <summary>
        /// The kind of a sentence from its address field: "$GPRMC,..." gives GPRMC. Kinds the
        /// parser does not know give Unknown.
        /// </summary>
        public static GpsEventType ToSentenceType(this string sentence)
        {
            if (string.IsNullOrEmpty(sentence) || sentence[0] != '$')
                return GpsEventType.Unknown;
            int end = sentence.IndexOf(',');
            string address = end < 0 ? sentence.Substring(1) : sentence.Substring(1, end - 1);
            GpsEventType type;
            if (address.Length == 5 && Enum.TryParse(address, false, out type) && type != GpsEventType.TimeOut && type != GpsEventType.Exception)
                return type;
            return GpsEventType.Unknown;
        }
    }
}
