/*
 * Holds static helpers for DRAROVEL_Topology, along with the state structs that group values for
 * its routines. TraceOffsetLine reads the per-part first and last offset points and the side flag
 * from an OffsetLineState. It picks out part of each qualifying ushp outline and writes it into
 * the state's offshp. TransposeDE9IM swaps the row and column roles of a nine-character DE-9IM
 * pattern. CopySplitParts and CopySplitParts3D rebuild a shape so that long parts become connected
 * pieces of about 1000 points. The ClearSharedFlags methods reset the isShared marks along a
 * nextShared chain.
 */
using System;
using System.Text;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    public partial class DRAROVEL_Topology : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Builds state.offshp as an arc that follows ushp between the recorded first and last
        /// offset points of each part. Only parts for which topology.PartStatus returns a negative index
        /// are traced; the others add no part to offshp.
        /// </summary>
        internal static void TraceOffsetLine(ref DRAROVEL_Topology.OffsetLineState state) {
      int idx = 0;
      int startIdx, endIdx;
      int nearestStart = 0;
      int nearestEnd = 0;
      DRAROVEL_Point pt;
      int part, partSize;
      double distSq, minDistSq;
      bool[] usePart = null;

      int lastPart;
      // offshp is created before any part is checked, so the caller gets an empty arc when no part
      // qualifies. Its layer and dimension are taken from ioshp.
      state.offshp = new DRAROVEL_ShapeArc((DRAROVEL_Shape)null, (DRAROVEL_Bytes)null, false, 0L, state.ioshp.Layer, state.ioshp.Dimension);
      lastPart = state.ushp.GetNumParts();
      // Array.Resize on a null array allocates one of the given length, giving one flag per ushp
      // part. All flags are filled in a first pass, before any tracing is done.
      System.Array.Resize<bool>(ref usePart, lastPart);
      lastPart = state.ushp.GetNumParts() - 1;
      part = 0;
      if (part<=lastPart)
      {
        lastPart++;
        do {
          state.topology.PartStatus(state.ushp, part, ref idx);
          if (idx < 0) {
            usePart[part] = true;
          }
          else {
            usePart[part] = false;
          }
          part++;
        } while (part!=lastPart);
      }
      
      lastPart = state.ushp.GetNumParts() - 1;
      part = 0;
      if (part<=lastPart)
      {
        lastPart++;
        do {
          if ( usePart[part] ) {
            startIdx = -1;
            partSize = state.ushp.GetPartSize(part);
            // 1E+100 is larger than any real squared distance, so the first vertex scanned always
            // becomes the nearest candidate.
            minDistSq = 1E+100;
            int limit = partSize - 1;
            idx = 0;
            if (idx<=limit)
            {
              limit++;
              do {
                pt = state.ushp.GetPoint(part, idx);
                distSq = LorlaRel.RTL.__Global.Sqr(pt.X - state.first_offpoint[part].X) + LorlaRel.RTL.__Global.Sqr(pt.Y - state.first_offpoint[part].Y);
                // distSq is a squared distance compared directly with LptX, so LptX acts as a
                // squared tolerance here. The scan stops at the lowest index within it.
                if (distSq < state.topology.LptX) {
                  startIdx = idx;
                  break;
                }
                if (distSq < minDistSq) {
                  minDistSq = distSq;
                  nearestStart = idx;
                }
                idx++;
              } while (idx!=limit);
            }
            
            // When no vertex lies within tolerance of first_offpoint, the closest vertex found by
            // the scan is used instead.
            if (startIdx == -1) {
              startIdx = nearestStart;
            }
            endIdx = -1;
            minDistSq = 1E+100;
            limit = 0;
            // This end search runs from the last vertex backward, so it picks the highest index
            // within tolerance of last_offpoint, or else the nearest vertex.
            idx = partSize - 1;
            if (idx>=limit)
            {
              limit--;
              do {
                pt = state.ushp.GetPoint(part, idx);
                distSq = LorlaRel.RTL.__Global.Sqr(pt.X - state.last_offpoint[part].X) + LorlaRel.RTL.__Global.Sqr(pt.Y - state.last_offpoint[part].Y);
                if (distSq < state.topology.LptX) {
                  endIdx = idx;
                  break;
                }
                if (distSq < minDistSq) {
                  minDistSq = distSq;
                  nearestEnd = idx;
                }
                idx--;
              } while (idx!=limit);
            }
            
            if (endIdx == -1) {
              endIdx = nearestEnd;
            }
            // Each traced part gets exactly one output part, even when start and end pick the same
            // vertex.
            state.offshp.AddPart();
            // With line_on_left the outline is copied in vertex order; otherwise it is copied in
            // reverse order.
            if (state.line_on_left) {
              // When startIdx equals endIdx, only that single vertex is copied.
              if (startIdx <= endIdx) {
                limit = endIdx;
                idx = startIdx;
                if (idx<=limit)
                {
                  limit++;
                  do {
                    state.offshp.AddPoint(state.ushp.GetPoint(part, idx));
                    idx++;
                  } while (idx!=limit);
                }
              }
               else
              {
                // With startIdx past endIdx, the forward walk wraps to vertex 0. With 10 points,
                // start 7 and end 2, this copies 7,8,9,0,1,2.
                limit = partSize - 1;
                idx = startIdx;
                if (idx<=limit)
                {
                  limit++;
                  do {
                    state.offshp.AddPoint(state.ushp.GetPoint(part, idx));
                    idx++;
                  } while (idx!=limit);
                }
                limit = endIdx;
                idx = 0;
                if (idx<=limit)
                {
                  limit++;
                  do {
                    state.offshp.AddPoint(state.ushp.GetPoint(part, idx));
                    idx++;
                  } while (idx!=limit);
                }
              }
            }
             else
            {
              // Walking backward with startIdx < endIdx has to wrap: from startIdx down to 0,
              // then from the last vertex down to endIdx. With 10 points, start 2 and end 7, this
              // copies 2,1,0,9,8,7.
              if (startIdx < endIdx) {
                limit = 0;
                idx = startIdx;
                if (idx>=limit)
                {
                  limit--;
                  do {
                    state.offshp.AddPoint(state.ushp.GetPoint(part, idx));
                    idx--;
                  } while (idx!=limit);
                }
                limit = endIdx;
                idx = partSize - 1;
                if (idx>=limit)
                {
                  limit--;
                  do {
                    state.offshp.AddPoint(state.ushp.GetPoint(part, idx));
                    idx--;
                  } while (idx!=limit);
                }
              }
               else
              {
                // Here startIdx is at or above endIdx, so a plain backward run is enough. Start 7
                // and end 2 copies 7,6,5,4,3,2.
                limit = endIdx;
                idx = startIdx;
                if (idx>=limit)
                {
                  limit--;
                  do {
                    state.offshp.AddPoint(state.ushp.GetPoint(part, idx));
                    idx--;
                  } while (idx!=limit);
                }
              }
            }
          }
          part++;
        } while (part!=lastPart);
      }
      
    }

    /// <summary>
    /// Returns the DE-9IM pattern of the relation with its two shapes swapped, which is the 3×3
    /// matrix transposed. Trailing '*' characters are then trimmed. "FF2" becomes "F**F**2".
    /// </summary>
    internal static string TransposeDE9IM(string text) {
      int idx, pos;
      // Positions that the input does not reach stay '*', so a short pattern is padded to nine
      // cells before transposing.
      string padded = "*********";
      System.Text.StringBuilder sb;
      string result = default(string);
      // The contents of result do not matter at this point, because the loop below overwrites all
      // nine positions.
      LorlaRel.RTL.__Global.SetLengthStr(ref result, 9);
      sb = new System.Text.StringBuilder(padded);
      int limit;
      object obj;
      try {
        // The copy stops at index 8, so characters past the ninth are dropped.
        pos = LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.StringLast(text), 8);
        limit = pos;
        idx = 0;
        if (idx<=limit)
        {
          limit++;
          do {
            sb[idx] = text[idx];
            idx++;
          } while (idx!=limit);
        }
        
        padded = sb.ToString();
      }
      finally
      {
        obj = sb;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        sb = (StringBuilder)obj;
      }
      sb = new System.Text.StringBuilder(result);
      try {
        limit = 8;
        idx = 0;
        if (idx<=limit)
        {
          limit++;
          do {
            // Position idx is row idx/3 and column idx%3. It reads the mirrored cell: idx 1 (row
            // 0, column 1) takes padded[3], and idx 5 takes padded[7]. Indices 0, 4 and 8 stay in
            // place.
            pos = 3 * (idx % 3) + idx / 3;
            sb[idx] = padded[pos];
            idx++;
          } while (idx!=limit);
        }
        
        result = sb.ToString();
      }
      finally
      {
        obj = sb;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        sb = (StringBuilder)obj;
      }
      // Scans from the end for the last character that is not '*'. If all nine are '*', the loop
      // ends with idx at -1.
      limit = 0;
      idx = 8;
      if (idx>=limit)
      {
        limit--;
        do {
          if (result[idx] != '*') {
            break;
          }
          idx--;
        } while (idx!=limit);
      }
      
      // With idx at -1 the result is cut to length 0, an empty string. With idx at 8 nothing is
      // trimmed.
      if (idx < 8) {
        LorlaRel.RTL.__Global.SetLengthStr(ref result, idx + 1);
      }
      return result;
    }

    /// <summary>
    /// Rebuilds source into target and splits each part into pieces. A piece takes 1000 points
    /// while more than 1100 remain, and otherwise takes the rest. Each later piece starts with the
    /// previous piece's last point, so the pieces join end to end. A 2500-point part gives pieces
    /// of points 0–999, 999–1999 and 1999–2499.
    /// </summary>
    internal static void CopySplitParts(DRAROVEL_Shape source, DRAROVEL_Shape target) {
      int part, cnt, startCnt, remaining, chunk, srcIdx;
      DRAROVEL_Point firstPt, lastPt, empty;
      empty = default(DRAROVEL_Point);
      lastPt = empty;
      // The target is emptied first and stays locked for the whole copy. It is unlocked only after
      // the last part.
      target.Reset();
      target.Lock(DRAROVEL_Lock.Projection);
      int lastPart = source.GetNumParts() - 1;
      part = 0;
      if (part<=lastPart)
      {
        lastPart++;
        do {
          remaining = source.GetPartSize(part);
          firstPt = source.GetPoint(part, 0);
          srcIdx = 1;
          startCnt = 2;
          while (remaining > 0) {
            // The 1100 threshold keeps a short tail from becoming its own piece. A part of up to
            // 1100 points is copied as one piece.
            if (remaining > 1100) {
              chunk = 1000;
            }
            else {
              chunk = remaining;
            }
            remaining -= chunk;
            target.AddPart();
            // The first piece starts with point 0. Later pieces repeat the previous piece's final
            // point here, and this point does not advance srcIdx.
            target.AddPoint(firstPt);
            int limit = chunk;
            cnt = startCnt;
            if (cnt<=limit)
            {
              limit++;
              do {
                lastPt = source.GetPoint(part, srcIdx);
                target.AddPoint(lastPt);
                srcIdx++;
                cnt++;
              } while (cnt!=limit);
            }
            
            // The first piece copies chunk-1 points after point 0, giving chunk points in all.
            // Later pieces copy a full chunk after the repeated point, giving chunk+1 points.
            startCnt = 1;
            firstPt = lastPt;
          }
          part++;
        } while (part!=lastPart);
      }
      
      target.Unlock();
    }

    /// <summary>
    /// Clears isShared along the nextShared chain starting at start. The walk stops at the first vertex whose
    /// flag is already false, so only an unbroken run of set flags is cleared.
    /// </summary>
    internal static void ClearSharedFlags(global::Internal.TopologyVertex start) {
      // A chain whose start already has isShared false is left unchanged.
      for (global::Internal.TopologyVertex vertex = start; vertex.isShared; vertex = vertex.nextShared) {
        vertex.isShared = false;
      }
    }

    /// <summary>
    /// Same splitting as CopySplitParts, but it copies 3D points, so Z and M values are kept in the pieces.
    /// </summary>
    internal static void CopySplitParts3D(DRAROVEL_Shape source, DRAROVEL_Shape target) {
      int part, cnt, startCnt, remaining, chunk, srcIdx;
      DRAROVEL_Point3D firstPt, lastPt, empty;
      empty = default(DRAROVEL_Point3D);
      lastPt = empty;
      target.Reset();
      target.Lock(DRAROVEL_Lock.Projection);
      int lastPart = source.GetNumParts() - 1;
      part = 0;
      if (part<=lastPart)
      {
        lastPart++;
        do {
          remaining = source.GetPartSize(part);
          firstPt = source.GetPoint3D(part, 0);
          srcIdx = 1;
          startCnt = 2;
          while (remaining > 0) {
            if (remaining > 1100) {
              chunk = 1000;
            }
            else {
              chunk = remaining;
            }
            remaining -= chunk;
            target.AddPart();
            target.AddPoint3D(firstPt);
            int limit = chunk;
            cnt = startCnt;
            if (cnt<=limit)
            {
              limit++;
              do {
                lastPt = source.GetPoint3D(part, srcIdx);
                target.AddPoint3D(lastPt);
                srcIdx++;
                cnt++;
              } while (cnt!=limit);
            }
            
            startCnt = 1;
            firstPt = lastPt;
          }
          part++;
        } while (part!=lastPart);
      }
      
      target.Unlock();
    }

    /// <summary>
    /// Runs the same walk as ClearSharedFlags: isShared is cleared along nextShared until a vertex
    /// whose flag is already false is reached.
    /// </summary>
    internal static void ClearSharedFlags3D(global::Internal.TopologyVertex start) {
      for (global::Internal.TopologyVertex vertex = start; vertex.isShared; vertex = vertex.nextShared) {
        vertex.isShared = false;
      }
    }

    /// <summary>
    /// The structs below are plain value types that group a routine's working values.
    /// TraceOffsetLine takes one by ref, so that fields it assigns, such as offshp, reach its
    /// caller.
    /// </summary>
    internal struct UnionOnListState
    {
      public DRAROVEL_Topology topology ;
      public DRAROVEL_ShapeList _shpList ;
      public LorlaRel.RTL.TList<object> cntrList ;
      public LorlaRel.RTL.TList<object> cntr2List ;
      public LorlaRel.RTL.TList<object> rl ;
    }
    internal struct ShapeArcRelationState
    {
      public int bNumber ;
      public bool boundary_checked ;
      public DRAROVEL_Topology topology ;
      public global::Internal.TopologyPart vlist ;
      public global::Internal.TopologyVertex v ;
      public DRAROVEL_Point point ;
    }
    internal struct PointPolygonCombineState
    {
      public bool add_part ;
      public DRAROVEL_Shape res ;
      public global::Internal.TopologyVertex vertex ;
    }
    internal struct CombineState
    {
      public DRAROVEL_Shape _shpA ;
      public DRAROVEL_Lock llevel_a ;
      public DRAROVEL_Shape _shpB ;
      public DRAROVEL_Lock llevel_b ;
      public DRAROVEL_Topology topology ;
    }
    internal struct PolygonSplitVertices
    {
      public global::Internal.TopologyVertex c1v ;
      public global::Internal.TopologyVertex comm_v ;
      public global::Internal.TopologyVertex sym_v ;
    }
    internal struct ArcSplitVertices
    {
      public global::Internal.TopologyVertex c1v ;
      public global::Internal.TopologyVertex comm_v ;
      public global::Internal.TopologyVertex sym_v ;
    }
    internal struct PolygonPolygonRelationState
    {
      public DRAROVEL_ShapePolygon _shpA ;
      public DRAROVEL_Topology topology ;
      public DRAROVEL_ShapePolygon _shpB ;
      public bool persistent ;
      public String de9im ;
      public DRAROVEL_ShapePolygon deg_pol ;
    }
    internal struct ArcClipState
    {
      public DRAROVEL_Shape res ;
    }
    internal struct ArcPolygonRelationState
    {
      public DRAROVEL_Topology topology ;
      public int bcrossingsNo ;
      public bool finded ;
      public DRAROVEL_ShapeArc _shpA ;
      public DRAROVEL_ShapePolygon _shpB ;
      public bool persistent ;
      public String de9im ;
      public DRAROVEL_ShapeArc deg_arc ;
      public DRAROVEL_ShapePolygon deg_pol ;
    }
    internal struct ArcCombineState
    {
      public DRAROVEL_Shape res ;
    }
    /// <summary>
    /// In TraceOffsetLine, first_offpoint and last_offpoint are indexed by ushp part number.
    /// line_on_left picks the walk direction, and ioshp supplies the output layer and dimension.
    /// </summary>
    internal struct OffsetLineState
    {
      public double step_angle ;
      public double sin_angle ;
      public double cos_angle ;
      public DRAROVEL_Point ptg_next ;
      public DRAROVEL_Point ptg ;
      public double dist ;
      public DRAROVEL_Point[] full_circle ;
      public double angle_pi2 ;
      public int pi2_points ;
      public int pipoints ;
      public double distsin ;
      public double distcos ;
      public DRAROVEL_Point[] shp_buf ;
      public DRAROVEL_ShapePolygon polygon ;
      public int point_no ;
      public int max_points_idx ;
      public bool line_on_left ;
      public DRAROVEL_Point[] last_offpoint ;
      public int part_no ;
      public DRAROVEL_Shape ioshp ;
      public DRAROVEL_Point[] first_offpoint ;
      public int num_parts ;
      public DRAROVEL_Shape offshp ;
      public DRAROVEL_ShapePolygon ushp ;
      public DRAROVEL_Topology topology ;
    }
    internal struct ArcArcRelationState
    {
      public DRAROVEL_Topology topology ;
      public global::Internal.TopologyPart vlist1 ;
      public global::Internal.TopologyVertex v1 ;
      public global::Internal.TopologyVertex v2 ;
      public int b1NoCrossings ;
      public int b2NoCrossings ;
      public DRAROVEL_ShapeArc _shpA ;
      public DRAROVEL_ShapeArc _shpB ;
      public bool persistent ;
      public String de9im ;
      public DRAROVEL_ShapeArc deg_arc ;
    }
    internal struct SplitByArcState
    {
      public DRAROVEL_Topology topology ;
      public DRAROVEL_Shape _shape ;
      public DRAROVEL_ShapeArc _arc ;
      public LorlaRel.RTL.TObjectList<object> resultList ;
      public global::Internal.TopologyEdge edge ;
    }
    internal struct MakeBufferState
    {
      public double dist ;
      public DRAROVEL_Point[] full_circle ;
      public double angle_pi2 ;
      public int pi2_points ;
      public double step_angle ;
      public double sin_angle ;
      public double cos_angle ;
      public int pipoints ;
      public DRAROVEL_Point ptg ;
      public DRAROVEL_Point ptg_next ;
      public DRAROVEL_Point[] shp_buf ;
      public DRAROVEL_ShapePolygon polygon ;
    }
    internal struct PointArcCombineState
    {
      public bool add_part ;
      public DRAROVEL_Shape res ;
      public global::Internal.TopologyVertex vertex ;
    }
    internal struct MultiPointCombineState
    {
      public bool add_part ;
      public DRAROVEL_Shape res ;
      public DRAROVEL_Point ptg ;
    }
    internal struct DeleteLoopsState
    {
      public DRAROVEL_Point[] ptarray ;
      public DRAROVEL_Point crosspt ;
      public int ptno ;
    }
    internal struct ArcSplitState
    {
      public DRAROVEL_ShapeArc _shp ;
      public LorlaRel.RTL.TList<global::Internal.ArcSplitPoint> ptlist ;
    }
    internal struct PolylineCombineState
    {
      public LorlaRel.RTL.TList<global::Internal.TopologyVertex> k_list ;
      public global::Internal.TopologyVertex vertex ;
      public LorlaRel.RTL.TList<global::Internal.TopologyEdge> edges_list ;
      public DRAROVEL_Topology topology ;
    }
  }
}
