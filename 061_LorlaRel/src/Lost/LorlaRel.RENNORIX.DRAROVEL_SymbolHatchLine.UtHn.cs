using System;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Lost part of DRAROVEL_SymbolHatchLine, written from its caller (drawLine) and from the dash
  /// helpers beside it (DashState, addDashPoint, nextDash).
  /// </summary>
  public partial class DRAROVEL_SymbolHatchLine
  {
    /// <summary>
    /// Cuts the line from _ptStart to _ptEnd into dashes and adds them to _dashPts as pairs of
    /// points (start and end of each drawn dash), which drawLine draws pair by pair. The pattern
    /// _pitch repeats along the line and starts at _base: a positive length draws, a negative one
    /// leaves a gap, and a zero length draws a dot. A pattern of total length zero draws the whole
    /// line.
    /// </summary>
    /// <param name="_pitch">dash lengths in map units</param>
    /// <param name="_ptStart">start of the line</param>
    /// <param name="_ptEnd">end of the line</param>
    /// <param name="_base">point of the line where the pattern starts</param>
    /// <param name="_dashPts">list that receives the dash ends</param>
    internal static void UtHn( float[]            _pitch,
                               DRAROVEL_Point     _ptStart,
                               DRAROVEL_Point     _ptEnd,
                               DRAROVEL_Point     _base,
                               DRAROVEL_PointList _dashPts
                             )
    {
      DashState state = new DashState() ;
      state.vtc      = _pitch.Length ;
      state._pt1     = _ptStart ;
      state.dx       = _ptEnd.X - _ptStart.X ;
      state.dy       = _ptEnd.Y - _ptStart.Y ;
      state.dlen     = Math.Sqrt( state.dx * state.dx + state.dy * state.dy ) ;
      state._dashPts = _dashPts ;

      // A line of no length has no dashes; addDashPoint would divide by its length.
      if ( state.dlen == 0 )
        return ;

      double plen = 0 ;
      for ( int i = 0; i < _pitch.Length; i++ )
        plen = plen + Math.Abs( _pitch[i] ) ;

      if ( plen == 0 )
      {
        _dashPts.Add( _ptStart ) ;
        _dashPts.Add( _ptEnd ) ;
        return ;
      }

      // Distance of the start from the base point along the line, folded into one pattern length:
      // the place in the pattern where the line starts.
      double t     = ( ( _ptStart.X - _base.X ) * state.dx +
                       ( _ptStart.Y - _base.Y ) * state.dy ) / state.dlen ;
      double phase = t - Math.Floor( t / plen ) * plen ;

      state.idx = 0 ;
      double acc = Math.Abs( _pitch[0] ) ;
      while ( acc <= phase )
      {
        nextDash( ref state ) ;
        acc = acc + Math.Abs( _pitch[state.idx] ) ;
      }

      bool   down = _pitch[state.idx] >= 0 ;
      double rest = acc - phase ;
      state.dcur = 0 ;
      if ( down )
        _dashPts.Add( _ptStart ) ;

      for ( ; ; )
      {
        state.dcur = state.dcur + rest ;
        if ( state.dcur >= state.dlen )
        {
          // The line ends inside a dash: the dash is closed at the end of the line.
          if ( down )
            _dashPts.Add( _ptEnd ) ;
          break ;
        }

        int  next      = state.idx + 1 > state.vtc - 1 ? 0 : state.idx + 1 ;
        bool next_down = _pitch[next] >= 0 ;
        // A point is added only where the pen goes down or up, so the points stay in pairs.
        if ( next_down != down )
          addDashPoint( ref state ) ;
        else
          nextDash( ref state ) ;

        down = next_down ;
        rest = Math.Abs( _pitch[state.idx] ) ;
      }
    }
  }
}
