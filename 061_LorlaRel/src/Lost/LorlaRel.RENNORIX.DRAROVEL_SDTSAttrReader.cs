namespace LorlaRel.RENNORIX
{
  using LorlaRel.RTL;

  /// <summary>
  /// Reader of an SDTS attribute module (an attribute layer of DRAROVEL_SDTSTransfer), written
  /// from DRAROVEL_LayerSDTS_TVP's use: each record with a primary (ATTP) or secondary (ATTS)
  /// attribute field gives one DRAROVEL_SDTSAttrRecord, whose id is its ATPR or ATSC field.
  /// </summary>
  public class DRAROVEL_SDTSAttrReader : DRAROVEL_SDTSIndexedReader
  {
    /// <summary>Opens module file _path.</summary>
    public bool Open( string _path )
    {
      return oDDFModule.Open( _path ) ;
    }

    /// <summary>Next attribute record of the module; null at its end.</summary>
    public override DRAROVEL_SDTSFeature GetNextRawFeature()
    {
      DRAROVEL_DDFRecord rec = oDDFModule.ReadRecord() ;
      while ( rec != null )
      {
        if ( ( rec.FindField( "ATTP", 0 ) != null ) || ( rec.FindField( "ATTS", 0 ) != null ) )
          break ;
        rec = oDDFModule.ReadRecord() ;
      }
      if ( rec == null )
        return null ;

      DRAROVEL_SDTSAttrRecord attr = new DRAROVEL_SDTSAttrRecord() ;
      attr.poWholeRecord = rec.Clone() ;
      attr.poATTR = attr.poWholeRecord.FindField( "ATTP", 0 ) ;
      if ( attr.poATTR == null )
        attr.poATTR = attr.poWholeRecord.FindField( "ATTS", 0 ) ;

      DRAROVEL_DDFField id = attr.poWholeRecord.FindField( "ATPR", 0 ) ;
      if ( id == null )
        id = attr.poWholeRecord.FindField( "ATSC", 0 ) ;
      if ( id != null )
        attr.oModId.SetIt( id, attr.poWholeRecord ) ;

      return attr ;
    }
  }
}
