/*
 * Keeps a ring of vertices linked both ways through BlKb and klKO, plus the list that owns them,
 * and derives geometry from that ring. ComputeArea and UpdateExtents walk the links a list-length
 * number of steps, so they rely on list order matching the klKO order. ComputeArea fills Area,
 * which CheckVertexRelation reads in one case. UpdateExtents fills SegmentExtents with nested
 * bounding boxes. Clear and doDestroy free every listed vertex, so the contour owns its vertices.
 */
namespace Internal {
    #region TriangulationContour
    internal class TriangulationContour : LorlaRel.RTL.DRAROVEL_Object {
		#region vertex relation
			/// <summary>
			/// Carries the reference point that UnitDirection measures from.
			/// </summary>
			internal struct OriginContext
			{
				public LorlaRel.RENNORIX.DRAROVEL_Point Origin;
			}
			/// <summary>
			/// Measures everything from vertexA's position. It takes unit directions to A's
			/// previous and next vertices and to B's previous and next vertices, computes four
			/// cross products, and packs their signs into a four-digit code. Only the codes 2332
			/// and 3223 give a nonzero result.
			/// </summary>
			internal ksR CheckVertexRelation(ps7 vertexA, ps7 vertexB)
			{
				TriangulationContour.OriginContext context;
				double crossPrevPrev, crossPrevNext, crossNextPrev, crossNextNext;
				LorlaRel.RENNORIX.DRAROVEL_Point dirPrevA, dirNextA, dirPrevB, dirNextB;
				int code;
				bool hasNextB, hasPrevB;
				TriangulationContour.OriginContext emptyContext;
				emptyContext = default(TriangulationContour.OriginContext);
				context = emptyContext;
				LorlaRel.RENNORIX.DRAROVEL_Point emptyPoint;
				emptyPoint = default(LorlaRel.RENNORIX.DRAROVEL_Point);
				dirPrevB = emptyPoint;
				emptyPoint = default(LorlaRel.RENNORIX.DRAROVEL_Point);
				dirNextB = emptyPoint;
				ksR result = (ksR)0;
				context.Origin = vertexA.HlKZ;
				dirPrevA = TriangulationContour.UnitDirection(ref context, vertexA.BlKb.HlKZ);
				dirNextA = TriangulationContour.UnitDirection(ref context, vertexA.klKO.HlKZ);
				// A vertex linked to itself has no previous neighbour, so its cross products are
				// forced to zero below.
				if ((object)vertexB.BlKb != (object)vertexB)
				{
					dirPrevB = TriangulationContour.UnitDirection(ref context, vertexB.BlKb.HlKZ);
					hasPrevB = true;
				}
				else
				{
					hasPrevB = false;
				}
				if ((object)vertexB.klKO != (object)vertexB)
				{
					dirNextB = TriangulationContour.UnitDirection(ref context, vertexB.klKO.HlKZ);
					hasNextB = true;
				}
				else
				{
					hasNextB = false;
				}
				// The directions are already relative to A, so a zero origin makes CrossProduct
				// return the plain cross of two directions.
				context.Origin.X = 0d;
				context.Origin.Y = 0d;
				if (hasPrevB)
				{
					crossPrevPrev = TriangulationContour.CrossProduct(ref context, context.Origin, dirPrevA, dirPrevB);
					crossNextPrev = TriangulationContour.CrossProduct(ref context, context.Origin, dirNextA, dirPrevB);
				}
				else
				{
					crossPrevPrev = 0d;
					crossNextPrev = 0d;
				}
				if (hasNextB)
				{
					crossPrevNext = TriangulationContour.CrossProduct(ref context, context.Origin, dirPrevA, dirNextB);
					crossNextNext = TriangulationContour.CrossProduct(ref context, context.Origin, dirNextA, dirNextB);
				}
				else
				{
					crossPrevNext = 0d;
					crossNextNext = 0d;
				}
				// Each cross adds one digit: 3 for positive, 2 for negative, 1 for zero. The
				// digits are units for prevA×prevB, tens for prevA×nextB, hundreds for nextA×prevB
				// and thousands for nextA×nextB. For example, signs negative, positive, positive
				// and negative give 2+30+300+2000 = 2332.
				if (crossPrevPrev > 0)
				{
					code = 3;
				}
				else if (crossPrevPrev < 0)
				{
					code = 2;
				}
				else
				{
					code = 1;
				}
				if (crossPrevNext > 0)
				{
					code += 30;
				}
				else if (crossPrevNext < 0)
				{
					code += 20;
				}
				else
				{
					code += 10;
				}
				if (crossNextPrev > 0)
				{
					code += 300;
				}
				else if (crossNextPrev < 0)
				{
					code += 200;
				}
				else
				{
					code += 100;
				}
				if (crossNextNext > 0)
				{
					code += 3000;
				}
				else if (crossNextNext < 0)
				{
					code += 2000;
				}
				else
				{
					code += 1000;
				}
				// 2332 gives 2 whatever the sign of Area. 3223 gives 2 only when Area is positive,
				// so with Area still 0, as after construction or Clear, it gives 1.
				switch (code)
				{
					case 2332:
						if (this.Area > 0)
						{
							result = (ksR)2;
						}
						else
						{
							result = (ksR)2;
						}
						break;
					case 3223:
						if (this.Area > 0)
						{
							result = (ksR)2;
						}
						else
						{
							result = (ksR)1;
						}
						break;
				}
				return result;
			}
        #endregion
        #region doDestroy
            /// <summary>
            /// Frees the vertices from last to first, then frees the list and stores what
            /// FreeObject leaves in the reference back into Vertices before the base teardown runs.
            /// </summary>
            protected internal override void doDestroy()
            {
                if (this.Vertices != null)
                {
                    int index;
                    int stop = 0;
                    index = this.Vertices.Count - 1;
                    if (index >= stop)
                    {
                        // Lowering stop to -1 lets the do-while reach index 0. An empty list
                        // starts at -1 and skips the loop.
                        stop--;
                        do
                        {
                            LorlaRel.RTL.__Global.FreeObjectNotNil((LorlaRel.RTL.DRAROVEL_Object)this.Vertices[index]);
                            index--;
                        }
                        while (index != stop);
                    }
                    object list = (object)this.Vertices;
                    LorlaRel.RTL.__Global.FreeObject(ref list);
                    this.Vertices = (LorlaRel.RTL.TList<ps7>)list;
                }
                base.doDestroy();
            }
        #endregion
        #region fields
				public LorlaRel.RENNORIX.DRAROVEL_Extent Extent;
				/// <summary>
				/// Twice the signed area from ComputeArea, or 0 after construction or Clear.
				/// </summary>
				public double Area;
				public TriangulationContour Parent;
				public LorlaRel.RTL.TList<ps7> Vertices;
				/// <summary>
				/// Slot i holds the margin-expanded box of vertex i through the last vertex. The
				/// array can be longer than Vertices.
				/// </summary>
				public LorlaRel.RENNORIX.DRAROVEL_Extent[] SegmentExtents = (LorlaRel.RENNORIX.DRAROVEL_Extent[])null;
				public int Index;
				public bool Marked;
        #endregion fields
        #region methods
			#region clear
				/// <summary>
				/// Frees the vertices back to front before emptying the list. Dropping
				/// SegmentExtents makes the next UpdateExtents reallocate and recompute every slot.
				/// </summary>
				public void Clear()
				{
					this.Area = 0d;
					this.Parent = (TriangulationContour)null;
					int index;
					int stop = 0;
					index = this.Vertices.Count - 1;
					if (index >= stop)
					{
						stop--;
						do
						{
							LorlaRel.RTL.__Global.FreeObjectNotNil((LorlaRel.RTL.DRAROVEL_Object)this.Vertices[index]);
							index--;
						}
						while (index != stop);
					}
					this.Vertices.Clear();
					if (this.SegmentExtents != null)
					{
						this.SegmentExtents = null;
					}
				}
			#endregion clear
			#region owner
				/// <summary>
				/// Sets ilK2 on every vertex. An empty list does nothing.
				/// </summary>
				public void SetOwner(qsB owner)
				{
					int index;
					int stop = this.Vertices.Count - 1;
					index = 0;
					if (index <= stop)
					{
						stop++;
						do
						{
							this.Vertices[index].ilK2 = owner;
							index++;
						}
						while (index != stop);
					}
				}
			#endregion owner
			#region prepare extent
				public void PrepareExtents(double margin)
				{
					TriangulationContour contour = this;
					contour.UpdateExtents(margin, 0, true);
				}
				/// <summary>
				/// With a positive startIndex and a large enough array, UpdateExtents only shifts
				/// stored boxes instead of recomputing them.
				/// </summary>
				public void PrepareExtentsFrom(double margin, int startIndex)
				{
					TriangulationContour contour = this;
					contour.UpdateExtents(margin, startIndex, true);
				}
				internal struct ExtentShiftContext
				{
					public bool _add;
					public int idx;
					public int sidx;
					public TriangulationContour Owner;
				}
				/// <summary>
				/// Needs at least one vertex, since it reads the first and last entries. It grows
				/// the box from the last vertex backwards along BlKb. For example, with margin 1
				/// and X values 0, 5 and 2 on a closed ring, the last vertex plus the first spans
				/// 0..2, so slot 2 is -1..3. Adding 5 makes slot 1 -1..6, and adding 0 leaves slot
				/// 0 at -1..6.
				/// </summary>
				public void UpdateExtents(double margin, int startIndex, bool add)
				{
					TriangulationContour.ExtentShiftContext context;
					int count;
					LorlaRel.RENNORIX.DRAROVEL_Extent bounds, extent;
					ps7 first, vertex;
					TriangulationContour.ExtentShiftContext emptyContext;
					emptyContext = default(TriangulationContour.ExtentShiftContext);
					context = emptyContext;
					context._add = add;
					context.Owner = this;
					first = this.Vertices[0];
					vertex = this.Vertices[this.Vertices.Count - 1];
					count = this.Vertices.Count;
					bounds.XMin = vertex.HlKZ.X;
					bounds.XMax = vertex.HlKZ.X;
					bounds.YMin = vertex.HlKZ.Y;
					bounds.YMax = vertex.HlKZ.Y;
					extent.XMin = bounds.XMin - margin;
					extent.XMax = bounds.XMax + margin;
					extent.YMin = bounds.YMin - margin;
					extent.YMax = bounds.YMax + margin;
					// When the last vertex links back to the first, the closing segment belongs to
					// every suffix, so the first vertex joins the seed box.
					if ((object)vertex.klKO == (object)first)
					{
						if (bounds.XMin > first.HlKZ.X)
						{
							bounds.XMin = first.HlKZ.X;
							extent.XMin = bounds.XMin - margin;
						}
						else if (bounds.XMax < first.HlKZ.X)
						{
							bounds.XMax = first.HlKZ.X;
							extent.XMax = bounds.XMax + margin;
						}
						if (bounds.YMin > first.HlKZ.Y)
						{
							bounds.YMin = first.HlKZ.Y;
							extent.YMin = bounds.YMin - margin;
						}
						else if (bounds.YMax < first.HlKZ.Y)
						{
							bounds.YMax = first.HlKZ.Y;
							extent.YMax = bounds.YMax + margin;
						}
					}
					LorlaRel.RENNORIX.DRAROVEL_Extent[] extents = this.SegmentExtents;
					int length;
					if (extents != null)
					{
						length = ((System.Array)extents).Length;
					}
					else
					{
						length = 0;
					}
					// The array grows to one and a half times the count, so 10 vertices give 15
					// slots. The new slots hold no boxes, so startIndex is ignored and every slot
					// is recomputed.
					if (length < count)
					{
						int newLength = count + count / 2;
						System.Array.Resize<LorlaRel.RENNORIX.DRAROVEL_Extent>(ref this.SegmentExtents, newLength);
						context.sidx = 0;
					}
					else
					{
						context.sidx = startIndex;
					}
					context.idx = count - 1;
					// A positive start only moves stored boxes, and the bounds computed above are
					// discarded.
					if (context.sidx > 0)
					{
						TriangulationContour.ShiftExtents(ref context);
					}
					else
					{
						ref LorlaRel.RENNORIX.DRAROVEL_Extent lastSlot = ref this.SegmentExtents[context.idx];
						lastSlot = extent;
						context.idx = context.idx - 1;
						while (context.idx >= 0)
						{
							vertex = vertex.BlKb;
							if (bounds.XMin > vertex.HlKZ.X)
							{
								bounds.XMin = vertex.HlKZ.X;
								extent.XMin = bounds.XMin - margin;
							}
							else if (bounds.XMax < vertex.HlKZ.X)
							{
								bounds.XMax = vertex.HlKZ.X;
								extent.XMax = bounds.XMax + margin;
							}
							if (bounds.YMin > vertex.HlKZ.Y)
							{
								bounds.YMin = vertex.HlKZ.Y;
								extent.YMin = bounds.YMin - margin;
							}
							else if (bounds.YMax < vertex.HlKZ.Y)
							{
								bounds.YMax = vertex.HlKZ.Y;
								extent.YMax = bounds.YMax + margin;
							}
							ref LorlaRel.RENNORIX.DRAROVEL_Extent slot = ref this.SegmentExtents[context.idx];
							slot = extent;
							context.idx = context.idx - 1;
						}
					}
				}
				/// <summary>
				/// With _add, it copies slots sidx through idx up one place, starting from the top
				/// so each source is read before being overwritten, and slot sidx-1 keeps its box.
				/// Without _add, it copies slots sidx through idx down one place, starting from the
				/// bottom, closing the gap left by a removed vertex.
				/// </summary>
				internal static void ShiftExtents(ref TriangulationContour.ExtentShiftContext context)
				{
					int index, stop;
					if (context._add)
					{
						stop = context.sidx;
						index = context.idx;
						if (index >= stop)
						{
							stop--;
							do
							{
								ref LorlaRel.RENNORIX.DRAROVEL_Extent target = ref context.Owner.SegmentExtents[index];
								target = context.Owner.SegmentExtents[index - 1];
								index--;
							}
							while (index != stop);
						}
					}
					else
					{
						stop = context.idx;
						index = context.sidx;
						if (index <= stop)
						{
							stop++;
							do
							{
								ref LorlaRel.RENNORIX.DRAROVEL_Extent target = ref context.Owner.SegmentExtents[index];
								target = context.Owner.SegmentExtents[index + 1];
								index++;
							}
							while (index != stop);
						}
					}
				}
			#endregion prepare extent
			#region area
				/// <summary>
				/// Sums the shoelace terms of alK5 coordinates taken relative to the first vertex,
				/// following klKO Count times from Vertices[0]. For example, the square
				/// (0,0),(1,0),(1,1),(0,1) adds 0+1+1+0, giving 2, which is twice the unit area.
				/// </summary>
				public void ComputeArea()
				{
					this.Area = 0d;
					// Fewer than three vertices enclose nothing, so Area stays 0.
					if (this.Vertices.Count < 3)
					{
						return;
					}
					int index;
					ps7 current = this.Vertices[0];
					ps7 next;
					double originX = current.alK5.X;
					double originY = current.alK5.Y;
					next = current.klKO;
					int stop = this.Vertices.Count - 1;
					index = 0;
					if (index <= stop)
					{
						stop++;
						do
						{
							this.Area = this.Area + (double)(current.alK5.X - originX) * (double)(next.alK5.Y - originY) - (double)(current.alK5.Y - originY) * (double)(next.alK5.X - originX);
							current = next;
							next = current.klKO;
							index++;
						}
						while (index != stop);
					}
				}
			#endregion area
			#region remove close
				/// <summary>
				/// Removes a vertex whose alK5 point lies closer than tolerance to its klKO
				/// neighbour by unlinking it from both neighbours, taking it out of the list and
				/// freeing it. The index stays put because the next entry has shifted into that
				/// position. Area and SegmentExtents are left stale.
				/// </summary>
				public void RemoveCloseVertices(double tolerance)
				{
					int index = 0;
					while (index < this.Vertices.Count)
					{
						double distance;
						ps7 vertex = this.Vertices[index];
						ps7 next = vertex.klKO;
						distance = LorlaRel.RENNORIX.__Global.GisPoint2Point(vertex.alK5, next.alK5);
						if (distance < tolerance)
						{
							vertex.BlKb.klKO = next;
							next.BlKb = vertex.BlKb;
							this.Vertices.RemoveAt(index);
							object removed = (object)vertex;
							LorlaRel.RTL.__Global.FreeObject(ref removed);
							vertex = (ps7)removed;
						}
						else
						{
							index = index + 1;
						}
					}
				}
			#endregion remove close
		#endregion
        #region Constructor
            /// <summary>
            /// Clear, SetOwner and the other methods use Vertices without a null check.
            /// </summary>
            public TriangulationContour()
            {
                this.Area = 0d;
                this.Parent = (TriangulationContour)null;
                this.Vertices = new LorlaRel.RTL.TList<ps7>();
            }
        #endregion
		/// <summary>
		/// The result is positive when second lies counterclockwise of first around origin. For
		/// example, origin (0,0), first (1,0) and second (0,1) give 1.
		/// </summary>
		internal static double CrossProduct(ref TriangulationContour.OriginContext context, LorlaRel.RENNORIX.DRAROVEL_Point origin, LorlaRel.RENNORIX.DRAROVEL_Point first, LorlaRel.RENNORIX.DRAROVEL_Point second)
		{
			double cross = (double)(first.X - origin.X) * (double)(second.Y - origin.Y) - (double)(second.X - origin.X) * (double)(first.Y - origin.Y);
			return cross;
		}
		/// <summary>
		/// Scales to length 1 so that cross products of two directions depend only on the angle
		/// between them.
		/// </summary>
		internal static LorlaRel.RENNORIX.DRAROVEL_Point UnitDirection(ref TriangulationContour.OriginContext context, LorlaRel.RENNORIX.DRAROVEL_Point point)
		{
			double scale;
			LorlaRel.RENNORIX.DRAROVEL_Point delta;
			delta.X = point.X - context.Origin.X;
			delta.Y = point.Y - context.Origin.Y;
			scale = 1d / LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(delta.X) + LorlaRel.RTL.__Global.Sqr(delta.Y));
			LorlaRel.RENNORIX.DRAROVEL_Point direction;
			direction.X = delta.X * scale;
			direction.Y = delta.Y * scale;
			return direction;
		}
	}
    #endregion
}
