using System;
using System.Drawing;

using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   Plane geometry of the editing tools (DRAROVEL_EditorToolAbstract.applyLockedParams):
  ///   length and direction of the segment being drawn, and the point a locked length and
  ///   angle give.
  /// </summary>
  internal static class vZZ
  {
    /// <summary>
    ///   Distance between two map points.
    /// </summary>
    internal static double MfY( DRAROVEL_Point _ptA, DRAROVEL_Point _ptB )
    {
      double dx = _ptB.X - _ptA.X ;
      double dy = _ptB.Y - _ptA.Y ;
      return Math.Sqrt( dx * dx + dy * dy ) ;
    }

    /// <summary>
    ///   Angle in radians (0 to pi) between the X axis and the segment from _ptA to _ptB. The
    ///   caller gives it the sign: positive when _clockwise (_ptB above _ptA), negative else;
    ///   with that sign mfn gives _ptB back.
    /// </summary>
    internal static double ffh( DRAROVEL_Point _ptA, DRAROVEL_Point _ptB, bool _clockwise )
    {
      return Math.Abs( Math.Atan2( _ptB.Y - _ptA.Y, _ptB.X - _ptA.X ) ) ;
    }

    /// <summary>
    ///   Point at the distance _distance from _pt in the direction _angle (radians from the X
    ///   axis).
    /// </summary>
    internal static DRAROVEL_Point mfn( DRAROVEL_Point _pt, double _angle, double _distance )
    {
      return new DRAROVEL_Point( _pt.X + _distance * Math.Cos( _angle ),
                                 _pt.Y + _distance * Math.Sin( _angle ) ) ;
    }

    /// <summary>
    ///   Distance in pixels between two screen points, rounded.
    /// </summary>
    internal static int YfC( Point _ptA, Point _ptB )
    {
      double dx = _ptB.X - _ptA.X ;
      double dy = _ptB.Y - _ptA.Y ;
      return (int)Math.Round( Math.Sqrt( dx * dx + dy * dy ) ) ;
    }
  }
}
