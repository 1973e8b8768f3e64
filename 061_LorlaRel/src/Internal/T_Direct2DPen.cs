/*
 * Caches one pen object (xHm) built from color, width, style, caps, joins, dash pattern, brush
 * style, bitmap and PPI, and rebuilds it only after a setter has set FChanged. GetPen creates the
 * replacement from the canvas target and resources, frees the previous pen, positions patterned
 * fills at BrushOrigin and clears the flag. A Clear style or a zero width yields no pen at all, so
 * GetPen can return null. doDestroy frees the cached pen.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.RTL.SharpDX;

namespace Internal
{
	internal class T_Direct2DPen : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		private xHm FPen;
		private LorlaRel.RENNORIX.DRAROVEL_Color FColor;
		private int FWidth;
		private LorlaRel.RENNORIX.DRAROVEL_PenStyle FStyle;
		private LorlaRel.RENNORIX.DRAROVEL_LineCap FLineCap;
		private LorlaRel.RENNORIX.DRAROVEL_LineJoin FLineJoin;
		/// <summary>
		/// Starts as an empty array, not null, and is handed unchanged to the xHm constructor.
		/// </summary>
		private float[] FDashArray;
		private LorlaRel.RENNORIX.DRAROVEL_Bitmap FBitmap;
		private LorlaRel.RENNORIX.DRAROVEL_BrushStyle FBrushStyle;
		private System.Drawing.Point FBrushOrigin;
		private int FPPI;
		private bool FChanged;
		protected internal void fset_Color( LorlaRel.RENNORIX.DRAROVEL_Color _val )
		{
			if ( FColor.ARGB != _val.ARGB )
			{
				FColor = _val;
				FChanged = true;
			}
		}

		protected internal void fset_Width( int _val )
		{
			if ( FWidth != _val )
			{
				FWidth = _val;
				FChanged = true;
			}
		}

		protected internal void fset_Style( LorlaRel.RENNORIX.DRAROVEL_PenStyle _val )
		{
			if ( FStyle != _val )
			{
				FStyle = _val;
				FChanged = true;
			}
		}

		protected internal void fset_LineCap( LorlaRel.RENNORIX.DRAROVEL_LineCap _val )
		{
			if ( FLineCap != _val )
			{
				FLineCap = _val;
				FChanged = true;
			}
		}

		protected internal void fset_LineJoin( LorlaRel.RENNORIX.DRAROVEL_LineJoin _val )
		{
			if ( FLineJoin != _val )
			{
				FLineJoin = _val;
				FChanged = true;
			}
		}

		protected internal void fset_DashArray( float[] _val )
		{
			// Compares array references: editing the current array in place does not mark a
			// change, only assigning another array instance does.
			if ( FDashArray != _val )
			{
				FDashArray = _val;
				FChanged = true;
			}
		}

		protected internal void fset_Bitmap( LorlaRel.RENNORIX.DRAROVEL_Bitmap _val )
		{
			if ( (object)FBitmap == (object)_val ? FBitmap != null && !FBitmap.Equals( (object)_val ) : true )
			{
				FBitmap = _val;
				FChanged = true;
			}
		}

		protected internal void fset_BrushStyle( LorlaRel.RENNORIX.DRAROVEL_BrushStyle _val )
		{
			if ( FBrushStyle != _val )
			{
				FBrushStyle = _val;
				FChanged = true;
			}
		}

		protected internal override void doDestroy()
		{
			object refobj2 = (object)(FPen);
			LorlaRel.RTL.__Global.FreeObject( ref refobj2 );
			// Whatever FreeObject leaves in the ref local is written back into FPen.
			FPen = (xHm)(refobj2);
			base.doDestroy();
		}

		public T_Direct2DPen()
		{
			FPen = null;
			FColor = LorlaRel.RENNORIX.DRAROVEL_Color.Black;
			// Defaults give a visible pen from the start: black, width 1, solid, with round caps
			// and joins.
			FWidth = 1;
			FStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
			FBrushStyle = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid;
			FLineCap = LorlaRel.RENNORIX.DRAROVEL_LineCap.Round;
			FLineJoin = LorlaRel.RENNORIX.DRAROVEL_LineJoin.Round;
			FDashArray = new float[0];
			FBitmap = null;
			FBrushOrigin = new System.Drawing.Point( 0, 0 );
			FPPI = 96;
			FChanged = false;
		}

		public xHm GetPen( LorlaRel.RENNORIX.SharpDX.T_CanvasEncapsulation _canvas, iHH _resources )
		{
			if ( FPen == null ? true : FChanged )
			{
				xHm old_pen = FPen;
				// Clear style or width 0 leaves FPen null while the old pen is still freed; for
				// example, setting Width to 0 after drawing makes the next GetPen free the
				// previous pen and return null, so callers must handle a null result.
				if ( FStyle == LorlaRel.RENNORIX.DRAROVEL_PenStyle.Clear ? true : FWidth == 0 )
					FPen = null;
				else
					FPen = new xHm( _canvas.Target, _resources, FColor, FBrushStyle, FBitmap, FLineCap, FLineJoin, FDashArray, (float)(FWidth), FStyle, FPPI );
				object refobj3 = (object)(old_pen);
				LorlaRel.RTL.__Global.FreeObject( ref refobj3 );
			}

			// A null pen is ruled out first; otherwise the offset applies to a bitmap fill or to a
			// brush style other than Solid and Clear.
			if ( FPen == null ? false : FBitmap == null ? FBrushStyle != LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid && !( FBrushStyle == LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear ) : true )
				FPen.UNuJ.Transform = (SharpDX.Mathematics.Interop.RawMatrix3x2)
				SharpDX.Matrix3x2.Translation( new SharpDX.Vector2( FBrushOrigin.X, FBrushOrigin.Y ) );

			xHm result = FPen;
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

		public int Width
		{
			get
			{
				return FWidth;
			}
			set
			{
				fset_Width( value );
			}
		}

		public LorlaRel.RENNORIX.DRAROVEL_PenStyle Style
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

		public LorlaRel.RENNORIX.DRAROVEL_LineCap LineCap
		{
			get
			{
				return FLineCap;
			}
			set
			{
				fset_LineCap( value );
			}
		}

		public LorlaRel.RENNORIX.DRAROVEL_LineJoin LineJoin
		{
			get
			{
				return FLineJoin;
			}
			set
			{
				fset_LineJoin( value );
			}
		}

		public float[] DashArray
		{
			get
			{
				return FDashArray;
			}
			set
			{
				fset_DashArray( value );
			}
		}

		public LorlaRel.RENNORIX.DRAROVEL_BrushStyle BrushStyle
		{
			get
			{
				return FBrushStyle;
			}
			set
			{
				fset_BrushStyle( value );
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
				// Setting BrushOrigin does not set FChanged; the new origin reaches the pen
				// through the transform applied on the next GetPen.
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
