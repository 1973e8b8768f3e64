/*
 * Helper steps for DRAROVEL_Topology operations, each reading and writing a state struct passed by
 * ref. The split-by-arc helpers work on the topology's FGraphA and FGraphB shapes. ppPG gives
 * FGraphA contours their edges, and rpPW and NpPI build reversed, shifted copies of FGraphB
 * contours; for shared vertices they insert split vertices beside the FGraphA partners through
 * npPE or vpPY, and KpPC then resets FGraphA classes. Edges made by ppPG, rpPW and NpPI go into
 * FNewEdges, which FreeSplitEdges frees, and many steps switch a shape's active part with
 * SetActivePart, which later GetActivePart calls depend on. The buffer helpers share a circle
 * table that RpPn fills and AddCircleReversed and LpP9 then read, while the rest free lists,
 * compact a point array, restore shape locks and pick the largest shape.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using System.Timers;

using LorlaRel.RTL;

using LorlaRel.RENNORIX;


#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_Topology : DRAROVEL_ObjectDisposable
	{
		 /// <summary>
		 /// For every contour of FGraphA, walks the ring by nextVertex from vertices[0] and creates
		 /// one edge from each vertex to its successor. Each edge becomes the vertex's nextEdge and
		 /// the successor's prevEdge and is added to FNewEdges. The inner loop runs Count times, so
		 /// a closed ring of Count vertices gets Count edges, the last one closing back to
		 /// vertices[0]. Example: A→B→C→A gives edges AB, BC and CA. A vertex whose nextVertex is
		 /// itself stops the walk early.
		 /// </summary>
		 internal static void ppPG( ref SplitByArcState state ) {
			  global::Internal.TopologyEdge edge;
			  global::Internal.TopologyVertex sym, lsym;
			  int nonodes, li;
			  int si;
			  {
					// stop is the last part index; with no parts the guard skips the do-loop, a
					// pattern every loop in these helpers follows.
					int stop = ((state.topology.FGraphA as global::Internal.TopologyShape)).GetPartCount() - 1;
					si = 0;
					if ((si <= stop)) {
						 // SetActivePart decides which part GetActivePart returns, so every
						 // GetActivePart call in this pass refers to part si.
						 do  {	 (( state.topology.FGraphA as global::Internal.TopologyShape )).SetActivePart( si );
							  sym = (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices[0] as global::Internal.TopologyVertex;
							  lsym = sym.nextVertex as global::Internal.TopologyVertex;
							  nonodes = (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Count - 1;
							  {
									int stop1 = nonodes;
									li = 0;
									if ((li <= stop1)) {
										 // On the first pass sym and lsym are already set from
										 // vertices[0], so the advance happens only from the
										 // second pass on.
										 do  {	if ((li > 0)) {
												  sym = lsym;
												  lsym = sym.nextVertex as global::Internal.TopologyVertex;
												  if ((sym == lsym)) {
														break;
												  }
											  }
											  edge = new global::Internal.TopologyEdge();
											  edge.startVertex = sym as global::Internal.TopologyVertex;
											  edge.endVertex = lsym as global::Internal.TopologyVertex;
											  sym.nextEdge = edge;
											  lsym.prevEdge = edge;
											  // The class of the vertex's next side picks the edge
											  // class: TW stays TW, TY becomes TW, and TX or any
											  // other class becomes TTT. In the last three cases
											  // both facing vertex sides are rewritten too, so the
											  // edge and its two endpoints agree.
											  if ((sym.nextSegmentClass == global::Internal.TopologySegmentClass.TW)) {
													edge.segmentClass = global::Internal.TopologySegmentClass.TW;
											  }
											  else if ((sym.nextSegmentClass == global::Internal.TopologySegmentClass.TY)) {	 edge.segmentClass = global::Internal.TopologySegmentClass.TW;
													sym.nextSegmentClass = global::Internal.TopologySegmentClass.TW;
													lsym.prevSegmentClass = global::Internal.TopologySegmentClass.TW;
											  }
											  else if ((sym.nextSegmentClass == global::Internal.TopologySegmentClass.TX)) {	 edge.segmentClass = global::Internal.TopologySegmentClass.TTT;
													sym.nextSegmentClass = global::Internal.TopologySegmentClass.TTT;
													lsym.prevSegmentClass = global::Internal.TopologySegmentClass.TTT;
											  }
											  else {	 edge.segmentClass = global::Internal.TopologySegmentClass.TTT;
													sym.nextSegmentClass = global::Internal.TopologySegmentClass.TTT;
													lsym.prevSegmentClass = global::Internal.TopologySegmentClass.TTT;
											  }
											  // FNewEdges holds every new edge; FreeSplitEdges
											  // later frees each entry of it.
											  state.topology.FNewEdges.Add(edge);
											  li++;
										 } while (!( li > stop1)) ;
									}
							  }
								si++;
						 } while (!( si > stop)) ;
					}
			  }
		 }
		 /// <summary>
		 /// For each contour of FGraphB, appends to the same vertex list a copy of its vertices in
		 /// reverse order, shifted by the snap offsets, and joins original and copy into one ring.
		 /// The last original vertex leads to its own copy, the copies run backwards, and the copy
		 /// of vertices[0] leads back to vertices[0]. Example: with originals A, B, C the ring
		 /// becomes A→B→C→C'→B'→A'→A. A shared original gets a split vertex beside its FGraphA
		 /// partner through npPE.
		 /// </summary>
		 internal static void rpPW( ref SplitByArcState state ) {
			  // param carries the copy vertex (sym_v), the FGraphA partner (comm_v) and the split
			  // vertex (c1v) to npPE; it starts from the default value.
			  ArcSplitVertices empty = default(ArcSplitVertices);
			  ArcSplitVertices param = empty;
			  global::Internal.TopologyVertex sym, fsym, nsym, psym;
			  int nonodes, li, lj, lpos, si;
			  Internal.RingVertexCrossing side;
			  double llowdx,llowdy,lmargin,lhighdx;
			  // nonodes here is the number of contours in FGraphB, not a vertex count.
			  nonodes = (state.topology.FGraphB as global::Internal.TopologyShape).GetPartCount();
			  // The offsets are the base value FSnapOffset scaled by 10000 and 9876. Because the factors
			  // differ, the copy is shifted by different amounts in X and Y.
			  lmargin = state.topology.FSnapOffset * 10000 ;
			  llowdx = lmargin ;
			  lhighdx = state.topology.FSnapOffset * 9876;
			  llowdy = lhighdx ;
			  {
					int stop = nonodes - 1;
					si = 0;
					if ((si <= stop)) {
						 // For each contour, make a reversed copy shifted by the offset and link
						 // it into a closed ring. Shared vertices are split against the contours
						 // in FGraphA.
						 do  {	 (( state.topology.FGraphB as global::Internal.TopologyShape )).SetActivePart( si );
							  // li holds the vertex count before any copy is appended. Copies are
							  // added after index li-1, so indices 0 to li-1 still address the
							  // originals throughout the loop below.
							  li = (state.topology.FGraphB as global::Internal.TopologyShape).GetActivePart().vertices.Count;
							  fsym = (state.topology.FGraphB as global::Internal.TopologyShape).GetActivePart().vertices[0] as global::Internal.TopologyVertex;
							  // The first and last original vertices get TTT on the sides that
							  // face the joining edges to and from the copy.
							  fsym.prevSegmentClass = global::Internal.TopologySegmentClass.TTT;
							  nsym = (state.topology.FGraphB as global::Internal.TopologyShape).GetActivePart().vertices[li - 1] as global::Internal.TopologyVertex;
							  nsym.nextSegmentClass = global::Internal.TopologySegmentClass.TTT;
							  // The sign of each offset follows the direction from the last vertex
							  // to its prevVertex neighbour.
							  if ((nsym.position.X < nsym.prevVertex.position.X )) {
									if ((nsym.position.Y < nsym.prevVertex.position.Y )) {
										 llowdx = -( lmargin );
										 llowdy = lhighdx ;
									}
									else {
										 llowdx = lmargin ;
										 llowdy = lhighdx ;
									}
							  }
							  else if ((nsym.position.Y < nsym.prevVertex.position.Y )) {
									llowdx = -( lmargin );
									llowdy = -( lhighdx );
							  }
							  else {
									llowdx = lmargin ;
									llowdy = -( lhighdx );
							  }
							  // This first edge leaves the last original vertex. The loop's first
							  // pass ends it at the first copy vertex.
							  state.edge = new global::Internal.TopologyEdge();
							  state.topology.FNewEdges.Add( state.edge );
							  state.edge.segmentClass = global::Internal.TopologySegmentClass.TTT;
							  state.edge.sharedEdge = null   ;
							  state.edge.startVertex = nsym as global::Internal.TopologyVertex;
							  nsym.nextEdge = state.edge;
							  psym = nsym;
							  {
									int stop2 = 0;
									// lj walks the original vertices from last to first, which is
									// what makes the copy run in reverse order.
									lj = li - 1;
									if ((lj >= stop2))
										 do  {	 sym = (state.topology.FGraphB as global::Internal.TopologyShape).GetActivePart().vertices[lj] as global::Internal.TopologyVertex;
											  // Each pass ends the pending edge at the new copy
											  // vertex and opens the next edge from it. The edge
											  // opened in the last pass is ended at vertices[0]
											  // after the loop.
											  param.sym_v = new global::Internal.TopologyVertex();
											  param.sym_v.prevEdge = state.edge ;
											  param.sym_v.prevSegmentClass = state.edge.segmentClass ;
											  state.edge.endVertex = param.sym_v as global::Internal.TopologyVertex;
											  psym.nextVertex = param.sym_v as global::Internal.TopologyVertex;
											  state.edge = new global::Internal.TopologyEdge();
											  state.topology.FNewEdges.Add( state.edge );
											  // Because the copy runs backwards, the edge leaving
											  // the copy of vertices[lj] takes the class of the
											  // original's prev side. The edge leaving the copy of
											  // vertices[0] joins back to vertices[0] and gets
											  // TTT.
											  if ((lj == 0)) {
													state.edge.segmentClass = global::Internal.TopologySegmentClass.TTT;
											  }
											  else {
													state.edge.segmentClass = sym.prevSegmentClass;
											  }
											  state.edge.sharedEdge = null   ;
											  state.edge.startVertex = param.sym_v as global::Internal.TopologyVertex;
											  param.sym_v.nextEdge = state.edge;
											  param.sym_v.nextSegmentClass = state.edge.segmentClass;
											  (state.topology.FGraphB as global::Internal.TopologyShape).GetActivePart().vertices.Add( param.sym_v );
											  param.sym_v.owner = sym.owner;
											  param.sym_v.prevVertex = psym;
											  param.sym_v.isShared = sym.isShared;
											  param.sym_v.sourcePoint = sym.sourcePoint;
											  param.sym_v.sourcePoint3D = sym.sourcePoint3D;
											  // The position is copied and then shifted by the
											  // offsets. position3D takes the shifted X and Y,
											  // while its other coordinates stay as copied.
											  param.sym_v.position = sym.position;
											  param.sym_v.position3D = sym.position3D;
											  param.sym_v.position.X = param.sym_v.position.X + llowdx;
											  param.sym_v.position.Y = param.sym_v.position.Y + llowdy;
											  param.sym_v.position3D.X = param.sym_v.position.X;
											  param.sym_v.position3D.Y = param.sym_v.position.Y;
											  if ((sym.isShared )) {
													// A two-vertex ring of nextShared links means there is
													// exactly one partner vertex. Otherwise the loop
													// below walks the whole ring of partners.
													if ((sym == sym.nextShared.nextShared )) {
														 // The partner is looked up in every FGraphA contour.
														 // The search leaves the contour that holds it
														 // active, with lpos at its index. When the last
														 // contour searched does not hold it, lpos is -1;
														 // with zero contours lpos keeps its starting 0.
														 lpos = 0;	param.comm_v = sym.nextShared as global::Internal.TopologyVertex;
														 {
															  int stop3 = (state.topology.FGraphA as global::Internal.TopologyShape).GetPartCount() - 1;
															  li = 0;
															  if ((li <= stop3))
																	 do  {	 (( state.topology.FGraphA as global::Internal.TopologyShape )).SetActivePart( li );
																		  lpos = (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.IndexOf( param.comm_v );
																		  if ((lpos >= 0 )) {
																				break;
																		  }
																		  li++;
																	 } while (!( li > stop3)) ;
														 }
														 if ((lpos >= 0 )) {
															  // When the original's next side is TW and its prev
															  // side is TTT, TX or TY, the split vertex goes in
															  // front of the partner; the mirrored case below puts
															  // it after. Inserting into the vertex list at lpos
															  // keeps the list order in step with the ring links.
															  if (( sym.nextSegmentClass == global::Internal.TopologySegmentClass.TW ) && ( (sym.prevSegmentClass == global::Internal.TopologySegmentClass.TTT ) || ( sym.prevSegmentClass == global::Internal.TopologySegmentClass.TX ) || ( sym.prevSegmentClass == global::Internal.TopologySegmentClass.TY ) )
	){
																	// npPE must run first, because it creates param.c1v.
																	// The following lines link c1v between the partner's
																	// previous vertex and the partner.
																	npPE(ref state,ref param);
																	param.comm_v.prevVertex.nextVertex = param.c1v;
																	param.c1v.prevVertex = param.comm_v.prevVertex ;
																	param.c1v.nextVertex = param.comm_v as global::Internal.TopologyVertex ;
																	param.comm_v.prevVertex = param.c1v as global::Internal.TopologyVertex ;
																	param.comm_v.prevSegmentClass = global::Internal.TopologySegmentClass.TW ;
																	param.c1v.nextSegmentClass = global::Internal.TopologySegmentClass.TW ;
																	(state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Insert( lpos,param.c1v );
															  }
															  else if ( ( sym.prevSegmentClass == global::Internal.TopologySegmentClass.TW ) && ( (sym.nextSegmentClass == global::Internal.TopologySegmentClass.TTT ) || ( sym.nextSegmentClass == global::Internal.TopologySegmentClass.TX ) || ( sym.nextSegmentClass == global::Internal.TopologySegmentClass.TY ) )
	){
																	// Same as above but after the partner: c1v is linked
																	// between the partner and its old next vertex, and
																	// the TW class is set on the sides facing each
																	// other.
																	npPE(ref state,ref param);
																	param.c1v.prevVertex = param.comm_v as global::Internal.TopologyVertex ;
																	param.c1v.nextVertex = param.comm_v.nextVertex;
																	param.comm_v.nextVertex.prevVertex = param.c1v as global::Internal.TopologyVertex ;
																	param.comm_v.nextVertex = param.c1v as global::Internal.TopologyVertex ;
																	param.comm_v.nextSegmentClass = global::Internal.TopologySegmentClass.TW ;
																	param.c1v.prevSegmentClass = global::Internal.TopologySegmentClass.TW ;
																	// When the partner is the last list entry, Add puts
																	// c1v at the end; otherwise c1v is inserted right
																	// after the partner at lpos+1.
																	if (( lpos == (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Count-1 )) {
																		 (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Add( param.c1v );
																	}
																	else {
																		 (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Insert( lpos+1,param.c1v );
																	}
															  }
															  else if ((sym.prevSegmentClass == global::Internal.TopologySegmentClass.TW ) && (sym.nextSegmentClass == global::Internal.TopologySegmentClass.TW )) {
																	// With TW on both sides no split vertex is made, and
																	// the copy, the original and its partner all stop
																	// being shared.
																	param.sym_v.isShared = false;
																	sym.isShared = false;
																	sym.nextShared.isShared = false    ;
															  }
															  else {
																	// Any other mix of classes only unmarks the copy;
																	// the original and its partner stay shared.
																	param.sym_v.isShared = false   ;
															  }
														 }
														 else {
															  // The partner lies in no FGraphA contour, so the
															  // original is detached from sharing. psym is set
															  // here and again after the branch.
															  psym = param.sym_v as global::Internal.TopologyVertex;
															  sym.isShared = false   ;
															  sym.nextShared = null   ;
														 }
													}
													else {
														 // nsym is reused to remember the original vertex
														 // where the walk around the nextShared ring starts;
														 // its earlier value is not read again for this
														 // contour.
														 nsym = sym;
														 do  {
															  // Each pass handles the partner that follows sym in
															  // the nextShared ring. sym then moves on to that
															  // partner, so the walk goes round the ring.
															  lpos = 0;	param.comm_v = sym.nextShared as global::Internal.TopologyVertex;
															  {
																	int stop4 = (state.topology.FGraphA as global::Internal.TopologyShape).GetPartCount() - 1;
																	li = 0;
																	if ((li <= stop4))
																		 do  {	 (( state.topology.FGraphA as global::Internal.TopologyShape )).SetActivePart( li );
																			  lpos = (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.IndexOf( param.comm_v );
																			  if ((lpos >= 0 )) {
																					break;
																			  }
																			  li++;
																		 } while (!( li > stop4)) ;
															  }
															  if ((lpos < 0 )) {
																	psym = param.sym_v as global::Internal.TopologyVertex;
																	sym.isShared = false   ;
																	sym.nextShared = null   ;
																	break;
															  }
															  // ClassifyCrossing on the partner's contour decides
															  // the side: T3 inserts the split vertex before the
															  // partner, T2 after it, and any other answer unmarks
															  // sharing and ends the walk.
															  side = (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().ClassifyCrossing( param.comm_v, nsym  ) ;
															  if ((side == Internal.RingVertexCrossing.T3 )) {
																	npPE(ref state,ref param);
																	param.comm_v.prevVertex.nextVertex = param.c1v;
																	param.c1v.prevVertex = param.comm_v.prevVertex ;
																	param.c1v.nextVertex = param.comm_v as global::Internal.TopologyVertex ;
																	param.comm_v.prevVertex = param.c1v as global::Internal.TopologyVertex ;
																	param.comm_v.prevSegmentClass = global::Internal.TopologySegmentClass.TW ;
																	param.c1v.nextSegmentClass = global::Internal.TopologySegmentClass.TW ;
																	(state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Insert( lpos,param.c1v );
															  }
															  else if ((side == Internal.RingVertexCrossing.T2 )) {
																	npPE(ref state,ref param);
																	param.c1v.prevVertex = param.comm_v as global::Internal.TopologyVertex ;
																	param.c1v.nextVertex = param.comm_v.nextVertex;
																	param.comm_v.nextVertex.prevVertex = param.c1v as global::Internal.TopologyVertex ;
																	param.comm_v.nextVertex = param.c1v as global::Internal.TopologyVertex ;
																	param.comm_v.nextSegmentClass = global::Internal.TopologySegmentClass.TW ;
																	param.c1v.prevSegmentClass = global::Internal.TopologySegmentClass.TW ;
																	if (( lpos == (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Count-1 )) {
																		 (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Add( param.c1v );
																	}
																	else {
																		 (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Insert( lpos+1,param.c1v );
																	}
															  }
															  else {
																	// With TW on both sides of the starting original,
																	// the copy, the current sym and its partner stop
																	// being shared; otherwise only the copy does. Either
																	// way the walk ends here.
																	if ((nsym.prevSegmentClass == global::Internal.TopologySegmentClass.TW ) && (nsym.nextSegmentClass == global::Internal.TopologySegmentClass.TW )) {
																		 param.sym_v.isShared = false;
																		 sym.isShared = false;
																		 sym.nextShared.isShared = false    ;
																		 break;
																	}
																	else {
																		 param.sym_v.isShared = false    ;
																		 break;
																	}
															  }
															  // The walk stops when the next partner would be the
															  // starting vertex again, so each partner in the ring
															  // is handled once.
															  if ((param.comm_v.nextShared == nsym as global::Internal.TopologyVertex )) {
																	{ break; }
															  }
															  else {
																	sym = sym.nextShared;
															  }
														 } while (true) ;
													}
											  }
											  // psym must end every pass as the latest copy
											  // vertex, because the next pass links
											  // psym.nextVertex to the next copy.
											  psym = param.sym_v as global::Internal.TopologyVertex;
											  lj--;
										 } while (!( lj < stop2)) ;
							  }
							  // Closing the ring: the edge left open by the last pass ends at
							  // vertices[0], and the last copy becomes vertices[0]'s previous
							  // vertex.
							  state.edge.endVertex = fsym as global::Internal.TopologyVertex;
							  psym.nextVertex = fsym as global::Internal.TopologyVertex;
							  fsym.prevVertex = psym as global::Internal.TopologyVertex;
							  fsym.prevEdge = state.edge;
								si++;
						 } while (!( si > stop)) ;
					}
			  }
		 }
		 /// <summary>
		 /// Make the split vertex c1v at the copy's position, keeping owner from the partner vertex.
		 /// </summary>
		 internal static void npPE( ref SplitByArcState state,ref ArcSplitVertices param ) {
			  param.c1v = new global::Internal.TopologyVertex();
			  param.c1v.owner = param.comm_v.owner;
			  param.c1v.sourcePoint = param.sym_v.sourcePoint;
			  param.c1v.sourcePoint3D = param.sym_v.sourcePoint3D;
			  param.c1v.position = param.sym_v.position;
			  param.c1v.position3D = param.sym_v.position3D;
			  param.c1v.isShared = true;
			  // LinkCrossing receives the copy and the new split vertex. The caller links c1v into
			  // the partner's ring only after this returns.
			  LinkCrossing( ref state, param.sym_v, param.c1v ) ;
		 }
		 /// <summary>
		 /// Builds the split vertex for NpPI the same way npPE does for rpPW. Owner comes from
		 /// comm_v, source points and positions from sym_v, and c1v starts shared before both are
		 /// passed to LinkCrossing.
		 /// </summary>
		 internal static void vpPY( ref SplitByArcState state,ref PolygonSplitVertices param ) {
			  param.c1v = new global::Internal.TopologyVertex();
			  param.c1v.owner = param.comm_v.owner;
			  param.c1v.sourcePoint = param.sym_v.sourcePoint;
			  param.c1v.sourcePoint3D = param.sym_v.sourcePoint3D;
			  param.c1v.position = param.sym_v.position;
			  param.c1v.position3D = param.sym_v.position3D;
			  param.c1v.isShared = true;
			  LinkCrossing( ref state, param.sym_v, param.c1v ) ;
		 }
		 /// <summary>
		 /// Builds a new part from part 0 of FGraphB. It walks that ring by prevVertex from
		 /// vertices[0], copies each vertex shifted along X by FSnapOffset*10000, and links the
		 /// copies in walk order with new edges into a closed ring. Shared vertices split their
		 /// FGraphA partners. KpPC then resets FGraphA classes, and the new part is added to
		 /// FGraphB with part 0 as its outerPart.
		 /// </summary>
		 internal static void NpPI( ref SplitByArcState state ) {
			  PolygonSplitVertices empty = default(PolygonSplitVertices);
			  PolygonSplitVertices param = empty;
			  global::Internal.TopologyVertex sym, userSym;
			  global::Internal.TopologyVertex lsym_first;
			  global::Internal.TopologyVertex lsym_prev;
			  int nonodes, lpos;
			  int li;
			  global::Internal.TopologyPart space;
			  global::Internal.TopologyEdge rleft_edge;
			 (state.topology.FGraphB as global::Internal.TopologyShape).SetActivePart( 0 );
			  nonodes = (state.topology.FGraphB as global::Internal.TopologyShape).GetActivePart().vertices.Count;
			  space = new global::Internal.TopologyPart();
			  // One copy is made per vertex, so the vertex count is reserved up front.
			  space.vertices.Capacity = nonodes;
			  userSym = (state.topology.FGraphB as global::Internal.TopologyShape).GetActivePart().vertices[0] as global::Internal.TopologyVertex;
			  sym = userSym as global::Internal.TopologyVertex;
			  lsym_prev = null;
			  lsym_first = null;
			  rleft_edge = null   ;
			  do  {
					state.edge = new global::Internal.TopologyEdge();
					state.topology.FNewEdges.Add( state.edge );
					// The edge class comes from the original's prev side, since the walk runs
					// backwards. TX becomes TY, and TY becomes TTT, with the original's prev side
					// rewritten to TTT; any other class is copied.
					if ((sym.prevSegmentClass == global::Internal.TopologySegmentClass.TX )) {
						 state.edge.segmentClass = global::Internal.TopologySegmentClass.TY;
					}
					else if ((sym.prevSegmentClass == global::Internal.TopologySegmentClass.TY )) {
						 sym.prevSegmentClass = global::Internal.TopologySegmentClass.TTT;
						 state.edge.segmentClass = global::Internal.TopologySegmentClass.TTT;
					}
					else {
						 state.edge.segmentClass = sym.prevSegmentClass;
					}
					// The copy's next side faces the edge just made. Its prev side is linked to
					// the previous copy's edge, except for the first copy, which is kept in
					// lsym_first and linked after the loop.
					param.sym_v = new global::Internal.TopologyVertex();
					param.sym_v.nextEdge = state.edge ;
					param.sym_v.nextSegmentClass = state.edge.segmentClass;
					state.edge.startVertex = param.sym_v as global::Internal.TopologyVertex;
					if ((lsym_prev != null )) {
						 lsym_prev.nextVertex = param.sym_v as global::Internal.TopologyVertex;
						 rleft_edge.endVertex = param.sym_v as global::Internal.TopologyVertex;
						 param.sym_v.prevSegmentClass = rleft_edge.segmentClass;
						 param.sym_v.prevVertex = lsym_prev as global::Internal.TopologyVertex;
						 param.sym_v.prevEdge = rleft_edge;
					}
					else {
						 lsym_first = param.sym_v;
					}
					state.edge.sharedEdge = null   ;
					space.vertices.Add( param.sym_v );
					param.sym_v.owner = sym.owner;
					param.sym_v.isShared = sym.isShared;
					param.sym_v.sourcePoint = sym.sourcePoint;
					param.sym_v.sourcePoint3D = sym.sourcePoint3D;
					param.sym_v.position = sym.position;
					param.sym_v.position3D = sym.position3D;
					// Only X is shifted here, whereas rpPW shifts both axes. position3D takes the
					// new X.
					param.sym_v.position.X = param.sym_v.position.X + (state.topology.FSnapOffset * 10000);
					param.sym_v.position3D.X = param.sym_v.position.X;
					if ((sym.isShared )) {
						 // lpos walks the FGraphA parts and li receives the partner's index. The
						 // part where the partner is found stays active for the inserts below.
						 li = 0;	param.comm_v = sym.nextShared as global::Internal.TopologyVertex;
						 {
							  int stop = (state.topology.FGraphA as global::Internal.TopologyShape).GetPartCount() - 1;
							  lpos = 0;
							  if ((lpos <= stop))
									do  {	 (( state.topology.FGraphA as global::Internal.TopologyShape )).SetActivePart( lpos );
										 li = (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.IndexOf( param.comm_v );
										 if ((li >= 0 )) {
											  break;
										 }
										 lpos++;
									} while (!( lpos > stop)) ;
						 }
						 // When the partner vertex is in no contour of FGraphA, the vertex stops
						 // being shared. The continue jumps straight to the loop test and skips
						 // the advance below, so sym is not moved on.
						 if ((li < 0 )) {
							  lsym_prev = param.sym_v as global::Internal.TopologyVertex;
							  sym.isShared = false   ;
							  sym.nextShared = null   ;
							  continue;
						 }
						 // The split goes before the partner when the original has TW on its next
						 // side but not its prev side, or TX next with TTT prev. c1v also takes
						 // over the partner's previous edge, which is retargeted to end at c1v,
						 // and the partner is left with no prevEdge.
						 if ((( ( sym.nextSegmentClass == global::Internal.TopologySegmentClass.TW ) && !( sym.prevSegmentClass == global::Internal.TopologySegmentClass.TW ) ) || ( ( sym.nextSegmentClass == global::Internal.TopologySegmentClass.TX ) &&
(sym.prevSegmentClass == global::Internal.TopologySegmentClass.TTT ) ) )) {
							  vpPY(ref state,ref param);
							  param.comm_v.prevVertex.nextVertex = param.c1v;
							  param.c1v.prevVertex = param.comm_v.prevVertex ;
							  param.c1v.nextVertex = param.comm_v as global::Internal.TopologyVertex ;
							  param.comm_v.prevVertex = param.c1v as global::Internal.TopologyVertex ;
							  param.comm_v.prevSegmentClass = global::Internal.TopologySegmentClass.TW ;
							  param.c1v.nextSegmentClass = global::Internal.TopologySegmentClass.TW ;
							  param.c1v.prevEdge = param.comm_v.prevEdge;
							  param.c1v.prevEdge.endVertex = param.c1v as global::Internal.TopologyVertex ;
							  param.comm_v.prevEdge = null   ;
							  (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Insert( li,param.c1v );
						 }
						 else if ((( ( sym.prevSegmentClass == global::Internal.TopologySegmentClass.TW ) && !( sym.nextSegmentClass == global::Internal.TopologySegmentClass.TW ) ) || ( ( sym.prevSegmentClass == global::Internal.TopologySegmentClass.TX ) &&
(sym.nextSegmentClass == global::Internal.TopologySegmentClass.TTT ) ) )) {
							  // Mirrored case: c1v goes after the partner and takes over the
							  // partner's next edge, which now starts at c1v. The list insert
							  // follows the same last-entry rule as in rpPW.
							  vpPY(ref state,ref param);
							  param.c1v.prevVertex = param.comm_v as global::Internal.TopologyVertex ;
							  param.c1v.nextVertex = param.comm_v.nextVertex;
							  param.comm_v.nextVertex.prevVertex = param.c1v as global::Internal.TopologyVertex ;
							  param.comm_v.nextVertex = param.c1v as global::Internal.TopologyVertex ;
							  param.c1v.nextEdge = param.comm_v.nextEdge;
							  param.c1v.nextEdge.startVertex = param.c1v as global::Internal.TopologyVertex ;
							  param.comm_v.nextEdge = null   ;
							  param.comm_v.nextSegmentClass = global::Internal.TopologySegmentClass.TW ;
							  param.c1v.prevSegmentClass = global::Internal.TopologySegmentClass.TW ;
							  if ((li == (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Count-1 )) {
									(state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Add( param.c1v );
							  }
							  else {
									(state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices.Insert( li+1,param.c1v );
							  }
						 }
						 else if ((sym.prevSegmentClass == global::Internal.TopologySegmentClass.TW ) && (sym.nextSegmentClass == global::Internal.TopologySegmentClass.TW )) {
							  // With TW on both sides no split vertex is made, and the copy, the
							  // original and the partner are unmarked. Any other class mix falls
							  // through unchanged, so the copy keeps the sharing flag copied from
							  // the original.
							  param.sym_v.isShared = false;
							  sym.isShared = false;
							  sym.nextShared.isShared = false    ;
						 }
					}
					// The current copy and its open edge become the predecessor for the next copy.
					lsym_prev = param.sym_v as global::Internal.TopologyVertex;
					rleft_edge = state.edge;
					sym = sym.prevVertex;
					// nonodes counts down from the vertex count and is held at 0 once it reaches 1
					// or less. The loop ends by the ring check below, not by this count.
					nonodes--;
					if ((nonodes <= 1 )) {
						 nonodes = 0;
					}
					// The walk ends on returning to vertices[0], so each vertex of a closed ring
					// is copied once. Example: ring A→B→C→A walked by prevVertex gives copies A',
					// C', B' in that order.
					if ((sym == (state.topology.FGraphB as global::Internal.TopologyShape).GetActivePart().vertices[0] as global::Internal.TopologyVertex )) {
						 break;
					}
			  } while (!( sym == userSym )) ;
			  // Closing: the last edge ends at the first copy, and the first copy's prev links,
			  // left unset in the first pass, are filled in.
			  state.edge.endVertex = lsym_first;
			  param.sym_v.nextVertex = lsym_first;
			  lsym_first.prevVertex = param.sym_v as global::Internal.TopologyVertex;
			  lsym_first.prevEdge = state.edge;
			  lsym_first.prevSegmentClass = state.edge.segmentClass;
			  // KpPC runs after all splits, so the classes just written on FGraphA partners and
			  // split vertices are reset in one pass.
			  KpPC(ref state,ref param);
			 (state.topology.FGraphB as global::Internal.TopologyShape).AddPart( space   );
			  // The new part gets the negated doubled area of FGraphB's active part, and that part
			  // becomes its outerPart; both are read after AddPart.
			  space.doubledArea = -( (state.topology.FGraphB as global::Internal.TopologyShape).GetActivePart().doubledArea );
			  space.outerPart = (state.topology.FGraphB as global::Internal.TopologyShape).GetActivePart() as global::Internal.TopologyPart;
		 }
		 /// <summary>
		 /// Reset to TTT every edge side of the FGraphA contours that is not tagged TX or TY.
		 /// </summary>
		 internal static void KpPC( ref SplitByArcState state,ref PolygonSplitVertices param ) {
			  global::Internal.TopologyVertex psym, sym;
			  int li;
			  {
					// The part count here comes from numParts, whereas the other loops use
					// GetPartCount.
					int stop = (state.topology.FGraphA as global::Internal.TopologyShape).numParts - 1;
					li = 0;
					if ((li <= stop)) {
						 do  {	 (( state.topology.FGraphA as global::Internal.TopologyShape )).SetActivePart( li );
							  sym = (state.topology.FGraphA as global::Internal.TopologyShape).GetActivePart().vertices[0] as global::Internal.TopologyVertex;
							  psym = sym as global::Internal.TopologyVertex;
							  // A vertex whose prev side is TX or TY is left as it is on both
							  // sides.
							  do  {	if (!( sym.prevSegmentClass == global::Internal.TopologySegmentClass.TX ) && ! ( sym.prevSegmentClass == global::Internal.TopologySegmentClass.TY ) ) {
									  // A next side is reset only when the vertex has a next edge.
									  // An edge's own class is reset when the walk reaches its end
									  // vertex, which finds the edge as its prevEdge, unless that
									  // end vertex has TX or TY on its prev side.
									  if ((sym.nextEdge != null )) {
											sym.nextSegmentClass = global::Internal.TopologySegmentClass.TTT;
									  }
									  if ((sym.prevEdge != null )) {
											sym.prevSegmentClass = global::Internal.TopologySegmentClass.TTT;
											sym.prevEdge.segmentClass = global::Internal.TopologySegmentClass.TTT;
									  }
								 }
								 // The walk follows prevVertex and stops on returning to
								 // vertices[0], so each contour's ring must be closed.
								 sym = sym.prevVertex;
							  } while (!( sym == psym )) ;
								li++;
						 } while (!( li > stop)) ;
					}
			  }
		 }
		 /// <summary>
		 /// Frees every node group from last to first through FreeNodeList, storing each one in
		 /// FNodeGroup before the call. It then frees the FNodeGroups list and writes back into the
		 /// field whatever FreeObject leaves in the reference.
		 /// </summary>
		 internal static void FreeNodeGroups( ref SplitByArcState state ) {
			  int li;
			  object obj;
			  {
					int stop = 0;
					li = state.topology.FNodeGroups.Count - 1;
					if ((li >= stop))
						 do  {	 state.topology.FNodeGroup = state.topology.FNodeGroups[li] as TList<Object>;
							 state.topology.FreeNodeList(state.topology.FNodeGroup);
							 li--;
						 } while (!( li < stop)) ;
			  }
			  // FreeObject takes a ref object, so the list goes through a local and the result is
			  // cast back into the field.
			  obj = state.topology.FNodeGroups;
			  LorlaRel.RTL.__Global.FreeObject( ref obj );
			  state.topology.FNodeGroups = obj as TList<Object>;
		 }
		 /// <summary>
		 /// Frees each edge collected in FNewEdges by ppPG, rpPW and NpPI, from last to first, then
		 /// frees the list itself the same way FreeNodeGroups does.
		 /// </summary>
		 internal static void FreeSplitEdges( ref SplitByArcState state ) {
			  int li;
			  object obj;
			  {
					int stop = 0;
					li = state.topology.FNewEdges.Count - 1;
					if ((li >= stop))
						 do  {	 LorlaRel.RTL.__Global.FreeObjectNotNil( state.topology.FNewEdges[li] as global::Internal.TopologyEdge   );
							  li--;
						 } while (!( li < stop)) ;
			  }
			  obj = state.topology.FNewEdges;
			  LorlaRel.RTL.__Global.FreeObject( ref obj );
			  state.topology.FNewEdges = obj as TList<Object>;
		 }
		 /// <summary>
		 /// Closes a gap in ptarray: the points kept end at index, an optional crosspt follows, and
		 /// the points from spts_start to ptno-1 are moved down behind them. ptno becomes the new
		 /// count. Example: index 2, spts_start 6, ptno 9 with add_cross_pt puts crosspt at 3 and
		 /// old 6 to 8 at 4 to 6, giving ptno 7.
		 /// </summary>
		 internal static void CompactPoints( ref DeleteLoopsState state, int index, int spts_start, bool add_cross_pt = false ) {
			  int finish, scan;
			  finish = index + 1;
			  if ((add_cross_pt )) {
					state.ptarray[finish] = state.crosspt;
					finish++;
			  }
			  {
					int stop = state.ptno - 1;
					scan = spts_start;
					if ((scan <= stop))
						 do  {	state.ptarray[finish] = state.ptarray[scan];
								finish++;
								 scan++;
						 } while (!( scan > stop)) ;
			  }
			  state.ptno = finish;
		 }
		 /// <summary>
		 /// For each of the two shapes that belongs to a layer, drops any lock and reapplies the
		 /// saved level, leaving the shape unlocked when that level is None. Shapes with no layer
		 /// are left alone. FProjectionLocked is cleared in every case.
		 /// </summary>
		 internal static void RestoreLocks( ref CombineState state ) {
			  if ((state._shpA.Layer != null )) {
					state._shpA.Unlock();
					if ((state.llevel_a != DRAROVEL_Lock.None )) {
						 state._shpA.Lock( state.llevel_a  );
					}
			  }
			  if ((state._shpB.Layer != null )) {
					state._shpB.Unlock();
					if ((state.llevel_b != DRAROVEL_Lock.None )) {
						 state._shpB.Lock( state.llevel_b  );
					}
			  }
			 state.topology.FProjectionLocked = false   ;
		 }
		 /// <summary>
		 /// Pick as FShapeA the shape whose extent has the largest side. When two are equal, the
		 /// earlier shape is kept.
		 /// </summary>
		 internal static void PickLargestShape( ref UnionOnListState state ) {
			  DRAROVEL_Extent param;
			  double maxlen_rec, llen;
			  DRAROVEL_Shape tmp_shape;
			  int i;
			 // _shpList must hold at least one shape, since index 0 is read without a check.
			 state.topology.FShapeA = state._shpList[0] as DRAROVEL_Shape   ;
			 param = state.topology.FShapeA.Extent;
			  maxlen_rec = LorlaRel.RTL.__Global.Max( (param.XMax - state.topology.FShapeA.Extent.XMin), (state.topology.FShapeA.Extent.YMax - state.topology.FShapeA.Extent.YMin) );
			  {
					int stop = state._shpList.Count - 1;
					i = 1;
					if ((i <= stop))
						 do  {	 tmp_shape = state._shpList[i];
							 param = tmp_shape.Extent;
							  llen = LorlaRel.RTL.__Global.Max( (param.XMax - tmp_shape.Extent.XMin), (tmp_shape.Extent.YMax - tmp_shape.Extent.YMin) );
							  // Example: extents of 10 by 4, 6 by 12 and 12 by 3 give largest
							  // sides 10, 12 and 12, so the second shape is picked.
							  if ((llen > maxlen_rec)) {
									state.topology.FShapeA = tmp_shape;
									maxlen_rec = llen;
							  }
							 i++;
						 } while (!( i > stop)) ;
			  }
		 }
		 /// <summary>
		 /// Frees list items from index Count - (Count &amp; 1) - 1 down to 0, then clears the
		 /// list. Count 5 gives 5-1-1 = 3, so items 3 to 0 are freed and item 4 is only removed by
		 /// Clear. Count 4 also starts at 3.
		 /// </summary>
		 internal static void npPh( ref UnionOnListState state,TList<Object> lst ) {
			  int li;
			  {
					int stop = 0;
					li = lst.Count - ( lst.Count & 1 ) - 1;
					if ((li >= stop))
						 do  {	 LorlaRel.RTL.__Global.FreeObjectNotNil( lst[li]  );
							  li--;
						 } while (!( li < stop)) ;
			  }
			 lst.Clear();
		 }
		 /// <summary>
		 /// Each of cntrList, cntr2List and rl that is not null has its items freed from last to
		 /// first and is then freed through FreeObject. Afterwards busy reporting is switched off,
		 /// and FBusyEvent is raised once with -1, -1 and the current FAbort.
		 /// </summary>
		 internal static void FreeUnionLists( ref UnionOnListState state ) {
			  int li;
			  object obj;
			  if ((state.cntrList != null )) {
					{
						 int stop = 0;
						 li = state.cntrList.Count - 1;
						 if ((li >= stop))
							  do  {	 LorlaRel.RTL.__Global.FreeObjectNotNil( state.cntrList[li]  );
									li--;
							  } while (!( li < stop)) ;
					}
					obj = state.cntrList;
					LorlaRel.RTL.__Global.FreeObject( ref obj );
					state.cntrList = obj as TList<Object>;
			  }
			  if ((state.cntr2List != null )) {
					{
						 int stop = 0;
						 li = state.cntr2List.Count - 1;
						 if ((li >= stop))
							  do  {	 LorlaRel.RTL.__Global.FreeObjectNotNil( state.cntr2List[li]  );
									li--;
							  } while (!( li < stop)) ;
					}
					obj = state.cntr2List;
					LorlaRel.RTL.__Global.FreeObject( ref obj );
					state.cntr2List = obj as TList<Object>;
			  }
			  if ((state.rl != null )) {
					{
						 int stop = 0;
						 li = state.rl.Count - 1;
						 if ((li >= stop))
							  do  {	 LorlaRel.RTL.__Global.FreeObjectNotNil( state.rl[li]  );
									li--;
							  } while (!( li < stop)) ;
					}
					obj = state.rl;
					LorlaRel.RTL.__Global.FreeObject( ref obj );
					state.rl = obj as TList<Object>;
			  }
			 state.topology.FReportBusy = false   ;
			 state.topology.FBusyEvent( state.topology, new DRAROVEL_BusyEventArgs( -1, -1, state.topology.FAbort ) ) ;
		 }
		 /// <summary>
		 /// Fills full_circle with points on a circle of radius dist around the origin, starting at
		 /// (0, -dist). The first loop rotates that point to fill indices 0 to pi2_points, and the
		 /// second mirrors them across the X axis into pi2_points+1 to 2*pi2_points. The third
		 /// mirrors the entries below pipoints across the Y axis into pipoints+1 to 2*pipoints-1,
		 /// so indices pipoints-1 down to 1 must already be filled by the first two loops.
		 /// </summary>
		 internal static void RpPn( ref MakeBufferState state ) {
			  DRAROVEL_Point pgi = new DRAROVEL_Point() ;
			  int index;
			  pgi.X = 0;
			  pgi.Y = -state.dist;
			 state.full_circle[0] = pgi;
			 state.angle_pi2 = Math.PI / 2;
			  {
					int stop = state.pi2_points;
					index = 1;
					if ((index <= stop))
						 do  {	 state.step_angle = (state.angle_pi2 * index) / state.pi2_points;
							 LorlaRel.RTL.__Global.SinCos( state.step_angle    ,ref state.sin_angle,ref  state.cos_angle);
							 state.full_circle[index].X = (pgi.X * state.cos_angle) - (pgi.Y * state.sin_angle);
							 state.full_circle[index].Y = (pgi.X * state.sin_angle) + (pgi.Y * state.cos_angle);
							 index++;
						 } while (!( index > stop)) ;
			  }
			  {
					int stop = state.pi2_points;
					index = 1;
					if ((index <= stop))
						 do  {	 state.full_circle[state.pi2_points + index].X = state.full_circle[state.pi2_points - index].X;
							 state.full_circle[state.pi2_points + index].Y = -state.full_circle[state.pi2_points - index].Y;
							 index++;
						 } while (!( index > stop)) ;
			  }
			  {
					int stop = state.pipoints - 1;
					index = 1;
					if ((index <= stop))
						 do  {	 state.full_circle[state.pipoints + index].X = -state.full_circle[state.pipoints - index].X;
							 state.full_circle[state.pipoints + index].Y = state.full_circle[state.pipoints - index].Y;
							 index++;
						 } while (!( index > stop)) ;
			  }
		 }
		 /// <summary>
		 /// Adds the 2*pipoints circle points, centred on ptg, to the polygon from the last index
		 /// down, so they come out in the opposite order to full_circle. The polygon is then marked
		 /// fixed. RpPn must have filled full_circle first.
		 /// </summary>
		 internal static void AddCircleReversed( ref MakeBufferState state,DRAROVEL_ShapePolygon polygon ) {
			  DRAROVEL_Point pgi = new DRAROVEL_Point() ;
			  int index;
			  {
					int stop = 0;
					index = 2 * state.pipoints - 1;
					if ((index >= stop))
						 do  {	 pgi.X = state.full_circle[index].X + state.ptg.X;
							  pgi.Y = state.full_circle[index].Y + state.ptg.Y;
							 polygon.AddPoint( pgi );
							  index--;
						 } while (!( index < stop)) ;
			  }
			 polygon.IsFixed = true    ;
		 }
		 /// <summary>
		 /// Adds to state.polygon one outline piece for the segment from ptg to ptg_next. The piece
		 /// is a run of circle points around ptg_next, the points offset sideways by dist at each
		 /// end, and two circle points around ptg. It returns false and adds nothing when the two
		 /// points coincide, and true otherwise.
		 /// </summary>
		 internal static bool LpP9( ref MakeBufferState state ) {
			  bool result = default(bool) ;
			  int index, lt2, lt3;
			  double dx, dy, param;
			  int lt2_0;
			  int lt3_0;
			  dx = state.ptg_next.X - state.ptg.X;
			  dy = state.ptg_next.Y - state.ptg.Y;
			  // A vertical segment gets π/2 when it points up and 3π/2 when it points down. A
			  // zero-length segment returns false before anything is written.
			  if ((dx == 0 )) {
					if ((dy > 0 )) {
						 state.step_angle = Math.PI / 2;
					}
					else if ((dy < 0 )) {
						 state.step_angle = 3 * (Math.PI / 2);
					}
					else {
						 result = false;
						 return result;
					}
			  }
			  else {	 state.step_angle = (Math.PI / 2) - LorlaRel.RTL.__Global.ArcTan2( dx,dy);
			  }
			  // A negative angle is raised by 2π so it is not below 0, which keeps the table index
			  // computed next non-negative.
			  if ((state.step_angle < 0 )) {
					state.step_angle = state.step_angle + 2 * Math.PI;
			  }
			  LorlaRel.RTL.__Global.SinCos( state.step_angle    ,ref state.sin_angle,ref  state.cos_angle);
			  // param is the angle measured in table steps, since the 2*pipoints entries span 2π.
			  // Example: pipoints 8 and angle π/2 give param 4, lt2 4 and an exact hit, so lt3 is
			  // 8. An angle between entries gives lt3 9, one more step.
			  param = state.step_angle * (state.pipoints / Math.PI);
			  lt2 = (int)( LorlaRel.RTL.__Global.TruncS( param ) );
			  if ((param != lt2 )) {
					lt3 = state.pipoints + 1;
			  }
			  else {
					lt3 = state.pipoints;
			  }
			  lt2_0 = lt2;
			  // lt2_0 and lt3_0 are lt2 and lt2+lt3 wrapped into 0 to 2*pipoints-1; in the example
			  // they are 4 and 12.
			  while (( lt2_0 >= (2 * state.pipoints) )) {
					lt2_0 -= (int)( ( 2 * state.pipoints ) );
			  }
			  lt3_0 = lt2 + lt3;
			  while (( lt3_0 >= (2 * state.pipoints) )) {
					lt3_0 -= (int)( ( 2 * state.pipoints ) );
			  }
			  DRAROVEL_Point pt_start = new DRAROVEL_Point();
			  DRAROVEL_Point pt_end = new DRAROVEL_Point();
			  pt_start.X = state.full_circle[lt2_0].X + state.ptg.X;
			  pt_start.Y = state.full_circle[lt2_0].Y + state.ptg.Y;
			  pt_end.X = state.full_circle[lt3_0].X + state.ptg.X;
			  pt_end.Y = state.full_circle[lt3_0].Y + state.ptg.Y;
			  // The run around ptg_next starts one entry after lt2 and wraps to 0 at 2*pipoints,
			  // filling shp_buf[1] to shp_buf[lt3-1]. In the example that is table entries 5 to
			  // 11.
			  lt2++;
			  {
					int stop = lt3 - 1;
					index = 1;
					if ((index <= stop))
						 do  {	 if ((lt2 >= (2 * state.pipoints) )) {
									lt2 = 0;
							  }
							  state.shp_buf[index] .X = state.full_circle[lt2].X + state.ptg_next.X;
							  state.shp_buf[index] .Y = state.full_circle[lt2].Y + state.ptg_next.Y;
							  lt2++;
							 index++;
						 } while (!( index > stop)) ;
			  }
			  // shp_buf[0] and shp_buf[lt3] first hold only the sideways offset (dist·sin,
			  // -dist·cos) and its negation, without any centre point added.
			  state.shp_buf[0 ].X = state.dist * state.sin_angle;
			  state.shp_buf[0 ].Y = -state.dist * state.cos_angle;
			  state.shp_buf[lt3 +0 ].X = -state.dist * state.sin_angle;
			  state.shp_buf[lt3 +0 ].Y = state.dist * state.cos_angle;
			  state.shp_buf[lt3 +0 +1 ].X = state.shp_buf[lt3+0].X + state.ptg.X;
			  state.shp_buf[lt3 +0 +1 ].Y = state.shp_buf[lt3+0].Y + state.ptg.Y;
			 // The two circle points around ptg sit between the offset points at the ptg end, end
			 // point first and then start point.
			 state.shp_buf[lt3 +0 +2 ] = pt_end;
			 state.shp_buf[lt3 +0 +3 ] = pt_start;
			  // The ptg-side offset points at lt3+1 and lt3+4 are built from the bare offsets.
			  // These lines must therefore stay ahead of the ptg_next shifts below, or the offsets
			  // would carry both centres.
			  state.shp_buf[((lt3 +0 )+2)+2 ].X = state.shp_buf[0 ].X + state.ptg.X;
			  state.shp_buf[((lt3 +0 )+2)+2 ].Y = state.shp_buf[0 ].Y + state.ptg.Y;
			  state.shp_buf[0 ].X = state.shp_buf[0 ].X + state.ptg_next.X;
			  state.shp_buf[0 ].Y = state.shp_buf[0 ].Y + state.ptg_next.Y;
			  state.shp_buf[lt3 +0 ].X = state.shp_buf[lt3 +0 ].X + state.ptg_next.X;
			  state.shp_buf[lt3 +0 ].Y = state.shp_buf[lt3 +0 ].Y + state.ptg_next.Y;
			  {
					int stop = 0;
					// Points go to the polygon from lt3+4 down to 0, lt3+5 in all, so the piece is
					// added in reverse buffer order.
					index = ((lt3 +0 )+2)+2;
					if ((index >= stop))
						 do  {	 state.polygon.AddPoint( state.shp_buf[index] );
							  index--;
						 } while (!( index < stop)) ;
			  }
			 state.polygon.IsFixed = true    ;
			  result = true;
			  return result;
		 }
	}
}
