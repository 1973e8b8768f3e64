using System;
using System.Drawing;

using LorlaRel.RTL;
using Color = System.Drawing.Color;

using SharpDX.DXGI;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;

namespace LorlaRel.RENNORIX
{
    internal struct T_dxBrushCacheBitmap
	{
        public global::SharpDX.Direct2D1.Bitmap DXBitmap;            
        public DRAROVEL_Color GISColor;
	}
    /// <summary>
    /// Holds one 8x8 hatch tile for each of six hatch styles; the tiles belong to this cache and
    /// are disposed with it.
    /// </summary>
    internal class T_dxBrushCache : DRAROVEL_ObjectDisposable
	{
		private T_dxBrushCacheBitmap[] FBitmaps ;

        protected internal override void doDestroy()
        {
            for (int _i = 0; _i <= 6-1; _i++)
            {
                if (FBitmaps[_i].DXBitmap != null)
                    FBitmaps[_i].DXBitmap.Dispose();
            }
        }
        public T_dxBrushCache()
        {
            System.Array.Resize<T_dxBrushCacheBitmap>(ref FBitmaps, 6);
        }
		public global::SharpDX.Direct2D1.Bitmap GetBitmap( RenderTarget _tgt, T_dxColor _clr, DRAROVEL_BrushStyle _bst )
		{
			int _index = 0;
			byte[] bits = null;
            int _w = 0;
            int _h = 0;

			// Styles other than the six hatches keep index 0 and get the BDiagonal tile.
			switch(_bst)
			{
				case DRAROVEL_BrushStyle.BDiagonal:    _index = 0; break;
				case DRAROVEL_BrushStyle.Cross:        _index = 1; break;
				case DRAROVEL_BrushStyle.DiagCross:    _index = 2; break;
				case DRAROVEL_BrushStyle.FDiagonal:    _index = 3; break;
				case DRAROVEL_BrushStyle.Horizontal:   _index = 4; break;
				case DRAROVEL_BrushStyle.Vertical:     _index = 5; break;
			}

			var lColor = _clr;
			// A slot is rebuilt only when empty or when the ARGB value differs, so each style
			// keeps just its last colour and alternating colours rebuild the tile on every call.
			if( ( FBitmaps[_index].DXBitmap == null ) ||
				( lColor.GISColor.ARGB != FBitmaps[_index].GISColor.ARGB) )
			{
				FBitmaps[_index].GISColor = lColor.GISColor;

				switch( _index )
				{
					case 0: BDiagonal( ref bits, ref _w, ref _h, lColor ); break;
					case 1: Cross    ( ref bits, ref _w, ref _h, lColor ); break;
					case 2: DiagCross( ref bits, ref _w, ref _h, lColor ); break;
					case 3: FDiagonal( ref bits, ref _w, ref _h, lColor ); break;
					case 4: Horizontal( ref bits, ref _w, ref _h, lColor ); break;
					case 5: Vertical ( ref bits, ref _w, ref _h, lColor ); break;
				}

				FBitmaps[_index].DXBitmap = T_dxUtilities.CreateBitmap( _tgt,
					                                                    LorlaRel.RTL.__Global.Point(8, 8),
				                                                        bits, false);		
			}
			
			return FBitmaps[_index].DXBitmap;
		}
	
		/// <summary>
		/// Tiles are 8x8 pixels at 4 bytes each, 256 bytes, stored B,G,R,A at offset 4*(y*8+x),
		/// e.g. x=2,y=1 starts at byte 40. Unlit pixels are all zero, fully transparent. Lights
		/// x+y==7, running from top-right to bottom-left.
		/// </summary>
		private void BDiagonal(ref byte[] buff, ref int _w, ref int _h, T_dxColor _clr )
		{
			System.Array.Resize<byte>(ref buff, 256);			
			for(int _y = 0; _y <= 8-1 ; ++_y)
				for(int _x = 0; _x <= 8-1 ; ++_x)
				{				
					if( _x + _y == (8 - 1))
					{
						buff[4 * ((_y * 8) + _x)]     = _clr.B;
						buff[4 * ((_y * 8) + _x) + 1] = _clr.G;
						buff[4 * ((_y * 8) + _x) + 2] = _clr.R;
						buff[4 * ((_y * 8) + _x) + 3] = _clr.A;				
					}
					else
					{
						buff[4 * ((_y * 8) + _x)]	   = 0;
						buff[4 * ((_y * 8) + _x) + 1] = 0;
						buff[4 * ((_y * 8) + _x) + 2] = 0;
						buff[4 * ((_y * 8) + _x) + 3] = 0;				
					}
				}
		}

		private void Cross(ref byte[] buff, ref int _w, ref int _h, T_dxColor _clr )
		{
			System.Array.Resize<byte>(ref buff, 256);					
            for (int _y = 0; _y <= 8-1 ; ++_y)
				for(int _x = 0; _x <= 8-1 ; ++_x)
				{				
					// Lights row 3 and column 3.
					if( ( _y == 3 ) || ( _x == 3 ) )
					{
						buff[4 * ((_y * 8) + _x)]     = _clr.B;
						buff[4 * ((_y * 8) + _x) + 1] = _clr.G;
						buff[4 * ((_y * 8) + _x) + 2] = _clr.R;
						buff[4 * ((_y * 8) + _x) + 3] = _clr.A;				
					}
					else
					{
						buff[4 * ((_y * 8) + _x)]	   = 0;
						buff[4 * ((_y * 8) + _x) + 1] = 0;
						buff[4 * ((_y * 8) + _x) + 2] = 0;
						buff[4 * ((_y * 8) + _x) + 3] = 0;				
					}
				}
		} 
		
		private void DiagCross(ref byte[] buff, ref int _w, ref int _h, T_dxColor _clr )
		{
			System.Array.Resize<byte>(ref buff, 256);				
			for(int _y = 0; _y <= 8-1 ; ++_y)
				for( int _x = 0; _x <= 8-1 ; ++_x)
				{				
					// Each diagonal is split in two so it continues across tile edges when
					// wrapped: x+y==3 and x+y==11 agree modulo 8, as do x-y==4 and y-x==4, e.g.
					// x=3,y=0 and x=7,y=4.
					if( ( _y + _x == 3 ) || ( _x - _y == 4 ) || 
						( _y + _x == 11 ) || ( _y - _x == 4 ) )
					{
						buff[4 * ((_y * 8) + _x)]     = _clr.B;
						buff[4 * ((_y * 8) + _x) + 1] = _clr.G;
						buff[4 * ((_y * 8) + _x) + 2] = _clr.R;
						buff[4 * ((_y * 8) + _x) + 3] = _clr.A;				
					}
					else
					{
						buff[4 * ((_y * 8) + _x)]     = 0;
						buff[4 * ((_y * 8) + _x) + 1] = 0;
						buff[4 * ((_y * 8) + _x) + 2] = 0;
						buff[4 * ((_y * 8) + _x) + 3] = 0;				
					}
				}
		}

		private void FDiagonal(ref byte[] buff, ref int _w, ref int _h, T_dxColor _clr )
		{
			System.Array.Resize<byte>(ref buff, 256);					
			for(int _y = 0; _y <= 8-1 ; ++_y)
				for( int _x = 0; _x <= 8-1 ; ++_x)
				{				
					// Lights the main diagonal, running from top-left to bottom-right.
					if( _y == _x )
					{
						buff[4 * ((_y * 8) + _x)]     = _clr.B;
						buff[4 * ((_y * 8) + _x) + 1] = _clr.G;
						buff[4 * ((_y * 8) + _x) + 2] = _clr.R;
						buff[4 * ((_y * 8) + _x) + 3] = _clr.A;				
					}
					else
					{
						buff[4 * ((_y * 8) + _x)]     = 0;
						buff[4 * ((_y * 8) + _x) + 1] = 0;
						buff[4 * ((_y * 8) + _x) + 2] = 0;
						buff[4 * ((_y * 8) + _x) + 3] = 0;				
					}
				}
		}

		private void Horizontal(ref byte[] buff, ref int _w, ref int _h, T_dxColor _clr )
		{
			System.Array.Resize<byte>(ref buff, 256);					
			for(int _y = 0; _y <= 8-1 ; ++_y)
				for(int _x = 0; _x <= 8-1 ; ++_x)
				{				
					// Lights the top row only.
					if(_y == 0)
					{
						buff[4 * ((_y * 8) + _x)]     = _clr.B;
						buff[4 * ((_y * 8) + _x) + 1] = _clr.G;
						buff[4 * ((_y * 8) + _x) + 2] = _clr.R;
						buff[4 * ((_y * 8) + _x) + 3] = _clr.A;				
					}
					else
					{
						buff[4 * ((_y * 8) + _x)]     = 0;
						buff[4 * ((_y * 8) + _x) + 1] = 0;
						buff[4 * ((_y * 8) + _x) + 2] = 0;
						buff[4 * ((_y * 8) + _x) + 3] = 0;				
					}
				}
		}

		private void Vertical(ref byte[] buff, ref int _w, ref int _h, T_dxColor _clr )
		{
			System.Array.Resize<byte>(ref buff, 256);					
			for(int _y = 0; _y <= 8-1 ; ++_y)
				for(int _x = 0; _x <= 8-1 ; ++_x)
				{				
					// Lights the left column only.
					if(_x == 0)
					{
						buff[4 * ((_y * 8) + _x)]     = _clr.B;
						buff[4 * ((_y * 8) + _x) + 1] = _clr.G;
						buff[4 * ((_y * 8) + _x) + 2] = _clr.R;
						buff[4 * ((_y * 8) + _x) + 3] = _clr.A;				
					}
					else
					{
						buff[4 * ((_y * 8) + _x)]     = 0;
						buff[4 * ((_y * 8) + _x) + 1] = 0;
						buff[4 * ((_y * 8) + _x) + 2] = 0;
						buff[4 * ((_y * 8) + _x) + 3] = 0;				
					}
				}
		}
	}
   /// <summary>
   /// Wraps one Direct2D brush, which is disposed in doDestroy.
   /// </summary>
   internal class T_dxBrush : DRAROVEL_ObjectDisposable
	{
        private void Initialize( RenderTarget _tgt,
								  T_dxBrushCache _bhc,
								  DRAROVEL_Color _clr,
								  DRAROVEL_BrushStyle _bst,
								  DRAROVEL_Bitmap _bmp )
		{
			global::SharpDX.Direct2D1.Bitmap bmp;
            T_dxColor clr;

			// A raster bitmap takes precedence over colour and style.
			if(DRAROVEL_Bitmap.IsNilOrEmpty( _bmp ))
			{
				switch(_bst)
				{
					case DRAROVEL_BrushStyle.Solid:
                        clr = new T_dxColor( _clr );
						DXBrush = new global::SharpDX.Direct2D1.SolidColorBrush(_tgt,
                                                                        clr.DXColor4);
						break;
								
					// Clear still yields a brush, fully transparent, so callers need no null case.
					case DRAROVEL_BrushStyle.Clear:
						DXBrush = new global::SharpDX.Direct2D1.SolidColorBrush(_tgt, 
                                                                        new global::SharpDX.Color4(0.0f,0.0f,0.0f,0.0f));
						break;
								
					// Hatch styles use a cached tile, repeated in both directions by Wrap.
					default:	  											
                        clr = new T_dxColor( _clr );
						bmp = _bhc.GetBitmap( _tgt,
                                              clr,
                                              _bst );

						// native bitmap shared with native brush class
						using(global::SharpDX.Direct2D1.Bitmap lBmp = bmp)
                            DXBrush = new global::SharpDX.Direct2D1.BitmapBrush(_tgt, lBmp);

						((global::SharpDX.Direct2D1.BitmapBrush)DXBrush).ExtendModeX = global::SharpDX.Direct2D1.ExtendMode.Wrap;
						((global::SharpDX.Direct2D1.BitmapBrush)DXBrush).ExtendModeY = global::SharpDX.Direct2D1.ExtendMode.Wrap;
						break;
				}
			}
			else
			{
                BitmapFromRaster(_bmp, _tgt);
			}
        }
        private void BitmapFromRaster(DRAROVEL_Bitmap _bmp, RenderTarget _tgt)
        {
            using (global::SharpDX.Direct2D1.Bitmap lBmp = T_dxUtilities.BitmapToBitmap(_tgt, _bmp.NativeBitmap as System.Drawing.Bitmap))
                DXBrush = new global::SharpDX.Direct2D1.BitmapBrush(_tgt, lBmp);

            ((global::SharpDX.Direct2D1.BitmapBrush)DXBrush).ExtendModeX = global::SharpDX.Direct2D1.ExtendMode.Wrap;
            ((global::SharpDX.Direct2D1.BitmapBrush)DXBrush).ExtendModeY = global::SharpDX.Direct2D1.ExtendMode.Wrap;
        }

		protected internal override void doDestroy()
		{
            DXBrush.Dispose();
		}
		public T_dxBrush(RenderTarget _tgt,
						  T_dxBrushCache _bhc,
						  DRAROVEL_Brush _bsh )
		{
            Initialize( _tgt, _bhc, _bsh.Color, _bsh.Style, null );
		}
		public T_dxBrush(RenderTarget _tgt,
						  T_dxBrushCache _bhc,
						  DRAROVEL_Color _clr,
						  DRAROVEL_BrushStyle _bst,
						  DRAROVEL_Bitmap _bmp )
		{
            Initialize( _tgt, _bhc, _clr, _bst, _bmp );
		}
		/// <summary>
		/// The caller keeps ownership of _bmp; only the brush is disposed here.
		/// </summary>
		public T_dxBrush( RenderTarget _tgt,
						   global::SharpDX.Direct2D1.Bitmap _bmp )
		{
            DXBrush = new global::SharpDX.Direct2D1.BitmapBrush(_tgt, _bmp);

			((global::SharpDX.Direct2D1.BitmapBrush)DXBrush).ExtendModeX = global::SharpDX.Direct2D1.ExtendMode.Wrap;
			((global::SharpDX.Direct2D1.BitmapBrush)DXBrush).ExtendModeY = global::SharpDX.Direct2D1.ExtendMode.Wrap;
		}
	
        public global::SharpDX.Direct2D1.Brush DXBrush;
	}

    /// <summary>
    /// The pen owns its brush through FBrushControl. DXBrush only aliases it and is nulled when
    /// that brush is freed.
    /// </summary>
    internal class T_dxPen : DRAROVEL_ObjectDisposable
	{
		private T_dxBrush FBrushControl;

		private void Initialize( RenderTarget _tgt,
								  T_dxBrushCache _bhc,
								  DRAROVEL_Color _clr,
								  DRAROVEL_BrushStyle _bst,
								  DRAROVEL_Bitmap _bmp,
								  DRAROVEL_LineCap _cap,
								  DRAROVEL_LineJoin _join,
								  float _wdt,
								  DRAROVEL_PenStyle _pst)
		{
			float[] _buffer = null;

			StrokeStyleProperties strokeProp = new StrokeStyleProperties();
			
			global::SharpDX.Direct2D1.Factory _factory;

			FBrushControl = new T_dxBrush(_tgt, _bhc, _clr, _bst, _bmp);
			DXBrush = FBrushControl.DXBrush;
			Width = _wdt;

			switch(_cap)
			{
				case    DRAROVEL_LineCap.Flat:
					strokeProp.StartCap = CapStyle.Flat;
					strokeProp.EndCap = CapStyle.Flat;
					break;
                case DRAROVEL_LineCap.Round: 
                    strokeProp.StartCap = CapStyle.Round; 
                    strokeProp.EndCap = CapStyle.Round;
					break;
                case DRAROVEL_LineCap.Square: 
                    strokeProp.StartCap = CapStyle.Square; 
                    strokeProp.EndCap = CapStyle.Square;
					break;
                // Unknown caps fall back to Round, as unknown joins do below.
                default:
                    strokeProp.StartCap = CapStyle.Round;
                    strokeProp.EndCap = CapStyle.Round;
                    break;
			}

			// Flat dash caps keep dash and gap lengths exactly as listed.
			strokeProp.DashCap = CapStyle.Flat;

			switch(_join)
			{
				case DRAROVEL_LineJoin.Bevel:
					strokeProp.LineJoin = global::SharpDX.Direct2D1.LineJoin.Bevel;
					break;
				case DRAROVEL_LineJoin.Miter:
					strokeProp.LineJoin = global::SharpDX.Direct2D1.LineJoin.Miter;
					break;
				case DRAROVEL_LineJoin.Round:
					strokeProp.LineJoin = global::SharpDX.Direct2D1.LineJoin.Round;
					break;
				default:
					strokeProp.LineJoin = global::SharpDX.Direct2D1.LineJoin.Round;
					break;
			}

			if( _pst == DRAROVEL_PenStyle.Solid)
            {
				strokeProp.DashStyle = global::SharpDX.Direct2D1.DashStyle.Solid;

				_factory = _tgt.Factory;
                using (_factory)
                
                	DXStrokeStyle = new global::SharpDX.Direct2D1.StrokeStyle(_factory, strokeProp);
			}
			else
			{
				// Direct2D scales custom dash lengths by stroke width, e.g. Dash at width 2 draws
				// 6 and leaves 2 blank.
				switch(_pst)
				{
					case DRAROVEL_PenStyle.Dash: 
                        System.Array.Resize<float>(ref _buffer, 2);
						_buffer[0] = 3.0f;
						_buffer[1] = 1.0f;
						break;
					case DRAROVEL_PenStyle.Dot: 
						System.Array.Resize<float>(ref _buffer, 2);
						_buffer[0] = 1.0f;
						_buffer[1] = 1.0f;
						break;
					case DRAROVEL_PenStyle.DashDot:
						System.Array.Resize<float>(ref _buffer, 4);
						_buffer[0] = 3.0f;
						_buffer[1] = 1.0f;
						_buffer[2] = 1.0f;
						_buffer[3] = 1.0f;
						break;
					case DRAROVEL_PenStyle.DashDotDot: 
						System.Array.Resize<float>(ref _buffer, 6);
						_buffer[0] = 3.0f;
						_buffer[1] = 1.0f;
						_buffer[2] = 1.0f;
						_buffer[3] = 1.0f;
						_buffer[4] = 1.0f;
						_buffer[5] = 1.0f;
						break;

					// A zero-length dash with flat caps draws nothing, so Null strokes stay
					// invisible.
					case DRAROVEL_PenStyle.Null:
						System.Array.Resize<float>(ref _buffer, 2);
						_buffer[0] = 0f;
						_buffer[1] = 1.0f;
						break;

				}

				strokeProp.DashStyle = global::SharpDX.Direct2D1.DashStyle.Custom;

				_factory = _tgt.Factory;
				using (_factory)
					DXStrokeStyle = new global::SharpDX.Direct2D1.StrokeStyle(_factory, strokeProp, _buffer);
			}
		}
		
		protected internal override void doDestroy()
		{
			var tmp = (Object)FBrushControl;
			LorlaRel.RTL.__Global.FreeObject( ref tmp);
			FBrushControl = (T_dxBrush)tmp;

			this.DXBrush = null;
			this.DXStrokeStyle.Dispose();
		}
		/// <summary>
		/// Pens built from a DRAROVEL_Pen always use a solid colour with round caps and joins.
		/// </summary>
		public T_dxPen(RenderTarget _tgt,
						T_dxBrushCache _bhc,
						DRAROVEL_Pen _pen )
        {
            Initialize( _tgt, _bhc, _pen.Color, DRAROVEL_BrushStyle.Solid,
						null, DRAROVEL_LineCap.Round, DRAROVEL_LineJoin.Round, _pen.Width,
						_pen.Style );
		}
		public T_dxPen(RenderTarget _tgt,
						T_dxBrushCache _bhc,
						DRAROVEL_Color _clr,
						DRAROVEL_BrushStyle _bst,
						DRAROVEL_Bitmap _bmp  ,
						DRAROVEL_LineCap _cap ,
						DRAROVEL_LineJoin _join ,
						float _wdt ,
						DRAROVEL_PenStyle _pst  )
		{
            Initialize( _tgt, _bhc, _clr, _bst, _bmp, _cap, _join, _wdt, _pst );
		}
	
        public global::SharpDX.Direct2D1.Brush DXBrush;
        public float Width;
        public global::SharpDX.Direct2D1.StrokeStyle DXStrokeStyle;
	}

    /// <summary>
    /// Holds font settings and an owned brush for the text colour.
    /// </summary>
    internal class T_dxFont : DRAROVEL_ObjectDisposable
	{
		private T_dxBrush FBrushControl;

        private void Initialize(RenderTarget _tgt,
								  T_dxBrushCache _bhc,
								  DRAROVEL_Color _clr,
								  DRAROVEL_BrushStyle _bst,
								  DRAROVEL_Bitmap _bmp,
								  String _fnm , Single _siz , DRAROVEL_FontStyle _fst)
		{
			
			FBrushControl = new T_dxBrush(_tgt, _bhc, _clr, _bst, _bmp);
			this.DXBrush = FBrushControl.DXBrush;
			this.Name = _fnm;
			this.Size = _siz;
			this.DXFontWeight = FontWeight.Normal;
			this.DXFontStyle = global::SharpDX.DirectWrite.FontStyle.Normal;

			// Only Bold and Italic are read; other style flags have no effect here.
			if((DRAROVEL_FontStyle.Bold & _fst) != 0) this.DXFontWeight = FontWeight.Bold;
			if((DRAROVEL_FontStyle.Italic & _fst) != 0) this.DXFontStyle = global::SharpDX.DirectWrite.FontStyle.Italic;
		}
		protected internal override void doDestroy()
		{
			var tmp = (Object)FBrushControl;
			LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			FBrushControl = (T_dxBrush)tmp;

			this.DXBrush = null;
			
		}
		
		public T_dxFont(RenderTarget _tgt,
						 T_dxBrushCache _bhc,
						 DRAROVEL_Font _fnt )
		{
            Initialize( _tgt, _bhc, _fnt.Color, DRAROVEL_BrushStyle.Solid,
						null, _fnt.Name, _fnt.Size, _fnt.Style);
		}
		
		public T_dxFont(RenderTarget _tgt,
						 T_dxBrushCache _bhc,
						 DRAROVEL_Color _clr,
						 DRAROVEL_BrushStyle _bst,
						 DRAROVEL_Bitmap _bmp,
						 String _fnm ,
						 Single _siz ,
						 DRAROVEL_FontStyle _fst)
        {
            Initialize( _tgt, _bhc, _clr, _bst,
						_bmp, _fnm, _siz, _fst);
		}
	
        public global::SharpDX.Direct2D1.Brush DXBrush;
		public String Name;
		public Single Size;
		public FontWeight DXFontWeight;
		public global::SharpDX.DirectWrite.FontStyle DXFontStyle;
	}
}
