namespace VELVATEC.Roadsoft.Map {
    /// <summary>
    /// How the map viewer shows the coordinates under the mouse. The values are stored in the CoordinateFormat
    /// setting: 0 for Degrees, 1 for Decimal.
    /// </summary>
    public enum CoordinateFormat {
        Degrees = 0,
        Decimal = 1,
        // The viewer writes Lat_Lon as degrees (latitude, longitude strings).
        Lat_Lon = Degrees
    }
}
