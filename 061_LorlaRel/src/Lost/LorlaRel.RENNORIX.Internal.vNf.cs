namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    ///   Parameters that the contour generator (INT) hands to its outline callback with each
    ///   finished line: destination layer (LE1), height field name (cEO), smoothing switch and
    ///   factor (aEX, UER), minimum line length (GEP) and the six-term affine transform from
    ///   grid to map coordinates (iES).
    /// </summary>
    internal struct vNf
    {
        public object   LE1 ;
        public string   cEO ;
        public bool     aEX ;
        public int      UER ;
        public double   GEP ;
        public double[] iES ;
    }

    /// <summary>
    ///   Outline callback of INT: height, point count, grid coordinates of the points and the
    ///   caller's parameters. Returns true to stop.
    /// </summary>
    internal delegate bool oNx( double _height, int _count, float[] _a, float[] _b, vNf _data ) ;
}
