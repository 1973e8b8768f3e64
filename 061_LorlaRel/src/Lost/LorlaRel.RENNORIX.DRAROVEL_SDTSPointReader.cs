namespace LorlaRel.RENNORIX
{
  using LorlaRel.RTL;

  /// <summary>
  /// Reader of an SDTS point-node module (a point layer of DRAROVEL_SDTSTransfer), written from
  /// its callers: each record with a PNTS field gives one DRAROVEL_SDTSRawPoint.
  /// </summary>
  public class DRAROVEL_SDTSPointReader : DRAROVEL_SDTSIndexedReader
  {
    private DRAROVEL_SDTS_IREF iref ;

    /// <summary>Reader whose points are scaled by internal reference _poIREF.</summary>
    public DRAROVEL_SDTSPointReader( DRAROVEL_SDTS_IREF _poIREF )
    {
      iref = _poIREF ;
    }

    /// <summary>Opens module file _path.</summary>
    public bool Open( string _path )
    {
      return oDDFModule.Open( _path ) ;
    }

    /// <summary>Next point of the module; null at its end.</summary>
    public override DRAROVEL_SDTSFeature GetNextRawFeature()
    {
      DRAROVEL_DDFRecord rec = oDDFModule.ReadRecord() ;
      while ( ( rec != null ) && ( rec.FindField( "PNTS", 0 ) == null ) )
        rec = oDDFModule.ReadRecord() ;
      if ( rec == null )
        return null ;

      DRAROVEL_SDTSRawPoint pt = new DRAROVEL_SDTSRawPoint() ;
      pt.Read( iref, rec ) ;
      return pt ;
    }
  }
}
