/*
 * Turns the Voronoi edges computed from a source point layer into one polygon per cell, with the
 * source attributes copied onto each polygon. ImportLayerEx asks the triangulation held in
 * voronoiData for its edges and walks the edge list from leftEnd through rightEnd, collecting them
 * into edgesLst. buildPolygons then snaps near-zero-length edges and repeatedly claims an edge
 * with firstOpenEdge. It follows the edge chain around the claimed cell with nextEdge and
 * nextVertex, and writes rounded vertices through addEdgesToPolygon. Cells cut by the extent are
 * closed along the border. All tracing steps share one TraceState passed by ref, plus the
 * edgeIndex field, and edgesLst must be complete before buildPolygons runs.
 */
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

    /// <summary>
    /// voronoiData is created here as a T_Triangulation; every other member casts it back to that
    /// type, so it must not be replaced by another kind of object.
    /// </summary>
    public DRAROVEL_LayerVoronoi()
    {
      voronoiData = new T_Triangulation() ;
      ((T_Triangulation)voronoiData).dimension = DRAROVEL_DimensionType.Unknown ;
    }

    public override DRAROVEL_Layer.MetaClass GetMetaClass()
    {
      return DRAROVEL_LayerVoronoi.MetaClass.Instance ;
    }

    /// <summary>
    /// The triangulation is released before the base class cleans up the layer.
    /// </summary>
    protected internal override void doDestroy()
    {
      LorlaRel.RTL.__Global.FreeObject( ref  voronoiData ) ;

      base.doDestroy();
    }

    /// <summary>
    /// lvpt is the last vertex written to the polygon, and expt is the point where the next edge
    /// re-enters at the extent; addCornerPoint compares the two to decide whether a border corner
    /// lies between them.
    /// </summary>
    internal struct CutPoints
    {
      public DRAROVEL_Point3D lvpt ;
      public DRAROVEL_Point3D expt ;
    }
    
    /// <summary>
    /// Shared tracing state: vl is the current vertex, e the current edge, and cs the source site
    /// whose cell is being traced. backward tells which end of e is the start, and df is the
    /// rounding scale used by roundPoint. ptb and pte are the first and latest points of the ring,
    /// and endcut is set when the last visible edge entered from the extent border.
    /// </summary>
    internal struct TraceState
    {
      public DRAROVEL_LayerVoronoi     fw        ;
      public T_VoroSite          vl        ;
      public T_VoroEdge          e         ;
      public T_VoroSite          cs        ;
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
      // The base layer's field structure is imported first so that CopyFields can later copy
      // source attributes onto each cell polygon.
      ImportStructure( ((T_Triangulation)voronoiData).baseLayer ); 

      // Each of the three source fields is added only when it is not already present, so repeated
      // imports do not duplicate them.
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
      // Resets the resume position of firstOpenEdge so the scan of edgesLst starts from the first
      // edge.
      edgeIndex = 0;

      // s is the larger of |XMax| and |YMax| of the Voronoi extent, which sizes the rounding scale
      // below.
      double s ;
      s = LorlaRel.RTL.__Global.Abs( ((T_Triangulation)voronoiData).voronoiExtent.XMax );
      if( s < LorlaRel.RTL.__Global.Abs( ((T_Triangulation)voronoiData).voronoiExtent.YMax ) )
        s = LorlaRel.RTL.__Global.Abs( ((T_Triangulation)voronoiData).voronoiExtent.YMax );

      // df starts at 1e16 and loses one decimal digit each time s is divided by 10 while above
      // 0.1. For s = 500 the loop runs four times (50, 5, 0.5, 0.05), so df = 1e12 and coordinates
      // keep 12 decimals.
      a.df = LorlaRel.RTL.__Global.RoundS( 1e+16 ) ;
      while( s > 0.1 )
      {
        s /= 10 ;
        a.df /= 10 ;
      }

      // Near-zero-length edges are collapsed before tracing so that firstOpenEdge and the chain
      // walk see their ends as shared points.
      collapseShortEdges( ref a ) ;

      for(;;)
      {
        // The polygon object is created only once; after each cell it is reset and reused.
        if( a.polygon == null ) {
          a.polygon = new DRAROVEL_ShapePolygon( null, null, false, -1, this, ((T_Triangulation)voronoiData).dimension );
          a.polygon.Lock( DRAROVEL_Lock.Extent );
          a.polygon.AddPart() ;

          // With no edges there is a single site, so its cell is the whole extent rectangle,
          // written XMax/YMax, XMax/YMin, XMin/YMin, XMin/YMax, and tracing ends.
          if( ((T_Triangulation)voronoiData).edgesLst.Count == 0 )
          {
            long srcId ;
            srcId = ((T_Triangulation)voronoiData).sitesArray[0].src_id ;
            a.ptb = ((T_Triangulation)voronoiData).baseLayer.GetShape( srcId ).GetPoint3D( 0, 0 ) ;
            a.polygon.CopyFields( ((T_Triangulation)voronoiData).baseLayer.GetShape( srcId ) ) ;
            a.polygon.SetField( "GIS_SRCID", srcId ) ;
            a.polygon.SetField( "GIS_SRC_X", a.ptb.X ) ;
            a.polygon.SetField( "GIS_SRC_Y", a.ptb.Y ) ;
            a.ptb.X = ((T_Triangulation)voronoiData).voronoiExtent.XMax;
            a.ptb.Y = ((T_Triangulation)voronoiData).voronoiExtent.YMax;
            a.polygon.AddPoint3D( a.ptb ) ;
            a.ptb.Y = ((T_Triangulation)voronoiData).voronoiExtent.YMin;
            a.polygon.AddPoint3D( a.ptb );
            a.ptb.X = ((T_Triangulation)voronoiData).voronoiExtent.XMin;
            a.polygon.AddPoint3D( a.ptb ) ;
            a.ptb.Y = ((T_Triangulation)voronoiData).voronoiExtent.YMax;
            a.polygon.AddPoint3D( a.ptb );
            a.polygon.Unlock() ;
            a.polygon.AddToLayer() ;
            break;
          }
        }


        // firstOpenEdge increments runs on the edge it returns; null means every edge has been
        // used for both of its cells.
        a.e = firstOpenEdge( ref a ) ;
        if( a.e == null) break;

        T_VoroEdge startEdge;
        startEdge = a.e;

        // On the first use of an edge, cs is the site that is not on the edge's left side, and
        // rused records which reg slot was chosen. On the second use the other slot is taken, and
        // backward is set when that site lies on the left.
        if( a.e.runs == 1 )
        {
          a.backward = false ;
          if( a.e.IsOnLeft( a.e.reg[0].coord ) ) {
            a.cs = a.e.reg[1];
            a.e.rused = true;
          } else {
            a.cs = a.e.reg[0];
            a.e.rused = false;
          }
        }
        else
        {
          if( a.e.rused )
            a.cs = a.e.reg[0];
          else
            a.cs = a.e.reg[1];

          if( a.e.IsOnLeft( a.cs.coord ) )
            a.backward = true ;
          else
            a.backward = false;
        }

        T_VoroSite firstc;
        T_VoroSite nextc;
        bool nf;
        // firstc is the vertex the chain starts from, nextc the vertex it walks toward, and nf
        // whether the starting end was cut by the extent.
        if( a.backward == BACKWARD )
        {
          firstc = a.e.ep[1];
          nf     = a.e.endcut[1];
          nextc  = a.e.ep[0];
        }
        else
        {
          firstc = a.e.ep[0];
          nf     = a.e.endcut[0];
          nextc  = a.e.ep[1];
        }

        forward.Add( a.e );
        bool bbw  ;
        bool obw ;
        bbw = a.backward;
        obw = a.backward;
        // The forward walk stops on reaching firstc (a closed cell), on a dead end, or when the
        // vertex becomes null, which marks a chain leaving the extent.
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

        if( a.vl == firstc )
        {
          addEdgesToPolygon( ref a, forward, bbw ) ;
        }
        else {
          // The chain is open, so it is walked again from firstc in the opposite direction,
          // starting at the same edge, and the edges are collected into back.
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
          // all receives back in reverse order followed by forward, making one continuous chain.
          // For example, back = [b0, b1] and forward = [f0, f1] give [b1, b0, f0, f1].
          int limit, i;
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


          // all[0] is then the last backward edge, walked in direction obw, so its direction in
          // chain order is the inverse; without backward edges, the start edge's direction bbw
          // applies.
          if( back.Count > 0 )
            a.backward = !obw;
          else
            a.backward = bbw ;

          addEdgesToPolygon( ref a, all, a.backward );
          nf = true ;
          back.Clear();
          all.Clear();
        }

        // Closes an open ring along the extent by moving pte to successive corners: along the left
        // side to the top, along the top to the right, down the right side, and along the bottom
        // to the left. It stops once pte shares a border coordinate with ptb. Example: pte =
        // (XMax, 5), ptb = (XMin, 3) adds (XMax, YMin) and then (XMin, YMin).
        if( nf ) {
          double x1 = ((T_Triangulation)voronoiData).voronoiExtent.XMin;
          double x2 = ((T_Triangulation)voronoiData).voronoiExtent.XMax;
          double y1 = ((T_Triangulation)voronoiData).voronoiExtent.YMin;
          double y2 = ((T_Triangulation)voronoiData).voronoiExtent.YMax;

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

        // Attributes come from the shape of source cs, then the polygon is committed and reset so
        // the same object can receive the next cell.
        forward.Clear();
        a.polygon.CopyFields( ((T_Triangulation)voronoiData).baseLayer.GetShape( a.cs.src_id ) ) ;
        a.polygon.SetField( "GIS_SRCID", a.cs.src_id ) ;
        a.polygon.SetField( "GIS_SRC_X", a.cs.coord.X ) ;
        a.polygon.SetField( "GIS_SRC_Y", a.cs.coord.Y ) ;
        a.polygon.Unlock() ;
        a.polygon.AddToLayer() ;
        a.polygon.Reset() ;
        a.polygon.Lock( DRAROVEL_Lock.Extent );
        a.polygon.AddPart();
      }

      // FreeObject takes a ref Object, so each variable is passed through tz and assigned back.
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
      // Polygons are built from the edges only, so triangulation is switched off before the data
      // is prepared.
      DRAROVEL_LayerVoronoi self = this ;

      ((T_Triangulation)voronoiData).triangulate = false ;
      ((T_Triangulation)voronoiData).prepareDataForImport( _layer, _extent, _type, _scope, _shape, _de9im, _truncated );


      // Without leftEnd there is nothing to trace and the layer stays empty.
      if( ((T_Triangulation)voronoiData).leftEnd == null ) return ;

      T_VoroHalfEdge node ;
      T_VoroEdge      last      ;
      // Walks the half-edge list from the node right of leftEnd up to and including rightEnd,
      // ending early at a node without an edge.
      node = ((T_Triangulation)voronoiData).leftEnd.ELright ;
      last = null;

      for(;;)
      {
        T_VoroEdge edge ;

        edge  = node.ELedge ;
        if( edge == null ) break;
        // rused serves here as a visited mark so that each edge is collected once; tracing later
        // reuses the flag for side selection.
        if( edge.rused == false )
        {
          edge.rused = true ;

          // An edge is kept if it has a site on at least one side, or if it would be the first
          // edge in edgesLst.
          if( ( edge.reg[0] != null || edge.reg[1] != null ) || ( ((T_Triangulation)voronoiData).edgesLst.Count == 0 ) )
          {
            ((T_Triangulation)voronoiData).cutEdge( edge );
            if( edge.outofext == false ) {
              // Visible edges with no end vertex at either end are chained in pairs through a new
              // vertex that lists both edges as neighbors. The vertex fills ep[0] of both when the
              // previous edge's ep[0] is free, otherwise ep[1]. For three such edges A, B and C, A
              // and B share ep[0], and B and C share ep[1].
              if( edge.ep[0] == null && edge.ep[1] == null ) {
                if( last != null ) {
                  T_VoroSite cell ;
                  cell = new T_VoroSite() ;
                  ((T_Triangulation)voronoiData).sitesLst.Add(cell);
                  cell.neighbors[0] = last ;
                  cell.neighbors[1] = edge ;
                  if( last.ep[0] == null ) {
                    edge.ep[0] = cell ;
                    last.ep[0] = cell ;
                  }
                  else {
                    last.ep[1] = cell ;
                    edge.ep[1] = cell ;
                  }
                }
                last = edge ;
              }
            }
            ((T_Triangulation)voronoiData).edgesLst.Add( edge );
          }
        }
        // The walk includes the node rightEnd itself and stops after it.
        if( node == ((T_Triangulation)voronoiData).rightEnd) break;
        node = node.ELright ;
      }

      // Polygons can only be built after all edges are collected in edgesLst.
      self.buildPolygons();
      ((T_Triangulation)voronoiData).freeData();

      RecalcExtent();
    }

    /// <summary>
    /// This collapses a too-short edge to its midpoint and marks it merged (redefnbr) so it is not
    /// merged twice. Each other edge gets at most one end snapped, and the scan stops after four
    /// snaps.
    /// </summary>
    internal static void mergeNearPoints( ref TraceState a, T_VoroEdge c )
    {
      int k ;

      T_VoroEdge edge ;
      T_VoroEdge item ;
      double d ;

      // The midpoint keeps Z and M from pts[0]. For pts (0,0) and (2,4) it is (1,2).
      DRAROVEL_Point3D pt = c.pts[0] ; pt.X = c.pts[0].X + ( c.pts[1].X - c.pts[0].X ) / 2 ;
      pt.Y = c.pts[0].Y + ( c.pts[1].Y - c.pts[0].Y ) / 2 ;
      c.redefnbr = true ;
      c.pts[0] = pt ;
      c.pts[1] = pt ;
      // d is a tolerance scaled by prec_factor. Endpoints of other edges within d on both axes are snapped
      // onto the new midpoint. The dy + dx > 0 test skips points that already coincide.
      d = ( (T_Triangulation)a.fw.voronoiData ).prec_factor * 1.0e-16 ;

      double dx, dy ;

      k = 0 ;
      int icnt;
      icnt = ((T_Triangulation)a.fw.voronoiData).edgesLst.Count - 1;
      int idx;
      idx = 0;
      if (idx <= icnt)
      {
      	icnt++;
      	do
      	{
      		// Only ep-independent point coordinates are compared; a matching pts[0] is snapped in
      		// preference to pts[1].
      		item = ((T_Triangulation)a.fw.voronoiData).edgesLst[idx] as T_VoroEdge ;
        if( item != c )
        {
          edge = item ;

          dx = LorlaRel.RTL.__Global.Abs( edge.pts[0].X - pt.X ) ;
          dy = LorlaRel.RTL.__Global.Abs( edge.pts[0].Y - pt.Y ) ;
          if( ( dx <= d ) && ( dy <= d ) && ( dy + dx > 0 ) )
          {
            edge.pts[0] = pt ;
            k++ ;
          }
          else
          {
            dx = LorlaRel.RTL.__Global.Abs( edge.pts[1].X - pt.X ) ;
            dy = LorlaRel.RTL.__Global.Abs( edge.pts[1].Y - pt.Y ) ;
            if( ( dx <= d ) && ( dy <= d ) && ( dy + dx > 0 ) )
            {
              edge.pts[1] = pt ;
              k++ ;
            }
          }
          if( k == 4 ) break;
        }
      	idx++;
      	}
      	while (idx != icnt);
      }
    }

    /// <summary>
    /// An edge can border two cells, so runs &lt; 2 limits each edge to two traversals. The
    /// matching edge must have the current source (cs) on one of its sides. rused records which
    /// side, and backward records which end joins vertex x.
    /// </summary>
    internal static T_VoroEdge nextEdge( ref TraceState a )
    {
      int i;
      T_VoroSite x ;
      T_VoroEdge xa ;

      xa = null ;
      if( a.vl == null ) return xa;
      // Checks the up to four neighbor edges of vertex x, skipping the edge just walked and any
      // edge already used twice; the first match wins.
      x = a.vl;
      i = 0;
      int icnt;
      icnt = 4;
      do
      {
        if( ( x.neighbors[ i ] != null ) &&
            ( x.neighbors[ i ] != a.e ) &&
            ( x.neighbors[ i ].runs < 2 )
          )
        {
          if( x.neighbors[ i ].reg[ 0 ] == a.cs )
          {
            xa = x.neighbors[ i ] ;
            xa.runs++ ;
            xa.rused = false ;
            // backward is false when the edge's ep[0] is the vertex just reached, meaning the edge
            // is walked from ep[0] to ep[1].
            if( xa.ep[ 0 ] == x ) a.backward = false ;
            else a.backward = true ;
            return xa ;
          }
          else
            if( x.neighbors[ i ].reg[ 1 ] == a.cs )
          {
            xa = x.neighbors[ i ] ;
            xa.runs++ ;
            xa.rused = true ;
            if( xa.ep[ 0 ] == x ) a.backward = false ;
            else a.backward = true ;
            return xa ;
          }
        }
      }
      while (++i != icnt);

      // A dead end at a cut end (endcut) clears vl, so the caller knows the chain left the extent
      // and must close along the border.
      if( xa == null ){
        if( a.backward ){
          if( a.e.endcut[ 0 ] ) a.vl = null;
        }
        else
        if( a.e.endcut[ 1 ] ) a.vl = null;
      }
      return xa ;
    }

    /// <summary>
    /// Advances vl to the far end of edge e: ep[0] when e is walked backward, otherwise ep[1].
    /// </summary>
    internal static void nextVertex( ref TraceState a )
    {
      bool isBackward ;
      isBackward = true;

      if( a.backward == isBackward ) {
         a.vl = a.e.ep[ 0 ];
      }
      else
      {
        a.vl = a.e.ep[ 1 ];
      }
    }

    /// <summary>
    /// Appends the vertices of an ordered edge chain to the polygon; backward gives the direction
    /// of the first edge only. cell tracks the far-end vertex, and the next edge is reversed when
    /// its ep[1] equals that vertex. All points take Z and M from the source site cs.
    /// </summary>
    internal static void addEdgesToPolygon( ref TraceState a, LorlaRel.RTL.TObjectList<Object> ev, bool backward )
    {
        CutPoints ct ;
        int i ;
        T_VoroSite cell  ;
        int j ;
        bool hasPoint ;

        ct = new CutPoints() ;

        if( backward )
        {
          cell = ( ev[ 0 ] as T_VoroEdge ).ep[ 0 ] ;
          a.ptb = ( ev[ 0 ] as T_VoroEdge ).pts[ 1 ] ;
          a.pte = ( ev[ 0 ] as T_VoroEdge ).pts[ 0 ] ;
        }
        else
        {
          cell = ( ev[ 0 ] as T_VoroEdge ).ep[ 1 ] ;
          a.ptb = ( ev[ 0 ] as T_VoroEdge ).pts[ 0 ] ;
          a.pte = ( ev[ 0 ] as T_VoroEdge ).pts[ 1 ] ;
        }

        a.ptb.Z  = a.cs.coord.Z ;
        a.ptb.M  = a.cs.coord.M ;
        a.pte.Z  = a.cs.coord.Z ;
        a.pte.M  = a.cs.coord.M ;

        // outofext edges add no vertices; hasPoint tracks whether any vertex was written yet.
        if( ( ev[ 0 ] as T_VoroEdge ).outofext == false ) {
          a.polygon.AddPoint3D( roundPoint( ref a, ref ct, a.ptb ) ) ;
          a.polygon.AddPoint3D( roundPoint( ref a, ref ct, a.pte ) ) ;
          ct.lvpt = a.pte;
          hasPoint = true ;
        } else {
          hasPoint = false ;
        }

        if( ev.Count == 1 ) return;

        // Trailing outofext edges are dropped from the range, but index 0 is never reached here.
        j = 1 ;
        i = ev.Count - 1 ;
        if( i >= j )
        {
          j--;
          do
          {
            if( ( ev[ i ] as T_VoroEdge ).outofext == false )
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
            // The edge is entered at its pts[1] end. If that end was cut by the extent, expt is
            // written first, and a corner is added when the previous vertex lies on another
            // border.
            if( ( cell == ( ev[ i ] as T_VoroEdge ).ep[ 1 ] ) ) {
                if( ( ev[ i ] as T_VoroEdge ).outofext == false )
                {
                  a.endcut =( ev[ i ] as T_VoroEdge ).endcut[ 1 ];
                  if( a.endcut ){
                    ct.expt = ( ev[ i ] as T_VoroEdge ).pts[ 1 ];
                    ct.expt.Z = a.cs.coord.Z ;
                    ct.expt.M = a.cs.coord.M ;
                    if( hasPoint ) addCornerPoint( ref a, ref ct ) ;
                  }
                }
                a.pte = ( ev[ i ] as T_VoroEdge ).pts[ 0 ];
                a.pte.Z  = a.cs.coord.Z ;
                a.pte.M  = a.cs.coord.M ;
                cell = ( ev[ i ] as T_VoroEdge ).ep[ 0 ];
            }
            else {
              if( ( ev[ i ] as T_VoroEdge ).outofext == false )
              {
                  a.endcut =( ev[ i ] as T_VoroEdge ).endcut[ 0 ];
                  if( a.endcut ){
                    ct.expt = ( ev[ i ] as T_VoroEdge ).pts[ 0 ];
                    ct.expt.Z = a.cs.coord.Z ;
                    ct.expt.M = a.cs.coord.M ;
                    if( hasPoint ) addCornerPoint( ref a, ref ct ) ;
                  }
              }
              a.pte = ( ev[ i ] as T_VoroEdge ).pts[ 1 ];
              a.pte.Z  = a.cs.coord.Z ;
              a.pte.M  = a.cs.coord.M ;
              cell = ( ev[ i ] as T_VoroEdge ).ep[ 1 ];
            }

            if( ( ev[ i ] as T_VoroEdge ).outofext == false ){
              if( a.endcut ) {
                // When no vertex has been written yet, the entry point becomes ptb so that the
                // border closing in buildPolygons ends there.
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
    /// Adds a corner only when the last vertex and the entry point differ in both X and Y, so that
    /// they lie on different borders. Each coordinate is taken from whichever point sits on a
    /// matching border, checking lvpt first and falling back to XMax and YMax. Example: lvpt =
    /// (XMin, 5) and expt = (3, YMax) give (XMin, YMax). The corner is added without roundPoint.
    /// </summary>
    internal static void addCornerPoint( ref TraceState a, ref CutPoints ct )
    {
      DRAROVEL_Point3D ps ;

      ps.Z = a.cs.coord.Z ;
      ps.M = a.cs.coord.M ;

      if( ( ct.lvpt.X != ct.expt.X ) &&
          ( ct.lvpt.Y != ct.expt.Y ) )
      {
        if( ct.lvpt.X == ((T_Triangulation)a.fw.voronoiData).voronoiExtent.XMin ) {
          ps.X = ((T_Triangulation)a.fw.voronoiData).voronoiExtent.XMin;
        } else if( ct.lvpt.X == ((T_Triangulation)a.fw.voronoiData).voronoiExtent.XMax ) {
          ps.X = ((T_Triangulation)a.fw.voronoiData).voronoiExtent.XMax;
        } else if( ct.expt.X == ((T_Triangulation)a.fw.voronoiData).voronoiExtent.XMin ) {
          ps.X = ((T_Triangulation)a.fw.voronoiData).voronoiExtent.XMin;
        } else {
          ps.X = ((T_Triangulation)a.fw.voronoiData).voronoiExtent.XMax;
        }
        if( ct.lvpt.Y == ((T_Triangulation)a.fw.voronoiData).voronoiExtent.YMin ) {
          ps.Y = ((T_Triangulation)a.fw.voronoiData).voronoiExtent.YMin ;
        } else if( ct.lvpt.Y == ((T_Triangulation)a.fw.voronoiData).voronoiExtent.YMax ) {
          ps.Y = ((T_Triangulation)a.fw.voronoiData).voronoiExtent.YMax ;
        } else if( ct.expt.Y == ((T_Triangulation)a.fw.voronoiData).voronoiExtent.YMin ) {
          ps.Y = ((T_Triangulation)a.fw.voronoiData).voronoiExtent.YMin ;
        } else {
          ps.Y = ((T_Triangulation)a.fw.voronoiData).voronoiExtent.YMax ;
        }
        a.polygon.AddPoint3D( ps ) ;
      }
    }

    /// <summary>
    /// X and Y are scaled by df, rounded with RoundS and scaled back; Z and M are copied. With df =
    /// 1e12, X = 123.4567890123456 becomes 123.456789012346.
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
    /// first edge used fewer than twice that is not outofext and not degenerate. Claiming it increments
    /// runs.
    /// </summary>
    internal static T_VoroEdge firstOpenEdge( ref TraceState a )
    {
      int i ;
      double ptf ;
      T_VoroEdge e;

      T_VoroEdge found ;
      found = null;

      // Uses the same tolerance as collapseShortEdges; edges collapsed there have identical ends
      // and are skipped.
      ptf = ((T_Triangulation)a.fw.voronoiData).prec_factor * 1.0e-16;

      int icnt;
      icnt = ((T_Triangulation)a.fw.voronoiData).edgesLst.Count - 1;
      i = a.fw.edgeIndex;
      if (i <= icnt)
      {
      	icnt++;
      	do
      	{
      		e = ((T_Triangulation)a.fw.voronoiData).edgesLst[i] as T_VoroEdge;
        if( ( e.runs < 2 ) && ( e.outofext == false ) )
        {
          if( ( LorlaRel.RTL.__Global.Abs( e.pts[ 0 ].X - e.pts[ 1 ].X ) > ptf ) ||
              ( LorlaRel.RTL.__Global.Abs( e.pts[ 0 ].Y - e.pts[ 1 ].Y ) > ptf )
            )
          {
            e.runs++ ;
            found = e;
            // edgeIndex stays on the found edge, so an edge used once is checked again next time
            // for its second cell; when nothing is found, edgeIndex is left unchanged and null is
            // returned.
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

    /// <summary>
    /// Any visible edge whose ends differ by no more than the tolerance on both axes, and which is
    /// not already merged, is collapsed by mergeNearPoints.
    /// </summary>
    internal static void collapseShortEdges( ref TraceState a )
    {
      int i ;
      double ptf ;
      T_VoroEdge e ;
      ptf = ((T_Triangulation)a.fw.voronoiData).prec_factor * 1.0e-16;

      int iicnt;
      iicnt = ((T_Triangulation)a.fw.voronoiData).edgesLst.Count - 1;
      i = 0;
      if (i <= iicnt)
      {
      	iicnt++;
      	do
      	{
      		e = ((T_Triangulation)a.fw.voronoiData).edgesLst[i] as T_VoroEdge;
        if( ( e.outofext == false ) )
        {
          if(  ( LorlaRel.RTL.__Global.Abs( e.pts[ 0 ].X - e.pts[ 1 ].X ) <= ptf ) &&
               ( LorlaRel.RTL.__Global.Abs( e.pts[ 0 ].Y - e.pts[ 1 ].Y ) <= ptf )
            )
          {
            if( e.redefnbr == false )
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

    /// <summary>
    /// Holds the T_Triangulation created in the constructor and freed in doDestroy.
    /// </summary>
    internal Object voronoiData ;
    /// <summary>
    /// Resume position for firstOpenEdge within edgesLst; buildPolygons resets it to 0.
    /// </summary>
    internal int    edgeIndex ;
  }
}
