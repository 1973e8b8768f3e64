namespace Internal {
	using System;

	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;


		/// <summary>
		/// Outer boundary utilities for point sets.
		/// </summary>
		internal class DRAROVEL_TriangleUtils {
			
			/// <summary>
			/// Auxiliary structure used by AddOuterFrame; similar to DRAROVEL_Edge.
			/// </summary>
			internal struct FrameContext {
				public BoundaryEdge he;
				public int ip;
				public int i;
				public TList<BoundaryNode> lap;
				public TList<BoundaryEdge> lhe;
				public int cnt;
				public TList<BoundaryNode> _nodes;
				public TList<BoundaryEdge> _edges;
			} // FrameContext

			/// <summary>
			/// Auxiliary structure used by PointExists.
			/// </summary>
			internal struct PointContext {
				public TList<BoundaryNode> lap;
				public DRAROVEL_Point pt;
			} // PointContext

			public DRAROVEL_Topology Topology;

			private static void FreeObject( object _obj ) {
				LorlaRel.RTL.__Global.FreeObject( ref _obj );
			} // FreeObject

			internal void SortOuterBounds(TList<BoundaryNode> _nodes) {
				TList<BoundaryNode> nodes = _nodes;
				int minp, max1p, min1p;
				int node1, node2, node6;
				int changes;
				int i;
				int maxi, mini;
				DRAROVEL_Point pt1, pt2, pt3;
				double a1, a2;
				
				nodes.Sort( LorlaRel.RENNORIX.__Global.Rs );
				for (i = nodes.Count - 2; i >= 0 ; --i) {
					// Sorting is assumed to put coincident points next to each other, so comparing
					// neighbours is enough to drop duplicates. Walking backwards keeps the indices
					// still to visit valid after RemoveAt. Without this step, zero-length edges
					// would appear later.
					if ( LorlaRel.RENNORIX.__Global.GisIsSamePoint( nodes[ i ].utET, nodes[ i + 1 ].utET ) )
							nodes.RemoveAt( i + 1 );
				}

				// Among the leading points that share the smallest X, only the one with the
				// largest Y keeps CtE9. Its index becomes the start of the CtE9 chain. mini
				// advances in step with i, so minp = mini points at the current node.
				minp = 0;
				mini = 1;
				for ( i = 1; i < nodes.Count; i++ ) {
					if ( nodes[ i ].utET.X == nodes[ minp ].utET.X ) {
						if ( nodes[ i ].utET.Y > nodes[ minp ].utET.Y ) {
							nodes[ minp ].CtE9 = false;
							minp = mini;
						} else
							nodes[ i ].CtE9 = false;
						mini++;
					}
					else
						break;
				}
				min1p = minp;
				
				// Same as above at the right end: among the trailing points with equal X, the
				// highest keeps CtE9 and its index ends the chain.
				minp = nodes.Count - 1;
				mini = 1;
				for ( i = nodes.Count - 2; i >= 0; i-- ) {
					if ( nodes[ i ].utET.X == nodes[ minp ].utET.X ) {
						if ( nodes[ i ].utET.Y > nodes[ minp ].utET.Y ) {
							nodes[ minp ].CtE9 = false;
							minp = nodes.Count - 1 - mini;
						} else
							nodes[ i ].CtE9 = false;
						mini++;
					}
					else
						break;
				}
				max1p = minp;

				// Mirror of the left-end pass for StEM: among equal-X leading points, the lowest
				// keeps the flag.
				minp = 0;
				mini = 1;
				for ( i=1; i < nodes.Count; i++ ) {
					if ( nodes[ i ].utET.X == nodes[ minp ].utET.X ) {
						if ( nodes[ i ].utET.Y < nodes[ minp ].utET.Y ) {
							nodes[ minp ].StEM = false;
							minp = mini;
						} else
							nodes[ i ].StEM = false;
						mini++;
					}
					else
						break;
				}
				mini = minp;
				
				// Mirror of the right-end pass for StEM: the lowest trailing point ends the StEM
				// chain.
				minp = nodes.Count - 1;
				maxi = 1;
				for ( i = nodes.Count - 2; i >= 0; i-- ) {
					if ( nodes[ i ].utET.X == nodes[ minp ].utET.X ) {
						if ( nodes[ i ].utET.Y < nodes[ minp ].utET.Y ) {
							nodes[ minp ].StEM = false;
							minp = nodes.Count - 1 - maxi;
						} else
														nodes[ i ].StEM = false;
						maxi++;
					}
					else
						break;
				}
				maxi = minp;

				// Repeats until a full sweep clears nothing, because removing a node can make its
				// former neighbour non-convex. Each sweep walks consecutive CtE9 nodes as triples
				// (node2, node1, node6).
				changes = 1;
				while ( changes > 0 ) {
					changes = 0;
					node6 = 0;
					node1 = min1p;
					for ( i = node1 + 1; i <= max1p; i++ ) {
						if ( nodes[ i ].CtE9 ) {
							node6 = i;
							break;
						}
					}
					
					while ( node6 < max1p ) {
						node2 = node1;
						node1 = node6;
						for ( i = node1 + 1; i <= max1p; i++ ) {
							if ( nodes[ i ].CtE9 ) {
								node6 = i;
								break;
							}
						}
						pt1 = nodes[ node2 ].utET;
						pt2 = nodes[ node1 ].utET;
						pt3 = nodes[ node6 ].utET;

						// A vertical step cannot use slopes; the lower of the two points loses
						// CtE9 instead. This branch does not count as a change.
						if ( pt2.X == pt1.X ) {
							if ( pt2.Y <= pt1.Y )
								nodes[ node1 ].CtE9 = false;
							else
								nodes[ node2 ].CtE9 = false;
						}
						else {
							// node1 is dropped when the slope from node2 to node6 is at least the
							// slope from node2 to node1, i.e. node1 is on or below the chord.
							// Example: (0,0), (1,1), (2,3) give a1 = 1 and a2 = 1.5, so (1,1) is
							// cleared.
							a1 = ( pt2.Y - pt1.Y ) / ( pt2.X - pt1.X );
							a2 = ( pt3.Y - pt1.Y ) / ( pt3.X - pt1.X );
							if ( a2 >= a1 ) { // Not convex
								nodes[ node1 ].CtE9 = false;
								changes++;
							}
						}
					}
				}

				// Same elimination for the StEM chain with the comparison reversed, keeping nodes
				// on or below the chord so the lower boundary remains.
				changes = 1;
				while ( changes > 0 ) {
					changes = 0;
					node6 = 0;
					node1 = mini;
					for ( i = node1 + 1; i <= maxi; i++ ) {
						if ( nodes[ i ].StEM ) {
							node6 = i;
							break;
						}
					}
					
					while ( node6 < maxi ) {
						node2 = node1;
						node1 = node6;
						for ( i = node1 + 1; i <= maxi; i++ ) {
							if ( nodes[ i ].StEM ) {
								node6 = i;
								break;
							}
						}
						pt1 = nodes[ node2 ].utET;
						pt2 = nodes[ node1 ].utET;
						pt3 = nodes[ node6 ].utET;

						if ( pt2.X == pt1.X ) {
							if ( pt2.Y >= pt1.Y ) 
								nodes[ node1 ].StEM = false;
							else
								nodes[ node2 ].StEM = false;
						}
						else {
							a1 = ( pt2.Y - pt1.Y ) / ( pt2.X - pt1.X );
							a2 = ( pt3.Y - pt1.Y ) / ( pt3.X - pt1.X );
							if ( a2 <= a1 ) { // Not concave
								nodes[ node1 ].StEM = false;
								changes++;
							}
						}
					}
				}

				// When a StEM end point is the same point as the CtE9 end point, its StEM flag is
				// cleared. ExportPolygon walks both chains, and without this the point would be
				// emitted twice.
				if ( ( nodes[ min1p ].utET.X == nodes[ mini ].utET.X ) && 
					( nodes[ min1p ].utET.Y == nodes[ mini ].utET.Y ) )
						nodes[ mini ].StEM = false;
				if ( ( nodes[ max1p ].utET.X == nodes[ maxi ].utET.X ) && 
					( nodes[ max1p ].utET.Y == nodes[ maxi ].utET.Y ) )
						nodes[ maxi ].StEM = false;
			} // SortOuterBounds
			
			/// <summary>
			/// Builds a closed ring of edges from the two chains, then splits any edge longer than
			/// _gap at a nearby interior point. The ring goes left to right along CtE9 nodes, right
			/// to left along StEM nodes, and finally back to the start node.
			/// </summary>
			internal void AddOuterFrame( TList<BoundaryNode> _nodes, TList<BoundaryEdge> _edges, double _gap) {
				FrameContext st;
				TList<int> nl;
				BoundaryEdge e, ne;
				DRAROVEL_Point pi, pj, pt;
				DRAROVEL_Point node1ToNode2;
				DRAROVEL_Point intersection;
				double a, b, c, d, len2, dist, mindist;
				int pi_node2;
				int i2;
				
				st = new FrameContext();
				st._nodes = _nodes;
				st._edges = _edges;

			  	// Compute start point, i.e. first point of the upper bound
				pi_node2 = 0;
				st.lap = st._nodes;
				st.lhe = st._edges;
				for ( st.i = 0; st.i <= st.lap.Count - 1; st.i++ ) {
					if ( st.lap[ st.i ].CtE9) {
						pi_node2 = st.i;
						break;
					}
				}

				// Add nodes for convex hull
				st.ip = pi_node2;
				st.cnt = 0;
				for ( st.i = st.ip + 1; st.i <= st.lap.Count - 1; st.i++ ) {
					if (st.lap[ st.i ].CtE9)
						AddEdge( ref st );
				}

				for ( st.i = st.lap.Count - 1; st.i >= 0; st.i-- ) {
					if (st.lap[ st.i ].StEM)
						AddEdge( ref st );
				}

				// Closes the ring with an edge from the last added node back to the start node.
				st.i = pi_node2;
				AddEdge( ref st );
										
				nl = new TList<int>();
				try {
					// st.i advances only when an edge is kept. After a split, the first new half
					// sits at st.i and is examined again, so a long edge can be cut several times.
					for (st.i = 0; st.i < (st.lhe.Count); ) {
						nl.Clear();
						if(st.lhe[st.i].GtE7 > _gap) {
							pi = st.lap[ st.lhe[ st.i ].HtEH ].utET;
							pj = st.lap[ st.lhe[ st.i ].etEp ].utET;
							
							// find all inner nodes near the edge
							for ( i2 = 0; i2 <= st.lap.Count - 1; i2++ ) {
								// Candidates are nodes outside both chains that lie closer to
								// either end than the edge is long.
								if ( !( st.lap[ i2 ].CtE9 || st.lap[ i2 ].StEM )
								  && ( ( LorlaRel.RENNORIX.__Global.GisPoint2Point( st.lap[ i2 ].utET, pi ) < st.lhe[ st.i ].GtE7 )
								    || ( LorlaRel.RENNORIX.__Global.GisPoint2Point( st.lap[ i2 ].utET, pj ) < st.lhe[ st.i ].GtE7 ) ) ) {
									nl.Add( i2 );
								}
							}

							if (nl.Count == 0 ) {
							// no such point
								st.i++;
								continue;
							}					

							node1ToNode2 = LorlaRel.RENNORIX.__Global.GisPoint( pj.X - pi.X, pj.Y - pi.Y );

							// a, b, c, d form the matrix that projects a vector onto the edge
							// direction. Example: for an edge (0,0)-(4,0) and a point (1,2), a = 1
							// and b = d = 0, so the projection is (1,0) at distance 2. len2 is
							// non-zero because coincident points were removed in SortOuterBounds.
							len2 = node1ToNode2.X * node1ToNode2.X + node1ToNode2.Y * node1ToNode2.Y;
							a = ( node1ToNode2.X * node1ToNode2.X ) / len2;
							b = ( node1ToNode2.X * node1ToNode2.Y ) / len2;
							c = b;
							d = ( node1ToNode2.Y * node1ToNode2.Y ) / len2;

							// find the intersection with the shortest distance
							mindist = 1.7e+308;
							i2 = -1;
							for ( int ii = 0; ii <= nl.Count - 1; ii++ ) {
								pt = st.lap[ nl[ ii ] ].utET;
								pt = LorlaRel.RENNORIX.__Global.GisPoint( pt.X - pi.X, pt.Y - pi.Y );
							    intersection = LorlaRel.RENNORIX.__Global.GisPoint( a * pt.X + b * pt.Y, c * pt.X + d * pt.Y );
							    dist = LorlaRel.RENNORIX.__Global.GisPoint2Point( pt, intersection );
							    // Projections falling outside the edge's bounding box are ignored,
							    // so only points that lie beside the segment can split it.
							    if ( ( intersection.X < LorlaRel.RTL.__Global.Min(0d, node1ToNode2.X) ) 
								  || ( intersection.X > LorlaRel.RTL.__Global.Max(0d, node1ToNode2.X) )
							      || ( intersection.Y < LorlaRel.RTL.__Global.Min(0d, node1ToNode2.Y) )
								  || ( intersection.Y > LorlaRel.RTL.__Global.Max(0d, node1ToNode2.Y) ) )
									continue;
								if ( dist < mindist ) {
									i2 = ii;
									mindist = dist;
								}
							}
							if ( i2 < 0 ) {
								st.i++;
								continue;
							}
							
							e = new BoundaryEdge();
							e.HtEH = st.lhe[ st.i ].HtEH;
							e.etEp = nl[ i2 ];
							e.GtE7 = LorlaRel.RENNORIX.__Global.GisPoint2Point( st.lap[ st.lhe[ st.i ].HtEH ].utET, st.lap[ nl[ i2 ] ].utET );

							ne = new BoundaryEdge();
							ne.HtEH = nl[ i2 ];
							ne.etEp = st.lhe[ st.i ].etEp;
							ne.GtE7 = LorlaRel.RENNORIX.__Global.GisPoint2Point( st.lap[ nl[ i2 ] ].utET, st.lap[ st.lhe[ st.i ].etEp ].utET );
							
							// A split is rejected if either new edge crosses an existing ring
							// edge, which keeps the ring non-self-intersecting.
							if ( !TestEdge( ref st, e ) || !TestEdge( ref st, ne ) ) {
								FreeObject(e);
								FreeObject(ne);
								st.i++;
								continue;
							}				
							
							// Setting CtE9 takes the node out of the candidate test, so one point
							// is never inserted twice.
							st.lap[ nl[ i2 ] ].CtE9 = true;
							// Both halves go in after the old edge before it is removed, which
							// preserves the ring order.
							st.lhe.Insert( st.i + 1, e );
							st.lhe.Insert( st.i + 2, ne );
							st.lhe.RemoveAt( st.i );
						}
						else
							st.i++;
					}
				}
				finally {
					FreeObject(nl);
				};
			} // AddOuterFrame

			/// <summary>
			/// Emits CtE9 nodes in index order and then StEM nodes in reverse order. This traces
			/// the upper chain forward and the lower chain back, giving one closed outline.
			/// </summary>
			internal DRAROVEL_ShapePolygon ExportPolygon( TList<BoundaryNode> _nodes ) {
				TList<BoundaryNode> nodes = _nodes;
				DRAROVEL_ShapePolygon proc;
				int i;

				proc = new DRAROVEL_ShapePolygon();
				proc.AddPart();
				
				for ( i = 0; i <= nodes.Count - 1; i++ ) {
					if ( !nodes[ i ].CtE9 )
						continue;
					proc.AddPoint( nodes[ i ].utET );
				}
				for ( i = nodes.Count - 1; i >= 0; i-- ) {
					if ( !nodes[ i ].StEM )
						continue;
					proc.AddPoint( nodes[ i ].utET );
				}

				return proc;
			} // ExportPolygon

			/// <summary>
			/// Each edge contributes its start node only. The ring is closed, so every end node is
			/// the start of the next edge.
			/// </summary>
			internal DRAROVEL_ShapePolygon ExportPolygonWithHoles( TList<BoundaryNode> _nodes, TList<BoundaryEdge> _edges) {
				TList<BoundaryNode> nodes = _nodes;
				TList<BoundaryEdge> edges = _edges;
				DRAROVEL_ShapePolygon proc;

				int i;
			  	// Export as polygon
				proc = new DRAROVEL_ShapePolygon();
				proc.AddPart();

				for (i = 0; i < (edges.Count); i++ ) 
					proc.AddPoint( nodes[ edges[ i ].HtEH ].utET );  
				
				return proc;
			} // ExportPolygonWithHoles

			/// <summary>
			/// Appends an edge from st.ip to st.i and makes st.i the new previous node. Callers
			/// therefore have to set st.ip before the first call.
			/// </summary>
			internal static void AddEdge( ref
				DRAROVEL_TriangleUtils.FrameContext st
			) {
				st.he = new BoundaryEdge();
				st.he.HtEH = st.ip;
				st.he.etEp = st.i;

				st.he.GtE7 = LorlaRel.RENNORIX.__Global.GisPoint2Point( st.lap[ st.ip ].utET, st.lap[ st.i ].utET );
				st.lhe.Add(st.he);
		   
				st.ip = st.i;
			  
				st.cnt++;
			} // AddEdge

			/// <summary>
			/// Returns false when e properly crosses any edge in _edges. r1 and r2 are the
			/// parametric positions of the crossing on each segment. Values within 0.001 of either
			/// end are not counted, so edges sharing an end node pass the test. Near-parallel
			/// pairs, with |den| &lt; 1e-12, are skipped.
			/// </summary>
			internal static bool TestEdge( ref
				DRAROVEL_TriangleUtils.FrameContext st,
				BoundaryEdge e
			) {
				DRAROVEL_Point ip, ip2, pi, pi2, pj;
				double den, r1, r2;
				int idx;
				bool proc = false;

				ip = st._nodes[ e.HtEH ].utET;
				ip2 = st._nodes[ e.etEp ].utET;
				ip2 = LorlaRel.RENNORIX.__Global.GisPoint(ip2.X - ip.X, ip2.Y - ip.Y);

				for ( idx = 0; idx <= st._edges.Count - 1; idx++ ) {
					pi = st._nodes[ st._edges[ idx ].HtEH ].utET;
					pi2 = st._nodes[ st._edges[ idx ].etEp ].utET;
					pi2 = LorlaRel.RENNORIX.__Global.GisPoint(pi2.X - pi.X, pi2.Y - pi.Y);
					den = ip2.X * pi2.Y - pi2.X * ip2.Y;
					if ( LorlaRel.RTL.__Global.Abs( den ) < 1e-12 )
						continue;
					pj = LorlaRel.RENNORIX.__Global.GisPoint(ip.X - pi.X, ip.Y - pi.Y);
					r1 = ( pj.Y * pi2.X - pj.X * pi2.Y ) / den;
					r2 = ( pj.Y * ip2.X - pj.X * ip2.Y ) / den;

					if ( r1 > 0.001 && r1 < 0.999 && r2 > 0.001 && r2 < 0.999 )
						return proc;					
				}

				proc = true;
				return proc;
			} // TestEdge

			/// <summary>
			/// Linear scan, so collecting points from a layer costs O(n²) in the number of distinct
			/// points.
			/// </summary>
			internal static bool PointExists(ref
				DRAROVEL_TriangleUtils.PointContext st
			) {
				int i;
				bool proc = true;

				for ( i = 0; i <= st.lap.Count - 1; i++ ) {
					if ( LorlaRel.RENNORIX.__Global.GisIsSamePoint( st.pt, st.lap[ i ].utET ) )
						return proc;
				}
				proc = false;

				return proc;
			} // PointExists

			/// <summary>
			/// Build the convex outer boundary of all points of a layer.
			/// </summary>
			/// <param name="_layer">input layer</param>
			/// <returns>polygon of the outer boundary; null if the layer has no points</returns>
			public DRAROVEL_ShapePolygon ConvexHull( DRAROVEL_LayerVector _layer ) {
				DRAROVEL_TriangleUtils ta = this;
				DRAROVEL_LayerVectorEnumerator en;
				DRAROVEL_ShapePolygon proc = null;
				TList<BoundaryNode> mpaLP;
				BoundaryNode np;
				DRAROVEL_Shape shp;
				DRAROVEL_Point pt;
				int k, j;
				int klp, jlp;

				mpaLP = new TList<BoundaryNode>();
				try {
					en = _layer.Loop().GetEnumerator();
					try {
						while (en.MoveNext()) {
							shp = en.GetCurrent();
							klp = shp.GetNumParts() - 1;
							for ( k = 0; k <= klp; k++ ) {
								jlp = shp.GetPartSize( k ) - 1;
								for ( j = 0; j <= jlp; j++ ) {
									pt = shp.GetPoint( k, j );
									np = new BoundaryNode();
									np.utET = pt;
									np.CtE9 = true;
									np.StEM = true;
									mpaLP.Add(np);
								} // for j
							} // for k
						} // foreach shp
					}
					finally {
						FreeObject(en);
					};

					// An empty layer yields null rather than an empty polygon.
					if ( mpaLP.Count == 0 )
						return proc;

					ta.SortOuterBounds( mpaLP );
					proc = ta.ExportPolygon( mpaLP );
				}
				finally {
					FreeObject(mpaLP);
				};

				return proc;
			} // ConvexHull

			/// <summary>
			/// Build the convex outer boundary of the points of a shape.
			/// </summary>
			/// <param name="_shape">shape to be processed</param>
			/// <returns>new polygon of the outer boundary</returns>
			public DRAROVEL_ShapePolygon ConvexHull( DRAROVEL_Shape _shape ) {
				DRAROVEL_TriangleUtils ta = this;
				DRAROVEL_ShapePolygon proc;

				// Same as the two-shape overload with no second shape and no fixing.
				proc = ta.ConvexHull( _shape, null, false );

				return proc;
			} // ConvexHull

			/// <summary>
			/// Build the convex outer boundary of the points of two shapes.
			/// </summary>
			/// <param name="_shape">shape to be processed</param>
			/// <param name="_shape2">shape to be processed</param>
			/// <returns>new polygon of the outer boundary</returns>
			public DRAROVEL_ShapePolygon ConvexHull( DRAROVEL_Shape _shape, DRAROVEL_Shape _shape2) {
				DRAROVEL_TriangleUtils ta = this;
				DRAROVEL_ShapePolygon proc;

				proc = ta.ConvexHull( _shape, _shape2, false );

				return proc;
			} // ConvexHull

			/// <summary>
			/// Build the convex outer boundary of the points of two shapes.
			/// </summary>
			/// <param name="_shape">shape to be processed</param>
			/// <param name="_shape2">shape to be processed</param>
			/// <param name="fix">if true then DRAROVEL_Topology.FixShape will be called for polygons</param>
			/// <returns>new polygon of the outer boundary</returns>
			public DRAROVEL_ShapePolygon ConvexHull( DRAROVEL_Shape _shape, DRAROVEL_Shape _shape2, bool fix ) {
				DRAROVEL_TriangleUtils ta = this;
				DRAROVEL_ShapePolygon proc;
				TList<BoundaryNode> mpaLP;
				BoundaryNode np;
				DRAROVEL_Point pt;
				int k, j;
				int klp, jlp;

				proc = null;
				mpaLP = new TList<BoundaryNode>();
				try {
					// FixShape runs only when fix is requested, the shape is a polygon and
					// Topology is set; otherwise the points are read exactly as stored.
					if ( ( _shape.ShapeType == DRAROVEL_ShapeType.Polygon ) && fix )
						if (Topology != null)
							Topology.FixShape(_shape);
					klp = _shape.GetNumParts() - 1;
					for ( k = 0; k <= klp; k++ ) {
						jlp = _shape.GetPartSize( k ) - 1;
						for ( j = 0; j <= jlp; j++ ) {
							pt = _shape.GetPoint( k, j );
							np = new BoundaryNode();
					
							np.utET = pt;
							np.CtE9 = true;
							np.StEM = true;
							mpaLP.Add( np );
						} // for j
					} // for k

					// A null second shape is allowed; only _shape is then used.
					if ( _shape2 != null ) {
						if ( ( _shape2.ShapeType == DRAROVEL_ShapeType.Polygon ) && fix)
							if (Topology != null)
								Topology.FixShape(_shape2);
						klp = _shape2.GetNumParts() - 1;
						for ( k = 0; k <= klp; k++ ) {
							jlp = _shape2.GetPartSize( k ) - 1;
							for ( j = 0; j <= jlp; j++ ) {
								pt = _shape2.GetPoint( k, j );
								np = new BoundaryNode();
						
								np.utET = pt;
								np.CtE9 = true;
								np.StEM = true;
								mpaLP.Add( np );
							} // for j
						} // for k					
					} // if not nil

					// A shape with no points gives null.
					if ( mpaLP.Count == 0 )
						return proc;


					ta.SortOuterBounds( mpaLP );
					proc = ta.ExportPolygon( mpaLP );
				}
				finally {
					FreeObject(mpaLP);
				};

				return proc;
			} // ConvexHull

			/// <summary>
			/// Build the outer boundary of all points of a layer, cut inward where edges exceed the gap.
			/// </summary>
			/// <param name="_layer">layer to be processed</param>
			/// <param name="_gap">points should be distant for less than gap, otherwise additional frame will be cut out</param>
			/// <returns>new polygon of the outer boundary</returns>
			public DRAROVEL_ShapePolygon ConcaveHull( DRAROVEL_LayerVector _layer, double _gap ) {
				DRAROVEL_TriangleUtils ta = this;
				PointContext cstr;
				DRAROVEL_LayerVectorEnumerator en;
				DRAROVEL_ShapePolygon proc;
				BoundaryNode np;
				TList<BoundaryEdge> mpaLE;
				DRAROVEL_Shape shp;
				int k, j;
				int klp, jlp;

				// Unlike the shape overloads, duplicate points from the layer are skipped as they
				// are read.
				proc = null;

				cstr = new PointContext();
				cstr.lap = new TList<BoundaryNode>();
				try {
					en = _layer.Loop().GetEnumerator();
					try {
						while (en.MoveNext()) {
							shp = en.GetCurrent();
							klp = shp.GetNumParts() - 1;
							for ( k = 0; k <= klp; k++ ) {
								jlp = shp.GetPartSize( k ) - 1;
								for ( j = 0; j <= jlp; j++ ) {
									cstr.pt = shp.GetPoint( k, j );
									if( PointExists( ref cstr ) )
										continue;

									np = new BoundaryNode();
									np.utET = cstr.pt;
									np.CtE9 = true;
									np.StEM = true;
									cstr.lap.Add( np );
								} // for j
							} // for k
						} // foreach shp
					}
					finally {
						FreeObject(en);
					};

					// An empty layer yields null.
					if ( cstr.lap.Count == 0 )
						return proc;

					ta.SortOuterBounds(cstr.lap );

					mpaLE =  new TList<BoundaryEdge>();
					try {
						// AddOuterFrame sets CtE9 on nodes it inserts into the ring.
						ta.AddOuterFrame( cstr.lap, mpaLE, _gap );

						// Export as polygon
						proc = ta.ExportPolygonWithHoles( cstr.lap, mpaLE );
					}
					finally {
						FreeObject(mpaLE);
					};
				}
				finally {
					FreeObject(cstr.lap);
				};

				return proc;
			} // ConcaveHull

			/// <summary>
			/// Build the outer boundary of the points of a shape, cut inward where edges exceed the gap.
			/// </summary>
			/// <param name="_shape">shape to be processed</param>
			/// <param name="_gap">points should be distant for less than gap, otherwise additional frame will be cut out</param>
			/// <returns>new polygon of the outer boundary</returns>
			public DRAROVEL_ShapePolygon ConcaveHull( DRAROVEL_Shape _shape, double _gap ) {
				DRAROVEL_TriangleUtils ta = this;
				DRAROVEL_ShapePolygon proc;

				// Same as the two-shape overload with no second shape and no fixing.
				proc = ta.ConcaveHull( _shape, null, _gap, false );

				return proc;
			} // ConcaveHull

			/// <summary>
			/// Build the outer boundary of the points of two shapes, cut inward where edges exceed the gap.
			/// </summary>
			/// <param name="_shape">shape to be processed</param>
			/// <param name="_shape2">shape to be processed</param>
			/// <param name="_gap">points should be distant for less than gap, otherwise additional frame will be cut out</param>
			/// <returns>new polygon of the outer boundary</returns>
			public DRAROVEL_ShapePolygon ConcaveHull( DRAROVEL_Shape _shape, DRAROVEL_Shape _shape2, double _gap ) {
				DRAROVEL_TriangleUtils ta = this;
				DRAROVEL_ShapePolygon proc;

				proc = ta.ConcaveHull( _shape, _shape2, _gap, false );
				return proc;
			} // ConcaveHull

			/// <summary>
			/// Build the outer boundary of the points of two shapes, cut inward where edges exceed the gap.
			/// </summary>
			/// <param name="_shape">shape to be processed</param>
			/// <param name="_shape2">shape to be processed</param>
			/// <param name="_gap">points should be distant for less than gap, otherwise additional frame will be cut out</param>
			/// <param name="fix">if true then DRAROVEL_Topology.FixShape will be called for polygons</param>
			/// <returns>new polygon of the outer boundary</returns>
			public DRAROVEL_ShapePolygon ConcaveHull( DRAROVEL_Shape _shape, DRAROVEL_Shape _shape2, double _gap, bool fix) {
				DRAROVEL_TriangleUtils ta = this;
				DRAROVEL_ShapePolygon proc;
				TList<BoundaryNode> mpaLP;
				BoundaryNode np;
				DRAROVEL_Point pt;
				TList<BoundaryEdge> mpaLE;
				int k, j;
				int klp, jlp;

				proc = null;
				mpaLP = new TList<BoundaryNode>();
				try {
					if ( ( _shape.ShapeType == DRAROVEL_ShapeType.Polygon ) && fix )
						if (Topology != null)
							Topology.FixShape(_shape);
					klp = _shape.GetNumParts() - 1;
					for ( k = 0; k <= klp; k++ ) {
						jlp = _shape.GetPartSize( k ) - 1;
						for ( j = 0; j <= jlp; j++ ) {
							pt = _shape.GetPoint( k, j );
							np = new BoundaryNode();
					
							np.utET = pt;
							np.CtE9 = true;
							np.StEM = true;
							mpaLP.Add( np );
						} // for j
					} // for k

					if ( _shape2 != null ) {
						if ( ( _shape2.ShapeType == DRAROVEL_ShapeType.Polygon ) && fix )
							if ( Topology != null )
							Topology.FixShape(_shape2);
						klp = _shape2.GetNumParts() - 1;
						for ( k = 0; k <= klp; k++ ) {
							jlp = _shape2.GetPartSize( k ) - 1;
							for ( j = 0; j <= jlp; j++ ) {
								pt = _shape2.GetPoint( k, j );
								np = new BoundaryNode();
						
								np.utET = pt;
								np.CtE9 = true;
								np.StEM = true;
								mpaLP.Add( np );
							} // for j
						} // for k					
					} // if not nil

					// No points gives null. The remaining steps run only when at least one point
					// exists.
					if ( mpaLP.Count == 0 )
						return proc;

					ta.SortOuterBounds(mpaLP );

					mpaLE = new TList<BoundaryEdge>();
					try {
						ta.AddOuterFrame( mpaLP, mpaLE, _gap );

						// Export as polygon
						proc = ta.ExportPolygonWithHoles( mpaLP, mpaLE );
					}
					finally {
						FreeObject(mpaLE);
					};
				}
				finally {
					FreeObject(mpaLP);
				};

				return proc;
			} // ConcaveHull
	
		} // DRAROVEL_TriangleUtils

		internal class DRAROVEL_TrianglesDetails {
			public DRAROVEL_Point CirclePoint1 = default(DRAROVEL_Point);                     // coordinates of circle
			public DRAROVEL_Point CirclePoint2 = default(DRAROVEL_Point);                     // coordinates of circle
			public int FirstPoint;                         // first point number
			public bool BothExist;                         // boolean is true if both trianlges exist
		} // DRAROVEL_TrianglesDetails
}

namespace LorlaRel.RENNORIX
{
	using System;
	using System.IO;

	using LorlaRel.RTL;

		/// <summary>
		/// Since version 10.0.2.4.
		/// </summary>
		public class DRAROVEL_AsyncResult : IGIS_AsyncResult
		{
			internal int FCode;              
			internal string FMessage;           
			internal IGIS_AsyncData FData;
			internal int fget_Code( ) {
				 int proc = FCode ;
				 return proc;
			} // fget_Code
			int IGIS_AsyncResult.fget_Code( ) {
				return this.fget_Code( );
			}			
			internal void fset_Code( int _value) {
					FCode = _value;
			} // fset_Code
			void IGIS_AsyncResult.fset_Code( int _value) {
				this.fset_Code( _value);
			}			
			internal string fget_Message( ) {
				 string proc = FMessage ;
				 return proc;
			} // fget_Message
			string IGIS_AsyncResult.fget_Message( ) {
				return this.fget_Message( );
			}			
			internal void fset_Message( string _value) {
					FMessage = _value;
			} // fset_Message
			void IGIS_AsyncResult.fset_Message( string _value) {
				this.fset_Message( _value);
			}			
			internal IGIS_AsyncData fget_Data( ) {
				 IGIS_AsyncData proc = FData ;
				 return proc;
			} // fget_Data
			IGIS_AsyncData IGIS_AsyncResult.fget_Data( ) {
				return this.fget_Data( );
			}			
			internal void fset_Data( IGIS_AsyncData _value) {
					FData = _value;
			} // fset_Data
			void IGIS_AsyncResult.fset_Data( IGIS_AsyncData _value) {
				this.fset_Data( _value);
			}			
			
			/// <summary>
			/// Since version 10.0.2.4.
			/// </summary>
			/// <param name="_code">http code</param>
			/// <param name="_message">error message</param>
			/// <param name="_object">attached data</param>
			/// <param name="_own">if true data will be disposed</param>
			public DRAROVEL_AsyncResult( int       _code   ,
									 string    _message,
									 object    _object ,
									 bool      _own
									) : base(  ) { 
				FCode = _code;
				FMessage = _message;
				// Data is wrapped only for a non-null object, so Data is null otherwise.
				if ( _object != null )
					FData = new DRAROVEL_AsyncData(_object, _own) as IGIS_AsyncData;
				else
					FData = null;
			}

			/// <summary>
			/// Since version 10.0.2.4.
			/// </summary>
			public DRAROVEL_AsyncResult()
				: this(0, "", null, false) { }

			/// <summary>
			/// Since version 10.0.2.4.
			/// </summary>
			/// <param name="_code">http code</param>
			/// <param name="_message">error message</param>
			public DRAROVEL_AsyncResult( int _code, string _message) 
				:
				this(_code, _message, null, false) { }

			/// <summary>
			/// Since version 10.0.2.4.
			/// </summary>
			/// <param name="_object">attached data</param>
			/// <param name="_own">if true data will be disposed</param>
			public DRAROVEL_AsyncResult( object _object, bool _own) 
				:
				this(0, "", _object, _own) { }

			#region IGIS_AsyncResult

			/// <summary>
			/// HTTP code of async operation.
			///  
			///</summary>
			public int Code
			{ 
				get
				{ 
					return fget_Code() ;
				}

				set
				{ 
					fset_Code( value ) ;
				}
			} // Code

			/// <summary>
			/// Error message of async operation. If empty then no error.
			///  
			///</summary>
			public string Message
			{ 
				get
				{ 
					return fget_Message() ;
				}

				set
				{ 
					fset_Message( value ) ;
				}
			} // Message

			/// <summary>
			/// Attached data.
			///  
			///</summary>
			public IGIS_AsyncData Data
			{ 
				get
				{ 
					return fget_Data() ;
				}

				set
				{ 
					fset_Data( value ) ;
				}
			} // Data
			#endregion // IGIS_AsyncResult
		}


		/// <summary>
		/// Since version 10.0.2.4.
		/// </summary>
		public class DRAROVEL_AsyncData : IGIS_AsyncData, System.IDisposable
		{
			internal object FObj;
			internal bool   FOwn;

			internal object fget_Obj( ) {
				 object proc = FObj ;
				 return proc;
			} // fget_Obj
			object IGIS_AsyncData.fget_Obj( ) {
				return this.fget_Obj( );
			}			
			internal bool fget_Own( ) {
				 bool proc = FOwn ;
				 return proc;
			} // fget_Own
			bool IGIS_AsyncData.fget_Own( ) {
				return this.fget_Own( );
			}			
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="_obj">object data</param>
			/// <param name="_own">if <c>true</c> will be disposed</param>
			public DRAROVEL_AsyncData( object _obj, bool _own )
				: base () {
				FObj = _obj;
				FOwn = _own;
			}

			/// <summary>
			/// Disposes the attached object if owned.
			/// </summary>	
			protected internal void Dispose()
			{
				// The object is freed only when this instance owns it. FObj receives whatever
				// value FreeObject leaves in the reference.
				if ( FOwn )
				{
					object obj = FObj;

					LorlaRel.RTL.__Global.FreeObject( ref obj ); 
					FObj = obj;
				}
			}

			void IDisposable.Dispose()
			{
				Dispose();
			}

			#region IGIS_AsyncData

			/// <summary>
			/// Object attached to IGIS_AsyncResult.
			///  
			///</summary>
			public object Obj
			{ 
				get
				{ 
					return fget_Obj() ;
				}
			} // Obj
			/// <summary>
			/// True if this instance owns Obj.
			///  
			///</summary>
			public bool Own
			{ 
				get
				{ 
					return fget_Own() ;
				}
			} // Own
			#endregion // IGIS_AsyncData
		}
		
			/// <summary>
			/// Http response structure.
			/// </summary>
			public class DRAROVEL_HttpResponseEx
			{
				/// <summary>
				/// Http status.
				/// </summary>
				public int      Status;
				/// <summary>
				/// Content length in bytes.
				/// </summary>
				public long     ContentLength;
				/// <summary>
				/// Content type.
				/// </summary>
				public string ContentType;
				/// <summary>
				/// Content expiration date.
				/// </summary>
				public System.DateTime ContentExpires;
				/// <summary>
				/// Response data stream if any.
				/// </summary>
				public Stream Stream;
				/// <summary>
				/// Response data headers in format "&lt;HeaderName1&gt;:&lt;HeaderValue1&gt;\r\n...&lt;HeaderNameN&gt;:&lt;HeaderValueN&gt;\r\n".
				/// </summary>
				public String Headers;

				/// <summary>
				/// All fields keep their default values until a caller fills them in.
				/// </summary>
				public DRAROVEL_HttpResponseEx() : base () { }
			}
}
