/*
 * Parses a hatch description into one or more families of parallel lines and draws each family,
 * optionally dashed. It also renders polylines either as dashed strokes or as repeated marker
 * symbols, and reads and writes a brush-and-pen style record. DRAROVEL_SymbolHatch fills hpattern
 * once, from its constructor through fromString, and Draw then calls drawPattern once per entry on
 * the symbol's renderer. DrawLine picks one of three routes by symbol type; the dashed route walks
 * the polyline with a shared T_dashState cursor that nextSegment advances and addPoint fills.
 * TStyleRecord.Write emits fields in the order and with the style codes that Read expects.
 */
using System;
using System.Drawing;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// HatchPattern definition.
	/// </summary>
	public class DRAROVEL_SymbolHatch : DRAROVEL_SymbolAbstract
	{
		#region Structure

		/// <summary>
		/// Holds one entry per ';'-separated item of the description. It is null after a parse
		/// failure, and Draw then draws nothing.
		/// </summary>
		internal DRAROVEL_HatchDefinition[] hpattern = null;

		#endregion Structure

		#region .ctor
		#endregion .ctor

		#region ProtectedProperties

		/// <summary>
		///  Get symbol size multiplier in scale factor
		/// </summary>
		protected internal override int getSymSize( )
		{
			int res;
			res = (int)( LorlaRel.RTL.__Global.RoundS( FScale ) );
			return res;
		}

		/// <summary>
		/// Width is fixed at 10 and height, below, at 1, whatever the pattern. The constructor
		/// stores both in FWidth and FHeight.
		/// </summary>
		protected internal override int getRealSymWidth( )
		{
			int res;
			res = 10;
			return res;
		}

		protected internal override int getRealSymHeight( )
		{
			int res;
			res = 1;
			return res;
		}

		#endregion ProtectedProperties

		#region ProtectedMethods

		/// <summary>
		/// Each ';'-separated item is split on ',' into angle, base X and Y, offset X and Y, then
		/// any number of dash lengths. For "45,0,0,0,10,5,-5" the entry gets Angle 45, Base (0,0),
		/// Offset (0,10) and Dash {5,-5}. Missing trailing fields leave those members untouched:
		/// with only two fields Base is skipped, because it needs three.
		/// </summary>
		internal void fromString( string _str )
		{

			// Null or empty input leaves hpattern as it was, which is null for a new instance.
			if ( ( _str == null ) || ( _str.Length == 0 ))
				return;

			try
			{
				int i;
				int j;
				int cnt;
				int len;
				string[] str;
				string item;
				string[] str2;

				str = _str.Split( ';' );

				cnt = ( str == null ) ? 0 : ((Array)str).Length;

				// The array is sized to the raw item count. Blank and '#' items therefore keep
				// their slot with default values instead of shifting later entries down.
				Array.Resize(ref hpattern, cnt ) ;

				if ( str != null ){
					for ( i = 0; i < str.Length; i++ )
					{
						item = LorlaRel.RTL.__Global.Trim( str[ i ] );
						// Items that are blank after trimming, or that start with '#', are
						// skipped.
						if ( item == "" ) continue;
						if ( item[ 0 ] == '#' ) continue;
						
						str2 = item.Split( ',' ); 
						len = ( str2 == null ) ? 0 : ((Array)str2).Length;

						if ( len > 0 ) hpattern[ i ].Angle = LorlaRel.RTL.__Global.DotStrToFloat( str2[ 0 ] );
						if ( len > 2 )	hpattern[ i ].Base = LorlaRel.RTL.__Global.PointF(
												(float)LorlaRel.RTL.__Global.DotStrToFloat( str2[ 1 ] ), 
												(float)LorlaRel.RTL.__Global.DotStrToFloat( str2[ 2 ] ) );
						if ( len > 4 ) hpattern[ i ].Offset = LorlaRel.RTL.__Global.PointF(
												(float)LorlaRel.RTL.__Global.DotStrToFloat( str2[ 3 ] ), 
												(float)LorlaRel.RTL.__Global.DotStrToFloat( str2[ 4 ] ) );

						// Fields from index 5 onward are dash lengths, and Dash is resized to
						// exactly that count; seven fields give two.
						j = 5;
						int k = 0;
						if ( len - j > 0 )
						{
							cnt = len - j ;
							Array.Resize(ref hpattern[ i ].Dash, cnt ) ;
							for ( ; j < len; j++ )
							{
								hpattern[ i ].Dash[ k ] = (float)LorlaRel.RTL.__Global.DotStrToFloat( str2[ j ] );
								k++;
							}
						}
					}
				}
			}
			catch ( Exception )
			{
				// Any exception during parsing discards every entry, not just the faulty item.
				hpattern = null;
			}

		}

		/// <summary>
		/// Draws one hatch family. It places 512 anchors spaced by the rotated offset, and from
		/// each anchor draws one segment 4096 units forward and another 4096 units backward along
		/// the hatch direction. _angle is in degrees, while _base, _offset and _dash are multiplied
		/// by _scale. The pen's colour, style, width and dash are overwritten and left set on
		/// return.
		/// </summary>
		internal void drawPattern( object _renderer, RectangleF _rect, double _angle, double _scale, PointF _base, PointF _offset, float[] _dash )
		{
			int i;
			int len;
			DRAROVEL_RendererAbstract s = _renderer as DRAROVEL_RendererAbstract;
			s.CanvasPen.Color = FColor2;
			s.CanvasPen.Style  = DRAROVEL_PenStyle.Solid;
			s.CanvasPen.Width  = Math.Max( 1, activeOutlineWidth );

			double cosa, sina;
			double cosa2, sina2;

			double x, y, dx, dy;

			int size = 256;

			// Dividing by -180 converts degrees to radians with the sign flipped, matching the
			// negated base Y below. At 90 degrees cosa is 0 and sina is -1, so the segments run
			// straight along -Y.
			cosa  = LorlaRel.RTL.__Global.Cos( _angle * Math.PI / -180.0 );
			sina  = LorlaRel.RTL.__Global.Sin( _angle * Math.PI / -180.0 );
			cosa2 = cosa * 4096;
			sina2 = sina * 4096;

			x = _base.X * _scale;
			y = -_base.Y * _scale;
			dx = (_offset.X * cosa - _offset.Y * sina) * _scale;
			dy = (_offset.X * sina + _offset.Y * cosa) * _scale;

			// A zero step would stack all 512 lines on one spot, so nothing is drawn.
			if ((dx == 0) && (dy == 0)) return;

			// Dash lengths are scaled like the geometry. A null or empty dash list gives solid
			// lines through an empty LineDash.
			if ( _dash != null )
			{
				len = _dash.Length;

				if ( len > 0 )
				{
					s.CanvasPen.LineDash = new float[0];
					Array.Resize(ref s.CanvasPen.LineDash, len );
					for ( i = 0; i < len ; i ++ )
						s.CanvasPen.LineDash[i] = (float)( _dash[i] * _scale );
				}
				else
				{
					s.CanvasPen.LineDash = new float[0];
				}
			}
			else
			{
				len = 0;
				s.CanvasPen.LineDash = new float[0];
			}

			// i runs from -256 to 255, so the anchors extend both ways from the base point.
			for ( i = -size; i < size ; i ++ )
			{
				double tx1 = x + dx * i;
				double ty1 = y + dy * i;
				double tx2 = tx1 + cosa2;
				double ty2 = ty1 + sina2;

				s.CanvasDrawLine(
					(int)LorlaRel.RTL.__Global.RoundS(tx1),
					(int)LorlaRel.RTL.__Global.RoundS(ty1),
					(int)LorlaRel.RTL.__Global.RoundS(tx2),
					(int)LorlaRel.RTL.__Global.RoundS(ty2)
				);
			}

			// The backward segments are drawn outward from the same anchors with the dash list in
			// reverse order, so the sequence reads mirrored about each anchor.
			if ( len > 0 )
			{
					s.CanvasPen.LineDash = new float[0];
					Array.Resize(ref s.CanvasPen.LineDash, len );
					for ( i = len - 1; i >= 0 ; i -- )
						s.CanvasPen.LineDash[len - i - 1] = (float)( _dash[i] * _scale );
			}

			for ( i = -size; i < size ; i ++ )
			{
				double tx1 = x + dx * i;
				double ty1 = y + dy * i;
				double tx2 = tx1 - cosa2;
				double ty2 = ty1 - sina2;

				s.CanvasDrawLine(
					(int)LorlaRel.RTL.__Global.RoundS(tx1),
					(int)LorlaRel.RTL.__Global.RoundS(ty1),
					(int)LorlaRel.RTL.__Global.RoundS(tx2),
					(int)LorlaRel.RTL.__Global.RoundS(ty2)
				);
			}
		}

		/// <summary>
		/// Destroy the instance.
		/// </summary>
		protected internal override void doDestroy()
		{
			base.doDestroy();
		}
		#endregion ProtectedMethods

		#region Constructors

		/// <summary>
		/// Creates a HatchPattern object.
		/// </summary>
		/// <param name="_name">resource string</param>
		public DRAROVEL_SymbolHatch( string _name )
			:
			base( _name )
		{
			// The first six characters of _name are dropped, and the rest is the description
			// parsed by fromString.
			path = _name.Substring(6);

			FWidth = getRealSymWidth();
			FHeight = getRealSymHeight();

			fromString( path );
		}
		#endregion Constructors

		#region Methods

		/// <inheritdoc/>
		public override void Draw(int _x, int _y)
		{
			int i;
			// The entry's own angle in degrees is added to FAngle, which is converted from radians
			// first.
			for ( i = 0; i <= ( hpattern == null ? 0 : ((Array)hpattern).Length ) - 1; i ++ )
				drawPattern( FRenderer, LorlaRel.RTL.__Global.RectF( 0, 0, _x, _y ), hpattern[i].Angle + LorlaRel.RTL.__Global.RadToDeg(FAngle), FScale, hpattern[i].Base, hpattern[i].Offset, hpattern[i].Dash  );
			
		}

		#endregion Methods
	}

	/// <summary>
	/// Line symbolization class methods
	/// </summary>
	public class DRAROVEL_SymbolLineHelper
	{
		#region .ctor
		#endregion .ctor

		/// <summary>
		/// Holds a candidate marker position (x, y), the canvas rectangle, and the symbol whose
		/// Size widens that rectangle for the visibility test.
		/// </summary>
		internal struct T_markerPoint
		{
			public float x;
			public Rectangle rct;
			public DRAROVEL_SymbolAbstract _sym;
			public float y;
		}

		/// <summary>
		/// Cursor for walking a polyline in fixed-length steps. pt1 is the current position and
		/// last_pos is the index of the source vertex at or before it. buf, with count cnt, holds
		/// the points of the piece just cut, and size is the highest index buf can hold (Length −
		/// 1, so -1 while buf is null).
		/// </summary>
		internal struct T_dashState
		{
			public int cnt;
			public int size;
			public PointF[] buf;
			public DRAROVEL_Point pt1;
			public int last_pos;
			public int _cnt;
			public DRAROVEL_Point pt2;
			public PointF[] _drawbuf;
		}

		//------------------------------------------------------------
		internal static bool linePointInRect( ref T_markerPoint _state )
		{
			// A point counts as visible while it lies within one symbol Size outside the rectangle
			// on every side, so markers overhanging the edge are still drawn.
			if ( _state.x < _state.rct.Left - _state._sym.Size )
				return false;
			if ( _state.x > _state.rct.Right + _state._sym.Size )
				return false;
			if ( _state.y < _state.rct.Top - _state._sym.Size )
				return false;
			if ( _state.y > _state.rct.Bottom + _state._sym.Size )
				return false;
			return true;
		}

		//------------------------------------------------------------
		internal static void addPoint( ref T_dashState _state )
		{
			// buf grows by one element whenever it is full, which keeps size equal to Length − 1.
			// Starting from size -1, the first call creates a one-element array.
			if ( _state.cnt > _state.size )
			{
				_state.size = _state.size + 1;
				Array.Resize( ref _state.buf, _state.size + 1 );
			}
			_state.buf[_state.cnt] = LorlaRel.RTL.__Global.PointF(
										LorlaRel.RTL.__Global.RoundS( _state.pt1.X ),
										LorlaRel.RTL.__Global.RoundS( _state.pt1.Y ) );
			_state.cnt = _state.cnt + 1;
		}

		//------------------------------------------------------------
		internal static bool nextSegment( ref T_dashState _state, int _length )
		{
			float dist;
			float rest = _length;

			// Each call starts a fresh piece at the current position, so consecutive pieces share
			// their boundary point.
			_state.cnt = 0;
			addPoint( ref _state );

			while ( _state.last_pos < _state._cnt - 1 )
			{
				_state.pt2 = __Global.GisPoint( _state._drawbuf[_state.last_pos + 1].X, _state._drawbuf[_state.last_pos + 1].Y );
				dist = (float)LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( _state.pt1.X - _state.pt2.X ) +
														 LorlaRel.RTL.__Global.Sqr( _state.pt1.Y - _state.pt2.Y ) );
				// The remaining length ends inside this edge, so pt1 moves to the interpolated
				// point and last_pos stays put; the next call resumes mid-edge. For example, pt1
				// (0,0), next vertex (10,0) and length 4 leave pt1 at (4,0) and buf holding
				// (0,0),(4,0). The division runs only when dist exceeds rest.
				if ( rest < dist )
				{
					_state.pt1.X = rest / dist * ( _state.pt2.X - _state.pt1.X ) + _state.pt1.X;
					_state.pt1.Y = rest / dist * ( _state.pt2.Y - _state.pt1.Y ) + _state.pt1.Y;
					addPoint( ref _state );
					return true;
				}
				// The whole edge fits, so its end vertex joins the piece and the walk continues
				// with the leftover length.
				_state.pt1 = _state.pt2;
				addPoint( ref _state );
				_state.last_pos = _state.last_pos + 1;
				rest = rest - dist;
			}

			// The end of the polyline was reached before the length ran out, and buf still holds
			// the final, shorter piece.
			return false;
		}

		//------------------------------------------------------------
		internal static void drawMarkerLine( IGIS_Viewer _viewer, PointF[] _drawbuf, DRAROVEL_SymbolAbstract _sym, int _cnt )
		{
			// Places copies of _sym along the polyline, c1 apart and the first one c1/2 from the
			// start, each turned to its edge's direction. l and m are the cumulative lengths at
			// the start and end of edge j, and c2 is the distance of the next marker.
			T_markerPoint state;
			float szeX, szeY;
			int j;
			float angle_radian;
			double sin = 0, cos = 0;
			float c1, c2;
			float k, dist;

			state = default( T_markerPoint );
			state._sym = _sym;
			state.rct = LorlaRel.RTL.__Global.Rect( 0, 0, _viewer.ViewerParent.ControlCanvasWidth( ), _viewer.ViewerParent.ControlCanvasHeight( ) );

			LorlaRel.RTL.__Global.SinCos( (float)_sym.FAngle, ref sin, ref cos );

			szeX = (float)( cos * _sym.getRealSymWidth( ) );
			szeY = (float)( sin * _sym.getRealSymHeight( ) );
			// Spacing is the larger absolute value of the two rotated projections, width times
			// cosine and height times sine, plus the outline width, with a floor of 2. Width 10,
			// height 1, angle 0 and outline 0 give c1 10 and c2 5.
			c1 = (float)(Math.Max( Math.Abs( szeX ), Math.Abs( szeY ) ) - 0 + _sym.activeOutlineWidth);
			if ( c1 < 2 )
				c1 = 2;
			c2 = c1 / 2;

			float l = 0,m=0;
			// j starts before the first edge and m starts at 0, so the first pass always takes the
			// else branch and loads edge 0.
			j = -1;

			while ( true )
			{
				if ( c2 < m )
				{
					angle_radian = (float)LorlaRel.RTL.__Global.ArcTan2( _drawbuf[j + 1].Y - _drawbuf[j].Y,
						_drawbuf[j + 1].X - _drawbuf[j].X ); // [-pi..+pi]
					LorlaRel.RTL.__Global.SinCos( angle_radian, ref sin, ref cos );
					// k is the marker's distance from vertex j along edge j.
					k = c2 - l;
					state.x = (float)( k * cos + _drawbuf[j].X );
					state.y = (float)( k * sin + _drawbuf[j].Y );
					if ( linePointInRect( ref state ) )
					{
						// Each marker is rotated by its edge's direction plus the symbol's own
						// angle. Markers outside the widened canvas are skipped but still advance
						// c2.
						_sym.prepareRotate( (float)(angle_radian + _sym.FAngle), false );
						_sym.Draw( state.x, state.y );
					}
					c2 = c2 + c1;
				}
				else
				{
					// The loop stops once no edge remains, so a single point ends it at once.
					j = j + 1;
					if ( j > _cnt - 2 )
						break;

					dist = (float)LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( _drawbuf[j + 1].Y - _drawbuf[j].Y ) +
															 LorlaRel.RTL.__Global.Sqr( _drawbuf[j + 1].X - _drawbuf[j].X ) );
					l = m;
					// The last edge counts c1/4 shorter, so no marker is placed that close to the
					// end. One edge of length 30 with c1 10 gives m 27.5, so markers land at 5, 15
					// and 25.
					if ( j < _cnt - 2 )
						m = m + dist;
					else
						m = m + dist - c1 / 4;
				}
			}
		}

		//------------------------------------------------------------
		internal static void drawLine( IGIS_Viewer _viewer, PointF[] _drawbuf, DRAROVEL_SymbolAbstract _sym, int _cnt )
		{
			// Draws _sym as a dashed polyline from patternValues. Even-indexed values are drawn
			// dashes and odd-indexed values are gaps, cycling through the list until the polyline
			// ends.
			T_dashState state;
			DRAROVEL_RendererAbstract rndr;
			int id, i, idx;
			bool more;
			DRAROVEL_Color rc;

			state = default( T_dashState );
			state._cnt = _cnt;
			state._drawbuf = _drawbuf;
			rndr = _viewer.ViewerParent.ControlRenderer( ) as DRAROVEL_RendererAbstract;
			state.size = ( state.buf == null ? 0 : state.buf.Length ) - 1;
			state.last_pos = 0;
			id = 0;
			state.pt1 = __Global.GisPoint( _drawbuf[0].X, _drawbuf[0].Y );
			rc = _sym.FColor2;

			// patternValues comes from DRAROVEL_SymbolLine, and DrawLine routes only such symbols
			// here.
			int[] a = ( _sym as DRAROVEL_SymbolLine ).patternValues;

			if ( ( a != null ? a.Length : 0 ) >= 2 )
			{
				do
				{
					idx = id % a.Length;
					i = a[idx];
					// Positive values are twips converted to pixels; zero or negative values are
					// multiples of the symbol Size. For example, {-3,-1} with Size 2 gives 6-pixel
					// dashes and 2-pixel gaps.
					if ( i > 0 )
					{
						i = rndr.TwipsToPixels( i );
					}
					else
					{
						i = Math.Abs( i ) * _sym.Size;
					}

					// A zero length would never advance the cursor, so drawing stops there.
					if ( i == 0 ) break;

					more = nextSegment( ref state, i );
					if ( idx % 2 == 0 )
					{
						rndr.CanvasPen.Color = rc;
						rndr.CanvasPen.Width = _sym.Size;
						rndr.CanvasDrawPolyLine( state.buf, state.cnt );
					}

					// The final piece is drawn before this check, so a line that ends mid-dash
					// still shows its partial dash.
					if ( !more ) return;

					++id;
				}
				while ( true );

			}
			else
			{
				// With fewer than two pattern values, the whole polyline is drawn solid.
				rndr.CanvasPen.Color = rc;
				rndr.CanvasPen.Width = _sym.Size;
				rndr.CanvasDrawPolyLine( state._drawbuf, _cnt );
			}

		}


		/// <summary>
		/// Draw line symbol.
		/// </summary>
		/// <param name="_viewer">viewer object</param>
		/// <param name="_drawbuf">points</param>
		/// <param name="_sym">line symbol</param>
		/// <param name="_cnt">number of points in _drawbuf</param>
		public static void DrawLine( IGIS_Viewer _viewer, PointF[] _drawbuf, DRAROVEL_SymbolAbstract _sym, int _cnt )
		{
			if ( _cnt <= 0 ) return;


			// DRAROVEL_SymbolLine and DRAROVEL_SymbolLineEx get line rendering, and every other
			// symbol type is repeated as markers.
			if ( _sym is DRAROVEL_SymbolLine )
				drawLine( _viewer, _drawbuf, _sym, _cnt );
			else if ( _sym is DRAROVEL_SymbolLineEx )
				((DRAROVEL_SymbolLineEx)_sym).DrawLine( _drawbuf, _cnt );
			else
				drawMarkerLine( _viewer, _drawbuf, _sym, _cnt );
		}
	}

	/// <summary>
	/// Helper record with brush and pen settings.
	/// </summary>
	internal class TStyleRecord
	{
		#region Variables

		public Int32 Tag;
		public UInt32 BrushColor;
		public LorlaRel.RENNORIX.DRAROVEL_BrushStyle BrushStyle;
		public UInt32 PenColor;
		public Int32 PenWidth ;
		public LorlaRel.RENNORIX.DRAROVEL_PenStyle PenStyle;
		public Int32 Flags ;
		#endregion Variables

		#region Methods

		/// <summary>
		/// Load helper structure from a stream.
		/// </summary>
		/// <param name="_src">source of data</param>
		/// <returns>a number of bytes read</returns>
		public Int32 Read (DRAROVEL_BaseStream _src)
		{
			int res;
			Int32 l = 0;
			// Reads Tag, brush colour, brush style code, pen colour, pen width, pen style code and
			// Flags in that order, adding up the counts the stream calls return.
			res = _src.ReadInteger( ref Tag );
			res += _src.ReadCardinal( ref BrushColor );
			res += _src.ReadInteger( ref l );
			// Brush style codes run from 0 to 7, and any other code reads as Solid.
			switch (l)
				{
					case 0 :
						BrushStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid ; break ;	
					case 1 :
						BrushStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear ; break ;	
					case 2 :
						BrushStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Horizontal ; break ;	
					case 3 :
						BrushStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Vertical ; break ;	
					case 4 :
						BrushStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.FDiagonal ; break ;	
					case 5 :
						BrushStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.BDiagonal ; break ;	
					case 6 :
						BrushStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Cross ; break ;	
					case 7 :
						BrushStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.DiagCross ; break ;	
					default :
						BrushStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid ; break ;										 
				}
			res += _src.ReadCardinal(ref PenColor);
			res += _src.ReadInteger(ref PenWidth);
			res += _src.ReadInteger( ref l );
			// Pen style codes run from 0 to 5, and any other code reads as Solid.
			switch (l)
				{
					case 0 :
						PenStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid ; break ;	
					case 1 :
						PenStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Dash ; break ;	
					case 2 :
						PenStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Dot ; break ;	
					case 3 :
						PenStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.DashDot ; break ;	
					case 4 :
						PenStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.DashDotDot ; break ;	
					case 5 :
						PenStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Clear ; break ;	
					default :
						PenStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid ; break ;									 
				}
			res += _src.ReadInteger(ref Flags);

			return res;
		}

		/// <summary>
		/// Save helper structure to a stream.
		/// </summary>
		/// <param name="_dst">destination of data</param>
		/// <returns>number of bytes written</returns>
		public Int32 Write (DRAROVEL_BaseStream _dst)
		{
			int res = 0;
			int l = 0;
			// Uses the same field order and codes as Read, so a record reads back with the same
			// values. The exception is a style outside the listed ones, which is written as 0 and
			// reads back as Solid.
			_dst.WriteInteger(Tag);
			_dst.WriteCardinal(BrushColor);
			switch (BrushStyle)
				{
					case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid :
						l = 0; break;	
					case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear :
						l = 1; break;	
					case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Horizontal :
						l = 2; break;	
					case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Vertical :
						l = 3; break;	
					case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.FDiagonal :
						l = 4; break;	
					case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.BDiagonal :
						l = 5; break;	
					case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Cross :
						l = 6; break;	
					case LorlaRel.RENNORIX.DRAROVEL_BrushStyle.DiagCross :
						l = 7; break;	
					default :
						l = 0; break;		
				}
			res += _dst.WriteInteger(l);
			_dst.WriteCardinal(PenColor);
			_dst.WriteInteger(PenWidth);
			switch (PenStyle)
				{
					case LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid :
						l = 0; break;	
					case LorlaRel.RENNORIX.DRAROVEL_PenStyle.Dash :
						l = 1; break;	
					case LorlaRel.RENNORIX.DRAROVEL_PenStyle.Dot :
						l = 2; break;	
					case LorlaRel.RENNORIX.DRAROVEL_PenStyle.DashDot :
						l = 3; break;	
					case LorlaRel.RENNORIX.DRAROVEL_PenStyle.DashDotDot :
						l = 4; break;	
					case LorlaRel.RENNORIX.DRAROVEL_PenStyle.Clear :
						l = 5; break;	
					default :
						l = 0; break;		
				}
			res += _dst.WriteInteger(l);
			_dst.WriteInteger(Flags);
			return res;
		}

		#endregion Methods

		#region Constructors

		/// <summary>
		/// Creates an empty record.
		/// </summary>
		public TStyleRecord( )
			:
			base( )
		{

		}

		#endregion Constructors
	}
 }
