/*
 * Data record holding a minimum scale, top-left and bottom-right projected coordinates, and a
 * raster zoom, all set once by the constructor. It reports a length of 24 but keeps -1 as its
 * stored length, the same value the base class returns.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

#pragma warning disable 1591

namespace Internal
{
    internal class RasterExtentRecord : Internal.DataRecord
    {
        #region Export
        private int scaleMin ;
        private double projXTL ;
        private double projYTL ;
        private double projXBR ;
        private double projYBR ;
        private int rasterZoom ;
        #endregion // Export
        #region Public
        public override int GetLength(  // get length of object
                            )
        {
            int res = 24 ;

            return res ;
        }

        public override int GetStoredLength(  // get stored length of object
                            )
        {
            int res = -1 ;

            return res ;
        }
        #endregion // Public
        #region Constructor
        /// <summary>
        /// Corners are given top-left then bottom-right, X before Y.
        /// </summary>
        public RasterExtentRecord( int _scaleMin, double _projXTL, double _projYTL, double _projXBR, double _projYBR, int _rasterZoom ) : base() {
            scaleMin  = _scaleMin ;
            projXTL = _projXTL ;
            projYTL = _projYTL ;
            projXBR = _projXBR ;
            projYBR = _projYBR ;
            rasterZoom = _rasterZoom ;
        }
        #endregion
    } // eof Class RasterExtentRecord
}
