using System;
using System.Collections;
using System.Collections.Generic;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	public partial class DRAROVEL_Topology : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		public System.Collections.IList SplitByArc(DRAROVEL_Shape _shape, DRAROVEL_ShapeArc _arc, bool _fixshape)
		{
			SplitByArcState context = new SplitByArcState();
			context.topology = this;
			context._shape = _shape;
			context._arc = _arc;
			int i;
			int edgeDir = 0;
			System.Collections.IList result = null;
			context.resultList = null;
			try
			{
				if (context._shape.ShapeType != DRAROVEL_ShapeType.Arc && !(context._shape.ShapeType == DRAROVEL_ShapeType.Polygon) && !(context._shape.ShapeType == DRAROVEL_ShapeType.MultiPoint) || context._arc.ShapeType != DRAROVEL_ShapeType.Arc)
					throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_WRONGSHAPE), "", 0);
				// The bounding boxes not overlapping means the arc cannot touch the shape, so the
				// answer is a single copy of the input.
				if (context._arc.GetPartSize(0) < 2 || context._arc.Extent.XMin > context._shape.Extent.XMax || context._arc.Extent.XMax < context._shape.Extent.XMin || context._arc.Extent.YMin > context._shape.Extent.YMax || context._arc.Extent.YMax < context._shape.Extent.YMin)
				{
					// arc or shape is empty
					context.resultList = new TObjectList<Object>(true);
					context.resultList.Add(context._shape.CreateCopy());
					goto SplitByArcExit;
				}
				FShapeA = context._shape;
				FShapeB = context._arc;
				FreeGraphs();
				DRAROVEL_ShapePolygon polyShp = null;
				switch (context._shape.ShapeType)
				{
					case DRAROVEL_ShapeType.Arc:
						if (context._shape.GetPartSize(0) < 2)
						{
							// arc is empty
							goto SplitByArcExit;
						}
						{
							SplitShapeAtCrossings(ref context);
						}
						goto SplitByArcExit;
					
					case DRAROVEL_ShapeType.Polygon:
						if (context._shape.GetPartSize(0) < 3)
						{
							// polygon is empty
							goto SplitByArcExit;
						}
						if (_fixshape)
							FixShape(context._shape);
						polyShp = context._shape as DRAROVEL_ShapePolygon;
						break;
					
					case DRAROVEL_ShapeType.MultiPoint:
						if (context._shape.GetPartSize(0) < 1)
						{
							// multipoint is empty
							goto SplitByArcExit;
						}
						// A multipoint is split by cutting its bounding rectangle and then sorting
						// each point into the piece that holds it.
						polyShp = new DRAROVEL_ShapePolygon(null, null, false, 0, context._shape.Layer, context._shape.Dimension);
						polyShp.AddPart();
						DRAROVEL_Extent mpExt;
						// Locks at Projection or above keep the shape's own extent and lock level;
						// below that the projected extent is used under an Extent lock.
						if (__Global.GisLockGreaterThanEqual(context._shape.LockLevel, DRAROVEL_Lock.Projection))
						{
							mpExt = context._shape.Extent;
							polyShp.Lock(context._shape.LockLevel);
						}
						else
						{
							mpExt = context._shape.ProjectedExtent;
							polyShp.Lock(DRAROVEL_Lock.Extent);
						}
						DRAROVEL_Point polyPt;
						polyPt.X = mpExt.XMin;
						polyPt.Y = mpExt.YMin;
						polyShp.AddPoint(polyPt);
						polyPt.Y = mpExt.YMax;
						polyShp.AddPoint(polyPt);
						polyPt.X = mpExt.XMax;
						polyShp.AddPoint(polyPt);
						polyPt.Y = mpExt.YMin;
						polyShp.AddPoint(polyPt);
						polyShp.Unlock();
						break;
				}
				FShapeA = polyShp;
				FGraphA = new global::Internal.TopologyShape(false, polyShp, this);
				if ((FGraphA as global::Internal.TopologyShape).Count == 0)
				{
					// polygon is empty
					(FGraphA as global::Internal.TopologyShape).Dispose();
					FGraphA = null;
					goto SplitByArcExit;
				}
				int aPartCount = context._arc.GetNumParts();
				// preserve passed shape by saving it copy
				DRAROVEL_ShapeArc aArcShp;
				// A multipart arc is unioned into one shape first so that every cutting line goes
				// into a single structure; the temporary part shapes are freed afterwards.
				if (aPartCount > 1)
				{
					// for multipart arc do union first
					DRAROVEL_Topology tmpTop;
					tmpTop = new DRAROVEL_Topology();

					DRAROVEL_ShapeList arcList = new DRAROVEL_ShapeList(false);
					DRAROVEL_Shape arcTmp;
					for (i = 0; i <= aPartCount - 1; i++)
					{
						arcTmp = new DRAROVEL_ShapeArc(null, null, false, 0, null);
						arcTmp.Lock(DRAROVEL_Lock.Extent);
						arcTmp.AddPart();
						for (int j = 0; j <= context._arc.GetPartSize(i) - 1; j++)
							arcTmp.AddPoint((context._arc.GetPoint(i, j)));
						arcTmp.Unlock();
						arcList.Add(arcTmp);
					}
					aArcShp = tmpTop.UnionOnList(arcList, false) as DRAROVEL_ShapeArc;
					for (i = 0; i <= aPartCount - 1; i++)
						arcList[i].Free();
					arcList.Free();
					tmpTop.Free();
				}
				else
					aArcShp = context._arc;
				FShapeB = aArcShp;
				// This clears IsFixed on the arc the caller passed in, not on the unioned copy.
				context._arc.IsFixed = false;
				DRAROVEL_Point aStart, aEnd;
				aStart = aArcShp.GetFirstPoint();
				aEnd = (aArcShp).GetLastPoint();
				double dist = __Global.GisPoint2Point(aStart, aEnd);
				// A single-part arc whose ends lie within FTolerance of each other is treated as closed
				// and tried as a polygon; if GetActivePart returns null it is rebuilt as an open line.
				if (aArcShp.GetNumParts() == 1 && dist <= FTolerance)
				{
					FGraphB = new global::Internal.TopologyShape(false, aArcShp, this);
					if ((FGraphB as global::Internal.TopologyShape).GetActivePart() == null)
					{
						(FGraphB as global::Internal.TopologyShape).Dispose();
						FGraphB = null;
						FGraphB = new global::Internal.TopologyShape(true, aArcShp, this);
					}
				}
				else
					FGraphB = new global::Internal.TopologyShape(true, aArcShp, this);
				// The unioned arc was only needed to build FGraphB and is freed at once; the caller's
				// arc is never freed here.
				if (aArcShp != context._arc)
					aArcShp.Free();
				FCombineType = DRAROVEL_TopologyCombineType.Difference;
				FNodeGroups = new LorlaRel.RTL.TList<object>();
				IntersectGraphs();
				ClassifyEdges(FGraphB as global::Internal.TopologyShape, FGraphA as global::Internal.TopologyShape);
				// ClassifyEdges runs in both directions only when FGraphB is in polygon mode.
				if ((FGraphB as global::Internal.TopologyShape).isPolygon)
				{
					ClassifyEdges(FGraphA as global::Internal.TopologyShape, FGraphB as global::Internal.TopologyShape);
				}
				// Nothing to split, so the result is one copy of the input and every working
				// structure is released.
				if (!(FGraphB as global::Internal.TopologyShape).isPolygon &&
					(FNewRingCount == 0 || !(FGraphB as global::Internal.TopologyShape).HasInside()))
				{
					context.resultList = new TObjectList<Object>(true);
					context.resultList.Add(context._shape.CreateCopy());
					FreeNodeGroups(ref context);
					FreeSplitEdges(ref context);
					(FGraphA as global::Internal.TopologyShape).Dispose();
					FGraphA = null;
					(FGraphB as global::Internal.TopologyShape).Dispose();
					FGraphB = null;
					goto SplitByArcExit;
				}
				TObjectList<Object> rezList;
				rezList = new TObjectList<Object>(true);
				TObjectList<global::Internal.TopologyPart> noneList;
				noneList = new TObjectList<global::Internal.TopologyPart>(false);
				if ((FGraphB as global::Internal.TopologyShape).isPolygon)
				{
					// check arc in polygon
					NpPI(ref context);
				}
				else
				{
					// first check arc out of polygon in topology points
					rpPW(ref context);
					ppPG(ref context);
				}
				AddSharedNodes(FGraphA as global::Internal.TopologyShape);
				AddSharedNodes(FGraphB as global::Internal.TopologyShape);
				// prepare items on the lists for retopology
				for (i = 0; i <= FNodeGroups.Count - 1; i++)
					SetNodeAngles(FNodeGroups[i] as LorlaRel.RTL.TList<object>);
				for (i = 0; i <= FNodeGroups.Count - 1; i++)
					(FNodeGroups[i] as LorlaRel.RTL.TList<object>).Sort(__Global.Iu);
				// find items to split
				FCombinedGraph = (FGraphA as global::Internal.TopologyShape).CombineWith(FGraphB as global::Internal.TopologyShape);
				global::Internal.TopologyPart parts;
				parts = new global::Internal.TopologyPart();
				for (i = 0; i <= FNewEdges.Count - 1; i++)
				{
					// check edges to split
					context.edge = FNewEdges[i] as global::Internal.TopologyEdge;
					if (context.edge.visited)
						continue;
					if (KeepsNode(context.edge, ref edgeDir))
					{
						if (edgeDir == 0)
							TraceOutline(context.edge.startVertex, edgeDir, parts);
						else
							TraceOutline(context.edge.endVertex, edgeDir, parts);
					}
					// Fewer than 3 vertices cannot enclose an area, so the collected edges are
					// dropped.
					if (parts.vertices.Count >= 3)
					{
						// clear parts
						if (FFixingShape)
						{
							// preclean edges to split
							global::Internal.TopologyShape polyParts;
							polyParts = new global::Internal.TopologyShape();
							polyParts.isPolygon = true;
							polyParts.extent = parts.extent;
							polyParts.AddPart(parts);
							polyParts.SplitSelfIntersections();
							// After cleaning, every part beyond the first becomes its own result
							// or pending piece, and part 0 goes on through the output checks
							// below.
							if (polyParts.numParts > 1)
							{
								for (int r1 = polyParts.numParts - 1; r1 >= 1; r1--)
								{
									parts = polyParts.partList[r1];
									// Pieces whose doubledArea magnitude is within FTolerance are discarded as
									// slivers. A negative doubledArea gives a result polygon; a positive
									// one goes to noneList so it can be attached later.
									if (LorlaRel.RTL.__Global.Abs(parts.doubledArea) > FTolerance)
									{
										if (parts.doubledArea < 0)
										{
											global::Internal.TopologyShape polyTmp;
											polyTmp = new global::Internal.TopologyShape();
											polyTmp.extent = parts.extent;
											polyTmp.AddPart(parts);
											rezList.Add(polyTmp);
										}
										else
											noneList.Add(parts);
									}
									else
									{
										parts.Free();
										parts = null;
									}
								}
							}
							parts = polyParts.partList[0];
							polyParts.ClearParts();
							polyParts.Free();
						}
						// clear output
						if (LorlaRel.RTL.__Global.Abs(parts.doubledArea) > FTolerance)
						{
							if (parts.doubledArea < 0)
							{
								global::Internal.TopologyShape tmpHdZ;
								tmpHdZ = new global::Internal.TopologyShape();
								tmpHdZ.isPolygon = true;
								tmpHdZ.extent = parts.extent;
								tmpHdZ.AddPart(parts);
								rezList.Add(tmpHdZ);
							}
							else
								noneList.Add(parts);
							parts = new global::Internal.TopologyPart();
						}
						else
							parts.ClearContour();
					}
					else
						parts.ClearContour();
				}
				parts.Free();
				parts = null;
				// Each pending piece goes into every result polygon that holds all of its
				// vertices, whether they fall inside (IsInside) or on the boundary (IsOnBoundary).
				for (int r2 = 0; r2 <= noneList.Count - 1; r2++)
				{
					parts = noneList[r2] as global::Internal.TopologyPart;
					for (int r3 = 0; r3 <= rezList.Count - 1; r3++)
					{
						global::Internal.TopologyShape polyParts;
						polyParts = rezList[r3] as global::Internal.TopologyShape;
						bool fl;
						fl = true;
						for (int r1 = 0; r1 <= parts.vertices.Count - 1; r1++)
						{
							if (!polyParts.IsInside(parts.vertices[r1].position) && !polyParts.IsOnBoundary(parts.vertices[r1].position))
							{
								fl = false;
								break;
							}
						}
						if (fl)
							polyParts.AddPart(parts);
					}
				}
				noneList.Free();
				for (int r1 = 0; r1 <= rezList.Count - 1; r1++)
				{
					global::Internal.TopologyShape polyParts;
					polyParts = rezList[r1] as global::Internal.TopologyShape;
					DRAROVEL_ShapePolygon polySplit;
					// Each result starts as a copy of polyShp with its lock chosen by the same
					// rule used for the multipoint extent, and ToShape then writes the piece's
					// geometry into it.
					polySplit = polyShp.CreateCopy() as DRAROVEL_ShapePolygon;
					if (__Global.GisLockGreaterThanEqual(polyShp.LockLevel, DRAROVEL_Lock.Projection))
						polySplit.Lock(polyShp.LockLevel);
					else
						polySplit.Lock(DRAROVEL_Lock.Extent);
					DRAROVEL_Shape splitShape;
					splitShape = polySplit as DRAROVEL_Shape;
					polyParts.ToShape(ref splitShape);
					polySplit.Unlock();
					rezList[r1] = polySplit;
				}
				// The FNodeGroups lists are released in reverse order of creation.
				for (int r1 = FNodeGroups.Count - 1; r1 >= 0; r1--)
				{
					FNodeGroup = FNodeGroups[r1] as LorlaRel.RTL.TList<object>;
					FreeNodeList(FNodeGroup);
				}
				FNodeGroups.Free();
				((FCombinedGraph) as global::Internal.TopologyShape).ClearParts();
				(FCombinedGraph as global::Internal.TopologyShape).Free();
				FCombinedGraph = null;
				(FGraphA as global::Internal.TopologyShape).Free();
				FGraphA = null;
				(FGraphB as global::Internal.TopologyShape).Free();
				FGraphB = null;
				FreeSplitEdges(ref context);
				if (context._shape.ShapeType == DRAROVEL_ShapeType.MultiPoint)
				{
					context.resultList = new TObjectList<Object>(true);
					LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_Topology> topologies;
					topologies = new LorlaRel.RTL.TList<LorlaRel.RENNORIX.DRAROVEL_Topology>();
					for (int r1 = 0; r1 <= rezList.Count - 1; r1++)
					{
						DRAROVEL_ShapeMultiPoint newShp;
						newShp = new DRAROVEL_ShapeMultiPoint(null, null, false, 0, context._shape.Layer);
						LorlaRel.RENNORIX.DRAROVEL_Topology newTop;
						newTop = new LorlaRel.RENNORIX.DRAROVEL_Topology();
						newTop.RelatePrepare(rezList[r1] as DRAROVEL_Shape);
						topologies.Add(newTop);
						newShp.AddPart();
						context.resultList.Add(newShp);
					}
					DRAROVEL_ShapePoint ptShp;
					ptShp = new DRAROVEL_ShapePoint(null, null, false, 0, context._shape.Layer);
					for (i = 0; i <= context._shape.GetNumParts() - 1; i++)
					{
						for (int r1 = 0; r1 <= context._shape.GetPartSize(i) - 1; r1++)
						{
							DRAROVEL_Point ptPt;
							ptPt = context._shape.GetPoint(i, r1);
							ptShp.Reset();
							ptShp.AddPart();
							ptShp.AddPoint(ptPt);
							for (int r2 = 0; r2 <= rezList.Count - 1; r2++)
							{
								DRAROVEL_Topology pointTop;
								pointTop = topologies[r2];
								// Each point goes to the first piece it relates to under the
								// pattern "**F"; a point that matches no piece is dropped.
								if (pointTop.Relate(ptShp, rezList[r2] as DRAROVEL_Shape, "**F"))
								{
									(context.resultList[r2] as DRAROVEL_ShapeMultiPoint).AddPoint(ptPt);
									break;
								}
							}
						}
					}
					ptShp.Free();
					// clean list of empty shapes
					for (int r1 = 0; r1 < context.resultList.Count; )
					{
						DRAROVEL_ShapeMultiPoint newShp = context.resultList[r1] as DRAROVEL_ShapeMultiPoint;
						if (newShp.GetNumPoints() == 0)
						{
							newShp.Free();
							context.resultList.Delete(r1);
						}
						else
							r1++;
					}
					// An empty list is set to null so the finally block adds nothing and result
					// stays null.
					if (context.resultList.Count == 0)
					{
						// ensure empty list is cleared
						context.resultList.Free();
						context.resultList = null;
					}
					for (int r1 = rezList.Count - 1; r1 >= 0; r1--)
					{
						LorlaRel.RENNORIX.DRAROVEL_Topology top;
						top = topologies[r1];
						top.Free();
					}
					rezList.Free();
					topologies.Free();
					polyShp.Free();
				}
				else
					context.resultList = rezList;
			} // try OR
			finally
			{
				// move items from context to result list
				if (context.resultList != null)
				{
				// Copy into a plain ArrayList and release the source list without letting it free
				// its items, so the returned shapes stay alive and the caller owns them.
				result = new ArrayList() as System.Collections.IList;
				try
				{
					for (int r1 = 0; r1 <= context.resultList.Count - 1; r1++)
						result.Add(context.resultList[r1]);
				} // try OR
				finally
				{
					context.resultList.OwnsObjects = false;
					context.resultList.Free();
					context.resultList = null;
				}
				// Result shapes were built under a lock and are unlocked only here; an empty
				// result falls back to a copy of the input shape, so a non-null result never comes
				// back empty.
				if (result.Count > 0)
				{
					for (int r1 = 0; r1 <= result.Count - 1; r1++)
						(result[r1] as DRAROVEL_Shape).Unlock();
				}
				else
					result.Add(context._shape.CreateCopy());
				}
			}
			// Early exits land here after the finally block has run; the result stays null when
			// the input shape or the arc has too few points.
			SplitByArcExit:
			;
			return result;
		}


		public bool CheckShape(DRAROVEL_Shape _shp)
		{
			bool b = false;
			DRAROVEL_Shape r;
			r = FixShapeEx(_shp, true, true, ref b);
			r.Free();
			r = null;
			// FixShapeEx is forced to run with a new object, so the input is never changed; false
			// means a repair would have been needed.
			return !b;
		}


		/// <summary>
		/// Returns 1 when the part sits inside a parent with negative doubledArea, -1 when it sits inside
		/// one with positive doubledArea, and 0 when it has no parent or the input is rejected.
		/// </summary>
		public int PartStatus(DRAROVEL_ShapePolygon _shp, int _part, ref int _parentPart)
		{
			int result = 0;
			// A negative part index returns before _parentPart is written, so the caller's value
			// is left unchanged.
			if (_part < 0)
				return result;

			_parentPart = -1;

			if (_shp == null)
				return result;

			if (_shp.GetNumParts() == 1)
				return result;

			if (_shp.ShapeType != DRAROVEL_ShapeType.Polygon)
				return result;
			bool saveForce;
			saveForce = FForceShapeFixing;
			DRAROVEL_Lock shpLck;
			shpLck = _shp.LockLevel;
			// The caller's lock level is saved here and restored in the finally block, along with
			// FForceShapeFixing.
			_shp.Lock(DRAROVEL_Lock.Projection);
			try
			{
				// The part tree is cached in FGraphA and rebuilt only when a different shape is asked
				// about.
				if (FGraphA == null || FShapeA != _shp)
				{
					RelatePrepare(_shp);
					FShapeA = _shp;
					FShapeB = null;
					FreeGraphs();
					FForceShapeFixing = true;
					FGraphA = new global::Internal.TopologyShape(false, _shp, this);
				}
				global::Internal.TopologyShape polyTree;
				polyTree = FGraphA as global::Internal.TopologyShape;
				if (polyTree.numParts <= _part)
				{
					// should never happen, but...
					return result;
				}
				for (int r1 = 0; r1 <= polyTree.numParts - 1; r1++)
				{
					global::Internal.TopologyPart onePart;
					onePart = polyTree.partList[r1];
					if (onePart.sourceIndex == _part)
					{
						if (onePart.outerPart != null)
						{
							global::Internal.TopologyPart parentPart;
							parentPart = onePart.outerPart;
							_parentPart = parentPart.sourceIndex;
							if (onePart.doubledArea < 0)
								result = 1;
							else
								result = -1;
						}
						else
						{
							_parentPart = -1;
							result = 0;
						}
						break;
					}
				}
			} // try OR
			finally
			{
				_shp.Unlock();
				if (shpLck != DRAROVEL_Lock.None)
					_shp.Lock(shpLck);
				FForceShapeFixing = saveForce;
			}
			return result;
		}


		public DRAROVEL_Shape FixShape(DRAROVEL_Shape _shp)
		{
			DRAROVEL_Shape result = FixShape(_shp, false);
			return result;
		}


		public DRAROVEL_Shape FixShape(DRAROVEL_Shape _shp, bool _returnnewobj)
		{
			bool dum = false;
			// FFixingShape is set only for the length of this call, and it enables pre-cleaning of the
			// split parts in SplitByArc.
			FFixingShape = true;
			DRAROVEL_Shape result = FixShapeEx(_shp, _returnnewobj, ref dum);
			FFixingShape = false;
			return result;
		}


		public DRAROVEL_Shape FixShapeEx(DRAROVEL_Shape _shp, bool _returnnewobj, ref bool _wasfixed)
		{
			DRAROVEL_Shape origShp;
			origShp = FShapeA;
			DRAROVEL_Shape origArc;
			origArc = FShapeB;
			DRAROVEL_Shape result;
			global::Internal.TopologyShape shp;
			int r3;
			int ext;
			DRAROVEL_Lock savLock;
			savLock = _shp.LockLevel;
			_shp.Lock(DRAROVEL_Lock.Projection);
			try
			{
				result = null;
				FShapeA = _shp;
				FShapeB = null;
				FreeGraphs();
				if (_shp.ShapeType == DRAROVEL_ShapeType.Polygon)
				{
					shp = new global::Internal.TopologyShape(false, _shp, this, false, FForceFix);
					ext = 1;
				}
				else if (_shp.ShapeType == DRAROVEL_ShapeType.Arc)
				{
					shp = new global::Internal.TopologyShape(true, _shp, this, false, FForceFix);
					ext = 0;
				}
				else
				{
					if (_returnnewobj)
						result = _shp.CreateCopy();
					else
						result = _shp;
					goto FixShapeExit;
				}
				r3 = 0;
				// A repair is needed when a part is flagged by orientationChanged, or when the rebuilt point or
				// part count differs from the input. Polygons count one extra point per part for
				// the closing vertex.
				if (!shp.wasFixed)
				{
					for (int r2 = 0; r2 <= shp.partList.Count - 1; r2++)
					{
						if (shp.partList[r2].orientationChanged)
						{
							shp.wasFixed = true;
							break;
						}
						r3 = r3 + shp.partList[r2].vertices.Count + ext;
					}
				}
				if (!shp.wasFixed && (r3 != _shp.GetNumPoints() || shp.numParts != _shp.GetNumParts()))
					shp.wasFixed = true;
				_wasfixed = shp.wasFixed;
				if (_returnnewobj)
				{
					if (_shp.ShapeType == DRAROVEL_ShapeType.Polygon)
					{
						result = new DRAROVEL_ShapePolygon(null, null, false, 0, _shp.Layer, _shp.Dimension);
					}
					else
					{
						result = new DRAROVEL_ShapeArc(null, null, false, 0, _shp.Layer, _shp.Dimension);
					}
					if (__Global.GisLockGreaterThanEqual(_shp.LockLevel, DRAROVEL_Lock.Projection))
					{
						result.Lock(_shp.LockLevel);
					}
					else
					{
						result.Lock(DRAROVEL_Lock.Extent);
					}
					shp.ToShape(ref result);
					result.Unlock();
				}
				else
				{
					result = _shp;
					// Editing the shape in place needs it to be editable, so a mapped shape raises
					// an exception.
					if (_shp.IsMapped)
						throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_NOEDITABLE), "", 0);
					if (__Global.GisLockLessThan(_shp.LockLevel, DRAROVEL_Lock.Projection))
						FShapeA.Lock(DRAROVEL_Lock.Extent);
					shp.ToShape(ref FShapeA);
					FShapeA.Unlock();
				}
				// The cached FShapeA and FShapeB are restored only on success. When an exception is
				// thrown they keep the shape being fixed.
				FShapeA = origShp;
				FShapeB = origArc;
				shp.Free();
				shp = null;
			} // try OR
			finally
			{
				_shp.Unlock();
				if (savLock != DRAROVEL_Lock.None)
					_shp.Lock(savLock);
			}

			FixShapeExit:
			;
			return result;
		}


		/// <summary>
		/// FForceFix is swapped in for the length of the call and then restored.
		/// </summary>
		public DRAROVEL_Shape FixShapeEx(DRAROVEL_Shape _shp, bool _returnnewobj, bool _forceFix, ref bool _wasfixed)
		{
			bool saveForce;
			saveForce = FForceFix;
			FForceFix = _forceFix;
			DRAROVEL_Shape result = FixShapeEx(_shp, _returnnewobj, ref _wasfixed);
			FForceFix = saveForce;
			return result;
		}


		public DRAROVEL_Shape ClearShape(DRAROVEL_Shape _shp)
		{
			DRAROVEL_Shape result = ClearShape(_shp, false);
			return result;
		}


		public DRAROVEL_Shape ClearShape(DRAROVEL_Shape _shp, bool _returnnewobj)
		{
			// Only arcs and polygons are handled; any other shape type gives null.
			if (_shp.ShapeType != DRAROVEL_ShapeType.Arc && !(_shp.ShapeType == DRAROVEL_ShapeType.Polygon))
				return null;
			DRAROVEL_Shape origShp;
			origShp = _shp.CreateCopy();
			DRAROVEL_Shape result;
			if (_returnnewobj)
			{
				if (_shp.ShapeType == DRAROVEL_ShapeType.Polygon)
				{
					result = new DRAROVEL_ShapePolygon(null, null, false, 0, _shp.Layer, _shp.Dimension);
				}
				else
				{
					result = new DRAROVEL_ShapeArc(null, null, false, 0, _shp.Layer, _shp.Dimension);
				}
			}
			else
			{
				result = _shp;
				_shp.Reset();
			}
			DRAROVEL_Shape resShp;
			resShp = result;
			double lmt;
			// A threshold of FTolerance times 1/sqrt(2) means, for FTolerance = 1, that a vertex closer than
			// about 0.707 to the line through its neighbours counts as collinear.
			lmt = FTolerance * 0.7071067811865476;
			int l = origShp.GetNumParts();
			for (int prt = 0; prt <= l - 1; prt++)
			{
				int prtPoints = origShp.GetPartSize(prt);
				int addCount = 0;
				if (prtPoints > 1)
				{
					DRAROVEL_Point pt1, pt2, pt3, pte;
					pt1 = origShp.GetPoint(prt, 0);
					pt2 = origShp.GetPoint(prt, 1);
					int j = 1;
					if (_shp.ShapeType == DRAROVEL_ShapeType.Polygon)
					{
						bool ocr = false;
						pte = origShp.GetPoint(prt, prtPoints - 2);
						// For a polygon, leading vertices that are collinear with the closing
						// segment are skipped. If every vertex is collinear, the part is dropped
						// entirely.
						while (true)
						{
							if (__Global.GisLine2Point(pte, pt2, pt1) <= lmt)
							{
								if (j >= prtPoints - 2)
								{
									ocr = true;
									break;
								}
								j++;
								pt1 = pt2;
								pt2 = origShp.GetPoint(prt, j);
							}
							else
								break;
						}
						if (ocr)
							continue;
					}
					pte = origShp.GetPoint(prt, prtPoints - 1);
					for (int i = j; i <= prtPoints - 2; i++)
					{
						pt3 = pt2;
						pt2 = origShp.GetPoint(prt, i + 1);
						if (__Global.GisLine2Point(pt1, pt2, pt3) > lmt)
						{
							// A vertex is kept only if it lies at least FTolerance from the previously
							// kept point and from the last point.
							if (__Global.GisPoint2Point(pt1, pt3) > FTolerance && __Global.GisPoint2Point(pte, pt3) > FTolerance)
							{
								if (addCount == 0)
								{
									resShp.AddPart();
									resShp.AddPoint(pt1);
									addCount++;
								}
								pt1 = pt3;
								resShp.AddPoint(pt1);
							}
						}
					}
					if (_shp.ShapeType == DRAROVEL_ShapeType.Arc)
					{
						if (addCount == 0)
						{
							resShp.AddPart();
							resShp.AddPoint(pt1);
						}
						resShp.AddPoint(pte);
					}
				}
			}
			origShp.Free();
			origShp = null;
			// When every part collapses, the in-place shape has already been reset and is left
			// empty before the exception is thrown.
			if (resShp.GetNumPoints() == 0)
			{
				if (_returnnewobj)
				{
					resShp.Free();
					resShp = null;
				}
				throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_TOPOLOGY_EMPTYAFTERFIX), "", 0);
			}
			return result;
		}


		public DRAROVEL_Shape FindAndDeleteLoops(DRAROVEL_Shape _shp)
		{
			return FindAndDeleteLoops(_shp, false);
		}

	} // DRAROVEL_Topology
} // namespace
