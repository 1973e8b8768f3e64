/*
 * Keeps one cached brush object (uHY) and rebuilds it only when its color, style or bitmap has
 * changed since the last request. The setters set FChanged only when a value really differs.
 * GetBrush builds a new uHY from the canvas target and the current settings, frees the old one,
 * applies the BrushOrigin offset and clears the flag. doDestroy frees whatever brush is cached.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.RTL.SharpDX;

namespace Internal
{
	internal class T_Direct2DBrush : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		private uHY FBrush;
		private LorlaRel.RENNORIX.DRAROVEL_Color FColor;
		private LorlaRel.RENNORIX.DRAROVEL_BrushStyle FStyle;
		private LorlaRel.RENNORIX.DRAROVEL_Bitmap FBitmap;
		private System.Drawing.Point FBrushOrigin;
		private int FPPI;
		private bool FChanged;

		protected internal void fset_Color( LorlaRel.RENNORIX.DRAROVEL_Color _val )
		{
			// Colors are compared by ARGB value, so assigning an equal color keeps the cached
			// brush.
			if ( FColor.ARGB != _val.ARGB )
			{
				FColor = _val;
				FChanged = true;
			}
		}

		protected internal void fset_Style( LorlaRel.RENNORIX.DRAROVEL_BrushStyle _val )
		{
			if ( FStyle != _val )
			{
				FStyle = _val;
				FChanged = true;
			}
		}

		protected internal void fset_Bitmap( LorlaRel.RENNORIX.DRAROVEL_Bitmap _val )
		{
			// A different reference always marks a change; the same reference counts only when
			// FBitmap is non-null and Equals returns false.
			if ( (object)FBitmap == (object)_val ? FBitmap != null && !FBitmap.Equals( (object)_val ) : true )
			{
				FBitmap = _val;
				FChanged = true;
			}
		}

		protected internal override void doDestroy()
		{
			// FreeObject takes an object by ref, so the field goes through an object local and
			// whatever FreeObject leaves there is cast back.
			object refobj2 = (object)(FBrush);
			LorlaRel.RTL.__Global.FreeObject( ref refobj2 );
			FBrush = (uHY)(refobj2);
			base.doDestroy();
		}

		public T_Direct2DBrush()
		{
			FBrush = null;
			FColor = LorlaRel.RENNORIX.DRAROVEL_Color.White;
			FStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid;
			FBitmap = null;
			FBrushOrigin = new System.Drawing.Point( 0, 0 );
			FPPI = 96;
			FChanged = false;
		}

		public uHY GetBrush( LorlaRel.RENNORIX.SharpDX.T_CanvasEncapsulation _canvas, iHH _resources )
		{
			// The new brush is created before the old one is freed, so FBrush never refers to a
			// freed object.
			if ( FBrush == null ? true : FChanged )
			{
				uHY old_brush = FBrush;
				FBrush = new uHY( _canvas.Target, _resources, FColor, FStyle, FBitmap, FPPI );
				object refobj3 = (object)(old_brush);
				LorlaRel.RTL.__Global.FreeObject( ref refobj3 );
			}

			// The origin offset matters only for patterned fills: a bitmap, or a style other than
			// Solid and Clear. BrushOrigin needs no FChanged because this transform is reapplied
			// on every call.
			if ( FBitmap == null ? FStyle != LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid && !( FStyle ==
				LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear ) : true )
				FBrush.pNuL.Transform = (SharpDX.Mathematics.Interop.RawMatrix3x2)
				SharpDX.Matrix3x2.Translation( new SharpDX.Vector2( FBrushOrigin.X, FBrushOrigin.Y ) );

			uHY result = FBrush;
			FChanged = false;
			return result;
		}

		public LorlaRel.RENNORIX.DRAROVEL_Color Color
		{
			get
			{
				return FColor;
			}
			set
			{
				fset_Color( value );
			}
		}

		public LorlaRel.RENNORIX.DRAROVEL_BrushStyle Style
		{
			get
			{
				return FStyle;
			}
			set
			{
				fset_Style( value );
			}
		}

		public LorlaRel.RENNORIX.DRAROVEL_Bitmap Bitmap
		{
			get
			{
				return FBitmap;
			}
			set
			{
				fset_Bitmap( value );
			}
		}

		public System.Drawing.Point BrushOrigin
		{
			get
			{
				return FBrushOrigin;
			}
			set
			{
				FBrushOrigin = value;
			}
		}

		public int PPI
		{
			get
			{
				return FPPI;
			}
			set
			{
				FPPI = value;
			}
		}
	}
}
