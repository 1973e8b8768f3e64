using LorlaRel.RENNORIX;

namespace Internal
{
  /// <summary>
  /// Part (ring or line) of a topology structure HdZ, written from its callers: its vertices in
  /// order (mpoB, linked through adp.ypry/Bprd), its extent (apo3), its doubled signed area
  /// (tpom, shoelace sum as HdZ.vptU takes it; negative for an outer ring), the outer ring it
  /// lies in (Hpo8), its position in the structure (Rpoe) and whether its orientation was changed
  /// (DpoQ). Kpoi caches the extent of each segment (vertex i to its ypry), padded; whatever
  /// reorders or rewrites vertices sets it to null so that MpoD builds it again.
  /// </summary>
  internal class FdE : LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
    internal LorlaRel.RTL.TList<adp> mpoB;
    internal DRAROVEL_Extent apo3;
    internal LorlaRel.RTL.TList<DRAROVEL_Extent> Kpoi;
    internal double tpom;
    internal FdE Hpo8;
    internal int Rpoe;
    internal bool DpoQ;

    public FdE()
    {
      mpoB = new LorlaRel.RTL.TList<adp>();
    }

    protected internal override void doDestroy()
    {
      mpoB = null;
      Kpoi = null;
      Hpo8 = null;
      base.doDestroy();
    }

    /// <summary>
    /// Frees the part (Delphi's Free).
    /// </summary>
    internal void Free()
    {
      Dispose();
    }

    /// <summary>
    /// Hands every vertex to the structure _owner.
    /// </summary>
    internal void vpo7( HdZ _owner )
    {
      for ( int i = 0; i < mpoB.Count; i++ )
        mpoB[ i ].dprH = _owner;
    }

    /// <summary>
    /// Empties the part so that it can collect a new ring.
    /// </summary>
    internal void Spoa()
    {
      mpoB.Clear();
      Kpoi = null;
      tpom = 0;
      apo3 = new DRAROVEL_Extent();
    }

    /// <summary>
    /// Extent of segment _index (the vertex and its ypry), widened by _pad on every side.
    /// </summary>
    private DRAROVEL_Extent segmentExtent( double _pad, int _index )
    {
      DRAROVEL_Extent ext = new DRAROVEL_Extent();
      adp a = mpoB[ _index ];
      adp b = ( a.ypry != null ) ? a.ypry : a;
      ext.XMin = LorlaRel.RTL.__Global.Min( a.LprP.X, b.LprP.X ) - _pad;
      ext.XMax = LorlaRel.RTL.__Global.Max( a.LprP.X, b.LprP.X ) + _pad;
      ext.YMin = LorlaRel.RTL.__Global.Min( a.LprP.Y, b.LprP.Y ) - _pad;
      ext.YMax = LorlaRel.RTL.__Global.Max( a.LprP.Y, b.LprP.Y ) + _pad;
      return ext;
    }

    /// <summary>
    /// Builds Kpoi: the extent of every segment, widened by _pad.
    /// </summary>
    internal void MpoD( double _pad )
    {
      Kpoi = new LorlaRel.RTL.TList<DRAROVEL_Extent>();
      for ( int i = 0; i < mpoB.Count; i++ )
        Kpoi.Add( segmentExtent( _pad, i ) );
    }

    /// <summary>
    /// Follows the removal of vertex _index in Kpoi: its segment goes and the one before it, which
    /// now ends at the removed vertex's successor, is measured again. With _full the whole cache
    /// is built again.
    /// </summary>
    internal void spoF( double _pad, int _index, bool _full )
    {
      if ( ( Kpoi == null ) || _full || ( Kpoi.Count != mpoB.Count + 1 ) )
      {
        MpoD( _pad );
        return;
      }
      Kpoi.RemoveAt( _index );
      if ( mpoB.Count > 0 )
      {
        int prev = ( _index > 0 ? _index : mpoB.Count ) - 1;
        Kpoi[ prev ] = segmentExtent( _pad, prev );
      }
    }

    /// <summary>
    /// Follows the insertion of vertex _index in Kpoi: its segment is added and the one before it,
    /// which now ends at the new vertex, is measured again.
    /// </summary>
    internal void bpo2( double _pad, int _index )
    {
      if ( ( Kpoi == null ) || ( Kpoi.Count != mpoB.Count - 1 ) )
      {
        MpoD( _pad );
        return;
      }
      Kpoi.Insert( _index, segmentExtent( _pad, _index ) );
      int prev = ( _index > 0 ? _index : mpoB.Count ) - 1;
      Kpoi[ prev ] = segmentExtent( _pad, prev );
    }

    /// <summary>
    /// Computes tpom and apo3 from the working positions of the vertices.
    /// </summary>
    internal void Npov()
    {
      tpom = 0;
      if ( mpoB.Count == 0 )
        return;
      adp first = mpoB[ 0 ];
      double originX = first.LprP.X;
      double originY = first.LprP.Y;
      apo3.XMin = originX; apo3.XMax = originX;
      apo3.YMin = originY; apo3.YMax = originY;
      for ( int i = 0; i < mpoB.Count; i++ )
      {
        adp a = mpoB[ i ];
        adp b = a.ypry;
        if ( a.LprP.X < apo3.XMin ) apo3.XMin = a.LprP.X;
        if ( a.LprP.X > apo3.XMax ) apo3.XMax = a.LprP.X;
        if ( a.LprP.Y < apo3.YMin ) apo3.YMin = a.LprP.Y;
        if ( a.LprP.Y > apo3.YMax ) apo3.YMax = a.LprP.Y;
        if ( ( b == null ) || ( (object) b == (object) a ) )
          continue;
        tpom = tpom +
          ( a.LprP.X - originX ) * ( b.LprP.Y - originY ) -
          ( a.LprP.Y - originY ) * ( b.LprP.X - originX );
      }
    }

    /// <summary>
    /// Drops every vertex that lies within _tolerance of the vertex before it; the ring is closed
    /// over the gap. Marked vertices (crossings) stay, and a ring is never cut below three vertices.
    /// </summary>
    internal void Epos( double _tolerance )
    {
      int i = 1;
      while ( ( i < mpoB.Count ) && ( mpoB.Count > 3 ) )
      {
        adp v = mpoB[ i ];
        adp prev = v.Bprd;
        if ( ( prev != null ) && ( (object) prev != (object) v ) && ( (object) v.ypry != (object) v ) && !v.MprS && ( v.tprR == null ) &&
             ( LorlaRel.RENNORIX.__Global.GisPoint2Point( prev.LprP, v.LprP ) < _tolerance ) )
        {
          prev.ypry = v.ypry;
          v.ypry.Bprd = prev;
          mpoB.RemoveAt( i );
          Kpoi = null;
        }
        else
          i++;
      }
    }
  }
}
