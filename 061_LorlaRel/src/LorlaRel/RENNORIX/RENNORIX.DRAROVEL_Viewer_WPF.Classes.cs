/*
 * Holds a single-vertex shape in a small byte buffer: X at offset 0, Y at offset 8, then Z and/or
 * M as further doubles, depending on the dimension type. The writers (AddPoint, AddPoint3D,
 * UpdatePoint, UpdatePoint3D) unproject incoming coordinates through the layer when the lock is
 * below Projection, write them to the buffer, and widen the layer extent and index only while
 * unlocked; the readers project them back. AddPart allocates the buffer when the shape is empty,
 * so it comes before the first point is written. The 2D and 3D entry points forward to each other
 * according to FShape3D. The nested MetaClass builds instances through the same constructors.
 */
using System;
using System.Windows.Media;
using System.Windows.Interop;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Shape of type Point.
  /// </summary>
  public class DRAROVEL_ShapePoint : DRAROVEL_Shape
  {
    /// <summary>
    /// The extent is a degenerate box read raw from the buffer, with no projection; a point stored
    /// at (5,7) gives XMin = XMax = 5 and YMin = YMax = 7.
    /// </summary>
    protected internal override DRAROVEL_Extent fget_Extent()
    {
      DRAROVEL_Extent Result;

      Result.XMin = FPoints.ReadDouble( 0);
      Result.YMin = FPoints.ReadDouble( 8);
      Result.XMax = Result.XMin;
      Result.YMax = Result.YMin;

      return Result;
    }

    /// <summary>
    /// The size comes from the marker parameters, not from the geometry.
    /// </summary>
    protected internal override int fget_SmartSize()
    {
      return Params.Marker.SmartSize;
    }
    /// <summary>
    /// Z is the third double, at offset 16, and exists only for XYZ and XYZM; other dimensions and
    /// an empty shape give 0. Min and max are the same value because there is only one vertex.
    /// </summary>
    protected internal override double fget_PointsZMin()
    {
      return !IsEmpty ? ((FDimension == DRAROVEL_DimensionType.XYZ || FDimension == DRAROVEL_DimensionType.XYZM)?FPoints.ReadDouble( 16):0.0) : 0;
    }
    protected internal override double fget_PointsZMax()
    {
      return !IsEmpty ? ((FDimension == DRAROVEL_DimensionType.XYZ || FDimension == DRAROVEL_DimensionType.XYZM)?FPoints.ReadDouble( 16):0.0) : 0;
    }
    protected internal override double fget_PointsMMin()
    {
      // M is read at offset 24 for XYZM and at 16 for XYM (there is no Z), matching the layout
      // written by AddPoint3D.
      return !IsEmpty ? ((FDimension == DRAROVEL_DimensionType.XYM || FDimension == DRAROVEL_DimensionType.XYZM)?FPoints.ReadDouble( FDimension == DRAROVEL_DimensionType.XYZM ? 24 : 16):0.0) : 0;
    }
    /// <summary>
    /// Min and max coincide for a single vertex, so this repeats fget_PointsMMin.
    /// </summary>
    protected internal override double fget_PointsMMax()
    {
      return !IsEmpty ? ((FDimension == DRAROVEL_DimensionType.XYM || FDimension == DRAROVEL_DimensionType.XYZM)?FPoints.ReadDouble( FDimension == DRAROVEL_DimensionType.XYZM ? 24 : 16):0.0) : 0;
    }

    /// <summary>
    /// The only part starts at vertex zero.
    /// </summary>
    protected internal override int getPartOffset( int _part )
    {
      return 0;
    }

    /// <summary>
    /// Position setters leave the buffer untouched; coordinates change through UpdatePoint and
    /// UpdatePoint3D instead.
    /// </summary>
    internal override void setPoint( int _part, int _pos, DRAROVEL_Point _ptg )
    {
      ; // do nothing
    }

    internal override void setPoint3D( int _part, int _pos, DRAROVEL_Point3D _ptg )
    {
      ; // do nothing
    }

    /// <summary>
    /// The extent is always derived from the stored coordinates in fget_Extent, so an outside
    /// extent update is dropped.
    /// </summary>
    internal override void setExtentByPoint( DRAROVEL_Point _ptg )
    {
      ; // ignore
    }

    /// <summary>
    /// Returns a copy only when the point lies fully inside the extent, otherwise null. The copy
    /// has no source buffer and keeps this shape's uid and layer. It is filled under a lock, so
    /// AddPoint skips its layer extent and index update, which it performs only when FLock is None.
    /// </summary>
    internal override DRAROVEL_Shape getIntersectInternal( DRAROVEL_Extent _extent, bool _lockInternal2
                                                    )
    {
      DRAROVEL_Shape Result;
      if ( IsInsideExtent( _extent, DRAROVEL_InsideType.Full ) )
      {
        Result = new DRAROVEL_ShapePoint( null, null, false, Uid, Layer );

        // Mapped fields and parameters are copied before the point is added, so the copy carries
        // the same attributes and marker settings.
        copyMappedFields( this, Result );
        copyParams      ( this, Result );
        // With Internal2, the Unlock below only clears the change flag and skips every layer
        // update.
        if ( _lockInternal2 )
            Result.Lock( DRAROVEL_Lock.Internal2 );
        else
            Result.Lock( DRAROVEL_Lock.Internal );
        // AddPart allocates the buffer that AddPoint then writes into.
        Result.AddPart (                      );
        Result.AddPoint( GetPoint( 0, 0 )     );
        Result.Unlock(                        );
      }
      else
        Result = null;

      return Result;
    }

    /// <summary>
    /// Matches getIntersectInternal, but passes Dimension to the constructor and copies through the
    /// 3D calls, so the buffer layout and Z and M values are kept.
    /// </summary>
    internal override DRAROVEL_Shape getIntersectInternal3D( DRAROVEL_Extent _extent, bool _lockInternal2
                                                       )
    {
      DRAROVEL_Shape Result;
      if ( IsInsideExtent( _extent, DRAROVEL_InsideType.Full ) )
      {
        Result = new DRAROVEL_ShapePoint( null, null, false, Uid, Layer, Dimension );

        copyMappedFields( this, Result );
        copyParams      ( this, Result );
        if ( _lockInternal2 )
            Result.Lock( DRAROVEL_Lock.Internal2 );
        else
            Result.Lock( DRAROVEL_Lock.Internal );
        Result.AddPart (                            );
        Result.AddPoint3D( GetPoint3D( 0, 0 )       );
        Result.Unlock(                              );
      }
      else
        Result = null;

      return Result;
    }

    /// <summary>
    /// Create shape of type Point.
    /// This constructor is for internal use only - do not use directly.Use
    /// GisCreateShape instead.
    /// </summary>
    public DRAROVEL_ShapePoint()
      : this( null,
                             null, false, -1, null )
    {
    }

    /// <summary>
    /// Create shape of type Point.
    /// This constructor is for internal use only - do not use directly.Use
    /// GisCreateShape instead.
    /// </summary>
    /// <param name="_source">
    /// existing Shape (e.g. shapefile)
    /// </param>
    /// <param name="_ptr">
    /// pointer to memory with existing data
    /// </param>
    /// <param name="_mapped">
    /// indicates if _ptr points to mapped file
    /// </param>
    /// <param name="_uid">
    /// layer own unique shape identifier number
    /// </param>
    /// <param name="_layer">
    /// layer that Shape belongs to
    /// </param>
    public DRAROVEL_ShapePoint( DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr,
                             bool _mapped, long _uid, DRAROVEL_LayerVector _layer )
      : this( _source,
                             _ptr, _mapped, _uid, _layer, DRAROVEL_DimensionType.Unknown )
    {
    }

    /// <summary>
    /// Create shape of type Point.
    /// This constructor is for internal use only - do not use directly.Use
    /// GisCreateShape instead.
    /// </summary>
    /// <param name="_source">
    /// existing Shape (e.g. shapefile)
    /// </param>
    /// <param name="_ptr">
    /// pointer to memory with existing data
    /// </param>
    /// <param name="_mapped">
    /// indicates if _ptr points to mapped file
    /// </param>
    /// <param name="_uid">
    /// layer own unique shape identifier number
    /// </param>
    /// <param name="_layer">
    /// layer that Shape belongs to
    /// </param>
    /// <param name="_dim">
    /// dimensional type of the shape
    /// </param>
    public DRAROVEL_ShapePoint( DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr,
                             bool _mapped, long _uid, DRAROVEL_LayerVector _layer,
                             DRAROVEL_DimensionType _dim
                           )
      : base( _source, _ptr, _mapped, _uid, _layer, _dim )
    {
      // The shape type is set after the base constructor has run, for every constructor, since all
      // of them chain to this one.
      FShapeType = DRAROVEL_ShapeType.Point;
    }

    /// <summary>
    /// Create shape of type Point.
    /// </summary>
    /// <param name="_dim">
    /// dimension type of the shape
    /// </param>
    public DRAROVEL_ShapePoint( DRAROVEL_DimensionType _dim )
      : this( null,
                             null, false, -1, null, _dim )
    {
    }

    /// <inheritdoc/>
    public override void Unlock()
    {
      // With no lock held there is nothing to finish.
      if ( FLock == DRAROVEL_Lock.None )
        return;

      // This return happens before the try, so only the change flag is cleared and FLock keeps its
      // Internal2 value.
      if ( FLock == DRAROVEL_Lock.Internal2 )
      {
        FLockChanged = false;
        return;
      }

      // The finally resets the lock and the change flag on every exit from the try, including the
      // early returns for no change, a mapped shape or an empty shape.
      try
      {
        if ( !FLockChanged ) return;

        if ( IsMapped )
          return;

        if ( IsEmpty )
          return;

        if ( Layer != null )
        {
          // The layer's 3D extent is widened only for lock levels below Internal; the index is
          // updated for any shape with a layer that gets this far.
          if ( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Internal ) )
            Layer.Extent3D = __Global.GisMaxExtent3D( Layer.Extent3D, Extent3D );

          UpdateIndex();
        }
      }
      finally
      {
        FLock = DRAROVEL_Lock.None;
        FLockChanged = false;
      }
    }

    /// <inheritdoc/>
    public override void AddPoint(
      DRAROVEL_Point _ptg
    )
    {
      // A 3D shape goes through AddPoint3D, so the dimension-aware layout and the Z and M caches
      // are used.
      if ( FShape3D )
        AddPoint3D( __Global.GisPoint3DFrom2D( _ptg ) );
      else
      {
         makeEditable();
        DRAROVEL_Extent R;
        DRAROVEL_Point P = _ptg;
        // Callers work in the layer's projected view. Below the Projection lock the point is
        // converted back to stored coordinates before writing, and GetPoint reverses this on read.
        if ( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
          Layer.Unproject_Ref( ref P );

        FPoints.WriteDouble(  0, P.X );
        FPoints.WriteDouble(  8, P.Y );

        // The extent of the new point is unioned with the layer extent by GisMaxExtent, so the
        // layer extent can only grow here.
        R.XMin = P.X;
        R.XMax = P.X;
        R.YMin = P.Y;
        R.YMax = P.Y;

        // Under any lock the layer extent and index are left alone; Unlock handles them.
        if ( ( FLock == DRAROVEL_Lock.None ) && ( Layer != null ) )
        {
          Layer.Extent = __Global.GisMaxExtent( Layer.Extent, R );
          UpdateIndex();
        }

        // Writing a vertex marks the shape non-empty and modified, even when the buffer already
        // held a point.
        FIsEmpty = false;
        setModified(true);
      }
    }

    /// <inheritdoc/>
    public override void AddPoint3D(
      DRAROVEL_Point3D _ptg
    )
    {
      if ( FShape3D )
      {
         makeEditable();
        DRAROVEL_Extent3D R;
        DRAROVEL_Point3D P = _ptg;
        if ( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
          Layer.Unproject3D_Ref( ref P );
        // The offset moves forward 8 bytes for each stored double. M therefore lands at 16 for XYM
        // and at 24 for XYZM, the same offsets fget_PointsMMin reads.
        int offset = 8;

        FPoints.WriteDouble(  0, P.X );
        FPoints.WriteDouble(  offset, P.Y );
        if (FDimension == DRAROVEL_DimensionType.XYZ || FDimension == DRAROVEL_DimensionType.XYZM)
        {
          offset += 8;
          FPoints.WriteDouble(  offset, P.Z );
        }
        if (FDimension == DRAROVEL_DimensionType.XYM || FDimension == DRAROVEL_DimensionType.XYZM)
        {
          offset += 8;
          FPoints.WriteDouble(  offset, P.M );
        }

        R.XMin = P.X;
        R.XMax = P.X;
        R.YMin = P.Y;
        R.YMax = P.Y;
        // The extent takes Z and M from the point even when the dimension does not store them in
        // the buffer.
        R.ZMin = P.Z;
        R.ZMax = P.Z;
        R.MMin = P.M;
        R.MMax = P.M;

        // The cached Z range is set from P.Z whatever the dimension.
        FPointsZMin = P.Z;
        FPointsZMax = P.Z;

        // A NaN measure is cached as 0, so the M range always holds a number, while R keeps the
        // NaN.
        if ( !LorlaRel.RTL.__Global.IsNan( P.M ) )
        {
          FPointsMMin = P.M;
          FPointsMMax = P.M;
        }
        else
        {
          FPointsMMin = 0;
          FPointsMMax = 0;
        }

        if ( ( FLock == DRAROVEL_Lock.None ) && ( Layer != null ) )
        {
          Layer.Extent3D = __Global.GisMaxExtent3D( Layer.Extent3D, R );
          UpdateIndex();
        }

        FIsEmpty = false;
        setModified(true);
      }
      else
        AddPoint( __Global.GisPoint2DFrom3D( _ptg ) );
    }

    /// <inheritdoc/>
    public override void AddPart()
    {
       // The buffer is allocated only on an empty shape; calling this again on a non-empty shape
       // keeps the existing point. The size is 16 bytes plus 8 for Z and 8 for M, so XYZ and XYM
       // give 24 and XYZM gives 32.
       makeEditable();
      FIsFixed = false;
      if ( IsEmpty )
      {
        int size = 16; // two doubles
        if (FDimension == DRAROVEL_DimensionType.XYZ || FDimension == DRAROVEL_DimensionType.XYZM)
          size += 8; // one double more
        if (FDimension == DRAROVEL_DimensionType.XYM || FDimension == DRAROVEL_DimensionType.XYZM)
          size += 8; // one double more
        FPoints               = new DRAROVEL_Bytes( size );
        FIsEmpty              = false;
      }

      setModified(true);
    }

    /// <inheritdoc/>
    public override DRAROVEL_Point GetPoint(
      int _part,
      int _pos
    )
    {
      // _part and _pos play no role for a 2D shape: the single stored vertex is read each time.
      DRAROVEL_Point Result;
      if ( FShape3D )
      {
        // 2D version
        Result = __Global.GisPoint2DFrom3D( GetPoint3D( _part, _pos ) );
      }
      else
      {
        Result.X = FPoints.ReadDouble(  0);
        Result.Y = FPoints.ReadDouble(  8);

        // Projection is applied on read, only below the Projection lock and only when the shape
        // has a layer.
        if ( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
          Layer.Project_Ref( ref Result );
      }

      return Result;
    }

    /// <inheritdoc/>
    public override void GetPointEx(
      int      _part,
      int      _pos,
      ref double  _x,
      ref double  _y
    )
    {
      DRAROVEL_Point P;
      // These locals take the Z and M that GetPoint3DEx returns, which this 2D getter discards.
      double z = 0;
      double m = 0;
      if ( FShape3D )
      {
        // 3D version
        GetPoint3DEx(_part, _pos, ref _x, ref _y, ref z, ref m);
      }
      else
      {
        P.X = FPoints.ReadDouble(  0);
        P.Y = FPoints.ReadDouble(  8);

        if ( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
          Layer.Project_Ref( ref P );

        _x = P.X;
        _y = P.Y;
      }
    }

    /// <inheritdoc/>
    public override DRAROVEL_Point3D GetPoint3D(
      int _part,
      int _pos
    )
    {
      DRAROVEL_Point3D Result;
      if ( FShape3D )
      {
        // 3D version
        Result.X = FPoints.ReadDouble(  0);
        // The offsets mirror AddPoint3D, and a missing Z or M reads as 0.
        int offset = 8;
        Result.Y = FPoints.ReadDouble( offset );
        if (FDimension == DRAROVEL_DimensionType.XYZ || FDimension == DRAROVEL_DimensionType.XYZM)
        {
          offset += 8;
          Result.Z = FPoints.ReadDouble( offset );
        }
        else
          Result.Z = 0;
        if (FDimension == DRAROVEL_DimensionType.XYM || FDimension == DRAROVEL_DimensionType.XYZM)
        {
          offset += 8;
          Result.M = FPoints.ReadDouble( offset );
        }
        else
          Result.M = 0;
        if ( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
          Layer.Project3D_Ref( ref Result );
      }
      else
      {
        // The lock is raised to Projection for a moment so GetPoint returns raw stored
        // coordinates. After the old lock is restored, the projection is applied once, in its 3D
        // form, by the check below.
        DRAROVEL_Lock oldLock = FLock;
        FLock = DRAROVEL_Lock.Projection;
        Result = __Global.GisPoint3DFrom2D( GetPoint( _part, _pos ) );
        FLock = oldLock;

        if ( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
          Layer.Project3D_Ref( ref Result );
      }

      return Result;
    }

    /// <inheritdoc/>
    public override int GetNumPoints()
    {
      // The count depends on whether the buffer exists, while GetPartSize depends on IsEmpty.
      if ( FPoints != null )
        return 1;
      else
        return 0;
    }

    /// <inheritdoc/>
    public override int GetNumParts()
    {
      if ( FPoints != null )
        return 1;
      else
        return 0;
    }

    /// <inheritdoc/>
    public override int GetPartSize(
      int _part
    )
    {
      return IsEmpty ? 0 : 1;
    }

    /// <inheritdoc/>
    public override double Distance2Part(
      DRAROVEL_Point    _ptg,
      double        _prec,
      int           _part,
      ref DRAROVEL_Point _proj
    )
    {
      // The distance is the planar length to the only vertex, and that vertex is also the nearest
      // point returned in _proj.
      DRAROVEL_Point Pt = GetPoint( 0, 0 );
      double     R  = __Global.GisLineLength( Pt, _ptg );

      _proj = Pt;
      return R;
    }

    /// <inheritdoc/>
    public override double Distance2PartCS(
      DRAROVEL_Point     _ptg,
      double        _prec,
      int           _part,
      ref DRAROVEL_Point _proj
    )
    {
      // Both points are converted to WGS before the geodesic distance is taken, while _proj gets
      // the point as GetPoint returns it, without conversion.
      DRAROVEL_Point Pt1 = convertToWGS( _ptg  ), Pt2 = convertToWGS( GetPoint( 0, 0  ) );
      double R;
      _proj = GetPoint( 0, 0 );
      R = geodesicDistance( Pt1, Pt2 );

      return R;
    }

    /// <inheritdoc/>
    public override DRAROVEL_Point Centroid()
    {
      // The centroid of a point is the point itself, in projected coordinates.
      DRAROVEL_Point Result = GetPoint( 0, 0 );

      return Result;
    }

    /// <inheritdoc/>
    public override bool IsInsideCircle(
      DRAROVEL_Point    _center,
      double       _range,
      DRAROVEL_InsideType _itype
    )
    {
      DRAROVEL_Point P;
      bool       R;

      // An empty shape is never inside a circle.
      if ( IsEmpty )
      {
        R = false;
        return R;
      }

      R = true;

      P = GetPoint( 0, 0 );
      // Euclidean distance is compared with the range, and only a strictly greater distance
      // excludes the point. With center (0,0), range 5 and point (3,4), the distance is exactly 5,
      // so the result is true. _itype does not change the outcome.
      if ( LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( _center.X - P.X ) + LorlaRel.RTL.__Global.Sqr( _center.Y - P.Y ) ) > _range )
        R = false;

      return R;
    }

    /// <inheritdoc/>
    public override bool IsInsidePolygon(
      DRAROVEL_ShapePolygon _shape,
      DRAROVEL_InsideType _itype
    )
    {
      bool Result;

      // A null polygon, or an empty shape on either side, gives false.
      if ( ( _shape == null ) || ( IsEmpty ) || ( _shape.IsEmpty ) )
      {
        Result = false;
        return Result;
      }

      Result = __Global.GisIsPointInsidePolygon( GetFirstPoint(), _shape );

      return Result;
    }

    /// <inheritdoc/>
    public override bool IsCommonPoint(
      DRAROVEL_Shape _shape
    )
    {
      int i, cnt;
      bool Result;

      if ( ( _shape == null ) || ( IsEmpty ) || ( _shape.IsEmpty ) )
      {
        Result = false;
        return Result;
      }

      Result = false;

      // The test depends on the other shape's type: containment for polygons, zero distance for
      // arcs, equality for points and multipoints.
      switch ( _shape.ShapeType )
      {
       case DRAROVEL_ShapeType.Polygon:
        {
          if( __Global.GisIsPointInsidePolygon( GetPoint( 0, 0 ), _shape as DRAROVEL_ShapePolygon ) )
            Result = true;
        }
      	break;
       case DRAROVEL_ShapeType.Arc:
        {
          // The point lies on the arc only when the computed distance is exactly 0, an exact
          // floating-point comparison.
          if ( _shape.Distance( GetPoint( 0, 0 ), 0 ) == 0 )
            Result = true;
        }
      	break;
       case DRAROVEL_ShapeType.Point:
        {
          if ( __Global.GisIsSamePoint( _shape.GetPoint( 0, 0 ), GetPoint( 0, 0 ) ) )
            Result = true;
        }
      	break;
       case DRAROVEL_ShapeType.MultiPoint:
        {
          // Each vertex of part 0 is compared with this point. Three vertices give cnt = 2 and i
          // runs from 0 to 2, and the loop stops at the first match.
          cnt = _shape.GetPartSize( 0 ) - 1;
          for( i = 0 ; i <= cnt ; i++ )
            if ( __Global.GisIsSamePoint( _shape.GetPoint( 0, i ), GetPoint( 0, 0 ) ) )
            {
              Result = true;
              break;
            }
        }
      	break;
        // Any other shape type is never reported as sharing a point.
        default:
          {
            Result = false;;
          }
      break;
      }

      return Result;
    }


    /// <inheritdoc/>
    public override string ExportToGML()

    {
      // All export formats are delegated to DRAROVEL_GeometryFactory's point-specific routines.
      string Result = DRAROVEL_GeometryFactory.GisExportPointToGML( this );

      return Result;
    }

    /// <inheritdoc/>
    public override string ExportToEWKT()

    {
      string Result = DRAROVEL_GeometryFactory.GisExportPointToEWKT( (DRAROVEL_Shape)this );

      return Result;
    }

    /// <inheritdoc/>
    public override void ExportToEWKB(
      ref Object _ewkb
    )

    {
      DRAROVEL_GeometryFactory.GisExportPointToEWKB( (DRAROVEL_Shape)this, ref _ewkb );
    }

    /// <inheritdoc/>
    public override string ExportToWKT()

    {
      string Result = DRAROVEL_GeometryFactory.GisExportPointToWKT( this );

      return Result;
    }

    /// <inheritdoc/>
    public override void ExportToWKB(
      ref Object _wkb
    )

    {
      DRAROVEL_GeometryFactory.GisExportPointToWKB( this, ref _wkb );
    }

    /// <inheritdoc/>
    public override void ExportToGDO(
      ref Object _gdo
    )

    {
      DRAROVEL_GeometryFactory.GisExportPointToGDO( this, ref _gdo );
    }

    /// <inheritdoc/>
    public override void ExportToVAR(
      ref Object _var
    )

    {
      DRAROVEL_GeometryFactory.GisExportPointToVAR( this, ref _var );
    }

    /// <inheritdoc/>
    public override string ExportToJSON()
    {
      string Result = DRAROVEL_GeometryFactory.GisExportPointToJSON(this);

      return Result;
    }
    /// <inheritdoc/>
    public override void UpdatePoint(
      int _part,
      int _pos,
      DRAROVEL_Point _ptg
    )
    {
      // Mirrors AddPoint and overwrites the single vertex whatever _part and _pos are.
      if ( FShape3D )
        UpdatePoint3D( _part, _pos, __Global.GisPoint3DFrom2D( _ptg ) );
      else
      {
        makeEditable();
        DRAROVEL_Extent R;
        DRAROVEL_Point P = _ptg;
        if ( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
          Layer.Unproject_Ref( ref P );

        FPoints.WriteDouble(  0, P.X );
        FPoints.WriteDouble(  8, P.Y );

        R.XMin = P.X;
        R.XMax = P.X;
        R.YMin = P.Y;
        R.YMax = P.Y;

        // The layer extent is unioned with the new position only when unlocked.
        if ( ( FLock == DRAROVEL_Lock.None ) && ( Layer != null ) )
        {
          Layer.Extent = __Global.GisMaxExtent( Layer.Extent, R );
          UpdateIndex();
        }

        FIsEmpty = false;
        setModified(true);
      }
    }

    /// <inheritdoc/>
    public override void UpdatePoint3D(
      int _part,
      int _pos,
      DRAROVEL_Point3D _ptg
    )
    {
      // Uses the same buffer layout, unprojection and Z and M caching as AddPoint3D.
      if ( FShape3D )
      {
        makeEditable();
        DRAROVEL_Extent3D R;
        DRAROVEL_Point3D P = _ptg;
        if ( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) && ( Layer != null ) )
          Layer.Unproject3D_Ref( ref P );

        int offset = 8;

        FPoints.WriteDouble(  0, P.X );
        FPoints.WriteDouble(  offset, P.Y );
        if (FDimension == DRAROVEL_DimensionType.XYZ || FDimension == DRAROVEL_DimensionType.XYZM)
        {
          offset += 8;
          FPoints.WriteDouble(  offset, P.Z );
        }
        if (FDimension == DRAROVEL_DimensionType.XYM || FDimension == DRAROVEL_DimensionType.XYZM)
        {
          offset += 8;
          FPoints.WriteDouble(  offset, P.M );
        }

        R.XMin = P.X;
        R.XMax = P.X;
        R.YMin = P.Y;
        R.YMax = P.Y;
        R.ZMin = P.Z;
        R.ZMax = P.Z;
        R.MMin = P.M;
        R.MMax = P.M;

        FPointsZMin = P.Z;
        FPointsZMax = P.Z;

        // As in AddPoint3D, a NaN measure is cached as 0.
        if ( !LorlaRel.RTL.__Global.IsNan( P.M ) )
        {
          FPointsMMin = P.M;
          FPointsMMax = P.M;
        }
        else
        {
          FPointsMMin = 0;
          FPointsMMax = 0;
        }

        if ( ( FLock == DRAROVEL_Lock.None ) && ( Layer != null ) )
        {
          Layer.Extent3D = __Global.GisMaxExtent3D( Layer.Extent3D, R );
          UpdateIndex();
        }

        FIsEmpty = false;
        setModified(true);
      }
      else
        UpdatePoint( _part,_pos, __Global.GisPoint2DFrom3D( _ptg ) );
    }


    /// <inheritdoc/>
    public override DRAROVEL_Shape.MetaClass GetMetaClass()
    {
     // Returns the shared static MetaClass instance, not a new object.
     return DRAROVEL_ShapePoint.MetaClass.Instance;
    }

    /// <summary>
    /// MetaClass instance class.
    /// </summary>
    public new class MetaClass : DRAROVEL_Shape.MetaClass
    {
      /// <summary>
      /// Static MetaClass instance.
      /// </summary>
      public static readonly DRAROVEL_ShapePoint.MetaClass Instance =
        new DRAROVEL_ShapePoint.MetaClass() ;

      /// <inheritdoc/>
      protected internal MetaClass() { }
      /// <inheritdoc/>
      public override Type ActualType() { return typeof( DRAROVEL_ShapePoint     ) ; }
			/// <summary>
			/// The parameterless factory goes through the constructor chain with Unknown dimension,
			/// no layer and uid -1.
			/// </summary>
			public object @new()
			{
				return new DRAROVEL_ShapePoint() ;
			}
			public object @new(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, bool _mapped, long _uid, DRAROVEL_LayerVector _layer)
			{
				return new DRAROVEL_ShapePoint(_source, _ptr, _mapped, _uid, _layer) ;
			}
			/// <summary>
			/// The overrides let code that holds only the base MetaClass create a point shape with
			/// an explicit dimension.
			/// </summary>
			public override object @new(DRAROVEL_Shape _source, DRAROVEL_Bytes _ptr, bool _mapped, long _uid, DRAROVEL_LayerVector _layer, DRAROVEL_DimensionType _dim)
			{
				return new DRAROVEL_ShapePoint(_source, _ptr, _mapped, _uid, _layer, _dim) ;
			}
			public override object @new(DRAROVEL_DimensionType _dim)
			{
				return new DRAROVEL_ShapePoint(_dim) ;
			}
    };
  }
}
