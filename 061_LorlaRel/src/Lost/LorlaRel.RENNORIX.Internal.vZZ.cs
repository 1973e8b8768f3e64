using System;
using System.Drawing;

using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   Plane geometry of the editing tools (DRAROVEL_EditorToolAbstract and its tools, the
  ///   editor helper's snapping): lengths, directions, label places and the points that locked
  ///   lengths and angles give.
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

    /// <summary>
    ///   Middle of the segment between two map points (where the tools put their labels).
    /// </summary>
    internal static DRAROVEL_Point Gff( DRAROVEL_Point _ptA, DRAROVEL_Point _ptB )
    {
      return new DRAROVEL_Point( ( _ptA.X + _ptB.X ) / 2, ( _ptA.Y + _ptB.Y ) / 2 ) ;
    }

    /// <summary>
    ///   Screen rectangle of the size _size (a text extent) centred on _pt.
    /// </summary>
    internal static Rectangle Kfk( Point _pt, Point _size )
    {
      return new Rectangle( _pt.X - _size.X / 2, _pt.Y - _size.Y / 2, _size.X, _size.Y ) ;
    }

    /// <summary>
    ///   Direction in radians (from the X axis, -pi to pi) of the segment from _ptA to _ptB;
    ///   mfn with that angle goes from _ptA towards _ptB.
    /// </summary>
    internal static double pfZ( DRAROVEL_Point _ptA, DRAROVEL_Point _ptB, bool _clockwise )
    {
      return Math.Atan2( _ptB.Y - _ptA.Y, _ptB.X - _ptA.X ) ;
    }

    /// <summary>
    ///   Side of _ptC against the line from _ptA to _ptB: the cross product of (B - A) and
    ///   (C - A); positive on the left, negative on the right, 0 on the line.
    /// </summary>
    internal static double Ff0( DRAROVEL_Point _ptA, DRAROVEL_Point _ptB, DRAROVEL_Point _ptC )
    {
      return ( _ptB.X - _ptA.X ) * ( _ptC.Y - _ptA.Y ) -
             ( _ptB.Y - _ptA.Y ) * ( _ptC.X - _ptA.X ) ;
    }

    /// <summary>
    ///   Point at the distance of _ptC from _ptB, in the direction of the previous segment
    ///   (_ptA to _ptB) turned by _angle radians: the end of a segment drawn at an angle
    ///   relative to the one before.
    /// </summary>
    internal static DRAROVEL_Point pfF( DRAROVEL_Point _ptA, DRAROVEL_Point _ptB,
                                        DRAROVEL_Point _ptC, double _angle )
    {
      return mfn( _ptB, pfZ( _ptA, _ptB, true ) + _angle, MfY( _ptB, _ptC ) ) ;
    }

    /// <summary>
    ///   Centre of the circle through three points; false (and _center untouched) when the
    ///   points lie on one line.
    /// </summary>
    internal static bool afj( DRAROVEL_Point _ptA, DRAROVEL_Point _ptB, DRAROVEL_Point _ptC,
                              ref DRAROVEL_Point _center )
    {
      double d = 2 * ( _ptA.X * ( _ptB.Y - _ptC.Y ) +
                       _ptB.X * ( _ptC.Y - _ptA.Y ) +
                       _ptC.X * ( _ptA.Y - _ptB.Y ) ) ;
      if ( d == 0 )
        return false ;

      double a2 = _ptA.X * _ptA.X + _ptA.Y * _ptA.Y ;
      double b2 = _ptB.X * _ptB.X + _ptB.Y * _ptB.Y ;
      double c2 = _ptC.X * _ptC.X + _ptC.Y * _ptC.Y ;
      _center = new DRAROVEL_Point(
        ( a2 * ( _ptB.Y - _ptC.Y ) + b2 * ( _ptC.Y - _ptA.Y ) + c2 * ( _ptA.Y - _ptB.Y ) ) / d,
        ( a2 * ( _ptC.X - _ptB.X ) + b2 * ( _ptA.X - _ptC.X ) + c2 * ( _ptB.X - _ptA.X ) ) / d ) ;
      return true ;
    }

    /// <summary>
    ///   Crossing of the line through _ptA1 and _ptA2 with the line through _ptB1 and _ptB2;
    ///   false (and _res untouched) when the lines are parallel.
    /// </summary>
    internal static bool uf2( DRAROVEL_Point _ptA1, DRAROVEL_Point _ptA2,
                              DRAROVEL_Point _ptB1, DRAROVEL_Point _ptB2,
                              ref DRAROVEL_Point _res )
    {
      double ax = _ptA2.X - _ptA1.X ;
      double ay = _ptA2.Y - _ptA1.Y ;
      double bx = _ptB2.X - _ptB1.X ;
      double by = _ptB2.Y - _ptB1.Y ;
      double d  = ax * by - ay * bx ;
      if ( d == 0 )
        return false ;

      double t = ( ( _ptB1.X - _ptA1.X ) * by - ( _ptB1.Y - _ptA1.Y ) * bx ) / d ;
      _res = new DRAROVEL_Point( _ptA1.X + t * ax, _ptA1.Y + t * ay ) ;
      return true ;
    }

    /// <summary>
    ///   Label point of a relative angle for the previous point and a segment; lost.
    /// </summary>
    internal static DRAROVEL_Point Hfx( DRAROVEL_Point _ptPrev, DRAROVEL_Point _ptA, DRAROVEL_Point _ptB )
    {
      throw new EGIS_Exception( "The editing routine vZZ.Hfx is lost from this build", "vZZ.Hfx", 0 ) ;
    }
  }
}
