namespace VELVATEC.Roadsoft.Core {
    /// <summary>
    /// The compass direction of an intersection leg, in eight sectors clockwise from north. The
    /// short names stand for the same values as the long ones. Stored as an int (column
    /// Direction of the intersection legs).
    /// </summary>
    public enum IntLegDirection {
        /// <summary>
        /// No direction found (a leg of zero length, or none worked out yet).
        /// </summary>
        None = 0,
        Undefined = None,
        Unknown = None,
        North = 1,
        NorthEast = 2,
        East = 3,
        SouthEast = 4,
        South = 5,
        SouthWest = 6,
        West = 7,
        NorthWest = 8,
        N = North,
        NE = NorthEast,
        E = East,
        SE = SouthEast,
        S = South,
        SW = SouthWest,
        W = West,
        NW = NorthWest
    }
}
