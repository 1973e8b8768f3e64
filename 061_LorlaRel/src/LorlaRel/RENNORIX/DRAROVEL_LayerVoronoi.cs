using System;
using System.Windows.Forms;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Vector layer which creates Voronoi diagram as polygons.
  /// </summary>
  public class DRAROVEL_LayerVoronoi : DRAROVEL_LayerVector
  {
    #region MetaClass
    [Serializable]
    public new class MetaClass : DRAROVEL_LayerVector.MetaClass
    {
      /// <summary>
      ///   Constructor which must be overwritten in descedant classes.
      /// </summary>
      protected internal MetaClass() : base()
      {
      }

      public static readonly new DRAROVEL_LayerVoronoi.MetaClass Instance = new DRAROVEL_LayerVoronoi.MetaClass();

      public override System.Type ActualType()
      {
        return typeof( DRAROVEL_LayerVoronoi );
      }

      public override Object @new()
      {
        return new DRAROVEL_LayerVoronoi() ;
      }
    }
    #endregion

    public DRAROVEL_LayerVoronoi()
    {
      voronoiData = new Internal.DE3() ;
      ((Internal.DE3)voronoiData).JzB = DRAROVEL_DimensionType.Unknown ;
    }

    public override DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      return DRAROVEL_LayerVoronoi.MetaClass.Instance ;
    }

    protected internal override void doDestroy()
    {
      LorlaRel.RTL.__Global.FreeObject( ref  voronoiData ) ;

      base.doDestroy();
    }

    internal struct CutPoints
    {
      public DRAROVEL_Point3D lvpt ;
      public DRAROVEL_Point3D expt ;
    }
    
    internal struct TraceState
    {
      public DRAROVEL_LayerVoronoi     fw        ;
      public Internal.vEC          vl        ;
      public Internal.eE0          e         ;
      public Internal.vEC          cs        ;
      public bool                  backward  ;
      public DRAROVEL_ShapePolygon     polygon   ;
      public long                  df        ;
      public DRAROVEL_Point3D          ptb       ;
      public DRAROVEL_Point3D          pte       ;
      public bool                  endcut    ;
    }

    internal void buildPolygons()
    {
      const bool BACKWARD = true ;
      TraceState a ;
      a = new TraceState();
      a.fw = this ;
      ImportStructure( ((Internal.DE3)voronoiData).qz3 ); 

      // Fields are added only when missing, so importing again keeps existing source fields.
      if( FieldInfo( FindField( "GIS_SRCID" ) ) == null )
        AddField( "GIS_SRCID", DRAROVEL_FieldType.Number, 10, 0 );
      if( FieldInfo( FindField( "GIS_SRC_X" ) ) == null )
        AddField( "GIS_SRC_X", DRAROVEL_FieldType.Float, 0, 0 );
      if( FieldInfo( FindField( "GIS_SRC_Y" ) ) == null )
        AddField( "GIS_SRC_Y", DRAROVEL_FieldType.Float, 0, 0 );

      LorlaRel.RTL.TObjectList<Object> forward;
      forward  = new LorlaRel.RTL.TObjectList<Object>( false ) ;
      LorlaRel.RTL.TObjectList<Object> back;
      back     = new LorlaRel.RTL.TObjectList<Object>( false ) ;
      LorlaRel.RTL.TObjectList<Object> all;
      all      = new LorlaRel.RTL.TObjectList<Object>( false ) ;
      a.polygon= null ;
      edgeIndex = 0;

      double s ;
      s = LorlaRel.RTL.__Global.Abs( ((Internal.DE3)voronoiData).zz8.XMax );
      if( s < LorlaRel.RTL.__Global.Abs( ((Internal.DE3)voronoiData).zz8.YMax ) )
        s = LorlaRel.RTL.__Global.Abs( ((Internal.DE3)voronoiData).zz8.YMax );

      // df sets the rounding grid for roundPoint: 1e16 is divided by 10 once per decimal digit of
      // the largest absolute XMax/YMax. For example, s = 5000 takes five divisions (down to 0.05),
      // so df = 1e11. Coordinates then keep about 16 significant digits.
      a.df = LorlaRel.RTL.__Global.RoundS( 1e+16 ) ;
      while( s > 0.1 )
      {
        s /= 10 ;
        a.df /= 10 ;
      }

      // Short edges must be collapsed before any polygon is traced, so neighbouring polygons share
      // the merged vertices.
      collapseShortEdges( ref a ) ;

      for(;;)
      {
        if( a.polygon == null ) {
          a.polygon = new DRAROVEL_ShapePolygon( null, null, false, -1, this, ((Internal.DE3)voronoiData).JzB );
          a.polygon.Lock( DRAROVEL_Lock.Extent );
          a.polygon.AddPart() ;

          // When no edges were collected, one polygon covering the whole extent is emitted for the
          // first source point, and tracing stops.
          if( ((Internal.DE3)voronoiData).Ezh.Count == 0 )
          {
            long srcId ;
            srcId = ((Internal.DE3)voronoiData).cz4[0].ozQ ;
            a.ptb = ((Internal.DE3)voronoiData).qz3.GetShape( srcId ).GetPoint3D( 0, 0 ) ;
            a.polygon.CopyFields( ((Internal.DE3)voronoiData).qz3.GetShape( srcId ) ) ;
            a.polygon.SetField( "GIS_SRCID", srcId ) ;
            a.polygon.SetField( "GIS_SRC_X", a.ptb.X ) ;
            a.polygon.SetField( "GIS_SRC_Y", a.ptb.Y ) ;
            a.ptb.X = ((Internal.DE3)voronoiData).zz8.XMax;
            a.ptb.Y = ((Internal.DE3)voronoiData).zz8.YMax;
            a.polygon.AddPoint3D( a.ptb ) ;
            a.ptb.Y = ((Internal.DE3)voronoiData).zz8.YMin;
            a.polygon.AddPoint3D( a.ptb );
            a.ptb.X = ((Internal.DE3)voronoiData).zz8.XMin;
            a.polygon.AddPoint3D( a.ptb ) ;
            a.ptb.Y = ((Internal.DE3)voronoiData).zz8.YMax;
            a.polygon.AddPoint3D( a.ptb );
            a.polygon.Unlock() ;
            a.polygon.AddToLayer() ;
            break;
          }
        }


        a.e = firstOpenEdge( ref a ) ;
        if( a.e == null) break;

        Internal.eE0 startEdge;
        startEdge = a.e;

        if( a.e.b5bO == 1 )
        {
          a.backward = false ;
          if( a.e.p5b5( a.e.Q5b1[0].ize ) ) {
            a.cs = a.e.Q5b1[1];
            a.e.V5bS = true;
          } else {
            a.cs = a.e.Q5b1[0];
            a.e.V5bS = false;
          }
        }
        else
        {
          if( a.e.V5bS )
            a.cs = a.e.Q5b1[0];
          else
            a.cs = a.e.Q5b1[1];

          if( a.e.p5b5( a.cs.ize ) )
            a.backward = true ;
          else
            a.backward = false;
        }

        Internal.vEC firstc;
        Internal.vEC nextc;
        bool nf;
        if( a.backward == BACKWARD )
        {
          firstc = a.e.c5bc[1];
          nf     = a.e.C5bV[1];
          nextc  = a.e.c5bc[0];
        }
        else
        {
          firstc = a.e.c5bc[0];
          nf     = a.e.C5bV[0];
          nextc  = a.e.c5bc[1];
        }

        forward.Add( a.e );
        bool bbw  ;
        bool obw ;
        bbw = a.backward;
        obw = a.backward;
        a.vl = nextc ;
        if( a.vl != null )
        {
          for(;;)
          {
            a.e = nextEdge( ref a ) ;
            if( a.e == null ) break;
            forward.Add( a.e );
            nextVertex( ref a );
            if( a.vl == null ) {
              nf = true ;
              break ;
            }
            if( a.vl == firstc ) break ;
          }
        }

        // The forward walk returned to its first vertex, so the edge chain already forms a closed
        // ring.
        if( a.vl == firstc )
        {
          addEdgesToPolygon( ref a, forward, bbw ) ;
        }
        else {
          // Otherwise the chain is open. Tracing restarts from the start edge in the opposite
          // direction, and the result is joined as reversed back edges followed by the forward
          // edges.
          a.vl = firstc ;
          a.e = startEdge ;
          a.backward = !bbw;

          for(;;)
          {
            a.e = nextEdge( ref a ) ;
            if( a.e == null ) break;
            obw = a.backward;
            back.Add( a.e );
            nextVertex( ref a );
            if( a.vl == null ) break;
          }
          int limit, i;
          // Appends back in reverse order so the combined list runs continuously from the far back
          // end.
          limit = 0;
          i = back.Count - 1;
          if( i >= limit ) {
            limit--;
            do {
              all.Add( back[ i ] );
            }
            while( --i != limit );
          }

          limit = forward.Count - 1;
          i = 0;
          if( i <= limit ) {
            limit++;
            do {
              all.Add( forward[ i ] );
            }
            while( ++i != limit );
          }


          // The direction must match the first edge of the combined list: the last backward edge,
          // reversed, or the start edge when nothing was found backward.
          if( back.Count > 0 )
            a.backward = !obw;
          else
            a.backward = bbw ;

          addEdgesToPolygon( ref a, all, a.backward );
          // An open chain always needs border closing.
          nf = true ;
          back.Clear();
          all.Clear();
        }

        if( nf ) {
          double x1 = ((Internal.DE3)voronoiData).zz8.XMin;
          double x2 = ((Internal.DE3)voronoiData).zz8.XMax;
          double y1 = ((Internal.DE3)voronoiData).zz8.YMin;
          double y2 = ((Internal.DE3)voronoiData).zz8.YMax;

          // For a cell cut by the extent, this walks pte around the extent border, adding one
          // corner per step, until pte and ptb share a side. The direction is fixed: the XMin side
          // moves to YMax, then XMax, then YMin, then back to XMin. This only terminates if pte
          // already lies on an extent side.
          while( ( ( a.ptb.X != a.pte.X ) || ( ( a.ptb.X != x1 ) && ( a.ptb.X != x2 ) ) ) &&
                 ( ( a.ptb.Y != a.pte.Y ) || ( ( a.ptb.Y != y1 ) && ( a.ptb.Y != y2 ) ) )
               )
          {
            if( a.pte.X == x1 )
            {
              if( a.pte.Y != y2 ) a.pte.Y = y2;
              else a.pte.X = x2 ;
            }
            else if( a.pte.X == x2 )
            {
              if( a.pte.Y != y1 ) a.pte.Y = y1;
              else a.pte.X = x1 ;
            }
            else if( a.pte.Y == y1 )
            {
              if( a.pte.X != x1 ) a.pte.X = x1;
              else a.pte.Y = y2 ;
            }
            else if( a.pte.Y == y2 )
            {
              if( a.pte.X != x2 ) a.pte.X = x2;
              else a.pte.Y = y1 ;
            }
            a.polygon.AddPoint3D( a.pte ) ;
          }
        }

        // One polygon object is reused: after it is added to the layer it is reset and reopened
        // with a fresh part for the next cell.
        forward.Clear();
        a.polygon.CopyFields( ((Internal.DE3)voronoiData).qz3.GetShape( a.cs.ozQ ) ) ;
        a.polygon.SetField( "GIS_SRCID", a.cs.ozQ ) ;
        a.polygon.SetField( "GIS_SRC_X", a.cs.ize.X ) ;
        a.polygon.SetField( "GIS_SRC_Y", a.cs.ize.Y ) ;
        a.polygon.Unlock() ;
        a.polygon.AddToLayer() ;
        a.polygon.Reset() ;
        a.polygon.Lock( DRAROVEL_Lock.Extent );
        a.polygon.AddPart();
      }

      // The traversal lists are created non-owning, so freeing them does not free the edges.
      Object tz;
      tz = a.polygon ;
      LorlaRel.RTL.__Global.FreeObject( ref tz ) ;
      a.polygon = (DRAROVEL_ShapePolygon)tz ;
      tz = all ;
      LorlaRel.RTL.__Global.FreeObject( ref tz ) ;
      all = (LorlaRel.RTL.TObjectList<Object>)tz ;
      tz = back ;
      LorlaRel.RTL.__Global.FreeObject( ref tz ) ;
      back = (LorlaRel.RTL.TObjectList<Object>)tz ;
      tz = forward ;
      LorlaRel.RTL.__Global.FreeObject( ref tz ) ;
      forward = (LorlaRel.RTL.TObjectList<Object>)tz ;
    }





    public override void ImportLayerEx( DRAROVEL_LayerVector  _layer   ,
                                        DRAROVEL_Extent       _extent  ,
                                        DRAROVEL_ShapeType    _type    ,
                                        string            _scope,
                                        DRAROVEL_Shape        _shape   ,
                                        string            _de9im   ,
                                        bool              _truncated
                                      )
    {
      DRAROVEL_LayerVoronoi self = this ;

      ((Internal.DE3)voronoiData).Ezi = false ;
      ((Internal.DE3)voronoiData).Hzf( _layer, _extent, _type, _scope, _shape, _de9im, _truncated );


      // Without Mzj there is nothing to trace and the layer stays empty.
      if( ((Internal.DE3)voronoiData).Mzj == null ) return ;

      Internal.BE1 node ;
      Internal.eE0      last      ;
      node = ((Internal.DE3)voronoiData).Mzj.n5bH ;
      last = null;

      for(;;)
      {
        Internal.eE0 edge ;

        edge  = node.K5bA ;
        if( edge == null ) break;
        if( edge.V5bS == false )
        {
          edge.V5bS = true ;

          if( ( edge.Q5b1[0] != null || edge.Q5b1[1] != null ) || ( ((Internal.DE3)voronoiData).Ezh.Count == 0 ) )
          {
            ((Internal.DE3)voronoiData).Dzy( edge );
            if( edge.K5bX == false ) {
              if( edge.c5bc[0] == null && edge.c5bc[1] == null ) {
                if( last != null ) {
                  Internal.vEC cell ;
                  cell = new Internal.vEC() ;
                  ((Internal.DE3)voronoiData).Yzk.Add(cell);
                  cell.fzK[0] = last ;
                  cell.fzK[1] = edge ;
                  if( last.c5bc[0] == null ) {
                    edge.c5bc[0] = cell ;
                    last.c5bc[0] = cell ;
                  }
                  else {
                    last.c5bc[1] = cell ;
                    edge.c5bc[1] = cell ;
                  }
                }
                last = edge ;
              }
            }
            ((Internal.DE3)voronoiData).Ezh.Add( edge );
          }
        }
        // The walk includes the node KzM itself and stops after it.
        if( node == ((Internal.DE3)voronoiData).KzM) break;
        node = node.n5bH ;
      }

      // Polygons can only be built after all edges are collected in Ezh.
      self.buildPolygons();
      ((Internal.DE3)voronoiData).jzC();

      RecalcExtent();
    }

    /// <summary>
    /// This collapses a too-short edge to its midpoint and marks it merged (s5bR) so it is not
    /// merged twice. Each other edge gets at most one end snapped, and the scan stops after four
    /// snaps.
    /// </summary>
    internal static void mergeNearPoints( ref TraceState a, Internal.eE0 c )
    {
      int k ;

      Internal.eE0 edge ;
      Internal.eE0 item ;
      double d ;

      DRAROVEL_Point3D pt = c.y5bp[0] ; pt.X = c.y5bp[0].X + ( c.y5bp[1].X - c.y5bp[0].X ) / 2 ;
      pt.Y = c.y5bp[0].Y + ( c.y5bp[1].Y - c.y5bp[0].Y ) / 2 ;
      c.s5bR = true ;
      c.y5bp[0] = pt ;
      c.y5bp[1] = pt ;
      // d is a tolerance scaled by Hz2. Endpoints of other edges within d on both axes are snapped
      // onto the new midpoint. The dy + dx > 0 test skips points that already coincide.
      d = ( (Internal.DE3)a.fw.voronoiData ).Hz2 * 1.0e-16 ;

      double dx, dy ;

      k = 0 ;
      int icnt;
      icnt = ((Internal.DE3)a.fw.voronoiData).Ezh.Count - 1;
      int idx;
      idx = 0;
      if (idx <= icnt)
      {
      	icnt++;
      	do
      	{
      		item = ((Internal.DE3)a.fw.voronoiData).Ezh[idx] as Internal.eE0 ;
        if( item != c )
        {
          edge = item ;

          dx = LorlaRel.RTL.__Global.Abs( edge.y5bp[0].X - pt.X ) ;
          dy = LorlaRel.RTL.__Global.Abs( edge.y5bp[0].Y - pt.Y ) ;
          if( ( dx <= d ) && ( dy <= d ) && ( dy + dx > 0 ) )
          {
            edge.y5bp[0] = pt ;
            k++ ;
          }
          else
          {
            dx = LorlaRel.RTL.__Global.Abs( edge.y5bp[1].X - pt.X ) ;
            dy = LorlaRel.RTL.__Global.Abs( edge.y5bp[1].Y - pt.Y ) ;
            if( ( dx <= d ) && ( dy <= d ) && ( dy + dx > 0 ) )
            {
              edge.y5bp[1] = pt ;
              k++ ;
            }
          }
          // Four snapped endpoints ends the search early, so any further near points are left as
          // they are.
          if( k == 4 ) break;
        }
      	idx++;
      	}
      	while (idx != icnt);
      }
    }

    /// <summary>
    /// An edge can border two cells, so b5bO &lt; 2 limits each edge to two traversals. The
    /// matching edge must have the current source (cs) on one of its sides. V5bS records which
    /// side, and backward records which end joins vertex x.
    /// </summary>
    internal static Internal.eE0 nextEdge( ref TraceState a )
    {
      int i;
      Internal.vEC x ;
      Internal.eE0 xa ;

      xa = null ;
      if( a.vl == null ) return xa;
      x = a.vl;
      i = 0;
      int icnt;
      icnt = 4;
      do
      {
        if( ( x.fzK[ i ] != null ) &&
            ( x.fzK[ i ] != a.e ) &&
            ( x.fzK[ i ].b5bO < 2 )
          )
        {
          if( x.fzK[ i ].Q5b1[ 0 ] == a.cs )
          {
            xa = x.fzK[ i ] ;
            xa.b5bO++ ;
            xa.V5bS = false ;
            if( xa.c5bc[ 0 ] == x ) a.backward = false ;
            else a.backward = true ;
            return xa ;
          }
          else
            if( x.fzK[ i ].Q5b1[ 1 ] == a.cs )
          {
            xa = x.fzK[ i ] ;
            xa.b5bO++ ;
            xa.V5bS = true ;
            if( xa.c5bc[ 0 ] == x ) a.backward = false ;
            else a.backward = true ;
            return xa ;
          }
        }
      }
      while (++i != icnt);

      // A dead end at a cut end (C5bV) clears vl, so the caller knows the chain left the extent
      // and must close along the border.
      if( xa == null ){
        if( a.backward ){
          if( a.e.C5bV[ 0 ] ) a.vl = null;
        }
        else
        if( a.e.C5bV[ 1 ] ) a.vl = null;
      }
      return xa ;
    }

    internal static void nextVertex( ref TraceState a )
    {
      bool isBackward ;
      isBackward = true;

      if( a.backward == isBackward ) {
         a.vl = a.e.c5bc[ 0 ];
      }
      else
      {
        a.vl = a.e.c5bc[ 1 ];
      }
    }

    internal static void addEdgesToPolygon( ref TraceState a, LorlaRel.RTL.TObjectList<Object> ev, bool backward )
    {
        CutPoints ct ;
        int i ;
        Internal.vEC cell  ;
        int j ;
        bool hasPoint ;

        ct = new CutPoints() ;

        if( backward )
        {
          cell = ( ev[ 0 ] as Internal.eE0 ).c5bc[ 0 ] ;
          a.ptb = ( ev[ 0 ] as Internal.eE0 ).y5bp[ 1 ] ;
          a.pte = ( ev[ 0 ] as Internal.eE0 ).y5bp[ 0 ] ;
        }
        else
        {
          cell = ( ev[ 0 ] as Internal.eE0 ).c5bc[ 1 ] ;
          a.ptb = ( ev[ 0 ] as Internal.eE0 ).y5bp[ 0 ] ;
          a.pte = ( ev[ 0 ] as Internal.eE0 ).y5bp[ 1 ] ;
        }

        // Cut and corner points take Z and M from the source point, so every vertex of a cell
        // carries its source's Z/M.
        a.ptb.Z  = a.cs.ize.Z ;
        a.ptb.M  = a.cs.ize.M ;
        a.pte.Z  = a.cs.ize.Z ;
        a.pte.M  = a.cs.ize.M ;

        // K5bX edges add no vertices; hasPoint tracks whether any vertex was written yet.
        if( ( ev[ 0 ] as Internal.eE0 ).K5bX == false ) {
          a.polygon.AddPoint3D( roundPoint( ref a, ref ct, a.ptb ) ) ;
          a.polygon.AddPoint3D( roundPoint( ref a, ref ct, a.pte ) ) ;
          ct.lvpt = a.pte;
          hasPoint = true ;
        } else {
          hasPoint = false ;
        }

        if( ev.Count == 1 ) return;

        // Trailing K5bX edges are dropped from the range, but index 0 is never reached here.
        j = 1 ;
        i = ev.Count - 1 ;
        if( i >= j )
        {
          j--;
          do
          {
            if( ( ev[ i ] as Internal.eE0 ).K5bX == false )
              break ;
            i--;
          }
          while( i != j );
        }

        j = i ;
        i = 1;
        if( i <= j ) {
          j++;
          do {
            // The shared cell decides which end of this edge continues the ring; the other end
            // becomes the new pte.
            if( ( cell == ( ev[ i ] as Internal.eE0 ).c5bc[ 1 ] ) ) {
                if( ( ev[ i ] as Internal.eE0 ).K5bX == false )
                {
                  a.endcut =( ev[ i ] as Internal.eE0 ).C5bV[ 1 ];
                  if( a.endcut ){
                    ct.expt = ( ev[ i ] as Internal.eE0 ).y5bp[ 1 ];
                    ct.expt.Z = a.cs.ize.Z ;
                    ct.expt.M = a.cs.ize.M ;
                    if( hasPoint ) addCornerPoint( ref a, ref ct ) ;
                  }
                }
                a.pte = ( ev[ i ] as Internal.eE0 ).y5bp[ 0 ];
                a.pte.Z  = a.cs.ize.Z ;
                a.pte.M  = a.cs.ize.M ;
                cell = ( ev[ i ] as Internal.eE0 ).c5bc[ 0 ];
            }
            else {
              if( ( ev[ i ] as Internal.eE0 ).K5bX == false )
              {
                  a.endcut =( ev[ i ] as Internal.eE0 ).C5bV[ 0 ];
                  if( a.endcut ){
                    ct.expt = ( ev[ i ] as Internal.eE0 ).y5bp[ 0 ];
                    ct.expt.Z = a.cs.ize.Z ;
                    ct.expt.M = a.cs.ize.M ;
                    if( hasPoint ) addCornerPoint( ref a, ref ct ) ;
                  }
              }
              a.pte = ( ev[ i ] as Internal.eE0 ).y5bp[ 1 ];
              a.pte.Z  = a.cs.ize.Z ;
              a.pte.M  = a.cs.ize.M ;
              cell = ( ev[ i ] as Internal.eE0 ).c5bc[ 1 ];
            }

            if( ( ev[ i ] as Internal.eE0 ).K5bX == false ){
              if( a.endcut ) {
                // If the ring has no point yet, the cut point becomes its start.
                if( hasPoint == false ) a.ptb = ct.expt;
                a.polygon.AddPoint3D( roundPoint( ref a, ref ct, ct.expt ) ) ;
              }
              ct.lvpt = a.pte;
              a.polygon.AddPoint3D( roundPoint( ref a, ref ct, a.pte ) ) ;
              hasPoint = true ;
            }
          }
          while( ++i != j);
        }
    }

    /// <summary>
    /// When the last vertex and the cut point differ in both X and Y, they lie on different extent
    /// sides, so the extent corner between them is inserted.
    /// </summary>
    internal static void addCornerPoint( ref TraceState a, ref CutPoints ct )
    {
      DRAROVEL_Point3D ps ;

      ps.Z = a.cs.ize.Z ;
      ps.M = a.cs.ize.M ;

      if( ( ct.lvpt.X != ct.expt.X ) &&
          ( ct.lvpt.Y != ct.expt.Y ) )
      {
        if( ct.lvpt.X == ((Internal.DE3)a.fw.voronoiData).zz8.XMin ) {
          ps.X = ((Internal.DE3)a.fw.voronoiData).zz8.XMin;
        } else if( ct.lvpt.X == ((Internal.DE3)a.fw.voronoiData).zz8.XMax ) {
          ps.X = ((Internal.DE3)a.fw.voronoiData).zz8.XMax;
        } else if( ct.expt.X == ((Internal.DE3)a.fw.voronoiData).zz8.XMin ) {
          ps.X = ((Internal.DE3)a.fw.voronoiData).zz8.XMin;
        } else {
          ps.X = ((Internal.DE3)a.fw.voronoiData).zz8.XMax;
        }
        if( ct.lvpt.Y == ((Internal.DE3)a.fw.voronoiData).zz8.YMin ) {
          ps.Y = ((Internal.DE3)a.fw.voronoiData).zz8.YMin ;
        } else if( ct.lvpt.Y == ((Internal.DE3)a.fw.voronoiData).zz8.YMax ) {
          ps.Y = ((Internal.DE3)a.fw.voronoiData).zz8.YMax ;
        } else if( ct.expt.Y == ((Internal.DE3)a.fw.voronoiData).zz8.YMin ) {
          ps.Y = ((Internal.DE3)a.fw.voronoiData).zz8.YMin ;
        } else {
          ps.Y = ((Internal.DE3)a.fw.voronoiData).zz8.YMax ;
        }
        a.polygon.AddPoint3D( ps ) ;
      }
    }

    /// <summary>
    /// This snaps X and Y to multiples of 1/df; Z and M pass through unchanged. With df = 1e11, X =
    /// 1.234567890123456 becomes 1.23456789012. Shared vertices of neighbouring polygons then
    /// compare equal.
    /// </summary>
    internal static DRAROVEL_Point3D roundPoint( ref TraceState a, ref CutPoints ct, DRAROVEL_Point3D ptd )
    {
      long i ;
      DRAROVEL_Point3D pte ;

      pte.Z = ptd.Z ;
      pte.M = ptd.M ;
      i = LorlaRel.RTL.__Global.RoundS( ptd.X * a.df ) ;
      pte.X = (double)i / (double)a.df ;
      i = LorlaRel.RTL.__Global.RoundS( ptd.Y * a.df );
      pte.Y = (double)i / (double)a.df ;
      return pte;
    }

    /// <summary>
    /// The scan resumes at edgeIndex, so edges already exhausted are not rescanned. It takes the
    /// first edge used fewer than twice that is not K5bX and not degenerate. Claiming it increments
    /// b5bO.
    /// </summary>
    internal static Internal.eE0 firstOpenEdge( ref TraceState a )
    {
      int i ;
      double ptf ;
      Internal.eE0 e;

      Internal.eE0 found ;
      found = null;

      ptf = ((Internal.DE3)a.fw.voronoiData).Hz2 * 1.0e-16;

      int icnt;
      icnt = ((Internal.DE3)a.fw.voronoiData).Ezh.Count - 1;
      i = a.fw.edgeIndex;
      if (i <= icnt)
      {
      	icnt++;
      	do
      	{
      		e = ((Internal.DE3)a.fw.voronoiData).Ezh[i] as Internal.eE0;
        if( ( e.b5bO < 2 ) && ( e.K5bX == false ) )
        {
          if( ( LorlaRel.RTL.__Global.Abs( e.y5bp[ 0 ].X - e.y5bp[ 1 ].X ) > ptf ) ||
              ( LorlaRel.RTL.__Global.Abs( e.y5bp[ 0 ].Y - e.y5bp[ 1 ].Y ) > ptf )
            )
          {
            e.b5bO++ ;
            found = e;
            a.fw.edgeIndex = i;
            break ;
          }
        }
      	i++;
      	}
      	while (i != icnt);
      }
      return found ;
    }

    internal static void collapseShortEdges( ref TraceState a )
    {
      int i ;
      double ptf ;
      Internal.eE0 e ;
      // Edges no longer than ptf on both axes are treated as degenerate. They must be merged
      // before tracing, because firstOpenEdge skips them.
      ptf = ((Internal.DE3)a.fw.voronoiData).Hz2 * 1.0e-16;

      int iicnt;
      iicnt = ((Internal.DE3)a.fw.voronoiData).Ezh.Count - 1;
      i = 0;
      if (i <= iicnt)
      {
      	iicnt++;
      	do
      	{
      		e = ((Internal.DE3)a.fw.voronoiData).Ezh[i] as Internal.eE0;
        if( ( e.K5bX == false ) )
        {
          if(  ( LorlaRel.RTL.__Global.Abs( e.y5bp[ 0 ].X - e.y5bp[ 1 ].X ) <= ptf ) &&
               ( LorlaRel.RTL.__Global.Abs( e.y5bp[ 0 ].Y - e.y5bp[ 1 ].Y ) <= ptf )
            )
          {
            if( e.s5bR == false )
            {
              mergeNearPoints( ref a, e ) ;
            }
          }
        }
      	i++;
      	}
      	while (i != iicnt);
      }
	}

    internal Object voronoiData ;
    internal int    edgeIndex ;
  }
}
