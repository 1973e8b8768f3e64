using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{

	#region DRAROVEL_Topology
	public partial class DRAROVEL_Topology : DRAROVEL_ObjectDisposable {

		#region internal methods
		#pragma warning disable 1591

		/// <summary>
		/// Returns true when _b lies on the circular nextShared ring that starts after _a. The walk stops
		/// on reaching _b or on coming back to _a, so it ends only if _a is on its own ring. It
		/// returns false when either vertex is unlinked.
		/// </summary>
		internal bool IsOnSharedRing( global::Internal.TopologyVertex _a, global::Internal.TopologyVertex _b ) {
			global::Internal.TopologyVertex ptrCurr ;
			bool result = false ;

			if ( _a.nextShared == null || _b.nextShared == null )
				return result ;

			ptrCurr = _a.nextShared ;
			while ( true ) {
				if ( ptrCurr == _b ) {
					result = true ;
					break ;
				}
				if ( ptrCurr == _a ) {
					break ;
				}
				ptrCurr = ptrCurr.nextShared ;
			}
			return result ;
		}

		/// <summary>
		/// Removes _a from its nextShared ring by pointing its predecessor at _a's successor. When the
		/// ring holds only _a and one other vertex, both are unlinked and their isShared flags cleared.
		/// In the longer case _a keeps its own nextShared and isShared.
		/// </summary>
		internal void UnlinkShared( global::Internal.TopologyVertex _a ) {
			if ( _a.nextShared == null )
				return ;

			// A two-member ring has no third vertex left to link, so both members become
			// stand-alone.
			if ( _a.nextShared.nextShared == _a ) {
				_a.nextShared.nextShared   = null  ;
				_a.nextShared.isShared = false ;
				_a.nextShared        = null  ;
				_a.isShared      = false ;
			} else {
				global::Internal.TopologyVertex ptrCurr = _a.nextShared.nextShared ;
				while ( true ) {
					if ( ptrCurr.nextShared == _a ) {
						ptrCurr.nextShared = _a.nextShared ;
						break ;
					}

					if ( ptrCurr == _a )
						break ;
					ptrCurr = ptrCurr.nextShared ;
				}
			}
		}

		/// <summary>
		/// Joins the nextShared rings of _a and _b so that both end up on one ring. Each vertex joined
		/// this way gets isShared set, and FNewRingCount counts rings that were newly created from two free
		/// vertices.
		/// </summary>
		internal void JoinSharedRings( global::Internal.TopologyVertex _a, global::Internal.TopologyVertex _b ) {
			if ( _a.nextShared == null && _b.nextShared == null ) {
				_a.isShared = true;
				_a.nextShared = _b;
				_b.isShared = true;
				_b.nextShared = _a;
				FNewRingCount++ ;
				return ;
			}

			// The two vertices are already adjacent, so no change is needed.
			if ( ( _a.nextShared != null ) && ( _a.nextShared == _b ) )
				return ;


			global::Internal.TopologyVertex ptrChain ;
			global::Internal.TopologyVertex ptrSplit ;
			global::Internal.TopologyVertex ptrSplit2;

			// Only _a is free. It is inserted after _b, and the member that used to point at _b is
			// redirected to _a.
			if ( _a.nextShared == null ) {
				ptrSplit = _a;
				ptrSplit.isShared = true;
				_a.nextShared = _b;
				// define a splitting sub-circuit 
				ptrChain = _b;
				ptrSplit2 = _b;
			}
			else if ( _b.nextShared == null ) {
				ptrSplit = _b;
				ptrSplit.isShared = true;
				_b.nextShared = _a;
				// define a splitting sub-circuit
				ptrChain = _a;
				ptrSplit2 = _a;
			}
			else {
				// Both vertices already share a ring, and splicing again would split that ring in
				// two.
				if( IsOnSharedRing( _a, _b ) )
					return ;
				// This splices two separate rings by swapping successors. _a is pointed at _b, and
				// _b's predecessor is later pointed at _a's old successor.
				ptrSplit = _a.nextShared;
				_a.nextShared   = _b;

				// define a splitting sub-circuit
				ptrChain = _b ;
				ptrSplit2 = _b ;
			}

			// ptrLock stops the search if ptrSplit2 is never met, which happens when the ring is
			// not closed through it.
			global::Internal.TopologyVertex ptrLock = ptrChain ;
			// search for the last vertex in a ptrChain ring
			while ( ptrChain.nextShared != ptrSplit2 ) {
				ptrChain = ptrChain.nextShared ;
				if ( ptrLock == ptrChain )
					break ;	// troubles
			}
			FFixingShape = FForceShapeFixing ;
			// This closes the merged ring.
			ptrChain.nextShared = ptrSplit ;
		}

		/// <summary>
		/// This does the same ring-membership test as IsOnSharedRing, but as a static method so that static
		/// helpers can call it.
		/// </summary>
		internal static bool SharesRing( global::Internal.TopologyVertex _a, global::Internal.TopologyVertex _b ) {
			global::Internal.TopologyVertex ptrCurr;
			bool result = false ;

			if( _a.nextShared == null || _b.nextShared == null )
				return result ;

			ptrCurr = _a.nextShared ;

			while ( true ) {
			if ( ptrCurr == _b ) {
				result = true ;
				break ;
			}
			if ( ptrCurr == _a ) {
				break ;
			}
			ptrCurr = ptrCurr.nextShared ;
			}
			return result ;
		}

		/// <summary>
		/// Looks for a vertex from the other context, linked at this intersection, whose outgoing
		/// edge is marked as a shared polygon segment. That vertex's nextVertex must sit on the same
		/// intersection ring as _vertex.nextVertex, which means both outgoing edges end at the same
		/// crossing. Returns null if there is none.
		/// </summary>
		internal global::Internal.TopologyVertex FindSharedPolygonPartner( global::Internal.TopologyVertex _vertex ) {
			global::Internal.TopologyVertex ptrCheck;
			global::Internal.TopologyVertex result = null ;

			for ( ptrCheck = _vertex.nextShared ; ptrCheck != _vertex ; ptrCheck = ptrCheck.nextShared ) {
				if ( ptrCheck.owner != _vertex.owner
				     && ptrCheck.nextEdge != null
				     && ptrCheck.nextSegmentClass == global::Internal.TopologySegmentClass.Polygon
				     && SharesRing( ptrCheck.nextVertex, _vertex.nextVertex )
				) {
					result = ptrCheck ;
					return result ;
				}
			}

			return result ;
		}

		/// <summary>
		/// This is the arc counterpart of FindSharedPolygonPartner. The other vertex's incoming edge must come from the
		/// crossing that _vertex.nextVertex lies on.
		/// </summary>
		internal global::Internal.TopologyVertex FindSharedArcPartner( global::Internal.TopologyVertex _vertex ) {
			global::Internal.TopologyVertex ptrCheck;
			global::Internal.TopologyVertex result = null ;

			for ( ptrCheck = _vertex.nextShared ; ptrCheck != _vertex ; ptrCheck = ptrCheck.nextShared ) {
				if ( ptrCheck.owner != _vertex.owner
				     && ptrCheck.prevEdge != null
				     && ptrCheck.prevSegmentClass == global::Internal.TopologySegmentClass.Arc
				     && SharesRing( ptrCheck.prevVertex, _vertex.nextVertex )
				) {
					result = ptrCheck ;
					return result ;
				}
			}

			return result ;
		}
		/// <summary>
		/// Frees every TopologyEdge edge held in FNewEdges, going from the end of the list, and then frees the
		/// list itself. FNewEdges ends up holding whatever FreeObject leaves in the reference.
		/// </summary>
		internal void FreeNewEdges(  ) {
			TList<object> lst = FNewEdges;
			int i = lst.Count - 1;

			while ( i >= 0 ) {
				#pragma warning disable 219
				LorlaRel.RTL.__Global.FreeObjectNotNil( lst[ i ] as global::Internal.TopologyEdge ) ;
				#pragma warning restore 219
				--i;
			}

			object obj = lst ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			FNewEdges  = obj as TList<object> ;
		}

		#endregion
		#region internal methods for public GetCrossings

		/// <summary>
		/// Copies every part of _shp unchanged into _params.res.
		/// </summary>
		internal static void CopyAllParts( ref ArcClipState _params, DRAROVEL_Shape _shp ) {
			int ptrPart ;

			for ( ptrPart = 0 ; ptrPart < _shp.GetNumParts() ; ptrPart++ ) {
				int count = _shp.GetPartSize(ptrPart) ;

				_params.res.AddPart() ;

				for ( int ptrVert = 0 ; ptrVert < count ; ptrVert++ )
					_params.res.AddPoint( _shp.GetPoint( ptrPart, ptrVert ) ) ;
			}
		}

		/// <summary>
		/// Marks segments shared by the two contexts. A vertex and its linked vertex whose previous
		/// neighbours are also linked form a segment running the same way, which is tagged Polygon.
		/// When A's previous neighbour is linked to B's next one, the segment runs the opposite
		/// way, and it is tagged Arc.
		/// </summary>
		internal static void MarkSharedSegments( ref ArcCombineState _params, global::Internal.TopologyShape _ctx ) {
			global::Internal.TopologyVertex extv ;
			int ptrPart ;

			global::Internal.TopologyVertex vert       ;
			for ( ptrPart = 0 ; ptrPart < _ctx.GetPartCount() ; ptrPart++ ) { //for all rings

				_ctx.SetActivePart( ptrPart );
				TList<global::Internal.TopologyVertex> vlst = _ctx.GetActivePart().vertices ;

				// This assumes each ring has at least one vertex.
				vert = vlst[ 0 ] ;

				for ( int ptrVert = 0 ; ptrVert < vlst.Count ; ptrVert++ ) { //for all vert
					// The walk follows nextVertex links instead of list order. A vertex that links to
					// itself is the end of an open chain.
					if ( ptrVert > 0 ) {
						if ( vert == vert.nextVertex )
							break ;
						vert = vert.nextVertex ;
					}


					extv = vert.nextShared ;
					if ( extv == null )
						continue ;

					if ( vert.prevVertex.nextShared == extv.prevVertex ) { // A.prevVertex = B.prevVertex
						// A self-linked prevVertex marks the start of a chain, where no previous segment
						// exists.
						if ( vert.prevVertex != vert &&
						     extv.prevVertex != extv  ) {
							vert.prevSegmentClass = global::Internal.TopologySegmentClass.Polygon ;
							vert.prevVertex.nextSegmentClass = global::Internal.TopologySegmentClass.Polygon ;
							extv.prevSegmentClass = global::Internal.TopologySegmentClass.Polygon ;
							extv.prevVertex.nextSegmentClass = global::Internal.TopologySegmentClass.Polygon ;
						}
					} else  if ( vert.prevVertex.nextShared == extv.nextVertex ) { // A->Bp = B->Ac
						if ( vert.prevVertex != vert &&
						     extv.nextVertex != extv  ) {
							vert.prevSegmentClass = global::Internal.TopologySegmentClass.Arc ;
							vert.prevVertex.nextSegmentClass = global::Internal.TopologySegmentClass.Arc ;
							extv.nextSegmentClass = global::Internal.TopologySegmentClass.Arc ;
							extv.nextVertex.nextSegmentClass = global::Internal.TopologySegmentClass.Arc ;
						}
					}
				} //for all vert
			} //for all rings
		}

		internal static void CopyArcParts( ref ArcCombineState _params, DRAROVEL_Shape _shp ) {
			int ptrPart ;

			for ( ptrPart = 0 ; ptrPart < _shp.GetNumParts() ; ptrPart++ ) {
				int count = _shp.GetPartSize(ptrPart) ;

				_params.res.AddPart() ;
				for ( int ptrVert = 0 ; ptrVert < count ; ptrVert++ )
					_params.res.AddPoint( _shp.GetPoint( ptrPart, ptrVert ) ) ;
			}
		}

		internal static void MarkSharedPolylineSegments( ref PolylineCombineState _params, global::Internal.TopologyShape _ctx ) {
			global::Internal.TopologyVertex extv  ;
			int ptrPart ;

			for ( ptrPart = 0 ; ptrPart < _ctx.GetPartCount() ; ptrPart++ ) { //for all rings
				_ctx.SetActivePart( ptrPart );
				_params.k_list = _ctx.GetActivePart().vertices;

				// The last list entry is skipped, since it has no following segment.
				for ( int ptrVert = 0 ; ptrVert < _params.k_list.Count - 1 ; ptrVert++ ) { //for all vert
					_params.vertex = (global::Internal.TopologyVertex)_params.k_list[ ptrVert ] ;

					if ( _params.vertex.nextShared == null )
						continue ;

					// A segment shared in the same direction is checked first. If one is found,
					// the opposite-direction check is not made.
					extv = _params.vertex.SharedSameDirection() ;
					if ( extv != null ) {
						_params.vertex.nextSegmentClass = global::Internal.TopologySegmentClass.Polygon;
						extv.nextSegmentClass = global::Internal.TopologySegmentClass.Polygon ;
						_params.vertex.nextVertex.prevSegmentClass = global::Internal.TopologySegmentClass.Polygon;
						extv.nextVertex.prevSegmentClass = global::Internal.TopologySegmentClass.Polygon;
						continue ;
					}

					extv = _params.vertex.SharedOppositeDirection() ;
					if ( extv != null ) {
						_params.vertex.nextSegmentClass = global::Internal.TopologySegmentClass.Arc ;
						extv.prevSegmentClass = global::Internal.TopologySegmentClass.Arc;
						_params.vertex.nextVertex.prevSegmentClass = global::Internal.TopologySegmentClass.Arc;
						extv.prevVertex.nextSegmentClass = global::Internal.TopologySegmentClass.Arc;
					}
				} //for all vert
			} //for all rings
		}

		/// <summary>
		/// Creates one TopologyEdge edge per segment from vertA to vertB and attaches it as vertA's outgoing
		/// (nextEdge) and vertB's incoming (prevEdge) edge. Shared segments get their edge paired, through
		/// sharedEdge, with the matching edge of the other geometry, so that marking one edge as
		/// processed also marks its twin.
		/// </summary>
		internal static void CreatePolylineEdges( ref PolylineCombineState _params, global::Internal.TopologyShape _ctx ) {
			global::Internal.TopologyVertex vertA, vertB;
			global::Internal.TopologyEdge edge, dual;
			int ptrPart, ptrVert;

			for ( ptrPart = 0 ; ptrPart < _ctx.GetPartCount() ; ptrPart++ ) { //for all rings

				_ctx.SetActivePart( ptrPart );
				vertA = _ctx.GetActivePart().vertices[ 0 ] ;
				vertB = vertA.nextVertex ;

				for ( ptrVert = 0 ; ptrVert < _ctx.GetActivePart().vertices.Count ; ptrVert++ ) {
					if ( ptrVert > 0 ) {
						vertA = vertB ;
						vertB = vertA.nextVertex ;

						// The end of an open chain has been reached, so no further segment
						// follows.
						if ( vertB == vertA )
							break ;
					}

					edge = new global::Internal.TopologyEdge() ;
					edge.startVertex = vertA;
					edge.endVertex = vertB;
					vertA.nextEdge = edge;
					vertB.prevEdge = edge;
					if ( vertA.nextSegmentClass != global::Internal.TopologySegmentClass.None ) {
						edge.segmentClass = vertA.nextSegmentClass;

						if ( vertA.nextSegmentClass == global::Internal.TopologySegmentClass.Polygon ) {
							// The dual edge exists only if the other geometry's edges are already
							// built. When this ring is processed first, the pairing is made later
							// from the other side.
							dual = vertA.SharedSameDirection() == null ? null : vertA.SharedSameDirection().nextEdge ;
						} else if ( vertA.nextSegmentClass == global::Internal.TopologySegmentClass.Arc ) {
							dual = vertA.SharedOppositeDirection() == null ? null: vertA.SharedOppositeDirection().prevEdge ;
						} else dual = null ;

						if ( dual != null ) {
							dual.sharedEdge = edge;
							edge.sharedEdge = dual;
						}
					}
					_params.edges_list.Add( edge );
				}
			}
		}

		/// <summary>
		/// Walks forward from _vert until it reaches an already processed outgoing edge or an
		/// intersection vertex that is linked to _ctx. It also stops at a self-linked chain end,
		/// and returns the vertex where it stopped.
		/// </summary>
		internal static global::Internal.TopologyVertex WalkForward( ref PolylineCombineState _params, global::Internal.TopologyVertex _vert, global::Internal.TopologyShape _ctx ) {
			global::Internal.TopologyVertex vertA = _vert;

			while ( vertA != vertA.nextVertex ) {
				if ( vertA.nextEdge.visited )
					break ;

				vertA = vertA.nextVertex ;
				if ( vertA.isShared && ( vertA.nextShared.owner == _ctx  ) )
					break ; // intersection found
			}

			global::Internal.TopologyVertex result = vertA ;
			return result ;
		}

		/// <summary>
		/// This is the backward counterpart of WalkForward, following prevVertex and incoming edges.
		/// </summary>
		internal static global::Internal.TopologyVertex WalkBackward( ref PolylineCombineState _params, global::Internal.TopologyVertex _vert, global::Internal.TopologyShape _ctx ) {
			global::Internal.TopologyVertex vertB = _vert ;

			while ( vertB != vertB.prevVertex ) {
				if ( vertB.prevEdge.visited )
					break ;

				vertB = vertB.prevVertex ;
				if ( vertB.isShared && ( vertB.nextShared.owner == _ctx ) )
					break ; // intersection found
			}
			global::Internal.TopologyVertex result = vertB ;

			return result ;
		}

		/// <summary>
		/// Traces one route into _part, starting at _vert. In RE mode it walks backward along prevVertex,
		/// and in Om mode forward along nextVertex. At intersection vertices it hands off, through ChooseUnprocessedEdge,
		/// to any unprocessed edge of the linked vertex. Every edge crossed is marked processed
		/// together with its sharedEdge twin, which stops a shared segment from being traced twice.
		/// </summary>
		internal static void TracePart( ref PolylineCombineState _params, global::Internal.TopologyVertex _vert, global::Internal.zdJ _mode, global::Internal.TopologyPart _part ) {
			global::Internal.zdJ  mode = _mode;
			global::Internal.TopologyVertex vert = _vert ;
			global::Internal.TopologyShape ctx = vert.owner ;

			bool R = false ;

			global::Internal.TopologyVertex newPoint ;

			while ( true ) {
				if ( mode == global::Internal.zdJ.RE ) {
					/* I can define which route to follow, but I should follow the first route */
					while ( true ) {
						newPoint = new global::Internal.TopologyVertex();
						newPoint.sourcePoint = vert.sourcePoint;
						newPoint.sourcePoint3D = vert.sourcePoint3D;
						_part.vertices.Add( newPoint );

						if ( vert.prevVertex == vert )
							break ;
						// Switching to another route is allowed only at an intersection vertex.
						// That vertex must belong to another context, belong to the FGraphB context,
						// or have an incoming edge already processed.
						if( ( (vert.owner != ctx) || ( (object)vert.owner == _params.topology.FGraphB ) ||
						      vert.prevEdge.visited ) && vert.isShared ) {
							R = ChooseUnprocessedEdge( ref _params, vert.nextShared, ref mode ) ;
							if ( R )
								break ;
							else return ; //terminated

						}

						//mark edge as processed
						vert.prevEdge.visited = true;
						if ( vert.prevEdge.sharedEdge != null )
							vert.prevEdge.sharedEdge.visited = true;

						vert = vert.prevVertex ;
					}
				} else if ( mode == global::Internal.zdJ.Om ) {
					/* I can define which route to follow, but I should follow the first route */
					while ( true ) {
						newPoint = new global::Internal.TopologyVertex();
						newPoint.sourcePoint = vert.sourcePoint;
						newPoint.sourcePoint3D = vert.sourcePoint3D;
						_part.vertices.Add( newPoint );
						if ( vert.nextVertex == vert )
							break ;

						if ( ( (vert.owner != ctx) || ( (object)vert.owner == _params.topology.FGraphB ) ||
						       vert.nextEdge.visited ) && vert.isShared ) {
							R = ChooseUnprocessedEdge( ref _params, vert.nextShared, ref mode ) ;
							if ( R )
								break ;
							else {
								// A route holding only its start point goes on along the current
								// geometry and is not dropped.
								if ( _part.vertices.Count > 1 )
									return ; //terminated
							}
						}

						//mark edge as processed
						vert.nextEdge.visited = true;
						if ( vert.nextEdge.sharedEdge != null )
							vert.nextEdge.sharedEdge.visited = true;

						vert = vert.nextVertex ;
					}
				}

				// A chain end that is not an intersection finishes the route.
				if ( !vert.isShared )
					return ;

				// for intersecting points ( start from the dwelled point )

				vert = vert.nextShared ;
				// ChooseUnprocessedEdge already picked the mode at the linked vertex, so the first edge in that
				// direction is consumed here before the inner loop starts again.
				if ( R ) {
					if ( mode == global::Internal.zdJ.Om ) {
						vert.nextEdge.visited = true;
						if ( vert.nextEdge.sharedEdge != null )
							vert.nextEdge.sharedEdge.visited = true;
						vert = vert.nextVertex ;
					} else {
						vert.prevEdge.visited = true;
						if ( vert.prevEdge.sharedEdge != null )
							vert.prevEdge.sharedEdge.visited = true;
						vert = vert.prevVertex ;
					}
					R = false ;
				} else if ( vert == vert.prevVertex ) {
					mode = global::Internal.zdJ.Om ;
					if ( vert.nextEdge.visited )
						break ;
					vert.nextEdge.visited = true;
					if ( vert.nextEdge.sharedEdge != null )
						vert.nextEdge.sharedEdge.visited = true;
					vert = vert.nextVertex;
				} else if ( vert == vert.nextVertex ) {
					mode = global::Internal.zdJ.RE ;
					if ( vert.prevEdge.visited )
						break ;
					vert.prevEdge.visited = true;
					if ( vert.prevEdge.sharedEdge != null )
						vert.prevEdge.sharedEdge.visited = true;
					vert = vert.prevVertex ;
				} else if ( !ChooseUnprocessedEdge( ref _params, vert, ref mode ) )
					break ;
				else {
					if ( mode == global::Internal.zdJ.Om ) {
						vert.nextEdge.visited = true;
						if ( vert.nextEdge.sharedEdge != null )
							vert.nextEdge.sharedEdge.visited = true;
						vert = vert.nextVertex;
					} else {
						vert.prevEdge.visited = true;
						if ( vert.prevEdge.sharedEdge != null )
							vert.prevEdge.sharedEdge.visited = true;
						vert = vert.prevVertex;
					}
				} //find intersection with stop edge
			} //for every vertex
		}

		/// <summary>
		/// Chooses an unprocessed edge at _vert, trying the outgoing edge before the incoming one,
		/// and sets _mode to match. Returns false when both edges are missing or already processed.
		/// </summary>
		internal static bool ChooseUnprocessedEdge( ref PolylineCombineState _params, global::Internal.TopologyVertex _vert, ref global::Internal.zdJ _mode ) {
			bool R ;

			if ( _vert.nextEdge != null && !_vert.nextEdge.visited ) {
				_mode = global::Internal.zdJ.Om ;
				R = true;
				return R;
			}

			if ( _vert.prevEdge != null && !_vert.prevEdge.visited ) {
				_mode = global::Internal.zdJ.RE ;
				R = true;
				return R;
			}

			R = false ;

			return R ;
		}

		/// <summary>
		/// The point is added to the current part. A new part is opened first when add_part is set,
		/// and the flag is then cleared so that later points go into the same part.
		/// </summary>
		internal static void AddPointPolygonVertex( ref PointPolygonCombineState _params ) {
			if ( _params.add_part )
				_params.res.AddPart() ;

			_params.res.AddPoint3D( _params.vertex.position3D ) ;
			_params.add_part = false ;
		}

		internal static void AddPointArcVertex( ref PointArcCombineState _params ) {
			if ( _params.add_part )
				_params.res.AddPart() ;
			_params.res.AddPoint3D( _params.vertex.position3D ) ;
			_params.add_part = false ;
		}

		internal static void AddMultiPointVertex( ref MultiPointCombineState _params ) {
			if ( _params.add_part )
				_params.res.AddPart() ;

			_params.res.AddPoint( _params.ptg ) ;
			_params.add_part = false ;
		}

		#endregion
		#region internal methods for public Relate

		/// <summary>
		/// Builds both contexts for Relate and links them. A context for the shape stored in FCachedShape
		/// is cached in FCachedGraph and reused, rebuilt through ClearProcessingData, instead of being built again. An
		/// empty context means a degenerate shape: the relation is first tried through ClearFirstRow or
		/// ClearFirstColumn, and only then is a degenerate polygon built from the shape. Returns false on any
		/// failure, and frees contexts that are not persistent.
		/// </summary>
		internal static bool BuildRelateContexts( ref PolygonPolygonRelationState _params ) {
			bool result;
			object obj ;
			result = true ;
			try {

				if( _params._shpA == _params.topology.FCachedShape &&
				    _params.topology.FCachedGraph != null ) {
					(_params.topology.FCachedGraph as global::Internal.TopologyShape ).ClearProcessingData();
					_params.topology.FGraphA = _params.topology.FCachedGraph;
					if( (_params.topology.FCachedGraph as global::Internal.TopologyShape ).Count == 0 ) {
						// A cached context that turns out empty cannot be used, so Abort hands
						// control to the catch block.
						LorlaRel.RTL.__Global.Abort();
					}
				} else {

					if ( ( _params._shpB != _params.topology.FCachedShape ) ||
					     ( _params.topology.FCachedGraph == null ) )
						_params.topology.FreeGraphs() ;

					if( _params._shpA == _params.topology.FCachedShape ) {
						_params.topology.FGraphA = new global::Internal.TopologyShape( false, _params._shpA, _params.topology, false ) ;
						( _params.topology.FGraphA as global::Internal.TopologyShape ).SetCached( true );
						_params.topology.FCachedGraph = _params.topology.FGraphA;
					} else {
						_params.topology.FGraphA = new global::Internal.TopologyShape( false, _params._shpA, _params.topology, false ) ;
					}
					 
					if ( (_params.topology.FGraphA as global::Internal.TopologyShape ).Count == 0 ) {
						_params.persistent = ( _params.topology.FGraphA as global::Internal.TopologyShape ).IsCached() ;

						LorlaRel.RTL.__Global.FreeObject( ref _params.topology.FGraphA ) ;
						result = _params.topology.ClearFirstRow( ref _params.de9im ) ;
						if ( !result ) {
							// A persistent cache that failed would go stale, so the cache is
							// cleared.
							if ( _params.persistent ) {
								_params.topology.FCachedShape = null ;
								_params.topology.FCachedGraph = null ;
							}
							return result ;
						}

						_params.deg_pol = _params.topology.MakeDegeneratePolygon( _params._shpA ) ;
						_params.topology.FGraphA = new global::Internal.TopologyShape( false, _params.deg_pol, _params.topology, false ) ;
						obj = _params.deg_pol ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						_params.deg_pol = obj as DRAROVEL_ShapePolygon ;
						if ( _params.persistent ) {
							_params.topology.FCachedGraph = _params.topology.FGraphA;
							(_params.topology.FGraphA as global::Internal.TopologyShape ).SetCached( _params.persistent );
						}
					}
				}

				if( _params._shpB == _params.topology.FCachedShape &&
				    _params.topology.FCachedGraph != null ) {
					(_params.topology.FCachedGraph as global::Internal.TopologyShape ).ClearProcessingData();
					_params.topology.FGraphB = _params.topology.FCachedGraph;
					if( (_params.topology.FCachedGraph as global::Internal.TopologyShape ).Count == 0 ) {
						LorlaRel.RTL.__Global.Abort();
					}
				} else {
					if( _params._shpB == _params.topology.FCachedShape ) {
						_params.topology.FGraphB = new global::Internal.TopologyShape( false, _params._shpB, _params.topology, false ) ;
						(_params.topology.FGraphB as global::Internal.TopologyShape ).SetCached( true );
						_params.topology.FCachedGraph = _params.topology.FGraphB;
					} else {
						_params.topology.FGraphB = new global::Internal.TopologyShape( false, _params._shpB, _params.topology, false ) ;
					}

					if ( (_params.topology.FGraphB as global::Internal.TopologyShape ).Count == 0 ) {
						_params.persistent = (_params.topology.FGraphB as global::Internal.TopologyShape ).IsCached() ;

						LorlaRel.RTL.__Global.FreeObject( ref _params.topology.FGraphB ) ;
						result = _params.topology.ClearFirstColumn( ref _params.de9im ) ;
						if ( !result ) {
							if ( _params.persistent ) {
								_params.topology.FCachedShape = null ;
								_params.topology.FCachedGraph = null ;
							}
							return result ;
						}

						_params.deg_pol = _params.topology.MakeDegeneratePolygon( _params._shpB ) ;
						_params.topology.FGraphB = new global::Internal.TopologyShape( false, _params.deg_pol, _params.topology, false ) ;
						obj = _params.deg_pol ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						_params.deg_pol = obj as DRAROVEL_ShapePolygon ;
						if ( _params.persistent ) {
							_params.topology.FCachedGraph = _params.topology.FGraphA;
							( _params.topology.FGraphB as global::Internal.TopologyShape ).SetCached( _params.persistent );
						}
					}
				}

				_params.topology.IntersectGraphs() ;
				(_params.topology.FGraphA as global::Internal.TopologyShape ).ClassifySegments( _params.topology.FGraphB );
				(_params.topology.FGraphB as global::Internal.TopologyShape ).ClassifySegments( _params.topology.FGraphA );

			} catch {
				// Persistent contexts belong to the cache and are left for it to free.
				if( _params.topology.FGraphA != null &&
				    !(_params.topology.FGraphA as global::Internal.TopologyShape ).IsCached() ) {
					LorlaRel.RTL.__Global.FreeObject( ref _params.topology.FGraphA ) ;
				}

				if( _params.topology.FGraphB != null &&
				    !(_params.topology.FGraphB as global::Internal.TopologyShape ).IsCached() ) {
					LorlaRel.RTL.__Global.FreeObject( ref _params.topology.FGraphB ) ;
				}

				result = false;
			}

			return result ;
		}
		#pragma warning restore 1591
		#endregion

		#region Public methods

		/// <summary>
		/// Find the crossing points of two shapes.
		/// </summary>
		/// <param name="_shpA">first shape</param>
		/// <param name="_shpB">second shape</param>
		/// <returns>list of crossing points or null if there are none</returns>
		public DRAROVEL_PointList GetCrossings( DRAROVEL_Shape _shpA, DRAROVEL_Shape _shpB ) {
			DRAROVEL_Shape shpA, shpB ;
			DRAROVEL_Shape copyA, copyB ;
			DRAROVEL_PointList result ;
			object obj ;

			if ( _shpA == null || _shpB == null )
				return null ;

			result = new DRAROVEL_PointList() ;

			// Orders the shapes so that shpA has the higher ShapeType. The point cases below rely
			// on this order.
			if ( _shpA.ShapeType >= _shpB.ShapeType ) {
				shpA = _shpA ;
				shpB = _shpB ;
			} else {
				shpA = _shpB ;
				shpB = _shpA ;
			}

			FShapeA = shpA ;
			FShapeB = shpB ;
			copyA = null ;
			copyB = null ;
			FreeGraphs() ;

			// For points, each vertex is tested against shpA on its own through Relate.
			// RelatePrepare is used to get shpA ready for repeated calls.
			if ( shpB.ShapeType == DRAROVEL_ShapeType.Point ||
			     shpB.ShapeType == DRAROVEL_ShapeType.MultiPoint ) {
				if ( shpA.ShapeType == DRAROVEL_ShapeType.Polygon ||
				     shpA.ShapeType == DRAROVEL_ShapeType.Arc )
					RelatePrepare( shpA ) ;

				DRAROVEL_Shape shpPoint = new DRAROVEL_ShapePoint() ;
				shpPoint.Lock( DRAROVEL_Lock.Extent ) ;
				int numParts = shpB.GetNumParts() ;
				for ( int ptrPart = 0 ; ptrPart < numParts ; ptrPart++ ) {
					int count = shpB.GetPartSize( ptrPart ) ;
					for ( int ptrVert = 0 ; ptrVert < count ; ptrVert++ ) {
						shpPoint.Reset() ;
						shpPoint.AddPart() ;
						DRAROVEL_Point ptg = shpB.GetPoint( ptrPart, ptrVert ) ;
						shpPoint.AddPoint( ptg ) ;
						if ( Relate( shpPoint, shpA, "T" ) )
							result.Add( ptg ) ;
					}
				}
				obj = shpPoint ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			} else {
				if ( shpA.ShapeType == DRAROVEL_ShapeType.Polygon ) {
					FGraphA = new global::Internal.TopologyShape( false, shpA, this ) ;
				} else {
					// Non-polygon shapes are turned into a processed copy before the context is
					// built. The copy is freed at the end.
					copyA = shpA.CreateCopy() ;
					CopySplitParts( shpA, copyA ) ;
					FGraphA = new global::Internal.TopologyShape( true, copyA, this ) ;
				}

				// An empty context cannot cross anything, so the method returns whatever
				// FreeObject leaves in result, which is expected to be null.
				if ( ( FGraphA as global::Internal.TopologyShape ).Count == 0 ) {
					LorlaRel.RTL.__Global.FreeObject( ref FGraphA ) ;
					obj = copyB ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					obj = copyA ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					obj = result ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					return obj as DRAROVEL_PointList ;
				}

				if ( shpB.ShapeType == DRAROVEL_ShapeType.Polygon ) {
					FGraphB = new global::Internal.TopologyShape( false, shpB, this ) ;
				} else {
					copyB = shpB.CreateCopy() ;
					CopySplitParts( shpB, copyB ) ;
					FGraphB = new global::Internal.TopologyShape( true, copyB, this ) ;
				}

				if ( ( FGraphB as global::Internal.TopologyShape ).Count == 0 ) {
					LorlaRel.RTL.__Global.FreeObject( ref FGraphA ) ;
					LorlaRel.RTL.__Global.FreeObject( ref FGraphB ) ;
					obj = copyB ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					obj = copyA ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					obj = result ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					return obj as DRAROVEL_PointList ;
				}

				// Links the two contexts at their intersections. Afterward every vertex with isShared
				// set is a crossing point.
				IntersectGraphs() ;

				global::Internal.TopologyShape ctx = FGraphA as global::Internal.TopologyShape ;
				int numRings = ctx.GetPartCount() ;
				for ( int ptrPart = 0 ; ptrPart < numRings ; ptrPart++ ) { //for all rings
					ctx.SetActivePart( ptrPart ) ;
					global::Internal.TopologyVertex vertA = ctx.GetActivePart().vertices[ 0 ] ;
					global::Internal.TopologyVertex vertB = vertA.nextVertex ;
					int count = ctx.GetActivePart().vertices.Count ;

					for ( int ptrVert = 0 ; ptrVert < count ; ptrVert++ ) { //for all vert
						if ( ptrVert > 0 ) {
							vertA = vertB ;
							vertB = vertA.nextVertex ;
						}

						if ( vertA.isShared ) {
							result.Add( vertA.position ) ;
							ClearSharedFlags( vertA ) ;
						}
					}
				}

				LorlaRel.RTL.__Global.FreeObject( ref FGraphA ) ;
				LorlaRel.RTL.__Global.FreeObject( ref FGraphB ) ;
				obj = copyB ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				obj = copyA ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			}

			// An empty result is freed, matching the documented null return.
			if ( result.Count == 0 ) {
				obj = result ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				result = obj as DRAROVEL_PointList ;
			}

			return result ;
		}

		/// <summary>
		/// Find the crossing points of two shapes, with 3D coordinates.
		/// </summary>
		/// <param name="_shpA">first shape</param>
		/// <param name="_shpB">second shape</param>
		/// <returns>list of crossing points or null if there are none</returns>
		public DRAROVEL_Point3DList GetCrossings3D( DRAROVEL_Shape _shpA, DRAROVEL_Shape _shpB ) {
			DRAROVEL_Shape shpA, shpB ;
			DRAROVEL_Shape copyA, copyB ;
			DRAROVEL_Point3DList result ;
			object obj ;

			if ( _shpA == null || _shpB == null )
				return null ;

			result = new DRAROVEL_Point3DList() ;

			// This is the same flow as GetCrossings, but it keeps Z values and uses CopySplitParts3D and ClearSharedFlags3D.
			if ( _shpA.ShapeType >= _shpB.ShapeType ) {
				shpA = _shpA ;
				shpB = _shpB ;
			} else {
				shpA = _shpB ;
				shpB = _shpA ;
			}

			FShapeA = shpA ;
			FShapeB = shpB ;
			copyA = null ;
			copyB = null ;
			FreeGraphs() ;

			if ( shpB.ShapeType == DRAROVEL_ShapeType.Point ||
			     shpB.ShapeType == DRAROVEL_ShapeType.MultiPoint ) {
				if ( shpA.ShapeType == DRAROVEL_ShapeType.Polygon ||
				     shpA.ShapeType == DRAROVEL_ShapeType.Arc )
					RelatePrepare( shpA ) ;

				DRAROVEL_Shape shpPoint = new DRAROVEL_ShapePoint() ;
				shpPoint.Lock( DRAROVEL_Lock.Extent ) ;
				int numParts = shpB.GetNumParts() ;
				for ( int ptrPart = 0 ; ptrPart < numParts ; ptrPart++ ) {
					int count = shpB.GetPartSize( ptrPart ) ;
					for ( int ptrVert = 0 ; ptrVert < count ; ptrVert++ ) {
						shpPoint.Reset() ;
						shpPoint.AddPart() ;
						DRAROVEL_Point3D ptg = shpB.GetPoint3D( ptrPart, ptrVert ) ;
						shpPoint.AddPoint3D( ptg ) ;
						if ( Relate( shpPoint, shpA, "T" ) )
							result.Add( ptg ) ;
					}
				}
				obj = shpPoint ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			} else {
				if ( shpA.ShapeType == DRAROVEL_ShapeType.Polygon ) {
					FGraphA = new global::Internal.TopologyShape( false, shpA, this ) ;
				} else {
					copyA = shpA.CreateCopy() ;
					CopySplitParts3D( shpA, copyA ) ;
					FGraphA = new global::Internal.TopologyShape( true, copyA, this ) ;
				}

				if ( ( FGraphA as global::Internal.TopologyShape ).Count == 0 ) {
					LorlaRel.RTL.__Global.FreeObject( ref FGraphA ) ;
					obj = copyB ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					obj = copyA ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					obj = result ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					return obj as DRAROVEL_Point3DList ;
				}

				if ( shpB.ShapeType == DRAROVEL_ShapeType.Polygon ) {
					FGraphB = new global::Internal.TopologyShape( false, shpB, this ) ;
				} else {
					copyB = shpB.CreateCopy() ;
					CopySplitParts3D( shpB, copyB ) ;
					FGraphB = new global::Internal.TopologyShape( true, copyB, this ) ;
				}

				if ( ( FGraphB as global::Internal.TopologyShape ).Count == 0 ) {
					LorlaRel.RTL.__Global.FreeObject( ref FGraphA ) ;
					LorlaRel.RTL.__Global.FreeObject( ref FGraphB ) ;
					obj = copyB ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					obj = copyA ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					obj = result ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					return obj as DRAROVEL_Point3DList ;
				}

				IntersectGraphs() ;

				global::Internal.TopologyShape ctx = FGraphA as global::Internal.TopologyShape ;
				int numRings = ctx.GetPartCount() ;
				for ( int ptrPart = 0 ; ptrPart < numRings ; ptrPart++ ) { //for all rings
					ctx.SetActivePart( ptrPart ) ;
					global::Internal.TopologyVertex vertA = ctx.GetActivePart().vertices[ 0 ] ;
					global::Internal.TopologyVertex vertB = vertA.nextVertex ;
					int count = ctx.GetActivePart().vertices.Count ;

					for ( int ptrVert = 0 ; ptrVert < count ; ptrVert++ ) { //for all vert
						if ( ptrVert > 0 ) {
							vertA = vertB ;
							vertB = vertA.nextVertex ;
						}

						if ( vertA.isShared ) {
							result.Add( vertA.position3D ) ;
							ClearSharedFlags3D( vertA ) ;
						}
					}
				}

				LorlaRel.RTL.__Global.FreeObject( ref FGraphA ) ;
				LorlaRel.RTL.__Global.FreeObject( ref FGraphB ) ;
				obj = copyB ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				obj = copyA ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			}

			if ( result.Count == 0 ) {
				obj = result ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				result = obj as DRAROVEL_Point3DList ;
			}

			return result ;
		}

		#endregion

		#region Properties
		/// <summary>
		/// Max tolerance for topology processing.
		/// </summary>
		public double Tolerance {
			get { return FTolerance ; }
			set { fset_Tolerance( value ) ; }
		}

		/// <summary>
		/// Use ShapesSimpleFix on dissolve, intersect and process.
		/// </summary>
		public bool ForceShapeFixing {
			get { return FForceShapeFixing ; }
			set { FForceShapeFixing = value ; }
		}

		/// <summary>
		/// Event fired during topology processing. 
		/// </summary>
		public event DRAROVEL_BusyEvent BusyEvent {
			add {FBusyEvent = Delegate.Combine(FBusyEvent, value) as DRAROVEL_BusyEvent;}
			remove {FBusyEvent = Delegate.Remove(FBusyEvent, value) as DRAROVEL_BusyEvent;}
		}

		#endregion

	}
	#endregion
}
