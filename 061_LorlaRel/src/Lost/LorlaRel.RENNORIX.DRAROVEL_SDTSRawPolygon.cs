namespace LorlaRel.RENNORIX
{
  using System;
  using System.Collections.Generic;
  using LorlaRel.RTL;

  /// <summary>
  /// Polygon feature of an SDTS polygon module, written from DRAROVEL_LayerSDTS_TVP's use: the
  /// module holds only the polygon's id (POLY) and attribute references (ATID); its outline is
  /// made of the lines that have it on their left or right (AddEdge). AssembleRings chains those
  /// edges end to start, by their start and end nodes, into rings: nRings rings whose vertices
  /// stand one after another in arX, arY and arZ, ring i from arRingStart[i] on, the ring of the
  /// largest area first.
  /// </summary>
  public class DRAROVEL_SDTSRawPolygon : DRAROVEL_SDTSFeature
  {
    /// <summary>Number of rings.</summary>
    public int nRings ;

    /// <summary>Number of vertices of all rings.</summary>
    public int nVertices ;

    /// <summary>First vertex of each ring.</summary>
    public int[] arRingStart = new int[ 0 ] ;

    /// <summary>X of the vertices.</summary>
    public double[] arX = new double[ 0 ] ;

    /// <summary>Y of the vertices.</summary>
    public double[] arY = new double[ 0 ] ;

    /// <summary>Z of the vertices.</summary>
    public double[] arZ = new double[ 0 ] ;

    private readonly List<DRAROVEL_SDTSRawLine> edges = new List<DRAROVEL_SDTSRawLine>() ;

    /// <summary>Reads the polygon's id and attribute references from record _record.</summary>
    public bool Read( DRAROVEL_DDFRecord _record )
    {
      for ( int iField = 0 ; iField < _record.FieldCount ; iField++ )
      {
        DRAROVEL_DDFField poField = _record.GetField( iField ) ;
        string name = poField.FieldDefn.Name ;
        if ( name == "POLY" )
          oModId.SetIt( poField, _record ) ;
        else if ( name == "ATID" )
          ApplyATID( poField, _record ) ;
      }
      return true ;
    }

    /// <summary>Adds line _line to the edges of the polygon.</summary>
    public void AddEdge( DRAROVEL_SDTSRawLine _line )
    {
      edges.Add( _line ) ;
    }

    /// <summary>
    /// Chains the edges into rings; false where the polygon has no edges. Rings once assembled
    /// stay.
    /// </summary>
    public bool AssembleRings()
    {
      if ( nRings > 0 )
        return true ;
      if ( edges.Count == 0 )
        return false ;

      int total = 0 ;
      foreach ( DRAROVEL_SDTSRawLine e in edges )
        total += e.nVertices ;

      List<double> xs = new List<double>( total ) ;
      List<double> ys = new List<double>( total ) ;
      List<double> zs = new List<double>( total ) ;
      List<int> starts = new List<int>() ;
      bool[] used = new bool[ edges.Count ] ;
      int remaining = edges.Count ;

      while ( remaining > 0 )
      {
        int first = Array.IndexOf( used, false ) ;
        DRAROVEL_SDTSRawLine edge = edges[ first ] ;
        starts.Add( xs.Count ) ;
        addEdge( edge, false, false, xs, ys, zs ) ;
        used[ first ] = true ;
        remaining-- ;

        int startNode = edge.oStartNode.nRecord ;
        int linkNode  = edge.oEndNode.nRecord ;
        bool found = true ;
        while ( ( linkNode != startNode ) && ( remaining > 0 ) && found )
        {
          found = false ;
          for ( int i = 0 ; i < edges.Count ; i++ )
          {
            if ( used[ i ] )
              continue ;
            edge = edges[ i ] ;
            if ( edge.oStartNode.nRecord == linkNode )
            {
              addEdge( edge, false, true, xs, ys, zs ) ;
              linkNode = edge.oEndNode.nRecord ;
            }
            else if ( edge.oEndNode.nRecord == linkNode )
            {
              addEdge( edge, true, true, xs, ys, zs ) ;
              linkNode = edge.oStartNode.nRecord ;
            }
            else
              continue ;
            used[ i ] = true ;
            remaining-- ;
            found = true ;
          }
        }
      }

      nRings      = starts.Count ;
      nVertices   = xs.Count ;
      arRingStart = starts.ToArray() ;
      arX         = xs.ToArray() ;
      arY         = ys.ToArray() ;
      arZ         = zs.ToArray() ;
      outerRingFirst() ;
      return true ;
    }

    /// <summary>Appends the vertices of _edge, reversed where _reverse, without its first where _skipFirst.</summary>
    private static void addEdge( DRAROVEL_SDTSRawLine _edge, bool _reverse, bool _skipFirst,
                                 List<double> _xs, List<double> _ys, List<double> _zs )
    {
      for ( int k = _skipFirst ? 1 : 0 ; k < _edge.nVertices ; k++ )
      {
        int j = _reverse ? _edge.nVertices - 1 - k : k ;
        _xs.Add( _edge.padfX[ j ] ) ;
        _ys.Add( _edge.padfY[ j ] ) ;
        _zs.Add( _edge.padfZ[ j ] ) ;
      }
    }

    /// <summary>Moves the ring of the largest area to the front.</summary>
    private void outerRingFirst()
    {
      int best = 0 ;
      double bestArea = -1 ;
      for ( int r = 0 ; r < nRings ; r++ )
      {
        double area = Math.Abs( ringArea( r ) ) ;
        if ( area > bestArea )
        {
          bestArea = area ;
          best = r ;
        }
      }
      if ( best == 0 )
        return ;

      int[] order = new int[ nRings ] ;
      order[ 0 ] = best ;
      for ( int r = 0, k = 1 ; r < nRings ; r++ )
        if ( r != best )
          order[ k++ ] = r ;

      double[] nx = new double[ nVertices ] ;
      double[] ny = new double[ nVertices ] ;
      double[] nz = new double[ nVertices ] ;
      int[] ns = new int[ nRings ] ;
      int pos = 0 ;
      for ( int k = 0 ; k < nRings ; k++ )
      {
        int r = order[ k ] ;
        int cnt = ringEnd( r ) - arRingStart[ r ] ;
        ns[ k ] = pos ;
        Array.Copy( arX, arRingStart[ r ], nx, pos, cnt ) ;
        Array.Copy( arY, arRingStart[ r ], ny, pos, cnt ) ;
        Array.Copy( arZ, arRingStart[ r ], nz, pos, cnt ) ;
        pos += cnt ;
      }
      arX = nx ;
      arY = ny ;
      arZ = nz ;
      arRingStart = ns ;
    }

    private int ringEnd( int _ring )
    {
      return _ring == nRings - 1 ? nVertices : arRingStart[ _ring + 1 ] ;
    }

    private double ringArea( int _ring )
    {
      double sum = 0 ;
      int s = arRingStart[ _ring ] ;
      int e = ringEnd( _ring ) ;
      for ( int i = s ; i < e ; i++ )
      {
        int j = i + 1 < e ? i + 1 : s ;
        sum += arX[ i ] * arY[ j ] - arX[ j ] * arY[ i ] ;
      }
      return sum / 2 ;
    }
  }
}
