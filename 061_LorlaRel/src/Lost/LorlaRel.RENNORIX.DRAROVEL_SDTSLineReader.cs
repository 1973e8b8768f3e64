namespace LorlaRel.RENNORIX
{
  using LorlaRel.RTL;

  /// <summary>
  /// Reader of an SDTS line module (a line layer of DRAROVEL_SDTSTransfer), written from its
  /// callers: each record with a LINE field gives one DRAROVEL_SDTSRawLine; AttachToPolygons
  /// hands every line to the polygons on its left and right, for their rings.
  /// </summary>
  public class DRAROVEL_SDTSLineReader : DRAROVEL_SDTSIndexedReader
  {
    private DRAROVEL_SDTS_IREF iref ;

    /// <summary>Reader whose lines are scaled by internal reference _poIREF.</summary>
    public DRAROVEL_SDTSLineReader( DRAROVEL_SDTS_IREF _poIREF )
    {
      iref = _poIREF ;
    }

    /// <summary>Opens module file _path.</summary>
    public bool Open( string _path )
    {
      return oDDFModule.Open( _path ) ;
    }

    /// <summary>Next line of the module; null at its end.</summary>
    public override DRAROVEL_SDTSFeature GetNextRawFeature()
    {
      DRAROVEL_DDFRecord rec = oDDFModule.ReadRecord() ;
      while ( ( rec != null ) && ( rec.FindField( "LINE", 0 ) == null ) )
        rec = oDDFModule.ReadRecord() ;
      if ( rec == null )
        return null ;

      DRAROVEL_SDTSRawLine line = new DRAROVEL_SDTSRawLine() ;
      line.Read( iref, rec ) ;
      return line ;
    }

    /// <summary>
    /// Indexes the lines and adds each as an edge to the polygons of _polygons that lie on its
    /// left and on its right (once where both are the same).
    /// </summary>
    public void AttachToPolygons( DRAROVEL_SDTSPolygonReader _polygons )
    {
      FillIndex() ;
      Rewind() ;
      DRAROVEL_SDTSRawLine line = GetNextFeature() as DRAROVEL_SDTSRawLine ;
      while ( line != null )
      {
        DRAROVEL_SDTSRawPolygon left  = _polygons.FindPolygon( line.oLeftPoly ) ;
        DRAROVEL_SDTSRawPolygon right = _polygons.FindPolygon( line.oRightPoly ) ;
        if ( left != null )
          left.AddEdge( line ) ;
        if ( ( right != null ) && ( right != left ) )
          right.AddEdge( line ) ;
        line = GetNextFeature() as DRAROVEL_SDTSRawLine ;
      }
      Rewind() ;
    }
  }
}
