using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
  /// <summary>
  /// Part (ring or line) of a topology structure TopologyShape, written from the callers in TopologyShape and
  /// DRAROVEL_Topology: its vertices in order (mpoB), its extent (apo3), twice its signed area
  /// (tpom, shoelace sum taken relative to the first vertex, as TopologyShape.vptU does), the extents of its
  /// segments grown by the tolerance (Kpoi, one per vertex: the segment to the next vertex, the
  /// last one closing the ring), its outer part (Hpo8), its index among the parts (Rpoe) and the
  /// mark of a changed part (DpoQ).
  /// </summary>
  internal class TopologyPart : DRAROVEL_ObjectDisposable
  {
    internal TList<TopologyVertex> mpoB ;
    internal DRAROVEL_Extent apo3 ;
    internal double tpom ;
    internal DRAROVEL_Extent[] Kpoi ;
    internal TopologyPart Hpo8 ;
    internal int Rpoe ;
    internal bool DpoQ ;

    public TopologyPart() : base()
    {
      mpoB = new TList<TopologyVertex>() ;
    }

    /// <summary>
    /// Hands the part's vertices to the structure _owner.
    /// </summary>
    internal void vpo7( TopologyShape _owner )
    {
      for ( var i = 0; i < mpoB.Count; i++ )
        mpoB[ i ].owner = _owner ;
    }

    /// <summary>
    /// Recomputes the extent and the doubled signed area from the vertices.
    /// </summary>
    internal void Npov()
    {
      tpom = 0 ;
      if ( mpoB.Count == 0 ) return ;

      var first = mpoB[ 0 ] ;
      apo3.XMin = first.position.X ;
      apo3.XMax = first.position.X ;
      apo3.YMin = first.position.Y ;
      apo3.YMax = first.position.Y ;

      var originX = first.position.X ;
      var originY = first.position.Y ;
      for ( var i = 1; i < mpoB.Count; i++ )
      {
        var p = mpoB[ i - 1 ].position ;
        var q = mpoB[ i ].position ;
        if ( apo3.XMin > q.X ) apo3.XMin = q.X ;
        if ( apo3.XMax < q.X ) apo3.XMax = q.X ;
        if ( apo3.YMin > q.Y ) apo3.YMin = q.Y ;
        if ( apo3.YMax < q.Y ) apo3.YMax = q.Y ;
        tpom += ( p.X - originX ) * ( q.Y - originY ) - ( p.Y - originY ) * ( q.X - originX ) ;
      }
    }

    /// <summary>
    /// Builds the segment extents, each grown by _tolerance.
    /// </summary>
    internal void MpoD( double _tolerance )
    {
      Kpoi = new DRAROVEL_Extent[ mpoB.Count ] ;
      for ( var i = 0; i < mpoB.Count; i++ )
        Kpoi[ i ] = segmentExtent( i, _tolerance ) ;
    }

    /// <summary>
    /// Keeps the segment extents in step after the vertex at _index was removed from mpoB, or
    /// inserted when _inserted is set: the entry of that vertex goes (or comes) and the segments
    /// around it are measured again.
    /// </summary>
    internal void spoF( double _tolerance, int _index, bool _inserted )
    {
      if ( Kpoi == null ) return ;
      var list = new System.Collections.Generic.List<DRAROVEL_Extent>( Kpoi ) ;
      if ( _inserted )
        list.Insert( System.Math.Min( _index, list.Count ), default( DRAROVEL_Extent ) ) ;
      else if ( _index < list.Count )
        list.RemoveAt( _index ) ;
      Kpoi = list.ToArray() ;
      if ( Kpoi.Length != mpoB.Count )
      {
        MpoD( _tolerance ) ;
        return ;
      }
      if ( Kpoi.Length == 0 ) return ;
      var before = ( _index - 1 + Kpoi.Length ) % Kpoi.Length ;
      Kpoi[ before ] = segmentExtent( before, _tolerance ) ;
      var at = _index % Kpoi.Length ;
      Kpoi[ at ] = segmentExtent( at, _tolerance ) ;
    }

    /// <summary>
    /// Keeps the segment extents in step after a vertex was inserted at _index of mpoB; index 0
    /// stands for a vertex added at the end, the one that closes the ring.
    /// </summary>
    internal void bpo2( double _tolerance, int _index )
    {
      spoF( _tolerance, _index == 0 ? mpoB.Count - 1 : _index, true ) ;
    }

    /// <summary>
    /// Cleans the ring with _tolerance: a vertex that lies within _tolerance of the one before it
    /// and is not shared is unlinked and dropped, as long as the ring keeps three vertices.
    /// </summary>
    internal void Epos( double _tolerance )
    {
      var i = 1 ;
      while ( ( i < mpoB.Count ) && ( mpoB.Count > 3 ) )
      {
        var v = mpoB[ i ] ;
        var p = v.prevVertex ;
        if ( ( !v.isShared ) && ( p != null ) && ( (object)p != (object)v ) &&
             ( LorlaRel.RENNORIX.__Global.GisPoint2Point( p.position, v.position ) <= _tolerance ) )
        {
          p.nextVertex = v.nextVertex ;
          if ( v.nextVertex != null ) v.nextVertex.prevVertex = p ;
          mpoB.RemoveAt( i ) ;
          continue ;
        }
        i++ ;
      }
      Kpoi = null ;
    }

    /// <summary>
    /// Empties the part so that it can take a new contour.
    /// </summary>
    internal void Spoa()
    {
      mpoB.Clear() ;
      apo3 = default( DRAROVEL_Extent ) ;
      tpom = 0 ;
      Kpoi = null ;
      Hpo8 = null ;
      DpoQ = false ;
    }

    /// <summary>
    /// Tells how the line through vertex _line passes vertex _vertex of this ring (both at the
    /// same place): T3 when the line arrives (from _line.prevVertex) inside the ring's angle at _vertex,
    /// or along one of its edges, and leaves (to _line.nextVertex) outside it; T2 for the other way
    /// round; None otherwise. The inside of the angle follows the ring's turn (its signed area).
    /// </summary>
    internal LorlaRel.RENNORIX.Internal.RingVertexCrossing opoM( TopologyVertex _vertex, TopologyVertex _line )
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
      for ( var i = 0; i < mpoB.Count; i++ )
      {
        var p = mpoB[ i ].position ;
        var q = mpoB[ ( i + 1 ) % mpoB.Count ].position ;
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
      var a = mpoB[ _i ].position ;
      var b = mpoB[ ( _i + 1 ) % mpoB.Count ].position ;
      DRAROVEL_Extent r ;
      r.XMin = System.Math.Min( a.X, b.X ) - _tolerance ;
      r.XMax = System.Math.Max( a.X, b.X ) + _tolerance ;
      r.YMin = System.Math.Min( a.Y, b.Y ) - _tolerance ;
      r.YMax = System.Math.Max( a.Y, b.Y ) + _tolerance ;
      return r ;
    }

    protected internal override void doDestroy()
    {
      if ( mpoB != null ) mpoB.Clear() ;
      Kpoi = null ;
      base.doDestroy() ;
    }
  }
}
