namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   NADCON grid transformation (EPSG method 9613).
    /// </summary>
    public class DRAROVEL_CSTransformNadcon : DRAROVEL_CSTransformGridShift
    {
        /// <summary>
        /// Passes method code 9613 to the base, which fixes the method. The other arguments go
        /// through unchanged.
        /// </summary>
        public DRAROVEL_CSTransformNadcon( int _epsg, string _wkt, int _ellipsoid, int _number, int _area,
                                       string _grid_files )
            : base( _epsg, _wkt, 9613, _ellipsoid, _number, _area, _grid_files )
        {
        }
    }
}
