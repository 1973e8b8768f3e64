/*
 * Turns SVG element attributes into a binary drawing stream and replays that stream onto a
 * renderer. Element handlers read attributes and apply style and transform changes to the top
 * SvgStyleStackItem on StyleStack. They pass points through AddPoint, which transforms them into
 * PointBuffer; curves and arcs are flattened into points first. WritePath appends a record of
 * SvgPathHeader, points and any text or subpath data to DrawingStream, and Finish ends the stream
 * with an opcode-0 header. DrawSymbol reads the records in order, maps marker colours to symbol
 * colours and draws them. OpenGroup must push a style item before any attribute or point is
 * handled.
 */
using System;
using System.Text;
using System.Drawing;
using LorlaRel.RENNORIX;
using LorlaRel.XML;
using RTL = LorlaRel.RTL;
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;

namespace Internal
{
	/// <summary>
	/// Keeps all parse state in instance fields, so one instance builds one drawing stream.
	/// DrawSymbol depends on ViewBox as set by DoSVG and on the records that WritePath and Finish
	/// left in DrawingStream.
	/// </summary>
	internal class LT2 : DRAROVEL_Object
	{

		#region SVG parser

		#region TStackItem

		/// <summary>
		/// The pair of colours that MapFillColor and MapPenColor put in place of the marker colours
		/// found in the stream. DrawSymbol fills it from its last two arguments.
		/// </summary>
		internal struct SvgSymbolColors
		{
			public DRAROVEL_Color _symColor1                             ;
			public DRAROVEL_Color _symColor2                             ;
		}

		/// <summary>
		/// Cursor state for NextPathToken. data holds the whole path text, len is its length when
		/// DoPath started, and item holds the token read last, which is emptied at each call.
		/// </summary>
		internal struct SvgPathItems
		{
			public StringBuilder item                                ;
			public int len                                           ;
			public StringBuilder data                                ;
		}

		/// <summary>
		/// Holds the suffix that units() splits off after the numeric prefix; IsUnit compares unit
		/// names against it.
		/// </summary>
		internal struct SvgUnit
		{
			public string un                                         ;
		}

		#endregion TStackItem

		#region TStackItems

		/// <summary>
		/// One SvgStyleStackItem per open group. The top item supplies the style and the CDHo
		/// transform that AddPoint, WritePath and the attribute handlers read and change. The stack
		/// is empty after construction.
		/// </summary>
		internal RTL.TStack<Object> StyleStack                                ;
		#endregion TStackItems

		#region Global variables

		/// <summary>
		/// A single SvgPathHeader is reused for every record: WritePath fills and writes it, and
		/// DrawSymbol reads into it. Any field that WritePath does not assign keeps its value from
		/// the previous record.
		/// </summary>
		internal Object PathHeader                                            ;
		/// <summary>
		/// Counts the points added since BeginPath across all subpaths; WritePath stores it as the
		/// record's point count.
		/// </summary>
		internal int PointCount                                               ;
		/// <summary>
		/// Holds the value of PointCount when the current subpath began; EndSubpath subtracts it to
		/// get the subpath's length.
		/// </summary>
		internal int SubpathStartIndex                                               ;
		/// <summary>
		/// Counts the subpaths finished by EndSubpath since BeginPath; DoPath chooses opcode 4 when
		/// the count is above 1.
		/// </summary>
		internal int SubpathCount                                               ;
		/// <summary>
		/// Scale factors computed by DoSVG; after DoSVG both hold the smaller of the two.
		/// </summary>
		internal double ScaleX                                            ;
		internal double ScaleY                                            ;
		/// <summary>
		/// Set when an M command starts a subpath, so that the next AddPoint stores its
		/// untransformed coordinates in SubpathStartX and SubpathStartY for CloseSubpath.
		/// </summary>
		internal bool SubpathStartPending                                              ;
		internal double SubpathStartX                                            ;
		internal double SubpathStartY                                            ;
		/// <summary>
		/// Drawing area set by DoSVG. DrawSymbol subtracts half its width and half its height from
		/// every stored coordinate, so the view box centre lands on the anchor.
		/// </summary>
		internal RectangleF ViewBox                                        ;
		/// <summary>
		/// LabelRect and BoundaryRect both start as the view box in DoSVG. DoRect replaces one of
		/// them when a rect's id is LABEL or BOUNDRY.
		/// </summary>
		internal RectangleF LabelRect                                        ;
		internal RectangleF BoundaryRect                                        ;
		/// <summary>
		/// Centre point set by DoSVG: half the view box size, unless center-x or center-y
		/// attributes override it.
		/// </summary>
		internal PointF ViewCenter                                            ;
		/// <summary>
		/// Holds the transformed x,y pairs of the current path as consecutive doubles; WritePath
		/// copies them to DrawingStream.
		/// </summary>
		internal DRAROVEL_MemoryStream PointBuffer                                 ;
		/// <summary>
		/// Holds one integer per finished subpath giving its point count; it is written after the
		/// point data for opcode 4.
		/// </summary>
		internal DRAROVEL_MemoryStream SubpathLengths                                 ;
		/// <summary>
		/// Colour-name table filled by AddColorNames. parseColor searches it after trying the '#'
		/// and rgb forms.
		/// </summary>
		internal RTL.TDictionary<string,DRAROVEL_Color> NamedColors                ;
		/// <summary>
		/// Largest distance, in untransformed path units, allowed between a curve piece's midpoint
		/// and its chord before the flatteners stop splitting. The test compares squared values.
		/// </summary>
		internal double FlatnessTolerance                                            ;
		internal int DefsDepth                                               ;
		internal bool IsText                                              ;
		/// <summary>
		/// Holds the angle, font size and anchoring of the latest text element; DoText fills it and
		/// WritePath(3) appends it.
		/// </summary>
		internal DRAROVEL_MemoryStream TextBuffer                                 ;
		/// <summary>
		/// The encoded output: a sequence of records, each a header followed by its data, ended by
		/// an opcode-0 header from Finish. DrawSymbol replays it from position 0.
		/// </summary>
		internal DRAROVEL_MemoryStream DrawingStream                                 ;

		#endregion Global variables

		#region Stack related methods

		/// <summary>
		/// Frees every style item still on StyleStack before the stack itself, then the streams,
		/// the colour table and PathHeader. Each field goes through a local, so the value
		/// FreeObject leaves in its ref parameter is stored back into the field.
		/// </summary>
		protected internal override void doDestroy(                       
		)                                                                 
		{
			object value_;
			while ( StyleStack.Count > 0 ) {
				value_ = StyleStack.Pop() ;
				RTL.__Global.FreeObject( ref value_ );
			}
			value_ = StyleStack;         RTL.__Global.FreeObject( ref value_ );          StyleStack = (RTL.TStack<object>)value_;
			value_ = DrawingStream;         RTL.__Global.FreeObject( ref value_ );          DrawingStream = (DRAROVEL_MemoryStream)value_;
			value_ = PointBuffer;         RTL.__Global.FreeObject( ref value_ );          PointBuffer = (DRAROVEL_MemoryStream)value_;
			value_ = SubpathLengths;         RTL.__Global.FreeObject( ref value_ );          SubpathLengths = (DRAROVEL_MemoryStream)value_;
			value_ = NamedColors;         RTL.__Global.FreeObject( ref value_ );          NamedColors = (RTL.TDictionary<string,DRAROVEL_Color>)value_;
			value_ = TextBuffer;         RTL.__Global.FreeObject( ref value_ );          TextBuffer = (DRAROVEL_MemoryStream)value_;
			value_ = PathHeader;         RTL.__Global.FreeObject( ref value_ );          PathHeader = (Object)value_;

			// Base cleanup runs last, after every object this class owns has been released.
			base.doDestroy();
		}

		/// <summary>
		/// Creates the owned stack, streams and colour table; AddColorNames can run only after
		/// NamedColors exists. StyleStack starts empty, so OpenGroup must be called before any
		/// attribute or point is handled.
		/// </summary>
		public LT2()
		: base()
		{
			StyleStack = new RTL.TStack<object>();
			PointBuffer = new DRAROVEL_MemoryStream();
			SubpathLengths = new DRAROVEL_MemoryStream();
			NamedColors = new RTL.TDictionary<string, DRAROVEL_Color>();
			TextBuffer = new DRAROVEL_MemoryStream();
			DrawingStream = new DRAROVEL_MemoryStream();

			// With 0.1, a curve piece counts as flat when its midpoint lies within 0.1 units of
			// the chord, that is, when the squared distance is below 0.01.
			FlatnessTolerance = 0.1 ;
			DefsDepth = 0 ;
			IsText = false ;

			AddColorNames();

			PathHeader = new SvgPathHeader();
		}

		#endregion Stack related methods

		#region Value parsers

		/// <summary>
		/// Maps only the exact string "none" to 0; anything else, including an empty value, gives
		/// 1. It serves as the on/off switch for fill, stroke and display.
		/// </summary>
		internal byte fillStyleType(
			 string _value                                                  
		)
		{
			byte result ;
			if ( _value == "none" )
				result = 0 ;
			else
				result = 1 ;
			return result ;
		}

		/// <summary>
		/// Returns Round, Square or Flat for those exact names. "inherit" leaves the enum's default
		/// value, and any other text falls back to Round.
		/// </summary>
		internal DRAROVEL_LineCap lineCap(
			 string _value                                                  
		)
		{
			DRAROVEL_LineCap result = default( DRAROVEL_LineCap ) ;
			if ( _value == "round" )
				result = DRAROVEL_LineCap.Round ;
			else
			if ( _value == "square" )
				result = DRAROVEL_LineCap.Square ;
			else
			if ( _value == "flat" )
				result = DRAROVEL_LineCap.Flat ;
			else
			if ( _value != "inherit" )
				result = DRAROVEL_LineCap.Round ;
			return result ;
		}

		/// <summary>
		/// Uses the same scheme as lineCap for round, miter and bevel. "inherit" yields
		/// default(DRAROVEL_LineJoin), and unrecognised text yields Round.
		/// </summary>
		internal DRAROVEL_LineJoin lineJoin(
			 string _value                                                  
		)
		{
			DRAROVEL_LineJoin result = default( DRAROVEL_LineJoin ) ;
			if ( _value == "round" )
				result = DRAROVEL_LineJoin.Round ;
			else
			if ( _value == "miter" )
				result = DRAROVEL_LineJoin.Miter ;
			else
			if ( _value == "bevel" )
				result = DRAROVEL_LineJoin.Bevel ;
			else
			if ( _value != "inherit" )
				result = DRAROVEL_LineJoin.Round ;
			return result ;
		}

		/// <summary>
		/// Accepts three forms, tried in order: a leading '#' with 3 or 7 characters, a value
		/// starting with "rgb" whose channels follow the function name, or a key of NamedColors.
		/// Empty input, an unknown name or a failed rgb parse returns black. Example: "#f80" and
		/// "#ff8800" both give RGB 255, 136, 0.
		/// </summary>
		internal DRAROVEL_Color parseColor(
			 string _value                                                  
		)
		{
			byte _red ;
			byte _green ;
			byte _blue ;
			string _rs ;
			string _gs ;
			string _bs ;
			int _mult ;
			DRAROVEL_Tokenizer _params ;
			DRAROVEL_Color _clr ;
			DRAROVEL_Color result = DRAROVEL_Color.Black ;

			if ( RTL.__Global.IsStringEmpty( _value ) )
				return result ;

			// Pos returns a 0-based index here, so 0 means the string begins with '#'.
			if ( RTL.__Global.Pos( "#", _value ) == 0 )
			{
				// The short form doubles each digit. Multiplying one hex digit by 17 gives the
				// same value as the doubled pair: 'a' is 10, and 10 × 17 = 170 = 0xAA.
				if ( _value.Length == 4 )
				{
					// short form #rgb
					_rs = RTL.__Global.Copy( _value, 1, 1 );
					_gs = RTL.__Global.Copy( _value, 2, 1 );
					_bs = RTL.__Global.Copy( _value, 3, 1 );
					_mult = 17 ;
				}
				else
				if ( _value.Length == 7 )
				{
					// In the six-digit form, each channel is two hex characters read at offsets 1,
					// 3 and 5, with no scaling.
					_rs = RTL.__Global.Copy( _value, 1, 2 );
					_gs = RTL.__Global.Copy( _value, 3, 2 );
					_bs = RTL.__Global.Copy( _value, 5, 2 );
					_mult = 1 ;
				}
				else
				{
					// Any other length after '#' gives zero channels, which is black.
					_rs = "0" ;
					_gs = "0" ;
					_bs = "0" ;
					_mult = 1 ;
				}

				// The '$' prefix makes StrToInt read the characters as hexadecimal. A channel that
				// fails to parse becomes 0 without affecting the other two.
				try {
					_red = (byte)( RTL.__Global.StrToInt( "$" + _rs ) * _mult );
				}
				catch ( System.Exception ) {
					_red = 0 ;
				}
				try {
					_green = (byte)( RTL.__Global.StrToInt( "$" + _gs ) * _mult );
				}
				catch ( System.Exception ) {
					_green = 0 ;
				}
				try {
					_blue = (byte)( RTL.__Global.StrToInt( "$" + _bs ) * _mult );
				}
				catch ( System.Exception ) {
					_blue = 0 ;
				}
				result = DRAROVEL_Color.FromRGB( _red, _green, _blue );
			}
			else
			if ( RTL.__Global.Pos( "rgb", _value ) == 0 )
			{
				// The tokenizer splits on commas and parentheses, so for "rgb(10,20,30)" token 0
				// is the function name and tokens 1 to 3 are the channels.
				_params = new DRAROVEL_Tokenizer();
				try {
					try {
						_params.Execute( _value, new char[]{ ',', '(', ')' } );
						// A missing or non-numeric channel token throws. The empty catch below
						// then leaves result as black, even when earlier channels parsed.
						_red   = (byte)RTL.__Global.StrToInt( _params.Result[ 1 ] );
						_green = (byte)RTL.__Global.StrToInt( _params.Result[ 2 ] );
						_blue  = (byte)RTL.__Global.StrToInt( _params.Result[ 3 ] );
						result = DRAROVEL_Color.FromRGB( _red, _green, _blue );
					}
					catch ( System.Exception ) {
					}
				}
				finally {
					// The tokenizer is freed whether or not parsing succeeded.
					object obj_ = _params; RTL.__Global.FreeObject( ref obj_ );
				}
			}
			else
			if ( NamedColors.TryGetValue( _value, out _clr ) )
				result = _clr ;

			return result ;
		}

		/// <summary>
		/// Splits the value into a leading run of characters from the CharInSet set and the
		/// remaining suffix, then converts cm, mm, in and pt to 1440 units per inch. Any other
		/// suffix, or none, returns the number unchanged. Examples: 1 with suffix in gives 1440; 12
		/// with pt gives 12 × 1440 / 72 = 240; 2.54 with cm gives 1440.
		/// </summary>
		internal double units(
			 string _value                                                  
		)
		{
			SvgUnit _unit ;
			int _i ;
			int _len ;
			string _num ;
			double _val ;
			double result ;

			_unit = new SvgUnit();

			if ( RTL.__Global.IsStringEmpty( _value ) )
				result = 0.0 ;
			else
			{
				_i = 0 ;
				_len = _value.Length ;
				// The loop stops at the first character outside the set or at the end of the
				// string; everything before that point is the number text.
				while ( ( _i < _len ) &&
						RTL.__Global.CharInSet( _value[ _i ], new BranoMex.Elements.System.Set<char>(new byte[]{0,0,0,0,0,104,255,3,32,0,0,0,32}) ) )
					_i++ ;

				_num = RTL.__Global.Copy( _value, 0, _i );
				// A count of 32767 takes the rest of the string as the unit suffix.
				_unit.un = RTL.__Global.Copy( _value, _i, 32767 );

				// An empty number part, or one that DotStrToFloat rejects, counts as 0; the unit
				// conversion still runs and gives 0.
				try {
					if ( !RTL.__Global.IsStringEmpty( _num ) )
						_val = RTL.__Global.DotStrToFloat( _num );
					else
						_val = 0.0 ;
				}
				catch ( System.Exception ) {
					_val = 0.0 ;
				}

				// Unit names are matched through IsUnit. The mm factor is the cm factor divided by
				// 10: a value of 10 with suffix mm gives 10 × 1440 / 2.54 / 10 ≈ 566.9.
				if ( IsUnit( ref _unit, "cm" ) )
					result = _val * 1440.0 / 2.54 ;
				else
				if ( IsUnit( ref _unit, "mm" ) )
					result = _val * 1440.0 / 2.54 / 10.0 ;
				else
				if ( IsUnit( ref _unit, "in" ) )
					result = _val * 1440.0 ;
				else
				if ( IsUnit( ref _unit, "pt" ) )
					result = _val * 1440.0 / 72.0 ;
				else
					result = _val ;
			}

			return result ;
		}

		/// <summary>
		/// Only chooses between solid and dashed. Any non-empty value other than "none" or
		/// "inherit" yields Dash, whatever lengths the value lists.
		/// </summary>
		internal DRAROVEL_PenStyle lineDashed(
			 string _value                                                  
		)
		{
			DRAROVEL_PenStyle result = DRAROVEL_PenStyle.Solid ;
			if ( ( !RTL.__Global.IsStringEmpty( _value ) ) &&
				 ( _value != "none" ) &&
				 ( _value != "inherit" ) )
				result = DRAROVEL_PenStyle.Dash ;
			return result ;
		}

		/// <summary>
		/// Splits the string on commas and spaces, resizes _values to exactly the token count and
		/// parses each token; _count reports that count. A token that DotStrToFloat rejects is not
		/// caught here, but the finally block still frees the tokenizer. Example: "1,2 3" gives a
		/// count of 3 and the values 1, 2, 3.
		/// </summary>
		internal void ParseNumberList(
			 string _str                                                  ,
			 ref double[] _values                                         ,
			 ref int _count                                                 
		)
		{
			DRAROVEL_Tokenizer _params ;
			_params = new DRAROVEL_Tokenizer();
			try {
				_params.Execute( _str, new char[]{ ',', ' ' } );
				_count = _params.Result.Count ;
				System.Array.Resize<double>( ref _values, _count );
				for ( int i = 0 ; i < _params.Result.Count ; i++ )
					_values[ i ] = RTL.__Global.DotStrToFloat( _params.Result[ i ] );
			}
			finally {
				object obj_ = _params; RTL.__Global.FreeObject( ref obj_ );
			}
		}

		#endregion Value parsers

		#region Curve approximation

		/// <summary>
		/// Returns the squared distance from point p to the segment (x1,y1)-(x2,y2). It projects p
		/// onto the segment's line and clamps the parameter t to [0,1], so points beyond an end are
		/// measured to that end. Example: p (1,1) and segment (0,0)-(2,0) give t = 2/4 = 0.5,
		/// nearest point (1,0), result 1.
		/// </summary>
		internal double sqrDistToSegment(
			 double _px                                                   ,
			 double _py                                                   ,
			 double _x1                                                   ,
			 double _y1                                                   ,
			 double _x2                                                   ,
			 double _y2                                                     
		)
		{
			double dx = _x2 - _x1 ;
			double dy = _y2 - _y1 ;
			double ex = _px - _x1 ;
			double ey = _py - _y1 ;
			double len2 = dx * dx + dy * dy ;
			double t = dx * ex + dy * ey ;

			// For a zero-length segment the division is skipped. dx and dy are 0, so t stays 0 and
			// the distance is measured to (x1,y1).
			if ( len2 > 0.0 )
				t = t / len2 ;

			if ( t < 0.0 )
				t = 0.0 ;
			else
			if ( t > 1.0 )
				t = 1.0 ;

			ex = _x1 + t * dx - _px ;
			ey = _y1 + t * dy - _py ;

			return ex * ex + ey * ey ;
		}

		/// <summary>
		/// Splits the cubic at t = 0.5 by repeated midpoints; x1234,y1234 is the curve point there.
		/// Past level 0, once that point lies within FlatnessTolerance of the chord, only that
		/// point is emitted. Otherwise both halves recurse, left first, so points come out in curve
		/// order. End points are never emitted: the caller already holds the start and adds the end
		/// itself.
		/// </summary>
		internal void FlattenCubicBezier(
			 double _x1                                                   ,
			 double _y1                                                   ,
			 double _x2                                                   ,
			 double _y2                                                   ,
			 double _x3                                                   ,
			 double _y3                                                   ,
			 double _x4                                                   ,
			 double _y4                                                   ,
			 int _level                                                     
		)
		{
			// Depth cap: a piece at level 12 that is still not flat recurses into level 13, which
			// returns without a point. One curve therefore yields at most 2^12 = 4096 points.
			if ( _level > 12 )
				return ;

			// cubic curve subdivision
			double x12   = ( _x1 + _x2 ) * 0.5 ;
			double y12   = ( _y1 + _y2 ) * 0.5 ;
			double x23   = ( _x2 + _x3 ) * 0.5 ;
			double y23   = ( _y2 + _y3 ) * 0.5 ;
			double x34   = ( _x3 + _x4 ) * 0.5 ;
			double y34   = ( _y3 + _y4 ) * 0.5 ;
			double x123  = ( x12 + x23 ) * 0.5 ;
			double y123  = ( y12 + y23 ) * 0.5 ;
			double x234  = ( x23 + x34 ) * 0.5 ;
			double y234  = ( y23 + y34 ) * 0.5 ;
			double x1234 = ( x123 + x234 ) * 0.5 ;
			double y1234 = ( y123 + y234 ) * 0.5 ;

			double dist = sqrDistToSegment( x1234, y1234, _x1, _y1, _x4, _y4 );
			// Level 0 always splits, so a curve whose midpoint happens to lie on its chord, such
			// as a symmetric S-shape, is still checked again on each half.
			if ( ( _level > 0 ) && ( dist < FlatnessTolerance * FlatnessTolerance ) )
			{
				AddPoint( x1234, y1234 );
				return ;
			}

			FlattenCubicBezier( _x1, _y1, x12, y12, x123, y123, x1234, y1234, _level + 1 );
			FlattenCubicBezier( x1234, y1234, x234, y234, x34, y34, _x4, _y4, _level + 1 );
		}

		/// <summary>
		/// Uses the same subdivision as FlattenCubicBezier for a quadratic curve. x123,y123 is the
		/// curve point at t = 0.5; it is emitted alone once the piece is flat, and the end points
		/// are left to the caller.
		/// </summary>
		internal void FlattenQuadraticBezier(
			 double _x1                                                   ,
			 double _y1                                                   ,
			 double _x2                                                   ,
			 double _y2                                                   ,
			 double _x3                                                   ,
			 double _y3                                                   ,
			 int _level                                                     
		)
		{
			if ( _level > 12 )
				return ;

			// quadratic curve subdivision
			double x12  = ( _x1 + _x2 ) * 0.5 ;
			double y12  = ( _y1 + _y2 ) * 0.5 ;
			double x23  = ( _x2 + _x3 ) * 0.5 ;
			double y23  = ( _y2 + _y3 ) * 0.5 ;
			double x123 = ( x12 + x23 ) * 0.5 ;
			double y123 = ( y12 + y23 ) * 0.5 ;

			double dist = sqrDistToSegment( x123, y123, _x1, _y1, _x3, _y3 );
			if ( ( _level > 0 ) && ( dist < FlatnessTolerance * FlatnessTolerance ) )
			{
				AddPoint( x123, y123 );
				return ;
			}

			FlattenQuadraticBezier( _x1, _y1, x12, y12, x123, y123, _level + 1 );
			FlattenQuadraticBezier( x123, y123, x23, y23, _x3, _y3, _level + 1 );
		}

		/// <summary>
		/// Emits points along an ellipse given by its centre, one point at the end of each axis,
		/// and start and end points. The inputs are rotated by an angle taken from the rx point so
		/// the axes line up, and the radii and the start and end angles are measured there. It then
		/// walks from the start angle through the sweep in equal negative steps. Each point is
		/// offset from the original centre and rotated back through sinRot and cosRot.
		/// </summary>
		internal void FlattenEllipseArc(
			 double _cx                                                   ,
			 double _cy                                                   ,
			 double _rxX                                                  ,
			 double _rxY                                                  ,
			 double _ryX                                                  ,
			 double _ryY                                                  ,
			 double _startX                                               ,
			 double _startY                                               ,
			 double _endX                                                 ,
			 double _endY                                                   
		)
		{
			double cx, cy, rxx, rxy, ryx, ryy, sx, sy, ex, ey ;
			double radiusX, radiusY ;
			double dx, dy ;
			double startAngle, endAngle, sweep, step ;
			int steps ;
			double rotation ;
			double sinRot = 0.0 ;
			double cosRot = 0.0 ;
			double sinA = 0.0 ;
			double cosA = 0.0 ;

			// rotation is the angle of the vector (cx − rxX, rxY − cy). DoCircle and DoEllipse
			// pass an rx point directly left of the centre, which gives 0 and takes the unrotated
			// branch.
			rotation = RTL.__Global.ArcTan2( _rxY - _cy, -_rxX + _cx );
			RTL.__Global.SinCos( rotation, ref sinRot, ref cosRot );

			if ( rotation == 0.0 )
			{
				cx  = _cx ;
				cy  = _cy ;
				rxx = _rxX ;
				rxy = _rxY ;
				ryx = _ryX ;
				ryy = _ryY ;
				sx  = _startX ;
				sy  = _startY ;
				ex  = _endX ;
				ey  = _endY ;
			}
			else
			{
				cx  = _cx * cosRot - _cy * sinRot ;
				cy  = _cx * sinRot + _cy * cosRot ;
				rxx = _rxX * cosRot - _rxY * sinRot ;
				rxy = _rxX * sinRot + _rxY * cosRot ;
				ryx = _ryX * cosRot - _ryY * sinRot ;
				ryy = _ryX * sinRot + _ryY * cosRot ;
				sx  = _startX * cosRot - _startY * sinRot ;
				sy  = _startX * sinRot + _startY * cosRot ;
				ex  = _endX * cosRot - _endY * sinRot ;
				ey  = _endX * sinRot + _endY * cosRot ;
			}

			// The radii are the distances from the centre to the two rotated axis points; DoCircle
			// with r = 10 gives radiusX = radiusY = 10. A start or end point on the horizontal or
			// vertical through the centre gets an exact angle of 0, π or ±π/2 below, without
			// ArcCos or ArcSin.
			radiusX = RTL.__Global.Sqrt( RTL.__Global.Sqr( rxx - cx ) + RTL.__Global.Sqr( rxy - cy ) );
			radiusY = RTL.__Global.Sqrt( RTL.__Global.Sqr( ryx - cx ) + RTL.__Global.Sqr( ryy - cy ) );

			// start angle
			if ( sy == cy )
			{
				if ( sx < cx )
					startAngle = 3.141592653589793 ;
				else
					startAngle = 0.0 ;
			}
			else
			if ( sx == cx )
			{
				if ( sy < cy )
					startAngle = -1.5707963267948966 ;
				else
					startAngle = 1.5707963267948966 ;
			}
			else
			{
				if ( RTL.__Global.Abs( sx - cx ) > RTL.__Global.Abs( radiusX ) )
					startAngle = radiusX ;
				else
					startAngle = RTL.__Global.ArcCos( ( sx - cx ) / radiusX );
				// ArcCos returns only 0..π, so a start point with a smaller y than the centre gets
				// the negated angle.
				if ( sy < cy )
					startAngle = -startAngle ;
			}

			// end angle
			if ( ey == cy )
			{
				if ( ex < cx )
					endAngle = 3.141592653589793 ;
				else
					endAngle = 0.0 ;
			}
			else
			if ( ex == cx )
			{
				if ( ey < cy )
					endAngle = -1.5707963267948966 ;
				else
					endAngle = 1.5707963267948966 ;
			}
			else
			{
				if ( RTL.__Global.Abs( ey - cy ) > RTL.__Global.Abs( radiusY ) )
					endAngle = radiusY ;
				else
					endAngle = RTL.__Global.ArcSin( ( ey - cy ) / radiusY );
				// ArcSin returns only −π/2..π/2. For an end point left of the centre the angle is
				// mirrored to π − a or −π − a so it lands in the correct half.
				if ( ey < cy )
				{
					if ( ex < cx )
						endAngle = -3.141592653589793 - endAngle ;
				}
				else
				if ( ex < cx )
					endAngle = 3.141592653589793 - endAngle ;
			}

			// Equal start and end points select a full turn that starts at angle 0, whatever the
			// start point was.
			if ( ( ex == sx ) && ( ey == sy ) )
			{
				// full ellipse
				startAngle = 0.0 ;
				sweep = 6.283185307179586 ;
			}
			else
				sweep = FloatMod( -endAngle + startAngle + 12.566370614359172, 6.283185307179586 );

			// The sweep is start − end brought into [0, 2π); adding 4π keeps FloatMod's argument
			// positive for angles between −π and π. Example: start π/2 and end 0 give
			// FloatMod(4.5π, 2π) = π/2. The step count grows with the sweep: below π/4 gives 11,
			// below π/2 gives 22, below π gives 45, otherwise 89. So π/2 takes 45 steps.
			if ( sweep < 0.7853981633974483 )
				steps = 11 ;
			else
			if ( sweep < 1.5707963267948966 )
				steps = 22 ;
			else
			if ( sweep < 3.141592653589793 )
				steps = 45 ;
			else
				steps = 89 ;

			// The negative step walks from the start angle toward smaller angles. The loop emits
			// steps + 1 points, so both ends are included; a full circle gives 90 points, the last
			// back at the first.
			step = -RTL.__Global.Abs( sweep ) / steps ;

			for ( int i = 0 ; i <= steps ; i++ )
			{
				RTL.__Global.SinCos( startAngle, ref sinA, ref cosA );
				// cosRot and sinRot turn the axis-aligned offset back, and the offset's y is
				// subtracted from _cy. With rotation 0, centre (0,0) and radius 10, angle 0 gives
				// (10,0) and angle −π/2 gives (0,10).
				dy = -radiusY * sinA * cosRot + radiusX * cosA * sinRot ;
				dx =  radiusX * cosA * cosRot + radiusY * sinA * sinRot ;
				AddPoint( _cx + dx, _cy - dy );
				startAngle = startAngle + step ;
			}
		}

		#endregion Curve approximation

		/// <summary>
		/// Replays DrawingStream onto _r. For each record the header sets brush and pen. Each
		/// stored point is centred on the view box, turned through the _m2/_m1 pair, scaled by
		/// _scale (x also by _factor) and moved by _p1 + _p2. Opcodes 1, 2 and 4 draw polylines,
		/// polygons or multi-part shapes. Any other opcode with points is read as text, whose angle
		/// also gets _rotation added. Reading stops at an opcode-0 header or at the stream's end,
		/// and any exception ends drawing without reaching the caller.
		/// </summary>
		public void DrawSymbol(                                                 
			 DRAROVEL_RendererAbstract _r                                     ,
			 Point _p1                                                    ,
			 Point _p2                                                    ,
			 double _m1                                                   ,
			 double _m2                                                   ,
			 double _rotation                                             ,
			 double _scale                                                ,
			 double _factor                                               ,
			 DRAROVEL_Color _symColor1                                        ,
			 DRAROVEL_Color _symColor2                                          
		)                                                                 
		{
			SvgSymbolColors _localStackItem;
			DRAROVEL_Point _pt                                                ;
			Point _size                                                   ;
			Rectangle _rect                                                 ;
			double _tx                                                    ;
			double _ty                                                    ;
			double _textAngle                                             ;
			double _fontSize                                              ;
			double _ratio                                                 ;
			int _penWidth                                                 ;
			int _align                                                    ;
			int _textHeight                                               ;
			int _ptsCount                                                 ;
			PointF[] _pts                                                     ;
			int[] _arcs                                                   ;
			byte[] _buf                                                   ;
			int _w                                                        ;
			int _h                                                        ;

			// The symbol colours go into a struct so that MapFillColor and MapPenColor can take
			// them by reference.
			_localStackItem = new SvgSymbolColors();
			_localStackItem._symColor1 = _symColor1;
			_localStackItem._symColor2 = _symColor2;
			_pt   = new DRAROVEL_Point()                                      ;
			_tx   = 0                                                 ;
			_ty   = 0                                                 ;
			_textAngle = 0                                                ;
			_fontSize  = 0                                                ;
			_align = 0                                                    ;
			_ptsCount = 0                                                 ;
			_pts  = null                                                  ;
			_arcs = null                                                  ;
			_buf  = null                                                  ;

			try	{
				// The whole view box width and height; half of each is subtracted from the stored
				// coordinates so the view box centre lands on _p1 + _p2.
				_w = (int)RTL.__Global.RoundS(ViewBox.Right - ViewBox.Left);
				_h = (int)RTL.__Global.RoundS(ViewBox.Bottom - ViewBox.Top);

				// Records must be read strictly in order. Each drawing branch reads all of its
				// record's data before any continue, so hidden records still move the stream
				// forward.
				DrawingStream.Position = 0;
				while ( DrawingStream.Position < RTL.TStreamExtender.Size( DrawingStream ) )
				{
					// retrieve path data
					( PathHeader as SvgPathHeader ).Read( DrawingStream );

					// path opcode
					if ( ( PathHeader as SvgPathHeader ).opcode == 0 )
					{
						// Opcode 0 is the terminator written by Finish.
						break ;
					}

					// set the background color
					_r.CanvasBrush.Color = MapFillColor( ref _localStackItem, DRAROVEL_Color.FromARGB( ( PathHeader as SvgPathHeader ).brushColor ) );

					// set the background style
					_r.CanvasBrush.Style = ( PathHeader as SvgPathHeader ).brushStyle ;

					// set the pen color
					if ( ( PathHeader as SvgPathHeader ).penWidth == 0 )
						_r.CanvasPen.Width = 0 ;
					else
						_r.CanvasPen.Width = (int)RTL.__Global.Max( 1, RTL.__Global.RoundS( ( ( PathHeader as SvgPathHeader ).penWidth / 1000.0 ) * _scale ) );

					// The width set just above was stored in thousandths. A stored 2001 with
					// _scale 0.5 gives round(2.001 × 0.5) = 1, and any non-zero stored width draws
					// at least 1 wide. The pen colour is first taken unmapped and is mapped only
					// when the pen is not clear.
					_r.CanvasPen.Style = ( PathHeader as SvgPathHeader ).penStyle ;
					_r.CanvasPen.Color = DRAROVEL_Color.FromARGB( ( PathHeader as SvgPathHeader ).penColor ) ;
					if ( _r.CanvasPen.Style != DRAROVEL_PenStyle.Clear )
					{
						_r.CanvasPen.Color = MapPenColor( ref _localStackItem, DRAROVEL_Color.FromARGB( ( PathHeader as SvgPathHeader ).penColor ) );
					}

					// A filled shape outlines in the fill-mapped colour, so MapFillColor replaces the MapPenColor
					// choice made just above.
					if ( _r.CanvasBrush.Style != DRAROVEL_BrushStyle.Clear )
						_r.CanvasPen.Color = MapFillColor( ref _localStackItem, DRAROVEL_Color.FromARGB( ( PathHeader as SvgPathHeader ).penColor ) );

					// set the pen style
					_r.CanvasPen.LineCap  = ( PathHeader as SvgPathHeader ).lineCapStyle ;
					_r.CanvasPen.LineJoin = ( PathHeader as SvgPathHeader ).lineJoinStyle ;

					// A filled closed shape whose pen is clear still gets a solid outline 1 wide
					// in the fill colour, which traces the polygon edge in the same colour as the
					// fill.
					if ( ( ( PathHeader as SvgPathHeader ).opcode == 2 ) && ( _r.CanvasBrush.Style != DRAROVEL_BrushStyle.Clear ) )
						if ( _r.CanvasPen.Style == DRAROVEL_PenStyle.Clear )
					{
						_r.CanvasPen.Style = DRAROVEL_PenStyle.Solid;
						_r.CanvasPen.Color = _r.CanvasBrush.Color ;
						_r.CanvasPen.Width = 1 ;
					}

					// is it retreived path?
					if ( ( PathHeader as SvgPathHeader ).pointCount > 0 )
					{
						// Opcodes 1 (open), 2 (closed) and 4 (multi-part) carry plain point lists;
						// every other opcode that has points is handled as text.
						if ( ( ( PathHeader as SvgPathHeader ).opcode == 1 ) || ( ( PathHeader as SvgPathHeader ).opcode == 2 ) || ( ( PathHeader as SvgPathHeader ).opcode == 4 ) )
						{
							// retreive a polyline data
							if ( ( PathHeader as SvgPathHeader ).pointCount > ( ( _pts != null ) ? _pts.Length : 0 ) - 1 )
							{
								// The point array is reused between records and only grows. It is
								// resized when the record has at least as many points as the array
								// holds.
								System.Array.Resize<PointF>( ref _pts, ( PathHeader as SvgPathHeader ).pointCount );
							}

							for ( int i = 0 ; i < ( PathHeader as SvgPathHeader ).pointCount ; i++ )
							{
								// Each point is two doubles in the order x, y, as AddPoint wrote
								// them.
								DrawingStream.ReadDouble( ref _tx )                      ;
								DrawingStream.ReadDouble( ref _ty )                      ;

								_tx -= _w / 2.0;
								_ty -= _h / 2.0;

								// Centred coordinates go through (x·m2 − y·m1, x·m1 + y·m2); only
								// x is also multiplied by _factor. Example: with m2 = 1, m1 = 0,
								// scale 2, factor 1 and a view box 600 wide, a stored x of 310
								// becomes (310 − 300) × 2 = 20, plus _p1.X + _p2.X.
								_pt.X = ( _tx * _m2 - _ty * _m1 ) * _scale * _factor + _p1.X + _p2.X ;
								_pt.Y = ( _tx * _m1 + _ty * _m2 ) * _scale           + _p1.Y + _p2.Y ;
								_pts[ i ] = new PointF( (float)_pt.X, (float)_pt.Y ) ;
							}

							// retreive a subpolylines number
							if ( ( PathHeader as SvgPathHeader ).opcode == 4 )
							{
								// Opcode 4 follows its points with the subpath count and one point
								// count per subpath, and the multi-part drawing calls take these
								// as _arcs.
								DrawingStream.ReadInteger( ref _ptsCount )                         ;
								System.Array.Resize<int>( ref _arcs, _ptsCount );
								for ( int i = 0 ; i < _ptsCount ; i++ )
								DrawingStream.ReadInteger( ref _arcs[ i ] )            ;
							}

							// renderable path?
							if ( ( PathHeader as SvgPathHeader ).visible == 0 )
								continue ;

							// An open path with a fill draws the filled polygon with a zero-width
							// pen first. It then restores the width and strokes the open polyline,
							// so no closing edge is stroked.
							if ( ( PathHeader as SvgPathHeader ).opcode == 1 )
							{
								if ( ( PathHeader as SvgPathHeader ).brushStyle == DRAROVEL_BrushStyle.Clear )
								{
									_r.CanvasDrawPolyLine( _pts, ( PathHeader as SvgPathHeader ).pointCount )                 ;
								}
								else
								{
									_penWidth = _r.CanvasPen.Width ;
									_r.CanvasPen.Width = 0 ;
									_r.CanvasDrawPolygon( _pts, ( PathHeader as SvgPathHeader ).pointCount )                     ;
									_r.CanvasPen.Width = _penWidth ;
									_r.CanvasDrawPolyLine( _pts, ( PathHeader as SvgPathHeader ).pointCount )                    ;
								}
							}
							else
							if ( ( PathHeader as SvgPathHeader ).opcode == 2 )
							{
								// Closed paths draw as a filled polygon when the brush is set, and
								// as a polyline otherwise.
								if ( _r.CanvasBrush.Style == DRAROVEL_BrushStyle.Clear )
								{
									_r.CanvasDrawPolyLine( _pts, ( PathHeader as SvgPathHeader ).pointCount );
								}
								else
								{
									_r.CanvasDrawPolygon( _pts, ( PathHeader as SvgPathHeader ).pointCount );
								}
							}
							else // multi-part path
							{
								if ( _r.CanvasBrush.Style == DRAROVEL_BrushStyle.Clear )
									_r.CanvasDrawPolyLine( _pts, _arcs )                    ;
								else
								{
									_r.CanvasDrawPolygon( _pts, _arcs );
								}
							}
						}
						else
						{
							// In the text branch, the font colour is mapped the same way as a fill
							// colour, and the brush is cleared before the text is drawn.
							_r.CanvasFont.Color = MapFillColor( ref _localStackItem, DRAROVEL_Color.FromARGB( ( PathHeader as SvgPathHeader ).brushColor ) );
							_r.CanvasFont.Style = default( DRAROVEL_FontStyle );

							// retrieve text data
							_r.CanvasBrush.Style = DRAROVEL_BrushStyle.Clear;
							DrawingStream.ReadDouble( ref _tx );
							DrawingStream.ReadDouble( ref _ty );

							_tx -= _w / 2.0;
							_ty -= _h / 2.0;

							_pt.X = ( _tx * _m2 - _ty * _m1 ) * _scale * _factor + _p1.X + _p2.X ;
							_pt.Y = ( _tx * _m1 + _ty * _m2 ) * _scale           + _p1.Y + _p2.Y ;
							// The reads follow the order WritePath(3) wrote: block length, angle,
							// font size, anchoring, with the text bytes last.
							DrawingStream.ReadInteger( ref _ptsCount )              ;
							DrawingStream.ReadDouble( ref _textAngle );
							DrawingStream.ReadDouble( ref _fontSize );
							DrawingStream.ReadInteger( ref _align )           ;

							// Calibration: the height of "Wy" at size 72 gives ratio = 72 /
							// height, so the final size makes the measured text height about
							// fontSize × _scale. Example: a height of 96 gives 0.75, and fontSize
							// 10 with _scale 2 then gives size 15.
							_r.CanvasFont.Name = "Verdana" ;
							_r.CanvasFont.Size = 72        ;
							_size = _r.CanvasTextExtent( "Wy" );
							_ratio = 72.0 / _size.Y ;

							_r.CanvasFont.Size = (int)RTL.__Global.RoundS( _fontSize * _ratio * _scale );
							_size = _r.CanvasTextExtent( "Wy" );
							// _textHeight is the measured height at the final size; it places the
							// text box one line above the anchor point.
							_textHeight = _size.Y ;

							// text length: data size without angle, font size and anchoring
							_ptsCount = _ptsCount - 16 - 4 ;
							if ( _ptsCount > 0 )
							{
								System.Array.Resize<byte>( ref _buf, _ptsCount );
								DrawingStream.Read( _buf, _ptsCount );

								// The box starts at the anchor x, one text height above the anchor
								// y, and reaches 32000 units to the right and down from there.
								_rect = RTL.__Global.Rect( (int)RTL.__Global.RoundS( _pt.X ), (int)RTL.__Global.RoundS( _pt.Y - _textHeight ), (int)RTL.__Global.RoundS( _pt.X + 32000 ), (int)RTL.__Global.RoundS( _pt.Y + 32000 ) );
								// The symbol rotation is added to the element's own text angle.
								// The text bytes are read before the visibility test, so the
								// stream stays aligned for the next record.
								_textAngle += _rotation ;
								if ( ( PathHeader as SvgPathHeader ).visible == 0 )
									continue ;

								// Text whose font size rounds to 1 or less is not drawn.
								if ( RTL.__Global.Abs( _r.CanvasFont.Size ) > 1 )
								{
									// For rotated text the box is moved to the origin and the
									// canvas is rotated about the anchor, so the text turns around
									// that point. The transformation is cleared after drawing.
									if ( _textAngle != 0.0 )
									{
										// change origin due to rotation
										_rect = RTL.__Global.Rect( 0, -_textHeight, _rect.Right - _rect.Left, _rect.Bottom - _rect.Top );
										_r.CanvasSetTransformation( _textAngle,
																	(int)( RTL.__Global.RoundS( _pt.X ) ) ,
																	(int)( RTL.__Global.RoundS( _pt.Y ) )
																  );
									}

									_r.CanvasDrawText( _rect, Encoding.UTF8.GetString( _buf ) );

									if ( _textAngle != 0.0 )
										_r.CanvasClearTransformation();
								}
							}
						}
					}
				}
			}
			catch ( System.Exception )
			{
			}
		}

		/// <summary>
		/// Fills NamedColors with the CSS colour names and their RGB values; both the gray and grey
		/// spellings are present. parseColor consults this table after the '#' and rgb forms.
		/// </summary>
		public void AddColorNames(
			 )
		{
			NamedColors.Add( "aliceblue", DRAROVEL_Color.FromRGB( 240, 248, 255 ) );
			NamedColors.Add( "antiquewhite", DRAROVEL_Color.FromRGB( 250, 235, 215 ) );
			NamedColors.Add( "aqua", DRAROVEL_Color.FromRGB( 0, 255, 255 ) );
			NamedColors.Add( "aquamarine", DRAROVEL_Color.FromRGB( 127, 255, 212 ) );
			NamedColors.Add( "azure", DRAROVEL_Color.FromRGB( 240, 255, 255 ) );
			NamedColors.Add( "beige", DRAROVEL_Color.FromRGB( 245, 245, 220 ) );
			NamedColors.Add( "bisque", DRAROVEL_Color.FromRGB( 255, 228, 196 ) );
			NamedColors.Add( "black", DRAROVEL_Color.FromRGB( 0, 0, 0 ) );
			NamedColors.Add( "blanchedalmond", DRAROVEL_Color.FromRGB( 255, 235, 205 ) );
			NamedColors.Add( "blue", DRAROVEL_Color.FromRGB( 0, 0, 255 ) );
			NamedColors.Add( "blueviolet", DRAROVEL_Color.FromRGB( 138, 43, 226 ) );
			NamedColors.Add( "brown", DRAROVEL_Color.FromRGB( 165, 42, 42 ) );
			NamedColors.Add( "burlywood", DRAROVEL_Color.FromRGB( 222, 184, 135 ) );
			NamedColors.Add( "cadetblue", DRAROVEL_Color.FromRGB( 95, 158, 160 ) );
			NamedColors.Add( "chartreuse", DRAROVEL_Color.FromRGB( 127, 255, 0 ) );
			NamedColors.Add( "chocolate", DRAROVEL_Color.FromRGB( 210, 105, 30 ) );
			NamedColors.Add( "coral", DRAROVEL_Color.FromRGB( 255, 127, 80 ) );
			NamedColors.Add( "cornflowerblue", DRAROVEL_Color.FromRGB( 100, 149, 237 ) );
			NamedColors.Add( "cornsilk", DRAROVEL_Color.FromRGB( 255, 248, 220 ) );
			NamedColors.Add( "crimson", DRAROVEL_Color.FromRGB( 220, 20, 60 ) );
			NamedColors.Add( "cyan", DRAROVEL_Color.FromRGB( 0, 255, 255 ) );
			NamedColors.Add( "darkblue", DRAROVEL_Color.FromRGB( 0, 0, 139 ) );
			NamedColors.Add( "darkcyan", DRAROVEL_Color.FromRGB( 0, 139, 139 ) );
			NamedColors.Add( "darkgoldenrod", DRAROVEL_Color.FromRGB( 184, 134, 11 ) );
			NamedColors.Add( "darkgray", DRAROVEL_Color.FromRGB( 169, 169, 169 ) );
			NamedColors.Add( "darkgreen", DRAROVEL_Color.FromRGB( 0, 100, 0 ) );
			NamedColors.Add( "darkgrey", DRAROVEL_Color.FromRGB( 169, 169, 169 ) );
			NamedColors.Add( "darkkhaki", DRAROVEL_Color.FromRGB( 189, 183, 107 ) );
			NamedColors.Add( "darkmagenta", DRAROVEL_Color.FromRGB( 139, 0, 139 ) );
			NamedColors.Add( "darkolivegreen", DRAROVEL_Color.FromRGB( 85, 107, 47 ) );
			NamedColors.Add( "darkorange", DRAROVEL_Color.FromRGB( 255, 140, 0 ) );
			NamedColors.Add( "darkorchid", DRAROVEL_Color.FromRGB( 153, 50, 204 ) );
			NamedColors.Add( "darkred", DRAROVEL_Color.FromRGB( 139, 0, 0 ) );
			NamedColors.Add( "darksalmon", DRAROVEL_Color.FromRGB( 233, 150, 122 ) );
			NamedColors.Add( "darkseagreen", DRAROVEL_Color.FromRGB( 143, 188, 143 ) );
			NamedColors.Add( "darkslateblue", DRAROVEL_Color.FromRGB( 72, 61, 139 ) );
			NamedColors.Add( "darkslategray", DRAROVEL_Color.FromRGB( 47, 79, 79 ) );
			NamedColors.Add( "darkslategrey", DRAROVEL_Color.FromRGB( 47, 79, 79 ) );
			NamedColors.Add( "darkturquoise", DRAROVEL_Color.FromRGB( 0, 206, 209 ) );
			NamedColors.Add( "darkviolet", DRAROVEL_Color.FromRGB( 148, 0, 211 ) );
			NamedColors.Add( "deeppink", DRAROVEL_Color.FromRGB( 255, 20, 147 ) );
			NamedColors.Add( "deepskyblue", DRAROVEL_Color.FromRGB( 0, 191, 255 ) );
			NamedColors.Add( "dimgray", DRAROVEL_Color.FromRGB( 105, 105, 105 ) );
			NamedColors.Add( "dimgrey", DRAROVEL_Color.FromRGB( 105, 105, 105 ) );
			NamedColors.Add( "dodgerblue", DRAROVEL_Color.FromRGB( 30, 144, 255 ) );
			NamedColors.Add( "firebrick", DRAROVEL_Color.FromRGB( 178, 34, 34 ) );
			NamedColors.Add( "floralwhite", DRAROVEL_Color.FromRGB( 255, 250, 240 ) );
			NamedColors.Add( "forestgreen", DRAROVEL_Color.FromRGB( 34, 139, 34 ) );
			NamedColors.Add( "fuchsia", DRAROVEL_Color.FromRGB( 255, 0, 255 ) );
			NamedColors.Add( "gainsboro", DRAROVEL_Color.FromRGB( 220, 220, 220 ) );
			NamedColors.Add( "ghostwhite", DRAROVEL_Color.FromRGB( 248, 248, 255 ) );
			NamedColors.Add( "gold", DRAROVEL_Color.FromRGB( 255, 215, 0 ) );
			NamedColors.Add( "goldenrod", DRAROVEL_Color.FromRGB( 218, 165, 32 ) );
			NamedColors.Add( "gray", DRAROVEL_Color.FromRGB( 128, 128, 128 ) );
			NamedColors.Add( "green", DRAROVEL_Color.FromRGB( 0, 128, 0 ) );
			NamedColors.Add( "greenyellow", DRAROVEL_Color.FromRGB( 173, 255, 47 ) );
			NamedColors.Add( "grey", DRAROVEL_Color.FromRGB( 128, 128, 128 ) );
			NamedColors.Add( "honeydew", DRAROVEL_Color.FromRGB( 240, 255, 240 ) );
			NamedColors.Add( "hotpink", DRAROVEL_Color.FromRGB( 255, 105, 180 ) );
			NamedColors.Add( "indianred", DRAROVEL_Color.FromRGB( 205, 92, 92 ) );
			NamedColors.Add( "indigo", DRAROVEL_Color.FromRGB( 75, 0, 130 ) );
			NamedColors.Add( "ivory", DRAROVEL_Color.FromRGB( 255, 255, 240 ) );
			NamedColors.Add( "khaki", DRAROVEL_Color.FromRGB( 240, 230, 140 ) );
			NamedColors.Add( "lavender", DRAROVEL_Color.FromRGB( 230, 230, 250 ) );
			NamedColors.Add( "lavenderblush", DRAROVEL_Color.FromRGB( 255, 240, 245 ) );
			NamedColors.Add( "lawngreen", DRAROVEL_Color.FromRGB( 124, 252, 0 ) );
			NamedColors.Add( "lemonchiffon", DRAROVEL_Color.FromRGB( 255, 250, 205 ) );
			NamedColors.Add( "lightblue", DRAROVEL_Color.FromRGB( 173, 216, 230 ) );
			NamedColors.Add( "lightcoral", DRAROVEL_Color.FromRGB( 240, 128, 128 ) );
			NamedColors.Add( "lightcyan", DRAROVEL_Color.FromRGB( 224, 255, 255 ) );
			NamedColors.Add( "lightgoldenrodyellow", DRAROVEL_Color.FromRGB( 250, 250, 210 ) );
			NamedColors.Add( "lightgray", DRAROVEL_Color.FromRGB( 211, 211, 211 ) );
			NamedColors.Add( "lightgreen", DRAROVEL_Color.FromRGB( 144, 238, 144 ) );
			NamedColors.Add( "lightgrey", DRAROVEL_Color.FromRGB( 211, 211, 211 ) );
			NamedColors.Add( "lightpink", DRAROVEL_Color.FromRGB( 255, 182, 193 ) );
			NamedColors.Add( "lightsalmon", DRAROVEL_Color.FromRGB( 255, 160, 122 ) );
			NamedColors.Add( "lightseagreen", DRAROVEL_Color.FromRGB( 32, 178, 170 ) );
			NamedColors.Add( "lightskyblue", DRAROVEL_Color.FromRGB( 135, 206, 250 ) );
			NamedColors.Add( "lightslategray", DRAROVEL_Color.FromRGB( 119, 136, 153 ) );
			NamedColors.Add( "lightslategrey", DRAROVEL_Color.FromRGB( 119, 136, 153 ) );
			NamedColors.Add( "lightsteelblue", DRAROVEL_Color.FromRGB( 176, 196, 222 ) );
			NamedColors.Add( "lightyellow", DRAROVEL_Color.FromRGB( 255, 255, 224 ) );
			NamedColors.Add( "lime", DRAROVEL_Color.FromRGB( 0, 255, 0 ) );
			NamedColors.Add( "limegreen", DRAROVEL_Color.FromRGB( 50, 205, 50 ) );
			NamedColors.Add( "linen", DRAROVEL_Color.FromRGB( 250, 240, 230 ) );
			NamedColors.Add( "magenta", DRAROVEL_Color.FromRGB( 255, 0, 255 ) );
			NamedColors.Add( "maroon", DRAROVEL_Color.FromRGB( 128, 0, 0 ) );
			NamedColors.Add( "mediumaquamarine", DRAROVEL_Color.FromRGB( 102, 205, 170 ) );
			NamedColors.Add( "mediumblue", DRAROVEL_Color.FromRGB( 0, 0, 205 ) );
			NamedColors.Add( "mediumorchid", DRAROVEL_Color.FromRGB( 186, 85, 211 ) );
			NamedColors.Add( "mediumpurple", DRAROVEL_Color.FromRGB( 147, 112, 219 ) );
			NamedColors.Add( "mediumseagreen", DRAROVEL_Color.FromRGB( 60, 179, 113 ) );
			NamedColors.Add( "mediumslateblue", DRAROVEL_Color.FromRGB( 123, 104, 238 ) );
			NamedColors.Add( "mediumspringgreen", DRAROVEL_Color.FromRGB( 0, 250, 154 ) );
			NamedColors.Add( "mediumturquoise", DRAROVEL_Color.FromRGB( 72, 209, 204 ) );
			NamedColors.Add( "mediumvioletred", DRAROVEL_Color.FromRGB( 199, 21, 133 ) );
			NamedColors.Add( "midnightblue", DRAROVEL_Color.FromRGB( 25, 25, 112 ) );
			NamedColors.Add( "mintcream", DRAROVEL_Color.FromRGB( 245, 255, 250 ) );
			NamedColors.Add( "mistyrose", DRAROVEL_Color.FromRGB( 255, 228, 225 ) );
			NamedColors.Add( "moccasin", DRAROVEL_Color.FromRGB( 255, 228, 181 ) );
			NamedColors.Add( "navajowhite", DRAROVEL_Color.FromRGB( 255, 222, 173 ) );
			NamedColors.Add( "navy", DRAROVEL_Color.FromRGB( 0, 0, 128 ) );
			NamedColors.Add( "oldlace", DRAROVEL_Color.FromRGB( 253, 245, 230 ) );
			NamedColors.Add( "olive", DRAROVEL_Color.FromRGB( 128, 128, 0 ) );
			NamedColors.Add( "olivedrab", DRAROVEL_Color.FromRGB( 107, 142, 35 ) );
			NamedColors.Add( "orange", DRAROVEL_Color.FromRGB( 255, 165, 0 ) );
			NamedColors.Add( "orangered", DRAROVEL_Color.FromRGB( 255, 69, 0 ) );
			NamedColors.Add( "orchid", DRAROVEL_Color.FromRGB( 218, 112, 214 ) );
			NamedColors.Add( "palegoldenrod", DRAROVEL_Color.FromRGB( 238, 232, 170 ) );
			NamedColors.Add( "palegreen", DRAROVEL_Color.FromRGB( 152, 251, 152 ) );
			NamedColors.Add( "paleturquoise", DRAROVEL_Color.FromRGB( 175, 238, 238 ) );
			NamedColors.Add( "palevioletred", DRAROVEL_Color.FromRGB( 219, 112, 147 ) );
			NamedColors.Add( "papayawhip", DRAROVEL_Color.FromRGB( 255, 239, 213 ) );
			NamedColors.Add( "peachpuff", DRAROVEL_Color.FromRGB( 255, 218, 185 ) );
			NamedColors.Add( "peru", DRAROVEL_Color.FromRGB( 205, 133, 63 ) );
			NamedColors.Add( "pink", DRAROVEL_Color.FromRGB( 255, 192, 203 ) );
			NamedColors.Add( "plum", DRAROVEL_Color.FromRGB( 221, 160, 221 ) );
			NamedColors.Add( "powderblue", DRAROVEL_Color.FromRGB( 176, 224, 230 ) );
			NamedColors.Add( "purple", DRAROVEL_Color.FromRGB( 128, 0, 128 ) );
			NamedColors.Add( "red", DRAROVEL_Color.FromRGB( 255, 0, 0 ) );
			NamedColors.Add( "rosybrown", DRAROVEL_Color.FromRGB( 188, 143, 143 ) );
			NamedColors.Add( "royalblue", DRAROVEL_Color.FromRGB( 65, 105, 225 ) );
			NamedColors.Add( "saddlebrown", DRAROVEL_Color.FromRGB( 139, 69, 19 ) );
			NamedColors.Add( "salmon", DRAROVEL_Color.FromRGB( 250, 128, 114 ) );
			NamedColors.Add( "sandybrown", DRAROVEL_Color.FromRGB( 244, 164, 96 ) );
			NamedColors.Add( "seagreen", DRAROVEL_Color.FromRGB( 46, 139, 87 ) );
			NamedColors.Add( "seashell", DRAROVEL_Color.FromRGB( 255, 245, 238 ) );
			NamedColors.Add( "sienna", DRAROVEL_Color.FromRGB( 160, 82, 45 ) );
			NamedColors.Add( "silver", DRAROVEL_Color.FromRGB( 192, 192, 192 ) );
			NamedColors.Add( "skyblue", DRAROVEL_Color.FromRGB( 135, 206, 235 ) );
			NamedColors.Add( "slateblue", DRAROVEL_Color.FromRGB( 106, 90, 205 ) );
			NamedColors.Add( "slategray", DRAROVEL_Color.FromRGB( 112, 128, 144 ) );
			NamedColors.Add( "slategrey", DRAROVEL_Color.FromRGB( 112, 128, 144 ) );
			NamedColors.Add( "snow", DRAROVEL_Color.FromRGB( 255, 250, 250 ) );
			NamedColors.Add( "springgreen", DRAROVEL_Color.FromRGB( 0, 255, 127 ) );
			NamedColors.Add( "steelblue", DRAROVEL_Color.FromRGB( 70, 130, 180 ) );
			NamedColors.Add( "tan", DRAROVEL_Color.FromRGB( 210, 180, 140 ) );
			NamedColors.Add( "teal", DRAROVEL_Color.FromRGB( 0, 128, 128 ) );
			NamedColors.Add( "thistle", DRAROVEL_Color.FromRGB( 216, 191, 216 ) );
			NamedColors.Add( "tomato", DRAROVEL_Color.FromRGB( 255, 99, 71 ) );
			NamedColors.Add( "turquoise", DRAROVEL_Color.FromRGB( 64, 224, 208 ) );
			NamedColors.Add( "violet", DRAROVEL_Color.FromRGB( 238, 130, 238 ) );
			NamedColors.Add( "wheat", DRAROVEL_Color.FromRGB( 245, 222, 179 ) );
			NamedColors.Add( "white", DRAROVEL_Color.FromRGB( 255, 255, 255 ) );
			NamedColors.Add( "whitesmoke", DRAROVEL_Color.FromRGB( 245, 245, 245 ) );
			NamedColors.Add( "yellow", DRAROVEL_Color.FromRGB( 255, 255, 0 ) );
			NamedColors.Add( "yellowgreen", DRAROVEL_Color.FromRGB( 154, 205, 50 ) );
			// This entry makes parseColor return white rather than black for "none". The fill or
			// stroke itself is switched off separately through fillStyleType.
			NamedColors.Add( "none", DRAROVEL_Color.FromRGB( 255, 255, 255 ) );
		}

		/// <summary>
		/// Each group pushes a copy of the current style, so children inherit it and their changes
		/// are undone by CloseContext.
		/// </summary>
		public void OpenGroup(
			 )
		{
			// The first item passes null because there is no parent item to copy.
			if ( StyleStack.Count > 0 )
				StyleStack.Push( new SvgStyleStackItem( StyleStack.Peek() as SvgStyleStackItem ) );
			else
				StyleStack.Push( new SvgStyleStackItem( null ) );
		}

		/// <summary>
		/// Pops and frees the top style item, which drops every attribute and transform set since
		/// the matching OpenGroup. On an empty stack it does nothing.
		/// </summary>
		public void CloseContext(
			 )
		{
			SvgStyleStackItem _st;

			if ( StyleStack.Count > 0 )
				_st = StyleStack.Pop() as SvgStyleStackItem ;
			else
				_st = null ;

			if ( _st != null )
			{ object obj_ = _st; RTL.__Global.FreeObject( ref obj_ ); _st = (SvgStyleStackItem)obj_; };
		}

		#endregion SVG parser

		#region Path parser

		/// <summary>
		/// Starts a new path by clearing the point and subpath buffers and counters. SubpathStartX
		/// and SubpathStartY are left as they were, which is why DoPath resets them itself.
		/// </summary>
		public void BeginPath(
			 )
		{
			PointCount   = 0                 ;
			PointBuffer.Clear();
			SubpathStartIndex = 0                   ;
			SubpathCount = 0                   ;
			SubpathLengths.Clear();
			SubpathStartPending = false ;
		}

		/// <summary>
		/// Must be called once for every subpath, including the last, before WritePath(4), because
		/// SubpathCount and SubpathLengths are only updated here.
		/// </summary>
		public void EndSubpath(
			 )
		{
			int _cnt ;

			// Records how many points the finished subpath holds. Example: PointCount 12 and SubpathStartIndex 5
			// write 7.
			_cnt = PointCount - SubpathStartIndex      ;
			SubpathLengths.WriteInteger( _cnt );
			SubpathStartIndex = PointCount             ;
			++SubpathCount;
		}

		/// <summary>
		/// Repeats the subpath's first point. The untransformed start is passed, so AddPoint
		/// applies the same transform it gave the original point.
		/// </summary>
		public void CloseSubpath(
			 )
		{
			AddPoint( SubpathStartX, SubpathStartY );
		}

		/// <summary>
		/// Applies the top style item's affine CDHo transform, x' = x·CDHo[0] + y·CDHo[2] + CDHo[4]
		/// and y' = x·CDHo[1] + y·CDHo[3] + CDHo[5], and appends the result to PointBuffer.
		/// Example: CDHo [2,0,0,2,10,0] maps (1,1) to (12,2). It needs a style item on StyleStack.
		/// </summary>
		public void AddPoint(
			 double _x                                                    ,
			 double _y                                                      
		)
		{
			double _prex ;
			double _prey ;

			SvgStyleStackItem _top = StyleStack.Peek() as SvgStyleStackItem;

			_prex = _x * _top.CDHo[ 0 ] + _y * _top.CDHo[ 2 ] + _top.CDHo[ 4 ];
			_prey = _x * _top.CDHo[ 1 ] + _y * _top.CDHo[ 3 ] + _top.CDHo[ 5 ];

			// after transformations
			PointBuffer.WriteDouble( _prex );
			PointBuffer.WriteDouble( _prey );
			
			// The subpath start is stored before transformation, because CloseSubpath and DoPath's
			// current point both work in untransformed coordinates.
			if ( SubpathStartPending )
			{
				SubpathStartX = _x   ;
				SubpathStartY = _y   ;
				SubpathStartPending = false ;
			}

			++PointCount;
		}

		/// <summary>
		/// Appends one record for the current path: the header built from the top style item, then
		/// the PointBuffer points. Opcode 3 adds the text block and opcode 4 adds the subpath
		/// lengths; callers in this class pass 1 (open), 2 (closed) or 4 (multi-part).
		/// </summary>
		public void WritePath(
			 int _pathOp                                                  
		)
		{
			SvgStyleStackItem _style ;
			int _dataLen;
			float _h1 ;
			float _h2 ;
			float _h3 ;
			float _h4 ;
			double _fw ;

			// The style is read from the top item at call time, after every attribute of the
			// element has been applied to it.
			_style = StyleStack.Peek() as SvgStyleStackItem;

			( PathHeader as SvgPathHeader ).opcode = _pathOp;

			// Colours are split into hue, saturation and lightness and rebuilt with alpha =
			// fillOpacity × groupOpacity; values of 0.5 and 0.5 give an alpha of 0.25.
			_h1 = _style.fillColor.H;
			_h2 = _style.fillColor.S;
			_h3 = _style.fillColor.L;
			_h4 = (float)( _style.fillOpacity * _style.groupOpacity );

			( PathHeader as SvgPathHeader ).brushColor = DRAROVEL_Color.FromAHSL( _h4, _h1, _h2, _h3 ).ARGB ;

			// fillOn comes from fillStyleType, so fill="none" gives a clear brush.
			if ( _style.fillOn == 1 )
				( PathHeader as SvgPathHeader ).brushStyle = DRAROVEL_BrushStyle.Solid;
			else
				( PathHeader as SvgPathHeader ).brushStyle = DRAROVEL_BrushStyle.Clear;

			_h1 = _style.strokeColor.H;
			_h2 = _style.strokeColor.S;
			_h3 = _style.strokeColor.L;
			_h4 = (float)( _style.strokeOpacity * _style.groupOpacity );

			( PathHeader as SvgPathHeader ).penColor = DRAROVEL_Color.FromAHSL( _h4, _h1, _h2, _h3 ).ARGB;

			// The stroke width is scaled by the square root of the transform's absolute
			// determinant, the geometric mean of its two axis scales. It is stored in thousandths
			// plus 1, so any positive width stays non-zero. Example: width 1.5 under scale(2,8)
			// gives det 16, factor 4, and 6 × 1000 + 1 = 6001.
			if ( ( _style.strokeWidth > 0 ) && ( _style.strokeColor != DRAROVEL_Color.None ) )
			{
				// x and y scaling
				_fw = _style.strokeWidth * RTL.__Global.Sqrt( RTL.__Global.Abs( _style.CDHo[ 0 ] * _style.CDHo[ 3 ] - _style.CDHo[ 2 ] * _style.CDHo[ 1 ] ) );
				( PathHeader as SvgPathHeader ).penWidth = (int)RTL.__Global.RoundS( ( _fw * 1000.0 ) + 1.0 );
			}
			else
			{
				( PathHeader as SvgPathHeader ).penWidth = 0;  // pen will be hidden
				// This clears strokeOn on the style item itself, so the stroke stays off for later
				// paths that use the same item.
				_style.strokeOn = 0;
			}

			// LineCap
			( PathHeader as SvgPathHeader ).lineCapStyle = ( _style.capStyle );

			// LineJoin
			( PathHeader as SvgPathHeader ).lineJoinStyle = ( _style.joinStyle );

			// DashStyle
			if ( _style.strokeOn == 1 )
				( PathHeader as SvgPathHeader ).penStyle = _style.dashStyle;
			else
			if ( ( ( PathHeader as SvgPathHeader ).opcode == 2 ) ||
				 ( ( PathHeader as SvgPathHeader ).opcode == 4 ) ) // closed path without stroke
			{
				// Closed and filled without a stroke, the pen is cleared. Other unstroked cases
				// assign no penStyle, so the value left in PathHeader by the previous record
				// remains.
				if ( _style.fillOn == 1 )
					( PathHeader as SvgPathHeader ).penStyle = DRAROVEL_PenStyle.Clear;
			}

			// points number
			( PathHeader as SvgPathHeader ).pointCount = PointCount;

			// visibility
			( PathHeader as SvgPathHeader ).visible = _style.display;

			// write path data
			( PathHeader as SvgPathHeader ).Write( DrawingStream );

			// write points data
			PointBuffer.SaveToStream( DrawingStream );

			// text data
			if ( _pathOp == 3 )
			{
				// The length covers the whole text block: angle (8 bytes), font size (8),
				// anchoring (4) and any bytes after them. DrawSymbol subtracts 16 + 4 to get the text
				// byte count.
				_dataLen = (int)RTL.TStreamExtender.Size( TextBuffer );
				DrawingStream.WriteInteger( _dataLen );
				// and another data
				TextBuffer.SaveToStream( DrawingStream );
			}

			// subarcs lenghs
			if ( _pathOp == 4 )
			{
				// Opcode 4 data is the subpath count followed by each subpath's point count, as
				// EndSubpath wrote them.
				DrawingStream.WriteInteger( SubpathCount );
				SubpathLengths.SaveToStream( DrawingStream );
			}
		}

		/// <summary>
		/// Writes a header with opcode 0 as the end marker; DrawSymbol stops there, so it has to be
		/// the last record written. The other header fields hold whatever the last WritePath left
		/// and are ignored.
		/// </summary>
		public void Finish(
			 )
		{
			( PathHeader as SvgPathHeader ).opcode = 0; // break reading of path data
			( PathHeader as SvgPathHeader ).Write( DrawingStream );
		}

		#region Elements parser

		/// <summary>
		/// Applies each attribute of a group element to the top style item, with "style" expanded
		/// by ApplyStyle. The changes stay on that item until it is popped, so OpenGroup must push
		/// the group's own item before this call.
		/// </summary>
		public void DoGroup(
			 IVBSAXAttributes _attr                                        
		)
		{
			for ( int i = 0 ; i < _attr.Length ; i++ )
			{
				if ( _attr.GetLocalName( i ) == "style" )
					ApplyStyle( _attr.GetValue( i ) );
				else
					ApplyAttribute( _attr.GetLocalName( i ), _attr.GetValue( i ) );
			}
		}

		/// <summary>
		/// Splits an inline style on ';' and ':' and passes the tokens to ApplyAttribute as
		/// name/value pairs; "fill:red;stroke-width:2" gives fill=red and stroke-width=2. A lone
		/// token left at the end is ignored.
		/// </summary>
		public void ApplyStyle(
			 string _style                                                  
		)
		{
			DRAROVEL_Tokenizer _params                                        ;
			_params = new DRAROVEL_Tokenizer();
			try	{
				_params.Execute( _style, new char[]{ ';', ':' } ) ;

				for ( int i = 0 ; i + 1 < _params.Result.Count; i += 2 )
				{
					ApplyAttribute( _params.Result[ i ], _params.Result[ i + 1 ] ) ;
				}
			}
			finally	{
				object obj_ = _params;  RTL.__Global.FreeObject( ref obj_ ); _params = (DRAROVEL_Tokenizer)obj_;   
			}
		}

		/// <summary>
		/// Routes one presentation attribute to the top style item, converting the value with
		/// fillStyleType, parseColor, units, lineCap, lineJoin or lineDashed. Unknown names are
		/// ignored, and nothing happens when the top is not a style item. Element handlers call it
		/// as well, so their attributes also change the shared top item.
		/// </summary>
		public void ApplyAttribute(
			 string _name                                                 ,
			 string _value                                                  
		)
		{
			SvgStyleStackItem _top                                                  ;

			// current stack item
			_top = StyleStack.Peek() as SvgStyleStackItem;

			// not interested
			if ( _top == null )
			{
				return;
			}

			if ( _name == "style" )
				ApplyStyle( _value );
			else
			if ( _name == "display" )
			{
				// display only moves from 1 to 0: once "none" has hidden an item, a later display
				// value on that item has no effect.
				if ( _top.display == 1 )
					_top.display = fillStyleType( _value );
			}
			else
			if ( _name == "fill" )
			{
				// The switch and the colour are both set from the same value; for "none" the
				// switch turns off.
				_top.fillOn = fillStyleType( _value );
				_top.fillColor  = parseColor( _value );
			}
			else
			if ( _name == "fill-opacity" )
				_top.fillOpacity = units( _value );
			else
			if ( _name == "stroke" )
			{
				_top.strokeOn = fillStyleType( _value );
				_top.strokeColor = parseColor( _value );
			}
			else
			if ( _name == "stroke-width" )
				_top.strokeWidth = units( _value );
			else
			if ( _name == "stroke-linecap" )
				_top.capStyle = lineCap( _value );
			else
			if ( _name == "stroke-linejoin" )
				_top.joinStyle = lineJoin( _value );
			else
			if ( _name == "stroke-opacity" )
				_top.strokeOpacity = units( _value );
			else
			if ( _name == "stroke-dasharray" )
				_top.dashStyle = lineDashed( _value );
			else
			if ( _name == "opacity" )
				_top.groupOpacity = units( _value );
			else
			if ( _name == "font-size" )
				_top.fontSize = units( _value );
			else
			if ( _name == "font-family" )
				_top.fontFamily = _value;
			else
			if ( _name == "text-anchor" )
				_top.textAnchor = _value;
			else
			if ( _name == "transform" )
				ApplyTransform( _value );
		}

		/// <summary>
		/// Splits a transform list on parentheses and walks the name/argument token pairs, applying
		/// each known transform through ConcatTransform in list order. Each new matrix is
		/// multiplied in front of the current one, so the last transform listed acts on points
		/// first. Example: a translate by (10,0) listed before a scale by 2 moves (1,0) to (2,0)
		/// and then to (12,0). Unknown tokens are skipped one at a time.
		/// </summary>
		public void ApplyTransform(
			 string _str                                                    
		)
		{
			int i;
			DRAROVEL_Tokenizer _params;
			_params = new DRAROVEL_Tokenizer();
			try {
				_params.Execute( _str, new char[]{ '(', ')' } );

				i = 0;
				while ( i < _params.Result.Count )
				{
					// Each name is followed by its argument token, so the index steps past both.
					if ( _params.Result[ i ] == "matrix" )
					{
						i++;
						ApplyMatrix( _params.Result[ i ] );
						i++;
					}
					else
					if ( _params.Result[ i ] == "translate" )
					{
						i++;
						ApplyTranslate( _params.Result[ i ] );
						i++;
					}
					else
					if ( _params.Result[ i ] == "scale" )
					{
						i++;
						ApplyScale( _params.Result[ i ] );
						i++;
					}
					else
					if ( _params.Result[ i ] == "rotate" )
					{
						i++;
						ApplyRotate( _params.Result[ i ] );
						i++;
					}
					else
					if ( _params.Result[ i ] == "skewX" )
					{
						i++;
						SkewX( RTL.__Global.DotStrToFloat( _params.Result[ i ] ) );
						i++;
					}
					else
					if ( _params.Result[ i ] == "skewY" )
					{
						i++;
						SkewY( RTL.__Global.DotStrToFloat( _params.Result[ i ] ) );
						i++;
					}
					else i++;
				}
			}
			finally {
				object obj_ = _params;  RTL.__Global.FreeObject( ref obj_ ); _params = (DRAROVEL_Tokenizer)obj_;   
			}
		}

		/// <summary>
		/// Parses the six matrix values a to f and concatenates them. A list of any other length is
		/// ignored.
		/// </summary>
		public void ApplyMatrix(
			 string _str                                                    
		)
		{
			double[] _mtx ;
			int _mtxCount ;

			_mtx = null ;
			_mtxCount = 0 ;

			ParseNumberList( _str, ref _mtx, ref _mtxCount );

			if ( _mtxCount == 6 )
				ConcatTransform( _mtx );
		}

		/// <summary>
		/// Multiplies the given matrix in front of the top item's CDHo and stores _mtx itself as
		/// the new CDHo. The array passed in thereby belongs to the style item, and the caller must
		/// not reuse it.
		/// </summary>
		public void ConcatTransform(
			 double[] _mtx                                                  
		)
		{
			SvgStyleStackItem _top                                                  ;

			// current stack item
			_top = StyleStack.Peek() as SvgStyleStackItem;

			MultiplyMatrix( _mtx, _top.CDHo );

			_top.CDHo = _mtx;
		}

		/// <summary>
		/// Overwrites _c1M with _c1M × _c2M for 2×3 affine matrices stored as [a,b,c,d,e,f], where
		/// x' = a·x + c·y + e and y' = b·x + d·y + f. The product applies _c1M first, then _c2M.
		/// Example: translate [1,0,0,1,10,0] times scale [2,0,0,2,0,0] gives [2,0,0,2,20,0].
		/// </summary>
		public void MultiplyMatrix(
			 double[] _c1M                                                ,
			 double[] _c2M                                                   
		)
		{
			// matrix multiplication
			double _x0 ;
			double _y0 ;
			double _dx ;

			// The new entries 0, 2 and 4 stay in locals until the end, because the lines that
			// compute entries 1, 3 and 5 still need the old entries 0, 2 and 4.
			_x0 = _c1M[ 0 ] * _c2M[ 0 ] + _c1M[ 1 ] * _c2M[ 2 ];
			_y0 = _c1M[ 2 ] * _c2M[ 0 ] + _c1M[ 3 ] * _c2M[ 2 ];
			_dx = _c1M[ 4 ] * _c2M[ 0 ] + _c1M[ 5 ] * _c2M[ 2 ] + _c2M[ 4 ];

			_c1M[ 1 ] = _c1M[ 0 ] * _c2M[ 1 ] + _c1M[ 1 ] * _c2M[ 3 ];
			_c1M[ 3 ] = _c1M[ 2 ] * _c2M[ 1 ] + _c1M[ 3 ] * _c2M[ 3 ];
			_c1M[ 5 ] = _c1M[ 4 ] * _c2M[ 1 ] + _c1M[ 5 ] * _c2M[ 3 ] + _c2M[ 5 ];
			_c1M[ 0 ] = _x0;
			_c1M[ 2 ] = _y0;
			_c1M[ 4 ] = _dx;
		}

		/// <summary>
		/// One value translates along x only; two values give x and y.
		/// </summary>
		public void ApplyTranslate(
			 string _str                                                    
		)
		{
			double[] _mtx ;
			int _mtxCount ;

			// retrieve values
			_mtx = null ;
			_mtxCount = 0 ;

			ParseNumberList( _str, ref _mtx, ref _mtxCount );

			// optimized transformation
			if ( _mtxCount == 2 )
				Translate( _mtx[ 0 ], _mtx[ 1 ] );
			else
				Translate( _mtx[ 0 ], 0.0d );
		}

		/// <summary>
		/// Builds an identity matrix with entries 4 and 5 set to the offsets and concatenates it.
		/// </summary>
		public void Translate(
			 double _dx                                                   ,
			 double _dy                                                     
		)
		{
			double[] _mtx                                             ;
			_mtx = null                                               ;
			System.Array.Resize<double>( ref _mtx, 6 );

			_mtx[ 0 ] = 1.0d;
			_mtx[ 1 ] = 0.0d;
			_mtx[ 2 ] = 0.0d;
			_mtx[ 3 ] = 1.0d;
			_mtx[ 4 ] = _dx;
			_mtx[ 5 ] = _dy;
			ConcatTransform( _mtx );
		}

		/// <summary>
		/// A single value scales both axes equally; two values scale x and y separately.
		/// </summary>
		public void ApplyScale(
			 string _str                                                    
		)
		{
			double[] _mtx ;
			int _mtxCount ;

			// retrieve values
			_mtx = null ;
			_mtxCount = 0 ;

			ParseNumberList( _str, ref _mtx, ref _mtxCount );

			// optimized transformation
			if ( _mtxCount == 2 )
				Scale( _mtx[ 0 ], _mtx[ 1 ] );
			else
				Scale( _mtx[ 0 ], _mtx[ 0 ] );
		}

		public void Scale(
			 double _sx                                                   ,
			 double _sy                                                     
		)
		{
			double[] _mtx                                             ;
			_mtx = null                                               ;
			System.Array.Resize<double>( ref _mtx, 6 );

			_mtx[ 0 ] = _sx;
			_mtx[ 1 ] = 0.0d;
			_mtx[ 2 ] = 0.0d;
			_mtx[ 3 ] = _sy;
			_mtx[ 4 ] = 0.0d;
			_mtx[ 5 ] = 0.0d;
			ConcatTransform( _mtx );
		}

		/// <summary>
		/// With three values the rotation turns about (cx, cy). The calls below run translate to
		/// the centre, rotate, then translate back; because each is multiplied in front, points are
		/// first moved by (−cx, −cy), rotated, then moved back. Example: rotate 90 about (1,1) maps
		/// (2,1) to (1,2).
		/// </summary>
		public void ApplyRotate(
			 string _str                                                    
		)
		{
			double[] _mtx ;
			int _mtxCount ;

			// retrieve values
			_mtx = null ;
			_mtxCount = 0 ;

			ParseNumberList( _str, ref _mtx, ref _mtxCount );

			// optimized transformation
			if ( _mtxCount == 3 )
			{
				Translate( _mtx[ 1 ], _mtx[ 2 ] );
				Rotate( _mtx[ 0 ] );
				Translate( -1 * _mtx[ 1 ], -1 * _mtx[ 2 ] );
			}
			else
				Rotate( _mtx[ 0 ] );
		}

		/// <summary>
		/// Converts degrees to radians and concatenates [cos, sin, −sin, cos, 0, 0], so x' = x·cos
		/// − y·sin and y' = x·sin + y·cos. Example: 90 degrees maps (1,0) to (0,1).
		/// </summary>
		public void Rotate(
			 double _a                                                      
		)
		{
			double[] _mtx ;
			double _angle ;
			double sin_theta = 0 ;
			double cos_theta = 0 ;

			_mtx = null ;
			System.Array.Resize<double>( ref _mtx,  6 );
			_angle = _a * 3.141592653589793 / 180.0;
			RTL.__Global.SinCos( _angle, ref sin_theta, ref cos_theta );
			
			_mtx[ 0 ] =   cos_theta;
			_mtx[ 1 ] =   sin_theta;
			_mtx[ 2 ] = - sin_theta;
			_mtx[ 3 ] =   cos_theta;
			_mtx[ 4 ] =   0.0d;
			_mtx[ 5 ] =   0.0d;

			ConcatTransform( _mtx ) ;
		}

		/// <summary>
		/// Concatenates a shear with tan(angle) in entry 2, so x' = x + y·tan(angle); 45 degrees
		/// maps (0,1) to (1,1).
		/// </summary>
		public void SkewX(
			 double _angle                                                  
		)
		{
			double[] _mtx ;
			double angle ;

			angle = _angle * 3.141592653589793 / 180.0;
			_mtx = null ;
			System.Array.Resize<double>( ref _mtx,  6 );
			_mtx[ 0 ] =   1.0d;
			_mtx[ 1 ] =   0.0d;
			_mtx[ 2 ] = RTL.__Global.Tan( angle );
			_mtx[ 3 ] =   1.0d;
			_mtx[ 4 ] =   0.0d;
			_mtx[ 5 ] =   0.0d;

			ConcatTransform( _mtx );
		}

		/// <summary>
		/// Concatenates a shear with tan(angle) in entry 1, so y' = y + x·tan(angle); 45 degrees
		/// maps (1,0) to (1,1).
		/// </summary>
		public void SkewY(
			 double _angle                                                  
		)
		{
			double[] _mtx ;
			double angle ;

			angle = _angle * 3.141592653589793 / 180.0;
			_mtx = null ;
			System.Array.Resize<double>( ref _mtx,  6 );

			_mtx[ 0 ] =   1.0d;
			_mtx[ 1 ] = RTL.__Global.Tan( angle );
			_mtx[ 2 ] =   0.0d;
			_mtx[ 3 ] =   1.0d;
			_mtx[ 4 ] =   0.0d;
			_mtx[ 5 ] =   0.0d;

			ConcatTransform( _mtx );
		}

		/// <summary>
		/// Reads the root element's width, height, center-x, center-y and viewBox. It sets ViewBox,
		/// LabelRect and BoundaryRect, derives ScaleX and ScaleY, and computes ViewCenter. Percent
		/// sizes are taken of 600, and a missing or zero size becomes 600. Both scales end up equal
		/// to the smaller one.
		/// </summary>
		public void DoSVG(
			 IVBSAXAttributes _attr                                       
		)
		{
			string _width ;
			string _height ;
			string _viewbox ;
			double _x ;
			double _y ;
			double _w ;
			double _h ;
			double _fw ;
			double _fh ;
			string _cx ;
			string _cy ;

			_width = null ;
			_height = null ;
			_viewbox = null ;
			_x = 0.0 ;
			_y = 0.0 ;
			_cx = null ;
			_cy = null ;

			for ( int i = 0 ; i < _attr.Length ; i++ )
			{
				if ( _attr.GetLocalName( i ) == "width" )
					_width = _attr.GetValue( i );
				else
				if ( _attr.GetLocalName( i ) == "height" )
					_height = _attr.GetValue( i );
				else
				if ( _attr.GetLocalName( i ) == "center-x" )
					_cx = _attr.GetValue( i );
				else
				if ( _attr.GetLocalName( i ) == "center-y" )
					_cy = _attr.GetValue( i );
				else
				if ( _attr.GetLocalName( i ) == "viewBox" )
					_viewbox = _attr.GetValue( i );
			}

			DRAROVEL_Tokenizer _params;
			_params = new DRAROVEL_Tokenizer();
			try	{
				// viewBox values are split on spaces only. With fewer than four tokens, the
				// element size is used as the view box.
				_params.ExecuteEx( _viewbox, ' ' );

				if ( _params.Result.Count > 3 )
				{
					// set viewbox dimensions
					_x = RTL.__Global.DotStrToFloat( _params.Result[ 0 ] );
					_y = RTL.__Global.DotStrToFloat( _params.Result[ 1 ] );
					_w = RTL.__Global.DotStrToFloat( _params.Result[ 2 ] );
					_h = RTL.__Global.DotStrToFloat( _params.Result[ 3 ] );
					ViewBox = RTL.__Global.RectF( (float)_x, (float)_y, (float)(_x + _w), (float)(_y + _h) );
					LabelRect = RTL.__Global.RectF( (float)_x, (float)_y, (float)(_x + _w), (float)(_y + _h) );
					BoundaryRect = RTL.__Global.RectF( (float)_x, (float)_y, (float)(_x + _w), (float)(_y + _h) );

					// calculate both scales
					_fw = units( _width );
					_fh = units( _height );

					// percent of the default size
					if ( RTL.__Global.Pos( "%", _width ) >= 0 )
						_fw = 600 * _fw / 100;

					// A non-negative Pos means the value contains '%', and the number is then
					// taken as a percent of 600: 50 percent gives 300.
					if ( RTL.__Global.Pos( "%", _height ) >= 0 )
						_fh = 600 * _fh / 100;

					// A size that is missing or parses to 0 falls back to 600.
					if ( _fw == 0 )
						_fw = 600 ;
					if ( _fh == 0 )
						_fh = 600 ;

					// The scale is output size over view box size. Example: a viewBox "0 0 100 50"
					// with width 200 and no height gives _fw 200 and _fh 600, so ScaleX is 2 and
					// ScaleY is 12; the final step keeps 2 for both.
					if ( _fw != 0 )
						ScaleX = _fw / _w;
					else
						ScaleX = 1.0 ;
					if ( _fh != 0 )
						ScaleY = _fh / _h;
					else
						ScaleY = 1.0 ;
				}
				else
				{
					// set element dimensions
					_w = units( _width );
					_h = units( _height );

					// percent of the default size
					if ( RTL.__Global.Pos( "%", _width ) >= 0 )
						_w = 600 * _w / 100;

					if ( RTL.__Global.Pos( "%", _height ) >= 0 )
						_h = 600 * _h / 100;

					if ( _w == 0 )
						_w = 600 ;
					if ( _h == 0 )
						_h = 600 ;

					// Without a usable viewBox the origin stays at 0,0 and the element size
					// becomes the view box, scaled onto 600: a width of 300 gives ScaleX 2.
					ViewBox = RTL.__Global.RectF( (float)_x, (float)_y, (float)_w, (float)_h );
					LabelRect = RTL.__Global.RectF( (float)_x, (float)_y, (float)_w, (float)_h );
					BoundaryRect = RTL.__Global.RectF( (float)_x, (float)_y, (float)_w, (float)_h );

					if ( _w != 0 )
						ScaleX = 600 / _w;
					else
						ScaleX = 1.0 ;

					if ( _h != 0 )
						ScaleY = 600 / _h;
					else
						ScaleY = 1.0 ;
				}

				// set the center of the viewport
				_fw = RTL.__Global.RoundS( ( ViewBox.Right - ViewBox.Left ) / 2.0f );
				_fh = RTL.__Global.RoundS( ( ViewBox.Bottom - ViewBox.Top ) / 2.0f );

				// override center x
				if ( !RTL.__Global.IsStringEmpty( _cx ) )
				{
					// center-x and center-y replace the half sizes computed above.
					_fw = units( _cx );
				}

				// override center y
				if ( !RTL.__Global.IsStringEmpty( _cy ) )
				{
					_fh = units( _cy );
				}

				// Percent centre values are also taken of 600: 25 percent gives 150.
				if ( RTL.__Global.Pos( "%", _cx ) >= 0 )
					_fw = 600 * _fw / 100 ;

				if ( RTL.__Global.Pos( "%", _cy ) >= 0 )
					_fh = 600 * _fh / 100 ;

				ViewCenter = RTL.__Global.PointF( (float)_fw, (float)_fh );
			}
			finally {
				object obj_ = _params;  RTL.__Global.FreeObject( ref obj_ ); _params = (DRAROVEL_Tokenizer)obj_;   
			}
			// choose the smaller scale
			if ( ScaleX > ScaleY )
				ScaleX = ScaleY ;
			else
				ScaleY = ScaleX ;
		}

		/// <summary>
		/// Reads a rect's geometry and passes every other attribute to ApplyAttribute. An id of
		/// LABEL or BOUNDRY only records LabelRect or BoundaryRect and draws nothing. Any other
		/// rect becomes a closed path (opcode 2), with rounded corners when rx or ry is non-zero.
		/// </summary>
		public void DoRect(
			 IVBSAXAttributes _attr                                       
		)
		{
			double _x ;
			double _y ;
			double _w ;
			double _h ;
			double _rx ;
			double _ry ;
			string _type ;
			double _angle ;

			_x = 0.0 ;
			_y = 0.0 ;
			_w = 0.0 ;
			_h = 0.0 ;
			_rx = 0.0 ;
			_ry = 0.0 ;
			_type = null ;

			for ( int i = 0 ; i < _attr.Length ; i++ )
			{
				if ( _attr.GetLocalName( i ) == "id" )
					_type = _attr.GetValue( i );
				else
				if ( _attr.GetLocalName( i ) == "x" )
					_x = units( _attr.GetValue( i ) );
				else
				if ( _attr.GetLocalName( i ) == "y" )
					_y = units( _attr.GetValue( i ) );
				else
				if ( _attr.GetLocalName( i ) == "width" )
					_w = units( _attr.GetValue( i ) );
				else
				if ( _attr.GetLocalName( i ) == "height" )
					_h = units( _attr.GetValue( i ) );
				else
				if ( _attr.GetLocalName( i ) == "rx" )
					_rx = units( _attr.GetValue( i ) );
				else
				if ( _attr.GetLocalName( i ) == "ry" )
					_ry = units( _attr.GetValue( i ) );
				else
					ApplyAttribute( _attr.GetLocalName( i ), _attr.GetValue( i ) );
			}

			if ( _type == "LABEL" )
			{
				// label auto-size
				LabelRect = RTL.__Global.RectF( (float)_x, (float)_y, (float)(_x + _w), (float)(_y + _h) );
			}
			else if ( _type == "BOUNDRY" )
			{
				// boundry
				BoundaryRect = RTL.__Global.RectF( (float)_x, (float)_y, (float)( _x + _w ), (float)( _y + _h ) );
			}
			else
			{
				BeginPath();
				// A zero ry takes the value of rx.
				if ( _ry == 0.0 )
				{
					_ry = _rx ;
				}

				// Sharp corners: the four corners in order from the top-left, then the first point
				// again so the outline closes.
				if ( ( _rx == 0.0 ) &&
					 ( _ry == 0.0 ) )
				{
					AddPoint( _x      , _y );
					AddPoint( _x + _w , _y );
					AddPoint( _x + _w , _y + _h );
					AddPoint( _x      , _y + _h );
					AddPoint( _x      , _y ); // we need to return to firstpoint
				}
				else
				{
					// 4 x pi/2 checkpoints
					_angle = Math.PI ;
					// Rounded corners: each quarter ellipse is sampled in steps of 0.1 radian, in
					// y-down order top-left (π to 3π/2), top-right, bottom-right, bottom-left.
					// Each corner's centre sits rx and ry in from its two edges.
					for ( ; _angle <= ( Math.PI * 3 ) / 2 ; _angle = _angle + 0.1 )
					{
						AddPoint( ( _rx * RTL.__Global.Cos( _angle ) ) + _x + _rx,
							  ( _ry * RTL.__Global.Sin( _angle ) ) + _y + _ry );
					}

					_angle = ( Math.PI * 3 ) / 2 ;
					for ( ; _angle <= ( Math.PI * 2 ) ; _angle = _angle + 0.1 )
					{
						AddPoint( ( _rx * RTL.__Global.Cos( _angle ) ) + _x + _w - _rx,
							  ( _ry * RTL.__Global.Sin( _angle ) ) + _y + _ry );
					}

					_angle = 0 ;
					for ( ; _angle <= Math.PI / 2 ; _angle = _angle + 0.1 )
					{
						AddPoint( ( _rx * RTL.__Global.Cos( _angle ) ) + _x + _w - _rx,
							  ( _ry * RTL.__Global.Sin( _angle ) ) + _y + _h - _ry );
					}

					_angle = Math.PI / 2 ;
					for ( ; _angle <= Math.PI ; _angle = _angle + 0.1 )
					{
						AddPoint( ( _rx * RTL.__Global.Cos( _angle ) ) + _x + _rx,
							  ( _ry * RTL.__Global.Sin( _angle ) ) + _y + _h - _ry );
					}

					// path closed
					AddPoint( _x,
						   _y + _ry - 0.1 );
				}

				// Rectangles of either kind are written as closed paths.
				WritePath( 2 );	
			}
		}

		/// <summary>
		/// Builds a two-point open path (opcode 1) from x1, y1, x2 and y2, which are parsed as
		/// plain numbers with DotStrToFloat rather than through units().
		/// </summary>
		public void DoLine(
			 IVBSAXAttributes _attr                                       
		)
		{
			double _x1 ;
			double _y1 ;
			double _x2 ;
			double _y2 ;

			_x1 = 0.0 ;
			_y1 = 0.0 ;
			_x2 = 0.0 ;
			_y2 = 0.0 ;

			for ( int i = 0 ; i < _attr.Length ; i++ )
			{
				if ( _attr.GetLocalName( i ) == "x1" )
					_x1 = RTL.__Global.DotStrToFloat( _attr.GetValue( i ) );
				else
				if ( _attr.GetLocalName( i ) == "y1" )
					_y1 = RTL.__Global.DotStrToFloat( _attr.GetValue( i ) );
				else
				if ( _attr.GetLocalName( i ) == "x2" )
					_x2 = RTL.__Global.DotStrToFloat( _attr.GetValue( i ) );
				else
				if ( _attr.GetLocalName( i ) == "y2" )
					_y2 = RTL.__Global.DotStrToFloat( _attr.GetValue( i ) );
				else
					ApplyAttribute( _attr.GetLocalName( i ), _attr.GetValue( i ) );
			}

			BeginPath();
			AddPoint( _x1, _y1 );
			AddPoint( _x2, _y2 );

			WritePath( 1 );
		}

		/// <summary>
		/// Reads cx, cy and r through units() and writes the flattened circle as a closed path.
		/// </summary>
		public void DoCircle(
			 IVBSAXAttributes _attr                                       
		)
		{
			double _x ;
			double _y ;
			double _r ;

			_x = 0.0 ;
			_y = 0.0 ;
			_r = 0.0 ;

			for ( int i = 0 ; i < _attr.Length ; i++ )
			{
				if ( _attr.GetLocalName( i ) == "cx" )
					_x = units( _attr.GetValue( i ) );
				else
				if ( _attr.GetLocalName( i ) == "cy" )
					_y = units( _attr.GetValue( i ) );
				else
				if ( _attr.GetLocalName( i ) == "r" )
					_r = units( _attr.GetValue( i ) );
				else
					ApplyAttribute( _attr.GetLocalName( i ), _attr.GetValue( i ) );
			}

			BeginPath();
			// The circle is traced as a full ellipse from its leftmost point. Start and end
			// coincide, which triggers the full-turn branch in FlattenEllipseArc.
			FlattenEllipseArc( _x, _y, _x - _r, _y, _x, _y + _r, _x - _r, _y, _x - _r, _y );
			WritePath( 2 );
		}

		/// <summary>
		/// Works like DoCircle but with separate radii. The axis points lie directly left of and
		/// below the centre, so FlattenEllipseArc sees no rotation. Values are parsed with
		/// DotStrToFloat, not units().
		/// </summary>
		public void DoEllipse(
			 IVBSAXAttributes _attr                                       
		)
		{
			double _x ;
			double _y ;
			double _rx ;
			double _ry ;

			_x = 0.0 ;
			_y = 0.0 ;
			_rx = 0.0 ;
			_ry = 0.0 ;

			for ( int i = 0 ; i < _attr.Length ; i++ )
			{
				if ( _attr.GetLocalName( i ) == "cx" )
					_x = RTL.__Global.DotStrToFloat( _attr.GetValue( i ) );
				else
				if ( _attr.GetLocalName( i ) == "cy" )
					_y = RTL.__Global.DotStrToFloat( _attr.GetValue( i ) );
				else
				if ( _attr.GetLocalName( i ) == "rx" )
					_rx = RTL.__Global.DotStrToFloat( _attr.GetValue( i ) );
				else
				if ( _attr.GetLocalName( i ) == "ry" )
					_ry = RTL.__Global.DotStrToFloat( _attr.GetValue( i ) );
				else
					ApplyAttribute( _attr.GetLocalName( i ), _attr.GetValue( i ) );
			}

			BeginPath();
			FlattenEllipseArc( _x, _y, _x - _rx, _y, _x, _y + _ry, _x - _rx, _y, _x - _rx, _y );
			WritePath( 2 );
		}

		/// <summary>
		/// Reads the points list as alternating x and y values and writes an open path (opcode 1).
		/// A trailing odd value is dropped: 5 numbers give 2 points.
		/// </summary>
		public void DoPolyline(
			 IVBSAXAttributes _attr                                       
		)
		{
			int i;
			int _count ;
			string _points ;
			double[] d2;

			// retrieve attibutes
			_points = null ;
			d2 = null ;
			_count = 0 ;

			for ( i = 0 ; i < _attr.Length ; i++ )
			{
				if ( _attr.GetLocalName( i ) == "points" )
					_points = _attr.GetValue( i );
				else
					ApplyAttribute( _attr.GetLocalName( i ), _attr.GetValue( i ) );
			}

			// path definition
			BeginPath();

			ParseNumberList( _points, ref d2, ref _count );

			for ( i = 0 ; i < _count - 1; i += 2 )
			{
				AddPoint( d2[ i ], d2[ i + 1 ] );
			}

			WritePath( 1 );

		}

		/// <summary>
		/// Works like DoPolyline but writes a closed path (opcode 2); the first point is not
		/// repeated at the end.
		/// </summary>
		public void DoPolygon(
			 IVBSAXAttributes _attr                                       
		)
		{
			int i;
			string _points ;
			double[] d2;

			// retrieve attibutes
			_points = null ;
			d2 = null ;
			int _valuesCount = 0 ;

			for ( i = 0 ; i < _attr.Length ; i++ )
			{
				if ( _attr.GetLocalName( i ) == "points" )
					_points = _attr.GetValue( i );
				else
					ApplyAttribute( _attr.GetLocalName( i ), _attr.GetValue( i ) );
			}

			// path definition
			BeginPath();

			ParseNumberList( _points, ref d2, ref _valuesCount );

			for ( i = 0 ; i < _valuesCount - 1; i += 2 )
			{
				AddPoint( d2[ i ], d2[ i + 1 ] );
			}

			WritePath( 2 );
		}

		/// <summary>
		/// Records the text anchor as the path's single point and fills TextBuffer with the 20
		/// bytes that DrawSymbol reads before the text: angle in radians (8 bytes), font size (8)
		/// and anchoring code (4). It writes no record itself; a text record appears only when
		/// WritePath(3) is called afterwards.
		/// </summary>
		public void DoText(
			 IVBSAXAttributes _attr                                       
		)
		{
			double _x, _y, _angle;
			SvgStyleStackItem _st ;
			int _align;

			// retrieve attibutes
			_x = 0 ;
			_y = 0 ;
			_angle = 0 ;

			for ( int i = 0 ; i < _attr.Length ; i++ )
			{
				if ( _attr.GetLocalName( i ) == "x" )
					_x = units( _attr.GetValue( i ) );	  // x
				else
				if ( _attr.GetLocalName( i ) == "y" )
					_y = units( _attr.GetValue( i ) );	  // y
				else
				if ( (_attr.GetLocalName( i ) == "rotate") )
					_angle = units( _attr.GetValue( i ) ); // text rotation
				else
					ApplyAttribute( _attr.GetLocalName( i ), _attr.GetValue( i ) );
			}

			BeginPath();
			AddPoint( _x, _y );				// text place

			// degrees to radians
			_angle = _angle * 3.141592653589793 / 180.0;

			// save angle in buffer
			TextBuffer.Clear();
			TextBuffer.WriteDouble( _angle );	// text angle
			// save font size
			_st = StyleStack.Peek() as SvgStyleStackItem ;
			// A zero font size becomes 10 on the style item itself, so later elements that use the
			// same item also get 10.
			if ( _st.fontSize == 0 )
				_st.fontSize = 10 ;

			TextBuffer.WriteDouble( _st.fontSize ); // font size

			// save text anchoring
			if ( _st.textAnchor == "start" )
				_align = 1 ;
			else
			if ( _st.textAnchor == "middle" )
				_align = 2 ;
			else
			if ( _st.textAnchor == "end" )
				_align = 3 ;
			else
				_align = 0 ;

			// Anchoring codes: start is 1, middle 2, end 3, and anything else 0.
			TextBuffer.WriteInteger( _align );
		}

		/// <summary>
		/// Parses the d attribute token by token. A command letter sets how many numbers it needs
		/// (_state). Numbers collect in _args, and each time enough have arrived the command runs
		/// and the count resets, so repeated coordinate groups repeat the command. The current and
		/// last control points pass through the Path* methods by reference. One subpath is written
		/// open (opcode 1), or closed (opcode 2) if any z or Z appeared; several subpaths give
		/// opcode 4.
		/// </summary>
		public void DoPath(
			 IVBSAXAttributes _attr                                       
		)
		{
			SvgPathItems _items ;
			int _i ;
			int _state ;
			int _count ;
			string _pathOp ;
			double _curX ;
			double _curY ;
			double _ctrlX ;
			double _ctrlY ;
			bool _prev_closed;
			double[] _args ;
			object obj_ ;

			_items = new SvgPathItems();
			_pathOp = null ;
			_args = null ;

			_items.data = new StringBuilder();
			try	{
				for ( int i = 0 ; i < _attr.Length ; i++ )
				{
					if ( _attr.GetLocalName( i ) == "d" )
						_items.data.Append( _attr.GetValue( i ) );
					else
						ApplyAttribute( _attr.GetLocalName( i ), _attr.GetValue( i ) );
				}

				_count = 0;
				_state = 0;
				_i = 0;
				_items.len = _items.data.Length;

				_prev_closed = false ;

				// Ten slots cover the largest argument group, which is seven for an arc; numbers
				// beyond ten are dropped.
				System.Array.Resize<double>( ref _args, 10 );
				BeginPath();
				// NaN marks an unknown current point, which the Path* methods treat as 0 when they
				// need a start.
				SubpathStartX   = double.NaN;
				SubpathStartY = double.NaN;
			   
				_curX = double.NaN;
				_curY = double.NaN;
				_ctrlX = double.NaN;
				_ctrlY = double.NaN;

				_items.item = new StringBuilder();
				try {
					while ( _i < _items.len )
					{
						NextPathToken( ref _items, ref _i );
						// An empty token means NextPathToken has reached the end of the data.
						if ( _items.item.Length == 0 )
							break; // end of data stream
						
						// A token whose first character is in the CharInSet set is a number;
						// anything else is a command letter.
						if ( RTL.__Global.CharInSet( _items.item[ 0 ], new BranoMex.Elements.System.Set<char>(new byte[]{0,0,0,0,0,104,255,3,32,0,0,0,32}) ) )
						{
							if ( _count < 10 )
							{
								_args[ _count ] = RTL.__Global.DotStrToFloat( _items.item.ToString() );
								++_count;
							}

							// Example: after "L" (_state 2), the tokens 10 20 30 40 run PathLineTo
							// twice, for (10,20) and then (30,40).
							if ( _count >= _state )
							{
								// process data
								switch ( _pathOp[ 0 ] ) 
								{
									// A moveto also runs PathLineTo, so its point is added like
									// any line point, and coordinate pairs after it draw lines.
									case 'M' :
									case 'm' :
										PathLineTo( ref _curX, ref _curY, ref _ctrlX, ref _ctrlY,
											_args, _pathOp == "m" ); break;
									case 'L' :
									case 'l' :
										PathLineTo( ref _curX, ref _curY, ref _ctrlX, ref _ctrlY,
											_args, _pathOp == "l" ); break;
									case 'H' :
									case 'h' :
										PathHorizontalLineTo( ref _curX, ref _curY, ref _ctrlX, ref _ctrlY,
											_args, _pathOp == "h" ); break;
									case 'V' :
									case 'v' :
										PathVerticalLineTo( ref _curX, ref _curY, ref _ctrlX, ref _ctrlY,
											_args, _pathOp == "v" ); break;
									case 'A' :
									case 'a' :
										PathArcTo( ref _curX, ref _curY, ref _ctrlX, ref _ctrlY,
											_args, _pathOp == "a" ); break;
									case 'C' :
									case 'c' :
										PathCubicTo( ref _curX, ref _curY, ref _ctrlX, ref _ctrlY,
											_args, _pathOp == "c" ); break;
									case 'S' :
									case 's' :
										PathSmoothCubicTo( ref _curX, ref _curY, ref _ctrlX, ref _ctrlY,
											_args, _pathOp == "s" ); break;
									case 'Q' :
									case 'q' :
										PathQuadraticTo( ref _curX, ref _curY, ref _ctrlX, ref _ctrlY,
											_args, _pathOp == "q" ); break;
									case 'T' :
									case 't' :
										PathSmoothQuadraticTo( ref _curX, ref _curY, ref _ctrlX, ref _ctrlY,
											_args, _pathOp == "t" ); break;
									// For letters without a handler, _state is 0, so this runs
									// after every number; with at least two numbers, the last two
									// become the current point.
									default : 
									{
										if ( _count >= 2 )
										{
											// some error but react normaly
											_curX = _args[ _count - 2 ];
											_curY = _args[ _count - 1 ];
										}
									} 
									break;
								}

								_count = 0;
							}
						}
						else
						{
							// first predicate
							_pathOp = _items.item.ToString();
							// Argument counts per command: h and v take 1, m, l and t take 2, q
							// and s take 4, c takes 6, a takes 7; any other letter takes 0.
							switch ( RTL.__Global.LowCase( _pathOp[ 0 ] ) )
							{
								case 'v' :
								case 'h' :
									// jedn.
									_state = 1;
									break;
								case 'm' :
								case 'l' :
								case 't' :
									// dwie
									_state = 2;
									break;
								case 'q' :
								case 's' :
									// cztery
									_state = 4;
									break;
								case 'c' :
									// szesc
									_state = 6 ;
									break ;
								case 'a' : 
									// siedem
									_state = 7;
									break ;
								default  :
									// brak
									_state = 0;
									break ;
							}

							// not a coordinate operator
							if ( ( _pathOp == "m" ) || ( _pathOp == "M" ) )
							{
								// A moveto finishes any subpath in progress and sets
								// SubpathStartPending, so the next point becomes the new subpath
								// start.
								SubpathStartPending = true;
								if ( PointCount > 0 )
									EndSubpath();

								_count = 0 ;
								// For an absolute M the current point goes back to the previous
								// subpath start. A relative m keeps the current point, so its
								// offset is measured from where the last command ended.
								if ( _pathOp == "M" )
								{
									// make old state
									_curX = SubpathStartX ;
									_curY = SubpathStartY ;
								}
							}
							else
							if ( _pathOp == "z" )
							{
								// close subpath and return back to start point in subpath
								_prev_closed= true ;
								// z and Z are handled the same way: the start point is repeated
								// and becomes the current point, and _prev_closed records that the
								// path had a closing command.
								CloseSubpath() ;
								_curX = SubpathStartX ;
								_curY = SubpathStartY ;
								_count = 0 ;
							}
							else
							if ( _pathOp == "Z" )
							{
								// close subpath and return back to start point in subpath
								_prev_closed = true;
								CloseSubpath() ;
								_curX = SubpathStartX ;
								_curY = SubpathStartY ;
								_count = 0 ;
							}
						}
					}
				}
				finally {
					// The token builder is freed even when a handler throws.
					obj_ = _items.item; RTL.__Global.FreeObject( ref obj_ ); _items.item = (StringBuilder)obj_; 
				}

				// closed path
				if ( PointCount > 0 )
				{
					// The last subpath is finished here, because inside the loop only a following
					// M calls EndSubpath.
					EndSubpath();
					
					if ( SubpathCount == 1 )
					{
						if ( _prev_closed )
							WritePath( 2 );
						else
							WritePath( 1 );
					}
					else
						WritePath( 4 );
				}
			}
			finally {
				obj_ = _items.data; RTL.__Global.FreeObject( ref obj_ ); _items.data = (StringBuilder)obj_; 
			}
		}

		#endregion Elements parser

		/// <summary>
		/// True when CompareText reports the given unit name equal to the suffix stored in
		/// _items.un.
		/// </summary>
		internal static bool IsUnit(
			 ref SvgUnit  _items                                              ,
			 string _item                                                   
		)
		{
			bool result2 = false ;
			result2 = ( RTL.__Global.CompareText( _item, _items.un ) == 0 ) ;
			return result2;
		}

		/// <summary>
		/// Floating remainder truncated toward zero. Example: FloatMod(3.5*pi, 2*pi) = 1.5*pi.
		/// </summary>
		internal static double FloatMod(
			 double _counter                                              ,
			 double _add                                                    
		)
		{
			double result = 0.0 ;
			int _intVal;
			// The quotient is truncated toward zero, so a negative counter gives a negative
			// result; FlattenEllipseArc adds 4π before calling to keep the result positive.
			_intVal = (int)RTL.__Global.TruncS( _counter / _add );
			result = _counter - _add * _intVal;
			return result ;
		}

		/// <summary>
		/// Approximates one arc piece, from angle _theta1 to _theta2 on an ellipse with radii _rx
		/// and _ry rotated by _rotation degrees about the centre, with a single cubic Bézier. It
		/// passes the two control points and the end point to PathCubicTo, which flattens the curve
		/// from the current point.
		/// </summary>
		internal void AddArcSegment(
			 ref double _curX                                             ,
			 ref double _curY                                             ,
			 ref double _ctrlX                                            ,
			 ref double _ctrlY                                            ,
			 double _center_x                                             ,
			 double _center_y                                             ,
			 double _theta1                                               ,
			 double _theta2                                               ,
			 double _rx                                                   ,
			 double _ry                                                   ,
			 double _rotation                                               
		)
		{
			double x1;
			double y1;
			double x2;
			double y2;
			double x3;
			double y3;
			double delta;
			double t;
			double sinrotation = 0 ;
			double cosrotation = 0 ;
			double[] _mtx;

			// sin and cos in radians
			_rotation = _rotation * 3.141592653589793 / 180.0;
			RTL.__Global.SinCos( _rotation, ref sinrotation, ref cosrotation );

			// bow angle
			delta = 0.5 * ( _theta2 - _theta1 );

			// control points distance factor
			t = ( 2.6666666666666665 * RTL.__Global.Sin( 0.5 * delta ) * RTL.__Global.Sin( 0.5 * delta ) ) / RTL.__Global.Sin( delta );

			// t equals 4/3 × tan of a quarter of the piece's angle, because 2·sin²(δ/2)/sin δ =
			// tan(δ/2) and δ is half the piece. A quarter turn gives t ≈ 4/3 × 0.4142 ≈ 0.5523.
			// The first control point leaves the start along the tangent and the second reaches
			// the end along it, each scaled by t.
			x1 = _rx * ( RTL.__Global.Cos( _theta1 ) - t * RTL.__Global.Sin( _theta1 ) );
			y1 = _ry * ( RTL.__Global.Sin( _theta1 ) + t * RTL.__Global.Cos( _theta1 ) );
			x3 = _rx * RTL.__Global.Cos( _theta2 );
			y3 = _ry * RTL.__Global.Sin( _theta2 );
			x2 = x3 + _rx * ( t * RTL.__Global.Sin( _theta2 ) );
			y2 = y3 + _ry * ( -t * RTL.__Global.Cos( _theta2 ) );

			// move relative to center and rotate transformation
			_mtx = null ;
			System.Array.Resize<double>( ref _mtx, 6 );

			// Each point is rotated by _rotation and shifted by the centre. The array holds
			// x1,y1,x2,y2,x3,y3 in the absolute form that PathCubicTo takes when _relative is
			// false.
			_mtx[ 0 ] = _center_x + cosrotation * x1 - sinrotation * y1;
			_mtx[ 1 ] = _center_y + sinrotation * x1 + cosrotation * y1;
			_mtx[ 2 ] = _center_x + cosrotation * x2 - sinrotation * y2;
			_mtx[ 3 ] = _center_y + sinrotation * x2 + cosrotation * y2;
			_mtx[ 4 ] = _center_x + cosrotation * x3 - sinrotation * y3;
			_mtx[ 5 ] = _center_y + sinrotation * x3 + cosrotation * y3;
			PathCubicTo( ref _curX, ref _curY, ref _ctrlX, ref _ctrlY, _mtx , false );
		}
		/// <summary>
		/// Replaces marker colours with the symbol colours: RGB 0,0,1 and black take _symColor1,
		/// RGB 0,0,2 takes _symColor2, and every other colour passes through. When the chosen
		/// symbol colour equals DRAROVEL_Color.RenderColor, black or dim gray is used instead. The
		/// comparison uses the full ARGB value, alpha included.
		/// </summary>
		internal static DRAROVEL_Color MapFillColor(
			 ref SvgSymbolColors _localStackItem                                       ,
			 DRAROVEL_Color _color                                               
		)
		{
			DRAROVEL_Color result = new DRAROVEL_Color(); // DRAROVEL_Color
			if (  _color.ARGB == DRAROVEL_Color.FromRGB( (byte)( 0 ), (byte)( 0 ), (byte)( 1 ) ).ARGB  )
			{
				result = _localStackItem._symColor1;
				if ( result.ARGB == DRAROVEL_Color.RenderColor.ARGB  )
					result = DRAROVEL_Color.Black ;
			}
			else
			if (  _color.ARGB == DRAROVEL_Color.FromRGB( (byte)( 0 ), (byte)( 0 ), (byte)( 2 ) ).ARGB  )
			{
				result = _localStackItem._symColor2;
				if ( result.ARGB == DRAROVEL_Color.RenderColor.ARGB  )
					result = DRAROVEL_Color.DimGray ;
			}
			else
			if (  _color.ARGB == DRAROVEL_Color.Black.ARGB  )
			{
				result = _localStackItem._symColor1;
				if ( result.ARGB == DRAROVEL_Color.RenderColor.ARGB  )
					result = DRAROVEL_Color.Black ;
			}
			else
			result = _color;

			return result ;
		}

		/// <summary>
		/// Same mapping as MapFillColor for pens, except that black maps to _symColor2, so black strokes
		/// and black fills can take different symbol colours.
		/// </summary>
		internal static DRAROVEL_Color MapPenColor(
			 ref SvgSymbolColors _localStackItem                                       ,
			 DRAROVEL_Color _color                                               
		)
		{
			DRAROVEL_Color result = new DRAROVEL_Color(); // DRAROVEL_Color
			if (  _color.ARGB == DRAROVEL_Color.FromRGB( (byte)( 0 ), (byte)( 0 ), (byte)( 1 ) ).ARGB  )
			{
				result = _localStackItem._symColor1;
				if ( result.ARGB == DRAROVEL_Color.RenderColor.ARGB  )
					result = DRAROVEL_Color.Black ;
			}
			else
			if (  _color.ARGB == DRAROVEL_Color.FromRGB( (byte)( 0 ), (byte)( 0 ), (byte)( 2 ) ).ARGB  )
			{
				result = _localStackItem._symColor2;
				if ( result.ARGB == DRAROVEL_Color.RenderColor.ARGB  )
					result = DRAROVEL_Color.DimGray ;
			}
			else
			if (  _color.ARGB == DRAROVEL_Color.Black.ARGB  )
			{
				// A black stroke falls back to black, not dim gray, when _symColor2 is
				// RenderColor.
				result = _localStackItem._symColor2;
				if ( result.ARGB == DRAROVEL_Color.RenderColor.ARGB  )
					result = DRAROVEL_Color.Black ;
			}
			else
			result = _color;

			return result ;
		}

		/// <summary>
		/// Reads the next token from _items.data, starting at _pos, into _items.item and leaves
		/// _pos just after it. Characters up to space, and commas, are skipped as separators. A
		/// number starts with a sign or a character from the CharInSet set and runs while
		/// characters stay in that set; reaching a second '.' ends it. Any other character is a
		/// one-character command token. An empty item means the data is used up.
		/// </summary>
		internal static void NextPathToken(
			 ref SvgPathItems _items                                               ,
			 ref int _pos                                                   
		)
		{
			int _dots ;

			_items.item.Length = 0 ;

			// skip separators
			while ( ( _pos < _items.len ) &&
					( ( _items.data[ _pos ] <= ' ' ) || ( _items.data[ _pos ] == ',' ) ) )
				_pos = _pos + 1 ;

			if ( _pos >= _items.len )
				return ;

			if ( ( _items.data[ _pos ] == '-' ) || ( _items.data[ _pos ] == '+' ) ||
				 RTL.__Global.CharInSet( _items.data[ _pos ], new BranoMex.Elements.System.Set<char>(new byte[]{0,0,0,0,0,104,255,3,32,0,0,0,32}) ) )
			{
				// number
				while ( ( _items.data[ _pos ] == '-' ) || ( _items.data[ _pos ] == '+' ) )
				{
					_items.item.Append( _items.data[ _pos ] );
					_pos = _pos + 1 ;
				}

				_dots = 0 ;
				// A sign is let through only right after e or E. This keeps an exponent's sign
				// inside the number, while a sign anywhere else starts the next number.
				while ( ( _pos < _items.len ) &&
						( ( ( _items.data[ _pos ] != '-' ) && ( _items.data[ _pos ] != '+' ) ) ||
						  ( _items.data[ _pos - 1 ] == 'e' ) || ( _items.data[ _pos - 1 ] == 'E' ) ) &&
						RTL.__Global.CharInSet( _items.data[ _pos ], new BranoMex.Elements.System.Set<char>(new byte[]{0,0,0,0,0,104,255,3,32,0,0,0,32}) ) )
				{
					if ( _items.data[ _pos ] == '.' )
						_dots++ ;
					if ( _dots > 1 )
						break ;
					_items.item.Append( _items.data[ _pos ] );
					_pos = _pos + 1 ;
				}
			}
			else
			{
				// command
				_items.item.Append( _items.data[ _pos ] );
				_pos = _pos + 1 ;
			}
		}


		/// <summary>
		/// Converts an SVG arc from endpoint form to centre form and emits it as cubic pieces. The
		/// arguments are rx, ry, x-axis rotation in degrees, the large-arc flag, the sweep flag and
		/// the end point; the end point is relative to the current point when _relative is set. A
		/// flag counts as set only when it is exactly 1.0.
		/// </summary>
		internal void PathArcTo(
			 ref double _curX                                             ,
			 ref double _curY                                             ,
			 ref double _ctrlX                                            ,
			 ref double _ctrlY                                            ,
			 double[] _args                                               ,
			 bool _relative                                              
		)
		{
			double rx;
			double ry;
			double ang;
			bool large_arc;
			bool sweep_flag;
			double angle_rad ;
			double sin_th = 0 ;
			double cos_th = 0 ;
			double x0 ;
			double y0 ;
			double x2 ;
			double y2 ;
			double dx2 ;
			double dy2 ;
			double x1p ; 
			double y1p ;
			double h2;
			double lamda;
			double cxp ;
			double cyp ;
			double cx ;
			double cy ;
			double ux ;
			double uy ;
			double vx ;
			double vy ;
			double phi1 ;
			double phi2;

			rx           = _args[ 0 ] ;
			ry           = _args[ 1 ] ;
			ang          = _args[ 2 ] ;
			large_arc    = ( _args[ 3 ] == 1.0 ) ;
			sweep_flag   = ( _args[ 4 ] == 1.0 ) ;

			x0 = _curX ;
			y0 = _curY ;
			if ( _relative )
			{
				x2 = _curX + _args[ 5 ] ;
				y2 = _curY + _args[ 6 ] ;
			}
			else
			{
				x2 = _args[ 5 ] ;
				y2 = _args[ 6 ] ;
			}

			// A zero-length arc adds nothing and leaves the current point unchanged.
			if ( ( x0 == x2 ) && ( y0 == y2 ) )
				return;

			angle_rad = ang * Math.PI / 180.0;

			RTL.__Global.SinCos( angle_rad, ref sin_th, ref cos_th );
			if ( rx < 0.0 )
				rx = -rx;

			if ( ry < 0.0 )
				ry = -ry;

			// Step 1 : compute (x1', y1')
			dx2 = ( x0 - x2 ) / 2.0 ;
			dy2 = ( y0 - y2 ) / 2.0 ;
			// (x1p, y1p) is half the chord from end to start, rotated into the ellipse's axes.
			x1p =  cos_th * dx2 + sin_th * dy2 ;
			y1p = -sin_th * dx2 + cos_th * dy2 ;

			// check that radii are large enough
			if ( ry * ry > 0 )
				h2 = x1p * x1p / ( rx * rx ) + y1p * y1p / ( ry * ry );
			else
				h2 = 0.5;

			// Radii too small to span the chord are multiplied by √h2 so the end point lies on the
			// ellipse. Example: rx = ry = 1 with a chord of length 4 gives h2 = 4, so both radii
			// become 2.
			if ( h2 > 1.0 )
			{
				rx = rx * RTL.__Global.Sqrt( h2 );
				ry = ry * RTL.__Global.Sqrt( h2 );
			}

			// Step 2 : compute (cx', cy')
			lamda = rx * rx * y1p * y1p + ry * ry * x1p * x1p ;
			if ( lamda == 0 )
			{
				return ;
			}

			// Abs keeps a value that rounding pushes just below 0 from turning into NaN after the
			// radii were scaled to fit. The sign flips when the two flags are equal, which picks
			// the other of the two possible centres.
			lamda = RTL.__Global.Sqrt( RTL.__Global.Abs( ( rx * rx * ry * ry ) / lamda - 1.0 ) );

			if ( sweep_flag == large_arc )
				lamda = -lamda;

			cxp = lamda * rx * y1p / ry;
			cyp = -lamda * ry * x1p / rx;

			// Step 3: compute (cx, cy) from (cx', cy')
			cx = ( cos_th * cxp - sin_th * cyp ) + ( ( x0 + x2 ) / 2 );
			cy = ( sin_th * cxp + cos_th * cyp ) + ( ( y0 + y2 ) / 2 );

			// Step 4: compute phi1 and phi2
			ux = ( x1p - cxp ) / rx;
			uy = ( y1p - cyp ) / ry;
			vx = ( -x1p - cxp ) / rx;
			vy = ( -y1p - cyp ) / ry;

			// phi1 is the angle of the start vector u, taken from its x component through ArcCos
			// and given the sign of uy. phi2 is the signed angle from u to v, with its sign taken
			// from the cross product.
			lamda = RTL.__Global.Sqrt( RTL.__Global.Abs( ( ux * ux + uy * uy ) ) );
			if ( lamda == 0 )
			{
				return ;
			}

			lamda = ux / lamda ;
			// Clamping to [−1, 1] keeps ArcCos defined when rounding pushes the cosine slightly
			// out of range.
			if ( lamda < -1.0 )
				lamda = -1.0;
			else
			if ( lamda > 1.0 )
				lamda = 1.0;

			phi1 = RTL.__Global.ArcCos( lamda );

			// adjust the sign
			if ( uy < 0 )
				phi1 = -phi1;

			lamda = RTL.__Global.Sqrt( RTL.__Global.Abs( ( ux * ux + uy * uy ) * ( vx * vx + vy * vy ) ) );
			if ( lamda == 0 )
			{
				return ;
			}

			lamda = ( ux * vx + uy * vy ) / lamda;

			if ( lamda < -1.0 )
				lamda = -1.0;
			else
			if ( lamda > 1.0 )
				lamda = 1.0;

			phi2 = RTL.__Global.ArcCos( lamda );
			if ( ( ux * vy - vx * uy ) < 0 )
				phi2 = -phi2;

			// Now we can immediately draw particular arcs ( Notice result in radians )
			if ( ( sweep_flag ) && ( phi2 < 0 ) )
				phi2 = phi2 + 6.283185307179586;
			else
			if ( ( !sweep_flag ) && ( phi2 > 0 ) )
				phi2 = phi2 - 6.283185307179586;

			// The sweep flag has already forced phi2 positive or negative by adding or removing
			// 2π. The sweep is cut into pieces of at most 1.5717963267948964 radians: a half turn
			// (3.1416) gives ceil(1.9987) = 2 pieces, and three quarters (4.7124) gives 3.
			int arcs = RTL.__Global.CeilS( RTL.__Global.Abs( phi2 / 1.5717963267948964 ) );
			for ( int i = 0 ; i < arcs ; i++ )
			{
				// x0 and y0 are passed by reference, so each piece starts where the previous piece
				// ended.
				AddArcSegment ( ref x0, ref y0, ref _ctrlX, ref _ctrlY,
					   cx, cy,
					   phi1 + i * phi2 / arcs, ( phi1 + ( i + 1 ) * phi2 / arcs ),
					   rx, ry, ang );
			}

			// The current point is set from the arguments rather than from the last piece, so
			// rounding inside the pieces does not carry into later commands.
			if ( ( _relative ) )
			{
				_curX = _curX + _args[ 5 ] ;
				_curY = _curY + _args[ 6 ] ;
			}
			else
			{
				_curX = _args[ 5 ] ;
				_curY = _args[ 6 ] ;
			}

			// The stored control point is the end point itself, so a following S or T reflects it
			// onto the current point.
			_ctrlX = x2 ;
			_ctrlY = y2 ;
		}

		/// <summary>
		/// Moves the current point to the absolute target, or by the offset when _relative is set,
		/// and adds that point. A NaN current point counts as 0, so a leading relative m 10 20
		/// lands at (10,20). Clearing the control point makes a following S or T use the current
		/// point as its first control.
		/// </summary>
		internal void PathLineTo(
			 ref double _curX                                             ,
			 ref double _curY                                             ,
			 ref double _ctrlX                                            ,
			 ref double _ctrlY                                            ,
			 double[] _args                                               ,
			 bool _relative                                              
		)
		{
			// check for incorrect initial values
			double x0 = double.IsNaN( _curX ) ? 0.0 : _curX;
			double y0 = double.IsNaN( _curY ) ? 0.0  : _curY;
			if ( _relative )
			{
				_curX   = x0 + _args[ 0 ] ;
				_curY   = y0 + _args[ 1 ] ;
			}
			else
			{
				_curX = _args[ 0 ] ;
				_curY = _args[ 1 ] ;
			}

			AddPoint( _curX, _curY );

			_ctrlX = double.NaN;
			_ctrlY = double.NaN;
		}

		/// <summary>
		/// Changes only x, either absolute or relative to the current x (NaN counts as 0), and adds
		/// the point with the current y unchanged.
		/// </summary>
		internal void PathHorizontalLineTo(
			 ref double _curX                                             ,
			 ref double _curY                                             ,
			 ref double _ctrlX                                            ,
			 ref double _ctrlY                                            ,
			 double[] _args                                               ,
			 bool _relative                                              
		)
		{
			// check for incorrect initial values
			double x0 = double.IsNaN( _curX ) ? 0.0  : _curX;
			if ( _relative )
			{
				_curX   = x0 + _args[ 0 ] ;
			}
			else
			{
				_curX = _args[ 0 ] ;
			}

			AddPoint( _curX, _curY );

			_ctrlX = double.NaN;
			_ctrlY = double.NaN;
		}

		/// <summary>
		/// Mirrors PathHorizontalLineTo for y; the current x stays as it is.
		/// </summary>
		internal void PathVerticalLineTo(
			 ref double _curX                                             ,
			 ref double _curY                                             ,
			 ref double _ctrlX                                            ,
			 ref double _ctrlY                                            ,
			 double[] _args                                               ,
			 bool _relative                                              
		)
		{
			// check for incorrect initial values
			double y0 = double.IsNaN( _curY ) ? 0.0  : _curY;

			if ( _relative )
			{
				_curY   = y0 + _args[ 0 ] ;
			}
			else
			{
				_curY = _args[ 0 ] ;
			}

			AddPoint( _curX, _curY );

			_ctrlX = double.NaN;
			_ctrlY = double.NaN;
		}

		/// <summary>
		/// Resolves the two control points and the end point, absolute or relative to the start. It
		/// flattens the curve from the current point and then adds the end point, since the
		/// flattener emits only interior points. The second control point is kept for a following
		/// S.
		/// </summary>
		internal void PathCubicTo(
			 ref double _curX                                             ,
			 ref double _curY                                             ,
			 ref double _ctrlX                                            ,
			 ref double _ctrlY                                            ,
			 double[] _args                                               ,
			 bool _relative                                              
		)
		{
			double x1;
			double y1;
			double x2 ;
			double y2 ;
			double x3 ;
			double y3 ;
			double x0;
			double y0;

			// check for incorrect initial values
			x0 = double.IsNaN( _curX ) ? 0.0  : _curX;
			y0 = double.IsNaN( _curY ) ? 0.0  : _curY;

			if ( _relative )
			{
				x1 = x0 + _args[ 0 ] ;
				y1 = y0 + _args[ 1 ] ;
				x2 = x0 + _args[ 2 ] ;
				y2 = y0 + _args[ 3 ] ;
				x3 = x0 + _args[ 4 ] ;
				y3 = y0 + _args[ 5 ] ;
			}
			else
			{
				x1 = _args[ 0 ] ;
				y1 = _args[ 1 ] ;
				x2 = _args[ 2 ] ;
				y2 = _args[ 3 ] ;
				x3 = _args[ 4 ] ;
				y3 = _args[ 5 ] ;
			}

			FlattenCubicBezier( x0, y0, x1, y1, x2, y2, x3, y3, 0 );
			AddPoint( x3, y3 );
			_ctrlX = x2 ;
			_ctrlY = y2 ;
			_curX  = x3 ;
			_curY  = y3 ;
		}

		/// <summary>
		/// Takes the second control point and the end point from the arguments. The first control
		/// point is the previous control point reflected through the current point, or the current
		/// point itself when none is set. Example: current (10,10) and previous control (5,10) give
		/// (15,10).
		/// </summary>
		internal void PathSmoothCubicTo(
			 ref double _curX                                             ,
			 ref double _curY                                             ,
			 ref double _ctrlX                                            ,
			 ref double _ctrlY                                            ,
			 double[] _args                                               ,
			 bool _relative                                              
		)
		{
			double x1;
			double y1;
			double x2 ;
			double y2 ;
			double x_con ;
			double y_con ;
			double x0 ;
			double y0 ;

			// check for incorrect initial values
			x0 = double.IsNaN( _curX ) ? 0.0 : _curX;
			y0 = double.IsNaN( _curY ) ? 0.0 : _curY;

			if ( _relative )
			{
				x1 = x0 + _args[ 0 ] ;
				y1 = y0 + _args[ 1 ] ;
				x2 = x0 + _args[ 2 ] ;
				y2 = y0 + _args[ 3 ] ;
			}
			else
			{
				x1 = _args[ 0 ] ;
				y1 = _args[ 1 ] ;
				x2 = _args[ 2 ] ;
				y2 = _args[ 3 ] ;
			}

			// reflection of the previous control point
			if ( double.IsNaN( _ctrlX ) )
				x_con = x0 ;
			else
				x_con = 2.0 * x0 - _ctrlX ;

			if ( double.IsNaN( _ctrlY ) )
				y_con = y0 ;
			else
				y_con = 2.0 * y0 - _ctrlY ;

			FlattenCubicBezier( x0, y0, x_con, y_con, x1, y1, x2, y2, 0 );
			AddPoint( x2, y2 );
			_ctrlX = x1 ;
			_ctrlY = y1 ;
			_curX  = x2 ;
			_curY  = y2 ;
		}

		/// <summary>
		/// Flattens a quadratic curve from the current point through one control point to the end
		/// point, adds the end point, and keeps the control point for a following T.
		/// </summary>
		internal void PathQuadraticTo(
			 ref double _curX                                             ,
			 ref double _curY                                             ,
			 ref double _ctrlX                                            ,
			 ref double _ctrlY                                            ,
			 double[] _args                                               ,
			 bool _relative                                              
		)
		{
			double x1;
			double y1;
			double x2 ;
			double y2 ;
			double x0 ;
			double y0 ;

			// check for incorrect initial values
			x0 = double.IsNaN( _curX ) ? 0.0  : _curX;
			y0 = double.IsNaN( _curY ) ? 0.0  : _curY;

			if ( _relative )
			{
				x1 = x0 + _args[ 0 ] ;
				y1 = y0 + _args[ 1 ] ;
				x2 = x0 + _args[ 2 ] ;
				y2 = y0 + _args[ 3 ] ;
			}
			else
			{
				x1 = _args[ 0 ] ;
				y1 = _args[ 1 ] ;
				x2 = _args[ 2 ] ;
				y2 = _args[ 3 ] ;
			}

			FlattenQuadraticBezier( x0, y0, x1, y1, x2, y2, 0 );
			AddPoint( x2, y2 );

			_ctrlX = x1 ;
			_ctrlY = y1 ;
			_curX  = x2 ;
			_curY  = y2 ;
		}

		/// <summary>
		/// Reads only the end point. The control point is the previous one reflected through the
		/// current point, or the current point when none is set; storing the reflected point lets
		/// chained T commands keep reflecting. Example: current (4,0) and previous control (2,2)
		/// give (6,−2).
		/// </summary>
		internal void PathSmoothQuadraticTo(
			 ref double _curX                                             ,
			 ref double _curY                                             ,
			 ref double _ctrlX                                            ,
			 ref double _ctrlY                                            ,
			 double[] _args                                               ,
			 bool _relative                                              
		)
		{
			double x1;
			double y1;
			double x2 ;
			double y2 ;
			double x0 ;
			double y0 ;

			// check for incorrect initial values
			x0 = double.IsNaN( _curX ) ? 0.0  : _curX;
			y0 = double.IsNaN( _curY ) ? 0.0  : _curY;

			if ( _relative )
			{
				x2 = x0 + _args[ 0 ] ;
				y2 = y0 + _args[ 1 ] ;
			}
			else
			{
				x2 = _args[ 0 ] ;
				y2 = _args[ 1 ] ;
			}

			// reflection of the previous control point
			if ( double.IsNaN( _ctrlX ) )
				x1 = x0 ;
			else
				x1 = 2.0 * x0 - _ctrlX ;

			if ( double.IsNaN( _ctrlY ) )
				y1 = y0 ;
			else
				y1 = 2.0 * y0 - _ctrlY ;

			FlattenQuadraticBezier( x0, y0, x1, y1, x2, y2, 0 );
			AddPoint( x2, y2 );

			_ctrlX = x1 ;
			_ctrlY = y1 ;
			_curX  = x2 ;
			_curY  = y2 ;
		}

		#endregion

	}
}
