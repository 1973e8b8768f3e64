namespace LorlaRel.RENNORIX
{
  using System;
  using LorlaRel.RTL;

  /// <summary>
  /// One SDTS transfer, written from its callers (DRAROVEL_LayerSDTS_RPE and _TVP): Open reads the
  /// catalog (CATD) that the layer's path names, the internal reference (IREF) and the external
  /// reference (XREF) modules that the catalog lists, and keeps every catalog entry of a known
  /// layer type whose file is present as a layer of the transfer. The layers are then reached by
  /// index: their type, their module name and a reader over them. The vector readers
  /// (GetLayerIndexedReader) stay with the transfer, which frees them; a raster reader goes to
  /// the caller.
  /// </summary>
  public class DRAROVEL_SDTSTransfer : DRAROVEL_ObjectDisposable
  {
    private DRAROVEL_SDTS_CATD catd ;
    private DRAROVEL_SDTS_IREF iref ;
    private DRAROVEL_SDTS_XREF xref ;

    private int[] layerCATDEntry = new int[ 0 ] ;
    private DRAROVEL_SDTSLayerType[] layerType = new DRAROVEL_SDTSLayerType[ 0 ] ;
    private DRAROVEL_SDTSIndexedReader[] layerReader = new DRAROVEL_SDTSIndexedReader[ 0 ] ;

    /// <summary>Catalog of the transfer.</summary>
    public DRAROVEL_SDTS_CATD CATD
    {
      get { return catd ; }
    }

    /// <summary>Internal reference of the transfer: the scaling of its coordinates.</summary>
    public DRAROVEL_SDTS_IREF IREF
    {
      get { return iref ; }
    }

    /// <summary>External reference of the transfer: its reference system, datum and zone.</summary>
    public DRAROVEL_SDTS_XREF XREF
    {
      get { return xref ; }
    }

    /// <summary>Number of layers of the transfer.</summary>
    public int LayerCount
    {
      get { return layerCATDEntry.Length ; }
    }

    /// <summary>
    /// Opens the transfer whose catalog (_CATD.DDF) is _path; false where the catalog or the
    /// internal reference can't be read. A transfer without XREF module keeps an empty
    /// external reference.
    /// </summary>
    public bool Open( string _path )
    {
      catd = new DRAROVEL_SDTS_CATD() ;
      if ( !catd.Read( _path ) )
        return false ;

      string ipath = catd.GetModuleFilePath( "IREF" ) ;
      if ( LorlaRel.RTL.__Global.IsStringEmpty( ipath ) )
        return false ;
      iref = new DRAROVEL_SDTS_IREF() ;
      if ( !iref.Read( ipath ) )
        return false ;

      xref = new DRAROVEL_SDTS_XREF() ;
      string xpath = catd.GetModuleFilePath( "XREF" ) ;
      if ( !LorlaRel.RTL.__Global.IsStringEmpty( xpath ) )
        xref.Read( xpath ) ;

      int count = 0 ;
      layerCATDEntry = new int[ catd.EntryCount ] ;
      layerType = new DRAROVEL_SDTSLayerType[ catd.EntryCount ] ;
      for ( int i = 0 ; i < catd.EntryCount ; i++ )
      {
        DRAROVEL_SDTSLayerType tp = catd.GetEntryType( i ) ;
        if ( tp == DRAROVEL_SDTSLayerType.Unknown )
          continue ;
        if ( !__Global.SafeFileExists( catd.GetEntryFilePath( i ) ) )
          continue ;
        layerCATDEntry[ count ] = i ;
        layerType[ count ] = tp ;
        count++ ;
      }
      Array.Resize( ref layerCATDEntry, count ) ;
      Array.Resize( ref layerType, count ) ;
      layerReader = new DRAROVEL_SDTSIndexedReader[ count ] ;

      return true ;
    }

    /// <summary>Type of layer _layer; Unknown for an index out of range.</summary>
    public DRAROVEL_SDTSLayerType GetLayerType( int _layer )
    {
      if ( ( _layer < 0 ) || ( _layer >= layerType.Length ) )
        return DRAROVEL_SDTSLayerType.Unknown ;
      return layerType[ _layer ] ;
    }

    /// <summary>Catalog entry of layer _layer; -1 for an index out of range.</summary>
    public int GetLayerCATDEntry( int _layer )
    {
      if ( ( _layer < 0 ) || ( _layer >= layerCATDEntry.Length ) )
        return -1 ;
      return layerCATDEntry[ _layer ] ;
    }

    /// <summary>Index of the layer whose module is _module (case ignored); -1 where none is.</summary>
    public int FindLayer( string _module )
    {
      for ( int i = 0 ; i < layerCATDEntry.Length ; i++ )
      {
        if ( LorlaRel.RTL.__Global.CompareText( catd.GetEntryModule( layerCATDEntry[ i ] ), _module ) == 0 )
          return i ;
      }
      return -1 ;
    }

    /// <summary>
    /// New reader over raster layer _layer, opened on the layer's module; null where the layer
    /// is not a raster or its module can't be opened. The caller frees it.
    /// </summary>
    public DRAROVEL_SDTSRasterReader GetLayerRasterReader( int _layer )
    {
      if ( GetLayerType( _layer ) != DRAROVEL_SDTSLayerType.Raster )
        return null ;

      DRAROVEL_SDTSRasterReader reader = new DRAROVEL_SDTSRasterReader() ;
      if ( !reader.Open( catd, iref, catd.GetEntryModule( layerCATDEntry[ _layer ] ) ) )
      {
        object r = reader ;
        LorlaRel.RTL.__Global.FreeObject( ref r ) ;
        return null ;
      }
      return reader ;
    }

    /// <summary>
    /// Reader over vector layer _layer (point, line, polygon or attribute module), opened on the
    /// layer's file and kept for later calls; null for a raster, an unknown layer or a module that
    /// can't be opened. The transfer frees it.
    /// </summary>
    public DRAROVEL_SDTSIndexedReader GetLayerIndexedReader( int _layer )
    {
      if ( ( _layer < 0 ) || ( _layer >= layerReader.Length ) )
        return null ;
      if ( layerReader[ _layer ] != null )
        return layerReader[ _layer ] ;

      string path = catd.GetEntryFilePath( layerCATDEntry[ _layer ] ) ;
      DRAROVEL_SDTSIndexedReader reader = null ;
      bool opened = false ;
      switch ( layerType[ _layer ] )
      {
        case DRAROVEL_SDTSLayerType.Point :
          {
            DRAROVEL_SDTSPointReader r = new DRAROVEL_SDTSPointReader( iref ) ;
            opened = r.Open( path ) ;
            reader = r ;
            break ;
          }
        case DRAROVEL_SDTSLayerType.Line :
          {
            DRAROVEL_SDTSLineReader r = new DRAROVEL_SDTSLineReader( iref ) ;
            opened = r.Open( path ) ;
            reader = r ;
            break ;
          }
        case DRAROVEL_SDTSLayerType.Poly :
          {
            DRAROVEL_SDTSPolygonReader r = new DRAROVEL_SDTSPolygonReader() ;
            opened = r.Open( path ) ;
            reader = r ;
            break ;
          }
        case DRAROVEL_SDTSLayerType.Attr :
          {
            DRAROVEL_SDTSAttrReader r = new DRAROVEL_SDTSAttrReader() ;
            opened = r.Open( path ) ;
            reader = r ;
            break ;
          }
        default :
          return null ;
      }

      if ( !opened )
      {
        object r = reader ;
        LorlaRel.RTL.__Global.FreeObject( ref r ) ;
        return null ;
      }
      layerReader[ _layer ] = reader ;
      return reader ;
    }

    /// <summary>Frees the layer readers, the catalog and the references.</summary>
    protected internal override void doDestroy()
    {
      for ( int i = 0 ; i < layerReader.Length ; i++ )
      {
        object r = layerReader[ i ] ;
        LorlaRel.RTL.__Global.FreeObject( ref r ) ;
        layerReader[ i ] = null ;
      }
      object o = catd ;
      LorlaRel.RTL.__Global.FreeObject( ref o ) ;
      catd = null ;
      o = iref ;
      LorlaRel.RTL.__Global.FreeObject( ref o ) ;
      iref = null ;
      o = xref ;
      LorlaRel.RTL.__Global.FreeObject( ref o ) ;
      xref = null ;
      base.doDestroy() ;
    }
  }
}
