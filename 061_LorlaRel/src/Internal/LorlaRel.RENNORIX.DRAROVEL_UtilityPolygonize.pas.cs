/*
 * Builds an outline polygon around the vertices of a layer or of one or two shapes. Each vertex
 * becomes a Node flagged as a candidate for both an upper and a lower chain. sortInput drops
 * adjacent duplicates and prunes the flags until topCandidate marks the upper hull and
 * borderCandidate the lower hull. makePolygonBorder emits that hull as it is. The smoothing path
 * (ConvexHull, convexShapeHull) instead has smoothInput turn the hull into a closed ring of edges
 * and split every edge longer than the tolerance through the nearest interior point, as long as
 * the new edges cross no existing edge; makePolygon then reads the ring. sortInput must run first,
 * because both later steps read the flags it sets.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

#pragma warning disable 1591

namespace Internal
{
  /// <summary>
  /// Builds outline polygons around sets of points.
  /// </summary>
   internal class UtilityPolygonize
   {
        /// <summary>
        /// Read only by polygonizeShape and convexShapeHull, and only when their _reorder argument
        /// is true, so polygon inputs can go through FixShape before their points are read. The
        /// public wrappers pass false, and a null value is checked before use.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Topology topology ;

        /// <summary>
        /// Flags the hull on the nodes in place. Afterwards topCandidate is left set only on the
        /// upper chain and borderCandidate only on the lower chain. Every scan below treats the
        /// list start and end as the two X extremes and expects points with equal X to sit next to
        /// each other, so it depends on the order that custom_sort produces.
        /// </summary>
        internal void sortInput( TList<Node> nodes ) {
          TList<Node> _nodes = nodes ;

          _nodes.Sort( new Comparison<Node>( LorlaRel.RENNORIX.__Global.custom_sort ) );

          int i, j, k, l, m, cLeft, cRight, cTop, cBottom ;
          DRAROVEL_Point     pLeft, pRight, pPoint ;
          double       dy, dx ;

          // first - remove same points
          for( i=_nodes.Count-2 ; i>=0 ; i-- )
          {
            // Walking backwards means RemoveAt(i+1) shifts only entries already visited. Only
            // neighbours are compared, so a duplicate is removed only if sorting placed it next to
            // its twin.
            if( LorlaRel.RENNORIX.__Global.GisIsSamePoint( _nodes[i].point, _nodes[i+1].point ) )
              _nodes.RemoveAt( i+1 );
          }

          // second - locate closest points
          l = 0 ;
          // Scans the run of nodes that share the first X and keeps topCandidate only on the one
          // with the largest Y; l ends at that node. Because k advances in step with j, l = k is
          // the same as l = j. Example: Y values 1, 3, 2 at indices 0..2 clear index 0 at j=1 and
          // index 2 at j=2, giving cLeft = 1.
          k = 1 ;
          for( j=1 ; j<_nodes.Count ; j++ )
          {
            if( _nodes[j].point.X == _nodes[l].point.X )
            {
              if( _nodes[j].point.Y > _nodes[l].point.Y )
              {
                _nodes[l].topCandidate = false ;
                l = k ;
              }
              else
                _nodes[j].topCandidate = false ;

              k++ ;
            }
            else
              break ;
          }
          cLeft = l ;
          // The same scan from the end of the list over the last X group. Here j always equals
          // Count-1-k, so l follows the highest point and cRight becomes its index.
          l = _nodes.Count-1 ;
          k = 1 ;
          for( j=_nodes.Count-2 ; j>=0 ; j-- )
          {
            if( _nodes[j].point.X == _nodes[l].point.X )
            {
              if( _nodes[j].point.Y > _nodes[l].point.Y )
              {
                _nodes[l].topCandidate = false ;
                l = _nodes.Count-1-k ;
              }
              else
                _nodes[j].topCandidate = false ;

              k++ ;
            }
            else
              break ;
          }
          cRight = l ;
          // These two scans repeat the pair with the comparison reversed and act on
          // borderCandidate. cTop therefore ends at the lowest point of the first X group and
          // cBottom at the lowest point of the last group, whatever the names suggest.
          l = 0 ;
          k = 1 ;
          for( j=1 ; j<_nodes.Count ; j++ )
          {
            if( _nodes[j].point.X == _nodes[l].point.X )
            {
              if( _nodes[j].point.Y < _nodes[l].point.Y )
              {
                _nodes[l].borderCandidate = false ;
                l = k ;
              }
              else
                _nodes[j].borderCandidate = false ;

              k++ ;
            }
            else
              break ;
          }
          cTop = l ;
          l = _nodes.Count-1 ;
          k = 1 ;
          for( j=_nodes.Count-2; j>=0; j-- )
          {
            if( _nodes[j].point.X == _nodes[l].point.X )
            {
              if( _nodes[j].point.Y < _nodes[l].point.Y )
              {
                _nodes[l].borderCandidate = false ;
                l = _nodes.Count-1-k ;
              }
              else
                _nodes[j].borderCandidate = false ;

              k++ ;
            }
            else
              break ;
          }
          cBottom = l ;

          // third - remove points which lie within vectors
          // upper chain: from cLeft to cRight
          i = 1 ;
          // Whole passes repeat until a pass removes nothing. Within a pass a removed node still
          // serves as the left neighbour for the next test, so one removal can expose further
          // points that only a later pass drops.
          while( i > 0 )
          {
            i = 0 ;
            j = 0 ;
            k = cLeft ;
            for ( m=k+1 ; m<=cRight ; m++ )
            {
              if( _nodes[m].topCandidate ) { j = m ; break ;}
            }
            while( j<cRight )
            {
              l = k ;
              k = j ;
              for ( m=k+1 ; m<=cRight ; m++ )
              {
                if( _nodes[m].topCandidate ) { j = m ; break ;}
              }
              pLeft  = _nodes[l].point ;
              pPoint = _nodes[k].point ;
              pRight = _nodes[j].point ;

              // When two remaining candidates stand on one vertical line, the higher one is kept.
              // This branch does not increment i, so it never forces another pass.
              if( pPoint.X == pLeft.X )
              {
                if( pPoint.Y <= pLeft.Y ) {_nodes[k].topCandidate = false;}
                else                      {_nodes[l].topCandidate = false;}
              }
              else
              {
                // dy is the slope from the left neighbour to the tested point, and dx the slope
                // from the left neighbour to the right one. With X growing left to right, dx >= dy
                // puts the point on or below that chord, so it cannot be on the upper chain.
                // Example: with left (0,0) and right (2,0), the point (1,1) gives dy=1, dx=0 and
                // stays; (1,-1) gives dy=-1 and is dropped; a collinear (1,0) gives 0>=0 and is
                // dropped as well.
                dy = (pPoint.Y-pLeft.Y)/(pPoint.X-pLeft.X) ;
                dx = (pRight.Y-pLeft.Y)/(pRight.X-pLeft.X) ;
                if( dx>=dy )
                {
                    _nodes[k].topCandidate = false ;
                    i++ ;
                }
              }
            }
          }

          // lower chain: from cTop to cBottom
          i = 1 ;
          // Mirrors the upper pass over borderCandidate from cTop to cBottom. Equal X keeps the
          // lower point, and dx <= dy drops points on or above the chord, so only the lower chain
          // stays flagged.
          while( i>0 )
          {
            i = 0 ;
            j = 0 ;
            k = cTop ;
            for ( m=k+1 ; m<=cBottom ; m++ )
            {
              if( _nodes[m].borderCandidate ) { j = m ; break ;}
            }
            while( j<cBottom )
            {
              l = k ;
              k = j ;
              for ( m=k+1 ; m<=cBottom ; m++ )
              {
                if( _nodes[m].borderCandidate ) { j = m ; break ;}
              }
              pLeft  = _nodes[l].point ;
              pPoint = _nodes[k].point ;
              pRight = _nodes[j].point ;

              if( pPoint.X == pLeft.X )
              {
                if( pPoint.Y >= pLeft.Y ) {_nodes[k].borderCandidate = false;}
                else                      {_nodes[l].borderCandidate = false;}
              }
              else
              {
                dy = (pPoint.Y-pLeft.Y)/(pPoint.X-pLeft.X) ;
                dx = (pRight.Y-pLeft.Y)/(pRight.X-pLeft.X) ;
                if( dx<=dy )
                {
                    _nodes[k].borderCandidate = false ;
                    i++ ;
                }
              }
            }
          }

          // fourth - check if we have got two edge points at last
          if( (_nodes[cLeft].point.X == _nodes[cTop].point.X ) && (_nodes[cLeft].point.Y == _nodes[cTop].point.Y ) )
            _nodes[cTop].borderCandidate = false ;

          // When the highest and lowest end of an extreme X group are the same point, its border
          // flag is cleared, as the check above does for the left end. Both consumers walk the
          // upper chain forward and then the lower chain backward, so without this the point would
          // be emitted twice or produce a zero-length edge.
          if( (_nodes[cRight].point.X == _nodes[cBottom].point.X) && (_nodes[cRight].point.Y == _nodes[cBottom].point.Y) )
            _nodes[cBottom].borderCandidate = false ;

        }

    /// <summary>
    /// Builds a closed ring of edges in the caller's edges list and then refines it inward. Nodes
    /// is a struct passed by ref, so add updates pre, i and count here between calls.
    /// </summary>
    internal void smoothInput( TList<Node> nodes, TList<Edge> edges, double tolerance ) {
            TList<int>  cloud ;
            int  i, j ;
            Edge edge1, edge2 ;
            Nodes _nodes  = new Nodes() ;
            // The nodes/_nodes pair and the edges/_edges pair are set to the same two lists, so
            // add, crossCheck and the loop below all read and write the caller's lists.
            _nodes._nodes = nodes ;
            _nodes._edges = edges ;
            int pIndex = 0 ;

            _nodes.nodes = _nodes._nodes ;
            _nodes.edges = _nodes._edges ;

            for( j=0; j<_nodes.nodes.Count; j++)
            {
              // pIndex becomes the first upper-chain node, which is cLeft after sortInput; it
              // stays 0 if no node is flagged.
              if( _nodes.nodes[j].topCandidate ) { pIndex = j ;break;}
            }

            _nodes.pre    = pIndex ;
            // for future smoothing
            _nodes.count  = 0 ;

            // Walks the upper chain left to right. Each add appends an edge from the previous
            // vertex pre to the current i.
            for( _nodes.i=pIndex+1; _nodes.i<_nodes.nodes.Count; _nodes.i++)
            {
              if( _nodes.nodes[_nodes.i].topCandidate )
              {
                // direct vector
                add( ref _nodes );
              }
            }

            // Walks the lower chain right to left. Because sortInput cleared the duplicated end
            // flags, the turn at each extreme adds no zero-length edge.
            for( _nodes.i=_nodes.nodes.Count-1 ; _nodes.i>=0 ; _nodes.i-- )
            {
              // reverse vector
              if( _nodes.nodes[_nodes.i].borderCandidate ) { add( ref _nodes ) ;}
            }

            // close polygon
            _nodes.i = pIndex ;
            // This last edge runs from the final lower-chain node back to pIndex, closing the ring
            // that makePolygon reads one edge start at a time.
            add( ref _nodes ) ;
            cloud = new TList<int>() ;
            try
            {
              i = 0 ;
              // The edge count changes while this loop runs, and i advances only when edge i stays
              // as it is. Each split flags one interior node and removes it from later clouds, so
              // the number of splits cannot exceed the number of interior nodes.
              while( i<_nodes.edges.Count )
              {
                cloud.Clear() ;
                // An edge no longer than tolerance is never split.
                if( _nodes.edges[i].len>tolerance )
                {
                  // fill with helper points
                  for( j=0; j<_nodes.nodes.Count; j++ )
                  {
                     // do not use border/topborder points here
                    if( (_nodes.nodes[j].topCandidate) || (_nodes.nodes[j].borderCandidate) ) {continue;}
                    // and only those closer to one of the ends than the edge length
                    if( (LorlaRel.RENNORIX.__Global.GisPoint2Point( _nodes.nodes[ _nodes.edges[i].beg].point, _nodes.nodes[j].point)<_nodes.edges[i].len ) ||
	              (LorlaRel.RENNORIX.__Global.GisPoint2Point( _nodes.nodes[_nodes.edges[i].end].point, _nodes.nodes[j].point)<_nodes.edges[i].len) )
                      cloud.Add( j ) ;
                  }

                  if( cloud.Count==0 ) {i++;continue;} // nothing to do

                  // vectorBegEnd is the edge direction. Dividing its outer product by the squared
                  // length (aLen) gives the a00..a11 matrix, the orthogonal projection onto the
                  // edge line through beg.
                  DRAROVEL_Point vectorBegEnd = LorlaRel.RENNORIX.__Global.GisPoint( _nodes.nodes[_nodes.edges[i].end].point.X-_nodes.nodes[_nodes.edges[i].beg].point.X,_nodes.nodes[_nodes.edges[i].end].point.Y-_nodes.nodes[_nodes.edges[i].beg].point.Y ) ;

                  double aLen = vectorBegEnd.X*vectorBegEnd.X + vectorBegEnd.Y*vectorBegEnd.Y ;

                  double a00 = (vectorBegEnd.X*vectorBegEnd.X)/aLen ;

                  double a01 = (vectorBegEnd.X*vectorBegEnd.Y)/aLen ;

                  double a10 = a01 ;

                  double a11 = (vectorBegEnd.Y*vectorBegEnd.Y)/aLen ;

                  // Starts near the largest double, so the first point that passes the range
                  // checks becomes the best one.
                  double scale = 1.7e308 ;

                  int index = -1 ;

                  for( j=0; j<cloud.Count ; j++)
                  {
                    // calculate scalar product
                    // do not judge y orientation (works better)
                    DRAROVEL_Point orgNode = _nodes.nodes[cloud[j]].point ;

                    // orgNode is moved so that beg is the origin; nvector is then its foot on the
                    // edge line and stepLen the perpendicular distance. Example: the edge
                    // (0,0)->(10,0) gives a00=1 and the other entries 0, so the point (5,2)
                    // projects to (5,0) with stepLen 2.
                    orgNode = LorlaRel.RENNORIX.__Global.GisPoint(orgNode.X-_nodes.nodes[_nodes.edges[i].beg].point.X,orgNode.Y-_nodes.nodes[_nodes.edges[i].beg].point.Y );

                    DRAROVEL_Point nvector = LorlaRel.RENNORIX.__Global.GisPoint( a00*orgNode.X + a01*orgNode.Y,a10*orgNode.X + a11*orgNode.Y ) ;

                    double stepLen = LorlaRel.RENNORIX.__Global.GisPoint2Point( orgNode, nvector ) ;

                    // Drops points whose foot lies outside the box spanned by 0 and vectorBegEnd,
                    // meaning off the segment. For the example edge, X must be in [0,10] and Y
                    // exactly 0, which the projection yields.
                    if( (nvector.X<Math.Min(0,vectorBegEnd.X)) || (nvector.X>Math.Max(0,vectorBegEnd.X)) ) {continue;}
                    if( (nvector.Y<Math.Min(0,vectorBegEnd.Y)) || (nvector.Y>Math.Max(0,vectorBegEnd.Y)) ) {continue;}
                    // Keeps the cloud point nearest the edge line; on a tie the earlier cloud
                    // entry wins.
                    if( stepLen<scale ) { index = j; scale = stepLen ;}
                  }
                  // No cloud point projects onto the segment, so the edge stays.
                  if( index<0 ) {i++;continue;} // nothing to do

                  // insert new segments
                  edge1 = new Edge() ;
                  // For the example, edge1 runs (0,0)->(5,2) and edge2 runs (5,2)->(10,0), each
                  // about 5.39 long.
                  edge1.beg = _nodes.edges[i].beg ;
                  edge1.end = cloud[index] ;
	          // len1
	          edge1.len = LorlaRel.RENNORIX.__Global.GisPoint2Point(_nodes.nodes[_nodes.edges[i].beg].point,_nodes.nodes[cloud[index]].point ) ;

                  edge2 = new Edge() ;
                  edge2.beg = cloud[index] ;
                  edge2.end = _nodes.edges[i].end ;
	          // len2
	          edge2.len = LorlaRel.RENNORIX.__Global.GisPoint2Point( _nodes.nodes[cloud[index]].point,_nodes.nodes[_nodes.edges[i].end].point);
	          // test crossing
                  if( !( crossCheck( ref _nodes, edge1)
                      && crossCheck( ref _nodes, edge2 ) ) ) {
	              // Both new edges must be free of crossings with the current ring, which still
	              // contains the edge being replaced. That edge only meets them at shared end
	              // points, which crossCheck's margins ignore. If either new edge crosses, the old
	              // edge is kept and the loop moves on.
	              edge1 = null;
	              edge2 = null;
                    i++ ;
                    continue ;
                  }

                  // Flagging the chosen node as topCandidate removes it from every later cloud, so
                  // a node is inserted at most once.
                  nodes[cloud[index]].topCandidate = true ;

                  // Inserting both edges after i and then removing i leaves them at positions i
                  // and i+1 in ring order. i is not advanced, so edge1 is tested next; with
                  // tolerance 5, both example edges (about 5.39 each) are tested for another
                  // split.
                  edges.Insert( i+1, edge1 ) ;
                  edges.Insert( i+2, edge2 ) ;

                  edges.RemoveAt( i ) ;
                  // no inc(i) - check new items
                }
                else
                  i++ ;

              }
            }
            finally { cloud = null; }

        }

    /// <summary>
    /// Emits the hull without building edges: upper-chain nodes in ascending index order, then
    /// lower-chain nodes in descending index order, all in one part. The result is only a hull if
    /// sortInput has set the flags first.
    /// </summary>
    internal LorlaRel.RENNORIX.DRAROVEL_ShapePolygon makePolygonBorder( TList<Node> nodes )
    {
      TList<Node>  _nodes = nodes ;

      DRAROVEL_ShapePolygon poly = new DRAROVEL_ShapePolygon() ;
      poly.AddPart() ;
      int i;

      for( i=0; i<_nodes.Count ; i++)
      {
        if( _nodes[i].topCandidate )
          poly.AddPoint( _nodes[i].point ) ;
      }

      for( i=_nodes.Count-1 ; i>=0; i-- )
      {
        if( _nodes[i].borderCandidate )
          poly.AddPoint( _nodes[i].point ) ;
      }

      return poly ;
    }
    /// <summary>
    /// In the ring, each edge's end is the next edge's beg. Taking every edge's beg therefore lists
    /// each ring vertex once, in order, starting at the pIndex node.
    /// </summary>
    internal LorlaRel.RENNORIX.DRAROVEL_ShapePolygon makePolygon( TList<Node> nodes, TList<Edge> edges )
    {
      TList<Node>  _nodes = nodes ;
      TList<Edge>  _edges = edges ;

      DRAROVEL_ShapePolygon poly = new DRAROVEL_ShapePolygon() ;
      poly.AddPart() ;

      int i ;

      for( i=0; i<_edges.Count; i++ )
        poly.AddPoint( _nodes[ _edges[i].beg ].point ) ;

      return poly ;
    }
    /// <summary>
    /// Polygonize a layer. Result hould be enclosed in a buffer.
    /// </summary>
    /// <param name="_layer">
    ///  point or multipoint layer to be buffered</param>
    /// <returns>
    ///  polygonized shape</returns>
    /// <remarks>
    ///  <para>
    ///   Memory consumption might be very high!
    ///  </para>
    /// </remarks>
    public LorlaRel.RENNORIX.DRAROVEL_ShapePolygon Polygonize(LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer)
    {
      // Collects every vertex of every part of every shape in the layer. Only duplicates that
      // sortInput finds next to each other are removed. The plain hull outline is returned, or
      // null when there are no points.
      LorlaRel.RENNORIX.DRAROVEL_ShapePolygon Result = null;
      try
      {
          TList<Node> nodesList     = new TList<Node>() ;
          try
          {
          Node node ;
          LorlaRel.RENNORIX.DRAROVEL_Shape shp;
          LorlaRel.RENNORIX.DRAROVEL_Point point;
          int i, j;
          foreach (LorlaRel.RENNORIX.DRAROVEL_Shape shp_loopVar in _layer.Loop())
          {
            shp = shp_loopVar;
            for (i = 0; i <= shp.GetNumParts() - 1; i++)
            {
              for (j = 0; j <= shp.GetPartSize(i) - 1; j++)
              {
                point = shp.GetPoint(i, j);

                node = new Node();
                node.point           = point;
                node.topCandidate    = true;
                node.borderCandidate = true;

                nodesList.Add( node ) ;
              }
            }
          }

          if( nodesList.Count==0 )
          {
            Result = Result;
            return Result;
          }

          sortInput( nodesList ) ;

          Result = makePolygonBorder( nodesList ) ;
          }
          finally { nodesList = null; }
      }
      finally
      { }
      return Result;
    }


    /// <summary>
    /// Intersection of array of content shapes extent, result would be
    ///  enclosed in a shape.
    /// </summary>
    /// <param name="_shp">
    ///  shape to be queried</param>
    /// <returns>
    ///  polygonized shape</returns>
    /// <remarks>
    ///  <para>
    ///   Memory consumption might be very high!
    ///  </para>
    /// </remarks>
    public LorlaRel.RENNORIX.DRAROVEL_ShapePolygon PolygonizeShape(LorlaRel.RENNORIX.DRAROVEL_Shape _shp)
    {
    return polygonizeShape(_shp, null, false);
    }

    /// <summary>
    /// Intersection of array of content shapes extent, result would be
    ///  enclosed in a shape.
    /// </summary>
    /// <param name="_shp1">
    ///  shape to be queried</param>
    /// <param name="_shp2">
    ///  shape to be queried</param>
    /// <returns>
    ///  polygonized shape</returns>
    /// <remarks>
    ///  <para>
    ///   Memory consumption might be very high!
    ///  </para>
    /// </remarks>
    public LorlaRel.RENNORIX.DRAROVEL_ShapePolygon PolygonizeShape(LorlaRel.RENNORIX.DRAROVEL_Shape _shp1, LorlaRel.RENNORIX.DRAROVEL_Shape _shp2)
    {
    return polygonizeShape(_shp1, _shp2, false);
    }

    /// <summary>
    /// Convex hull of a layer, result would be enclosed in a buffer.
    /// </summary>
    /// <param name="_layer">
    ///  point or multipoint layer to be buffered</param>
    /// <param name="_tolerance">
    ///  tolerance (vertex length in meter for eliminating
    ///  vertex values)</param>
    /// <returns>
    ///  buffered shape</returns>
    /// <remarks>
    ///  <para>
    ///   Memory consumption might be very high!
    ///  </para>
    /// </remarks>
    public LorlaRel.RENNORIX.DRAROVEL_ShapePolygon ConvexHull(LorlaRel.RENNORIX.DRAROVEL_LayerVector _layer, double _tolerance)
    {
    // cntA.Shp refers to nodesList, so checkPoint sees every node added so far and the loop skips
    // any point equal to one of them. That linear search makes collection quadratic in the number
    // of points.
    ContA cntA = new ContA();
    LorlaRel.RENNORIX.DRAROVEL_ShapePolygon Result = null;
    try
      {
          TList<Node> nodesList     = new TList<Node>() ;
          cntA.Shp = nodesList ;

          try
          {
          Node node ;
          LorlaRel.RENNORIX.DRAROVEL_Shape shp;
          LorlaRel.RENNORIX.DRAROVEL_Point point;
          int i, j;

          foreach (LorlaRel.RENNORIX.DRAROVEL_Shape shp_loopVar in _layer.Loop())
          {
            shp = shp_loopVar;
            for (i = 0; i <= shp.GetNumParts() - 1; i++)
            {
              for (j = 0; j <= shp.GetPartSize(i) - 1; j++)
              {
                point = shp.GetPoint(i, j);
                cntA.point = point;

                if( checkPoint( ref cntA ) )
                  continue;

                node = new Node();
                node.point           = point;
                node.topCandidate    = true;
                node.borderCandidate = true;
                nodesList.Add( node ) ;
              }
            }
          }

          if( nodesList.Count==0 )
          {
            Result = Result;
            return Result;
          }

          sortInput( nodesList) ;

          TList<Edge> edgesList        =  new TList<Edge>();

          try
          {
          // smoothInput fills edgesList using the flags set by sortInput, and makePolygon reads
          // the vertices back from edgesList, so these three calls must stay in this order.
          smoothInput(nodesList, edgesList, _tolerance ) ;

          Result = makePolygon( nodesList, edgesList );
          }
          finally { edgesList = null; }
          }
          finally { nodesList = null; }
      }
      finally
      {
      }
      return Result;
    }


    /// <summary>
    /// Convex hull of array of shapes, result would be enclosed in a
    ///  shape.
    /// </summary>
    /// <param name="_shp">
    ///  shape to be queried</param>
    /// <param name="_tolerance">
    ///  tolerance (vertex length in meter for eliminating vertex
    ///  values)</param>
    /// <returns>
    ///  buffered shape</returns>
    /// <remarks>
    ///  <para>
    ///   Memory consumption might be very high!
    ///  </para>
    /// </remarks>
    public LorlaRel.RENNORIX.DRAROVEL_ShapePolygon ConvexShapeHull(LorlaRel.RENNORIX.DRAROVEL_Shape _shp, double _tolerance)
    {
    return convexShapeHull(_shp, null, _tolerance, false);
    }

    /// <summary>
    /// Convex hull of array of shapes, result would be enclosed in a
    ///  shape.
    /// </summary>
    /// <param name="_shp1">
    ///  shape to be queried</param>
    /// <param name="_shp2">
    ///  shape to be queried</param>
    /// <param name="_tolerance">
    ///  tolerance (vertex length in meter for eliminating vertex
    ///  values)</param>
    /// <returns>
    ///  buffered shape</returns>
    /// <remarks>
    ///  <para>
    ///   Memory consumption might be very high!
    ///  </para>
    /// </remarks>
    public LorlaRel.RENNORIX.DRAROVEL_ShapePolygon ConvexShapeHull(LorlaRel.RENNORIX.DRAROVEL_Shape _shp1, LorlaRel.RENNORIX.DRAROVEL_Shape _shp2, double _tolerance)

    {
    return convexShapeHull(_shp1, _shp2, _tolerance, false);
    }

    /// <summary>
    /// The public overloads pass _reorder as false. When it is true and topology is set, polygon
    /// inputs are first passed to topology.FixShape. _shp1 is dereferenced without a check; _shp2
    /// may be null and is then skipped.
    /// </summary>
    public DRAROVEL_ShapePolygon polygonizeShape(DRAROVEL_Shape _shp1, DRAROVEL_Shape _shp2, bool _reorder)
    {
      DRAROVEL_ShapePolygon Result = null;
      try
      {
          // add all points
        TList<Node> contentL = new TList<Node>() ;
        try
        {
          Node node ;
          DRAROVEL_Point point ;
          int i, j ;

          if( _shp1.ShapeType==LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon )
          {
            if( _reorder && (topology != null) )
              topology.FixShape( _shp1 ) ;
          }

          for(  i=0; i<_shp1.GetNumParts() ; i++ )
          {
            for(  j=0; j<_shp1.GetPartSize(i); j++ )
            {
              point = _shp1.GetPoint( i, j ) ;

              node                    = new Node() ;
              node.point              = point ;
              node.topCandidate       = true ;
              node.borderCandidate    = true ;

              contentL.Add( node ) ;
            }
        }

        if( _shp2!=null ) {
          if( _shp2.ShapeType==LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon )
          {
            if( _reorder && (topology != null) )
              topology.FixShape( _shp2 ) ;
          }

          for(  i=0; i<_shp2.GetNumParts() ; i++ )
          {
            for(  j=0; j<_shp2.GetPartSize(i); j++ )
          {
              point = _shp2.GetPoint( i, j ) ;

              node                    = new Node() ;
              node.point              = point ;
              node.topCandidate       = true ;
              node.borderCandidate    = true ;

              contentL.Add( node ) ;
            }
          }
        }

          // Returns null when neither shape yields a vertex.
          if( contentL.Count==0 )
          {
            Result = Result ;
            return Result ;
          }

        sortInput( contentL ) ;

        Result = makePolygonBorder( contentL ) ;

        }
        finally
        {
          contentL = null;
        }
      }
      finally
      { }
      return Result ;
    }

    /// <summary>
    /// Collects points the same way polygonizeShape does. Unlike ConvexHull, it does not call
    /// checkPoint, so only duplicates that end up adjacent after sorting are removed before
    /// smoothing with _tolerance.
    /// </summary>
    public DRAROVEL_ShapePolygon convexShapeHull(DRAROVEL_Shape _shp1, DRAROVEL_Shape _shp2, double _tolerance, bool _reorder)    
    {
      DRAROVEL_ShapePolygon Result   = null;
      try
      {
        Node node;
        DRAROVEL_Point point;
        int i, j;

        TList<Node> NodesList     = new TList<Node>();

        try{
        // the first shape
        if( _shp1.ShapeType==LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon )
        {
          if( _reorder && (topology != null) )
            topology.FixShape( _shp1 ) ;
        }

        for (i = 0; i <= _shp1.GetNumParts() - 1; i++)
        {
          for (j = 0; j <= _shp1.GetPartSize(i) - 1; j++)
        {
            point = _shp1.GetPoint(i, j);

            node                 = new Node() ;
          node.point           = point;
            node.topCandidate    = true ;
            node.borderCandidate = true ;

              NodesList.Add(node) ;
            }
          }

          if( _shp2!=null ) {
          // if available - the second shape
          if( _shp2.ShapeType==LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon )
          {
            if( _reorder && (topology != null) )
              topology.FixShape( _shp2 ) ;
          }

          for (i = 0; i <= _shp2.GetNumParts() - 1; i++)
          {
            for (j = 0; j <= _shp2.GetPartSize(i) - 1; j++)
            {
              point = _shp2.GetPoint(i, j);

              node                 = new Node() ;
              node.point           = point;
              node.topCandidate    = true ;
              node.borderCandidate = true ;

              NodesList.Add(node);
            }
          }
        }

          if( NodesList.Count==0 )
          {
            Result = Result ;
            return Result ;
          }

        sortInput( NodesList ) ;

        TList<Edge> EdgesList  = new TList<Edge>();

        try{
        smoothInput( NodesList, EdgesList, _tolerance ) ;

        Result = makePolygon( NodesList, EdgesList ) ;
        }
        finally { EdgesList = null; }
        }
        finally { NodesList = null; }
      }
      finally
      {
      }
      return Result ;
    }
    /// <summary>
    /// Appends an edge from pre to i with the distance between their points, then makes i the new
    /// pre. Successive calls therefore chain edges end to beg, and count records how many were
    /// added.
    /// </summary>
    internal static void add(ref Nodes _nodes) {
      _nodes.edge              = new Edge();
      _nodes.edge.beg          = _nodes.pre;
      _nodes.edge.end          = _nodes.i;
      _nodes.edge.len          = LorlaRel.RENNORIX.__Global.GisPoint2Point( _nodes.nodes[_nodes.pre].point,_nodes.nodes[_nodes.i].point ) ;
      _nodes.edges.Add(_nodes.edge);
      _nodes.pre               = _nodes.i;
      _nodes.count             = _nodes.count+1;

    }
    /// <summary>
    /// Returns false as soon as _edge properly crosses any edge in _edges, and true otherwise. With
    /// p the start of _edge, d its direction, q the other edge's start and e its direction, v is
    /// the cross product d×e. a is the position along _edge and b the position along the other edge
    /// where p + a·d = q + b·e.
    /// </summary>
    internal static bool crossCheck(ref Nodes _nodes, Edge _edge) {
      bool result = false;
      DRAROVEL_Point beg;
      DRAROVEL_Point seg_beg;
      DRAROVEL_Point seg_end;
      DRAROVEL_Point vec_beg;
      DRAROVEL_Point vec_end;
      double v;
      int i;
      double a;
      double b;

      beg = _nodes._nodes[_edge.beg].point ;
      seg_end = _nodes._nodes[_edge.end].point;

      seg_end         = LorlaRel.RENNORIX.__Global.GisPoint( seg_end.X-beg.X,seg_end.Y-beg.Y ) ;

      int stop = _nodes._edges.Count-1;
      for( i=0; i<= stop ; i++)
      {
        seg_beg = _nodes._nodes[_nodes._edges[i].beg].point ;

        vec_end          = _nodes._nodes[_nodes._edges[i].end].point;
	vec_end            = LorlaRel.RENNORIX.__Global.GisPoint( vec_end.X-seg_beg.X,vec_end.Y-seg_beg.Y ) ;

        v = seg_end.X*vec_end.Y-vec_end.X*seg_end.Y;

	// Parallel and collinear pairs are skipped, so two edges overlapping along one line are not
	// reported as crossing.
	if( Math.Abs(v)<0.000000000001 ) { continue ;} // parallel

        vec_beg           = LorlaRel.RENNORIX.__Global.GisPoint( beg.X-seg_beg.X,beg.Y-seg_beg.Y ) ;

        a = (vec_beg.Y*vec_end.X-vec_end.Y*vec_beg.X )/v;
        b = (vec_beg.Y*seg_end.X-seg_end.Y*vec_beg.X )/v;

        // A hit counts only when it lies strictly inside both edges, at least 0.1% of their length
        // away from either end. Edges that share an end point, as ring neighbours do, therefore
        // never count. Example: a = 0.5 with b = 0.5 is a crossing; a = 0, meeting at the start,
        // is not.
        if( (a>(0.001)) && (a<(0.999))
	  &&(b>(0.001)) && (b<(0.999)) ) { return result ;} // cross
	// for 0...1 - error - < and > required
      }

      result = true ;

      return result;
    }
    /// <summary>
    /// Returns true when _cntA.point matches, by GisIsSamePoint, any node already in _cntA.Shp. An
    /// empty list returns false.
    /// </summary>
    internal static bool checkPoint(ref ContA _cntA) {
      int i;
      bool result = true;
      int stop = _cntA.Shp.Count-1;
      for ( i=0; i<=stop; i++)
      {
        if( LorlaRel.RENNORIX.__Global.GisIsSamePoint( _cntA.point, _cntA.Shp[i].point ) )
          return result ;
      }

      result = false ;

      return result;
    }
    /// <summary>
    /// Shared state for smoothInput and its helpers. pre is the index of the last ring vertex, i is
    /// the node being appended and edge is the most recently created edge. Both list pairs hold the
    /// same lists.
    /// </summary>
    internal struct Nodes
    {
      public Edge edge;
      public int  pre;
      public int  i;
      public TList<Node>     nodes;
      public TList<Edge>     edges;
      public int count;
      public TList<Node> _nodes;
      public TList<Edge> _edges;
    }

    /// <summary>
    /// Bundles checkPoint's arguments: the node list to search and the point being tested.
    /// </summary>
    internal struct ContA
    {
      public TList<Node> Shp;
      public DRAROVEL_Point point;
    }
    }
  }
