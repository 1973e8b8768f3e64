/*
 * Finds where the outlines of two layers, FGraphA and FGraphB, touch, cross or share end points,
 * and adds linked nodes to both. It also decides which classified edges survive a combine
 * operation. IntersectGraphs may first swap the layers. It then walks each part and segment of the
 * outer layer, rejecting far pairs by extents before measuring distances. Every insertion or
 * removal in a vertex list restarts the walk from cursors kept across passes, and the new nodes
 * are linked through JoinSharedRings. KeepsNode later reads the segment class and owner of each
 * edge to choose a layer, using the current FCombineType.
 */
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;
namespace LorlaRel.RENNORIX
{

	public partial class DRAROVEL_Topology : DRAROVEL_ObjectDisposable
	{

		/// <summary>
		/// Finds touches, crossings and shared end points between the outlines of FGraphA and FGraphB
		/// within tolerance FSnapOffset/FSnapDistance, inserts linked nodes into both layers and honours an abort
		/// request through FAbort.
		/// </summary>
		internal void IntersectGraphs()
		{ // perform operation on two layers
			DRAROVEL_Point3D p3 = default(DRAROVEL_Point3D), m3 = default(DRAROVEL_Point3D);
			DRAROVEL_Extent rc = default(DRAROVEL_Extent);
			DRAROVEL_Point p;
			bool b, b1, b3;
			DRAROVEL_Line s = default(DRAROVEL_Line), r = default(DRAROVEL_Line);
			int i, i1, i2, i3;
			double pd1, pd2, df2, df3, pdm, dss, des, dse, dee, dl1, dr1, dl2, dr2;
			ushort ops;
			global::Internal.TopologyVertex itri, itrr, prtr, prtrr, pndt, pnd, pndr;
			global::Internal.TopologyPart itr, otr;

			bool changedly;
			object tmp;
			bool brb;
			int pos, ptr, prt, prn, itrn, itrin, nnext, nrnext, nshp, nprev, nrshp, prprev, prg;
			long cno;
			long noperations;
			DRAROVEL_BusyEventArgs pme;

			// p is passed by ref to GisGetLinesCrossing, which writes the crossing point into it;
			// elsewhere it is reassigned from vertex positions, so it must not be null.
			p = new DRAROVEL_Point();

			changedly = false;
			// The && tests bind tighter than ||, so the four extent tests form one alternative. A
			// and B swap when A's extent lies strictly inside B's, when A has more parts, or when
			// A has fewer vertices (Count). Example: A with 3 parts and B with 2 parts causes a
			// swap.
			if (
				(((global::Internal.TopologyShape)FGraphA).Extent.YMin > ((global::Internal.TopologyShape)FGraphB).Extent.YMin) &&
				(((global::Internal.TopologyShape)FGraphA).Extent.YMax < ((global::Internal.TopologyShape)FGraphB).Extent.YMax) &&
				(((global::Internal.TopologyShape)FGraphA).Extent.XMin > ((global::Internal.TopologyShape)FGraphB).Extent.XMin) &&
				(((global::Internal.TopologyShape)FGraphA).Extent.XMax < ((global::Internal.TopologyShape)FGraphB).Extent.XMax) ||
				(((global::Internal.TopologyShape)FGraphA).GetPartCount() > ((global::Internal.TopologyShape)FGraphB).GetPartCount()) ||
				(((global::Internal.TopologyShape)FGraphA).Count < ((global::Internal.TopologyShape)FGraphB).Count)
			   )
			{

				tmp = FGraphA;  FGraphA = FGraphB;  FGraphB = tmp;
				// changedly records the swap so the end of the method can restore the original
				// roles of FGraphA and FGraphB.
				changedly = true;
			}

			// main loop
			FNewRingCount = 0;
			FFixingShape = false;

			// cno adds up the vertex counts of finished parts; together with i1 it estimates how
			// far the work has got against noperations.
			cno = 0;
			prg = 0;

			// noperations is read after the swap, so progress is measured over whichever layer
			// drives the outer loop.
			noperations = ((global::Internal.TopologyShape)FGraphA).Count;

			nshp = ((global::Internal.TopologyShape)FGraphA).GetPartCount() - 1;
			for (i = 0; i <= nshp; i++) // for each shape of this layer
			{
				((global::Internal.TopologyShape)FGraphA).SetActivePart(i);
				// SetActivePart must come first, because new nodes for this layer are inserted
				// through GetActivePart further down.
				itr = ((global::Internal.TopologyShape)FGraphA).partList[i];

				// Skip shapes whose extent, widened by FSnapOffset, lies wholly outside the other layer;
				// the four tests are independent rejections on each side.
				if (itr.extent.YMin > ((global::Internal.TopologyShape)FGraphB).Extent.YMax + FSnapOffset)
					continue;
				if (itr.extent.YMax < ((global::Internal.TopologyShape)FGraphB).Extent.YMin - FSnapOffset)
					continue;
				if (itr.extent.XMin > ((global::Internal.TopologyShape)FGraphB).Extent.XMax + FSnapOffset)
					continue;
				if (itr.extent.XMax < ((global::Internal.TopologyShape)FGraphB).Extent.XMin - FSnapOffset)
					continue;

				// The per-segment extents in segmentExtents are built lazily and must exist before segmentExtents is
				// indexed below.
				if (itr.segmentExtents == null)
					itr.BuildSegmentExtents(FSnapOffset);

				// pos, prt and itrin are resume cursors: the vertex index in itr, the vertex index
				// in the current other part, and the index of that other part. They outlive each
				// pass of the do loop, so a restart after an edit picks up where the edit happened
				// instead of at the start.
				pos = 0;
				prt = 0;
				itrin = 0;

				// The part loop restarts from pos whenever the lists were edited (brb false),
				// because inserting or removing nodes shifts the indices of vertices.
				do // for each part of shape
				{
					// brb stays true while no vertex list has been changed; each insertion or
					// removal below sets it false.
					brb = true;
					if (pos >= itr.vertices.Count)
						break;
					ptr = pos;
					itri = itr.vertices[ptr];
					itrr = itri.nextVertex;
					// The upper bound is read once per pass, while inserts and removals change
					// vertices.Count during the pass.
					nprev = itr.vertices.Count - 1;
					for (i1 = ptr; i1 <= nprev; i1++) // for each vertex of part
					{
						pos = i1;
						// nnext is the index after i1 and wraps to 0 on the last vertex; a new
						// node between itri and itrr is inserted there. A wrap to 0 means the node
						// is appended, which keeps the closing segment at the end of the list.
						if (i1 < itr.vertices.Count - 1)
							nnext = i1 + 1;
						else
							nnext = 0;
						// On the first pass itri/itrr were set before the loop; after that, step
						// along the nextVertex links instead of indexing vertices again.
						if (i1 > ptr)
						{
							itri = itrr;
							itrr = itri.nextVertex;
						}

						// Unlike the bounding-box tests below, which skip a single segment with
						// continue, these four tests break out and end the scan of the rest of the
						// part.
						if (itr.segmentExtents[i1].YMin > ((global::Internal.TopologyShape)FGraphB).Extent.YMax)
							break;
						if (itr.segmentExtents[i1].YMax < ((global::Internal.TopologyShape)FGraphB).Extent.YMin)
							break;
						if (itr.segmentExtents[i1].XMin > ((global::Internal.TopologyShape)FGraphB).Extent.XMax)
							break;
						if (itr.segmentExtents[i1].XMax < ((global::Internal.TopologyShape)FGraphB).Extent.XMin)
							break;

						// rc is the segment's bounding box grown by FSnapOffset; each side is tested as
						// soon as it is computed so that a reject costs as little as possible.
						rc.YMin = LorlaRel.RTL.__Global.Min(itri.position.Y, itrr.position.Y) - FSnapOffset;
						if (((global::Internal.TopologyShape)FGraphB).Extent.YMax < rc.YMin)
							continue;
						rc.YMax = LorlaRel.RTL.__Global.Max(itri.position.Y, itrr.position.Y) + FSnapOffset;
						if (((global::Internal.TopologyShape)FGraphB).Extent.YMin > rc.YMax)
							continue;
						rc.XMin = LorlaRel.RTL.__Global.Min(itri.position.X, itrr.position.X) - FSnapOffset;
						if (((global::Internal.TopologyShape)FGraphB).Extent.XMax < rc.XMin)
							continue;
						// Example: for a segment (0,0)-(10,5) with FSnapOffset 1, rc ends as X
						// from -1 to 11 and Y from -1 to 6. The same rc also filters the segments
						// of each part of the other layer below.
						rc.XMax = LorlaRel.RTL.__Global.Max(itri.position.X, itrr.position.X) + FSnapOffset;
						if (((global::Internal.TopologyShape)FGraphB).Extent.XMin > rc.XMax)
							continue;

						// update progress
						// avoid too frequent checking
						if (FReportBusy && ((i1 % 1000) == 0))
						{
							// When FProgressPending is 0, prg keeps its previous value, which
							// starts at 0.
							if (FProgressPending != 0)
							{
								// Example: FProgressPending 100, i1 + cno 2000, noperations 8000 gives prg 25.
								prg = (int)(FProgressPending * (i1 + cno) / noperations);
							}
							pme = new DRAROVEL_BusyEventArgs(FProgressPos + prg, FProgressMax, FAbort);
							try
							{
								FBusyEvent(this, pme);
							}
							finally
							{
								FAbort = pme.Abort; tmp = pme; LorlaRel.RTL.__Global.FreeObject(ref tmp); pme = (DRAROVEL_BusyEventArgs)tmp;
							}
							// This break leaves only the vertex loop; FAbort is checked again
							// after the do loop and after the part, so the cleanup at the end of
							// the method still runs.
							if (FAbort)
								break;
						}

						// searches nodes for each cross-section
						itrn = itrin;

						nrshp = ((global::Internal.TopologyShape)FGraphB).GetPartCount() - 1;
						for (i2 = itrn; i2 <= nrshp; i2++) // for each shape in other layer
						{
							itrin = i2;
							((global::Internal.TopologyShape)FGraphB).SetActivePart(i2);
							otr = ((global::Internal.TopologyShape)FGraphB).partList[i2];

							// fast checking if above not coincide
							if (((global::Internal.TopologyShape)FGraphB).GetPartCount() > 1)
							{
								if (itr.extent.YMin > otr.extent.YMax + FSnapOffset)
									continue;
								if (itr.extent.YMax < otr.extent.YMin - FSnapOffset)
									continue;
								if (itr.extent.XMin > otr.extent.XMax + FSnapOffset)
									continue;
								if (itr.extent.XMax < otr.extent.XMin - FSnapOffset)
									continue;
							}

							// When the cached index lies past this part's last vertex, it is reset
							// to 0 and the part is not scanned on this visit.
							if (prt >= otr.vertices.Count) // check if can be skipped by cache
								prt = 0;
							else
							{
								if (otr.segmentExtents == null)
									otr.BuildSegmentExtents(FSnapOffset);

								prn = prt;
								prtr = otr.vertices[prn];
								prtrr = prtr.nextVertex;
								prprev = otr.vertices.Count - 1;
								for (i3 = prn; i3 <= prprev; i3++) // for each vertex of other shape
								{
									prt = i3;
									if (i3 < otr.vertices.Count - 1)
										nrnext = i3 + 1;
									else
										nrnext = 0;
									if (i3 > prn)
									{
										prtr = prtrr;
										prtrr = prtr.nextVertex;
									}

									// The other layer's segment is compared with rc, this
									// segment's box widened by the offset; break ends the scan of
									// that part for the current segment.
									if (otr.segmentExtents[i3].YMin > rc.YMax)
										break;
									if (otr.segmentExtents[i3].YMax < rc.YMin)
										break;
									if (otr.segmentExtents[i3].XMin > rc.XMax)
										break;
									if (otr.segmentExtents[i3].XMax < rc.XMin)
										break;

									// When both ends of the other segment lie on the same outer
									// side of rc, it cannot come within range; when both segments
									// are already classified, no new node is needed.
									if ((prtr.position.X < rc.XMin) && (prtrr.position.X < rc.XMin))
										prt++;
									else if ((prtr.position.X > rc.XMax) && (prtrr.position.X > rc.XMax))
										prt++;
									else if ((prtr.position.Y < rc.YMin) && (prtrr.position.Y < rc.YMin))
										prt++;
									else if ((prtr.position.Y > rc.YMax) && (prtrr.position.Y > rc.YMax))
										prt++;
									else if ((prtr.nextSegmentClass != global::Internal.TopologySegmentClass.UnknownTopoNode) && (itri.nextSegmentClass != global::Internal.TopologySegmentClass.UnknownTopoNode))
										prt++;
									else
									{
										// check for intersection collisions
										dse = __Global.GisPoint2Point(itri.position, prtrr.position);
										des = __Global.GisPoint2Point(itrr.position, prtr.position);

										// Reversed coincidence: each end of this segment lies
										// within FSnapDistance of the opposite end of the other segment.
										// Both ends are snapped onto the other layer and marked
										// EE; the continue skips a pair already marked EE.
										if ((dse < FSnapDistance) && (des < FSnapDistance))
										{
											if (itri.nextSegmentClass == global::Internal.TopologySegmentClass.CommonTopoNodeEE)
												continue;
											// The vertices are linked before their positions are
											// copied, so the ends of this layer take the other
											// layer's coordinates exactly.
											JoinSharedRings(itri, prtrr);
											JoinSharedRings(itrr, prtr);

											itri.position = prtrr.position;
											itrr.position = prtr.position;

											itri.position3D = prtrr.position3D;
											itrr.position3D = prtr.position3D;

											itri.nextSegmentClass = global::Internal.TopologySegmentClass.CommonTopoNodeEE;
											itrr.prevSegmentClass = global::Internal.TopologySegmentClass.CommonTopoNodeEE;
											prtr.nextSegmentClass = global::Internal.TopologySegmentClass.CommonTopoNodeEE;
											prtrr.prevSegmentClass = global::Internal.TopologySegmentClass.CommonTopoNodeEE;

											// This break leaves brb true, so prt is reset and the
											// next part of the other layer is tried for the same
											// segment.
											break;
										}

										// Same-direction coincidence is tested only after the
										// reversed case, so very short segments that match both
										// ways are classed EE. Example: with FSnapDistance 0.5,
										// two segments of length 0.2 with the same ends meet the
										// dse/des test first.
										dss = __Global.GisPoint2Point(itri.position, prtr.position);
										dee = __Global.GisPoint2Point(itrr.position, prtrr.position);

										if ((dss < FSnapDistance) && (dee < FSnapDistance))
										{
											if (itri.nextSegmentClass == global::Internal.TopologySegmentClass.CommonTopoNodeDD)
												continue;
											JoinSharedRings(itri, prtr);
											JoinSharedRings(itrr, prtrr);

											itri.position = prtr.position;
											itri.position3D = prtr.position3D;
											itrr.position = prtrr.position;
											itrr.position3D = prtrr.position3D;

											itri.nextSegmentClass = global::Internal.TopologySegmentClass.CommonTopoNodeDD;
											itrr.prevSegmentClass = global::Internal.TopologySegmentClass.CommonTopoNodeDD;
											prtr.nextSegmentClass = global::Internal.TopologySegmentClass.CommonTopoNodeDD;
											prtrr.prevSegmentClass = global::Internal.TopologySegmentClass.CommonTopoNodeDD;

											break;
										}

										// ops is a bit mask of candidate vertices: 1 means prtr
										// lies near this segment, 2 prtrr near this segment, 4
										// itri near the other segment and 8 itrr near the other
										// segment. b3 turns false when any tested vertex already
										// shares a ring with an end of the opposite segment, and
										// that later blocks a computed crossing.
										b = false;
										pndt = null;
										ops = 0;
										b3 = true;

										// df2 and df3 start at FTolerance, so when they are not
										// measured they cannot beat pdm in the strict comparisons
										// below.
										df3 = this.FTolerance;
										df2 = this.FTolerance;

										// check intersection
										if (prtr.nextShared == null)
											b1 = true;
										else if (
												 !(this.IsOnSharedRing(prtr, itri)) &&
												 !(this.IsOnSharedRing(prtr, itrr))
												)
											b1 = true;
										else
										{
											b1 = false;
											b3 = false;
										}

										if (b1)
										{
											pd1 = __Global.GisLine2Point(itri.position, itrr.position, prtr.position);
											if (pd1 < FSnapDistance)
											{
												// A candidate counts when it lies on the line, or
												// when its line distance is no larger than its
												// distance to both reference end points. Example:
												// pd1 0.3 with dss 0.4 and des 2 adds bit 1.
												if ((pd1 == 0) || ((pd1 <= dss) && (pd1 <= des)))
												{
													ops += 1;
												}
											}
										}
										else
											pd1 = this.FTolerance;

										if (itri.nextShared == null)
											b1 = true;
										else if (
												 !(this.IsOnSharedRing(itri, prtr)) &&
												 !(this.IsOnSharedRing(itri, prtrr))
												)
											b1 = true;
										else
										{
											b1 = false;
											b3 = false;
										}

										if (b1)
										{
											pd2 = __Global.GisLine2Point(prtr.position, prtrr.position, itri.position);
											if (pd2 < FSnapDistance)
											{
												if ((pd2 == 0) || ((pd2 <= dss) && (pd2 <= dse)))
												{
													ops += 4;
												}
											}
										}
										else
											pd2 = this.FTolerance;

										// The far ends prtrr and itrr are examined only when
										// neither prtr nor itri qualified.
										if (ops == 0)
										{
											if (prtrr.nextShared == null)
												b1 = true;
											else if (
													 !(this.IsOnSharedRing(prtrr, itri)) &&
													 !(this.IsOnSharedRing(prtrr, itrr))
													)
												b1 = true;
											else
											{
												b1 = false;
												b3 = false;
											}

											if (b1)
											{
												df2 = __Global.GisLine2Point(itri.position, itrr.position, prtrr.position);
												if (df2 < FSnapDistance)
												{
													if ((df2 == 0) || ((df2 <= dse) && (df2 <= dee)))
													{
														ops += 2;
													}
												}
											}

											// The test of itrr is skipped when its next link
											// points back to itrr itself.
											if (!(itrr.nextVertex == itrr))
											{
												if (itrr.nextShared == null)
													b1 = true;
												else if (
														 !(this.IsOnSharedRing(itrr, prtr)) &&
														 !(this.IsOnSharedRing(itrr, prtrr))
														)
													b1 = true;
												else
												{
													b1 = false;
													b3 = false;
												}

												if (b1)
												{
													df3 = __Global.GisLine2Point(prtr.position, prtrr.position, itrr.position);
													if (df3 < FSnapDistance)
													{
														if ((df3 == 0) || ((df3 <= des) && (df3 <= dee)))
														{
															ops += 8;
														}
													}
												}
											}
										}

										// Among the candidates the one at the smallest distance
										// wins. pdm starts at FTolerance, which serves as "no
										// candidate"; the losing bits are cleared. p is the 2D
										// point, m3 carries this layer's Z/M and p3 the other
										// layer's Z/M.
										if (ops != 0)
										{

											// The bits that can occur together are 1 with 4, and 2
											// with 8. Example: ops 5 with pd1 0.2 and pd2 0.2
											// picks itri, because bit 4 wins ties with <=; the
											// mask 0xFFFF - 3 then clears bits 1 and 2.
											if ((ops & 1) != 0)
											{
												p = prtr.position;
												p3 = prtr.position3D;
												m3 = p3;
												m3.Z = itri.position3D.Z;
												m3.M = itri.position3D.M;
												pndt = prtr;
												pdm = pd1;
											}
											else
												pdm = this.FTolerance;

											if ((ops & 2) != 0)
											{
												if (df2 < pdm)
												{
													p = prtrr.position;
													p3 = prtrr.position3D;
													m3 = p3;
													m3.Z = itri.position3D.Z;
													m3.M = itri.position3D.M;
													pndt = prtrr;
													ops = (ushort)(ops & (0xFFFF - 1));
													pdm = df2;
												}
												else
												{
													ops = (ushort)(ops & (0xFFFF - 2));
												}
											}

											if ((ops & 4) != 0)
											{
												if (pd2 <= pdm)
												{
													p = itri.position;
													m3 = itri.position3D;
													p3 = m3;
													p3.Z = prtr.position3D.Z;
													p3.M = prtr.position3D.M;
													pndt = itri;
													ops = (ushort)(ops & (0xFFFF - 3));
													pdm = pd2;
												}
												else
												{
													ops = (ushort)(ops & (0xFFFF - 4));
												}
											}

											// Bit 8 is taken only when df3 is strictly below the
											// distance chosen so far, which is df2 or FTolerance.
											if (((ops & 8) != 0) && (df3 < pdm))
											{
												p = itrr.position;
												m3 = itrr.position3D;
												p3 = m3;
												p3.Z = prtr.position3D.Z;
												p3.M = prtr.position3D.M;
												pndt = itrr;
											}

											b = true;
										}

										// With no near vertex and no blocking link (b3), a true
										// crossing of the two segments is computed; when it falls
										// within FSnapDistance of itrr, itrr is moved onto it rather than a
										// new node being added.
										if (!(b) && (b3))
										{
											s.A = itri.position;
											s.B = itrr.position;

											r.A = prtr.position;
											r.B = prtrr.position;

											// GisGetLinesCrossing writes the crossing into p and
											// returns true only when one is found; otherwise b
											// stays false and no node is made for this pair.
											if (__Global.GisGetLinesCrossing(s, r, ref p))
											{
												if (!(itrr.nextVertex == itrr))
												{
													dr1 = __Global.GisPoint2Point(p, itrr.position);
													if (dr1 < FSnapDistance)
													{
														pndt = itrr;
														itrr.position = p;
														itrr.position3D.X = p.X;
														itrr.position3D.Y = p.Y;
														itrr.position3D.Z = prtr.position3D.Z;
														itrr.position3D.M = prtr.position3D.M;
														m3 = itrr.position3D;
													}
													else
													{
														// When the crossing is away from itrr, m3 is built
														// from p and keeps this layer's Z/M from itri.
														m3 = __Global.GisPoint3DFrom2D(p);
														m3.Z = itri.position3D.Z;
														m3.M = itri.position3D.M;
													}
												}
												else
												{
													m3 = __Global.GisPoint3DFrom2D(p);
													m3.Z = itri.position3D.Z;
													m3.M = itri.position3D.M;
												}

												// p3 shares the crossing's X/Y but takes the other
												// layer's Z/M from prtr.
												p3 = m3;
												p3.Z = prtr.position3D.Z;
												p3.M = prtr.position3D.M;

												b = true;
											}
										}

										if (b)
										{
											// When the chosen node is already itri or itrr, no
											// node is added to this layer and pnd simply reuses
											// pndt.
											if ((!(pndt == itri)) && (!(pndt == itrr)))
											{

												pnd = null;

												// A candidate vertex that already shares a ring with
												// either end of this segment has been handled
												// before, so this vertex pair is skipped.
												if ((pndt != null) && (pndt.nextShared != null))
												{
													if (this.IsOnSharedRing(pndt, itri) || this.IsOnSharedRing(pndt, itrr))
														continue;

													// When the node is already linked to the vertex
													// before itri, the vertex between them is redundant:
													// it is unlinked and removed from vertices, and the segmentExtents
													// extents are refreshed by UpdateSegmentExtents. pos is moved back
													// one step so the loop revisits the shortened run.
													if (!(itri.prevVertex == itri) && !(itrr == itrr.nextVertex) && this.IsOnSharedRing(pndt, itri.prevVertex))
													{
														// When itri has a classified previous segment,
														// nothing is removed, and the break below only moves
														// on to the next part with brb still true.
														if (itri.prevSegmentClass == global::Internal.TopologySegmentClass.UnknownTopoNode)
														{
															if (itri.nextShared != null)
																this.UnlinkShared(itri);
															itri = itri.prevVertex;
															tmp = itrr.prevVertex;
															LorlaRel.RTL.__Global.FreeObject(ref tmp); itrr.prevVertex = (global::Internal.TopologyVertex)tmp;
															itrr.prevVertex = itri;
															itri.nextVertex = itrr;

															brb = false;
															// The old itri sat at index i1 and is removed there.
															// When the new itrr is also within FSnapDistance of
															// the new itri, it shifts down to i1 after that
															// removal, or stays at 0 when nnext wrapped, which
															// explains the two RemoveAt indices below.
															itr.vertices.RemoveAt(i1);
															itr.UpdateSegmentExtents(FSnapOffset, i1, false);

															if (__Global.GisPoint2Point(itrr.position, itri.position) < FSnapDistance)
															{
																if (itrr.nextShared != null)
																	this.UnlinkShared(itrr);
																itrr = itrr.nextVertex;
																tmp = itrr.prevVertex;
																LorlaRel.RTL.__Global.FreeObject(ref tmp); itrr.prevVertex = (global::Internal.TopologyVertex)tmp;
																itrr.prevVertex = itri;
																itri.nextVertex = itrr;

																if (nnext != 0)
																{
																	itr.vertices.RemoveAt(i1);
																	itr.UpdateSegmentExtents(FSnapOffset, i1, false);
																}
																else
																{
																	itr.vertices.RemoveAt(nnext);
																	itr.UpdateSegmentExtents(FSnapOffset, nnext, false);
																}

															}

															// Example: pos 5 becomes 4, so the restart rechecks
															// the segment that now ends at itrr; pos 0 stays 0.
															pos -= 1;
															if (pos < 0)
																pos = 0;
														}

														break;
													}

													// This is the mirror case, where the node links to
													// the vertex after itrr. itrr is dropped at index
													// nnext if it has no shared link; otherwise itri is
													// dropped at i1 if it has none; when both have links
													// nothing is removed.
													if (!(itrr.nextVertex == itrr) && !(itri == itri.prevVertex) && this.IsOnSharedRing(pndt, itrr.nextVertex))
													{

														if (itrr.nextShared == null)
														{
															itrr = itrr.nextVertex;
															tmp = itrr.prevVertex;
															LorlaRel.RTL.__Global.FreeObject(ref tmp); itrr.prevVertex = (global::Internal.TopologyVertex)tmp;
															itrr.prevVertex = itri;
															itri.nextVertex = itrr;

															brb = false;
															itr.vertices.RemoveAt(nnext);
															itr.UpdateSegmentExtents(FSnapOffset, nnext, false);
														}
														else if (itri.nextShared == null)
														{
															itri = itri.prevVertex;
															tmp = itri.nextVertex;
															LorlaRel.RTL.__Global.FreeObject(ref tmp); itri.nextVertex = (global::Internal.TopologyVertex)tmp;
															itri.nextVertex = itrr;
															itrr.prevVertex = itri;

															brb = false;
															itr.vertices.RemoveAt(i1);
															itr.UpdateSegmentExtents(FSnapOffset, i1, false);
														}
														else
															brb = true;

													}

													// After a removal the lists have changed, so the
													// scan of the other layer ends here and the pass
													// restarts.
													if (!(brb))
														break;
												}

												// When pndt is an end of the other segment, the
												// distances already measured are reused; dl1 is
												// measured to itri and dr1 to itrr.
												if (pndt == prtr)
												{
													dl1 = dss;
													dr1 = des;
												}
												else if (pndt == prtrr)
												{
													dl1 = dse;
													dr1 = dee;
												}
												else
												{
													dl1 = __Global.GisPoint2Point(p, itri.position);
													dr1 = __Global.GisPoint2Point(p, itrr.position);
												}

												// Snap onto the nearer end of this segment when that
												// end lies within FSnapDistance; otherwise a fresh node is
												// created at p.
												if (dl1 < dr1)
												{
													// Example: dl1 0.1 and dr1 3 with FSnapDistance 0.5
													// make itri the node, and an existing pndt is moved
													// onto itri. Equal distances go to the itrr branch.
													if (dl1 < FSnapDistance)
													{
														if (pndt != null)
														{
															pndt.position = itri.position;
															pndt.position3D = itri.position3D;
														}
														else
														{
															p = itri.position;
															m3 = itri.position3D;
															p3 = m3;
															p3.Z = prtr.position3D.Z;
															p3.M = prtr.position3D.M;
															pndt = itri;
														}
														pnd = itri;
													}
												}
												else if (dr1 < FSnapDistance)
												{
													if (pndt != null)
													{
														pndt.position = itrr.position;
														pndt.position3D = itrr.position3D;
													}
													else
													{
														p = itrr.position;
														m3 = itrr.position3D;
														p3 = m3;
														p3.Z = prtr.position3D.Z;
														p3.M = prtr.position3D.M;
														pndt = itrr;
													}
													pnd = itrr;
												}

												if (pnd == null)
												{
													// The new node's 3D source comes from the layer
													// whose source point is nearer to p. Example: p lies
													// 1 from itri's source and 4 from prtr's, so m3 is
													// used; if its Z is 0, Z is taken from p3.
													pnd = new global::Internal.TopologyVertex();
													pnd.sourcePoint = p;
													m3.Z = itri.sourcePoint3D.Z;
													m3.M = itri.sourcePoint3D.M;
													p3.Z = prtr.sourcePoint3D.Z;
													p3.M = prtr.sourcePoint3D.M;
													if (__Global.GisPoint2Point(p, itri.sourcePoint) < __Global.GisPoint2Point(p, prtr.sourcePoint))
													{
														pnd.sourcePoint3D = m3;
														if (pnd.sourcePoint3D.Z == 0)
															pnd.sourcePoint3D.Z = p3.Z;
													}
													else
													{
														pnd.sourcePoint3D = p3;
														if (pnd.sourcePoint3D.Z == 0)
															pnd.sourcePoint3D.Z = m3.Z;
													}

													pnd.position = pnd.sourcePoint;
													pnd.position3D = pnd.sourcePoint3D;
													// The node is linked between itri and itrr, then
													// placed at nnext so the list order matches the
													// links. Its segment extents are refreshed at that
													// index, and brb forces a restart.
													pnd.owner = (global::Internal.TopologyShape)FGraphA;
													pnd.prevVertex = itri;
													pnd.nextVertex = itrr;
													itri.nextVertex = pnd;
													itrr.prevVertex = pnd;
													if (nnext != 0)
														((global::Internal.TopologyShape)FGraphA).GetActivePart().vertices.Insert(nnext, pnd);
													else
														((global::Internal.TopologyShape)FGraphA).GetActivePart().vertices.Add(pnd);
													((global::Internal.TopologyShape)FGraphA).GetActivePart().UpdateSegmentExtentsAfterInsert(FSnapOffset, nnext);
													brb = false;
												}
											}
											else
											{
												pnd = pndt;
											}

											// The same steps are repeated for the other layer,
											// unless the chosen node is already prtr or prtrr.
											if ((!(pndt == prtr)) && (!(pndt == prtrr)))
											{

												pndr = null;

												if ((pndt != null) && (pndt.nextShared != null))
												{
													if (this.IsOnSharedRing(pndt, prtr) || this.IsOnSharedRing(pndt, prtrr))
														continue;

													// This mirrors the removal made on this layer, using
													// otr, i3 and nrnext, with prt stepping back one
													// instead of pos.
													if (!(prtr.prevVertex == prtr) && !(prtrr == prtrr.nextVertex) && this.IsOnSharedRing(pndt, prtr.prevVertex))
													{
														if (prtr.prevSegmentClass == global::Internal.TopologySegmentClass.UnknownTopoNode)
														{
															if (prtr.nextShared != null)
																this.UnlinkShared(prtr);
															prtr = prtr.prevVertex;
															tmp = prtrr.prevVertex;
															LorlaRel.RTL.__Global.FreeObject(ref tmp); prtrr.prevVertex = (global::Internal.TopologyVertex)tmp;
															prtrr.prevVertex = prtr;
															prtr.nextVertex = prtrr;

															brb = false;
															otr.vertices.RemoveAt(i3);
															otr.UpdateSegmentExtents(FSnapOffset, i3, false);

															// Unlike this layer's version, the second removal
															// here also needs prtrr not to link back to itself.
															if ((prtrr != prtrr.nextVertex) && __Global.GisPoint2Point(prtrr.position, prtr.position) < FSnapDistance)
															{
																if (prtrr.nextShared != null)
																	this.UnlinkShared(prtrr);
																prtrr = prtrr.nextVertex;
																tmp = prtrr.prevVertex;
																LorlaRel.RTL.__Global.FreeObject(ref tmp); prtrr.prevVertex = (global::Internal.TopologyVertex)tmp;
																prtrr.prevVertex = prtr;
																prtr.nextVertex = prtrr;

																if (nrnext != 0)
																{
																	otr.vertices.RemoveAt(i3);
																	otr.UpdateSegmentExtents(FSnapOffset, i3, false);
																}
																else
																{
																	otr.vertices.RemoveAt(nrnext);
																	otr.UpdateSegmentExtents(FSnapOffset, nrnext, false);
																}

															}

															prt--;
															if (prt < 0)
																prt = 0;
														}

														break;
													}

													if (!(prtrr.nextVertex == prtrr) && !(prtr == prtr.prevVertex) && this.IsOnSharedRing(pndt, prtrr.nextVertex))
													{

														if (prtrr.nextShared == null)
														{
															prtrr = prtrr.nextVertex;
															tmp = prtrr.prevVertex;
															LorlaRel.RTL.__Global.FreeObject(ref tmp); prtrr.prevVertex = (global::Internal.TopologyVertex)tmp;
															prtrr.prevVertex = prtr;
															prtr.nextVertex = prtrr;

															brb = false;
															otr.vertices.RemoveAt(nrnext);
															otr.UpdateSegmentExtents(FSnapOffset, nrnext, false);
														}
														else if (prtr.nextShared == null)
														{
															prtr = prtr.prevVertex;
															tmp = prtr.nextVertex;
															LorlaRel.RTL.__Global.FreeObject(ref tmp); prtr.nextVertex = (global::Internal.TopologyVertex)tmp;
															prtr.nextVertex = prtrr;
															prtrr.prevVertex = prtr;

															brb = false;
															otr.vertices.RemoveAt(i3);
															otr.UpdateSegmentExtents(FSnapOffset, i3, false);
														}
														else
															brb = true;

													}

													if (!(brb))
														break;
												}

												// dl2 is the distance from the node to prtr and dr2
												// the distance to prtrr; the values already measured
												// are reused when the node is itri or itrr.
												if (pndt == itri)
												{
													dl2 = dss;
													dr2 = dse;
												}
												else if (pndt == itrr)
												{
													dl2 = des;
													dr2 = dee;
												}
												else
												{
													dl2 = __Global.GisPoint2Point(p, prtr.position);
													dr2 = __Global.GisPoint2Point(p, prtrr.position);
												}

												if (dl2 < dr2)
												{
													if (dl2 < FSnapDistance)
													{
														// Snapping prtr changes only X/Y in position3D and
														// keeps prtr's own Z/M, while the prtrr branch
														// copies the whole position3D.
														if (pndt != null)
														{
															prtr.position = pndt.position;
															prtr.position3D.X = pndt.position3D.X;
															prtr.position3D.Y = pndt.position3D.Y;
														}
														else
														{
															prtr.position = p;
															p3.Z = prtr.sourcePoint3D.Z;
															p3.M = prtr.sourcePoint3D.M;
															m3.Z = itri.sourcePoint3D.Z;
															m3.M = itri.sourcePoint3D.M;
															prtr.position3D.X = p3.X;
															prtr.position3D.Y = p3.Y;
														}
														pndr = prtr;
													}
												}
												else if (dr2 < FSnapDistance)
												{
													if (pndt != null)
													{
														prtrr.position = pndt.position;
														prtrr.position3D = pndt.position3D;
													}
													else
													{
														prtrr.position = p;
														p3.Z = prtrr.sourcePoint3D.Z;
														p3.M = prtrr.sourcePoint3D.M;
														prtrr.position3D = p3;
													}
													pndr = prtrr;
												}

												if (pndr == null)
												{
													// The node for the other layer copies pnd's point
													// and position, but its source Z/M are overwritten
													// from pnd.position3D.
													pndr = new global::Internal.TopologyVertex();
													pndr.sourcePoint = pnd.sourcePoint;
													pndr.sourcePoint3D = pnd.sourcePoint3D;
													pndr.sourcePoint3D.Z = pnd.position3D.Z;
													pndr.sourcePoint3D.M = pnd.position3D.M;
													pndr.position = pnd.position;
													pndr.position3D = pnd.position3D;
													// Owner is the layer the node's list belongs to at
													// this moment, so it stays right after the layers
													// are swapped back.
													pndr.owner = (global::Internal.TopologyShape)FGraphB;
													pndr.prevVertex = prtr;
													pndr.nextVertex = prtrr;
													prtr.nextVertex = pndr;
													prtrr.prevVertex = pndr;
													if (nrnext != 0)
														((global::Internal.TopologyShape)FGraphB).GetActivePart().vertices.Insert(nrnext, pndr);
													else
														((global::Internal.TopologyShape)FGraphB).GetActivePart().vertices.Add(pndr);
													otr.UpdateSegmentExtentsAfterInsert(FSnapOffset, nrnext);
													brb = false;
												}
											}
											else
											{
												pndr = pndt;
											}


											// Linking pnd and pndr puts the node on both layers'
											// shared rings; the IsOnSharedRing tests above use
											// these links to skip pairs already done.
											this.JoinSharedRings(pndr, pnd);
										}

										// Any edit ends the scan of the other layer; the brb tests
										// after the loops carry the break up to the do loop, which
										// restarts at pos.
										if (!(brb))
											break;
									}
								} // for  i3

								// Without an edit, prt is reset so the next part is scanned from
								// its first vertex; after an edit prt keeps its index for the
								// resume.
								if (brb)
									prt = 0;
								else
									break;
							}
						} // for  i2

						if (!(brb))
							break;

						// Once every part of the other layer has been tried for this segment, the
						// next segment starts again at part 0.
						itrin = 0;
					} // for  i1

					if (FAbort)
						break;
				} while (!brb);

				if (FAbort)
					break; // User abort

				// The count is taken after the edits, so inserted nodes also count toward
				// progress.
				cno += itr.vertices.Count;
			} // for  i

			// Pending progress is moved into FProgressPos even when the walk was aborted.
			if (FProgressPending != 0)
			{
				FProgressPos += FProgressPending;
				FProgressPending = 0;
			}

			((global::Internal.TopologyShape)FGraphB).ClearRaster();
			((global::Internal.TopologyShape)FGraphA).ClearRaster();

			// The layers are swapped back so callers see FGraphA and FGraphB in their original
			// roles.
			if (changedly)
			{
				tmp = FGraphA;  FGraphA = FGraphB;  FGraphB = tmp;
			}
		}

		/// <summary>
		/// Decides, for the combination FCombineType, whether the node _base is kept; n receives the index
		/// of the layer it is taken from, 0 or 1, and is left unchanged when the result is false.
		/// </summary>
		internal bool KeepsNode(object _base, ref int n)
		{
			// Any FCombineType value that matches no case leaves Result false.
			bool Result = false;

			switch (FCombineType)
			{
				// Symmetrical difference keeps Dangle and DD edges and always takes them from
				// layer 0.
				case DRAROVEL_TopologyCombineType.SymmetricalDifference:
					if ((((global::Internal.TopologyEdge)_base).segmentClass == global::Internal.TopologySegmentClass.Dangle) ||
						(((global::Internal.TopologyEdge)_base).segmentClass == global::Internal.TopologySegmentClass.CommonTopoNodeDD)
					   )
					{
						n = 0;
						Result = true;
					}
					break;
				case DRAROVEL_TopologyCombineType.Difference:
					// Difference keeps CellUl and DD edges, also from layer 0.
					if ((((global::Internal.TopologyEdge)_base).segmentClass == global::Internal.TopologySegmentClass.CellUl) ||
						(((global::Internal.TopologyEdge)_base).segmentClass == global::Internal.TopologySegmentClass.CommonTopoNodeDD)
					   )
					{
						n = 0;
						Result = true;
					}
					break;
				case DRAROVEL_TopologyCombineType.Union:
					// For union the owner, compared by reference, chooses the layer: Dangle or EE
					// edges starting on FGraphA give 0, and CellUl or EE edges starting on FGraphB
					// give 1. Example: an EE edge whose start vertex belongs to FGraphB sets n to
					// 1.
					if (((((global::Internal.TopologyEdge)_base).segmentClass == global::Internal.TopologySegmentClass.Dangle) ||
						 (((global::Internal.TopologyEdge)_base).segmentClass == global::Internal.TopologySegmentClass.CommonTopoNodeEE)) &&
						(((global::Internal.TopologyEdge)_base).startVertex.owner == FGraphA)
					   )
					{
						n = 0;
						Result = true;
					}
					else if (((((global::Internal.TopologyEdge)_base).segmentClass == global::Internal.TopologySegmentClass.CellUl) ||
							  (((global::Internal.TopologyEdge)_base).segmentClass == global::Internal.TopologySegmentClass.CommonTopoNodeEE)) &&
						(((global::Internal.TopologyEdge)_base).startVertex.owner == FGraphB)
						)
					{
						n = 1;
						Result = true;
					}
					break;
				case DRAROVEL_TopologyCombineType.Intersection:
					// For intersection, Dangle edges come from layer 0 and CellUl edges from layer
					// 1; any other class returns false at once.
					if (((global::Internal.TopologyEdge)_base).segmentClass == global::Internal.TopologySegmentClass.Dangle)
					{
						n = 0;
						Result = true;
					}
					else if (((global::Internal.TopologyEdge)_base).segmentClass == global::Internal.TopologySegmentClass.CellUl)
					{
						n = 1;
						Result = true;
					}
					else
						return Result;
					break;
			} // switch FCombineType

			return Result;
		}
	}
}
