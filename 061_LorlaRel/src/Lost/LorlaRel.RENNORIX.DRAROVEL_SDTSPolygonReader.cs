namespace LorlaRel.RENNORIX
{
  using LorlaRel.RTL;

  /// <summary>
  /// Reader of an SDTS polygon module (a polygon layer of DRAROVEL_SDTSTransfer), written from
  /// DRAROVEL_LayerSDTS_TVP's use: each record with a POLY field gives one
  /// DRAROVEL_SDTSRawPolygon. AssembleRings, called before the first polygon is read, indexes the
  /// polygons, hands them the lines of every line layer of the transfer and chains each
  /// polygon's lines into rings.
  /// </summary>
  public class DRAROVEL_SDTSPolygonReader : DRAROVEL_SDTSIndexedReader
  {
    private bool ringsAssembled ;

    /// <summary>Opens module file _path.</summary>
    public bool Open( string _path )
    {
      return oDDFModule.Open( _path ) ;
    }

    /// <summary>Next polygon of the module; null at its end.</summary>
    public override DRAROVEL_SDTSFeature GetNextRawFeature()
    {
      DRAROVEL_DDFRecord rec = oDDFModule.ReadRecord() ;
      while ( ( rec != null ) && ( rec.FindField( "POLY", 0 ) == null ) )
        rec = oDDFModule.ReadRecord() ;
      if ( rec == null )
        return null ;

      DRAROVEL_SDTSRawPolygon poly = new DRAROVEL_SDTSRawPolygon() ;
      poly.Read( rec ) ;
      return poly ;
    }

    /// <summary>Indexed polygon that _id names; null where it is of another module or not there.</summary>
    public DRAROVEL_SDTSRawPolygon FindPolygon( DRAROVEL_SDTSModId _id )
    {
      if ( ( _id == null ) || ( _id.nRecord < 0 ) )
        return null ;
      DRAROVEL_SDTSRawPolygon poly = GetIndexedFeatureRef( _id.nRecord ) as DRAROVEL_SDTSRawPolygon ;
      if ( ( poly == null ) || ( LorlaRel.RTL.__Global.CompareText( poly.oModId.sModule, _id.sModule ) != 0 ) )
        return null ;
      return poly ;
    }

    /// <summary>Builds the rings of all polygons from the line layers of _transfer (once).</summary>
    public void AssembleRings( DRAROVEL_SDTSTransfer _transfer )
    {
      if ( ringsAssembled )
        return ;
      ringsAssembled = true ;

      FillIndex() ;
      for ( int i = 0 ; i < _transfer.LayerCount ; i++ )
      {
        if ( _transfer.GetLayerType( i ) != DRAROVEL_SDTSLayerType.Line )
          continue ;
        DRAROVEL_SDTSLineReader lines = _transfer.GetLayerIndexedReader( i ) as DRAROVEL_SDTSLineReader ;
        if ( lines != null )
          lines.AttachToPolygons( this ) ;
      }

      Rewind() ;
      DRAROVEL_SDTSRawPolygon poly = GetNextFeature() as DRAROVEL_SDTSRawPolygon ;
      while ( poly != null )
      {
        poly.AssembleRings() ;
        poly = GetNextFeature() as DRAROVEL_SDTSRawPolygon ;
      }
      Rewind() ;
    }
  }
}
