/*
 * Draws a hatch symbol as precomputed line segments, each with a base point and an optional dash
 * array. ParseLines stores the segment array, and Draw passes every entry to drawLine. drawLine
 * maps the points to screen pixels with the renderer's viewer and draws them relative to the given
 * origin. For dashed entries, UtHn fills a point list that is drawn pair by pair. nextDash and
 * addDashPoint work on a DashState to add interpolated points and cycle the dash index.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary> hatch line symbol. It is a implementation for draw method
    /// </summary>
    public partial class DRAROVEL_SymbolHatchLine : DRAROVEL_SymbolHatch
    {
        #region Private
        internal DRAROVEL_HatchLineDefinition[] Lines ;

        internal void drawLine( object _renderer,
                                int    _left,
                                int    _top,
                                DRAROVEL_Point _ptStart,
                                DRAROVEL_Point _ptEnd,
                                DRAROVEL_Point _Base,
                                float[] _PitchLen
                              )
        {
            // The pen is reset to a solid line in FColor2, at least 1 pixel wide, with an empty
            // dash array, so dashes come only from the point list.
            DRAROVEL_RendererAbstract rnd = _renderer as DRAROVEL_RendererAbstract;

            rnd.CanvasPen.Color = FColor2;
            rnd.CanvasPen.Style = DRAROVEL_PenStyle.Solid;
            rnd.CanvasPen.Width = LorlaRel.RTL.__Global.Max(1, activeOutlineWidth);
            rnd.CanvasPen.LineDash = new float[0];

            System.Drawing.Point _start = rnd.Viewer.MapToScreen( _ptStart) ;
            System.Drawing.Point _end = rnd.Viewer.MapToScreen( _ptEnd) ;

            // A null or empty dash array draws the whole segment as a single line.
            if ( _PitchLen != null && _PitchLen.Length> 0 ) {
              DRAROVEL_PointList ls = new DRAROVEL_PointList(true);

              try {
                UtHn(_PitchLen, _ptStart, _ptEnd, _Base, ls);

                // Points are used in pairs: the ++i inside and the i++ of the loop advance by two,
                // giving (0,1), (2,3) and so on. With 5 points, the last one is left unused.
                for(int i = 0; i < ls.Count-1; i++) {
                  _start = rnd.Viewer.MapToScreen( ls[i] );
                  _end = rnd.Viewer.MapToScreen( ls[++i] );

                  // Screen coordinates are shifted by _left and _top, the origin passed to Draw.
                  rnd.CanvasDrawLine( _start.X - _left, _start.Y - _top,
                                      _end.X - _left, _end.Y - _top
                                      );
                }
              }
              finally {
                object obj = ls;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
              }
            }
            else {
              rnd.CanvasDrawLine( _start.X - _left, _start.Y - _top,
                                  _end.X - _left, _end.Y - _top
                                  );
            }
        }

        #endregion Private

        protected internal override void doDestroy()
        {
          base.doDestroy();
        }

        /// <summary>
        /// Creates instance of DRAROVEL_SymbolHatchLine.
        /// </summary>
        /// <param name="_name">
        /// symbol name
        /// </param>
        public DRAROVEL_SymbolHatchLine( string _name )
            : base ( _name )
        {
          global::Internal.mbd.rbKt();

          FName = _name;

          FWidth = base.getRealSymWidth();
          FHeight = base.getRealSymHeight();
        }

        /// <summary>
        /// Draws hatch line symbol.
        /// </summary>
        /// <param name="_x">
        /// X position
        /// /// </param>
        /// <param name="_y">
        /// Y position
        /// </param>
        public override void Draw( int _x, int _y )
        {
            // A null Lines draws nothing.
            for( int i = 0; Lines != null && i < Lines.Length; i++ )
            {
              drawLine( FRenderer,
                        _x, _y,
                        Lines[i].Line.A,
                        Lines[i].Line.B,
                        Lines[i].Base,
                        Lines[i].Dash
                      );
            }
        }
        /// <summary>
        /// Parse symbol lines configuration.
        /// </summary>
        /// <param name="_lines">
        /// Array of DRAROVEL_HatchLineDefinition.
        /// </param>
        public void ParseLines(DRAROVEL_HatchLineDefinition[] _lines)
        {
            // Stores the array reference itself, so later changes to that array show up in Draw.
            Lines = _lines;
        }

        /// <summary>
        /// Cycles idx through 0 to vtc - 1; with vtc 3 the sequence is 0, 1, 2, 0.
        /// </summary>
        internal static void nextDash( ref DashState _state )
        {
            _state.idx = _state.idx + 1;
            if ( _state.idx > _state.vtc - 1 )
              _state.idx = 0;
        }

        /// <summary>
        /// Adds the point at fraction dcur / dlen along (dx, dy) from _pt1, then moves to the next
        /// dash. For example, _pt1 (0,0), dx 10, dy 0, dlen 10 and dcur 4 give (4,0).
        /// </summary>
        internal static void addDashPoint( ref DashState _state )
        {
            DRAROVEL_Point pt;
            pt.X = _state._pt1.X + _state.dx * _state.dcur / _state.dlen;
            pt.Y = _state._pt1.Y + _state.dy * _state.dcur / _state.dlen;
            _state._dashPts.Add( pt );
            nextDash( ref _state );
        }

        internal struct DashState {
            public int idx;
            public int vtc;
            public DRAROVEL_Point _pt1;
            public double dx;
            public double dcur;
            public double dlen;
            public double dy;
            public DRAROVEL_PointList _dashPts;
        }
    }
}
