namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   NTv2 grid transformation (EPSG method 9615).
    /// </summary>
    public class DRAROVEL_CSTransformNTV2 : DRAROVEL_CSTransformGridShift
    {
        /// <summary>
        /// Passes method code 9615 to the base, which fixes the method. The other arguments go
        /// through unchanged.
        /// </summary>
        public DRAROVEL_CSTransformNTV2( int _epsg, string _wkt, int _ellipsoid, int _number, int _area,
                                     string _grid_files )
            : base( _epsg, _wkt, 9615, _ellipsoid, _number, _area, _grid_files )
        {
        }
    }
}
