/*
 * Finds least-cost routes over a road network built from the arcs of a vector layer, or hands
 * every routing call to an OsmPathFinder when OSMRouting is true. LoadTheData builds the network,
 * or reuses one already stored under FStoragePath, and subscribes doLinkEvent so that each link's
 * cost, type and levels pass through the user events and the geocoding-split rules. UpdateTheData
 * then adds arcs from a viewer layer named "DRAROVEL_Geocoding". StartPos, StopPos and Find
 * resolve the end nodes and run computePath, a best-first search that writes CurrentCost,
 * CurrentLink and HeuristicCost on the nodes. buildPathLinks then walks CurrentLink back from the
 * stop node to fill FItems, the total cost, the extent and the compass values. Most read-only
 * properties read from the router in OSM mode and from the local fields otherwise.
 */
namespace LorlaRel.RENNORIX {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    /// <summary>
    /// Holds one network plus the result of the last search. The public entry points must run in
    /// order: LoadTheData or Regenerate first, then StartPos, StopPos or Find.
    /// </summary>
    public class DRAROVEL_ShortestPath : LorlaRel.RENNORIX.DRAROVEL_BaseObjectDisposable {
        /// <summary>
        /// Attribute name read from each path arc into the link's FName; the constructor sets it to
        /// "name".
        /// </summary>
        internal string FRoadName ;
        /// <summary>
        /// Attribute name passed to AddShape when links are built and read into FLength; when it is
        /// empty, every path link gets length 0.
        /// </summary>
        internal string FRoadLength ;
        /// <summary>
        /// Layer the network was built from, set by LoadTheData. In OSM mode the Layer property
        /// returns the router's layer instead.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_LayerVector FLayer ;
        /// <summary>
        /// Passed to every DRAROVEL_Network constructor, so it must be set before LoadTheData or
        /// Regenerate to take effect.
        /// </summary>
        internal string FStoragePath ;
        /// <summary>
        /// Links of the last path in route order, start to stop, because buildPathLinks inserts
        /// each one at index 0 while walking backward.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ShortestPathLink> FItems ;
        /// <summary>
        /// Union of the extents of all path arcs. computePath resets it to no-world, and
        /// buildPathLinks falls back to the layer extent when it is still empty.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_Extent FExtent ;
        /// <summary>
        /// Its sign selects the compass mode in buildPathLinks. A positive value gives each link
        /// the turn relative to the link before it, and a value of zero or below gives each link
        /// its own course. The absolute value is the number of sectors per half circle.
        /// </summary>
        internal int FCompassBlocks ;
        internal double FTotalCost ;
        /// <summary>
        /// One multiplier per link type. Indexes 0..255 start at 1, so costs are unchanged until a
        /// caller sets a value through the CostModifiers indexer.
        /// </summary>
        internal double[] FCostModifiers ;
        /// <summary>
        /// Its sign chooses how distance() measures and its absolute value scales the heuristic. At
        /// 0 the heuristic is always 0 before any NodeHeuristicCostEvent override, and the search
        /// orders nodes by path cost alone.
        /// </summary>
        internal double FHeuristicCostModifier ;
        internal DRAROVEL_HeuristicMode FHeuristicMode ;
        /// <summary>
        /// Distance from the start node below which the Adaptive heuristic is damped by a
        /// square-root factor.
        /// </summary>
        internal double FHeuristicThreshold ;
        internal bool FOSMRouting ;
        /// <summary>
        /// Raised once for each link built by buildPathLinks.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_LinkEvent FOnPath;
        /// <summary>
        /// The next three handlers are raised from applyLinkEvent when the network asks for a
        /// link's attributes.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_LinkCostEvent FOnLinkCost;
        /// <summary>
        /// Raised during the search each time a link is relaxed, so costs can change per query
        /// without touching the stored network.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_LinkDynamicEvent FOnLinkDynamic;
        protected internal LorlaRel.RENNORIX.DRAROVEL_LinkTypeEvent FOnLinkType;
        protected internal LorlaRel.RENNORIX.DRAROVEL_LinkLevelEvent FOnLinkLevel;
        /// <summary>
        /// Can replace the value computed by heuristicCost for each node that improves.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_NodeHeuristicCostEvent FOnNodeHeuristicCost;
        internal LorlaRel.RENNORIX.IGIS_Viewer FViewer ;
        internal LorlaRel.RENNORIX.DRAROVEL_Network FNetwork ;
        /// <summary>
        /// Both end nodes are set to null when a search ends without reaching the stop node, so a
        /// later call must set them again.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_NetworkNode FStartNode ;
        internal LorlaRel.RENNORIX.DRAROVEL_NetworkNode FStopNode ;
        /// <summary>
        /// OsmPathFinder created in the constructor whether or not OSM routing is on, and freed in
        /// doDestroy.
        /// </summary>
        internal object FRouter ;
        /// <summary>
        /// Indexes outside 0..255 read as 0 rather than raising an error.
        /// </summary>
        protected internal double fget_CostModifier( int _idx ) {
            double temp = 0.0  ;
            if ( _idx < 0 ) {
                return temp ;
            }
            if ( _idx > 255 ) {
                return temp ;
            }
            temp = FCostModifiers[ _idx ] ;
            return temp ;
        }
        /// <summary>
        /// Writes outside 0..255 are ignored without notice.
        /// </summary>
        protected internal void fset_CostModifier( int _idx ,
                                                 double _value
                                               ) {
            if ( _idx < 0 ) {
                return ;
            }
            if ( _idx > 255 ) {
                return ;
            }
            FCostModifiers[ _idx ] = _value ;
        }
        /// <summary>
        /// Count of the path from whichever router is active. In OSM mode FItems is not used.
        /// </summary>
        protected internal int fget_ItemsCount(
           ) {
            int result ;
            if ( OSMRouting) {
                result = (FRouter as global::Internal.OsmPathFinder).Count ;
            }
            else {
                result = FItems.Count ;
            }
            return result ;
        }
        /// <summary>
        /// The caller must keep _idx below fget_ItemsCount; neither branch checks the range here.
        /// </summary>
        protected internal LorlaRel.RENNORIX.DRAROVEL_ShortestPathLink fget_Items( int _idx
           ) {
            LorlaRel.RENNORIX.DRAROVEL_ShortestPathLink result ;
            if ( OSMRouting) {
                result = (FRouter as global::Internal.OsmPathFinder)[_idx] ;
            }
            else {
                result = FItems[ _idx ] ;
            }
            return result ;
        }
        protected internal string fget_Name(
           ) {
            string result ;
            if ( OSMRouting) {
                result = (FRouter as global::Internal.OsmPathFinder).NameField ;
            }
            else {
                result = FRoadName ;
            }
            return result ;
        }
        protected internal string fget_Length(
           ) {
            string result ;
            if ( OSMRouting) {
                result = (FRouter as global::Internal.OsmPathFinder).CostField ;
            }
            else {
                result = FRoadLength ;
            }
            return result ;
        }
        protected internal LorlaRel.RENNORIX.DRAROVEL_LayerVector fget_Layer(
           ) {
            LorlaRel.RENNORIX.DRAROVEL_LayerVector result ;
            if ( OSMRouting) {
                result = (FRouter as global::Internal.OsmPathFinder).Layer ;
            }
            else {
                result = FLayer ;
            }
            return result ;
        }
        protected internal LorlaRel.RENNORIX.DRAROVEL_Extent fget_Extent(
           ) {
            LorlaRel.RENNORIX.DRAROVEL_Extent result ;
            if ( OSMRouting) {
                result = (FRouter as global::Internal.OsmPathFinder).Extent ;
            }
            else {
                result = FExtent ;
            }
            return result ;
        }
        protected internal int fget_CompassBlocks(
           ) {
            int result ;
            if ( OSMRouting) {
                result = (FRouter as global::Internal.OsmPathFinder).Compass8 ;
            }
            else {
                result = FCompassBlocks ;
            }
            return result ;
        }
        /// <summary>
        /// Writes to the router and to the local field, so the value is kept when OSMRouting is
        /// switched.
        /// </summary>
        protected internal void fset_CompassBlocks( int _val
                                                  ) {
            (FRouter as global::Internal.OsmPathFinder).Compass8 = _val ;
            FCompassBlocks = _val ;
        }
        protected internal double fget_TotalCost(
           ) {
            double result ;
            if ( OSMRouting) {
                result = (FRouter as global::Internal.OsmPathFinder).Time ;
            }
            else {
                result = FTotalCost ;
            }
            return result ;
        }
        internal void clearItems(
           ) {
            FItems.Clear() ;
        }
        /// <summary>
        /// Released through FreeObject by ref, and the reference it leaves is stored back.
        /// </summary>
        internal void freeNetwork(
           ) {
            object _obj;
            _obj = FNetwork ;
            LorlaRel.RTL.__Global.FreeObject( ref _obj) ;
            FNetwork = (DRAROVEL_Network)_obj;
        }
        /// <summary>
        /// Best-first search from FStartNode to FStopNode. It keeps an unordered candidate list and
        /// takes, each round, the node with the lowest HeuristicCost (path cost plus estimate).
        /// Each node moves from Not to New (queued) to Already (settled). Results stay on the nodes
        /// for buildPathLinks: CurrentLink is the link used to reach the node, and CurrentCost is
        /// the cost from the start.
        /// </summary>
        internal void computePath(
           ) {
            DRAROVEL_NetworkNode adjNode ;
            double cost ;
            int i ;
            int j ;
            int last ;
            int pos ;
            SearchContext ctx ;
            int k_node ;
            int l_node ;
            double lnk_val;
            double ret_val ;
            System.Collections.Generic.List<LorlaRel.RENNORIX.DRAROVEL_NetworkNode> candidates;
            double min_val;
            double bestCost;
            bool lBest;
            LorlaRel.RENNORIX.DRAROVEL_LinkDynamicEventArgs e;
            object _tobject;
            SearchContext ctxInit ;
            // A fresh context for each search. Its owner field lets the static helpers read this
            // object's settings.
            ctxInit = default( SearchContext ) ;
            ctx = ctxInit ;
            ctx.owner = this ;
            // Items are cleared before the null checks, so a call without both end nodes leaves an
            // empty path rather than a stale one.
            clearItems() ;
            if ( ( FStartNode == null ) || ( FStopNode == null ) ) {
                return ;
            }
            FExtent = LorlaRel.RENNORIX.__Global.GisNoWorld() ;
            // The end node ids are saved because Clean runs next. The nodes are then fetched again
            // by id, so the search uses node objects obtained after that call.
            k_node = (int)FStartNode.ObjectId;
            l_node = (int)FStopNode.ObjectId;
            FNetwork.Clean() ;
            FStartNode = FNetwork.GetNode( (uint)k_node ) ;
            FStopNode = FNetwork.GetNode( (uint)l_node ) ;
            // An ellipsoid is picked only for projected or geographic systems. Any other system
            // leaves it null, and distance() then uses planar length.
            ctx.lcs = Layer.CS;
            if ( ctx.lcs is DRAROVEL_CSProjectedCoordinateSystem) {
                ctx.ellps = ( ctx.lcs as LorlaRel.RENNORIX.DRAROVEL_CSProjectedCoordinateSystem).Geocs.Datum.Ellipsoid;
            }
            else if (ctx.lcs is DRAROVEL_CSGeographicCoordinateSystem) {
                ctx.ellps = (ctx.lcs as DRAROVEL_CSGeographicCoordinateSystem).Datum.Ellipsoid;
            }
            else {
                ctx.ellps = null;
            }
            candidates = new System.Collections.Generic.List<LorlaRel.RENNORIX.DRAROVEL_NetworkNode >() ;
            // The start node is queued with cost 0, and its priority equals its cost.
            candidates.Add( FStartNode ) ;
            FStartNode.CurrentCost = 0;
            FStartNode.CurrentState = LorlaRel.RENNORIX.DRAROVEL_NetworkCandidate.New;
            FStartNode.HeuristicCost = FStartNode.CurrentCost;
            LorlaRel.RENNORIX.DRAROVEL_NetworkNode _node;
            _node = null ;
            while ( candidates.Count > 0 ) {
                // If the viewer reports an interruption, the loop stops early. The stop node is
                // then not reached, and the end nodes are nulled below.
                if ( ( FViewer != null  ) ) {
                    if ( FViewer.HourglassShake() )
                     {
                        break ;
                    }
                }
                // Linear scan for the smallest HeuristicCost. The comparison is strict, so on ties
                // the earliest queued node wins; each round costs O(number of candidates).
                min_val = Double.MaxValue ;
                pos = 0 ;
                last = candidates.Count - 1 ;
                for ( i = 0 ; i <= last ; i ++ ) {
                    _node = candidates[i] as LorlaRel.RENNORIX.DRAROVEL_NetworkNode ;
                    if ( _node.HeuristicCost < min_val ) {
                        min_val = _node.HeuristicCost ;
                        pos = i ;
                    }
                }
                _node = candidates[pos] as LorlaRel.RENNORIX.DRAROVEL_NetworkNode ;
                candidates.Remove( _node) ;
                // The node is marked settled before the stop test, so the search ends as soon as
                // the stop node is removed from the list, not when it is first reached.
                _node.CurrentState = LorlaRel.RENNORIX.DRAROVEL_NetworkCandidate.Already;
                if ( _node.ObjectId == FStopNode.ObjectId ) {
                    break ;
                }
                last = _node.LinkCount - 1 ;
                for ( j = 0 ; j <= last ; j ++ ) {
                    ctx.link = _node[j] ;
                    // The neighbour is the far end of the link, whichever side the current node is
                    // on.
                    if ( ctx.link.NodeA == _node.ObjectId ) {
                        adjNode = FNetwork.GetNode( ctx.link.NodeB ) ;
                    }
                    else {
                        adjNode = FNetwork.GetNode( ctx.link.NodeA ) ;
                    }
                    // Settled nodes are never relaxed again, so their recorded links stay fixed.
                    if ( adjNode.CurrentState != LorlaRel.RENNORIX.DRAROVEL_NetworkCandidate.Already) {
                        // Cost applies in the direction NodeA to NodeB, and ReverseCost in the
                        // direction NodeB to NodeA.
                        lnk_val = ctx.link.Cost;
                        ret_val = ctx.link.ReverseCost;
                        if ( FOnLinkDynamic != null ) {
                            e = new LorlaRel.RENNORIX.DRAROVEL_LinkDynamicEventArgs(
                            ctx.link.ShapeUid
                            , lnk_val
                            , ret_val
                            ) ;
                            // The event args are freed in finally, even if the handler throws.
                            try {
                                FOnLinkDynamic(
                                this, e
                                ) ;
                                lnk_val = e.Cost;
                                ret_val = e.RevCost;
                            }
                            finally {
                                _tobject = e;
                                LorlaRel.RTL.__Global.FreeObject( ref _tobject) ;
                                e = (LorlaRel.RENNORIX.DRAROVEL_LinkDynamicEventArgs)_tobject;
                            }
                        }
                        // The forward cost is used when moving into NodeB, otherwise the reverse
                        // cost.
                        if ( ctx.link.NodeB == adjNode.ObjectId ) {
                            cost = lnk_val ;
                        }
                        else {
                            cost = ret_val ;
                        }
                        // A negative cost closes this direction, so the neighbour is not reached
                        // through this link.
                        if ( cost < 0 ) {
                            continue ;
                        }
                        // Scaled by the link-type multiplier. For example, a cost of 10 on type 3
                        // with modifier 2 gives 20.
                        cost *= FCostModifiers[Convert.ToInt32(ctx.link.LinkType)] ;   
                        bestCost = _node.CurrentCost + cost;
                        // A node reached for the first time is queued and always takes this link.
                        // A node already queued is updated only if the new cost is strictly lower.
                        if ( adjNode.CurrentState == LorlaRel.RENNORIX.DRAROVEL_NetworkCandidate.Not ) {
                            adjNode.CurrentState = LorlaRel.RENNORIX.DRAROVEL_NetworkCandidate.New;
                            candidates.Add( adjNode ) ;
                            lBest = true ;
                        }
                        else {
                            if ( bestCost < adjNode.CurrentCost ) {
                                lBest = true ;
                            }
                            else {
                                lBest = false ;
                            }
                        }
                        if ( lBest ) {
                            // A node is added to the list only once. An update only changes its
                            // values in place, and the next minimum scan picks up the new
                            // priority.
                            adjNode.CurrentLink = ctx.link.ObjectId;
                            adjNode.CurrentCost = bestCost;
                            adjNode.HeuristicCost = bestCost + heuristicCost(
                            ref ctx, adjNode, FStopNode, cost
                            );
                        }
                    }
                }
            }
            // _node is null only if the viewer stopped the loop before the first node was taken.
            if ( ( _node == null ) || ( _node.ObjectId != FStopNode.ObjectId ) ) {
                FStartNode = null ;
                FStopNode = null ;
            }
            // The list is emptied and released. Node search state stays on the network for
            // buildPathLinks.
            candidates.Clear();
            _tobject = candidates;
            LorlaRel.RTL.__Global.FreeObject( ref _tobject) ;
            candidates = (System.Collections.Generic.List<LorlaRel.RENNORIX.DRAROVEL_NetworkNode>)_tobject;
        }
        /// <summary>
        /// Rebuilds the route from the CurrentLink values left by computePath. It starts at the
        /// stop node and follows each link to the other end until it reaches the start node, then
        /// sets the total cost, the extent, the compass values and the length of each link.
        /// </summary>
        internal void buildPathLinks(
           ) {
            DRAROVEL_NetworkNode node ;
            DRAROVEL_NetworkLink link ;
            DRAROVEL_ShapeArc lnShp ;
            DRAROVEL_ShortestPathLink p ;
            double lnk_val ;
            double pom;
            double prevCrs;
            bool b;
            if ( ( FStartNode == null ) || ( FStopNode == null ) ) {
                return ;
            }
            FTotalCost = 0;
            node = FStopNode ;
            // MaxValue marks that no earlier course exists yet. Real angles are below 100, so the
            // first link processed gets a turn of 0.
            prevCrs = Double.MaxValue;
            LorlaRel.RENNORIX.DRAROVEL_ShortestPathLink pp;
            pp = null;
            // Compared as references, so it relies on computePath having fetched FStartNode from
            // the same network that GetNode returns nodes from.
            while ( (object)node != (object)FStartNode ) {
                if ( ( FViewer != null  ) ) {
                    if ( FViewer.HourglassShake() )
                     {
                        break ;
                    }
                }
                link = FNetwork.GetLink( node.CurrentLink ) ;
                // A missing link ends the walk early, and FItems and FTotalCost keep what was
                // built so far.
                if ( link == null ) {
                    return ;
                }
                // b is true when the current node is NodeB, so the route ran NodeA to NodeB here
                // and the forward Cost applies, matching the choice made in computePath.
                b = ( link.NodeA != node.ObjectId ) ;
                if ( b ) {
                    node = FNetwork.GetNode( link.NodeA ) ;
                }
                else {
                    node = FNetwork.GetNode( link.NodeB ) ;
                }
                if ( b ) {
                    // Recomputed from the stored cost and the type multiplier; LinkDynamicEvent is
                    // not raised here.
                    lnk_val = link.Cost * FCostModifiers[Convert.ToInt32(link.LinkType)] ;
                }
                else {
                    lnk_val = link.ReverseCost * FCostModifiers[Convert.ToInt32(link.LinkType)] ;
                }
                FTotalCost = TotalCost + lnk_val;
                lnShp = FNetwork.GetShape( link.ObjectId ) ;
                FExtent = LorlaRel.RENNORIX.__Global.GisMaxExtent( lnShp.Extent, Extent ) ;
                // Positive mode gives a relative turn. It is the course saved from the link
                // processed before this one, which comes next along the route, minus this arc's
                // angle, wrapped into -π..π. For example, 3.5 rad wraps to 3.5 − 2π ≈ −2.78.
                if ( CompassBlocks > 0 ) {
                    if ( prevCrs < 100 ) {
                        pom = prevCrs - lnShp.GetAngle(
                        b
                        ) ;
                    }
                    else {
                        pom = 0 ;
                    }
                    if ( pom > Math.PI ) {
                        pom -= 2 * Math.PI;
                    }
                    if ( pom < -Math.PI ) {
                        pom = 2 * Math.PI + pom;
                    }
                }
                else {
                    // With zero or negative CompassBlocks, the value is this link's own course.
                    pom = lnShp.GetAngle(
                    !b
                    ) ;
                }
                // Saved for the next link processed, which comes earlier on the route.
                prevCrs = lnShp.GetAngle(
                !b
                ) - Math.PI;
                p = new LorlaRel.RENNORIX.DRAROVEL_ShortestPathLink();
                p.FLayer = lnShp.Layer;
                p.FUid = lnShp.Uid;
                p.FName = LorlaRel.RTL.__Global.VarToString(
                lnShp.GetField( FRoadName )
                ) ;
                p.FCourse = lnShp.GetAngle(
                !b
                ) ;
                p.FCost = lnk_val;
                // In negative mode each link gets its own sector. In the other modes each new link
                // starts at 0 and the turn is written to pp, the link after it on the route. So
                // the first route link keeps 0, and each later link gets the turn at its start.
                if ( CompassBlocks < 0 ) {
                    p.FCompass = compassBlock(
                    pom
                    ) ;
                }
                else {
                    p.FCompass = 0;
                    if ( pp != null ) {
                        pp.FCompass = compassBlock(
                        pom
                        ) ;
                    }
                }
                // Arcs whose TagInternal is 2 get length 0 whatever FRoadLength holds.
                if ( (int)lnShp.TagInternal != 2 ) {
                    if ( !LorlaRel.RTL.__Global.IsStringEmpty( FRoadLength)) {
                        p.FLength = LorlaRel.RTL.__Global.VarToDouble(
                        lnShp.GetField( FRoadLength )
                        ) ;
                    }
                    else {
                        p.FLength = 0;
                    }
                }
                else {
                    p.FLength = 0;
                }
                FItems.Insert( 0, p );
                pp = p ;
                // The flags are taken from the node just reached: whether it is not the link's
                // NodeA, and whether it has more than two links.
                if ( FOnPath != null ) {
                    FOnPath(
                    this , new LorlaRel.RENNORIX.DRAROVEL_LinkEventArgs (
                    lnShp, ( link.NodeA != node.ObjectId ), ( node.LinkCount > 2 )
                    )
                    );
                }
            }
            // An empty path leaves the extent at no-world, so the whole layer extent is reported
            // instead.
            if ( LorlaRel.RENNORIX.__Global.GisIsNoWorld( Extent)) {
                FExtent = Layer.Extent;
            }
        }
        /// <summary>
        /// Handler for the network's LinkEvent, subscribed in LoadTheData, which is raised as links
        /// are built.
        /// </summary>
        internal void doLinkEvent(
           object Sender ,
           LorlaRel.RENNORIX.DRAROVEL_NetworkLinkEventArgs E
           ) {
            applyLinkEvent(
            Sender, E.Shape, E.Link
            ) ;
        }
        /// <summary>
        /// Lets the user events adjust a link's cost, type and end levels, then applies the
        /// geocoding-split rules and writes the results back to Link. The order is cost, then type,
        /// then levels, and each split step reads the value left by the event before it.
        /// </summary>
        internal void applyLinkEvent( object Sender ,
                         LorlaRel.RENNORIX.DRAROVEL_ShapeArc Shape ,
                         LorlaRel.RENNORIX.DRAROVEL_NetworkLink Link
                       ) {
            LorlaRel.RENNORIX.DRAROVEL_ShapeArc shape;
            // A shape from another layer, other than split type 3, is replaced by the
            // network-layer shape whose uid is stored in GEOCODESPLITMASTER, so the handlers see
            // the master road. The split helpers still receive the original Shape.
            if ( Shape.Layer != FNetwork.Layer) {
                if ( splitType(Shape) == 3) {
                    shape = Shape;
                }
                else {
                    shape = FNetwork.Layer.GetShape( Convert.ToInt32(
                    Shape.GetField("GEOCODESPLITMASTER")
                    )) as DRAROVEL_ShapeArc;
                }
            }
            else {
                shape = Shape;
            }
            double cost = Link.Cost ; 
            double rev_cost = Link.ReverseCost;
            // The link's end values are narrowed to sbyte here and passed to the level event as
            // levels.
            sbyte nda = (sbyte)Link.NodeA  ;
            sbyte ndb = (sbyte)Link.NodeB  ;
            int link_type = Convert.ToInt32(Link.LinkType)  ;
            bool skipp = false ;
            LorlaRel.RENNORIX.DRAROVEL_LinkCostEventArgs e1;
            LorlaRel.RENNORIX.DRAROVEL_LinkTypeEventArgs e2;
            LorlaRel.RENNORIX.DRAROVEL_LinkLevelEventArgs e3;
            object _tobject;
            if ( FOnLinkCost != null ) {
                e1 = new LorlaRel.RENNORIX.DRAROVEL_LinkCostEventArgs(
                shape
                , cost
                , rev_cost
                ) ;
                // Split-cost scaling runs only when a cost handler is attached. Without one, Cost
                // and ReverseCost keep the values already on the link.
                skipp = true ;
                try {
                    FOnLinkCost(
                    Sender, e1
                    ) ;
                    cost = e1.Cost;
                    rev_cost = e1.RevCost;
                }
                finally {
                    _tobject = e1;
                    LorlaRel.RTL.__Global.FreeObject( ref _tobject) ;
                    e1 = (LorlaRel.RENNORIX.DRAROVEL_LinkCostEventArgs)_tobject;
                }
            }
            if ( skipp ) {
                splitCost(
                Shape, cost, rev_cost, out cost, out rev_cost
                ) ;
            }
            if ( FOnLinkType != null ) {
                e2 = new LorlaRel.RENNORIX.DRAROVEL_LinkTypeEventArgs(
                shape
                , link_type
                ) ;
                try {
                    FOnLinkType(
                    Sender, e2
                    ) ;
                    link_type = e2.LinkType;
                }
                finally {
                    _tobject = e2;
                    LorlaRel.RTL.__Global.FreeObject( ref _tobject) ;
                    e2 = (LorlaRel.RENNORIX.DRAROVEL_LinkTypeEventArgs)_tobject;
                }
            }
            // Runs whether or not a type handler is attached, so split type 3 always forces type
            // 255.
            splitLinkType(
            Shape, link_type, out link_type
            ) ;
            if ( FOnLinkLevel != null ) {
                e3 = new LorlaRel.RENNORIX.DRAROVEL_LinkLevelEventArgs(
                shape
                , nda
                , ndb
                ) ;
                try {
                    FOnLinkLevel(
                    Sender, e3
                    ) ;
                    nda = e3.FromLevel;
                    ndb = e3.ToLevel;
                }
                finally {
                    _tobject = e3;
                    LorlaRel.RTL.__Global.FreeObject( ref _tobject) ;
                    e3 = (LorlaRel.RENNORIX.DRAROVEL_LinkLevelEventArgs)_tobject;
                }
            }
            splitLevels(
            Shape, nda, ndb, out nda, out ndb
            ) ;
            // The adjusted values are written back to the link, and the network keeps them.
            Link.Cost = cost;
            Link.ReverseCost = rev_cost;
            Link.LinkType = (byte)link_type           ;
            Link.NodeA = (uint)nda ;Link.NodeB = (uint)ndb ;
        }
        /// <summary>
        /// Clears and frees the path list, then the network, then the router, before calling the
        /// base destroy.
        /// </summary>
        protected internal override void doDestroy( ) {
            clearItems() ;
            object _obj;
            _obj = FItems ;
            LorlaRel.RTL.__Global.FreeObject( ref _obj) ;
            FItems = (LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ShortestPathLink>)_obj;
            freeNetwork() ;
            _obj = FRouter ;
            LorlaRel.RTL.__Global.FreeObject( ref _obj) ;
            FRouter = (object)_obj;
            base.doDestroy() ;
        }
        /// <summary>
        /// Defaults: every modifier is 1, the heuristic modifier is 0, there are 4 compass blocks,
        /// and OSM routing is off. No network exists until LoadTheData or Regenerate runs.
        /// </summary>
        public DRAROVEL_ShortestPath(
          LorlaRel.RENNORIX.IGIS_Viewer _viewer
          ) {
            global::Internal.cc6.VTki() ;
            FCostModifiers = new double[256];
            for ( int i = 0 ; i < 256 ; i ++ ) {
                FCostModifiers[i] = 1;
            }
            // A value of 0 turns the heuristic off until a caller sets it.
            FHeuristicCostModifier = 0;
            FViewer = _viewer;
            // With 4 blocks, compassBlock divides the circle into 8 sectors of 45°.
            FCompassBlocks = 4;
            FItems = new LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ShortestPathLink>() ;
            FStartNode = null ;
            FStopNode = null ;
            FRoadName = "name";
            FRoadLength = "GIS_LENGTH";
            FOSMRouting = false ;
            FRouter = new global::Internal.OsmPathFinder( _viewer ) ;
        }
        /// <summary>
        /// Opens a network on the storage path only to call Delete on it, frees it, and then runs
        /// LoadTheData. If the new network does not report Ready, it is built from the layer.
        /// </summary>
        public void Regenerate( LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer
                              ) {
            object _obj;
            _obj = FNetwork ;
            LorlaRel.RTL.__Global.FreeObject( ref _obj) ;
            FNetwork = (DRAROVEL_Network)_obj;
            FNetwork = new DRAROVEL_Network(
            _layer, FStoragePath
            ) ;
            FNetwork.Delete() ;
            _obj = FNetwork ;
            LorlaRel.RTL.__Global.FreeObject( ref _obj) ;
            FNetwork = (DRAROVEL_Network)_obj;
            LoadTheData(
            _layer
            ) ;
        }
        /// <summary>
        /// Builds the network from every arc in _layer, or opens it as stored when it already
        /// reports Ready. It then adds the dynamic geocoding links and clears both end nodes.
        /// </summary>
        public void LoadTheData( LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer
                               ) {
            long recLast;
            bool abort;
            LorlaRel.RENNORIX.DRAROVEL_LayerVectorEnumerator en;
            LorlaRel.RENNORIX.DRAROVEL_Shape shp;
            object _obj;
            freeNetwork() ;
            FLayer = _layer ;
            // Layer is the property, so in OSM mode this tests the router's layer rather than
            // _layer.
            if ( Layer == null ) {
                return ;
            }
            _obj = FNetwork ;
            LorlaRel.RTL.__Global.FreeObject( ref _obj) ;
            FNetwork = (DRAROVEL_Network)_obj;
            FNetwork = new DRAROVEL_Network(
            Layer, FStoragePath
            ) ;
            // Subscribed before any shapes are added, so each link built passes through
            // applyLinkEvent.
            FNetwork.LinkEvent += new  DRAROVEL_NetworkLinkEvent (doLinkEvent) ;
            if ( FViewer != null ) {
                FViewer.BusyPrepare( this, LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_ROUTE_BUILD) ) ;
            }
            try {
                if ( !FNetwork.Ready) {
                    abort = false ;
                    if ( FViewer != null ) {
                        // Upper bound for the progress display. Without a viewer the value is not
                        // used.
                        recLast = _layer.GetLastUid() ;
                    }
                    else {
                        recLast = 1 ;
                    }
                    en = Layer.Loop(LorlaRel.RENNORIX.__Global.GisWholeWorld(), "" ).GetEnumerator() ;
                    try {
                        while ( en.MoveNext() ) {
                            shp = en.GetCurrent() ;
                            if ( FViewer != null ) {
                                FViewer.BusyShake(
                                this, shp.Uid, recLast, ref abort
                                ) ;
                                // An abort ends the scan, but the shapes read so far are still
                                // serialized and opened.
                                if ( abort ) {
                                    break ;
                                }
                            }
                            // Only arc shapes become links; any other shape type is skipped.
                            if ( shp is LorlaRel.RENNORIX.DRAROVEL_ShapeArc) {
                                FNetwork.AddShape(
                                shp as LorlaRel.RENNORIX.DRAROVEL_ShapeArc, FRoadLength
                                ) ;
                            }
                        }
                    }
                    finally {
                        _obj = en ;
                        LorlaRel.RTL.__Global.FreeObject( ref _obj) ;
                        en = (LorlaRel.RENNORIX.DRAROVEL_LayerVectorEnumerator)_obj;
                    }
                    FNetwork.Serialize() ;
                }
                // The network is opened on both paths, whether it was just built or already Ready.
                FNetwork.Open() ;
                UpdateTheData() ;
            }
            finally {
                if ( FViewer != null ) {
                    FViewer.BusyRelease( this) ;
                }
            }
            FStartNode = null ;
            FStopNode = null ;
        }
        /// <summary>
        /// Removes the previous dynamic links, then adds each arc of the viewer's
        /// "DRAROVEL_Geocoding" layer whose TagInternal is 2 or less. Each arc added is tagged 999
        /// so that later runs of this loop skip it. Without a viewer, only the clean-up and the
        /// end-node reset happen.
        /// </summary>
        public void UpdateTheData(
                                 ) {
            FNetwork.CleanDynamicLinks() ;
            if ( FViewer != null ) {
                FViewer.BusyPrepare( this, LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_ROUTE_UPDATE) ) ;
            }
            try {
                if ( ( FViewer != null  ) ) {
                    LorlaRel.RENNORIX.DRAROVEL_LayerVector lyr = ( ( FViewer.Get("DRAROVEL_Geocoding") as DRAROVEL_LayerVector ) );
                    if ( lyr != null ) {
                        LorlaRel.RENNORIX.DRAROVEL_Shape shp;
                        LorlaRel.RENNORIX.DRAROVEL_ShapeArc shp_arc;
                        LorlaRel.RENNORIX.DRAROVEL_LayerVectorEnumerator en = lyr.Loop(LorlaRel.RENNORIX.__Global.GisWholeWorld(), "" ).GetEnumerator() ;
                        try {
                            while ( en.MoveNext() ) {
                                shp = en.GetCurrent() ;
                                if ( FViewer != null ) {
                                    if ( FViewer.HourglassShake() )
                                     {
                                        break ;
                                    }
                                }
                                shp_arc = shp as LorlaRel.RENNORIX.DRAROVEL_ShapeArc;
                                if ( (int)shp_arc.TagInternal <= 2 ) {
                                    FNetwork.AddShape(
                                    shp_arc, FRoadLength
                                    ) ;
                                    shp_arc.TagInternal = (IntPtr)999;
                                }
                            }
                        }
                        finally {
                            object _obj = en ;
                            LorlaRel.RTL.__Global.FreeObject( ref _obj) ;
                            en = (LorlaRel.RENNORIX.DRAROVEL_LayerVectorEnumerator)_obj;
                        }
                    }
                }
                FStartNode = null ;
                FStopNode = null ;
            }
            finally {
                if ( FViewer != null ) {
                    FViewer.BusyRelease( this) ;
                }
            }
        }
        /// <summary>
        /// Sets the start node to the network node found near _ptg within _prec, and searches at
        /// once. If no stop node is set yet, computePath returns right after clearing the path.
        /// </summary>
        public void StartPos( LorlaRel.RENNORIX.DRAROVEL_Point _ptg ,
                            double _prec
                            ) {
            if ( OSMRouting) {
                (FRouter as global::Internal.OsmPathFinder).SetStartPoint( _ptg, _prec) ;
                return ;
            }
            if ( Layer == null ) {
                return ;
            }
            // FindNode may return null, and computePath then ends without a path.
            FStartNode = FNetwork.FindNode( _ptg, _prec) ;
            if ( FViewer != null ) {
                FViewer.BusyPrepare( this, LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_ROUTE_FIND) ) ;
            }
            try {
                computePath() ;
                buildPathLinks() ;
            }
            finally {
                if ( FViewer != null ) {
                    FViewer.BusyRelease( this) ;
                }
            }
        }
        /// <summary>
        /// Same as StartPos for the stop node. It also calls Clean on the network after the path
        /// links are built.
        /// </summary>
        public void StopPos( LorlaRel.RENNORIX.DRAROVEL_Point _ptg ,
                           double _prec
                           ) {
            if ( OSMRouting) {
                (FRouter as global::Internal.OsmPathFinder).SetEndPoint( _ptg, _prec) ;
                return ;
            }
            if ( Layer == null ) {
                return ;
            }
            FStopNode = FNetwork.FindNode( _ptg, _prec) ;
            if ( FViewer != null ) {
                FViewer.BusyPrepare( this, LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_ROUTE_FIND) ) ;
            }
            try {
                computePath() ;
                buildPathLinks() ;
                FNetwork.Clean() ;
            }
            finally {
                if ( FViewer != null ) {
                    FViewer.BusyRelease( this) ;
                }
            }
        }
        /// <summary>
        /// Finds nodes at both points with precision 0 and routes between them. It returns true
        /// only when the path has at least one link, so equal end points return false.
        /// </summary>
        public bool Find( LorlaRel.RENNORIX.DRAROVEL_Point _from ,
                        LorlaRel.RENNORIX.DRAROVEL_Point _to
                        ) {
            bool result ;
            if ( OSMRouting) {
                result = (FRouter as global::Internal.OsmPathFinder).Find( _from, _to) ;
                return result ;
            }
            result = false ;
            FStartNode = FNetwork.FindNode( _from, 0) ;
            if ( FStartNode == null ) {
                return result ;
            }
            FStopNode = FNetwork.FindNode( _to, 0) ;
            if ( FStopNode == null ) {
                return result ;
            }
            if ( FViewer != null ) {
                FViewer.BusyPrepare( this, LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_BUSY_ROUTE_FIND) ) ;
            }
            try {
                computePath() ;
                buildPathLinks() ;
                result = ItemsCount > 0 ;
            }
            finally {
                if ( FViewer != null ) {
                    FViewer.BusyRelease( this) ;
                }
            }
            return result ;
        }
        public string StoragePath {
            get {
                return FStoragePath;
            }
            set {
                FStoragePath = value;
            }
        }
        /// <summary>
        /// Reads the router's name field in OSM mode, but writes only the local field.
        /// </summary>
        public string RoadName {
            get {
                return fget_Name() ;
            }
            set {
                FRoadName = value;
            }
        }
        /// <summary>
        /// Reads the router's cost field in OSM mode, but writes only the local field.
        /// </summary>
        public string RoadLength {
            get {
                return fget_Length() ;
            }
            set {
                FRoadLength = value;
            }
        }
        /// <summary>
        /// Exposes the link-type multipliers as an indexer named CostModifiers, with the same range
        /// handling as the fget and fset methods.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("CostModifiers")]
        public double this[
           int _idx
           ] {
            get {
                return fget_CostModifier( _idx) ;
            }
            set {
                fset_CostModifier( _idx, value) ;
            }
        }
        public double HeuristicCostModifier {
            get {
                return FHeuristicCostModifier;
            }
            set {
                FHeuristicCostModifier = value;
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_HeuristicMode HeuristicMode {
            get {
                return FHeuristicMode;
            }
            set {
                FHeuristicMode = value;
            }
        }
        public double HeuristicThreshold {
            get {
                return FHeuristicThreshold;
            }
            set {
                FHeuristicThreshold = value;
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_LayerVector Layer {
            get {
                return fget_Layer() ;
            }
        }
        public LorlaRel.RENNORIX.DRAROVEL_Network Network {
            get {
                return FNetwork ;
            }
        }
        /// <summary>
        /// Depends on OSMRouting, so switching modes changes what it counts without running a new
        /// search.
        /// </summary>
        public int ItemsCount {
            get {
                return fget_ItemsCount() ;
            }
        }
        /// <summary>
        /// Indexed access to the path links, checked against ItemsCount.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public LorlaRel.RENNORIX.DRAROVEL_ShortestPathLink get_Items(
           int _idx
           ) {
            return fget_Items( _idx) ;
        }
        public LorlaRel.RENNORIX.DRAROVEL_Extent Extent {
            get {
                return fget_Extent() ;
            }
        }
        /// <summary>
        /// Positive gives turn mode, zero or negative gives course mode. The value is also sent to
        /// the router.
        /// </summary>
        public int CompassBlocks {
            get {
                return fget_CompassBlocks() ;
            }
            set {
                fset_CompassBlocks( value) ;
            }
        }
        /// <summary>
        /// The cost set by buildPathLinks, or the router's Time in OSM mode.
        /// </summary>
        public double TotalCost {
            get {
                return fget_TotalCost() ;
            }
        }
        /// <summary>
        /// Only flips which router answers; the local network is not built or freed.
        /// </summary>
        public bool OSMRouting {
            get {
                return FOSMRouting;
            }
            set {
                FOSMRouting = value;
            }
        }
        #pragma warning disable 67
        /// <summary>
        /// Explicit accessors combine handlers into the F fields, and the class invokes those
        /// fields directly.
        /// </summary>
        public event LorlaRel.RENNORIX.DRAROVEL_LinkEvent PathEvent {
            add {
                FOnPath = (LorlaRel.RENNORIX.DRAROVEL_LinkEvent)System.Delegate.Combine( FOnPath, value) ;
            }
            remove {
                FOnPath = (LorlaRel.RENNORIX.DRAROVEL_LinkEvent)System.Delegate.Remove( FOnPath, value) ;
            }
        }
        #pragma warning restore 67
        #pragma warning disable 67
        public event LorlaRel.RENNORIX.DRAROVEL_LinkCostEvent LinkCostEvent {
            add {
                FOnLinkCost = (LorlaRel.RENNORIX.DRAROVEL_LinkCostEvent)System.Delegate.Combine( FOnLinkCost, value) ;
            }
            remove {
                FOnLinkCost = (LorlaRel.RENNORIX.DRAROVEL_LinkCostEvent)System.Delegate.Remove( FOnLinkCost, value) ;
            }
        }
        #pragma warning restore 67
        #pragma warning disable 67
        public event LorlaRel.RENNORIX.DRAROVEL_LinkDynamicEvent LinkDynamicEvent {
            add {
                FOnLinkDynamic = (LorlaRel.RENNORIX.DRAROVEL_LinkDynamicEvent)System.Delegate.Combine( FOnLinkDynamic, value) ;
            }
            remove {
                FOnLinkDynamic = (LorlaRel.RENNORIX.DRAROVEL_LinkDynamicEvent)System.Delegate.Remove( FOnLinkDynamic, value) ;
            }
        }
        #pragma warning restore 67
        #pragma warning disable 67
        public event LorlaRel.RENNORIX.DRAROVEL_LinkTypeEvent LinkTypeEvent {
            add {
                FOnLinkType = (LorlaRel.RENNORIX.DRAROVEL_LinkTypeEvent)System.Delegate.Combine( FOnLinkType, value) ;
            }
            remove {
                FOnLinkType = (LorlaRel.RENNORIX.DRAROVEL_LinkTypeEvent)System.Delegate.Remove( FOnLinkType, value) ;
            }
        }
        #pragma warning restore 67
        #pragma warning disable 67
        public event LorlaRel.RENNORIX.DRAROVEL_LinkLevelEvent LinkLevelEvent {
            add {
                FOnLinkLevel = (LorlaRel.RENNORIX.DRAROVEL_LinkLevelEvent)System.Delegate.Combine( FOnLinkLevel, value) ;
            }
            remove {
                FOnLinkLevel = (LorlaRel.RENNORIX.DRAROVEL_LinkLevelEvent)System.Delegate.Remove( FOnLinkLevel, value) ;
            }
        }
        #pragma warning restore 67
        #pragma warning disable 67
        public event LorlaRel.RENNORIX.DRAROVEL_NodeHeuristicCostEvent NodeHeuristicCostEvent {
            add {
                FOnNodeHeuristicCost = (LorlaRel.RENNORIX.DRAROVEL_NodeHeuristicCostEvent)System.Delegate.Combine( FOnNodeHeuristicCost, value) ;
            }
            remove {
                FOnNodeHeuristicCost = (LorlaRel.RENNORIX.DRAROVEL_NodeHeuristicCostEvent)System.Delegate.Remove( FOnNodeHeuristicCost, value) ;
            }
        }
        #pragma warning restore 67
        /// <summary>
        /// Estimates the remaining cost from _node to _target. The base value is distance(), which
        /// is 0 when the heuristic modifier is 0. In Adaptive mode the distance is turned into
        /// cost: distance ÷ span of the current link × link cost. For example, 1000 ÷ 100 × 20 =
        /// 200. Within the threshold of the start it is damped by √(d/threshold); d = 250 with
        /// threshold 1000 gives ×0.5. The result is then scaled by |modifier|, and a
        /// NodeHeuristicCostEvent handler can replace it.
        /// </summary>
        internal static double heuristicCost( ref SearchContext _ctx ,
                                  LorlaRel.RENNORIX.DRAROVEL_NetworkNode _node ,
                                  LorlaRel.RENNORIX.DRAROVEL_NetworkNode _target ,
                                  double _linkCost
                                ) {
            double ret_val = distance( ref _ctx, _node.Pos, _target.Pos);
            double pom;
            if ( ret_val > 0 ) {
                if ( _ctx.owner.FHeuristicMode == LorlaRel.RENNORIX.DRAROVEL_HeuristicMode.Adaptive) {
                    // _ctx.link must be the link being relaxed; computePath sets it before each
                    // call.
                    pom = distance( ref _ctx, _ctx.owner.FNetwork.GetNode( _ctx.link.NodeB ).Pos, _ctx.owner.FNetwork.GetNode( _ctx.link.NodeA ).Pos);
                    ret_val = ret_val / pom * _linkCost;
                    pom = distance( ref _ctx, _node.Pos, _ctx.owner.FStartNode.Pos);
                    if ( ( pom < _ctx.owner.FHeuristicThreshold ) && ( pom > 0 ) ) {
                        ret_val *= Math.Sqrt( pom / _ctx.owner.FHeuristicThreshold);
                    }
                }
                ret_val *= Math.Abs( _ctx.owner.FHeuristicCostModifier);
            }
            LorlaRel.RENNORIX.DRAROVEL_NodeHeuristicCostEventArgs e;
            object _tobject;
            if ( _ctx.owner.FOnNodeHeuristicCost != null ) {
                e = new LorlaRel.RENNORIX.DRAROVEL_NodeHeuristicCostEventArgs(
                _node, _target, ret_val
                ) ;
                try {
                    _ctx.owner.FOnNodeHeuristicCost(
                    _ctx.owner, e
                    ) ;
                    ret_val = e.Cost;
                }
                finally {
                    _tobject = e;
                    LorlaRel.RTL.__Global.FreeObject( ref _tobject) ;
                    e = (LorlaRel.RENNORIX.DRAROVEL_NodeHeuristicCostEventArgs)_tobject;
                }
            }
            double result = ret_val;
            return result ;
        }
        /// <summary>
        /// Measures distance according to the sign of the heuristic modifier. A positive value
        /// gives ellipsoid distance on WGS coordinates, or planar length when there is no
        /// ellipsoid. A negative value gives planar length. Zero gives 0.
        /// </summary>
        internal static double distance( ref SearchContext _ctx ,
                                  LorlaRel.RENNORIX.DRAROVEL_Point _ptg1 ,
                                  LorlaRel.RENNORIX.DRAROVEL_Point _ptg2
                                ) {
            LorlaRel.RENNORIX.DRAROVEL_Point local_wgs1;
            LorlaRel.RENNORIX.DRAROVEL_Point local_wgs2;
            double ret_val = 0;
            if ( _ctx.owner.FHeuristicCostModifier > 0 ) {
                if ( _ctx.ellps != null ) {
                    local_wgs1 = _ctx.lcs.ToWGS( _ptg1);
                    local_wgs2 = _ctx.lcs.ToWGS( _ptg2);
                    // If any converted coordinate is 1e30 or more, the distance stays 0.
                    if ( ( local_wgs1.X < 1e+30 ) && ( local_wgs1.Y < 1e+30 ) && ( local_wgs2.X < 1e+30 ) && ( local_wgs2.Y < 1e+30 ) ) {
                        ret_val = _ctx.ellps.Distance( local_wgs1, local_wgs2);
                    }
                }
                else {
                    ret_val = LorlaRel.RENNORIX.__Global.GisLineLength( _ptg1, _ptg2);
                }
            }
            else if (_ctx.owner.FHeuristicCostModifier < 0) {
                ret_val = LorlaRel.RENNORIX.__Global.GisLineLength( _ptg1, _ptg2);
            }
            return ret_val ;
        }
        /// <summary>
        /// Maps an angle in radians to a sector index for |CompassBlocks| × 2 sectors centred on
        /// multiples of 360/(2|n|). Indexes above |n| wrap to negative. With n = 4 the width is
        /// 45°: 100° gives 2, 300° gives 7 − 8 = −1, and 350° gives 8 − 8 = 0.
        /// </summary>
        internal int compassBlock( double _angle ) {
            int ret_val;
            double ang = LorlaRel.RTL.__Global.RadToDeg(_angle) ;
            if ( ang < 0 ) {
                ang = 360 + ang;
            }
            double div = 360.0 / Math.Abs( CompassBlocks * 2);
            ret_val = 0 ;
            for ( int i = 0, i_boundVar = Math.Abs( CompassBlocks * 2) ; i <= i_boundVar ; i ++ ) {
                if ( ang < div * ( i + 0.5 ) ) {
                    ret_val = i ;
                    break ;
                }
            }
            if ( ret_val > Math.Abs( CompassBlocks) ) {
                ret_val -= Math.Abs( CompassBlocks * 2);
            }
            return ret_val ;
        }
        /// <summary>
        /// Returns 0 for shapes on the network's own layer. For other shapes it returns the
        /// GEOCODESPLITTYPE attribute when it is 1, 2 or 3, and 0 for any other value.
        /// </summary>
        internal int splitType( LorlaRel.RENNORIX.DRAROVEL_Shape _shape ) {
            int splMode ;
            int ret_val = 0  ;
            if ( _shape.Layer == Layer ) {
                return ret_val ;
            }
            splMode = LorlaRel.RTL.__Global.VarToInt32(_shape.GetField( "GEOCODESPLITTYPE"));
            switch ( splMode ) {
                case 1 : ret_val = 1 ;
                break ;
                case 2 : ret_val = 2 ;
                break ;
                case 3 : ret_val = 3 ;
                break ;
            }
            return ret_val ;
        }
        /// <summary>
        /// Split types 1 and 2 scale positive costs by the GEOCODESPLITMVALUE m, clamped at 0. Type
        /// 1 uses m and type 2 uses 1 − m, so a cost of 40 with m = 0.25 gives 10 or 30. Zero and
        /// negative costs are left alone, so closed directions stay closed. Other types pass the
        /// costs through.
        /// </summary>
        internal void splitCost( LorlaRel.RENNORIX.DRAROVEL_Shape _shape ,
                         double _cost ,
                         double _revCost ,
                         out double _newCost ,
                         out double _newRevCost
                       ) {
            double mVal;
            switch ( splitType(_shape) ) {
                default : {
                    _newCost = _cost;
                    _newRevCost = _revCost;
                    break ;
                }
                case 1 : {
                    mVal = LorlaRel.RTL.__Global.VarToDouble(_shape.GetField( "GEOCODESPLITMVALUE"));
                    if ( _cost > 0 ) {
                        _newCost = _cost * Math.Max( 0, mVal);
                    }
                    else {
                        _newCost = _cost;
                    }
                    if ( _revCost > 0 ) {
                        _newRevCost = _revCost * Math.Max( 0, mVal);
                    }
                    else {
                        _newRevCost = _revCost;
                    }
                    break ;
                }
                case 2 : {
                    mVal = LorlaRel.RTL.__Global.VarToDouble(_shape.GetField( "GEOCODESPLITMVALUE"));
                    if ( _cost > 0 ) {
                        _newCost = _cost * Math.Max( 0, 1 - mVal);
                    }
                    else {
                        _newCost = _cost;
                    }
                    if ( _revCost > 0 ) {
                        _newRevCost = _revCost * Math.Max( 0, 1 - mVal);
                    }
                    else {
                        _newRevCost = _revCost;
                    }
                    break ;
                }
                case 3 : {
                    _newCost = _cost;_newRevCost = _revCost;
                    break ;
                }
            }
        }
        /// <summary>
        /// Only split type 3 changes the link type, to 255, which then uses the last cost
        /// multiplier.
        /// </summary>
        internal void splitLinkType( LorlaRel.RENNORIX.DRAROVEL_Shape _shape ,
                         int _linkType ,
                         out int _newLinkType
                       ) {
            switch ( splitType(_shape) ) {
                default : {
                    _newLinkType = _linkType;
                    break ;
                }
                case 1 : {
                    _newLinkType = _linkType;
                    break ;
                }
                case 2 : {
                    _newLinkType = _linkType;
                    break ;
                }
                case 3 : {
                    _newLinkType = 255;
                    break ;
                }
            }
        }
        /// <summary>
        /// Split types 2 and 3 set both ends to the to-level. Types 0 and 1 keep both values.
        /// </summary>
        internal void splitLevels( LorlaRel.RENNORIX.DRAROVEL_Shape _shape ,
                         sbyte _fromLevel ,
                         sbyte _toLevel ,
                         out sbyte _newFromLevel ,
                         out sbyte _newToLevel
                       ) {
            switch ( splitType(_shape) ) {
                default : {
                    _newFromLevel = _fromLevel;
                    _newToLevel = _toLevel;
                    break ;
                }
                case 1 : {
                    _newFromLevel = _fromLevel;
                    _newToLevel = _toLevel;
                    break ;
                }
                case 2 : {
                    _newFromLevel = _toLevel;
                    _newToLevel = _toLevel;
                    break ;
                }
                case 3 : {
                    _newFromLevel = _toLevel;
                    _newToLevel = _toLevel;
                    break ;
                }
            }
        }
        /// <summary>
        /// Per-search state passed by ref to the static helpers. The coordinate system and
        /// ellipsoid are fixed for one search, and link is the link currently being relaxed.
        /// </summary>
        internal struct SearchContext {
            public LorlaRel.RENNORIX.DRAROVEL_ShortestPath owner ;
            public LorlaRel.RENNORIX.DRAROVEL_CSEllipsoid ellps ;
            public LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem lcs ;
            public LorlaRel.RENNORIX.DRAROVEL_NetworkLink link ;
        }
    }
}
