// Routines the graticule helper (DRAROVEL_GraticuleHelper) calls on __Global.
//
// The table of grid steps that snapStep rounds to (xOE, at least 34 entries in degrees) is lost
// from the tree and is not rebuilt here: reading it raises the kernel's own error, so a grid
// whose Step is a line count (negative) is refused; a Step given as an angle draws without it.
namespace LorlaRel.RENNORIX
{
  using System;

  public static partial class __Global
  {
    /// <summary>
    /// Message of the error raised where the graticule step table would be read.
    /// </summary>
    internal const string GRATICULE_STEPS_MISSING =
      "The graticule step table is not available in this build";

    /// <summary>
    /// Table of grid steps (degrees) that a counted step is rounded to; lost, raises.
    /// </summary>
    internal static double[] xOE
    {
      get
      {
        throw new EGIS_Exception( GRATICULE_STEPS_MISSING, "", 0 ) ;
      }
    }

    /// <summary>
    /// Point where the segment between _pt and _ptPrev crosses the border of _extent, one of the
    /// two points lying inside the extent and the other outside. The coordinate of the border
    /// that is crossed is set exactly, so callers can test which border it lies on.
    /// </summary>
    /// <param name="_extent">extent whose border is crossed</param>
    /// <param name="_pt">current point of the line</param>
    /// <param name="_ptPrev">previous point of the line</param>
    /// <returns>crossing point on the border</returns>
    internal static DRAROVEL_Point Hpa(
      DRAROVEL_Extent _extent,
      DRAROVEL_Point  _pt,
      DRAROVEL_Point  _ptPrev
    )
    {
      DRAROVEL_Point inner ;
      DRAROVEL_Point outer ;
      DRAROVEL_Point result ;
      double t ;
      double tt ;
      int    edge ;

      if ( GisIsPointInsideExtent( _pt, _extent ) ) {
        inner = _pt ;
        outer = _ptPrev ;
      }
      else {
        inner = _ptPrev ;
        outer = _pt ;
      }

      // Walk from the inside point toward the outside one and stop at the first border met.
      t = 1 ;
      edge = -1 ;
      if ( outer.X < _extent.XMin ) {
        tt = ( _extent.XMin - inner.X ) / ( outer.X - inner.X ) ;
        if ( tt < t ) { t = tt ; edge = 0 ; }
      }
      if ( outer.X > _extent.XMax ) {
        tt = ( _extent.XMax - inner.X ) / ( outer.X - inner.X ) ;
        if ( tt < t ) { t = tt ; edge = 1 ; }
      }
      if ( outer.Y < _extent.YMin ) {
        tt = ( _extent.YMin - inner.Y ) / ( outer.Y - inner.Y ) ;
        if ( tt < t ) { t = tt ; edge = 2 ; }
      }
      if ( outer.Y > _extent.YMax ) {
        tt = ( _extent.YMax - inner.Y ) / ( outer.Y - inner.Y ) ;
        if ( tt < t ) { t = tt ; edge = 3 ; }
      }

      result = GisPoint( inner.X + t * ( outer.X - inner.X ),
                         inner.Y + t * ( outer.Y - inner.Y )
                       ) ;
      switch ( edge ) {
        case 0 : result.X = _extent.XMin ; break ;
        case 1 : result.X = _extent.XMax ; break ;
        case 2 : result.Y = _extent.YMin ; break ;
        case 3 : result.Y = _extent.YMax ; break ;
      }
      return result ;
    }
  }
}
