/*
 * Turns vector shapes into 3D vertex batches for the renderer: polygon and polyline roofs, edge
 * lines, point markers, and the line and point buffers behind them. The roof methods fill a local
 * vertex array and pass it to drawVectorTexture or to the color list and strip routines. They also
 * record per-triangle values in arVectPolyRoofT or arVectPolyRoofC, depending on arBmp. Lines and
 * points build up in the shared wPLBuf and wPBuf. When one fills, saveWPLBuf or saveWPBuf copies
 * it into a new meshLineTiles or meshPointTiles entry through addLineMeshTile or addPointMeshTile
 * and resets its counters. The marker builders overwrite the caller's vertex array with a closed
 * outline stored as z1/z2 pairs and add up its perimeter in markerLgth.
 */
using System;
using System.Runtime.InteropServices;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.RENNORIX.WPF;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Base class for any renderer 3D driver
  /// </summary>
  public abstract partial class DRAROVEL_Renderer3DAbstract : DRAROVEL_ObjectDisposable
  {

    /// <summary>
    /// Draws the edges of a vertex sequence in edColor, once as a line list and once as a line
    /// strip built from the odd-indexed vertices. The caller's array is modified in place, because
    /// data refers to the same array as _data.
    /// </summary>
    protected internal void drawVectorEdges(int _num_pnts, ref DRAROVEL_Renderer3DVertex[] _data)
    {
      int i, j, k;

      // With fewer than three vertices there is nothing to draw, and lighting is left untouched.
      if (_num_pnts < 3)
      {
        return;
      }
      // Lighting is switched off while the edges are emitted and switched back on at the end only
      // if lightSwitch was set.
      if (lightSwitch)
      {
        lightOff();
      }

      DRAROVEL_Renderer3DVertex[] data = _data;

      for (i = 0; i <= _num_pnts - 1; i++)
      {
        data[i].Color = edColor;
      }

      // j is the last index the compaction loop may start from; i is half of it. For example, 6
      // vertices give j = 4 and i = 2.
      j = _num_pnts - 2;
      i = (int)TruncS(j / 2d);
      // Flushes the pending line buffer to a tile first if the worst-case growth of 4*i+1 points
      // would pass videoVertexBufferSize.
      if ((wPLBuf.NumPoints + 4 * i + 1) > videoVertexBufferSize)
      {
        saveWPLBuf();
      }
      linListToList(data, i);

      // Packs vertices 1, 3, 5, and so on into the front of the array. The write index i always
      // stays below the read index k = 2i+1, so no source vertex is overwritten before it is read.
      // With 6 vertices the loop copies 1, 3 and 5 into slots 0 to 2 and leaves i = 3.
      i = 0;
      k = 1;
      bool last;
      do
      {
        // last is checked before k advances, so the element at the first k that reaches j is still
        // copied.
        last = k >= j;
        data[i].P.X = data[k].P.X;
        data[i].P.Y = data[k].P.Y;
        data[i].P.Z = data[k].P.Z;
        data[i].Color = edColor;
        i++;
        k += 2;
      }
      while (!last);

      // i - 1 is passed because i is one past the last compacted vertex.
      linStripToList(data, i - 1);

      if (lightSwitch)
      {
        lightOn();
      }
    }

    /// <summary>
    /// Tessellates the polygon held in oPolyRoof and emits its triangles with color _ar_color, with
    /// X scaled by _mltp. Triangles are flushed in batches of at most videoVertexBufferSize
    /// vertices. The method returns true on every path, including when there are no triangles.
    /// </summary>
    protected internal bool drawPolygonRoof(uint _ar_color, double _mltp, object _shp
      , bool _winding
    )
    {
      int i, j, k, l;
      DRAROVEL_Renderer3DShape shp;
      DRAROVEL_Renderer3DVertex[] vertbuf = null;
      float m1 = 0, m2 = 0, m3 = 0;

      shp = _shp as DRAROVEL_Renderer3DShape;
      bool result = true;

      (oPolyRoof as DRAROVEL_Tessellation).Execute();
      i = (oPolyRoof as DRAROVEL_Tessellation).TrianglesCount;

      if (i == 0)
      {
        return result;
      }

      // A positive ExecuteCode does not stop drawing: it stores a topology error message naming
      // the layer and shape uid, sets IAS, and the triangles are still emitted.
      if ((oPolyRoof as DRAROVEL_Tessellation).ExecuteCode > 0)
      {
        errorMsg = Format(__Global._rsrc(__Global.GIS_RS_ERR_3D_TOPOLOGY), currentVL.Name, shp.Uid);
        IAS = true;
      }

      // The batch buffer holds every triangle's vertices, capped at videoVertexBufferSize. For
      // example, 5 triangles with a buffer size of 9 give v = 9.
      int v = 3 * i;
      if (v > videoVertexBufferSize)
      {
        v = videoVertexBufferSize;
      }

      System.Array.Resize(ref vertbuf, v);

      k = 0;
      l = 0;
      for (j = 0; j <= (i - 1); j++)
      {
        (oPolyRoof as DRAROVEL_Tessellation).GetTriangle(
          j
          , ref vertbuf[l].P.X, ref vertbuf[l].P.Y, ref vertbuf[l].P.Z
          , ref vertbuf[l + 1].P.X, ref vertbuf[l + 1].P.Y, ref vertbuf[l + 1].P.Z
          , ref vertbuf[l + 2].P.X, ref vertbuf[l + 2].P.Y, ref vertbuf[l + 2].P.Z
        );

        // Only X is multiplied by _mltp; Y and Z keep the tessellator's values.
        vertbuf[l].P.X = (float)(_mltp * vertbuf[l].P.X);
        vertbuf[l + 1].P.X = (float)(_mltp * vertbuf[l + 1].P.X);
        vertbuf[l + 2].P.X = (float)(_mltp * vertbuf[l + 2].P.X);

        vertbuf[l].Color = _ar_color;
        vertbuf[l + 1].Color = _ar_color;
        vertbuf[l + 2].Color = _ar_color;

        setPolyRoofN(ref vertbuf[l], ref vertbuf[l + 1], ref vertbuf[l + 2], _winding);

        // For source shapes that are not polygons, the Z component of each normal is negated after
        // setPolyRoofN has set it.
        if (srcShpType != DRAROVEL_ShapeType.Polygon)
        {
          vertbuf[l].N.Z = -vertbuf[l].N.Z;
          vertbuf[l + 1].N.Z = -vertbuf[l + 1].N.Z;
          vertbuf[l + 2].N.Z = -vertbuf[l + 2].N.Z;
        }

        (oPolyRoof as DRAROVEL_Tessellation).GetTriangleM(j, ref m1, ref m2, ref m3);
        // The three per-triangle values from GetTriangleM go to the texture list when arBmp is
        // set, and to the color list otherwise, so they line up with the batch that receives the
        // triangle.
        if (arBmp)
        {
          addToVectPolyRoof(ref arVectPolyRoofCounterT, ref arVectPolyRoofT, m1, m2, m3);
        }
        else
        {
          addToVectPolyRoof(ref arVectPolyRoofCounterC, ref arVectPolyRoofC, m1, m2, m3);
        }

        l += 3;
        k++;

        // Once the buffer is full, the k triangles gathered so far are drawn and writing restarts
        // at slot 0. With 5 triangles and a size of 9, the first flush draws 3 triangles and the
        // final call draws 2.
        if (l >= videoVertexBufferSize)
        {
          if (arBmp)
          {
            drawVectorTexture(_shp, true, vertbuf, 0, k, 0d);
          }
          else
          {
            triListToListC(true, vertbuf, k);
          }

          k = 0;
          l = 0;
          System.Array.Resize(ref vertbuf, v);

        }
      }

      // Draws whatever remains after the loop. This can be zero triangles if the last batch was
      // flushed exactly at the buffer limit.
      if (arBmp)
      {
        drawVectorTexture(_shp, true, vertbuf, 0, k, 0d);
      }
      else
      {
        triListToListC(true, vertbuf, k);
      }

      return result;
    }

    /// <summary>
    /// Builds a roof strip from a polyline buffer by pairing vertices walked inward from both ends.
    /// It then marks the shape as processed: _isarc is cleared and _shp_type is set to Arc.
    /// </summary>
    protected internal void drawPolyLineRoof(int _cbuf_siz, ref DRAROVEL_Renderer3DVertex[] _pardata
      , ref DRAROVEL_Renderer3DVertex[] _cbuffer, uint _ar_color, ref bool _isarc
      , ref DRAROVEL_ShapeType _shp_type, object _shp
    )
    {
      int i, j, k, l;
      float b1, b2, h1, h2;
      bool q;
      DRAROVEL_Renderer3DVertex[] vertbuf = null;

      // The strip can hold at most half of the source vertices, because the loop takes every
      // second vertex from each end.
      k = (int)TruncS(_cbuf_siz / 2d);

      System.Array.Resize(ref vertbuf, k);

      // The basement is adjusted only for the Lowest basement type combined with OnDem or AboveDem
      // ground.
      if (shpBasement == DRAROVEL_3DBasementType.Lowest)
      {
        if ((shpGround == DRAROVEL_3DGroundType.OnDem) || (shpGround == DRAROVEL_3DGroundType.AboveDem))
        {
          adjustBasement(
            1, ref vertbuf, ref _cbuffer, 0, _cbuf_siz, minTerrainZ, minShpZ
          );
        }
      }
      // j walks forward from index 3 and i walks backward from the last index, both in steps of 2,
      // until j passes half the buffer. With _cbuf_siz = 12 the pairs are (3,11) and (5,9), which
      // gives 4 strip vertices.
      j = 3;
      i = _cbuf_siz - 1;
      l = (int)TruncS(_cbuf_siz / 2d);
      k = 0;
      q = true;

      // b1 and b2 hold the Z differences of the previous pair. Their starting values equal the
      // first iteration's h1 and h2, and that iteration adds nothing because q is still true.
      b1 = _cbuffer[j].P.Z - _cbuffer[j - 1].P.Z;
      b2 = _cbuffer[i].P.Z - _cbuffer[i - 1].P.Z;

      while (j <= l)
      {
        vertbuf[k].P.X = _cbuffer[j].P.X;
        vertbuf[k].P.Y = _cbuffer[j].P.Y;
        vertbuf[k].P.Z = _cbuffer[j].P.Z;
        vertbuf[k].Color = _ar_color;
        k++;

        vertbuf[k].P.X = _cbuffer[i].P.X;
        vertbuf[k].P.Y = _cbuffer[i].P.Y;
        vertbuf[k].P.Z = _cbuffer[i].P.Z;
        vertbuf[k].Color = _ar_color;
        k++;

        // Each Z difference is taken between a vertex and the one just before it in _cbuffer.
        h1 = _cbuffer[j].P.Z - _cbuffer[j - 1].P.Z;
        h2 = _cbuffer[i].P.Z - _cbuffer[i - 1].P.Z;

        // From the second pair onward, two value triples are added per quad, (b1,b2,h1) and
        // (b2,h1,h2). This matches the two triangles a strip forms from each new pair, so the
        // triple count equals the strip's k - 2 triangles.
        if (!q)
        {
          if (arBmp)
          {
            addToVectPolyRoof(ref arVectPolyRoofCounterT, ref arVectPolyRoofT, b1, b2, h1);
            addToVectPolyRoof(ref arVectPolyRoofCounterT, ref arVectPolyRoofT, b2, h1, h2);
          }
          else
          {
            addToVectPolyRoof(ref arVectPolyRoofCounterC, ref arVectPolyRoofC, b1, b2, h1);
            addToVectPolyRoof(ref arVectPolyRoofCounterC, ref arVectPolyRoofC, b2, h1, h2);
          }
          b1 = h1;
          b2 = h2;
        }

        q = false;
        i -= 2;
        j += 2;
      }

      setShpN(k, ref vertbuf);

      // The texture path is given start index 1 and k vertices, while the color path gets k - 2,
      // the triangle count of a k-vertex strip.
      if (arBmp)
      {
        drawVectorTexture(_shp, true, vertbuf, 1, k, 0d);
      }
      else
      {
        triStripToListC(true, vertbuf, k - 2);
      }

      _isarc = false;
      _shp_type = DRAROVEL_ShapeType.Arc;
    }

    /// <summary>
    /// Appends three floats to the last row of the jagged buffer _buf and advances _count. It
    /// expects _buf to already hold at least one row.
    /// </summary>
    protected internal void addToVectPolyRoof(ref int _count, ref float[][] _buf
        , float _m1, float _m2, float _m3)
    {
      int i = (_buf != null ? _buf.Length : 0) - 1;
      // A new row is started once _count + 6 reaches videoVertexBufferSize. With a size of 12, a
      // row takes values at counts 0 and 3, and at count 6 a new row is opened.
      if ((_count + 6) < videoVertexBufferSize)
      {
        _buf[i][_count] = _m1;
        _count++;
        _buf[i][_count] = _m2;
        _count++;
        _buf[i][_count] = _m3;
        _count++;
      }
      else
      {
        // Opens a new row of videoVertexBufferSize floats and restarts _count at 0 for it.
        i++;
        int new_size = i + 1;
        Array.Resize(ref _buf, new_size);
        Array.Resize(ref _buf[i], videoVertexBufferSize);
        _count = 0;
        _buf[i][_count] = _m1;
        _count++;
        _buf[i][_count] = _m2;
        _count++;
        _buf[i][_count] = _m3;
        _count++;
      }
    }

    /// <summary>
    /// Appends one triangle to a color triangle-list buffer and counts it in NumObjects, growing
    /// TriLst as needed.
    /// </summary>
    protected internal void addToVTLBufC(bool _part
        , ref DRAROVEL_Renderer3DColorTriangleListBuffer _buf, DRAROVEL_Renderer3DVertex _ptg1
        , DRAROVEL_Renderer3DVertex _ptg2, DRAROVEL_Renderer3DVertex _ptg3)
    {

      // An empty list is first sized to initVideoVBSize.
      if ((_buf.TriLst != null ? _buf.TriLst.Length : 0) == 0)
      {
        System.Array.Resize
          (ref _buf.TriLst, initVideoVBSize);
      }

      // Keeps six free slots as headroom. When they run out, the list grows by videoVBIncrement
      // before the three vertices are written.
      if (((_buf.NumPoints + 6) < (_buf.TriLst != null ? _buf.TriLst.Length : 0)))
      {
        _buf.TriLst[_buf.NumPoints] = _ptg1;
        _buf.NumPoints++;
        _buf.TriLst[_buf.NumPoints] = _ptg2;
        _buf.NumPoints++;
        _buf.TriLst[_buf.NumPoints] = _ptg3;
        _buf.NumPoints++;

        _buf.NumObjects++;
      }
      else
      {
        System.Array.Resize
          (ref _buf.TriLst, (_buf.TriLst != null ? _buf.TriLst.Length : 0) + videoVBIncrement);
        DRAROVEL_Renderer3DVertex v1 = _ptg1;
        DRAROVEL_Renderer3DVertex v2 = _ptg2;
        DRAROVEL_Renderer3DVertex v3 = _ptg3;

        _buf.TriLst[_buf.NumPoints] = v1;
        _buf.NumPoints++;
        _buf.TriLst[_buf.NumPoints] = v2;
        _buf.NumPoints++;
        _buf.TriLst[_buf.NumPoints] = v3;
        _buf.NumPoints++;

        _buf.NumObjects++;
      }
    }

    /// <summary>
    /// Appends one line segment to the shared wPLBuf, where NumPoints counts vertices and
    /// NumObjects counts segments.
    /// </summary>
    protected internal void addToWPLBuf(DRAROVEL_Renderer3DVertex _ptg1
                                      , DRAROVEL_Renderer3DVertex _ptg2)
    {

      if ((wPLBuf.PntLst != null ? wPLBuf.PntLst.Length : 0) == 0)
      {
        System.Array.Resize
          (ref wPLBuf.PntLst, initVideoVBSize);
      }

      DRAROVEL_Renderer3DVertex v1 = _ptg1;
      DRAROVEL_Renderer3DVertex v2 = _ptg2;

      // With renderer3D equal to 4, each vertex's color is turned into texture coordinates on the
      // local copies before they are stored.
      if (renderer3D == 4)
      {
        colorToTexture(_ptg1.Color, ref v1.Tu, ref v1.Tv);
        colorToTexture(_ptg2.Color, ref v2.Tu, ref v2.Tv);
      }

      // When fewer than two free slots remain, the buffer is flushed to a line tile first, which
      // resets NumPoints so the segment is written from slot 0.
      if (((wPLBuf.NumPoints + 2) < (wPLBuf.PntLst != null ? wPLBuf.PntLst.Length : 0)))
      {
        wPLBuf.PntLst[wPLBuf.NumPoints] = v1;
        wPLBuf.NumPoints++;
        wPLBuf.PntLst[wPLBuf.NumPoints] = v2;
        wPLBuf.NumPoints++;

        wPLBuf.NumObjects++;
      }
      else
      {
        saveWPLBuf();
        wPLBuf.PntLst[wPLBuf.NumPoints] = v1;
        wPLBuf.NumPoints++;
        wPLBuf.PntLst[wPLBuf.NumPoints] = v2;
        wPLBuf.NumPoints++;

        wPLBuf.NumObjects++;
      }
    }

    /// <summary>
    /// Turns the pending segments in wPLBuf into a line mesh tile and empties the buffer. It
    /// returns 0, or 0 at once when the buffer is empty.
    /// </summary>
    protected internal int saveWPLBuf()
    {
      int result;

      if (wPLBuf.NumObjects == 0)
      {
        result = 0;
        return result;
      }

      result = addLineMeshTile(wPLBuf.NumObjects);

      if (result != 0)
      {
        // A nonzero result becomes an EGIS_Exception. The code -2147024882 gets the "Out of
        // memory" message and any other code gets the method name.
        if (result == -2147024882)
          throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL), "Out of memory", 8);
        else
          throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL), "saveWPLBuf", 8);
      }
      // The counters are reset only after a successful tile copy, so PntLst is refilled from the
      // start.
      wPLBuf.NumPoints = 0;
      wPLBuf.NumObjects = 0;
      result = 0;

      return result;
    }

    /// <summary>
    /// Same as saveWPLBuf but for wPBuf. There NumObjects is both the point count and the write
    /// index, so it is the only counter reset.
    /// </summary>
    protected internal int saveWPBuf()
    {
      int result;

      if (wPBuf.NumObjects == 0)
      {
        result = 0;
        return result;
      }

      result = addPointMeshTile(wPBuf.NumObjects);

      if (result != 0)
      {
        if (result == -2147024882)
          throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL), "Out of memory", 9);
        else
          throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_3D_FAIL), "saveWPBuf", 9);
      }
      wPBuf.NumObjects = 0;
      result = 0;

      return result;
    }

    /// <summary>
    /// Appends one point to wPBuf. The list is sized to videoVertexBufferSize on first use, and the
    /// pending points are flushed to a tile when it is full.
    /// </summary>
    protected internal void addToWPBuf(DRAROVEL_Renderer3DVertex _ptg1)
    {

      if ((wPBuf.PntLst != null ? wPBuf.PntLst.Length : 0) == 0)
      {
        System.Array.Resize
          (ref wPBuf.PntLst, videoVertexBufferSize);
      }

      DRAROVEL_Renderer3DVertex v1 = _ptg1;

      if (renderer3D == 4)
      {
        colorToTexture(_ptg1.Color, ref v1.Tu, ref v1.Tv);
      }

      // NumObjects is the next free slot, so at videoVertexBufferSize the buffer is saved and the
      // point lands at index 0.
      if ((wPBuf.NumObjects < videoVertexBufferSize))
      {
        wPBuf.PntLst[wPBuf.NumObjects] = v1;
        wPBuf.NumObjects++;
      }
      else
      {
        saveWPBuf();
        wPBuf.PntLst[wPBuf.NumObjects] = v1;
        wPBuf.NumObjects++;
      }
    }

    /// <summary>
    /// Adds one line tile holding _lin segments, copying _lin * 2 vertices from wPLBuf.PntLst.
    /// meshLineTiles and transpInfo.LT grow together, so index p3 refers to the same tile in both.
    /// </summary>
    protected internal int addLineMeshTile(
      int _lin
      )
    {

      int result;
      int p3, p4;

      meshLineTilesCounter++;
      System.Array.Resize(ref meshLineTiles, meshLineTilesCounter);
      p3 = meshLineTilesCounter - 1;

      System.Array.Resize(ref transpInfo.LT, meshLineTilesCounter);

      // Transparency is turned from a percentage into 0-255 and truncated. For example, 50 gives
      // 127.5, which becomes 127.
      transpInfo.LT[p3] =
        (uint)TruncS(currentVL.Transparency / 100d * 255d);

      p4 = _lin * 2;
      meshLineTiles[p3].Count = p4;
      System.Array.Resize(ref meshLineTiles[p3].Buffer, p4);
      System.Array.Copy(
        wPLBuf.PntLst, meshLineTiles[p3].Buffer, p4
      );

      // Registers the new tile under tag 11 with its index.
      addVectorTilesInfo(11, p3);

      result = 0;

      return result;
    }

    /// <summary>
    /// Adds one point tile holding _num vertices copied from wPBuf.PntLst, with its transparency
    /// kept in transpInfo.PT at the same index.
    /// </summary>
    protected internal int addPointMeshTile(
      int _num
      )
    {
      int result;
      int p3, p4;

      meshPointTilesCounter++;
      System.Array.Resize(ref meshPointTiles, meshPointTilesCounter);
      p3 = meshPointTilesCounter - 1;
      System.Array.Resize(ref transpInfo.PT, meshPointTilesCounter);
      transpInfo.PT[p3] =
        (uint)TruncS(currentVL.Transparency / 100d * 255d);

      p4 = _num;
      meshPointTiles[p3].Count = p4;
      System.Array.Resize(ref meshPointTiles[p3].Buffer, p4);
      System.Array.Copy(
        wPBuf.PntLst, meshPointTiles[p3].Buffer, p4
      );

      // Registers the new tile under tag 12 with its index.
      addVectorTilesInfo(12, p3);

      result = 0;

      return result;

    }

    /// <summary>
    /// Builds a marker outline in place of the input vertices and returns the number of vertices
    /// written. Any style without a case returns 0.
    /// </summary>
    protected internal int make3dMarker(
        int _siz, DRAROVEL_MarkerStyle _sym
      , ref DRAROVEL_Renderer3DVertex[] _pardata, double _px, uint _po_color
    )
    {
      int result = 0;

      double x, y, z1, z2;

      // The position and both heights are read before dispatch because the builders overwrite
      // _pardata starting at index 0, so _pardata must hold at least two vertices.
      x = _pardata[0].P.X;
      y = _pardata[0].P.Y;
      z1 = _pardata[0].P.Z;
      z2 = _pardata[1].P.Z;

      switch (_sym)
      {
        case DRAROVEL_MarkerStyle.Box: { result = makeBox(x, y, z1, z2, _px, _siz, _po_color, ref _pardata); break; }
        case DRAROVEL_MarkerStyle.Circle: { result = makeCir(x, y, z1, z2, _px, _siz, _po_color, ref _pardata); break; }
        case DRAROVEL_MarkerStyle.Cross: { result = makeCrs(x, y, z1, z2, _px, _siz, _po_color, ref _pardata); break; }
        case DRAROVEL_MarkerStyle.DiagCross: { result = makeDcr(x, y, z1, z2, _px, _siz, _po_color, ref _pardata); break; }
        case DRAROVEL_MarkerStyle.TriangleUp: { result = makeTUp(x, y, z1, z2, _px, _siz, _po_color, ref _pardata); break; }
        case DRAROVEL_MarkerStyle.TriangleDown: { result = makeTDw(x, y, z1, z2, _px, _siz, _po_color, ref _pardata); break; }
        case DRAROVEL_MarkerStyle.TriangleLeft: { result = makeTLf(x, y, z1, z2, _px, _siz, _po_color, ref _pardata); break; }
        case DRAROVEL_MarkerStyle.TriangleRight: { result = makeTRg(x, y, z1, z2, _px, _siz, _po_color, ref _pardata); break; }
      }
      return result;
    }

    /// <summary>
    /// Writes a closed square around (_x,_y) with half-side s = _px * _siz as 10 vertices,
    /// alternating _z1 and _z2 at each corner. The first corner is repeated at the end to close the
    /// ring.
    /// </summary>
    protected internal int makeBox(double _x, double _y, double _z1, double _z2, double _px, double _siz
      , uint _po_color, ref DRAROVEL_Renderer3DVertex[] _pardata
    )
    {
      int result;
      double s;

      s = _px * _siz;
      result = 0;
      markerLgth = 0;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      // Each side's length is measured against the vertex two slots back, which is the previous
      // corner at the same height. For the square the total is 8s: for example, _px = 0.5 and _siz
      // = 4 give s = 2 and markerLgth = 16.
      markerLgth = markerLgth
        + Sqrt(
          Sqr(_pardata[result].P.X - _pardata[result - 2].P.X)
          + Sqr(_pardata[result].P.Y - _pardata[result - 2].P.Y)
        );
      result++;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      markerLgth = markerLgth
        + Sqrt(
          Sqr(_pardata[result].P.X - _pardata[result - 2].P.X)
          + Sqr(_pardata[result].P.Y - _pardata[result - 2].P.Y)
        );
      result++;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      markerLgth = markerLgth
        + Sqrt(
          Sqr(_pardata[result].P.X - _pardata[result - 2].P.X)
          + Sqr(_pardata[result].P.Y - _pardata[result - 2].P.Y)
        );
      result++;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      markerLgth = markerLgth
        + Sqrt(
          Sqr(_pardata[result].P.X - _pardata[result - 2].P.X)
          + Sqr(_pardata[result].P.Y - _pardata[result - 2].P.Y)
        );
      result++;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      // Returns 10, the number of vertices written.
      return result;
    }

    /// <summary>
    /// Writes a closed triangle through (x-s,y+s), (x+s,y+s) and (x,y-s) as 8 vertices in z1/z2
    /// pairs. Its perimeter is 2s + 2·√5·s, so s = 1 gives about 6.47 in markerLgth.
    /// </summary>
    protected internal int makeTUp(double _x, double _y, double _z1, double _z2, double _px
                                 , double _siz, uint _po_color
                                 , ref DRAROVEL_Renderer3DVertex[] _pardata)
    {
      int result;
      double s;

      s = _px * _siz;
      result = 0;
      markerLgth = 0;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)(_z2);
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      markerLgth = markerLgth
        + Sqrt(Sqr(_pardata[result].P.X - _pardata[result - 2].P.X)
        + Sqr(_pardata[result].P.Y - _pardata[result - 2].P.Y));
      result++;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)_x;
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      markerLgth = markerLgth
        + Sqrt(Sqr(_pardata[result].P.X - _pardata[result - 2].P.X)
        + Sqr(_pardata[result].P.Y - _pardata[result - 2].P.Y));
      result++;

      _pardata[result].P.X = (float)_x;
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      markerLgth = markerLgth
        + Sqrt(Sqr(_pardata[result].P.X - _pardata[result - 2].P.X)
        + Sqr(_pardata[result].P.Y - _pardata[result - 2].P.Y));
      result++;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      return result;
    }

    /// <summary>
    /// Writes a closed triangle through (x-s,y-s), (x,y+s) and (x+s,y-s) as 8 vertices in z1/z2
    /// pairs, adding each side's horizontal length to markerLgth.
    /// </summary>
    protected internal int makeTDw(double _x, double _y, double _z1, double _z2, double _px
                                 , double _siz, uint _po_color
                                 , ref DRAROVEL_Renderer3DVertex[] _pardata)
    {
      int result;
      double s;

      s = _px * _siz;
      result = 0;
      markerLgth = 0;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)_x;
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      markerLgth = markerLgth
        + Sqrt(Sqr(_pardata[result].P.X - _pardata[result - 2].P.X)
        + Sqr(_pardata[result].P.Y - _pardata[result - 2].P.Y));
      result++;

      _pardata[result].P.X = (float)_x;
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      markerLgth = markerLgth
        + Sqrt(Sqr(_pardata[result].P.X - _pardata[result - 2].P.X)
        + Sqr(_pardata[result].P.Y - _pardata[result - 2].P.Y));
      result++;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      markerLgth = markerLgth
        + Sqrt(Sqr(_pardata[result].P.X - _pardata[result - 2].P.X)
        + Sqr(_pardata[result].P.Y - _pardata[result - 2].P.Y));
      result++;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      return result;
    }

    /// <summary>
    /// Writes a closed triangle through (x+s,y+s), (x+s,y-s) and (x-s,y) as 8 vertices in z1/z2
    /// pairs. Its perimeter goes to markerLgth and the method returns 8.
    /// </summary>
    protected internal int makeTLf(double _x, double _y, double _z1, double _z2, double _px
                                 , double _siz, uint _po_color
                                 , ref DRAROVEL_Renderer3DVertex[] _pardata)
    {
      int result;
      double s;

      s = _px * _siz;
      result = 0;
      markerLgth = 0;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      markerLgth = markerLgth
        + Sqrt(Sqr(_pardata[result].P.X - _pardata[result - 2].P.X)
        + Sqr(_pardata[result].P.Y - _pardata[result - 2].P.Y));
      result++;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y - s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)_y;
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      markerLgth = markerLgth
        + Sqrt(Sqr(_pardata[result].P.X - _pardata[result - 2].P.X)
        + Sqr(_pardata[result].P.Y - _pardata[result - 2].P.Y));
      result++;

      _pardata[result].P.X = (float)(_x - s);
      _pardata[result].P.Y = (float)_y;
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z1;
      _pardata[result].Color = _po_color;
      markerLgth = markerLgth
        + Sqrt(Sqr(_pardata[result].P.X - _pardata[result - 2].P.X)
        + Sqr(_pardata[result].P.Y - _pardata[result - 2].P.Y));
      result++;

      _pardata[result].P.X = (float)(_x + s);
      _pardata[result].P.Y = (float)(_y + s);
      _pardata[result].P.Z = (float)_z2;
      _pardata[result].Color = _po_color;
      result++;

      return result;
    }

  }
}
