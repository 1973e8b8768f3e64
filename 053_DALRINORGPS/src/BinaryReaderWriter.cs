namespace DALRINOR.GPS
{
    /// <summary>
    /// Values are explicit so stored or compared numbers stay stable; multi-GNSS kinds were
    /// appended after Exception rather than grouped with their GP counterparts.
    /// </summary>
    public enum GpsEventType
    {
        Unknown = 0,
        GPRMC = 1,  // Position & Velocity
        GPGGA = 2,  // Position & Fix
        GPGSV = 3,  // Satellites In View
        GPGSA = 4,  // Accuracy
        GPGLL = 5,  // Position w/ Time
        TimeOut = 6,
        Exception = 7,
        GNRMC = 8,  // Multi-GNSS RMC
        GNGGA = 9,  // Multi-GNSS GGA
        GNGSV = 10, // Multi-GNSS GSV
        GNGSA = 11, // Multi-GNSS GSA
        GNGLL = 12  // Multi-GNSS GLL
    }

    /// <summary>
    /// Chooses how a coordinate is rendered.
    /// </summary>
    public enum OutputFormat
    {
        DecimalDegrees,
        DegreeMinutes,
        DegreeMinuteSeconds
    }
}
