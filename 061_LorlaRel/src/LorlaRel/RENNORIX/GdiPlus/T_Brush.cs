/*
 * Holds the settings for one fill brush and builds the matching System.Drawing brush only when it
 * is asked for. The Color, Style and Bitmap setters raise FChanged only when the value really
 * differs. SelectBrush uses that flag to decide whether CreateBrush must build a new native brush
 * into FBrush. The old brush is released only after the new one exists. The texture transform is
 * applied again on every call, so changes to BitmapOrigin and PPI take effect without setting the
 * flag.
 */
#pragma warning disable 1591

using LorlaRel.RENNORIX.GdiPlus;
using DRAROVEL_Utils = global::LorlaRel.RENNORIX.DRAROVEL_Utils;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System;

using System.Drawing;

namespace LorlaRel.RENNORIX.GdiPlus {
	internal class T_Brush : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		internal System.Drawing.Brush FBrush;
		internal DRAROVEL_Color FColor ;
		internal DRAROVEL_BrushStyle FStyle ;
		internal DRAROVEL_Bitmap FBitmap ;
		internal System.Drawing.Point FBitmapOrigin;
		internal int FPPI ;
		/// <summary>
		/// Set by fset_Color, fset_Style and fset_Bitmap, and cleared by SelectBrush after every
		/// call.
		/// </summary>
		internal bool FChanged;
			internal struct BrushState
			{	
				public T_Brush Owner;
				public T_BrushCache  _cache;
			}
		protected internal void fset_Color( DRAROVEL_Color _color )
		{  
            if (FColor.ARGB != _color.ARGB)
            {
			    FColor = _color;
			    FChanged = true;
		    }
		}

		protected internal void fset_Style( DRAROVEL_BrushStyle _style )
		{  
            if (FStyle != _style)
            {
			    FStyle = _style;
			    FChanged = true;
		    }
		}

		protected internal void fset_Bitmap( DRAROVEL_Bitmap _bitmap )
		{
			// A change is flagged when the references differ, or when the current bitmap is
			// non-null and its Equals reports a difference.
			if (( (object)FBitmap != (object)_bitmap ) ||
				( ( FBitmap != null ) && ( !FBitmap.Equals(_bitmap) ) )
			)
			
		{
				FBitmap = _bitmap ;
				FChanged = true ;
			}

		}

		protected internal override void doDestroy() {
			object o_RTL1;
			// The brush goes through FreeObject, and whatever that leaves in the reference is
			// stored back before the bitmap reference is dropped.
			o_RTL1 = FBrush ;
			LorlaRel.RTL.__Global.FreeObject( ref o_RTL1 ) ;
			FBrush = (System.Drawing.Brush)o_RTL1 ;
			FBitmap = null;
			base.doDestroy();
		}
		public T_Brush()
		{
			FColor = DRAROVEL_Color.White ;
            FStyle = DRAROVEL_BrushStyle.Solid;
			FBitmap = null;
			FBitmapOrigin = new System.Drawing.Point(0,0);
			FBrush = null ;
			FPPI = 96 ;
			FChanged = false ;
		} //.ctor

		/// <summary>
		/// Builds the brush when none exists yet or a setter flagged a change. For a texture brush
		/// it then resets the transform, translates it to BitmapOrigin and scales it by PPI/96, so
		/// PPI 144 gives a scale of 1.5 on both axes.
		/// </summary>
		public System.Drawing.Brush SelectBrush( T_BrushCache _cache )
		{
			T_Brush.BrushState _l;
			System.Drawing.Brush  recreate_brush;

			_l = new T_Brush.BrushState() ;
			_l.Owner = this;
			_l._cache = _cache;
			
			// Creates the WinForms brush
			
			try {
				// The old brush is kept aside because CreateBrush overwrites FBrush. It is freed
				// only once its replacement exists.
				if ((FBrush == null) || (FChanged)) {
					recreate_brush = FBrush;
					CreateBrush(ref _l);
					object o_RTL2;
					o_RTL2 = recreate_brush ;
					LorlaRel.RTL.__Global.FreeObject( ref o_RTL2 ) ;
					recreate_brush = (System.Drawing.Brush)o_RTL2 ;
				}	
						// Scale the texture brush according to pixelsPerInch

				if (( FBrush != null ) && ( FBrush is System.Drawing.TextureBrush ))
				{

					((( FBrush) as System.Drawing.TextureBrush)).ResetTransform();
					((( FBrush) as System.Drawing.TextureBrush)).TranslateTransform((float)( FBitmapOrigin.X ), (float)( FBitmapOrigin.Y ));

					((( FBrush) as System.Drawing.TextureBrush)).ScaleTransform( (float)( (double)( FPPI )/(double)( 96 ) ), (float)( (double)( FPPI )/(double)( 96 ) ));

				} 
				
			} finally {
			}		 

			System.Drawing.Brush result = FBrush;
			// Clear the change flag
			FChanged = false;
			return result;

		}

		public DRAROVEL_Color  Color
		{
			get {
				return FColor ;
			}
			set {
				fset_Color( value ) ;
			}
		}
		public DRAROVEL_BrushStyle  Style
		{
			get {
				return FStyle ;
			}
			set {
				fset_Style( value ) ;
			}
		}
		public DRAROVEL_Bitmap  Bitmap
		{
			get {
				return FBitmap ;
			}
			set {
				fset_Bitmap( value ) ;
			}
		}
		public System.Drawing.Point BitmapOrigin
		{
			get {
				return FBitmapOrigin ;
			}
			set {
				FBitmapOrigin = value ;
			}
		}
		public int PPI
		{
			get {
				return FPPI ;
			}
			set {
				FPPI = value ;
			}
		}
		/// <summary>
		/// With the Clear style FBrush becomes null, so SelectBrush returns null and tries again on
		/// each call.
		/// </summary>
		public static void CreateBrush( ref BrushState a ) {
            if (a.Owner.FStyle == DRAROVEL_BrushStyle.Clear)
            {
                a.Owner.FBrush = null;
                return;
            }
            if (a.Owner.FBitmap != null)
            {
                // A bitmap takes precedence over both the Solid style and the pattern styles; only
                // Clear overrides it.
                a.Owner.FBrush = new System.Drawing.TextureBrush((object)a.Owner.FBitmap.NativeBitmap as System.Drawing.Image);
            }
            else if (a.Owner.FStyle == DRAROVEL_BrushStyle.Solid)
            {
                a.Owner.FBrush = new System.Drawing.SolidBrush(LorlaRel.RTL.__Global.WinFormsColor(a.Owner.FColor));
            }
            else
            {
                // Any other style draws its pattern from a bitmap that the cache supplies for this
                // color and style.
                System.Drawing.Bitmap newBitmap = a._cache.GetBitmap(a.Owner.FColor, a.Owner.FStyle);
                a.Owner.FBrush = new System.Drawing.TextureBrush((System.Drawing.Image)newBitmap);
            }
		}
	}
}
