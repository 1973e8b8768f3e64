/*
 * Represents a multipatch shape as a polygon subclass with optional lists of normals, textures,
 * materials, part descriptors and vertex colors, each paired with a flag telling whether it is
 * present. Recreate allocates these lists and copies them from a multipatch source. Most
 * measurement, editing and export members forward to the polygon base or to polygon exporters. The
 * clipping code cuts the shape against a rectangular extent in 2D or 3D: getIntersectInternal
 * walks each part edge by edge, clipSegment appends clipped points to a buffer held in an
 * _IntersectLine struct passed by reference, and addClippedPart turns that buffer into a new part
 * of the result. PointOnShape reuses that clipping to shrink the shape's extent step by step until
 * a centroid falls inside the clipped piece.
 */
namespace LorlaRel.RENNORIX
{
  public class DRAROVEL_ShapeMultiPatch : DRAROVEL_ShapePolygon
  {
    /// <summary>
    /// Each extra list sits beside a bool flag. In this class the list is assigned only in
    /// Recreate, and only when it is still null.
    /// </summary>
    internal DRAROVEL_Normals __nm;
    /// <summary>
    /// Reset to false on every Recreate and set only when the source multipatch reports normals.
    /// The list object can exist while this is false.
    /// </summary>
    internal bool __normals;
    internal DRAROVEL_Textures __tm;
    internal bool __textures;
    internal DRAROVEL_Materials __ml;
    internal bool __materials;
    internal DRAROVEL_PartDescriptors __pd;
    internal bool __partDescriptors;
    internal DRAROVEL_VertexColors __vc;
    internal bool __vertexColors;
    /// <summary>
    /// Adds nothing to the size reported by the polygon base.
    /// </summary>
    protected internal override int fget_SmartSize()
    {
      int result = base.fget_SmartSize();
      return result;
    }
    /// <summary>
    /// Clips the shape to _extent and returns a new multipatch that is locked with Internal2 or
    /// Internal while it is built and unlocked when returned. A shape lying fully in the extent is
    /// copied part by part; otherwise every part is clipped edge by edge. When nothing overlaps,
    /// the result is freed and the method returns whatever FreeObject leaves in the reference,
    /// which PointOnShape tests against null.
    /// </summary>
    internal override DRAROVEL_Shape getIntersectInternal(DRAROVEL_Extent _extent, bool _lockInternal2)
    {
      var p = this;
      _IntersectLine _L;
      int ptg;
      DRAROVEL_Point ptg1;
      _IntersectLine _p;
      _p = new _IntersectLine();
      // _L carries the extent, the source and the result to the static helpers. They take it by
      // ref, so their writes to idx, out_pts and the edge points are seen here.
      _L = _p; _L._this = this; _L._extent = _extent;
      DRAROVEL_Shape result = null;
      int stop, stop1;
      object obj;
      if (IsInsideExtent(_L._extent, DRAROVEL_InsideType.Full))
      {
        // Fast path: the shape lies wholly in the extent, so the copy takes the uid, layer, mapped
        // fields, parameters and multipatch extras, and then the parts with their types.
        result = new DRAROVEL_ShapeMultiPatch(null, null, false, p.Uid, p.Layer)
        ;
        p.copyMappedFields(this, result);
        p.copyParams(this, result);
        __Global.CopyMultiPatchExtras(this, result as DRAROVEL_ShapeMultiPatch);
        if (_lockInternal2)
          result.Lock(DRAROVEL_Lock.Internal2);
        else
          result.Lock(DRAROVEL_Lock.Internal);
        // Each part is opened with AddPart and given the source part type before any of its points
        // are added.
        stop = GetNumParts() - 1;
        _L.part_no = 0;
        if (_L.part_no <= stop)
          do
          {
            result.AddPart();
            result.SetPartType(_L.part_no, GetPartType(_L.part_no));
            ptg = GetPartSize(_L.part_no);
            // stop1 = size − 2 copies every vertex but the last one of each part. A 5-point part
            // yields points 0..3, and parts of 0 or 1 point get none.
            stop1 = ptg - 2;
            ptg = 0;
            if (ptg <= stop1)
              do
              {
                result.AddPoint(GetPoint(_L.part_no, ptg));
                ptg++;
              }
              while (ptg <= stop1);
            _L.part_no++;
          }
          while (_L.part_no <= stop);
        result.Unlock();
        return result;
      }
      // Clipping path: the result is prepared the same way but starts with no parts; only
      // addClippedPart adds parts to it.
      _L.res = new DRAROVEL_ShapeMultiPatch(null, null, false, p.Uid, p.Layer)
      ;
      p.copyMappedFields(this, _L.res);
      p.copyParams(this, _L.res);
      __Global.CopyMultiPatchExtras(this, _L.res as DRAROVEL_ShapeMultiPatch);
      if (_lockInternal2)
        _L.res.Lock(DRAROVEL_Lock.Internal2);
      else
        _L.res.Lock(DRAROVEL_Lock.Internal);
      // The running doubled area is reset here, and addClippedPart adds each part's shoelace sum
      // to it.
      _L.tot_s2area = 0.0;
      stop = GetNumParts() - 1;
      _L.part_no = 0;
      if (_L.part_no <= stop)
        do
        {
          // Parts with no points are skipped and add no part to the result, so result part indices
          // can differ from source part indices.
          ptg = GetPartSize(_L.part_no);
          if (ptg > 0)
          {
            // Each clipped edge can yield at most three output points (a corner, an entry point and
            // an exit or end point), so 3n + 3 slots are enough. For n = 4 that is 15 slots.
            stop1 = 3 * ptg + 3;
            // Array.Resize allocates the buffer for the first part and reuses it for later ones.
            // The size covers the n + 1 clipSegment calls per part: the seed, n − 1 edges and the
            // closing edge.
            System.Array.Resize(ref _L.out_pts, stop1);
            _L.idx = 0;
            _L.p1 = GetPoint(_L.part_no, 0);
            // Vertices whose Y exceeds 1e30 are passed over. If the first vertex is one of them,
            // the whole part is dropped.
            if (!(_L.p1.Y > 1.0E+30))
            {
              // Clipping a zero-length segment from the first vertex to itself seeds the buffer. A
              // vertex strictly inside the extent is emitted as the end point, and one outside
              // emits nothing.
              _L.p2 = _L.p1;
              ptg1 = _L.p1;
              clipSegment(
              ref  _L);
              stop1 = ptg - 1;
              ptg = 1;
              if (ptg <= stop1)
                do
                {
                  _L.p2 = GetPoint(_L.part_no, ptg);
                  // A skipped vertex leaves p1 unchanged, so the next kept vertex is joined to the
                  // last kept one.
                  if (!(_L.p2.Y > 1.0E+30))
                  {
                    clipSegment(
                    ref  _L);
                    _L.p1 = _L.p2;
                  }
                  ptg++;
                }
                while (ptg <= stop1);
              // The closing edge is clipped only when the last kept vertex differs from the first.
              // A ring that is already closed therefore does not emit its first vertex a second
              // time.
              if (__Global.GisIsSamePoint(_L.p1, ptg1) == false)
              {
                _L.p2 = ptg1;
                clipSegment(
                ref  _L);
              }
              // A part whose edges never touch the extent leaves idx at 0 and adds no part to the
              // result.
              if (_L.idx > 0)
                addClippedPart(
                ref  _L);
            }
          }
          _L.part_no++;
        }
        while (_L.part_no <= stop);
      result = _L.res;
      // A non-empty result is unlocked before its extent is compared. An empty one is freed
      // without Unlock.
      if (!result.IsEmpty)
      {
        result.Unlock();
        // Discards results that only touch the clip extent or lie beyond it. With XMin = 10 and a
        // result XMax of 10, the first test holds and the shape is freed.
        if ((result.Extent.XMax <= _L._extent.XMin) || (result.Extent.XMin >= _L._extent.XMax) || (result.Extent.YMax <= _L._extent.YMin) || (result.Extent.YMin >= _L._extent.YMax)
        )
        {
          obj = result;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
          result = obj as DRAROVEL_Shape;
        }
      }
      else
      {
        obj = result;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        result = obj as DRAROVEL_Shape;
      }
      return result;
    }
    /// <summary>
    /// 3D counterpart of getIntersectInternal with the same flow. It keeps the source dimension,
    /// clips with clipSegment3D, checks the closing join in X and Y only, and also discards a
    /// result whose Area() is 0.
    /// </summary>
    internal override DRAROVEL_Shape getIntersectInternal3D(DRAROVEL_Extent _extent, bool _lockInternal2)
    {
      var p = this;
      _IntersectLine3D _L;
      int ptg;
      DRAROVEL_Point3D ptg1;
      _IntersectLine3D _p;
      _p = new _IntersectLine3D();
      _L = _p; _L._this = this; _L._extent = _extent;
      DRAROVEL_Shape result = null;
      int stop, stop1;
      object obj;
      if (IsInsideExtent(_L._extent, DRAROVEL_InsideType.Full))
      {
        result = new DRAROVEL_ShapeMultiPatch(null, null, false, p.Uid, p.Layer, p.Dimension)
        ;
        p.copyMappedFields(this, result);
        p.copyParams(this, result);
        __Global.CopyMultiPatchExtras(this, result as DRAROVEL_ShapeMultiPatch);
        if (_lockInternal2)
          result.Lock(DRAROVEL_Lock.Internal2);
        else
          result.Lock(DRAROVEL_Lock.Internal);
        stop = GetNumParts() - 1;
        _L.part_no = 0;
        if (_L.part_no <= stop)
          do
          {
            result.AddPart();
            result.SetPartType(_L.part_no, GetPartType(_L.part_no));
            ptg = GetPartSize(_L.part_no);
            stop1 = ptg - 2;
            ptg = 0;
            if (ptg <= stop1)
              do
              {
                result.AddPoint3D(GetPoint3D(_L.part_no, ptg));
                ptg++;
              }
              while (ptg <= stop1);
            _L.part_no++;
          }
          while (_L.part_no <= stop);
        result.Unlock();
        return result;
      }
      _L.res = new DRAROVEL_ShapeMultiPatch(null, null, false, p.Uid, p.Layer, p.Dimension)
      ;
      p.copyMappedFields(this, _L.res);
      p.copyParams(this, _L.res);
      __Global.CopyMultiPatchExtras(this, _L.res as DRAROVEL_ShapeMultiPatch);
      if (_lockInternal2)
        _L.res.Lock(DRAROVEL_Lock.Internal2);
      else
        _L.res.Lock(DRAROVEL_Lock.Internal);
      _L.tot_s2area = 0.0;
      stop = GetNumParts() - 1;
      _L.part_no = 0;
      if (_L.part_no <= stop)
        do
        {
          ptg = GetPartSize(_L.part_no);
          if (ptg > 0)
          {
            // Same bound as the 2D path: at most three points from each of the n + 1 clipSegment3D
            // calls.
            stop1 = 3 * ptg + 3;
            System.Array.Resize(ref _L.out_pts, stop1);
            _L.idx = 0;
            _L.p1 = GetPoint3D(_L.part_no, 0);
            if (!(_L.p1.Y > 1.0E+30))
            {
              _L.p2 = _L.p1;
              ptg1 = _L.p1;
              clipSegment3D(
              ref  _L);
              stop1 = ptg - 1;
              ptg = 1;
              if (ptg <= stop1)
                do
                {
                  _L.p2 = GetPoint3D(_L.part_no, ptg);
                  if (!(_L.p2.Y > 1.0E+30))
                  {
                    clipSegment3D(
                    ref  _L);
                    _L.p1 = _L.p2;
                  }
                  ptg++;
                }
                while (ptg <= stop1);
              // Only X and Y decide whether the ring is closed. A last vertex that differs from
              // the first only in Z or M gets no closing edge.
              if (__Global.GisIsSamePoint(__Global.GisPoint(_L.p1.X, _L.p1.Y),
                __Global.GisPoint(ptg1.X, ptg1.Y)) == false)
              {
                _L.p2 = ptg1;
                clipSegment3D(
                ref  _L);
              }
              if (_L.idx > 0)
                addClippedPart3D(
                ref  _L);
            }
          }
          _L.part_no++;
        }
        while (_L.part_no <= stop);
      result = _L.res;
      if (!result.IsEmpty)
      {
        result.Unlock();
        // Besides the extent tests, a clipped result whose Area() is exactly 0.0 is freed here;
        // the 2D path has no such test.
        if ((result.Extent.XMax <= _L._extent.XMin) || (result.Extent.XMin >= _L._extent.XMax) || (result.Extent.YMax <= _L._extent.YMin) || (result.Extent.YMin >= _L._extent.YMax) || (result.Area() == 0.0)
        )
        {
          obj = result;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
          result = obj as DRAROVEL_Shape;
        }
      }
      else
      {
        obj = result;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        result = obj as DRAROVEL_Shape;
      }
      return result;
    }

    
    /// <summary>MultiPatch.</summary>
    public DRAROVEL_ShapeMultiPatch()
      : this( null, null, false, -1, null, DRAROVEL_DimensionType.Unknown)
    {
    }
    
    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="_source">
    /// source object to be copied or null
    /// </param>
    /// <param name="_ptr">
    /// pointer to Shapefile content bytes or null
    /// </param>
    /// <param name="_mapped">
    /// if true then _ptr bytes are from mapped cache and cannot be changed
    /// </param>
    /// <param name="_uid">
    /// unique value
    /// </param>
    /// <param name="_layer">
    /// parent layer
    /// </param>
    public DRAROVEL_ShapeMultiPatch(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr,
                                bool _mapped, long _uid, DRAROVEL_LayerVector _layer
                               )
        : this(_source, _ptr, _mapped, _uid, _layer, DRAROVEL_DimensionType.Unknown)
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    /// <param name="_source">
    /// source object to be copied or null
    /// </param>
    /// <param name="_ptr">
    /// pointer to Shapefile content bytes or null
    /// </param>
    /// <param name="_mapped">
    /// if true then _ptr bytes are from mapped cache and cannot be changed
    /// </param>
    /// <param name="_uid">
    /// unique value
    /// </param>
    /// <param name="_layer">
    /// parent layer
    /// </param>
    /// <param name="_dim">
    /// dimension type
    /// </param>
    public DRAROVEL_ShapeMultiPatch(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr,
                                        bool _mapped, long _uid, DRAROVEL_LayerVector _layer,
                                        DRAROVEL_DimensionType _dim
                               )
        : base(_source, _ptr, _mapped, _uid, _layer, _dim)
    {
      // The other three constructors chain to this one. The shape type is fixed to MultiPatch and
      // the dimension is stored after the base constructor has run.
      FShapeType =  DRAROVEL_ShapeType.MultiPatch;
      FDimension = _dim;
    } 

    /// <summary>MultiPatch.</summary>
    /// <param name="_dim">dimension type</param>
    public DRAROVEL_ShapeMultiPatch(DRAROVEL_DimensionType _dim)
      : this( null, null, false, -1, null, _dim)
    {
    }

    /// <inheritdoc/>
    public override void Recreate(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr,
                                  bool _mapped, long _uid, DRAROVEL_LayerVector _layer, DRAROVEL_DimensionType _dim)
    {
      // The extra lists are allocated only when null, so a reused shape keeps its list objects.
      // All five flags are cleared before any copying.
      var p = this;
      base.Recreate(_source, _ptr, _mapped, _uid, _layer, _dim);
      if (__ml == null)
        __ml = new DRAROVEL_Materials();
      if (__tm == null)
        __tm = new DRAROVEL_Textures();
      if (__nm == null)
        __nm = new DRAROVEL_Normals();
      if (__pd == null)
        __pd = new DRAROVEL_PartDescriptors();
      if (__vc == null)
        __vc = new DRAROVEL_VertexColors();
      __materials = false;
      __textures = false;
      __normals = false;
      __partDescriptors = false;
      __vertexColors = false;
      // Only a multipatch source contributes extras, and only those its flags report. Each list is
      // filled through Assign and its flag is set; the last two go through the properties, which
      // write the same fields.
      if (_source is DRAROVEL_ShapeMultiPatch)
      {
        if ((_source as DRAROVEL_ShapeMultiPatch).HasMaterials)
        {
          __ml.Assign((_source as DRAROVEL_ShapeMultiPatch).Materials);
          __materials = true;
        }
        if ((_source as DRAROVEL_ShapeMultiPatch).HasTextures)
        {
          __tm.Assign((_source as DRAROVEL_ShapeMultiPatch).Textures);
          __textures = true;
        }
        if ((_source as DRAROVEL_ShapeMultiPatch).HasNormals)
        {
          __nm.Assign((_source as DRAROVEL_ShapeMultiPatch).Normals);
          __normals = true;
        }
        if ((_source as DRAROVEL_ShapeMultiPatch).HasPartDescriptors)
        {
          __pd.Assign((_source as DRAROVEL_ShapeMultiPatch).PartDescriptors);
          p.HasPartDescriptors = true;
        }
        if ((_source as DRAROVEL_ShapeMultiPatch).HasVertexColors)
        {
          __vc.Assign((_source as DRAROVEL_ShapeMultiPatch).VertexColors);
          p.HasVertexColors = true;
        }
      }
    }

    /// <inheritdoc/>
    public override void Recreate(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr,
                                  bool _mapped, long _uid, DRAROVEL_LayerVector _layer)
    {
      // Recreate without a dimension passes Unknown to the full overload.
      Recreate(_source, _ptr, _mapped, _uid, _layer, DRAROVEL_DimensionType.Unknown);
    }


    /// <inheritdoc/>
    public override void AddPoint(DRAROVEL_Point _ptg)
    {
      // Adds no behaviour over the polygon base. The same holds for the other overrides below that
      // only call base.
      base.AddPoint(_ptg);
    }

    /// <inheritdoc/>
    public override void AddPoint3D(DRAROVEL_Point3D _ptg)
    {
      base.AddPoint3D(_ptg);
    }

    /// <inheritdoc/>
    public override double Distance2Part(DRAROVEL_Point _ptg, double _prec, int _part, ref DRAROVEL_Point _proj)
    {
      var result = base.Distance2Part(_ptg, _prec, _part, ref _proj);
      return result;
    }

    /// <inheritdoc/>
    public override double Distance2PartCS(DRAROVEL_Point _ptg, double _prec, int _part, ref DRAROVEL_Point _proj)
    {
      var result = base.Distance2PartCS(_ptg, _prec, _part, ref _proj);
      return result;
    } 

    /// <inheritdoc/>
    public override DRAROVEL_Point PointOnShape()
    {
      var result = new DRAROVEL_Point();
      var p = this;
      DRAROVEL_Point pt;
      DRAROVEL_ShapeMultiPatch res;
      DRAROVEL_ShapeMultiPatch cp = null;
      double a, b, tanMin, tanMax, Aa, Ba, Ab, Bb;
      bool vert, northMin, samea, sameb, first;
      DRAROVEL_Extent Ea, Eb;
      object obj;
      // The shape is locked with Internal only when it was unlocked on entry. lck also decides
      // whether the finally block passes the result through Layer.Project.
      bool lck = FLock == DRAROVEL_Lock.None;
      if (lck)
        Lock(DRAROVEL_Lock.Internal);
      try
      {
        // The centroid is returned as is when it lies inside the shape; otherwise the loop narrows
        // the search.
        pt = Centroid();
        result = pt;
        if (!__Global.GisIsPointInsidePolygon(pt, this))
        {
          // cp starts as the shape itself and later holds each clipped piece. first marks that
          // this initial cp must not be freed.
          cp = this;
          tanMax = 0.0;
          tanMin = 0.0;
          first = true;
          do
          {
            Ea = cp.Extent;
            // Aa and Ba are the distances from pt to the XMin and XMax sides of the current
            // extent; Ab and Bb are those to YMin and YMax.
            Aa = LorlaRel.RTL.__Global.Abs(pt.X - Ea.XMin);
            Ba = LorlaRel.RTL.__Global.Abs(Ea.XMax - pt.X);
            Ab = LorlaRel.RTL.__Global.Abs(pt.Y - Ea.YMin);
            Bb = LorlaRel.RTL.__Global.Abs(Ea.YMax - pt.Y);
            // a is the larger x distance over the smaller, and vert is true when pt is nearer
            // XMin. A zero distance sets a to 0 or to 1.7e308 instead of dividing by zero.
            // Example: Aa = 1 and Ba = 3 give a = 3 with vert true.
            if (Aa == 0.0)
            {
              a = 0.0;
              vert = true;
            }
            else
            if (Ba == 0.0)
            {
              a = 1.7E+308;
              vert = false;
            }
            else
            if (Aa > Ba)
            {
              a = Aa / Ba;
              vert = false;
            }
            else
            {
              a = Ba / Aa;
              vert = true;
            }
            // tanMin holds a from the previous pass, and samea records whether the x ratio came
            // out the same.
            if (tanMin == a)
              samea = true;
            else
            {
              samea = false;
              tanMin = a;
            }
            // b and northMin follow the same rule in y, with northMin true when pt is nearer YMin.
            if (Ab == 0.0)
            {
              b = 0.0;
              northMin = true;
            }
            else
            if (Bb == 0.0)
            {
              b = 1.7E+308;
              northMin = false;
            }
            else
            if (Ab > Bb)
            {
              b = Ab / Bb;
              northMin = false;
            }
            else
            {
              b = Bb / Ab;
              northMin = true;
            }
            if (tanMax == b)
              sameb = true;
            else
            {
              sameb = false;
              tanMax = b;
            }
            // The split goes across x when the x ratio is larger, unless that ratio repeated while
            // the y ratio changed. The kept half runs from the side pt is nearer up to pt.
            // Example: with Aa = 1, Ba = 3 and Ab = Bb = 2 on the first pass, a = 3 > b = 1 and
            // samea is false, so Eb keeps XMin..pt.X at full height.
            if (a > b && (!samea || sameb))
            {
              Eb.YMin = Ea.YMin;
              Eb.YMax = Ea.YMax;
              if (vert)
              {
                Eb.XMin = Ea.XMin;
                Eb.XMax = pt.X;
              }
              else
              {
                Eb.XMin = pt.X;
                Eb.XMax = Ea.XMax;
              }
            }
            else
            {
              Eb.XMin = Ea.XMin;
              Eb.XMax = Ea.XMax;
              if (northMin)
              {
                Eb.YMin = Ea.YMin;
                Eb.YMax = pt.Y;
              }
              else
              {
                Eb.YMin = pt.Y;
                Eb.YMax = Ea.YMax;
              }
            }
            // Each piece is clipped with Internal2 locking. A null piece means nothing of cp lies
            // in that half, and the search ends with pt if it is inside the shape, or else with
            // the shape's first point.
            res = cp.getIntersectInternal(Eb, true) as DRAROVEL_ShapeMultiPatch;
            if (res == null)
            {
              if (__Global.GisIsPointInsidePolygon(pt, this))
                result = pt;
              else
                result = this.GetFirstPoint();
              break;
            }
            else
            {
              // Each intermediate piece is freed once the next one replaces it. The shape itself
              // is never freed.
              if (first != true)
              {
                obj = cp;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                cp = obj as DRAROVEL_ShapeMultiPatch;
              }
              else
                first = false;
              cp = res;
              pt = res.Centroid();
            }
          }
          // The loop repeats with the new piece's centroid until that centroid lies inside the
          // piece it came from.
          while (
            __Global.GisIsPointInsidePolygon(
              pt, res
            )
            == false
          );
          if (res != null)
            result = pt;
        }
      }
      finally
      {
        // The last piece held in cp is freed here on both normal and exceptional exit, unless cp
        // is still the shape itself.
        if (!ReferenceEquals(cp, this))
        {
          obj = cp;
          LorlaRel.RTL.__Global.FreeObject(ref obj);
          cp = obj as DRAROVEL_ShapeMultiPatch;
        }
        if (lck)
        {
          Unlock();
          // The located point is projected through the layer only when this call took the lock
          // itself.
          if (p.Layer != null)
            result = p.Layer.Project(result);
        }
      }
      return result;
    }

    /// <inheritdoc/>
    public override DRAROVEL_Point Centroid()
    {
      DRAROVEL_Point result = base.Centroid();
      return result;
    }

    /// <inheritdoc/>
    public override double Area()
    {
      double result = base.Area();
      return result;
    }

    /// <inheritdoc/>
    public override double AreaCS()
    {
      double result = base.AreaCS();
      return result;
    }

    /// <inheritdoc/>
    public override double Length()
    {
      double result = base.Length();
      return result;
    }

    /// <inheritdoc/>
    public override double LengthCS()
    {
      double result = base.LengthCS();
      return result;
    } 

    /// <inheritdoc/>
    public override string ExportToGML()
    {
      // GML, EWKT, EWKB, WKT, WKB, GDO and JSON output reuse the polygon exporters with this
      // shape. Only ExportToVAR uses a multipatch exporter.
      string result = DRAROVEL_GeometryFactory.GisExportPolygonToGML(this);
      return result;
    }

    /// <inheritdoc/>
    public override string ExportToEWKT()
    {
      string result = DRAROVEL_GeometryFactory.GisExportPolygonToEWKT(this);
      return result;
    }


    /// <inheritdoc/>
    public override void ExportToEWKB(ref object _ewkb)
    {
      DRAROVEL_GeometryFactory.GisExportPolygonToEWKB(this, ref _ewkb);
    }


    /// <inheritdoc/>
    public override string ExportToWKT()
    {
      string result = DRAROVEL_GeometryFactory.GisExportPolygonToWKT(this);
      return result;
    }

    /// <inheritdoc/>
    public override void ExportToWKB(ref object _wkb)
    {
      DRAROVEL_GeometryFactory.GisExportPolygonToWKB(this, ref _wkb);
    }


    /// <inheritdoc/>
    public override void ExportToGDO(ref object _gdo)
    {
      DRAROVEL_GeometryFactory.GisExportPolygonToGDO(this, ref _gdo);
    }



    /// <inheritdoc/>
    public override void ExportToVAR(ref object _var)
    {
      DRAROVEL_GeometryFactory.GisExportMultiPatchToVAR(this, ref _var);
    }
    

    /// <inheritdoc/>
    public override string ExportToJSON()
    {
      string result = DRAROVEL_GeometryFactory.GisExportPolygonToJSON(this);
      return result;
    }


    /// <inheritdoc/>
    public override void UpdatePoint(int _part, int _pos, DRAROVEL_Point _ptg)
    {
      base.UpdatePoint(_part, _pos, _ptg);
    }

    /// <inheritdoc/>
    public override void UpdatePoint3D(int _part, int _pos, DRAROVEL_Point3D _ptg)
    {
      base.UpdatePoint3D(_part, _pos, _ptg);
    }

    /// <summary>
    /// List of normals.
    /// </summary>
    public DRAROVEL_Normals Normals
    {
      get
      {
        // Returns the list object even when HasNormals is false. The Has flag, not the list, tells
        // whether the data belongs to this shape.
        return __nm; 
      }
    }

    /// <summary>
    /// If true then Normals exists.
    /// </summary>
    public bool HasNormals
    {
      get
      {
        return __normals; 
      }
      set
      {
        // Setting the flag neither allocates nor clears the list. The other Has setters below
        // behave the same way.
        __normals  = value; 
      }
    }

    /// <summary>
    /// List of textures.
    /// </summary>
    public DRAROVEL_Textures Textures
    {
      get
      {
        return __tm; 
      }
    }

    /// <summary>
    /// If true then Textures exists.
    /// </summary>
    public bool HasTextures
    {
      get
      {
        return __textures; 
      }
      set
      {
        __textures  = value; 
      }
    }

    /// <summary>
    /// List of materials.
    /// </summary>
    public DRAROVEL_Materials Materials
    {
      get
      {
        return __ml; 
      }
    }

    /// <summary>
    /// If true then Materials exists.
    /// </summary>
    public bool HasMaterials
    {
      get
      {
        return __materials; 
      }
      set
      {
        __materials  = value; 
      }
    }

    /// <summary>
    /// List of PartDescriptors.
    /// </summary>
    public DRAROVEL_PartDescriptors PartDescriptors
    {
      get
      {
        return __pd; 
      }
    }

    /// <summary>
    /// If true then PartDescriptors exists.
    /// </summary>
    public bool HasPartDescriptors
    {
      get
      {
        return __partDescriptors; 
      }
      set
      {
        __partDescriptors  = value; 
      }
    }

    /// <summary>
    /// List of VertexColors.
    /// </summary>
    public DRAROVEL_VertexColors VertexColors
    {
      get
      {
        return __vc; 
      }
    }

    /// <summary>
    /// If true then VertexColors exists.
    /// </summary>
    public bool HasVertexColors
    {
      get
      {
        return __vertexColors; 
      }
      set
      {
        __vertexColors  = value; 
      }
    } 

    /// <inheritdoc/>
    public override DRAROVEL_Shape.MetaClass GetMetaClass()
    {
      // Returns the nested singleton, which hides the polygon MetaClass through new.
      return MetaClass.Instance as DRAROVEL_Shape.MetaClass;
    }

    /// <summary>
    /// MetaClass.
    /// </summary>
    public new class MetaClass : DRAROVEL_ShapePolygon.MetaClass
    {
      /// <summary>
      /// MetaClass singleton.
      /// </summary>
      public readonly static MetaClass Instance = new MetaClass();
      protected internal MetaClass()
      {
      }

      /// <inheritdoc/>
      public override System.Type ActualType()
      {
        return typeof(DRAROVEL_ShapeMultiPatch);
      }

      /// <inheritdoc/>
      public object @new()
      {
        // The factory methods mirror the constructors, and each creates a fresh multipatch.
        return new DRAROVEL_ShapeMultiPatch();
      }

      /// <inheritdoc/>
      public object @new(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr,
                         bool _mapped, long _uid, DRAROVEL_LayerVector _layer
                        )
      {
        return new DRAROVEL_ShapeMultiPatch( _source, _ptr, _mapped, _uid, _layer);
      }

      /// <inheritdoc/>
      public override object @new(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr,
                                  bool _mapped, long _uid, DRAROVEL_LayerVector _layer,
                                  DRAROVEL_DimensionType _dim
                                 )
      {
        return new DRAROVEL_ShapeMultiPatch( _source, _ptr, _mapped, _uid, _layer, _dim);
      }

      /// <inheritdoc/>
      public override object @new(DRAROVEL_DimensionType _dim)
      {
        return new DRAROVEL_ShapeMultiPatch( _dim);
      }
    }
    /// <summary>
    /// Shared state for 2D clipping. out_pts and idx are the output buffer and its fill count, p1
    /// and p2 the current edge, part_no the source part, res the shape being built, and the two
    /// s2area fields the doubled signed area of the current part and of all parts.
    /// </summary>
    internal struct _IntersectLine
    {
      public DRAROVEL_ShapeMultiPatch _this;
      public DRAROVEL_Point[] out_pts;
      public double part_s2area;
      public double tot_s2area;
      public DRAROVEL_Shape res;
      public DRAROVEL_Point p1;
      public int idx;
      public DRAROVEL_Point p2;
      public int part_no;
      public DRAROVEL_Extent _extent;
    }
    /// <summary>
    /// 3D twin of _IntersectLine, holding Point3D values.
    /// </summary>
    internal struct _IntersectLine3D
    {
      public DRAROVEL_ShapeMultiPatch _this;
      public DRAROVEL_Point3D[] out_pts;
      public double part_s2area;
      public double tot_s2area;
      public DRAROVEL_Shape res;
      public DRAROVEL_Point3D p1;
      public int idx;
      public DRAROVEL_Point3D p2;
      public int part_no;
      public DRAROVEL_Extent _extent;
    }
    /// <summary>
    /// Appends out_pts[0..idx−1] to res as a new part with the source part's type. The first point
    /// is added again at the end when the last point differs from it or when only one point exists.
    /// </summary>
    internal static void addClippedPart(
    ref  DRAROVEL_ShapeMultiPatch._IntersectLine _L
    )
    {
      _L.part_s2area = 0;
      _L.res.AddPart();
      _L.res.SetPartType(_L.res.GetNumParts() - 1, _L._this.GetPartType(_L.part_no));
      _L.p1 = _L.out_pts[0];
      int idx;
      DRAROVEL_Point pn = _L.p1;
      (_L.res as DRAROVEL_ShapeMultiPatch).AddPoint(_L.p1);
      // Coordinates are shifted so that pn is the origin before the shoelace sum, which keeps the
      // products small. The closing edge back to pn then contributes 0 and needs no term.
      _L.p1.X = _L.p1.X - pn.X;
      _L.p1.Y = _L.p1.Y - pn.Y;
      int stop = _L.idx - 1;
      idx = 1;
      if (idx <= stop)
        do
        {
          _L.p2 = _L.out_pts[idx];
          (_L.res as DRAROVEL_ShapeMultiPatch).AddPoint(_L.p2);
          _L.p2.X = _L.p2.X - pn.X;
          _L.p2.Y = _L.p2.Y - pn.Y;
          // Each edge adds p2.Y·p1.X − p1.Y·p2.X. Example with (0,0), (2,0), (2,2): the edges give
          // 0 and 4, so part_s2area is 4, twice the area of 2.
          _L.part_s2area += _L.p2.Y * _L.p1.X - _L.p1.Y * _L.p2.X;
          _L.p1 = _L.p2;
          idx++;
        }
        while (idx <= stop);
      // The test compares the unshifted out_pts values. With idx = 1, the lone point is written
      // twice.
      if (!__Global.GisIsSamePoint(_L.out_pts[_L.idx - 1], pn) || (_L.idx == 1))
        (_L.res as DRAROVEL_ShapeMultiPatch).AddPoint(pn);
      _L.tot_s2area += _L.part_s2area;
    }
    /// <summary>
    /// Clips the edge p1→p2, taken as p1 + t·(p2 − p1) with t in 0..1, and appends up to three
    /// points to out_pts. It first adds a corner of the extent when the edge reaches its first
    /// entering side. It then adds either the entry and exit points (p2 when the edge ends inside),
    /// or a corner passed while outside.
    /// </summary>
    internal static void clipSegment(
    ref  DRAROVEL_ShapeMultiPatch._IntersectLine _L
    )
    {
      // A zero delta becomes ±1e-30 so that the divisions below get a sign. The sign points from
      // p1 toward XMin, and is positive when p1.X equals it.
      double dx = _L.p2.X - _L.p1.X;
      if ( dx == 0  )
        if (_L.p1.X > _L._extent.XMin)
          dx = -1.0E-30;
        else
          dx = 1.0E-30;
      double dy = _L.p2.Y - _L.p1.Y;
      if ( dy == 0  )
        if (_L.p1.Y > _L._extent.YMin)
          dy = -1.0E-30;
        else
          dy = 1.0E-30;
      double x_in, x_out;
      // x_in is the vertical side that a segment moving in this x direction meets first, and x_out
      // is the one it leaves through. y_in and y_out follow the same rule.
      if (dx>0)
      {
        x_in = _L._extent.XMin;
        x_out = _L._extent.XMax;
      }
      else
      {
        x_in = _L._extent.XMax;
        x_out = _L._extent.XMin;
      }
      double y_in, y_out;
      if (dy>0)
      {
        y_in = _L._extent.YMin;
        y_out = _L._extent.YMax;
      }
      else
      {
        y_in = _L._extent.YMax;
        y_out = _L._extent.YMin;
      }
      // Non-zero deltas smaller than 1e-30 in size are raised to ±1e-30, keeping their sign.
      if ( LorlaRel.RTL.__Global.Abs( dx ) < 1.0E-30  )
        if (LorlaRel.RTL.__Global.Sign( dx  ) == -1)
          dx = -1.0E-30;
        else
          dx = 1.0E-30;
      if ( LorlaRel.RTL.__Global.Abs( dy ) < 1.0E-30  )
        if (LorlaRel.RTL.__Global.Sign( dy  ) == -1)
          dy = -1.0E-30;
        else
          dy = 1.0E-30;
      // t1x and t1y are the parameters where the edge crosses the entering sides. dlt1 is the
      // earlier and t2 the later; the edge can be inside only after t2.
      double t1x = ( x_in - _L.p1.X ) / dx ;
      double t1y = ( y_in - _L.p1.Y ) / dy ;
      double t2x, t2y;
      double dlt1, t2;
      if (t1x < t1y)
      {
        dlt1 = t1x;
        t2 = t1y;
      }
      else
      {
        dlt1 = t1y;
        t2 = t1x;
      }
      // If even the first entering crossing lies past t = 1, the edge ends before reaching the
      // extent and adds nothing.
      if ( 1 >= dlt1 )
      {
        // Crossing an entering side within the edge adds the corner (x_in, y_in). This keeps the
        // clipped ring following the extent's boundary around regions that lie outside.
        if ( 0 < dlt1 )
        {
          _L.out_pts[_L.idx ] =
            __Global.GisPoint( x_in, y_in  )
          ;
          _L.idx++;
        }
        if ( 1 >= t2 )
        {
          // t2x and t2y are the leaving crossings; dlt3, the earlier of them, is where the edge
          // would exit.
          t2x = (x_out - _L.p1.X) / dx ;
          t2y = (y_out - _L.p1.Y) / dy ;
          double dlt3;
          if (t2x < t2y)
          {
            dlt3 = t2x;
          }
          else
          {
            dlt3 = t2y;
          }
          if ((0 < t2) || 0 < dlt3 ) 
          {
            // t2 ≤ dlt3 means the edge enters before it leaves, so part of it lies inside.
            // Example: extent 0..10 both ways and edge (−5,5)→(5,5). dy is 0 and becomes −1e-30,
            // t1x = 0.5, t1y is hugely negative, t2x = 1.5 and t2y is huge. So t2 = 0.5 ≤ dlt3 =
            // 1.5, and about (0,5) is added as the entry point with p2 as the end point.
            if (t2 <= dlt3)
            {
              if (0 < t2)
              {
                if ( t1x > t1y  )
                {
                  _L.out_pts[_L.idx ] =
                    __Global.GisPoint( x_in, _L.p1.Y + t1x * dy  )
                  ;
                  _L.idx++;
                }
                else
                {
                  _L.out_pts[_L.idx ] =
                    __Global.GisPoint( _L.p1.X + t1y * dx, y_in  )
                  ;
                  _L.idx++;
                }
              }
              if (1 > dlt3)
              {
                if (t2x < t2y)
                {
                  _L.out_pts[_L.idx ] =
                    __Global.GisPoint( x_out, _L.p1.Y + t2x * dy  )
                  ;
                  _L.idx++;
                }
                else
                {
                  _L.out_pts[_L.idx ] =
                    __Global.GisPoint( _L.p1.X + t2y * dx, y_out  )
                  ;
                  _L.idx++;
                }
              }
              else
              {
                _L.out_pts[ _L.idx ] = _L.p2;
                _L.idx++;
              }
            }
            else
            {
              // Here the edge passes outside a corner of the extent, and that corner is added:
              // (x_in, y_out) when x was entered last, else (x_out, y_in).
              if ( t1x > t1y  )
              {
                _L.out_pts[_L.idx ] =
                  __Global.GisPoint( x_in, y_out  )
                ;
                _L.idx++;
              }
              else
              {
                _L.out_pts[_L.idx ] =
                  __Global.GisPoint( x_out, y_in  )
                ;
                _L.idx++;
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// 3D version of addClippedPart. Z and M are shifted along with X and Y but do not enter the
    /// area sum, and the closing test compares X and Y only.
    /// </summary>
    internal static void addClippedPart3D(
    ref  DRAROVEL_ShapeMultiPatch._IntersectLine3D _L
    )
    {
      _L.part_s2area = 0;
      _L.res.AddPart();
      _L.res.SetPartType(_L.res.GetNumParts() - 1, _L._this.GetPartType(_L.part_no));
      _L.p1 = _L.out_pts[0];
      int idx;
      DRAROVEL_Point3D pn = _L.p1;
      (_L.res as DRAROVEL_ShapeMultiPatch).AddPoint3D(_L.p1);
      _L.p1.X = _L.p1.X - pn.X;
      _L.p1.Y = _L.p1.Y - pn.Y;
      _L.p1.Z = _L.p1.Z - pn.Z;
      _L.p1.M = _L.p1.M - pn.M;
      int stop = _L.idx - 1;
      idx = 1;
      if (idx <= stop)
        do
        {
          _L.p2 = _L.out_pts[idx];
          (_L.res as DRAROVEL_ShapeMultiPatch).AddPoint3D(_L.p2);
          _L.p2.X = _L.p2.X - pn.X;
          _L.p2.Y = _L.p2.Y - pn.Y;
          _L.p2.Z = _L.p2.Z - pn.Z;
          _L.p2.M = _L.p2.M - pn.M;
          _L.part_s2area += _L.p2.Y * _L.p1.X - _L.p1.Y * _L.p2.X;
          _L.p1 = _L.p2;
          idx++;
        }
        while (idx <= stop);
      if (!__Global.GisIsSamePoint(__Global.GisPoint(_L.out_pts[_L.idx - 1].X, _L.out_pts[_L.idx - 1].Y),
        __Global.GisPoint(pn.X, pn.Y)) || (_L.idx == 1))
        (_L.res as DRAROVEL_ShapeMultiPatch).AddPoint3D(pn);
      _L.tot_s2area += _L.part_s2area;
    }
    /// <summary>
    /// 3D version of clipSegment, working in X and Y. Every point it creates on the extent's sides
    /// takes Z and M from p1 rather than interpolating them, while p2 is copied whole.
    /// </summary>
    internal static void clipSegment3D(
    ref  DRAROVEL_ShapeMultiPatch._IntersectLine3D _L
    )
    {
      double dx = _L.p2.X - _L.p1.X;
      if ( dx == 0  )
        if (_L.p1.X > _L._extent.XMin)
          dx = -1.0E-30;
        else
          dx = 1.0E-30;
      double dy = _L.p2.Y - _L.p1.Y;
      if ( dy == 0  )
        if (_L.p1.Y > _L._extent.YMin)
          dy = -1.0E-30;
        else
          dy = 1.0E-30;
      double x_in, x_out;
      if (dx>0)
      {
        x_in = _L._extent.XMin;
        x_out = _L._extent.XMax;
      }
      else
      {
        x_in = _L._extent.XMax;
        x_out = _L._extent.XMin;
      }
      double y_in, y_out;
      if (dy>0)
      {
        y_in = _L._extent.YMin;
        y_out = _L._extent.YMax;
      }
      else
      {
        y_in = _L._extent.YMax;
        y_out = _L._extent.YMin;
      }
      if ( LorlaRel.RTL.__Global.Abs( dx ) < 1.0E-30  )
        if (LorlaRel.RTL.__Global.Sign( dx  ) == -1)
          dx = -1.0E-30;
        else
          dx = 1.0E-30;
      if ( LorlaRel.RTL.__Global.Abs( dy ) < 1.0E-30  )
        if (LorlaRel.RTL.__Global.Sign( dy  ) == -1)
          dy = -1.0E-30;
        else
          dy = 1.0E-30;
      double t1x = ( x_in - _L.p1.X ) / dx ;
      double t1y = ( y_in - _L.p1.Y ) / dy ;
      double t2x, t2y;
      double dlt1, t2;
      if (t1x < t1y)
      {
        dlt1 = t1x;
        t2 = t1y;
      }
      else
      {
        dlt1 = t1y;
        t2 = t1x;
      }
      if ( 1 >= dlt1 )
      {
        if ( 0 < dlt1 )
        {
          _L.out_pts[_L.idx ] =
            __Global.GisPoint3D( x_in, y_in, _L.p1.Z, _L.p1.M  )
          ;
          _L.idx++;
        }
        if ( 1 >= t2 )
        {
          t2x = (x_out - _L.p1.X) / dx ;
          t2y = (y_out - _L.p1.Y) / dy ;
          double dlt3;
          if (t2x < t2y)
          {
            dlt3 = t2x;
          }
          else
          {
            dlt3 = t2y;
          }
          if ((0 < t2) || 0 < dlt3 ) 
          {
            if (t2 <= dlt3)
            {
              if (0 < t2)
              {
                if ( t1x > t1y  )
                {
                  _L.out_pts[_L.idx ] =
                    __Global.GisPoint3D( x_in, _L.p1.Y + t1x * dy, _L.p1.Z, _L.p1.M  )
                  ;
                  _L.idx++;
                }
                else
                {
                  _L.out_pts[_L.idx ] =
                    __Global.GisPoint3D( _L.p1.X + t1y * dx, y_in, _L.p1.Z, _L.p1.M  )
                  ;
                  _L.idx++;
                }
              }
              if (1 > dlt3)
              {
                if (t2x < t2y)
                {
                  _L.out_pts[_L.idx ] =
                    __Global.GisPoint3D( x_out, _L.p1.Y + t2x * dy, _L.p1.Z, _L.p1.M  )
                  ;
                  _L.idx++;
                }
                else
                {
                  _L.out_pts[_L.idx ] =
                    __Global.GisPoint3D( _L.p1.X + t2y * dx, y_out, _L.p1.Z, _L.p1.M  )
                  ;
                  _L.idx++;
                }
              }
              else
              {
                _L.out_pts[ _L.idx ] = _L.p2;
                _L.idx++;
              }
            }
            else
            {
              if ( t1x > t1y  )
              {
                _L.out_pts[_L.idx ] =
                  __Global.GisPoint3D( x_in, y_out, _L.p1.Z, _L.p1.M  )
                ;
                _L.idx++;
              }
              else
              {
                _L.out_pts[_L.idx ] =
                  __Global.GisPoint3D( x_out, y_in, _L.p1.Z, _L.p1.M  )
                ;
                _L.idx++;
              }
            }
          }
        }
      }
    }
  }
}
