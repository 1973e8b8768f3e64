// The DXF reader's bulge arc (Internal.UKW.WVIT) is lost from the tree; it is written here from
// its one caller, DRAROVEL_LayerDXF.addBulge, which hands the result to addArcSegments.
namespace LorlaRel.RENNORIX.Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// Arc of a DXF polyline segment with a bulge.
  /// </summary>
  internal static class UKW
  {
    /// <summary>
    /// Works out the circular arc from _ptg1 to _ptg2 whose bulge (tangent of a quarter of the
    /// included angle, positive for counter-clockwise) is held in _ptg1.M. The angles follow
    /// addArcSegments, which draws Y downwards from the angle: a point at angle a lies at
    /// (cos a, -sin a) from the centre. Radius2 equals radius and rotation is 0.
    /// </summary>
    /// <param name="_shape">shape being read (not changed)</param>
    /// <param name="_ptg1">segment start; M holds the bulge</param>
    /// <param name="_ptg2">segment end</param>
    /// <param name="_center">arc centre, Z of _ptg1</param>
    /// <param name="_radius">radius</param>
    /// <param name="_radius2">second radius (the same)</param>
    /// <param name="_start">start angle</param>
    /// <param name="_end">end angle</param>
    /// <param name="_rotation">rotation (0)</param>
    /// <returns>false for a zero bulge or a zero-length segment</returns>
    internal static bool WVIT( DRAROVEL_Shape _shape, DRAROVEL_Point3D _ptg1, DRAROVEL_Point3D _ptg2,
                               ref DRAROVEL_Point3D _center, ref double _radius, ref double _radius2,
                               ref double _start, ref double _end, ref double _rotation )
    {
      double bulge = _ptg1.M ;
      double dx = _ptg2.X - _ptg1.X ;
      double dy = _ptg2.Y - _ptg1.Y ;
      double chord = Math.Sqrt( dx * dx + dy * dy ) ;

      if ( ( bulge == 0 ) || ( chord == 0 ) )
        return false ;

      // included angle; the centre lies left of the chord for a positive bulge
      double angle = 4 * Math.Atan( Math.Abs( bulge ) ) ;
      double dist  = ( chord / 2 ) * ( 1 - bulge * bulge ) / ( 2 * bulge ) ;

      _center.X = ( _ptg1.X + _ptg2.X ) / 2 - dy / chord * dist ;
      _center.Y = ( _ptg1.Y + _ptg2.Y ) / 2 + dx / chord * dist ;
      _center.Z = _ptg1.Z ;
      _center.M = 0 ;

      _radius   = chord / ( 2 * Math.Sin( angle / 2 ) ) ;
      _radius2  = _radius ;
      _rotation = 0 ;

      _start = -Math.Atan2( _ptg1.Y - _center.Y, _ptg1.X - _center.X ) ;
      if ( bulge > 0 )
        _end = _start - angle ;
      else
        _end = _start + angle ;

      return true ;
    }
  }
}
