/*
 * Holds native resources for data access and drawing and releases them when destroyed.
 * T_sharedConnection keeps up to three kinds of open connection and closes and frees each one in
 * its doDestroy. T_Pen stores line settings: its setters raise FChanged only when a value really
 * differs. SelectPen then rebuilds the cached System.Drawing.Pen through doCreatePen only when the
 * pen is missing or changed. The T_BrushCache passed to SelectPen supplies pattern bitmaps, so
 * properties must be set before SelectPen for them to take effect.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.IO.Compression;
    using LorlaRel.RTL ;
    using LorlaRel.RENNORIX ;

	/// <summary>
	/// Each connection field may be null; doDestroy handles each non-null one separately, so any
	/// mix of the three can be held.
	/// </summary>
	internal class T_sharedConnection
		: LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		protected internal string sName ;
		protected internal int   iRef ;
		protected internal object oADO ;
		protected internal LorlaRel.RENNORIX.DRAROVEL_AnyConnection oAny ;
		protected internal System.Data.Common.DbConnection oADONET ;

		/// <summary>
		/// Each connection is closed before it is freed, and each field is set back through the
		/// by-ref temp so it holds what FreeObject left. The base class is destroyed only after all
		/// three are released.
		/// </summary>
		protected internal override void doDestroy( )
		{
			if( oADO != null )
			{
				__Global.closeADO( oADO ) ;
				oADO = null ;
			}
			object _temp3;
			if( oAny != null )
			{
				oAny.Close() ;
				_temp3 = oAny;
				LorlaRel.RTL.__Global.FreeObject( ref _temp3 ) ;
				oAny = (LorlaRel.RENNORIX.DRAROVEL_AnyConnection)(_temp3) ;
			}
			if( oADONET != null )
			{
				oADONET.Close() ;
				_temp3 = oADONET;
				LorlaRel.RTL.__Global.FreeObject( ref _temp3 ) ;
				oADONET = (System.Data.Common.DbConnection)(_temp3) ;
			}
			base.doDestroy( ) ;
		}

		public T_sharedConnection( )
		{
			oADO = null ;
			oAny = null ;
			oADONET = null ;
		}
}

	internal class T_dsRecord
	{
		public long  Uid ;

		public T_dsRecord( long _uid )
		{
			Uid = _uid ;
		}
}

  namespace GdiPlus
  {
	// <summary>
	// Settings for drawing lines.
	// </summary>
	// <exclude />
	internal class T_Pen 
		: DRAROVEL_ObjectDisposable

	{
		internal System.Drawing.Pen       FPen         ;
		internal DRAROVEL_Color               FColor       ;
		internal int                      FWidth       ;
		internal DRAROVEL_PenStyle            FStyle       ;
		internal DRAROVEL_LineCap             FLineCap     ;
		internal DRAROVEL_LineJoin            FLineJoin    ;
		internal DRAROVEL_Bitmap              FBitmap      ;
		internal System.Drawing.Point     FBitmapOrigin ;
		internal DRAROVEL_BrushStyle          FPattern     ;
		internal int                      FPPI         ;
		internal float[]                  FDash        ;

		/// <summary>
		/// Set by every setter that changes a value and by SetDash; cleared only by SelectPen.
		/// Together with a null FPen, it decides whether the next SelectPen rebuilds the pen.
		/// </summary>
		internal bool                     FChanged     ;

		/// <summary>
		/// Bundles the owner, a short-lived brush and the pattern cache so the static doCreatePen
		/// can work on one pen instance through a single ref parameter.
		/// </summary>
		internal struct TPenContext
		{
			public T_Pen Owner;
			public System.Drawing.Brush br;
			public T_BrushCache _cache;
		}


		/// <summary>
		/// Only the ARGB value is compared, so setting an equal colour does not force a rebuild.
		/// </summary>
		protected internal void fset_Color(   DRAROVEL_Color    _value )
		{
			if( FColor.ARGB != _value.ARGB ) {
				FColor = _value ;
				FChanged = true ;
			}
		}

		protected internal void fset_Width(   int    _value )
		{
			 if( FWidth != _value ){
				FWidth = _value ;
				FChanged = true ;
			 }
		}

		protected internal void fset_Style(  DRAROVEL_PenStyle    _value )
		{
			if( (int)FStyle != (int)_value )
			{
				FStyle = _value ;
				FChanged = true ;
			}
		}

		protected internal void fset_LineCap(   DRAROVEL_LineCap    _value )
		{
			if( (int)FLineCap != (int)_value )
			{
				FLineCap = _value ;
				FChanged = true ;
			}
		}

		protected internal void fset_LineJoin(   DRAROVEL_LineJoin    _value )
		{
			if( (int)FLineJoin != (int)_value )
			{
				FLineJoin = _value ;
				FChanged = true ;
			}
		}

		/// <summary>
		/// Any different instance marks the pen changed, even one whose Equals would report
		/// equality; assigning the same instance again normally leaves FChanged alone.
		/// </summary>
		protected internal void fset_Bitmap(   DRAROVEL_Bitmap    _value )
		{
			if(( !System.Object.ReferenceEquals( FBitmap, _value ) ) ||
			   ( (FBitmap!=null) && (!FBitmap.Equals(_value)) ) )
			{
				FBitmap = _value ;
				FChanged = true ;
			}
		}

		protected internal void fset_Pattern(   DRAROVEL_BrushStyle    _value )
		{
			if( (int)FPattern != (int)_value )
			{
				FPattern = _value ;
				FChanged = true ;
			}
		}

		/// <summary>
		/// Sets the dash pattern in pixels (a negative first entry starts the pattern with a gap);
		/// null or empty leaves the dashes to the pen style. An equal pattern does not mark the pen
		/// for rebuilding.
		/// </summary>
		public void SetDash( float[] _dash )
		{
			int len = _dash != null ? _dash.Length : 0 ;
			bool eq = ( FDash != null ? FDash.Length : 0 ) == len ;
			for ( int i = 0; eq && ( i < len ); i++ )
				eq = FDash[ i ] == _dash[ i ] ;
			if ( eq ) return ;
			// The array is cloned so that later edits to the caller's array cannot change the
			// stored pattern without FChanged being set.
			FDash = len > 0 ? (float[])_dash.Clone() : null ;
			FChanged = true ;
		}

		/// <summary>
		/// Clear is handled before this is called, and any style not listed falls back to Solid.
		/// </summary>
		internal System.Drawing.Drawing2D.DashStyle getDashStyle( )
		{
			switch ( FStyle ) {
				case DRAROVEL_PenStyle.Solid       : return System.Drawing.Drawing2D.DashStyle.Solid ;
				case DRAROVEL_PenStyle.Dash        : return System.Drawing.Drawing2D.DashStyle.Dash ;
				case DRAROVEL_PenStyle.Dot         : return System.Drawing.Drawing2D.DashStyle.Dot ;
				case DRAROVEL_PenStyle.DashDot     : return System.Drawing.Drawing2D.DashStyle.DashDot ;
				case DRAROVEL_PenStyle.DashDotDot  : return System.Drawing.Drawing2D.DashStyle.DashDotDot ;
				default                        : return System.Drawing.Drawing2D.DashStyle.Solid ;
			}
		}

        /// <summary>
        /// Unknown values fall back to Round, the same cap the constructor uses.
        /// </summary>
        internal System.Drawing.Drawing2D.LineCap convertLineCap( DRAROVEL_LineCap _linecap )
        {
            switch ( _linecap )
            {
                case DRAROVEL_LineCap.Flat   : return System.Drawing.Drawing2D.LineCap.Flat ;
                case DRAROVEL_LineCap.Round  : return System.Drawing.Drawing2D.LineCap.Round;
                case DRAROVEL_LineCap.Square : return System.Drawing.Drawing2D.LineCap.Square ;
                default                  : return System.Drawing.Drawing2D.LineCap.Round;
            }
        }

        internal System.Drawing.Drawing2D.LineJoin convertLineJoin( DRAROVEL_LineJoin _linejoin )
        {
            switch ( _linejoin )
            {
                case DRAROVEL_LineJoin.Round : return System.Drawing.Drawing2D.LineJoin.Round;
                case DRAROVEL_LineJoin.Bevel : return System.Drawing.Drawing2D.LineJoin.Bevel;
                case DRAROVEL_LineJoin.Miter : return System.Drawing.Drawing2D.LineJoin.Miter;
                default                  : return System.Drawing.Drawing2D.LineJoin.Round;
            }
        }

		/// <summary>
		/// Frees the cached pen. The pen handed out by SelectPen belongs to this object and is no
		/// longer valid once this has run.
		/// </summary>
		protected internal override void doDestroy(
		)
		{
			object _temp4;
			_temp4 = FPen;
			LorlaRel.RTL.__Global.FreeObject( ref _temp4 ) ;
			FPen = (System.Drawing.Pen)(_temp4) ;
			base.doDestroy( );
		}

		/// <summary>
		/// FPPI and FDash keep their zero and null defaults. FChanged starts false, but the null
		/// FPen still makes the first SelectPen build a pen.
		/// </summary>
		public T_Pen()
		{
			FColor     = DRAROVEL_Color.Black ;
			FWidth    = 1 ;
			FStyle    = DRAROVEL_PenStyle.Solid ;
			FPattern    = DRAROVEL_BrushStyle.Solid ;
			FLineCap  = DRAROVEL_LineCap.Round ;
			FLineJoin = DRAROVEL_LineJoin.Round ;
			FBitmap     = null ;
			FBitmapOrigin = LorlaRel.RTL.__Global.Point( 0, 0 );
			FPen     = null ;
			FChanged = false ;
		}

		/// <summary>
		/// Builds frame.Owner.FPen from the current settings. A bitmap takes priority over the
		/// pattern, and a non-solid pattern takes priority over the plain colour. Dash style, any
		/// custom dashes, join and caps are applied afterwards in that order.
		/// </summary>
		public static void doCreatePen( ref T_Pen.TPenContext frame )
		{
			 float[]  rf = null;
			 object   _temp ;
            // A clear style or zero width leaves FPen null, so SelectPen returns null and callers
            // must handle a null pen.
            if ( ( frame.Owner.FStyle == DRAROVEL_PenStyle.Clear ) || ( frame.Owner.FWidth == 0 ) )
            {
               frame.Owner.FPen = null ;
               return ;
            }

            if ( frame.Owner.FBitmap != null ) 
            {
               frame.br = new System.Drawing.TextureBrush( frame.Owner.FBitmap.NativeBitmap as System.Drawing.Image ) ;
				try
				{
					frame.Owner.FPen = new System.Drawing.Pen( frame.br, (float)(frame.Owner.FWidth) ) ;
				}
				finally
				{
					// The temporary texture brush is freed in finally, so it is released even if
					// the Pen constructor throws.
					_temp = frame.br ;
					LorlaRel.RTL.__Global.FreeObject( ref _temp );
					frame.br = (System.Drawing.Brush)(_temp) ;
				}
            }
            else
            {
                if ( frame.Owner.FPattern == DRAROVEL_BrushStyle.Clear )
                {
                   frame.Owner.FPen = null ;
                   return ;
                }
                else if ( frame.Owner.FPattern != DRAROVEL_BrushStyle.Solid ) // compose from texture
                {
                    // The cache builds a bitmap from colour and pattern, which is then tiled
                    // through a TextureBrush.
                    System.Drawing.Bitmap _br = frame._cache.GetBitmap(
							   frame.Owner.FColor, frame.Owner.FPattern ) ;
					frame.br = new System.Drawing.TextureBrush( _br ) ;
					try
					{
						frame.Owner.FPen = new System.Drawing.Pen( frame.br, (float)(frame.Owner.FWidth) ) ;
					}
					finally
					{
						_temp = frame.br ;
						LorlaRel.RTL.__Global.FreeObject( ref _temp );
						frame.br = (System.Drawing.Brush)(_temp) ;
					}
               }
               else
               {
                  frame.Owner.FPen = new System.Drawing.Pen( LorlaRel.RTL.__Global.WinFormsColor( frame.Owner.FColor ), (float)(frame.Owner.FWidth) ) ;
               }
            }

            frame.Owner.FPen.DashStyle = frame.Owner.getDashStyle() ;
            // GDI+ dash lengths are multiples of the pen width; at width 1 this gives a 2-pixel
            // dot and a 3-pixel gap. A non-null FDash below overrides this pattern.
            if ( ( frame.Owner.FWidth <= 1 ) && ( frame.Owner.FPen.DashStyle == System.Drawing.Drawing2D.DashStyle.Dot ) )  //hack to display with zum = 1 and dash/dot line 
            {
                frame.Owner.FPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom ;
                System.Array.Resize( ref rf, 2 );
                rf[ 0 ] = 2;
                rf[ 1 ] = 3;
                frame.Owner.FPen.DashPattern = rf ;
            }

            if ( frame.Owner.FDash != null )
            {
                // GDI+ dashes are on/off pairs in pen widths and may not be zero: a leading gap
                // becomes a hair-thin first dash, an odd count ends with a hair-thin gap.
                float w = System.Math.Max( 1, frame.Owner.FWidth ) ;
                System.Collections.Generic.List<float> dl = new System.Collections.Generic.List<float>() ;
                // Example: width 2 and FDash {-4, 6, 2} give dl {0, 4, 6, 2}, which is already
                // even. After clamping to 0.01 and dividing by 2 this yields {0.005, 2, 3, 1}.
                // FDash {5} at width 1 gives {5, 0.01}.
                for ( int i = 0; i < frame.Owner.FDash.Length; i++ )
                {
                    if ( ( i == 0 ) && ( frame.Owner.FDash[ i ] < 0 ) )
                        dl.Add( 0 ) ;
                    dl.Add( System.Math.Abs( frame.Owner.FDash[ i ] ) ) ;
                }
                if ( dl.Count % 2 == 1 )
                    dl.Add( 0 ) ;
                rf = new float[ dl.Count ] ;
                for ( int i = 0; i < rf.Length; i++ )
                    rf[ i ] = System.Math.Max( dl[ i ], 0.01f ) / w ;
                frame.Owner.FPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom ;
                frame.Owner.FPen.DashPattern = rf ;
            }

            frame.Owner.FPen.LineJoin = frame.Owner.convertLineJoin( frame.Owner.FLineJoin ) ;
            frame.Owner.FPen.EndCap   = frame.Owner.convertLineCap( frame.Owner.FLineCap ) ;
            // The start cap is always the same as the end cap, because only one LineCap setting
            // exists.
            frame.Owner.FPen.StartCap = frame.Owner.FPen.EndCap ;
		}

		/// <summary>
		/// Returns the cached pen and rebuilds it first only when it is missing or changed. The
		/// result may be null, for example for a clear style, zero width or a clear pattern without
		/// a bitmap.
		/// </summary>
		public System.Drawing.Pen SelectPen(
            T_BrushCache _cache
		)
		{
			T_Pen.TPenContext frame = new T_Pen.TPenContext();
            frame.Owner = this ;
            frame._cache = _cache ;
            if ( ( FPen == null ) || FChanged )
            {
				object _temp;
				_temp = FPen;
                doCreatePen( ref frame ) ;
				// The old pen is freed only after the new one is built. It is freed even when
				// doCreatePen leaves FPen null.
				LorlaRel.RTL.__Global.FreeObject( ref _temp );
            }

			if( ( FPen != null ) && ( FPen.Brush != null ) )
			{
				if( FPen.Brush is System.Drawing.TextureBrush )
				{
					// The texture transform is rebuilt on every call from BitmapOrigin and PPI, so
					// those two setters need no rebuild. Example: FPPI 192 scales the texture by
					// 192/96 = 2 after translating to the origin.
					frame.br = FPen.Brush.Clone() as System.Drawing.TextureBrush ;
					(frame.br as System.Drawing.TextureBrush).ResetTransform() ;
					(frame.br as System.Drawing.TextureBrush).TranslateTransform( FBitmapOrigin.X, FBitmapOrigin.Y ) ;
					(frame.br as System.Drawing.TextureBrush).ScaleTransform( (float)((double)FPPI / 96), (float)((double)FPPI / 96) ) ;
					FPen.Brush = frame.br ;
				}
			}

			
            System.Drawing.Pen _temp2;
			_temp2 = FPen ;
			
            // Cleared even when no rebuild happened, so the next call reuses the pen until a
            // setter changes something.
            FChanged  = false;
			return _temp2 ;
		}

		public DRAROVEL_Color Color
	{
			get{
				return FColor ;
				}
			set{
				fset_Color(value) ;
				}
	}

		public int Width
	{
			get{
				return FWidth ;
				}
			set{
				fset_Width(value) ;
				}
	}

		public DRAROVEL_PenStyle Style
	{
			get{
				return FStyle ;
				}
			set{
				fset_Style(value) ;
				}
	}

		public DRAROVEL_LineCap LineCap
	{
			get{
				return FLineCap ;
				}
			set{
				fset_LineCap(value) ;
				}
	}

		public DRAROVEL_LineJoin LineJoin
	{
			get{
				return FLineJoin ;
				}
			set{
				fset_LineJoin(value) ;
				}
	}

		public DRAROVEL_BrushStyle Pattern
	{
			get{
				return FPattern ;
				}
			set{
				fset_Pattern(value) ;
				}
	}

		public DRAROVEL_Bitmap Bitmap
	{
			get{
				return FBitmap ;
				}
			set{
				fset_Bitmap( value ) ;
				}
	}

		/// <summary>
		/// Does not set FChanged, because SelectPen applies the origin to the texture brush on
		/// every call.
		/// </summary>
		public System.Drawing.Point BitmapOrigin
	{
			get{
				return FBitmapOrigin ;
				}
			set{
				FBitmapOrigin = value ;
				}
	}

		/// <summary>
		/// Read as pixels per inch against a 96 base when scaling texture brushes, and applied on
		/// each SelectPen without a rebuild.
		/// </summary>
		public int PPI
	{
			get{
				return FPPI ;
				}
			set{
				FPPI = value ;
				}
	}


	}
  }
}
