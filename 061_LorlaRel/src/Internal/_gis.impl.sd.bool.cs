/*
 * Data structures for polygon boolean operations. A contour keeps its vertices in a list, and the
 * same vertices are also linked into a ring through Prev and Next. Vertices from different shapes
 * at one location are chained through Coincident. BoolContour works out a doubled signed area from
 * SourcePoint coordinates, removes vertices whose edge to the next vertex is too short, and fills
 * SegmentExtents with padded suffix bounding boxes by walking Prev back from the last vertex.
 * CrossingPosition reads Area, which stays 0 until ComputeArea sets it. The remaining classes are
 * mostly field holders, plus coincidence searches on BoolVertex and a copy method on
 * BoolSegmentDistance.
 */
using System;
using System.Linq;

namespace Internal
{
  internal class BoolContour : LorlaRel.RTL.DRAROVEL_Object
  {
      /// <summary>
      /// Arguments for ShiftExtents: _add chooses the shift direction, sidx and idx bound the index
      /// range, and contour owns the SegmentExtents array being moved.
      /// </summary>
      internal struct ExtentShift
      {
          public Boolean _add;
          public Int32 idx;
          public Int32 sidx;
          public Internal.BoolContour contour;
      };
      internal struct VectorBase
      {
          public LorlaRel.RENNORIX.DRAROVEL_Point origin;
      };
      public LorlaRel.RENNORIX.DRAROVEL_Extent Extent;
      /// <summary>
      /// Twice the signed area, set by ComputeArea. CrossingPosition treats a positive value as one
      /// orientation and anything else, zero included, as the other.
      /// </summary>
      public Double Area;
      public Internal.BoolContour Parent;
      /// <summary>
      /// The contour owns these vertices: Reset and doDestroy free every one of them. UpdateExtents
      /// and ComputeArea follow the Prev and Next links rather than list order.
      /// </summary>
      public LorlaRel.RTL.TList<Internal.BoolVertex> Vertices;
      /// <summary>
      /// Entry i holds the margin-padded box of the vertices from i to the last one, plus the first
      /// vertex when the ring is closed. The array may be longer than Vertices.Count, because
      /// UpdateExtents grows it by half again.
      /// </summary>
      public LorlaRel.RENNORIX.DRAROVEL_Extent[] SegmentExtents;
      public Int32 Tag;
      public Boolean Marked;
    /// <summary>
    /// Builds unit directions from vertex.Point to vertex's two neighbours and to other's two
    /// neighbours. It crosses each of vertex's directions with each of other's and packs the four
    /// signs into a code. Note that other's directions are also measured from vertex.Point.
    /// </summary>
    internal LorlaRel.RENNORIX.DRAROVEL_BoolOpPosition CrossingPosition(Internal.BoolVertex vertex, Internal.BoolVertex other)
    {
      Internal.BoolContour.VectorBase frame = default(BoolContour.VectorBase);
        double crossPrevPrev, crossPrevNext, crossNextPrev, crossNextNext;
        LorlaRel.RENNORIX.DRAROVEL_Point dirPrev, dirNext, dirOtherPrev, dirOtherNext;
      Int32 code;
        bool hasOtherNext, hasOtherPrev;

        dirOtherPrev = default(LorlaRel.RENNORIX.DRAROVEL_Point);
        dirOtherNext = default(LorlaRel.RENNORIX.DRAROVEL_Point);
      LorlaRel.RENNORIX.DRAROVEL_BoolOpPosition result = default(LorlaRel.RENNORIX.DRAROVEL_BoolOpPosition);
    {
      frame.origin = vertex.Point;
      dirPrev = UnitVector(ref frame, vertex.Prev.Point);
      dirNext = UnitVector(ref frame, vertex.Next.Point);
      // A vertex whose Prev is itself has no neighbour to measure, so its direction is skipped and
      // its cross products stay 0.
      if (other.Prev != other)
      {
        dirOtherPrev = UnitVector(ref frame, other.Prev.Point);
        hasOtherPrev = true;
      }
      else
      {
        hasOtherPrev = false;
      }
      if (other.Next != other)
      {
        dirOtherNext = UnitVector(ref frame, other.Next.Point);
        hasOtherNext = true;
      }
      else
      {
        hasOtherNext = false;
      }

      // With the origin at (0,0), CrossProduct becomes the plain cross product of two unit
      // directions. Its sign tells which side of the first direction the second one lies on.
      frame.origin.X = 0.0;
      frame.origin.Y = 0.0;
      if (hasOtherPrev)
      {
        crossPrevPrev = Internal.BoolContour.CrossProduct(ref frame, frame.origin, dirPrev, dirOtherPrev);
        crossNextPrev = Internal.BoolContour.CrossProduct(ref frame, frame.origin, dirNext, dirOtherPrev);
      }
      else
      {
        crossPrevPrev = 0.0;
        crossNextPrev = 0.0;
      }
      if (hasOtherNext)
      {
        crossPrevNext = Internal.BoolContour.CrossProduct(ref frame, frame.origin, dirPrev, dirOtherNext);
        crossNextNext = Internal.BoolContour.CrossProduct(ref frame, frame.origin, dirNext, dirOtherNext);
      }
      else
      {
        crossPrevNext = 0.0;
        crossNextNext = 0.0;
      }
      // encode the signs of the cross products as decimal digits
      if (crossPrevPrev > 0.0)
      {
        code = 3;
      }
      else if (crossPrevPrev < 0.0)
      {
        code = 2;
      }
      else
      {
        code = 1;
      }
      // Place values: ones is prev×otherPrev, tens is prev×otherNext, hundreds is next×otherPrev
      // and thousands is next×otherNext. For example, products of -0.5, 0.7, 0.4 and -0.2 give 2 +
      // 30 + 300 + 2000 = 2332.
      if (crossPrevNext > 0.0)
      {
        code = code + 30;
      }
      else if (crossPrevNext < 0.0)
      {
        code = code + 20;
      }
      else
      {
        code = code + 10;
      }
      if (crossNextPrev > 0.0)
      {
        code = code + 300;
      }
      else if (crossNextPrev < 0.0)
      {
        code = code + 200;
      }
      else
      {
        code = code + 100;
      }
      if (crossNextNext > 0.0)
      {
        code = code + 3000;
      }
      else if (crossNextNext < 0.0)
      {
        code = code + 2000;
      }
      else
      {
        code = code + 1000;
      }
      // Only codes 2332 and 3223 set a result. Any other combination, including a missing
      // neighbour of other (its products stay 0 and give digit 1), returns the default
      // DRAROVEL_BoolOpPosition.
      switch (code)
      {
        // With y pointing up, other's prev direction lies clockwise of dirPrev and
        // counter-clockwise of dirNext, while other's next direction is the reverse. So each of
        // vertex's edges has other's two edges on opposite sides.
        case 2332:
          if (Area > 0.0)
          {
            result = LorlaRel.RENNORIX.DRAROVEL_BoolOpPosition.OUTSIDE;
          }
          else
          {
            result = LorlaRel.RENNORIX.DRAROVEL_BoolOpPosition.ON_BOUNDARY;
          }
          break;
        // The mirror of 2332 with every sign flipped, so the two outcomes swap for the same Area
        // sign.
        case 3223:
          if (Area > 0.0)
          {
            result = LorlaRel.RENNORIX.DRAROVEL_BoolOpPosition.ON_BOUNDARY;
          }
          else
          {
            result = LorlaRel.RENNORIX.DRAROVEL_BoolOpPosition.OUTSIDE;
          }
          break;
      }
    }
  return result;
    }
    /// <summary>
    /// Returns (first - origin) × (second - origin). The value is positive when second is
    /// counter-clockwise of first with y up, negative when clockwise, and 0 when they are
    /// collinear. For example, (1,0) and (0,1) about (0,0) give 1*1 - 0*0 = 1.
    /// </summary>
    internal static double CrossProduct(ref BoolContour.VectorBase frame, LorlaRel.RENNORIX.DRAROVEL_Point origin, LorlaRel.RENNORIX.DRAROVEL_Point first, LorlaRel.RENNORIX.DRAROVEL_Point second)
    {
      double result;
    {
      result = (first.X - origin.X) * (second.Y - origin.Y) - (second.X - origin.X) * (first.Y - origin.Y);
    }
  return result;
    }
    /// <summary>
    /// Takes the offset from frame.origin to point and scales it by the reciprocal of Sqrt(Sqr(dx)
    /// + Sqr(dy)).
    /// </summary>
    internal static LorlaRel.RENNORIX.DRAROVEL_Point UnitVector(ref BoolContour.VectorBase frame, LorlaRel.RENNORIX.DRAROVEL_Point point)
    {
        double scale;
        LorlaRel.RENNORIX.DRAROVEL_Point delta;
        LorlaRel.RENNORIX.DRAROVEL_Point result;
        delta = default(LorlaRel.RENNORIX.DRAROVEL_Point);
        result = default(LorlaRel.RENNORIX.DRAROVEL_Point);
    {
      delta.X = point.X - frame.origin.X;
      delta.Y = point.Y - frame.origin.Y;
      scale = 1.0d / LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(delta.X) + LorlaRel.RTL.__Global.Sqr(delta.Y));
      result.X = delta.X * scale;
      result.Y = delta.Y * scale;
    }
  return result;
    }
    /// <summary>
    /// SegmentExtents stays null until UpdateExtents sizes it.
    /// </summary>
    public BoolContour()
    {
        Area = 0.0;
    Parent = null;
    Vertices = new LorlaRel.RTL.TList<Internal.BoolVertex>();
    }
    /// <summary>
    /// Frees each owned vertex from the last index down to the first, then frees the list, then
    /// runs the base cleanup. The stop-- step makes the do-while run for i = Count-1 down to 0 and
    /// skip an empty list.
    /// </summary>
    protected internal override void doDestroy()
    {
    {
      if (Vertices != null)
      {
        {
          Int32 i;
          Int32 stop = 0;
          i = Vertices.Count - 1;
          if (i >= stop)
          {
            stop--;
            do
            {
              LorlaRel.RTL.__Global.FreeObjectNotNil(Vertices[i]);
              i--;
            }
            while (i != stop);
          }
        }
        Object obj = Vertices; LorlaRel.RTL.__Global.FreeObject(ref obj); Vertices = (LorlaRel.RTL.TList<Internal.BoolVertex>)obj;
      }
      base.doDestroy();
    }
  }
    /// <summary>
    /// Keeps the same list object but frees every vertex rather than just removing it, so outside
    /// references to them must not be used afterwards. Dropping SegmentExtents makes the next
    /// UpdateExtents see length 0 and rebuild fully.
    /// </summary>
    public void Reset()
    {
    {
      Area = 0.0;
      Parent = null;
      {
        Int32 i;
        Int32 stop = 0;
        i = Vertices.Count - 1;
        if (i >= stop)
        {
          stop--;
          do
          {
            LorlaRel.RTL.__Global.FreeObjectNotNil(Vertices[i]);
            i--;
          }
          while (i != stop);
        }
      }
      Vertices.Clear();
      if (SegmentExtents != null)
      {
        SegmentExtents = null;
      }
    }
  }
    /// <summary>
    /// FindNextCoincident and FindPrevCoincident compare Owner to tell shapes apart, so it must be
    /// set on every vertex.
    /// </summary>
    public void AssignOwner(Internal.TopologyShape owner)
    {
      Int32 i;
    {
      {
        i = 0;
        Int32 last = Vertices.Count - 1;
        if (i <= last)
        {
          last++;
          do
          {
            Vertices[i].Owner = owner;
            i++;
          }
          while (i != last);
        }
      }
    }
  }
    /// <summary>
    /// Always a full rebuild, because startIndex 0 never takes the shift path.
    /// </summary>
    public void BuildExtents(double margin)
    {
        Internal.BoolContour contour = this;
      contour.UpdateExtents(margin, 0, true);
  }
    /// <summary>
    /// If startIndex is above 0 and the array is big enough, entries only move up one slot from
    /// startIndex and no boxes are recomputed.
    /// </summary>
    public void BuildExtentsFrom(double margin, Int32 startIndex)
    {
        Internal.BoolContour contour = this;
      contour.UpdateExtents(margin, startIndex, true);
  }
    /// <summary>
    /// Rebuilds SegmentExtents as suffix boxes. When sidx ends up above 0, it instead only shifts
    /// entries via ShiftExtents and returns. Vertices[0] and the last vertex are read before any
    /// check, so at least one vertex is required.
    /// </summary>
    public void UpdateExtents(double margin, Int32 startIndex, bool add)
    {
      Internal.BoolContour.ExtentShift shift;
        {
          Int32 count;
          LorlaRel.RENNORIX.DRAROVEL_Extent bounds, extent;
          Internal.BoolVertex first, vertex;

          shift = default(BoolContour.ExtentShift);
      {
        shift._add = add;
        shift.contour = this;
        first = Vertices[0];
        vertex = Vertices[Vertices.Count - 1];
        count = Vertices.Count;
        bounds.XMin = vertex.Point.X;
        bounds.XMax = vertex.Point.X;
        bounds.YMin = vertex.Point.Y;
        bounds.YMax = vertex.Point.Y;
        extent.XMin = bounds.XMin - margin;
        extent.XMax = bounds.XMax + margin;
        extent.YMin = bounds.YMin - margin;
        extent.YMax = bounds.YMax + margin;
        { if ((vertex.Next == first)) {
							if (bounds.XMin > first.Point.X) {
								bounds.XMin = first.Point.X;
								extent.XMin = bounds.XMin - margin;
							}
							else
								if (bounds.XMax < first.Point.X) {
									bounds.XMax = first.Point.X;
									extent.XMax = bounds.XMax + margin;
								}
							if (bounds.YMin > first.Point.Y) {
								bounds.YMin = first.Point.Y;
								extent.YMin = bounds.YMin - margin;
							}
							else
								if (bounds.YMax < first.Point.Y) {
									bounds.YMax = first.Point.Y;
									extent.YMax = bounds.YMax + margin;
								}
						} };
        { LorlaRel.RENNORIX.DRAROVEL_Extent[] extents = SegmentExtents; Int32 length; if (extents != null) {
							length = ((System.Array)extents).Length;
						} else {
							length = default(Int32);
						} if (length < count) {
							// Grows by half again, so a count of 10 gives 15. It also forces sidx
							// to 0, because the new slots hold default boxes and need a full
							// rebuild.
							Int32 newLength = count + count / 2;
							System.Array.Resize<LorlaRel.RENNORIX.DRAROVEL_Extent>(ref (SegmentExtents), newLength);
							shift.sidx = 0;
						}
						else {
							// The array is big enough, so startIndex decides: 0 or less means a
							// rebuild, above 0 means a shift.
							shift.sidx = startIndex;
						} };
        shift.idx = count - 1;
        { if ((shift.sidx > 0)) {
							ShiftExtents(ref (shift));
							return;
						} };
        (SegmentExtents[shift.idx]) = extent;
        shift.idx = shift.idx - 1;
        while (shift.idx >= 0) {
							vertex = vertex.Prev;
							{ if ((bounds.XMin > vertex.Point.X)) {
									bounds.XMin = vertex.Point.X;
									extent.XMin = bounds.XMin - margin;
								}
								else if ((bounds.XMax < vertex.Point.X)) {
										bounds.XMax = vertex.Point.X;
										extent.XMax = bounds.XMax + margin;
									}   };
							{ if ((bounds.YMin > vertex.Point.Y)) {
									bounds.YMin = vertex.Point.Y;
									extent.YMin = bounds.YMin - margin;
								}
								else if ((bounds.YMax < vertex.Point.Y)) {
										bounds.YMax = vertex.Point.Y;
										extent.YMax = bounds.YMax + margin;
									}   };
							(SegmentExtents[shift.idx]) = extent;
							shift.idx = shift.idx - 1;
						}
      }
    }
  }
    /// <summary>
    /// Runs a shoelace sum along Next for Count steps from Vertices[0], with SourcePoint
    /// coordinates taken relative to the first vertex. The sum is not halved: the unit square
    /// (0,0),(1,0),(1,1),(0,1) gives 0 + 1 + 1 + 0 = 2. Fewer than three vertices leave 0.
    /// </summary>
    public void ComputeArea()
    {
        Int32 i;
    {
      Area = 0.0;
      if (Vertices.Count < 3)
      {
        return;
      }
      {
          Internal.BoolVertex vertex = Vertices[0];
          Internal.BoolVertex next;
          double x0 = vertex.SourcePoint.X;
          double y0 = vertex.SourcePoint.Y;
        {
          next = vertex.Next;
          Int32 last = Vertices.Count - 1;
          i = 0;
          if (i <= last)
          {
            last++;
            do
            {
              Area = Area + (vertex.SourcePoint.X - x0) * (next.SourcePoint.Y - y0) - (vertex.SourcePoint.Y - y0) * (next.SourcePoint.X - x0);
              vertex = next;
              next = vertex.Next;
              i++;
            }
            while (i != last);
          }
        }
      }
    }
  }
    /// <summary>
    /// A removed vertex is unlinked from the ring, taken out of the list and freed. Index i is not
    /// advanced, so the element that moved into slot i is tested next.
    /// </summary>
    public void RemoveShortEdges(double minLength)
    {
        Int32 i;
    {
      i = 0;
      while (i < Vertices.Count)
      {
        {
          double length;
          Internal.BoolVertex vertex = Vertices[i];
          Internal.BoolVertex next = vertex.Next;
          // Measured on SourcePoint, the same coordinates ComputeArea uses. Area is not updated
          // here.
          length = LorlaRel.RENNORIX.__Global.GisPoint2Point(vertex.SourcePoint, next.SourcePoint);
          if (length < minLength)
          {
            vertex.Prev.Next = next;
            next.Prev = vertex.Prev;
            Vertices.RemoveAt(i);
            Object obj = vertex; LorlaRel.RTL.__Global.FreeObject(ref obj); vertex = (Internal.BoolVertex)obj;
          }
          else
          {
            i++;
          }
        }
      }
    }
  }
    /// <summary>
    /// Moves SegmentExtents entries one slot in place without recomputing them. With _add it copies
    /// [i-1] into [i] from idx down to sidx; idx 4 and sidx 2 give [4]=[3], [3]=[2], [2]=[1].
    /// Otherwise it copies [i+1] into [i] from sidx up to idx. Each direction reads a source before
    /// it is overwritten.
    /// </summary>
    internal static void ShiftExtents(ref BoolContour.ExtentShift shift)
    {
    Int32 i =default(Int32), stop=default(Int32);
    {
      if (shift._add)
      {
        stop = shift.sidx;
        i = shift.idx;
        if (i >= stop)
        {
          stop--;
          do
          {
            (shift.contour.SegmentExtents[i]) = (shift.contour.SegmentExtents[i - 1]);
            i--;
          }
          while (i != stop);
        }
      }
      else
      {
        stop = shift.idx;
        i = shift.sidx;
        if (i <= stop)
        {
          stop++;
          do
          {
            (shift.contour.SegmentExtents[i]) = (shift.contour.SegmentExtents[i + 1]);
            i++;
          }
          while (i != stop);
        }
      }
    }
  }
};
  internal class BoolIntersection
  {
    public Internal.TopologyNodeKind Segment;
    public Internal.BoolVertex Vertex;
    public double Distance;
    public BoolIntersection()
    {
    }
  };
  internal class BoolVertexPair
  {
    public Internal.BoolVertex First;
    public Internal.BoolVertex Second;
    public Internal.BoolVertexPair Next;
    public Internal.TopologySegmentClass Edge;
    public bool Processed;
    public BoolVertexPair()
    {
    }
  };
  internal class BoolVertex
  {
    public bool Visited;
    public Internal.TopologySegmentClass InEdge;
    public Internal.TopologySegmentClass OutEdge;
    /// <summary>
    /// The next vertex in a cycle of coincident vertices, or null. IsCoincidentWith stops only on
    /// other or on returning to its start, so the links must close into a cycle through each
    /// member.
    /// </summary>
    public Internal.BoolVertex Coincident;
    public LorlaRel.RENNORIX.DRAROVEL_Point Point;
    public LorlaRel.RENNORIX.DRAROVEL_Point SourcePoint;
    public LorlaRel.RENNORIX.DRAROVEL_Point3D Point3D;
    public LorlaRel.RENNORIX.DRAROVEL_Point3D SourcePoint3D;
    public Internal.TopologyShape Owner;
    public LorlaRel.RTL.TList<Object> Items;
    public Internal.BoolIntersection InIntersection;
    public Internal.BoolIntersection OutIntersection;
    public Internal.BoolVertexPair InPair;
    public Internal.BoolVertexPair OutPair;
    /// <summary>
    /// The ring links within a contour. A vertex whose Prev or Next is itself is treated as having
    /// no neighbour on that side.
    /// </summary>
    public Internal.BoolVertex Prev;
    public Internal.BoolVertex Next;
    /// <summary>
    /// Returns true only if other is reached on this vertex's Coincident cycle before the walk
    /// comes back to this. If either vertex has no Coincident link, the result is false.
    /// </summary>
    public bool IsCoincidentWith(Internal.BoolVertex other)
    {
      bool result = false;
      {
        Internal.BoolVertex current;
        if (Coincident != null ? other.Coincident == null : true)
        {
          return result;
        }
        current = Coincident;
        for (;;)
        {
          if (current == other)
          {
            result = true;
            break;
          }
          if (current == this)
          {
            break;
          }
          current = current.Coincident;
        }
      }
  return result;
    }
    /// <summary>
    /// Searches the Coincident cycle for a vertex of another owner whose Next is also coincident
    /// with this vertex's Next, meaning another shape's edge runs the same way over this outgoing
    /// edge. Returns null if there is none, if Coincident is null, or if this vertex is alone in
    /// its ring.
    /// </summary>
    public Internal.BoolVertex FindNextCoincident()
    {
    
      Internal.BoolVertex result = null;
      {
        Internal.BoolVertex current;
        if (Coincident == null)
        {
          return result;
        }
        if (Next == this)
        {
          return result;
        }
        current = Coincident;
        for (;;)
        {
          if (current == this) {
					  break;
          }
          if ((current.Owner != Owner) && (current != current.Next) && current.Next.IsCoincidentWith(Next)) {
            result = current;
					  break;
					}
          current = current.Coincident;
        }
      }
  return result;
    }
    /// <summary>
    /// Runs the same search as FindNextCoincident but tests each candidate's Prev against this
    /// vertex's Next. This finds another shape's edge that covers the outgoing edge in the opposite
    /// direction.
    /// </summary>
    public Internal.BoolVertex FindPrevCoincident()
    {    
    Internal.BoolVertex result = null;
    {
        Internal.BoolVertex current;
      if (Coincident == null)
      {
        return result;
      }
      if (Next == this)
      {
          return result;
      }
      current = Coincident;
      for (;;)
      {
        if (current == this)
        {
            break;
        }
        if ((current.Owner != Owner) && (current != current.Prev) && current.Prev.IsCoincidentWith(Next))
        {
            result = current;
            break;
        }
        current = current.Coincident;
      }
    }
  return result;
    }
    public BoolVertex()
    {
    }
  };
  internal class BoolPointMark
  {
    public LorlaRel.RENNORIX.DRAROVEL_Point Point;
    public bool IsStart;
    public bool IsEnd;
    public BoolPointMark()
    {
    }
  };
  internal class BoolPointState
  {
    public LorlaRel.RENNORIX.DRAROVEL_Point Point;
    public bool Visited;
    public bool Removed;
    public BoolPointState()
    {
    }
  };
  internal class BoolSegmentDistance
  {
    public Int32 FirstIndex;
    public Int32 SecondIndex;
    public double Distance;
    /// <summary>
    /// Copies the three value fields into a new instance, so changes to the copy leave this one
    /// unaffected.
    /// </summary>
    public Internal.BoolSegmentDistance Clone()
    {
      Internal.BoolSegmentDistance copy = new Internal.BoolSegmentDistance();
      copy.FirstIndex = FirstIndex;
      copy.SecondIndex = SecondIndex;
      copy.Distance = Distance;
      Internal.BoolSegmentDistance result = copy;
    return result;
    }
    public BoolSegmentDistance()
    {
    }
  };
}
