using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  public abstract partial class DRAROVEL_Shape
  {
    /// <summary>
    ///   Before a change of the points: the shape must be editable; a mapped shape takes private
    ///   copies of its buffers, and every buffer gets room for one more element.
    /// </summary>
    internal void Modify()
    {
      checkEditable() ;
      makeEditable() ;
    }

    /// <summary>
    ///   After a change of the points: the shape (and its layer) are flagged as modified.
    /// </summary>
    /// <param name="_geometryChanged">true when the geometry itself changed</param>
    internal void completeChange( bool _geometryChanged )
    {
      setModified( _geometryChanged ) ;
    }

    /// <summary>
    ///   Ellipsoid of the layer's coordinate system, or null when the layer has no projected or
    ///   geographic system (then the CS distances are plain planar ones).
    /// </summary>
    private DRAROVEL_CSEllipsoid ellipsoidCS()
    {
      if ( Layer == null )
        return null ;
      DRAROVEL_CSCoordinateSystem cs = Layer.CS ;
      if ( cs is DRAROVEL_CSProjectedCoordinateSystem )
        return ( cs as DRAROVEL_CSProjectedCoordinateSystem ).Geocs.Datum.Ellipsoid ;
      if ( cs is DRAROVEL_CSGeographicCoordinateSystem )
        return ( cs as DRAROVEL_CSGeographicCoordinateSystem ).Datum.Ellipsoid ;
      return null ;
    }

    /// <summary>
    ///   A point as GetPoint gives it (projected, or raw under a Projection lock) to the space of
    ///   the CS distances: WGS 84 longitude and latitude in radians; unchanged where the layer has
    ///   no projected or geographic system.
    /// </summary>
    internal DRAROVEL_Point projectToCS( DRAROVEL_Point _ptg )
    {
      if ( ellipsoidCS() == null )
        return _ptg ;
      DRAROVEL_Point pt = _ptg ;
      if ( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) )
        Layer.Unproject_Ref( ref pt ) ;
      return Layer.CS.ToWGS( pt ) ;
    }

    /// <summary>
    ///   Reverse of projectToCS: back to the space of GetPoint.
    /// </summary>
    internal DRAROVEL_Point projectFromCS( DRAROVEL_Point _ptg )
    {
      if ( ellipsoidCS() == null )
        return _ptg ;
      DRAROVEL_Point pt = Layer.CS.FromWGS( _ptg ) ;
      if ( __Global.GisLockLessThan( FLock, DRAROVEL_Lock.Projection ) )
        Layer.Project_Ref( ref pt ) ;
      return pt ;
    }

    /// <summary>
    ///   Distance of two points given by projectToCS: on the ellipsoid, in metres.
    /// </summary>
    internal double pointDistanceCS( DRAROVEL_Point _ptg_a, DRAROVEL_Point _ptg_b )
    {
      DRAROVEL_CSEllipsoid ell = ellipsoidCS() ;
      if ( ell == null )
        return __Global.GisPoint2Point( _ptg_a, _ptg_b ) ;
      return ell.Distance( _ptg_a, _ptg_b ) ;
    }

    /// <summary>
    ///   Fast estimate of pointDistanceCS (equirectangular on a sphere of the semi-major axis),
    ///   good for ranking near points.
    /// </summary>
    internal double approxDistanceCS( DRAROVEL_Point _ptg_a, DRAROVEL_Point _ptg_b )
    {
      DRAROVEL_CSEllipsoid ell = ellipsoidCS() ;
      if ( ell == null )
        return __Global.GisPoint2Point( _ptg_a, _ptg_b ) ;
      double dlon = _ptg_b.X - _ptg_a.X ;
      if ( dlon >  Math.PI ) dlon -= 2 * Math.PI ;
      if ( dlon < -Math.PI ) dlon += 2 * Math.PI ;
      double dx = dlon * Math.Cos( 0.5 * ( _ptg_a.Y + _ptg_b.Y ) ) ;
      double dy = _ptg_b.Y - _ptg_a.Y ;
      return ell.SemiMajor * Math.Sqrt( dx * dx + dy * dy ) ;
    }

    /// <summary>
    ///   Distance of a point from the segment _ptg_1-_ptg_2 (all given by projectToCS), with the
    ///   nearest point of the segment in _proj. The nearest point is found in a plane tangent at
    ///   _ptg; the distance to it is then measured by pointDistanceCS. With _line true the whole
    ///   line through both points is taken instead of the segment.
    /// </summary>
    internal double lineDistanceCS( DRAROVEL_Point _ptg, DRAROVEL_Point _ptg_1, DRAROVEL_Point _ptg_2,
                                    bool _line, out DRAROVEL_Point _proj )
    {
      double kx = ellipsoidCS() == null ? 1.0 : Math.Cos( _ptg.Y ) ;
      double x1 = dxCS( _ptg, _ptg_1 ) * kx, y1 = _ptg_1.Y - _ptg.Y ;
      double x2 = dxCS( _ptg, _ptg_2 ) * kx, y2 = _ptg_2.Y - _ptg.Y ;
      double vx = x2 - x1, vy = y2 - y1 ;
      double len2 = vx * vx + vy * vy ;
      double t = 0 ;
      if ( len2 > 0 )
        t = -( x1 * vx + y1 * vy ) / len2 ;
      if ( !_line )
      {
        if ( t < 0 ) t = 0 ;
        if ( t > 1 ) t = 1 ;
      }
      // The longitude runs the short way round, also across the antimeridian.
      _proj = new DRAROVEL_Point() ;
      _proj.X = _ptg_1.X + t * dxCS( _ptg_1, _ptg_2 ) ;
      _proj.Y = _ptg_1.Y + t * ( _ptg_2.Y - _ptg_1.Y ) ;
      if ( ellipsoidCS() != null )
      {
        if ( _proj.X >  Math.PI ) _proj.X -= 2 * Math.PI ;
        if ( _proj.X < -Math.PI ) _proj.X += 2 * Math.PI ;
      }
      return pointDistanceCS( _ptg, _proj ) ;
    }

    /// <summary>
    ///   Longitude (or x) difference _ptg_b - _ptg_a, the short way round in geographic space.
    /// </summary>
    private double dxCS( DRAROVEL_Point _ptg_a, DRAROVEL_Point _ptg_b )
    {
      double d = _ptg_b.X - _ptg_a.X ;
      if ( ellipsoidCS() != null )
      {
        if ( d >  Math.PI ) d -= 2 * Math.PI ;
        if ( d < -Math.PI ) d += 2 * Math.PI ;
      }
      return d ;
    }

    /// <summary>
    ///   A point as GetPoint gives it to the space of the CS distances (as projectToCS), for
    ///   Distance2Point3DCS.
    /// </summary>
    internal DRAROVEL_Point projPoint2MeterDistortion( DRAROVEL_Point _ptg )
    {
      return projectToCS( _ptg ) ;
    }

    /// <summary>
    ///   Straight distance in metres through space of two points given by
    ///   projPoint2MeterDistortion, both placed on the ellipsoid (earth-centred coordinates). It
    ///   grows with the distance on the ellipsoid, so it ranks pairs of points as that does, at a
    ///   lower cost. Planar distance where the layer has no projected or geographic system.
    /// </summary>
    internal double Distance2Point3DCS( DRAROVEL_Point _ptg_a, DRAROVEL_Point _ptg_b )
    {
      DRAROVEL_CSEllipsoid ell = ellipsoidCS() ;
      if ( ell == null )
        return __Global.GisPoint2Point( _ptg_a, _ptg_b ) ;
      DRAROVEL_Point3D a = new DRAROVEL_Point3D() ;
      DRAROVEL_Point3D b = new DRAROVEL_Point3D() ;
      a.X = _ptg_a.X ; a.Y = _ptg_a.Y ;
      b.X = _ptg_b.X ; b.Y = _ptg_b.Y ;
      ell.ToGeocentric_Ref( ref a ) ;
      ell.ToGeocentric_Ref( ref b ) ;
      double dx = b.X - a.X ;
      double dy = b.Y - a.Y ;
      double dz = b.Z - a.Z ;
      return Math.Sqrt( dx * dx + dy * dy + dz * dz ) ;
    }
  }
}
