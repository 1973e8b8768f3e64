using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using LorlaRel.RTL;


namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Svg symbol object.
	/// </summary>
	public class DRAROVEL_SymbolSVG : DRAROVEL_SymbolAbstract
	{
		#region .ctor

		/// <summary>
		/// Creates a symbol from the SVG file _name.
		/// </summary>
		public DRAROVEL_SymbolSVG( string _name )
			: this( _name, null )
		{
		}

		/// <summary>
		/// Creates a symbol from _stream, or from the SVG file _name when _stream is null.
		/// </summary>
		public DRAROVEL_SymbolSVG( string _name, Stream _stream )
			: base( _name )
		{
			path = _name;
			FIsFileBased = _stream == null;
			if ( _stream != null )
				autocreate( _stream );
			else
			{
				useParameters = false;
				iconSymbol    = false;
				upST = new DRAROVEL_FileSVG( );
				init( );
				FWidth  = getRealSymWidth();
				FHeight = getRealSymHeight();
			}
		}

		#endregion .ctor

		#region protected

		internal object upST;
		internal bool   useParameters;
		internal bool   iconSymbol;

		#endregion protected

		#region protected methods

		// Get symbol Width in pixels
		protected internal override int getSymWidth( )
		{
			int res;
			// Size is twice the larger distance of either view box edge from the origin, so a box
			// not centred on the origin still fits when drawn about the anchor; this returns the
			// half size in pixels.
			res = toPixelI( (float)( Math.Max( Math.Abs( ( (DRAROVEL_FileSVG)upST ).SVGViewBox.Right ),
						Math.Abs( ( (DRAROVEL_FileSVG)upST ).SVGViewBox.Left ) ) ) );
			return res;
		}

		// Get symbol Height in pixels
		protected internal override int getSymHeight( )
		{
			int res;
			res = toPixelI( (float)( Math.Max( Math.Abs( ( (DRAROVEL_FileSVG)upST ).SVGViewBox.Bottom ),
						Math.Abs( ( (DRAROVEL_FileSVG)upST ).SVGViewBox.Top ) ) ) );
			return res;
		}

		// Get symbol Width in pixels
		protected internal override int getRealSymWidth( )
		{
			int res;
			// Extent converted edge by edge, so rounding can differ by a pixel from converting the
			// width itself.
			res = toPixelI( ( (DRAROVEL_FileSVG)upST ).SVGViewBox.Right ) - toPixelI( ( (DRAROVEL_FileSVG)upST ).SVGViewBox.Left );
			return res;
		}

		// Get symbol Height in pixels
		protected internal override int getRealSymHeight(  )
		{
			int res;
			res = toPixelI( ( (DRAROVEL_FileSVG)upST ).SVGViewBox.Bottom ) - toPixelI( ( (DRAROVEL_FileSVG)upST ).SVGViewBox.Top );
			return res;
		}

		// Get Shield Label  - an area into which the text should be put
		// Format use in - drawn SHIELD (with Text) 
		protected internal override RectangleF fget_ShieldLabel()
		{
			RectangleF res = ( (DRAROVEL_FileSVG)upST ).SVGLabelBox;
				
			return res;
		}

		// Get Shield Bounds - shield before bonding with copy
		// Format use in - not draw SHIELD (with COPY)                               
		protected internal override RectangleF fget_ShieldBounds()
		{
			RectangleF res = ( (DRAROVEL_FileSVG)upST ).SVGBoundryBox;
				
			return res;
		}


		/// <summary>
		/// With no stream the symbol loads from the file at path; a missing file aborts.
		/// </summary>
		internal void init( )
		{
			init( null );
		}
		 
		internal void init( Stream _stream )
		{
			if ( _stream == null )
			{
				if ( __Global.SafeFileExists( path ) )
					( (DRAROVEL_FileSVG)upST ).Load( path, _stream );
				else
					LorlaRel.RTL.__Global.Abort( );
			}
			else
				( (DRAROVEL_FileSVG)upST ).Load( "", _stream );
			
			// Each extent is clamped to at least 1, so FNativeSize is never zero and a degenerate view
			// box still yields a usable scale.
			float wrld_w = (float)Math.Max( Math.Abs( ( (DRAROVEL_FileSVG)upST ).SVGViewBox.Right  - ( (DRAROVEL_FileSVG)upST ).SVGViewBox.Left   ), 1 );
			float wrld_h = (float)Math.Max( Math.Abs( ( (DRAROVEL_FileSVG)upST ).SVGViewBox.Top    - ( (DRAROVEL_FileSVG)upST ).SVGViewBox.Bottom ), 1 );

			FNativeHeight = wrld_h;
			FNativeWidth  = wrld_w;

			FNativeSize      = Math.Max( FNativeHeight, FNativeWidth );
			if ( FNativeSize == 0 ) FNativeSize = 1f;
		}
		/// <summary>
		/// Places the label anchor at a corner, edge or centre of the symbol, then shifts it by
		/// offset given as a percentage of the larger view box extent, and finally converts to
		/// pixels.
		/// </summary>
		protected internal override void setPosition( DRAROVEL_LabelPosition _position )
		{
			float w;
			RectangleF wr = ( (DRAROVEL_FileSVG)upST ).SVGViewBox;

			int wv;

			int hh = Width / 2;
			wv = Height/ 2;

			if ( !iconSymbol )
			{
				// w is the larger view box extent; w of zero skips the offset shift.
				w = Math.Max( wr.Right - wr.Left, wr.Bottom - wr.Top );

				switch ( _position )
				{
					case DRAROVEL_LabelPosition.UpLeft       : 
													FOffset = LorlaRel.RTL.__Global.Point( -hh, -wv );
													break;
					case DRAROVEL_LabelPosition.UpCenter     : 
													FOffset = LorlaRel.RTL.__Global.Point(    0, -wv );
													break;
					case DRAROVEL_LabelPosition.UpRight      : 
													FOffset = LorlaRel.RTL.__Global.Point(  hh, -wv );
													break;
					case DRAROVEL_LabelPosition.MiddleLeft   : 
													FOffset = LorlaRel.RTL.__Global.Point( -hh, 0);
													break;
					case DRAROVEL_LabelPosition.MiddleCenter : 
													FOffset = LorlaRel.RTL.__Global.Point(   0, 0);
													break;
					case DRAROVEL_LabelPosition.MiddleRight  : 
													FOffset = LorlaRel.RTL.__Global.Point(   hh, 0);
													break;
					case DRAROVEL_LabelPosition.DownLeft     : 
													FOffset = LorlaRel.RTL.__Global.Point(  -hh,  wv);
													break;
					case DRAROVEL_LabelPosition.DownCenter   : 
													FOffset = LorlaRel.RTL.__Global.Point(   0,  wv);
													break;
					case DRAROVEL_LabelPosition.DownRight    : 
						                            FOffset = LorlaRel.RTL.__Global.Point(   hh,  wv);
													break;
				}	

				if ( w != 0 )
					FOffset = LorlaRel.RTL.__Global.Point( (int)( FOffset.X + LorlaRel.RTL.__Global.RoundS( FCenter.X * w / 100 ) ), FOffset.Y );
				
				if ( w != 0 )
					FOffset = LorlaRel.RTL.__Global.Point( FOffset.X, (int)( FOffset.Y + LorlaRel.RTL.__Global.RoundS( FCenter.Y * w / 100 ) ) );

			}
			else
			{
				// Icon symbols always anchor at the centre and take no offset.
				FOffset = LorlaRel.RTL.__Global.Point( 0, 0 );
			}

			FOffset = LorlaRel.RTL.__Global.Point( toPixelI( FOffset.X ), toPixelI( FOffset.Y ) );
		}

		// Supplemental symbol creation
		internal void autocreate( Stream _stream )
		{
			useParameters  = false;
			iconSymbol = false;

			upST = new DRAROVEL_FileSVG( );

			if ( _stream != null )
			{
				try
				{
					// Rewound because the caller may hand over a stream already read to its end.
					_stream.Position = 0;
					
					init( _stream );
				}
				finally
				{
				}
			}

			PointF wc = ( (DRAROVEL_FileSVG)upST ).SVGCenterPoint;
			RectangleF wr = ( (DRAROVEL_FileSVG)upST ).SVGViewBox;

			float wd, ww;
			float wmax = Math.Max( wr.Right - wr.Left, wr.Bottom - wr.Top );
			
			// Distance of the SVG centre point from the view box centre; with Left 0, Right 100,
			// centre X 30 this gives 20, and FCenter.X becomes 20 percent of the larger extent.
			wd = ( wr.Right - wr.Left )/2 - (wc.X - wr.Left);
			ww = ( wr.Bottom - wr.Top )/2 - (wc.Y - wr.Top);
		
			FCenter.X = wd/wmax * 100;
			FCenter.Y = ww/wmax * 100;

			FWidth  = getRealSymWidth();
			FHeight = getRealSymHeight();

		}

		/// <summary>
		/// Destroy the instance.
		/// </summary>
		protected internal override void doDestroy()
		{
			object tmp = upST;
			LorlaRel.RTL.__Global.FreeObject( ref tmp );
			upST = tmp;
			base.doDestroy();
		}

		#endregion protected methods

		#region public methods

		/// <inheritdoc/>
		public override void ClearCache()
		{
			// do nothing
		}

		/// <inheritdoc/>
		public override void Draw(int _x, int _y)
		{
			// Nothing is drawn below a scale of one.
			if (FScale < 1d)
				return;
			( (DRAROVEL_FileSVG)upST ).Draw( FRenderer as DRAROVEL_RendererAbstract, LorlaRel.RTL.__Global.Point( _x, _y ), FOffset,
											FRotationSin, FRotationCos, FRotation, FScale, FScaleX, FColor1, FColor2 );
		}

		/// <inheritdoc/>
		public override void Draw(float _x, float _y)
		{
			if (FScale < 1d)
				return;
			( (DRAROVEL_FileSVG)upST ).Draw( FRenderer as DRAROVEL_RendererAbstract, LorlaRel.RTL.__Global.PointF( _x, _y ), LorlaRel.RTL.__Global.PointF( FOffset.X, FOffset.Y ),
											FRotationSin, FRotationCos, FRotation, FScale, FScaleX, FColor1, FColor2 );
		}

		#endregion public methods
	} //class DRAROVEL_SymbolSVG
} //namespace LorlaRel.RENNORIX
