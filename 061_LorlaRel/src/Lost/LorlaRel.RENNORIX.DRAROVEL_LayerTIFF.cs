namespace LorlaRel.RENNORIX
{
  using System;

  /// <summary>
  ///   TIFF layer: the tag numbers, field sizes and state fields that the TIFF readers name.
  /// </summary>
  public partial class DRAROVEL_LayerTIFF : DRAROVEL_LayerPixel
  {
    internal const int    SIZE_OF_WORD        = 2     ;
    internal const int    SIZE_OF_CARDINAL    = 4     ;
    internal const int    SIZE_OF_INT64       = 8     ;

    internal const ushort TagImageLength      = 257   ;
    internal const ushort TagCompression      = 259   ;
    internal const ushort TagFillOrder        = 266   ;
    internal const ushort TagStripOffsets     = 273   ;
    internal const ushort TagStripByteCounts  = 279   ;
    internal const ushort TagPredictor        = 317   ;
    internal const ushort TagTileOffsets      = 324   ;
    internal const ushort TagJPEGQTables      = 519   ;
    internal const ushort TagJPEGDCTables     = 520   ;
    internal const ushort TagYCBCRSubSampling = 530   ;

    internal ushort   AVvR ;
    internal ushort   oVvP ;
    internal ushort   RVvr ;
    internal ushort   rVvH ;
    internal uint     qVvt ;
    internal long     NVvo ;
    internal bool     bVva ;
    internal bool     FVvM ;
    internal int      MVvx ;
    internal int      JVvD ;
    internal bool[]   fVvl ;
    internal ushort[] fVvZ ;
    internal double[] HVvk ;
    internal double   HVvI ;
    internal int      AVvz ;
    internal LorlaRel.RTL.DRAROVEL_BaseStream
                      AVvj ;
    internal int      SVvm ;
    internal int      nVv8 ;
    internal int      fVvE ;
    internal int      MVvU ;
    internal int      HVve ;
    internal int      mVvK ;
    internal int      NVvY ;
    internal short    CVst ;
    internal ushort   UVsb ;
    internal ushort   yVs5 ;
    internal bool     TVv0 ;
    internal bool     DVvL ;
    internal bool     OVvw ;
    internal bool     aVvd ;
    internal bool     vVsP ;
    internal bool     nVs1 ;
    internal bool     YVsS ;
    internal bool     hVsO ;
    internal int      HVsV ;
    internal int      XVsR ;
    internal short[]  WVsN ;
    internal int[]    gVsT ;
    internal ushort[] PVsc ;
    internal double[] RVsX ;

    /// <summary>
    ///   Sets whether the strip decoders give native (not RGB converted) values.
    /// </summary>
    /// <param name="_native">true for native values</param>
    internal void dVvS( bool _native )
    {
      if ( decoderStates != null ) {
        for ( int i = 0 ; i < decoderStates.Length ; i++ )
          decoderStates[ i ].NativeRequired = _native ;
      }
      if ( decoders != null ) {
        for ( int i = 0 ; i < decoders.Length ; i++ )
          if ( decoders[ i ] != null ) decoders[ i ].NativeRequested( _native ) ;
      }
    }

    /// <summary>
    ///   Shift that brings a whole-byte sample of the first band down to its highest 8 bits.
    /// </summary>
    /// <returns>number of bits to shift right</returns>
    internal int aVF9()
    {
      int bits = (int)( bitsPerBand[ 0 ] - bitsSkipLeft[ 0 ] ) ;
      return bits > 8 ? bits - 8 : 0 ;
    }

    /// <summary>
    ///   Prepares the strip decoders of a JPEG compressed page, so that its scale can be set.
    /// </summary>
    internal void getJPEGInfo()
    {
      prepareDecoders() ;
    }

    /// <summary>
    ///   Builds a projected system from the projection keys of the file, the geographic system
    ///   and the linear unit; the GeoTIFF keys are turned into a projection as for LAS files.
    /// </summary>
    /// <param name="_geo">parsed GeoTIFF keys</param>
    /// <param name="_gcs">geographic system</param>
    /// <param name="_unit">linear unit</param>
    /// <returns>projected system or null</returns>
    internal static DRAROVEL_CSProjectedCoordinateSystem UVvc(
      ref Y2E                               _geo ,
      DRAROVEL_CSGeographicCoordinateSystem _gcs ,
      DRAROVEL_CSUnits                      _unit
    )
    {
      TLAS_Reader.rs keys = default( TLAS_Reader.rs ) ;
      keys.keyProjAzimuthAngle         = _geo.keyProjAzimuthAngle ;
      keys.keyProjCenterEasting        = _geo.keyProjCenterEasting ;
      keys.keyProjCenterLat            = _geo.keyProjCenterLat ;
      keys.keyProjCenterLong           = _geo.keyProjCenterLong ;
      keys.keyProjCenterNorthing       = _geo.keyProjCenterNorthing ;
      keys.keyProjCoordTrans           = _geo.keyProjCoordTrans ;
      keys.keyProjFalseEasting         = _geo.keyProjFalseEasting ;
      keys.keyProjFalseNorthing        = _geo.keyProjFalseNorthing ;
      keys.keyProjFalseOriginLat       = _geo.keyProjFalseOriginLat ;
      keys.keyProjFalseOriginLong      = _geo.keyProjFalseOriginLong ;
      keys.keyProjNatOriginLat         = _geo.keyProjNatOriginLat ;
      keys.keyProjNatOriginLong        = _geo.keyProjNatOriginLong ;
      keys.keyProjScaleAtCenter        = _geo.keyProjScaleAtCenter ;
      keys.keyProjScaleAtNatOrigin     = _geo.keyProjScaleAtNatOrigin ;
      keys.keyProjStdParallel1         = _geo.keyProjStdParallel1 ;
      keys.keyProjStdParallel2         = _geo.keyProjStdParallel2 ;
      keys.keyProjStraightVertPoleLong = _geo.keyProjStraightVertPoleLong ;
      return TLAS_Reader.cpv( ref keys, _gcs, _unit ) ;
    }

    /// <summary>
    ///   Clears the pixels of a saved block that have the transparent colour.
    /// </summary>
    /// <param name="_pixels">block pixels and transparent colour</param>
    internal void NVvO( ref Q29 _pixels )
    {
      int last = ( _pixels.pix == null ? 0 : _pixels.pix.Length ) - 1 ;
      for ( int i = 0 ; i <= last ; i++ ) {
        if ( ( _pixels.pix[ i ] & 16777215 ) == _pixels.trcolor )
          _pixels.pix[ i ] = 0 ;
      }
    }

    /// <summary>
    ///   Reads the band values of compressed 16-bit-per-band pixels of a line.
    /// </summary>
    /// <param name="_buffer">band values, FBandsCount per pixel</param>
    /// <param name="_linenr">line number</param>
    /// <param name="_startIdx">first pixel</param>
    /// <param name="_count">number of pixels</param>
    internal void getNativeLine48( float[] _buffer, int _linenr, int _startIdx, int _count )
    {
      int    values = FBandsCount * _count ;
      byte[] raw    = new byte[ 2 * values ] ;

      eVFa( raw, 0, _linenr, 2 * FBandsCount * _startIdx, raw.Length ) ;
      for ( int i = 0 ; ( i < values ) && ( i < _buffer.Length ) ; i++ ) {
        if ( bigEndian )
          _buffer[ i ] = ( raw[ 2 * i ] << 8 ) | raw[ 2 * i + 1 ] ;
        else
          _buffer[ i ] = raw[ 2 * i ] | ( raw[ 2 * i + 1 ] << 8 ) ;
      }
    }

    /// <summary>
    ///   State shared by the JPEG-table writers while the JPEG header of a tile is built.
    /// </summary>
    internal struct JpegHeaderState
    {
      internal byte[]   jpt       ;
      internal int      len       ;
      internal byte[]   ac_dc_tab ;
    }

    /// <summary>
    ///   State shared by the compression-tag readers while a directory is read.
    /// </summary>
    internal struct CompressionTagState
    {
      internal DRAROVEL_LayerTIFF ob ;
      internal int      lidx      ;
    }

    /// <summary>
    ///   State shared by the GeoTIFF key readers while the coordinate system is read.
    /// </summary>
    internal struct Y2E
    {
      internal DRAROVEL_LayerTIFF oc ;
      internal ushort[] geokeys   ;
      internal double[] doubleparams ;
      internal string   txt       ;
      internal int      k         ;
      internal DRAROVEL_CSUnits aun ;
      internal DRAROVEL_CSUnits lun ;
      internal string   keyPCSCitation ;
      internal int      keyProjected ;
      internal int      keyProjCoordTrans ;
      internal double   keyProjAzimuthAngle ;
      internal double   keyProjCenterEasting ;
      internal double   keyProjCenterLat ;
      internal double   keyProjCenterLong ;
      internal double   keyProjCenterNorthing ;
      internal double   keyProjFalseEasting ;
      internal double   keyProjFalseNorthing ;
      internal double   keyProjFalseOriginEasting ;
      internal double   keyProjFalseOriginLat ;
      internal double   keyProjFalseOriginLong ;
      internal double   keyProjFalseOriginNorthing ;
      internal double   keyProjNatOriginLat ;
      internal double   keyProjNatOriginLong ;
      internal double   keyProjScaleAtCenter ;
      internal double   keyProjScaleAtNatOrigin ;
      internal double   keyProjStdParallel1 ;
      internal double   keyProjStdParallel2 ;
      internal double   keyProjStraightVertPoleLong ;
    }

    /// <summary>
    ///   Pixels of one block while the layer is saved to a TIFF file.
    /// </summary>
    internal struct Q29
    {
      internal int[]    pix       ;
      internal int      trcolor   ;
    }
  }
}
