/*
 * Builds an isochrone result from a line network by walking outward from a start point until a
 * cost limit is reached, then writing the reached part into a destination layer. Generate checks
 * its inputs and loads the source layer into the given shortest-path object. It then finds the
 * network node nearest the start and runs a recursive depth-first walk, traverseNode, over the
 * network. The walk's state lives in one T_IsochroneContext passed by reference: a list of reached
 * nodes, a map from link shape uid to list index, and the largest step distance. Generate finally
 * turns that state into arcs, points, a multipoint or a concave-hull polygon.
 */
namespace LorlaRel.RENNORIX {
  using System ;
  using System.Collections.Generic ;
  using System.Security.Permissions ;
  using System.Runtime.Versioning ;
  using System.Data ;
  using System.ComponentModel ;
  using System.Windows ;
  using System.Windows.Interop ;
  using System.Diagnostics.CodeAnalysis ;

  using LorlaRel.RTL ;
  using LorlaRel.XML ;

  #region DRAROVEL_IsochroneMap

  /// <summary>
  ///    Component to generate isochrone map.
  ///    Input layer's geometry should be linear (polyline).
  /// </summary>
  public class DRAROVEL_IsochroneMap : DRAROVEL_BaseObjectDisposable {
    /// <summary>
    /// Optional; when set, the walk reports busy progress to it and can be cancelled through it.
    /// </summary>
    internal IGIS_Viewer           fViewer ;
    /// <summary>
    /// Name of the float field that receives cost values; it is added to the destination layer if
    /// it is missing.
    /// </summary>
    internal String                srCostFieldName = "GIS_COST" ;

    /// <exclude/>
    protected internal override void doDestroy (
    )
    {
      base.doDestroy() ;
    }

    #region constructors

    /// <summary>
    ///   Component to generate isochrone map.
    /// </summary>
    public DRAROVEL_IsochroneMap(
     )
     : base()
    {
      fViewer = null ;
    }

    /// <summary>
    ///   Component to generate isochrone map.
    ///   <param name="_viewer">
    ///     Viewer object to receive notifications about busy state
    ///   </param>
    /// </summary>
    public DRAROVEL_IsochroneMap(
      IGIS_Viewer _viewer
    )
     : this()
    {
      fViewer           = _viewer ;
    }
    #endregion constructors

    #region public

    #region DRAROVEL_IsochroneMap.Generate
    /// <summary>
    ///   Generate isochrones from the given point.
    /// </summary>
    /// <param name="_src">
    ///   source layer; if type is ShapeType.Arc, also destination layer
    /// </param>
    /// <param name="_spath">
    ///   instance of DRAROVEL_ShortestPath; if layer is arc, then it must be configured
    /// </param>
    /// <param name="_dst">
    ///   destination layer
    /// </param>
    /// <param name="_type">
    ///   destination layer type
    /// </param>
    /// <param name="_start">
    ///   starting point
    /// </param>
    /// <param name="_cost">
    ///   max cost to be analized (in cost units)
    /// </param>
    /// <param name="_intrvl">
    ///   isochrone interval; zero or negative if number of isochrones is not specified.
    /// </param>
    /// <returns>
    ///   True if success
    /// </returns>
    public bool Generate(
      DRAROVEL_LayerVector _src ,
      DRAROVEL_ShortestPath _spath ,
      DRAROVEL_LayerVector _dst ,
      DRAROVEL_ShapeType _type ,
      DRAROVEL_Point _start ,
      double _cost ,
      double _intrvl
    ) {
      T_IsochroneContext ctx;

      ctx = default( T_IsochroneContext );
      ctx.fm = this;
      ctx._intrvl = _intrvl;
      ctx._cost = _cost;
      bool result = false ;
      if ( _spath == null ) return result;
      if ( _src == null ) return result;
      if ( !_src.IsOpened ) return result;
      if ( _dst == null ) return result;
      if ( !_dst.IsOpened ) return result;
      if ( ( ( _type != DRAROVEL_ShapeType.Point ) &&
             ( _type != DRAROVEL_ShapeType.MultiPoint ) &&
             ( _type != DRAROVEL_ShapeType.Arc ) ) && 
             ( _type != DRAROVEL_ShapeType.Polygon ) ) return result;
      // Arc and Polygon outputs both need the links that were reached, so barc switches the walk
      // to collecting links instead of nodes.
      ctx.barc = _type != DRAROVEL_ShapeType.Arc ? _type == DRAROVEL_ShapeType.Polygon : true;

      // A positive interval makes the walk keep nodes only where the cost crosses an interval
      // boundary.
      ctx.bivl = ctx._intrvl > 0.0;

      // Arc output copies source shapes with their attributes, so the destination first gets the
      // source's field structure.
      if ( _type == DRAROVEL_ShapeType.Arc ) _dst.ImportStructure( _src ) ;
      // The name set by OutputCostFieldName is used here and below.
      if ( _dst.FindField( srCostFieldName ) < 0 )
        _dst.AddField( srCostFieldName, DRAROVEL_FieldType.Float, 0, 0 ) ;

      // The start search radius is one hundredth of the source extent's diagonal; for a 300 by 400
      // extent that is 500 / 100 = 5.
      double epsilon = (extentDiagonal(ref ctx,_src.Extent) / 100) ;
      ctx.shrtp = _spath ;
      try
      {
        ctx.shrtp.LoadTheData( _src ) ;
        ctx.ntwrk = ctx.shrtp.Network ;

        DRAROVEL_NetworkNode start;
        // The radius keeps doubling until a node is found. The loop stops once the radius is zero
        // or infinite, so a network without nodes ends with no start node.
        for ( ;  ; ) {
          start = ctx.ntwrk.FindNode( _start, epsilon ) ;
          if ( start != null ) break;
          if ( !( epsilon > 0 ) || double.IsInfinity( epsilon ) ) break;

          epsilon *= 2.0 ;
        }
        if ( start == null ) return result ;

        if ( fViewer != null ) {
          fViewer.BusyPrepare(
            this,
            __Global._rsrc( __Global.GIS_RS_BUSY_DEFAULT )
          ) ;
        }
        ctx.bstop = false;
        // luid maps a link's shape uid to the index in lnod of the node first reached through that
        // link.
        ctx.luid = new TDictionary<Int32,Int32>();
        ctx.lnod = new TList<DRAROVEL_NetworkNode>();

        try
        {
          ctx.ibusy = 0;
          ctx.mxdst = 0.0;
          // The walk starts at cost 0 with no entering link and interval index 0.
          traverseNode( ref ctx, start, null, 0.0, 0 ) ;

          if ( _type == DRAROVEL_ShapeType.Arc ) {
            if ( ctx.luid != null ) {
              foreach ( KeyValuePair<Int32, Int32> pair in ctx.luid ) {
                DRAROVEL_Shape src = _src.GetShape( ( Int64 )( pair.Key ) ) ;
                DRAROVEL_Shape dst = _dst.CreateShape(
                  DRAROVEL_ShapeType.Arc,
                  _dst.DefaultDimension
                );
                dst.CopyGeometry( src ) ;
                dst.CopyFields( src ) ;
                // Each copied arc gets the final CurrentCost of the node recorded for it, which is
                // the lowest cost the walk found for that node.
                dst.SetField( srCostFieldName, ctx.lnod[ pair.Value ].CurrentCost );
              }
            }
          }
          else if ( _type == DRAROVEL_ShapeType.Point ) {
            for ( int i = 0 ; i < ctx.lnod.Count ; i++ ) {
              DRAROVEL_Shape shape = _dst.CreateShape(
                DRAROVEL_ShapeType.Point,
                _dst.DefaultDimension
              );
              shape.AddPart() ;
              shape.AddPoint( ctx.lnod[ i ].Pos );
              shape.SetField( srCostFieldName, ctx.lnod[ i ].CurrentCost );
            }
          }
          else if ( _type == DRAROVEL_ShapeType.MultiPoint ) {
            DRAROVEL_Shape shape = _dst.CreateShape(
              DRAROVEL_ShapeType.MultiPoint,
              _dst.DefaultDimension
            );
            shape.AddPart() ;
            for ( int i = 0 ; i < ctx.lnod.Count ; i++ )
              shape.AddPoint( ctx.lnod[ i ].Pos );

            // The single multipoint shape gets the maximum cost, not a per-point cost.
            shape.SetField( srCostFieldName, ctx._cost );
          }
          else if ( _type == DRAROVEL_ShapeType.Polygon ) {
            DRAROVEL_Shape shape = null ;
            DRAROVEL_LayerVector tmp = new DRAROVEL_LayerVector();
            try
            {
              // The temporary layer uses the source coordinate system, so the hull is built in
              // source coordinates.
              tmp.Name = "TEMP";
              tmp.CS = _src.CS;
              if ( ctx.luid != null ) {
                foreach ( KeyValuePair<Int32, Int32> pair in ctx.luid ) {
                  DRAROVEL_Shape src = _src.GetShape( ( Int64 )( pair.Key ) ) ;
                  tmp.AddShape( src );
                }
              }

              DRAROVEL_Topology tp = new DRAROVEL_Topology();
              try
              {
                // The longest straight step seen during the walk is passed to ConcaveHull.
                shape = tp.ConcaveHull( tmp, ctx.mxdst );
              }
              finally
              {
                freeObject( ref tp );
              }// try
            }
            finally
            {
              freeObject( ref tmp );
            }// try

            if ( shape != null ) {
              // AddShape returns the shape held by the destination; the hull built here is freed
              // afterwards, and the field is set on the returned shape.
              DRAROVEL_Shape dst = _dst.AddShape( shape ) ;
              freeObject( ref shape ) ;
              dst.SetField( srCostFieldName, ctx._cost ) ;
            } // if shape
          }// else
        }
        finally
        {
          // The walk state is freed, and the viewer's busy state is released, even if output
          // creation throws.
          freeObject( ref ctx.luid );
          freeObject( ref ctx.lnod );
          if ( fViewer != null ) {
            fViewer.BusyRelease( this );
          }
        }
      }
      finally
      {
      }

      // Generate reaches this line even when the walk was cancelled through the viewer.
      result = true ;
      return result;
    }
    #endregion DRAROVEL_IsochroneMap.Generate

    #region DRAROVEL_IsochroneMap.OutputCostFieldName
    /// <summary>
    ///   Field name to store output cost data.
    /// </summary>
    public String OutputCostFieldName {
      get { return srCostFieldName; }
      set { srCostFieldName = value; }
    }
    #endregion DRAROVEL_IsochroneMap.OutputCostFieldName
    #endregion public

    #region Private
    /// <summary>
    /// Walk state shared by Generate and every level of the traverseNode recursion; it is passed by
    /// ref so that updates made deep in the recursion are seen by the callers.
    /// </summary>
    internal struct T_IsochroneContext
    {
      public DRAROVEL_IsochroneMap fm;
      public Int32 ibusy;
      /// <summary>
      /// Set by the viewer's BusyShake when the user cancels.
      /// </summary>
      public Boolean abort;
      /// <summary>
      /// Once set, each pending traverseNode level returns right after its recursive call.
      /// </summary>
      public Boolean bstop;
      public Boolean barc;
      public TList<DRAROVEL_NetworkNode> lnod;
      public TDictionary<Int32, Int32> luid;

      public Boolean bivl;
      public Double _intrvl;
      public DRAROVEL_ShortestPath shrtp;
      public DRAROVEL_Network ntwrk;
      public Double _cost;
      /// <summary>
      /// Largest straight distance between two nodes joined by a followed link.
      /// </summary>
      public Double mxdst;
    }

    /// <summary>
    /// Boxes the reference so the global FreeObject can take it by ref, then writes back whatever
    /// that call left in it.
    /// </summary>
    private static void freeObject<T>( ref T _obj ) where T : class
    {
      object obj = _obj ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      _obj = obj as T ;
    }

    /// <summary>
    /// Recursive walk: node is reached through enter_link at accumulated cost, and lstIdx is the
    /// interval band of the caller.
    /// </summary>
    internal static void traverseNode( ref DRAROVEL_IsochroneMap.T_IsochroneContext ctx, DRAROVEL_NetworkNode node, DRAROVEL_NetworkLink enter_link, double cost, int lstIdx )
    {
      int i ;
      double nw_cost ;
      double rev_nw_cost ;
      double dst ;
      Boolean noUpdate ;
      int idx = lstIdx ;

      // BusyShake runs when ibusy is a multiple of 10000, zero included, and can request a stop.
      if ( ctx.fm.fViewer != null && ( ctx.ibusy % 10000 == 0 ) ) {
        ctx.fm.fViewer.BusyShake( ctx.fm, 1, 2, ref ctx.abort ) ;
        if ( ctx.abort ) {
          ctx.bstop = true ;
          return ;
        }
      }

      if ( enter_link == null && !ctx.barc ) {
        ctx.lnod.Add( node ) ;
      }
      // A link is recorded only the first time it is entered; later visits through the same link
      // add nothing.
      if ( ctx.barc ) {
        if ( enter_link != null && !ctx.luid.ContainsKey(enter_link.ShapeUid) ) {
          ctx.luid.Add( enter_link.ShapeUid, ctx.lnod.Count ) ;
          ctx.lnod.Add( node ) ;
        }
      }
      else {
        // A CurrentCost above 1e308 is treated as not yet reached.
        if ( node.CurrentCost > 1e308 ) {
          if ( !ctx.bivl ) {
            ctx.lnod.Add(
              node
            );
          }
          else if ( cost > ( lstIdx + 1 ) * ctx._intrvl )
          {
            ctx.lnod.Add(
              node
            );
            // The band index moves to the crossed boundary; for example, with an interval of 5,
            // lstIdx 0 and a cost of 12, 12 > 5 adds the node and idx becomes floor(12 / 5) = 2.
            idx = ( Int32 )LorlaRel.RTL.__Global.FloorS( cost / ctx._intrvl );
          }
        }
        else if ( ctx.bivl ) {
          // A node reached again below the next boundary is dropped from the list, so it does not
          // remain as a band point.
          if ( cost > ( lstIdx + 1 ) * ctx._intrvl ) {
            idx = ( Int32 )LorlaRel.RTL.__Global.FloorS( cost / ctx._intrvl );
          }
          else {
            ctx.lnod.Remove(
              node
            );
          }
        }
      }

      // Prunes the search: a node is expanded again only when it is reached more cheaply than
      // before.
      if ( cost >= node.CurrentCost ) return ;
      node.CurrentCost = cost ;
      noUpdate = true;
      double n ;
      DRAROVEL_LinkDynamicEventArgs l ;
      DRAROVEL_NetworkLink   nl ;
      DRAROVEL_NetworkNode  nnl ;
      int rlim2 = node.LinkCount - 1 ;
      for ( i = 0 ; i <= rlim2; i++ ) {
        nl = node[ i ] ;
        // not reflexive links
        if ( enter_link != null && nl.ObjectId == enter_link.ObjectId ) continue ;

        // Cost applies from NodeA to NodeB and ReverseCost applies the other way.
        nw_cost     = nl.Cost ;
        rev_nw_cost = nl.ReverseCost ;

        // An optional handler may replace both costs per link. The finally block reads them back,
        // so they are updated even if the handler throws.
        if ( ctx.shrtp.FOnLinkDynamic != null ) {
          l = new DRAROVEL_LinkDynamicEventArgs( nl.ShapeUid, nw_cost, rev_nw_cost ) ;
          try {
            ctx.shrtp.FOnLinkDynamic( ctx.fm, l ) ;
          }
          finally {
            nw_cost     = l.Cost ;
            rev_nw_cost = l.RevCost ;
            freeObject( ref l ) ;
          }// try
        }

        // A negative cost in the direction of travel makes the link impassable that way.
        if ( node.ObjectId == nl.NodeA ) {
          if ( nw_cost < 0 ) continue ;

          // The link cost is scaled by the shortest-path object's value for the link's type.
          n = cost + nw_cost * ctx.shrtp[nl.LinkType] ;
          nnl = ctx.ntwrk.GetNode( nl.NodeB ) ;
        }
        else {
          if ( rev_nw_cost < 0 ) continue ;

          n = cost + rev_nw_cost * ctx.shrtp[nl.LinkType] ;
          nnl = ctx.ntwrk.GetNode( nl.NodeA ) ;
        }

        // Only neighbours strictly below the maximum cost are entered; a neighbour reached at
        // exactly the maximum cost stops there.
        if ( n < ctx._cost ) {
          noUpdate = false ;
          dst = __Global.GisPoint2Point( node.Pos, nnl.Pos ) ;
          ctx.mxdst = LorlaRel.RTL.__Global.Max( ctx.mxdst, dst ) ;

          traverseNode( ref ctx, nnl, node[i], n, idx ) ;
          if ( ctx.bstop ) return ;
        }
      }
      if ( ctx.bivl ) {
        // With intervals, a node from which no link was followed and whose band did not change is
        // kept as an end point of the walk.
        if ( noUpdate && idx == lstIdx ) {
          ctx.lnod.Add(
            node
          );
        }
      }
    }
    /// <summary>
    /// Returns the Euclidean diagonal of the extent; for example, XMax − XMin = 3 and YMax − YMin =
    /// 4 give 5.
    /// </summary>
    internal static double extentDiagonal(ref DRAROVEL_IsochroneMap.T_IsochroneContext ctx, DRAROVEL_Extent e ) {
      double result = LorlaRel.RTL.__Global.Sqrt(
        ( e.XMax - e.XMin ) * ( e.XMax - e.XMin ) +
        ( e.YMax - e.YMin ) * ( e.YMax - e.YMin )
      );
      return result ;
    }

    #endregion Private

  } // DRAROVEL_IsochroneMap

  #endregion DRAROVEL_IsochroneMap
} // namespace LorlaRel.RENNORIX
