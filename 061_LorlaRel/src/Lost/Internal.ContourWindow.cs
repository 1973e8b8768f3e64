namespace Internal
{
  /// <summary>
  /// Window of the contour generator INT (written from its use): the open lines (HNI) of one
  /// level (mWz), kept in order of their first point's A coordinate.
  /// </summary>
  internal class ContourWindow : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    private double FLevel ;
    private LorlaRel.RTL.TList<HNI> FLines = new LorlaRel.RTL.TList<HNI>() ;

    public ContourWindow( double _level )
    {
      FLevel = _level ;
    }

    protected internal override void doDestroy()
    {
      for ( int i = 0; i < FLines.Count; i++ )
        LorlaRel.RTL.__Global.FreeObjectNotNil( FLines[ i ] ) ;
      FLines = null ;
      base.doDestroy() ;
    }

    /// <summary>Level of the window.</summary>
    internal double mWz()
    {
      return FLevel ;
    }

    /// <summary>Number of open lines.</summary>
    internal int QE5()
    {
      return FLines.Count ;
    }

    internal HNI this[ int _index ]
    {
      get { return FLines[ _index ] ; }
    }

    /// <summary>Index of the line with an end at (_a, _b), or -1.</summary>
    internal int YWQ( double _a, double _b )
    {
      for ( int i = 0; i < FLines.Count; i++ )
        if ( FLines[ i ].IsEnd( _a, _b ) )
          return i ;
      return -1 ;
    }

    /// <summary>Puts line _index, which has just been extended, back in order.</summary>
    internal void XWi( int _index )
    {
      HNI line = FLines[ _index ] ;
      FLines.RemoveAt( _index ) ;
      rWK( line ) ;
    }

    /// <summary>Adds a line in order.</summary>
    internal void rWK( HNI _line )
    {
      int i = 0 ;
      double key = _line.SortKey() ;
      while ( ( i < FLines.Count ) && ( FLines[ i ].SortKey() <= key ) )
        i++ ;
      FLines.Insert( i, _line ) ;
    }

    /// <summary>Takes line _index out of the window (the caller owns it then).</summary>
    internal void VWe( int _index )
    {
      FLines.RemoveAt( _index ) ;
    }
  }
}
