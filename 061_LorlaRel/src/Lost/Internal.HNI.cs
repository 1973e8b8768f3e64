namespace Internal
{
  /// <summary>
  /// Open contour line of one level, built by the contour generator INT from the segments it
  /// finds cell by cell (written from INT's use). The points are kept in order; hWD extends the
  /// line at the end that a new segment touches, zW2 joins another line of the same level to it
  /// and AWF hands the points out as the arrays (HWm: A axis, XW8: B axis, nWg points) that INT
  /// passes to its outline callback with the level EWs. oWv marks a line that the current grid
  /// row has extended.
  /// </summary>
  internal class HNI : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    /// <summary>Two ends closer than this (in cells) are taken as one point.</summary>
    private const double SAME_POINT = 1e-4 ;

    private System.Collections.Generic.List<float> FA = new System.Collections.Generic.List<float>() ;
    private System.Collections.Generic.List<float> FB = new System.Collections.Generic.List<float>() ;

    internal double EWs ;
    internal int nWg ;
    internal float[] HWm ;
    internal float[] XW8 ;
    internal bool oWv ;

    public HNI( double _level )
    {
      EWs = _level ;
    }

    protected internal override void doDestroy()
    {
      FA = null ;
      FB = null ;
      HWm = null ;
      XW8 = null ;
      base.doDestroy() ;
    }

    private static bool same( double _a1, double _b1, double _a2, double _b2 )
    {
      return ( System.Math.Abs( _a1 - _a2 ) < SAME_POINT ) && ( System.Math.Abs( _b1 - _b2 ) < SAME_POINT ) ;
    }

    /// <summary>True when (_a, _b) is the first or the last point of the line.</summary>
    internal bool IsEnd( double _a, double _b )
    {
      int last = FA.Count - 1 ;
      if ( last < 0 )
        return false ;
      return same( FA[ 0 ], FB[ 0 ], _a, _b ) || same( FA[ last ], FB[ last ], _a, _b ) ;
    }

    /// <summary>A coordinate of the line's first point, the key its window sorts by.</summary>
    internal double SortKey()
    {
      return ( FA.Count > 0 ) ? FA[ 0 ] : 0 ;
    }

    /// <summary>
    /// Adds the segment (_a1, _b1) - (_a2, _b2). An empty line takes it whole, in the order that
    /// _istep gives (reversed when false), so that all lines of a level run the same way round
    /// the higher values. Otherwise the end of the segment that meets an end of the line is
    /// dropped and the other one is added there.
    /// </summary>
    internal void hWD( double _a1, double _b1, double _a2, double _b2, bool _istep )
    {
      oWv = true ;
      int last = FA.Count - 1 ;
      if ( last < 0 )
      {
        if ( _istep )
        {
          FA.Add( (float) _a1 ) ; FB.Add( (float) _b1 ) ;
          FA.Add( (float) _a2 ) ; FB.Add( (float) _b2 ) ;
        }
        else
        {
          FA.Add( (float) _a2 ) ; FB.Add( (float) _b2 ) ;
          FA.Add( (float) _a1 ) ; FB.Add( (float) _b1 ) ;
        }
        return ;
      }
      if ( same( FA[ last ], FB[ last ], _a1, _b1 ) )
      {
        FA.Add( (float) _a2 ) ; FB.Add( (float) _b2 ) ;
      }
      else if ( same( FA[ last ], FB[ last ], _a2, _b2 ) )
      {
        FA.Add( (float) _a1 ) ; FB.Add( (float) _b1 ) ;
      }
      else if ( same( FA[ 0 ], FB[ 0 ], _a1, _b1 ) )
      {
        FA.Insert( 0, (float) _a2 ) ; FB.Insert( 0, (float) _b2 ) ;
      }
      else
      {
        FA.Insert( 0, (float) _a1 ) ; FB.Insert( 0, (float) _b1 ) ;
      }
    }

    /// <summary>
    /// Joins _other to this line when one of its ends meets one of this line's ends (a closed
    /// line is never joined). Returns true when joined; _other is left as it was.
    /// </summary>
    internal bool zW2( HNI _other )
    {
      if ( ( _other == this ) || ( _other.FA.Count == 0 ) || ( FA.Count == 0 ) )
        return false ;
      int last = FA.Count - 1 ;
      int olast = _other.FA.Count - 1 ;
      if ( same( FA[ 0 ], FB[ 0 ], FA[ last ], FB[ last ] ) )
        return false ;

      System.Collections.Generic.List<float> oa = new System.Collections.Generic.List<float>( _other.FA ) ;
      System.Collections.Generic.List<float> ob = new System.Collections.Generic.List<float>( _other.FB ) ;
      if ( same( FA[ last ], FB[ last ], oa[ 0 ], ob[ 0 ] ) )
      {
        FA.AddRange( oa.GetRange( 1, olast ) ) ; FB.AddRange( ob.GetRange( 1, olast ) ) ;
      }
      else if ( same( oa[ olast ], ob[ olast ], FA[ 0 ], FB[ 0 ] ) )
      {
        FA.InsertRange( 0, oa.GetRange( 0, olast ) ) ; FB.InsertRange( 0, ob.GetRange( 0, olast ) ) ;
      }
      else if ( same( FA[ last ], FB[ last ], oa[ olast ], ob[ olast ] ) )
      {
        oa.Reverse() ; ob.Reverse() ;
        FA.AddRange( oa.GetRange( 1, olast ) ) ; FB.AddRange( ob.GetRange( 1, olast ) ) ;
      }
      else if ( same( oa[ 0 ], ob[ 0 ], FA[ 0 ], FB[ 0 ] ) )
      {
        oa.Reverse() ; ob.Reverse() ;
        FA.InsertRange( 0, oa.GetRange( 0, olast ) ) ; FB.InsertRange( 0, ob.GetRange( 0, olast ) ) ;
      }
      else
        return false ;
      oWv = oWv || _other.oWv ;
      return true ;
    }

    /// <summary>Fills nWg, HWm and XW8 from the points of the line.</summary>
    internal void AWF()
    {
      nWg = FA.Count ;
      HWm = FA.ToArray() ;
      XW8 = FB.ToArray() ;
    }
  }
}
