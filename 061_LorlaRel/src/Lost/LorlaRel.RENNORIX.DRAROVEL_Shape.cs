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
    ///   Drops data derived from the shape after a change (_geometry: the points changed too).
    ///   This shape derives nothing ahead of use: extents, projected extent, centroid and lengths
    ///   are worked out from the buffers on each read, so there is nothing to drop.
    /// </summary>
    internal void InvalidateCachedData( bool _geometry )
    {
    }

    /// <summary>
    ///   Makes the points readable before they are walked. The points of this shape stand in its
    ///   own buffers (or the mapped bytes it was made from) from creation on, so they are always
    ///   there; an empty shape has none to read.
    /// </summary>
    internal void EnsureGeometry()
    {
    }

    /// <summary>
    ///   A point as GetPoint gives it to WGS 84 longitude and latitude in radians
    ///   (convertToWGS), for Distance2Point3DCS.
    /// </summary>
    internal DRAROVEL_Point projPoint2MeterDistortion( DRAROVEL_Point _ptg )
    {
      return convertToWGS( _ptg ) ;
    }

    /// <summary>
    ///   Straight distance in metres through space of two points given by
    ///   projPoint2MeterDistortion, both placed on the WGS 84 ellipsoid (earth-centred
    ///   coordinates). It grows with the distance on the ellipsoid, so it ranks pairs of points
    ///   as geodesicDistance does, at a lower cost.
    /// </summary>
    internal double Distance2Point3DCS( DRAROVEL_Point _ptg_a, DRAROVEL_Point _ptg_b )
    {
      // EPSG 7030 is the WGS 84 ellipsoid.
      DRAROVEL_CSEllipsoid ell = __Global.CSEllipsoidList().ByEPSG( 7030 ) ;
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
