/*
 * Keeps the working state of a relation or combine operation between two shapes: the input shapes,
 * the graphs built from them, DE-9IM style matrix strings and distances derived from one
 * tolerance. Setting the tolerance through fset_Tolerance also sets FSnapOffset and FSnapDistance,
 * which FindNodeGroup uses to decide when vertices share a node group. FreeGraphs clears the
 * previous graphs while leaving the cached one alive. The other helpers copy parts between shapes,
 * build a tiny polygon or arc around a degenerate input, and relax one row or column of a matrix
 * string.
 */
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;
namespace LorlaRel.RENNORIX {

    public partial class DRAROVEL_Topology : DRAROVEL_ObjectDisposable{
 internal DRAROVEL_BusyEvent FBusyEvent ; 
        /// <summary>
        /// Through fset_Tolerance this is never negative; any value at or below zero is stored as
        /// 0.
        /// </summary>
        internal double FTolerance;
        internal bool FAbort;
        internal object FGraphA;
        internal object FGraphB;
        internal DRAROVEL_Shape FShapeA;
        internal DRAROVEL_Shape FShapeB;
        internal DRAROVEL_Shape FShapeResult ;
        internal string FMatrix;
        internal string FMatrixTmp;
        internal object FObjectA;
        internal object FObjectB;
        internal DRAROVEL_TopologyCombineType FCombineType;
        internal LorlaRel.RTL.TList<object> FItems;
        /// <summary>
        /// Each item is itself a list whose first entry is the TopologyNode that FindNodeGroup
        /// measures against.
        /// </summary>
        internal LorlaRel.RTL.TList<object> FNodeGroups;
        internal LorlaRel.RTL.TList<object> FPending;
        internal double FEpsilon;
        /// <summary>
        /// Derived in fset_Tolerance; not set elsewhere in the code shown here.
        /// </summary>
        internal double FSnapOffset;
        internal double FSnapDistance;
        internal int FPartIndex;
        internal int FPointIndex;
        internal int FNodeCount;
        internal int FEdgeCount;
        internal bool FForceShapeFixing;
        internal bool FSnap;
        internal bool FClosed;
        internal bool FInverted;
        internal bool FModified;
        // Members the other parts of the class use and that stood nowhere, written from their use.
        internal object FCachedGraph;
        internal object FCombinedGraph;
        internal DRAROVEL_Shape FCachedShape;
        internal LorlaRel.RTL.TList<object> FNewEdges;
        internal LorlaRel.RTL.TList<object> FNodeGroup;
        internal int FProgressPos;
        internal int FProgressMax;
        internal int FProgressPending;
        internal int FNewRingCount;
        internal bool FReportBusy;
        internal bool FForceFix;
        internal bool FProjectionLocked;
        internal bool FFixingShape;
        internal double LptX;
        internal string FTranslatedDE9IM;
        internal string FLastDE9IM;
        protected internal void fset_Tolerance
        (
           double _tolerance
        )
        {
          // Zero and negative tolerances both become 0, so both snap distances then become 0 as
          // well.
          if (_tolerance > 0)
            FTolerance = _tolerance;
          else
            FTolerance = 0;

          // Half the tolerance times 1/sqrt(2); for tolerance 2 this gives 0.7071 and
          // FSnapDistance becomes 0.6364.
          FSnapOffset = FTolerance / 2 * 0.7071067811865476;
          FSnapDistance = FSnapOffset * 0.9;
        }
        /// <summary>
        /// Run before an operation builds its graphs: frees the graphs the previous one left in
        /// FGraphA and FGraphB, except the one kept as the cache FCachedGraph, so that the new ones can be built.
        /// </summary>
        internal void FreeGraphs()
        {
          if ( ( FGraphA != null ) && ( FGraphA != FCachedGraph ) )
            LorlaRel.RTL.__Global.FreeObject( ref FGraphA );
          // Both fields are cleared in every case, so a cached graph is dropped from them without
          // being freed.
          FGraphA = null;
          if ( ( FGraphB != null ) && ( FGraphB != FCachedGraph ) )
            LorlaRel.RTL.__Global.FreeObject( ref FGraphB );
          FGraphB = null;
        }
        internal void CopyParts
        (
           DRAROVEL_Shape target,
           DRAROVEL_Shape source
        )
        {
          // Copies in the stored point order.
          CopyParts(target,source,false);
        }
        internal void CopyParts
        (
           DRAROVEL_Shape target,
           DRAROVEL_Shape source,
           bool       reverse
        )
        {
          int          point ;
          int          part ;
          int          lastPart ;
          int          limit ;
          if (target is DRAROVEL_ShapePoint)
            return ;
          if (source.IsEmpty)
            return ;
          // Holds the projection lock while points are added; Unlock is called only after the last
          // part.
          target.Lock(DRAROVEL_Lock.Projection);
          lastPart = source.GetNumParts()-1;
          part = 0;
          // The loop bound is raised by one so that the do-while covers parts 0 through lastPart
          // inclusive. A source with no parts gives lastPart -1 and skips the loop.
          if (part <= lastPart) {
            lastPart++;
            do {
              target.AddPart();
              // A new target part is opened for each source part, even when that part has no
              // points.
              if (reverse) {
                limit = 0;
                // Walks from the last index down to 0; a part of size 3 adds points 2, 1 and 0.
                point = source.GetPartSize(part) - 1;
                if (point >= limit) {
                  limit--;
                  do {
                    target.AddPoint(source.GetPoint(part, point));
                    point--;
                  } while (point != limit);
                }
              }
              else {
                limit = source.GetPartSize(part) - 1;
                point = 0;
                if (point <= limit) {
                  limit++;
                  do {
                    target.AddPoint(source.GetPoint(part, point));
                    point++;
                  } while (point != limit);
                }
              }
              part++;
            } while (part != lastPart);
          }
          target.Unlock();
        }
        internal DRAROVEL_ShapePolygon MakeDegeneratePolygon
        (
           DRAROVEL_Shape shape
        )
        {
          DRAROVEL_Point   ptA    ;
          DRAROVEL_Point   ptB    ;
          DRAROVEL_Point   ptC    ;
          DRAROVEL_Point   ptD    ;
          DRAROVEL_ShapePolygon polygon ;

          // Reads the first two points of part 0, so the shape must hold at least two points
          // there.
          ptA = shape.GetPoint(0, 0);
          ptB = shape.GetPoint(0, 1);
          // ptB is then rebuilt from the already shifted ptA. With tolerance 1, A=(0,0) and
          // B=(0.5,0), the distance is 0.5, so A becomes (-0.75,-0.75) and B becomes (-1.5,0).
          if (__Global.GisPoint2Point(ptA, ptB) <= 1.5 * FTolerance) {
            ptA.X = ptA.X - FTolerance * 0.75;
            ptA.Y = ptA.Y - FTolerance * 0.75;
            ptB.X = ptA.X - FTolerance * 0.75;
            ptB.Y = ptA.Y + FTolerance * 0.75;
          }
          // C and D are B and A moved 1.5 tolerances along X; in the example above they are (0,0)
          // and (0.75,-0.75). Only four points are added, and the first point is not repeated at
          // the end.
          ptC.X = ptB.X + FTolerance * 1.5;
          ptC.Y = ptB.Y;
          ptD.X = ptA.X + FTolerance * 1.5;
          ptD.Y = ptA.Y;
          polygon = new DRAROVEL_ShapePolygon();
          polygon.AddPart();
          polygon.AddPoint(ptA);
          polygon.AddPoint(ptB);
          polygon.AddPoint(ptC);
          polygon.AddPoint(ptD);
          return polygon;
        }
        internal DRAROVEL_ShapeArc MakeDegenerateArc
        (
           DRAROVEL_Shape shape
        )
        {
          DRAROVEL_Point   ptStart    ;
          DRAROVEL_Point   ptEnd    ;
          DRAROVEL_ShapeArc arc    ;

          // Builds a two-point arc from the first point along the diagonal; with tolerance 2,
          // (0,0) gives an end point of (3,3).
          ptStart = shape.GetPoint(0, 0);
          ptEnd.X = ptStart.X + FTolerance * 1.5;
          ptEnd.Y = ptStart.Y + FTolerance * 1.5;
          arc = new DRAROVEL_ShapeArc();
          arc.AddPart();
          arc.AddPoint(ptStart);
          arc.AddPoint(ptEnd);
          return arc;
        }
        internal bool ClearFirstRow
        (
           ref string matrix
        )
        {
          bool         result    ;
          int          idx     ;
          result = true;

          // The string must have at least one character, because index 0 is read without a length
          // check.
          int length = (matrix != null) ? matrix.Length : 0;
          System.Text.StringBuilder sb = new System.Text.StringBuilder(matrix);
          try {

          idx = 0;
          // Indexes 0 to 2 form the first row of a 3x3 matrix stored row by row. Each must be '*',
          // 'F' or 'f' and is rewritten to '*'. Checking stops at the first other character.
          if (matrix[idx] != '*' && matrix[idx] != 'F' && matrix[idx] != 'f') {
            result = false;
          } else {
            sb[idx] = '*';
            if (length > 1) {
              idx = 1;
              if (matrix[idx] != '*' && matrix[idx] != 'F' && matrix[idx] != 'f') {
                result = false;
              } else {
                sb[idx] = '*';
                if (length > 2) {
                  idx = 2;
                  if (matrix[idx] != '*' && matrix[idx] != 'F' && matrix[idx] != 'f') {
                    result = false;
                  } else {
                    sb[idx] = '*';
                  }
                }
              }
            }
          }

          // The result is written back even on failure. For example, "FF2..." comes back as
          // "**2..." and the method returns false.
          matrix = sb.ToString();
          }
          finally {
          object obj = sb;
          // The builder is released through FreeObject in the finally block.
          LorlaRel.RTL.__Global.FreeObject(ref obj);
          sb = (System.Text.StringBuilder)obj;
          }
          return result;
        }
        internal bool ClearFirstColumn
        (
           ref string matrix
        )
        {
          bool         result    ;
          int          idx     ;
          result = true;

          int length = (matrix != null) ? matrix.Length : 0;
          System.Text.StringBuilder sb = new System.Text.StringBuilder(matrix);
          try {

          idx = 0;
          // Indexes 0, 3 and 6 form the first column of the row-stored 3x3 matrix. For
          // "*1*F2*FF*", each of them is accepted, the string becomes "*1**2**F*" and the method
          // returns true.
          if (matrix[idx] != '*' && matrix[idx] != 'F' && matrix[idx] != 'f') {
            result = false;
          } else {
            sb[idx] = '*';
            if (length > 3) {
              idx = 3;
              if (matrix[idx] != '*' && matrix[idx] != 'F' && matrix[idx] != 'f') {
                result = false;
              } else {
                sb[idx] = '*';
                if (length > 6) {
                  idx = 6;
                  if (matrix[idx] != '*' && matrix[idx] != 'F' && matrix[idx] != 'f') {
                    result = false;
                  } else {
                    sb[idx] = '*';
                  }
                }
              }
            }
          }

          // As in ClearFirstRow, any cells accepted before a failing cell stay rewritten in the
          // returned string.
          matrix = sb.ToString();
          }
          finally {
          object obj = sb;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
          sb = (System.Text.StringBuilder)obj;
          }
          return result;
        }
        internal LorlaRel.RTL.TList<object> FindNodeGroup
        (
           object node
        )
        {
          int          i ;
          LorlaRel.RTL.TList<object> group ;
          global::Internal.TopologyVertex groupNode ;
          global::Internal.TopologyNode entry ;
          LorlaRel.RTL.TList<object> result ;

          result = null;
          // Scans the groups in order and takes the first one whose first node lies strictly
          // closer than FSnapDistance. With tolerance 2, a vertex 0.5 away joins that group, while
          // one 0.7 away does not.
          if (FNodeGroups.Count > 0) {
            int last = FNodeGroups.Count - 1;
            i = 0;
            if (i <= last) {
              last++;
              do {
                group = FNodeGroups[i] as LorlaRel.RTL.TList<object>;
                // Only a group's first entry is compared, so every stored group must contain at
                // least one entry before the next call.
                entry = group[0] as global::Internal.TopologyNode;
                groupNode = entry.vertex;
                if (__Global.GisPoint2Point(groupNode.position, (node as global::Internal.TopologyVertex).position) < FSnapDistance) {
                  result = group;
                  break;
                }
                i++;
              } while (i != last);
            }
          }
          // When no group is close enough, a new empty group is appended to FNodeGroups and
          // returned. The caller has to fill it before FindNodeGroup runs again.
          if (result == null) {
            result = new LorlaRel.RTL.TList<object>();
            FNodeGroups.Add(result);
          }
          return result;
        }
    }
}
