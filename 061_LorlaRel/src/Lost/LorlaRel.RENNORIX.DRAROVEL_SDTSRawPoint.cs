namespace LorlaRel.RENNORIX
{
  using LorlaRel.RTL;

  /// <summary>
  /// Point feature of an SDTS point-node module, written from its callers (DRAROVEL_LayerSDTS_TVP
  /// takes its first coordinate) after the line feature beside it (DRAROVEL_SDTSRawLine): its
  /// id (PNTS), its attribute references (ATID), the area it marks (ARID) and its one spatial
  /// address (SADR), scaled by the transfer's internal reference.
  /// </summary>
  public class DRAROVEL_SDTSRawPoint : DRAROVEL_SDTSFeature
  {
    /// <summary>X of the point (one value).</summary>
    public double[] dfX = new double[ 1 ] ;

    /// <summary>Y of the point (one value).</summary>
    public double[] dfY = new double[ 1 ] ;

    /// <summary>Z of the point (one value).</summary>
    public double[] dfZ = new double[ 1 ] ;

    /// <summary>Area (polygon) that the point marks.</summary>
    public DRAROVEL_SDTSModId oAreaId = new DRAROVEL_SDTSModId() ;

    /// <summary>Reads the point from record _record.</summary>
    public bool Read( DRAROVEL_SDTS_IREF _poIREF, DRAROVEL_DDFRecord _record )
    {
      for ( int iField = 0 ; iField < _record.FieldCount ; iField++ )
      {
        DRAROVEL_DDFField poField = _record.GetField( iField ) ;
        string name = poField.FieldDefn.Name ;
        if ( name == "PNTS" )
          oModId.SetIt( poField, _record ) ;
        else if ( name == "ATID" )
          ApplyATID( poField, _record ) ;
        else if ( name == "ARID" )
          oAreaId.SetIt( poField, _record ) ;
        else if ( name == "SADR" )
          _poIREF.GetSADR( _record, poField, 1, dfX, dfY, dfZ ) ;
      }
      return true ;
    }

    /// <summary>Frees the area id.</summary>
    protected internal override void doDestroy()
    {
      object X = oAreaId ;
      LorlaRel.RTL.__Global.FreeObject( ref X ) ;
      oAreaId = null ;
      base.doDestroy() ;
    }
  }
}
