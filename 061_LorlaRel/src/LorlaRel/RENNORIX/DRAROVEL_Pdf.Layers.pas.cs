using System;
using System.Runtime.CompilerServices;
using System.Dynamic;
using System.Drawing;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   This class is useful for storing custom annotations on a PDF document.
	/// </summary>
	public class DRAROVEL_PdfCanvas : DRAROVEL_PdfObject
	{
		internal float fLeft;
		internal float fTop;
		internal float fWidth;
		internal float fHeight;
		internal float fFontSize;
		internal string fFontName;
		internal bool fFontBold;
		internal bool fFontItalic;
		internal int fReserved;
		internal string fLayerName;
		internal bool fTopmost;

		/// <summary>
		///   Creates a new canvas.
		/// </summary>
		/// <param name="_parent">
		///   PDF object parent.
		/// </param>
		/// <param name="_layerName">
		///   Layer name.
		/// </param>
		/// <param name="_left">
		///   Left margin offset.
		/// </param>
		/// <param name="_top">
		///   Top margin offset.
		/// </param>
		/// <param name="_width">
		///   Visible width on a given layer.
		/// </param>
		/// <param name="_height">
		///   Visible height on a given layer.
		/// </param>
		public DRAROVEL_PdfCanvas(
			DRAROVEL_PdfObject _parent,
			String _layerName,
			float _left,
			float _top,
			float _width,
			float _height
		)
			: base( _parent )
		{
			fLayerName = __Global.ToPdfLayerName( _layerName );
			fLeft = _left;
			fTop = _top;
			fWidth = _width;
			fHeight = _height;

			fFontSize = 8;
			fFontName = "Arial" ;
			fTopmost = false;
		}
		/// <inheritdoc/>
		protected internal override  void doDestroy()
		{
			base.doDestroy()  ;
		}
		internal DRAROVEL_PdfPage pageObject(
			 )
		{
			var parentPage = Parent.Parent as DRAROVEL_PdfPage ;
			return parentPage ;
		}
		/// <inheritdoc/>
		protected internal override  void renderContent(
			 )
		{

			// With an empty layer name the content is emitted without a BDC/EMC marked-content
			// wrapper, so it belongs to no optional content group.
			if( fLayerName != "" )
			{
				Parent.AddRawPdf( LorlaRel.RTL.__Global.Format( "/OC /Lay.%s BDC", fLayerName ) );
			}
			// The canvas stream is rewound so the copy below takes its whole content from the
			// start.
			oStream.Position = 0;
			// The q/Q pair keeps the canvas translation and clip from leaking into content
			// rendered after this canvas.
			Parent.AddRawPdf( new string('q',1) );
			// The canvas origin moves to its top-left corner; PDF y grows upward, so the offset is
			// page height minus top. Example: page height 842 and top 100 give a y translation of
			// 742.
			Parent.AddRawPdf( LorlaRel.RTL.__Global.Format( "1 0 0 1 %s %s cm", LorlaRel.RTL.__Global.DotFloatToStrPrec( fLeft, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( -( -pageObject().height + fTop ), 2 ) ) );
			// The clip rectangle runs downward from the origin, hence the negative height,
			// matching the y flip that every drawing call applies.
			Parent.AddRawPdf( LorlaRel.RTL.__Global.Format( "0 0  %s %s re", LorlaRel.RTL.__Global.DotFloatToStrPrec( fWidth, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( -fHeight, 2 ) ) );
			Parent.AddRawPdf( "W n" ) ;
			// Canvas drawing is buffered in its own stream and spliced into the parent here,
			// between the clip and the matching Q.
			LorlaRel.RTL.TStreamExtender.CopyFrom( Parent.oStream, oStream, LorlaRel.RTL.TStreamExtender.Size( oStream ) ) ;
			Parent.AddRawPdf( new string('Q',1) );
			if( fLayerName != "" )
			{
				Parent.AddRawPdf( "EMC" );
			}
		}
		/// <inheritdoc/>
		protected internal override  void writeContent(
			 )
		{
		}

		/// <summary>
		///   Sets the width for line contour.
		/// </summary>
		/// <param name="_width">
		///   Line width.
		/// </param>
		public void StrokeWidth(
			float _width
		)
		{
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s w", LorlaRel.RTL.__Global.DotFloatToStrPrec( _width, 2 ) ) );
		}

		/// <summary>
		///   Sets the color for line contour.
		/// </summary>
		/// <param name="_color">
		///   Color.
		/// </param>
		public void StrokeColor(
			DRAROVEL_Color _color
		)
		{
			// Channels are scaled from 0..255 to 0..1 with three decimals, for example R 128
			// becomes 0.502.
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s %s RG", LorlaRel.RTL.__Global.DotFloatToStrPrec( _color.R / 255.0, 3 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( _color.G / 255.0, 3 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( _color.B / 255.0, 3 ) ) );
		}

		/// <summary>
		///   Sets the color for polygon fill.
		/// </summary>
		/// <param name="_color">
		///   Color.
		/// </param>
		public void FillColor(
			DRAROVEL_Color _color
		)
		{
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s %s rg", LorlaRel.RTL.__Global.DotFloatToStrPrec( _color.R / 255.0, 3 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( _color.G / 255.0, 3 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( _color.B / 255.0, 3 ) ) );
		}

		/// <summary>
		///   Sets the drawing cursor to specified point.
		/// </summary>
		/// <param name="_pt">
		///   Point.
		/// </param>
		public void MoveTo(
			System.Drawing.PointF _pt
		)
		{
			// Callers use y-down coordinates; every point is emitted with y negated, relative to
			// the translated canvas origin.
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s m", LorlaRel.RTL.__Global.DotFloatToStrPrec( _pt.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( -_pt.Y, 2 ) ) );
		}

		/// <summary>
		///   Draws a line from the current drawing position to the specified point.
		/// </summary>
		/// <param name="_pt">
		///   Point.
		/// </param>
		public void LineTo(
			System.Drawing.PointF _pt
		)
		{
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s l", LorlaRel.RTL.__Global.DotFloatToStrPrec( _pt.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( -_pt.Y, 2 ) ) );
		}

		/// <summary>
		///   Adds a rectangle to the current path.
		/// </summary>
		/// <param name="_rect">Rectangle.</param>
		public void AddRect(
			System.Drawing.RectangleF _rect
		)
		{
			// PDF rectangles start at their lower-left corner, so the bottom edge, negated, is the
			// start y and the positive height extends upward.
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s %s %s re", LorlaRel.RTL.__Global.DotFloatToStrPrec( _rect.Left, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( -_rect.Bottom, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( _rect.Width, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( _rect.Height, 2 ) ) );
		}

		/// <summary>
		///   Adds an ellipse to the current path.
		/// </summary>
		/// <param name="_rect">Rectangle.</param>
		public void AddOval(
			System.Drawing.RectangleF _rect
		)
		{
			float w = (_rect.Right - _rect.Left) / 2; // 1/2 of rectangle width
			float h = (_rect.Bottom - _rect.Top) / 2; // 1/2 of rectangle height
			// The centre is computed as half of each edge summed, and y is negated like every
			// other emitted point.
			float x = _rect.Left / 2 + _rect.Right / 2;
			float y = -(_rect.Top / 2 + _rect.Bottom / 2);

			// This factor places the control points so that four cubic Béziers approximate a
			// quarter ellipse each; for a radius of 100 the control arm is about 55.18.
			const double k = 0.551784; // ~bezier curve control point

			var start = LorlaRel.RTL.__Global.PointF( x - w, y );
			var top = LorlaRel.RTL.__Global.PointF( x, y - h );
			var end = LorlaRel.RTL.__Global.PointF( x + w, y );
			var bottom = LorlaRel.RTL.__Global.PointF( x, y + h );

			var cp1 = LorlaRel.RTL.__Global.PointF( x - w, (float)( y + k * h ) );
			var cp2 = LorlaRel.RTL.__Global.PointF( (float)( x - k * w ), y + h );
			var cp3 = LorlaRel.RTL.__Global.PointF( (float)( x + k * w ), y + h );
			var cp4 = LorlaRel.RTL.__Global.PointF( x + w, (float)( y + k * h ) );

			var cp5 = LorlaRel.RTL.__Global.PointF( x + w, (float)( y - k * h ) );
			var cp6 = LorlaRel.RTL.__Global.PointF( (float)( x + k * w ), y - h );
			var cp7 = LorlaRel.RTL.__Global.PointF( (float)( x - k * w ), y - h );
			var cp8 = LorlaRel.RTL.__Global.PointF( x - w, (float)( y - k * h ) );

			// Start, bottom, end and top are emitted as four quarter segments that return to the
			// start point, closing the outline without an explicit h.
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s m", LorlaRel.RTL.__Global.DotFloatToStrPrec( start.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( start.Y, 2 ) ) );
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s %s %s %s %s c", LorlaRel.RTL.__Global.DotFloatToStrPrec( cp1.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( cp1.Y, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( cp2.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( cp2.Y, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( bottom.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( bottom.Y, 2 ) ) );
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s %s %s %s %s c", LorlaRel.RTL.__Global.DotFloatToStrPrec( cp3.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( cp3.Y, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( cp4.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( cp4.Y, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( end.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( end.Y, 2 ) ) );
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s %s %s %s %s c", LorlaRel.RTL.__Global.DotFloatToStrPrec( cp5.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( cp5.Y, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( cp6.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( cp6.Y, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( top.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( top.Y, 2 ) ) );
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s %s %s %s %s c", LorlaRel.RTL.__Global.DotFloatToStrPrec( cp7.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( cp7.Y, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( cp8.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( cp8.Y, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( start.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( start.Y, 2 ) ) );
		}

		/// <summary>
		///   Adds an elliptical arc to the current path.
		/// </summary>
		/// <param name="_rect">Rectangle.</param>
		/// <param name="_startAngle">Start angle in radians.</param>
		/// <param name="_sweepAngle">Angle between 0 - 2*PI.</param>
		public void AddArc(
			System.Drawing.RectangleF _rect,
			float _startAngle,
			float _sweepAngle
		)
		{
			PointF center, vec, pt1, pt2, pt3, pt4, pt5, endPt ;
			center = new PointF();
			pt1 = new PointF();
			pt2 = new PointF();
			pt3 = new PointF();
			pt4 = new PointF();
			pt5 = new PointF();
			endPt = new PointF();

			float tmp, cpY, cosT, sinT, sweepAngle;
			int count, idx;

			sweepAngle = _sweepAngle;
			// A zero sweep emits nothing, not even a moveto, so the current point stays where it
			// was.
			if( ( sweepAngle ) == 0 )
			{
				return;
			}
			// pt1 holds the radius vector to the current point and vec holds its perpendicular
			// tangent; both are rotated together by each step.
			center = LorlaRel.RTL.__Global.PointF( _rect.Left / 2 + _rect.Right / 2,
									-( _rect.Top / 2 + _rect.Bottom / 2 ) );
			vec = LorlaRel.RTL.__Global.PointF( ( _rect.Right - _rect.Left ) / 2 , 0.0f );
			pt1 = LorlaRel.RTL.__Global.PointF( 0.0f, ( _rect.Bottom - _rect.Top ) / 2 );

			if( _startAngle != 0.0f )
			{
				cosT = (float)LorlaRel.RTL.__Global.Cos( _startAngle );
				sinT = (float)LorlaRel.RTL.__Global.Sin( _startAngle );
				pt2.X = pt1.X * cosT + ( vec.X ) * sinT;
				pt2.Y = pt1.Y * cosT + ( vec.Y ) * sinT;
				vec.X = ( vec.X ) * cosT - pt1.X * sinT;
				vec.Y = ( vec.Y ) * cosT - pt1.Y * sinT;
				pt1 = pt2;
			}
			endPt.X = pt1.X + center.X;
			endPt.Y = pt1.Y + center.Y;
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s m", LorlaRel.RTL.__Global.DotFloatToStrPrec( endPt.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( endPt.Y, 2 ) ) );

			// A negative sweep is drawn by reversing the tangent direction and then using the
			// absolute angle.
			if( sweepAngle < 0.0f )
			{
				// flip end vec
				vec = LorlaRel.RTL.__Global.PointF( -vec.X, -vec.Y );
				sweepAngle = -sweepAngle;
			}
            // Sweeps are capped at one full turn, so larger values draw a single complete ellipse.
            if( sweepAngle > Math.PI * 2 )
            {
                sweepAngle = (float) ( Math.PI * 2 );
            }
            count = 1;
			tmp = (float)sweepAngle;
			// The sweep is split into equal steps no larger than a quarter turn so that each
			// Bézier stays accurate. Example: 3.5 radians gives 3 steps of about 1.167.
			if( sweepAngle > Math.PI / 2 )
			{
				count = LorlaRel.RTL.__Global.CeilS( sweepAngle / ( Math.PI / 2 ) );
				tmp = sweepAngle / count;
			}
			// The control arm length is 4/3·tan(step/4) times the radius; for a quarter turn this
			// is about 0.5523.
			cpY = (float)( ( 4.0 / 3.0 ) * LorlaRel.RTL.__Global.Tan( tmp / 4f ) );
			pt4.X = endPt.X - cpY * vec.X;
			pt4.Y = endPt.Y - cpY * vec.Y;

			cosT = (float)LorlaRel.RTL.__Global.Cos( tmp );
			sinT = (float)LorlaRel.RTL.__Global.Sin( tmp );
			for( idx = 0;
				idx <= count - 1;
				idx++ )
			{
				pt3 = endPt;
				// The first control point mirrors the previous end's incoming control point
				// through that end point, which keeps the tangent continuous between segments.
				pt5.X = pt3.X + ( pt3.X - pt4.X );
				pt5.Y = pt3.Y + ( pt3.Y - pt4.Y );
				pt2.X = pt1.X * cosT + ( vec.X ) * sinT;
				pt2.Y = pt1.Y * cosT + ( vec.Y ) * sinT;
				vec.X = ( vec.X ) * cosT - pt1.X * sinT;
				vec.Y = ( vec.Y ) * cosT - pt1.Y * sinT;
				pt1 = pt2;
				endPt.X = pt1.X + center.X;
				endPt.Y = pt1.Y + center.Y;
				pt4.X = endPt.X - cpY * vec.X;
				pt4.Y = endPt.Y - cpY * vec.Y;
				AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s %s %s %s %s c", LorlaRel.RTL.__Global.DotFloatToStrPrec( pt5.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( pt5.Y, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( pt4.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( pt4.Y, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( endPt.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( endPt.Y, 2 ) ) );
			}
		}

		/// <summary>
		///   Adds an elliptical arc to the current path.
		/// </summary>
		/// <param name="_rect">Rectangle.</param>
		/// <param name="_startPoint">Start point.</param>
		/// <param name="_endPoint">End point.</param>
		public void AddArc(
			System.Drawing.RectangleF _rect,
			System.Drawing.PointF _startPoint,
			System.Drawing.PointF _endPoint
		)
		{
			float startAngle, endAngle;

			var center = LorlaRel.RTL.__Global.PointF( _rect.Left / 2 + _rect.Right / 2,
											-( _rect.Top / 2 + _rect.Bottom / 2 ) );
			// Angles are measured as ArcTan2(dx, dy) in flipped-y space, which matches the
			// start-angle convention of the other overload, where angle 0 lies on the vertical
			// radius.
			startAngle = (float)LorlaRel.RTL.__Global.ArcTan2( ( _startPoint.X - center.X ),
										-_startPoint.Y - center.Y );

			endAngle = (float)LorlaRel.RTL.__Global.ArcTan2( ( _endPoint.X - center.X ),
											-_endPoint.Y - center.Y );
			// The sweep is the plain difference between the two angles, so its sign, and with it
			// the drawing direction, follows from their order.
			AddArc( _rect, startAngle, endAngle - startAngle );
		}

		/// <summary>
		///   Draws the array of DRAROVEL_Color as an image.
		/// </summary>
		/// <param name="_pixels">Array with pixels.</param>
		/// <param name="_size">Array size</param>
		/// <param name="_format">Pixels format.</param>
		/// <param name="_order">Lines order.</param>
		/// <param name="_rect">Rectangle to draw.</param>
		public void DrawPixels(
			int[ ] _pixels,
			Point _size,
			RectangleF _rect,
			DRAROVEL_BitmapFormat _format,
			DRAROVEL_BitmapLinesOrder _order
		)
		{
			var bmp = new DRAROVEL_Bitmap( _size.X, _size.Y ) ;
			try
			{
				int[ ] arr = null ;
				bmp.LockPixels( ref arr, true, _format, _order ) ;
				// Only as many pixels as the caller supplies are copied, and a null array copies
				// none. A longer array than the bitmap holds makes Array.Copy throw.
				Array.Copy( _pixels, arr, ( _pixels == null ) ? 0 : _pixels.Length );
				bmp.UnlockPixels() ;
				DrawImage( bmp, _rect ) ;
			}
			finally
			{
				// The temporary bitmap is freed even if drawing throws.
				object obj = bmp ;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
			}
		}

		/// <summary>
		///   Draws a DRAROVEL_Bitmap image.
		/// </summary>
		/// <param name="_image">DRAROVEL_Bitmap object.</param>
		/// <param name="_rect">Rectangle to draw.</param>
		public void DrawImage(
			DRAROVEL_Bitmap _image,
			System.Drawing.RectangleF _rect
		)
		{
			// Each call wraps the bitmap with a fresh Guid, so the same bitmap drawn twice this
			// way is looked up as two distinct images. Pass one shared bitmap to reuse a single
			// image.
			DrawImage( new DRAROVEL_PdfSharedBitmap( _image ), _rect ) ;
		}
		/// <summary>
		///   Draws a DRAROVEL_PdfSharedBitmap image.
		/// </summary>
		/// <param name="_image">DRAROVEL_PdfSharedBitmap object.</param>
		/// <param name="_rect">Rectangle to draw.</param>
		public void DrawImage(
			DRAROVEL_PdfSharedBitmap _image,
			System.Drawing.RectangleF _rect
		)
		{
			DRAROVEL_PdfImage pageImage ;
			float width, height;

			pageImage = Page.GetImage( _image ) ;

			width = _rect.Right - _rect.Left;
			height = _rect.Bottom - _rect.Top;

			AddRawPdf( new string('q',1) );
			// Image space is the unit square, so the matrix scales it to the rectangle size and
			// places its lower-left corner at the rectangle bottom, with y negated.
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s 0.00 0.00 %s %s %s cm", LorlaRel.RTL.__Global.DotFloatToStrPrec( width, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( height, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( _rect.Left, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( -_rect.Top - height, 2 ) ) );
			AddRawPdf( LorlaRel.RTL.__Global.Format( "/%s Do", (string)(pageImage.ObjectName) ) );
			AddRawPdf( new string('Q',1) );

		}
		/// <summary>
		///   Sets the font size.
		/// </summary>
		/// <param name="_size">Font size.</param>
		public void FontSize(
			float _size
		)
		{
			// Font settings only take effect for later MeasureText, DrawText and FontMetrics
			// calls; no PDF operator is emitted here.
			fFontSize = _size;
		}

		/// <summary>
		///   Sets the font name.
		/// </summary>
		/// <param name="_name">Font name.</param>
		public void FontName(
			String _name
		)
		{
			FontName( _name, false, false );
		}

		/// <summary>
		///   Sets the font attributes.
		/// </summary>
		/// <param name="_name">Font name.</param>
		/// <param name="_bold">True for bold style.</param>
		/// <param name="_italic">True for italic style.</param>
		public void FontName(
			String _name,
			bool _bold,
			bool _italic
		)
		{
			fFontName = _name;
			fFontBold = _bold;
			fFontItalic = _italic;
		}

		/// <summary>
		///   Gets the current font metrics.
		/// </summary>
		/// <returns>Font metrics.</returns>
		public DRAROVEL_PdfFontMetric FontMetrics(
			 )
		{
			DRAROVEL_PdfFont font;
			DRAROVEL_PdfFontMetric res;
			font = Page.GetFont( fFontName, fFontBold, fFontItalic );

			// Font metrics are in 1/1000 em and are scaled to the font size. Example: an ascent of
			// 905 at size 8 gives 7.24.
			res.Ascent = (float)( ( (double)( font.reader.Ascent ) / 1000.0 ) * fFontSize );
			res.Descent = (float)( ( (double)( font.reader.Descent ) / 1000.0 ) * fFontSize );
			res.CapHeight = (float)( ( (double)( font.reader.CapHeight ) / 1000.0 ) * fFontSize );
			return res;
		}

		/// <summary>
		///   Measures size of a given text.
		/// </summary>
		/// <param name="_text">Text.</param>
		/// <returns>Text size.</returns>
		public PointF MeasureText(
			String _text
		)
		{
			long i;
			DRAROVEL_PdfFont font;
			UInt32 glyph;
			System.Drawing.PointF size = new System.Drawing.PointF() ;

			font = Page.GetFont( fFontName, fFontBold, fFontItalic );

			// The height is ascent plus descent; this reads as the full line height only if
			// Descent is stored as a positive value.
			size.Y = (float)( ( font.reader.Ascent + font.reader.Descent ) / 1000.0 * fFontSize );
			size.X = 0;
			for( i = 0 ; i <= LorlaRel.RTL.__Global.StringLast( _text ) ; i++ )
			{
				// Glyph indices are cached per font, so each character is looked up in the font
				// file at most once.
				if( !font.imap.TryGetValue( _text[(int)( i )], out glyph ) )
				{
					glyph = font.reader.GlyphIndex( _text[(int)i] );
					font.imap.Add( _text[(int)i], glyph ) ;
				}
				size.X = (float)( size.X + (uint)( font.reader.GlyphWidth( (UInt16)( glyph ) ) ) / 1000.0 * fFontSize );
			}
			return size;
		}

		/// <summary>
		///   Draws a Text.
		/// </summary>
		/// <param name="_pt">Text origin.</param>
		/// <param name="_text">Text to draw.</param>
		public void DrawText(
			PointF _pt,
			String _text
		)
		{
			long i;
			DRAROVEL_PdfFont font;
			float y;
			UInt32 glyph;
			string sb = null;

			font = Page.GetFont( fFontName, fFontBold, fFontItalic );
			// The caller's point is the top of the text; adding the ascent moves it to the
			// baseline that Td expects.
			y = (Single)( _pt.Y + font.reader.Ascent / 1000.0 * fFontSize );


			AddRawPdf( "BT" );
			AddRawPdf( LorlaRel.RTL.__Global.Format( "/%s %s Tf", (string)(font.ObjectName), LorlaRel.RTL.__Global.DotFloatToStrPrec( fFontSize, 2 ) ) );
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s Td", LorlaRel.RTL.__Global.DotFloatToStrPrec( _pt.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( -y, 2 ) ) );
			for( i = 0 ; i <= LorlaRel.RTL.__Global.StringLast( _text ) ; i++ )
			{
				if( !font.imap.TryGetValue( _text[(int)i], out glyph ) )
				{
					glyph = font.reader.GlyphIndex( _text[(int)i] );
					font.imap.Add( _text[(int)i], glyph ) ;
				}
				// Each glyph is written as four hex digits, which fits a two-byte glyph encoding;
				// indices above FFFF would widen the string.
				sb += LorlaRel.RTL.__Global.Format( "%.4X", glyph );
			}
			AddRawPdf( LorlaRel.RTL.__Global.Format( "<%s> Tj", sb ) );
			AddRawPdf( "ET" );
		}

		/// <summary>
		///   Strokes the current path.
		/// </summary>
		public void Stroke(
			)
		{
			AddRawPdf( new string( 'S',1) );
		}

		/// <summary>
		///   Closes and fills the current path.
		/// </summary>
		public void Fill(
			)
		{
			// The path is closed before the fill so an open path is filled as if closed.
			AddRawPdf( new string('h',1) );
			AddRawPdf( new string('f',1) );
		}

		/// <summary>
		///   Sets a current path as clipping.
		/// </summary>
		public void Clip(
			)
		{
			// Clip pushes graphics state, so each Clip must be paired with ClipRestore, or the q/Q
			// nesting in the content stream breaks.
			AddRawPdf( new string('q',1) );
			AddRawPdf( "W n" );
		}

		/// <summary>
		///   Resets clipping.
		/// </summary>
		public void ClipRestore(
			)
		{
			AddRawPdf( new string('Q',1) );
		}

		/// <summary>
		///   Stores current transformation state.
		/// </summary>
		public void TransformStore(
			)
		{
			AddRawPdf( new string('q',1) );
		}

		/// <summary>
		///   Translates current coordinate system.
		/// </summary>
		/// <param name="_pt">Point.</param>
		public void TransformTranslate(
			PointF _pt
		)
		{
			AddRawPdf( LorlaRel.RTL.__Global.Format( "1 0 0 1 %s %s cm", LorlaRel.RTL.__Global.DotFloatToStrPrec( _pt.X, 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( -_pt.Y, 2 ) ) );
		}

		/// <summary>
		///   Rotates current coordinate system.
		/// </summary>
		/// <param name="_angle">Angle in radians.</param>
		public void TransformRotate(
			float _angle
		)
		{
			// The rotation matrix is written with two decimals, so its values are quantised; 0.5
			// rad gives 0.88 and 0.48.
			AddRawPdf( LorlaRel.RTL.__Global.Format( "%s %s %s %s 0 0 cm", LorlaRel.RTL.__Global.DotFloatToStrPrec( LorlaRel.RTL.__Global.Cos( _angle ), 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( LorlaRel.RTL.__Global.Sin( _angle ), 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( -LorlaRel.RTL.__Global.Sin( _angle ), 2 ), LorlaRel.RTL.__Global.DotFloatToStrPrec( LorlaRel.RTL.__Global.Cos( _angle ), 2 ) ) );
		}

		/// <summary>
		///   Restores current coordinate system.
		/// </summary>
		public void TransformRestore(
			)
		{
			AddRawPdf( new string('Q',1) );
		}

		/*=== Properties - Object =========================================*/

		/// <summary>
		///   Returns PDF Page which contains this Canvas.
		/// </summary>
		public DRAROVEL_PdfPage Page
		{
			get
			{
				return pageObject();
			}
		}

		/// <summary>
		///   Returns left margin offset.
		/// </summary>
		public float Left
		{
			get
			{
				return fLeft;
			}
		}

		/// <summary>
		///   Returns top margin offset.
		/// </summary>
		public float Top
		{
			get
			{
				return fTop;
			}
		}

		/// <summary>
		///   Returns width.
		/// </summary>
		public float Width
		{
			get
			{
				return fWidth;
			}
		}

		/// <summary>
		///   Returns height.
		/// </summary>
		public float Height
		{
			get
			{
				return fHeight;
			}
		}

		/// <summary>
		///   Gets or sets if the canvas is to drawn over all others
		///   or if it can be overl.
		/// </summary>
		public bool Topmost
		{
			get
			{
				return fTopmost;
			}
			set
			{
				fTopmost = value;
			}

		}
	}

}
