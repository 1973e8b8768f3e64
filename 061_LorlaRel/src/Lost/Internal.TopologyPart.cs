using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
  /// <summary>
  /// Part (ring or line) of a topology structure TopologyShape, written from the callers in TopologyShape and
  /// DRAROVEL_Topology: its vertices in order (vertices), its extent (extent), twice its signed area
  /// (doubledArea, shoelace sum taken relative to the first vertex, as TopologyShape.ClosePolygonRing does), the extents of its
  /// segments grown by the tolerance (segmentExtents, one per vertex: the segment to the next vertex, the
  /// last one closing the ring), its outer part (outerPart), its index among the parts (sourceIndex) and the
  /// mark of a changed part (orientationChanged).
  /// </summary>
  internal class TopologyPart : DRAROVEL_ObjectDisposable
  {
    internal TList<TopologyVertex> vertices ;
    internal DRAROVEL_Extent extent ;
    internal double doubledArea ;
    internal DRAROVEL_Extent[] segmentExtents ;
    internal TopologyPart outerPart ;
    internal int sourceIndex ;
    internal bool orientationChanged ;

    public TopologyPart() : base()
    {
      vertices = new TList<TopologyVertex>() ;
    }

    /// <summary>
    /// Hands the part's vertices to the structure _owner.
    /// </summary>
    internal void SetOwner( TopologyShape _owner )
    {
      for ( var i = 0; i < vertices.Count; i++ )
        vertices[ i ].owner = _owner ;
    }

    /// <summary>
    /// Recomputes the extent and the doubled signed area from the vertices.
    /// </summary>
    internal void UpdateExtentAndArea()
    {
      doubledArea = 0 ;
      if ( vertices.Count == 0 ) return ;

      var first = vertices[ 0 ] ;
      extent.XMin = first.position.X ;
      extent.XMax = first.position.X ;
      extent.YMin = first.position.Y ;
      extent.YMax = first.position.Y ;

      var originX = first.position.X ;
      var originY = first.position.Y ;
      for ( var i = 1; i < vertices.Count; i++ )
      {
        var p = vertices[ i - 1 ].position ;
        var q = vertices[ i ].position ;
        if ( extent.XMin > q.X ) extent.XMin = q.X ;
        if ( extent.XMax < q.X ) extent.XMax = q.X ;
        if ( extent.YMin > q.Y ) extent.YMin = q.Y ;
        if ( extent.YMax < q.Y ) extent.YMax = q.Y ;
        doubledArea += ( p.X - originX ) * ( q.Y - originY ) - ( p.Y - originY ) * ( q.X - originX ) ;
      }
    }

    /// <summary>
    /// Builds the segment extents, each grown by _tolerance.
    /// </summary>
    internal void BuildSegmentExtents( double _tolerance )
    {
      segmentExtents = new DRAROVEL_Extent[ vertices.Count ] ;
      for ( var i = 0; i < vertices.Count; i++ )
        segmentExtents[ i ] = segmentExtent( i, _tolerance ) ;
    }

    /// <summary>
    /// Keeps the segment extents in step after the vertex at _index was removed from vertices, or
    /// inserted when _inserted is set: the entry of that vertex goes (or comes) and the segments
    /// around it are measured again.
    /// </summary>
    internal void UpdateSegmentExtents( double _tolerance, int _index, bool _inserted )
    {
      if ( segmentExtents == null ) return ;
      var list = new System.Collections.Generic.List<DRAROVEL_Extent>( segmentExtents ) ;
      if ( _inserted )
        list.Insert( System.Math.Min( _index, list.Count ), default( DRAROVEL_Extent ) ) ;
      else if ( _index < list.Count )
        list.RemoveAt( _index ) ;
      segmentExtents = list.ToArray() ;
      if ( segmentExtents.Length != vertices.Count )
      {
        BuildSegmentExtents( _tolerance ) ;
        return ;
      }
      if ( segmentExtents.Length == 0 ) return ;
      var before = ( _index - 1 + segmentExtents.Length ) % segmentExtents.Length ;
      segmentExtents[ before ] = segmentExtent( before, _tolerance ) ;
      var at = _index % segmentExtents.Length ;
      segmentExtents[ at ] = segmentExtent( at, _tolerance ) ;
    }

    /// <summary>
    /// Keeps the segment extents in step after a vertex was inserted at _index of vertices; index 0
    /// stands for a vertex added at the end, the one that closes the ring.
    /// </summary>
    internal void UpdateSegmentExtentsAfterInsert( double _tolerance, int _index )
    {
      UpdateSegmentExtents( _tolerance, _index == 0 ? vertices.Count - 1 : _index, true ) ;
    }

    /// <summary>
    /// Cleans the ring with _tolerance: a vertex that lies within _tolerance of the one before it
    /// and is not shared is unlinked and dropped, as long as the ring keeps three vertices.
    /// </summary>
    internal void DropNearVertices( double _tolerance )
    {
      var i = 1 ;
      while ( ( i < vertices.Count ) && ( vertices.Count > 3 ) )
      {
        var v = vertices[ i ] ;
        var p = v.prevVertex ;
        if ( ( !v.isShared ) && ( p != null ) && ( (object)p != (object)v ) &&
             ( LorlaRel.RENNORIX.__Global.GisPoint2Point( p.position, v.position ) <= _tolerance ) )
        {
          p.nextVertex = v.nextVertex ;
          if ( v.nextVertex != null ) v.nextVertex.prevVertex = p ;
          vertices.RemoveAt( i ) ;
          continue ;
        }
        i++ ;
      }
      segmentExtents = null ;
    }

    /// <summary>
    /// Empties the part so that it can take a new contour.
    /// </summary>
    internal void ClearContour()
    {
      vertices.Clear() ;
      extent = default( DRAROVEL_Extent ) ;
      doubledArea = 0 ;
      segmentExtents = null ;
      outerPart = null ;
      orientationChanged = false ;
    }

    /// <summary>
    /// Tells how the line through vertex _line passes vertex _vertex of this ring (both at the
    /// same place): T3 when the line arrives (from _line.prevVertex) inside the ring's angle at _vertex,
    /// or along one of its edges, and leaves (to _line.nextVertex) outside it; T2 for the other way
    /// round; None otherwise. The inside of the angle follows the ring's turn (its signed area).
    /// </summary>
    internal LorlaRel.RENNORIX.Internal.RingVertexCrossing ClassifyCrossing( TopologyVertex _vertex, TopologyVertex _line )
    {
      if ( ( _vertex == null ) || ( _line == null ) ) return LorlaRel.RENNORIX.Internal.RingVertexCrossing.None ;
      var prev = _vertex.prevVertex ;
      var next = _vertex.nextVertex ;
      var lin  = _line.prevVertex ;
      var lout = _line.nextVertex ;
      if ( ( prev == null ) || ( next == null ) || ( (object)prev == (object)_vertex ) || ( (object)next == (object)_vertex ) ||
           ( lin == null ) || ( lout == null ) || ( (object)lin == (object)_line ) || ( (object)lout == (object)_line ) )
        return LorlaRel.RENNORIX.Internal.RingVertexCrossing.None ;

      double area = 0 ;
      for ( var i = 0; i < vertices.Count; i++ )
      {
        var p = vertices[ i ].position ;
        var q = vertices[ ( i + 1 ) % vertices.Count ].position ;
        area += p.X * q.Y - p.Y * q.X ;
      }

      var c = _vertex.position ;
      var aPrev = direction( c, prev.position ) ;
      var aNext = direction( c, next.position ) ;
      // the inside of the angle runs counter-clockwise from the first to the second edge
      var from = area >= 0 ? aNext : aPrev ;
      var to   = area >= 0 ? aPrev : aNext ;
      var span = turn( from, to ) ;
      var inArrive = turn( from, direction( c, lin.position ) ) <= span ;
      var inLeave  = turn( from, direction( c, lout.position ) ) <= span ;

      if ( inArrive && !inLeave ) return LorlaRel.RENNORIX.Internal.RingVertexCrossing.T3 ;
      if ( !inArrive && inLeave ) return LorlaRel.RENNORIX.Internal.RingVertexCrossing.T2 ;
      return LorlaRel.RENNORIX.Internal.RingVertexCrossing.None ;
    }

    private static double direction( LorlaRel.RENNORIX.DRAROVEL_Point _from, LorlaRel.RENNORIX.DRAROVEL_Point _to )
    {
      return System.Math.Atan2( _to.Y - _from.Y, _to.X - _from.X ) ;
    }

    private static double turn( double _from, double _to )
    {
      var d = _to - _from ;
      while ( d < 0 ) d += 2 * System.Math.PI ;
      while ( d >= 2 * System.Math.PI ) d -= 2 * System.Math.PI ;
      return d ;
    }

    private DRAROVEL_Extent segmentExtent( int _i, double _tolerance )
    {
      var a = vertices[ _i ].position ;
      var b = vertices[ ( _i + 1 ) % vertices.Count ].position ;
      DRAROVEL_Extent r ;
      r.XMin = System.Math.Min( a.X, b.X ) - _tolerance ;
      r.XMax = System.Math.Max( a.X, b.X ) + _tolerance ;
      r.YMin = System.Math.Min( a.Y, b.Y ) - _tolerance ;
      r.YMax = System.Math.Max( a.Y, b.Y ) + _tolerance ;
      return r ;
    }

    protected internal override void doDestroy()
    {
      if ( vertices != null ) vertices.Clear() ;
      segmentExtents = null ;
      base.doDestroy() ;
    }
  }
}
