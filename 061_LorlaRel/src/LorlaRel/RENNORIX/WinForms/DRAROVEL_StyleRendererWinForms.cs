/*
 * Draws check boxes, expand markers, rectangles, text and images through GDI+ for a WinForms
 * control, and hands most shapes to a DRAROVEL_StyleLayer. Default colours and font are copied
 * from a hidden TreeView added to the control, or come from system colours and Verdana 8 when no
 * control is given. Drawing needs a Graphics supplied by CreateContext: each draw call returns
 * early without one, and FreeContext ends that phase. Between CreateTemporaryContext and
 * RenderTemporaryContext, text and images go to an offscreen ARGB bitmap, which is then copied to
 * the context and freed.
 */
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;


using LorlaRel.RENNORIX;
using LorlaRel.RTL;


namespace LorlaRel.RENNORIX.WinForms 
{
    public class DRAROVEL_StyleRendererWinForms : LorlaRel.RENNORIX.DRAROVEL_StyleRendererAbstract
	{
		#region Constructor and Destructor

		public DRAROVEL_StyleRendererWinForms(
			System.Windows.Forms.Control _control
		)
		{
			this.control = _control;

			if (this.control != null)
			{
				// The TreeView joins the control's Controls so its ambient BackColor, ForeColor
				// and Font come from the control, and is then hidden. Its colours later serve as
				// defaults in GetActualBackColor and GetActualFontColor.
				this.testingComponent = new TreeView();
				_control.Controls.Add(this.testingComponent);

				System.Drawing.Size dummySize = this.testingComponent.Size;

				this.backColor = this.testingComponent.BackColor;
				this.foreColor = this.testingComponent.ForeColor;
				// A new Font with the same family, size and style, so the renderer owns its own
				// copy and can free it without touching the TreeView's font.
				this._font = new System.Drawing.Font(this.testingComponent.Font, this.testingComponent.Font.Style);

				this.testingComponent.Visible = false;
			}
			else
			{
				this.backColor = System.Drawing.SystemColors.Window;
				this.foreColor = System.Drawing.SystemColors.WindowText;
				// Without a control there is no TreeView, so the system window colours and a fixed
				// font are used instead.
				this._font = new System.Drawing.Font("Verdana", 8);
			}

			this.graphics = null;
			this._tempBitmap = null;
			this.styleLayer = new DRAROVEL_StyleLayer();
			this.rtl = false;
            // brushColor and backColorTemp start as White and change only through SetBrushColor.
            this.backColorTemp = System.Drawing.Color.White;
			this.brushColor = System.Drawing.Color.White;
		}

        /// <summary>
        /// Only the font is released here, through FreeObject, before the base teardown runs.
        /// </summary>
        protected internal override void doDestroy()
        {
            object tmpObj;

            tmpObj = this._font;
            LorlaRel.RTL.__Global.FreeObject(ref tmpObj);
            this._font = (System.Drawing.Font)tmpObj;
            base.doDestroy();
        }

		#endregion Constructor and Destructor

		#region Public

		public virtual System.Drawing.Color GetBackColor()
		{
			System.Drawing.Color result = backColor;
			return result;
		}

		public virtual void SetBackColor(
			System.Drawing.Color _value
		)
		{
			this.backColor = _value;
		}

		public virtual System.Drawing.Color GetForeColor()
		{
			System.Drawing.Color result = foreColor;
			return result;
		}

		public virtual void SetForeColor(
			System.Drawing.Color _value
		)
		{
			this.foreColor = _value;
		}

		public virtual System.Drawing.Font GetFont()
		{
			System.Drawing.Font result = _font;
			return result;
		}

		/// <summary>
		/// The previous font goes through FreeObject before the new one is stored. From then on the
		/// renderer holds the passed font, and the next SetFont or doDestroy hands it to
		/// FreeObject.
		/// </summary>
		public virtual void SetFont(
			System.Drawing.Font _value
		)
		{
            object tmpObj;

            tmpObj = this._font;
            LorlaRel.RTL.__Global.FreeObject(ref tmpObj);
            this._font = (System.Drawing.Font)tmpObj;
            this._font = _value;
		}

        /// <summary>
        /// The font built from the DRAROVEL_Font is new and owned by this renderer; the previous one is
        /// freed first.
        /// </summary>
        public virtual void SetFont(
            DRAROVEL_Font _value
        )
        {
            object tmpObj;

            tmpObj = this._font;
            LorlaRel.RTL.__Global.FreeObject(ref tmpObj);
            this._font = (System.Drawing.Font)tmpObj;
            this._font = toNativeFont(_value);
        }

		/// <summary>
		/// Height of the checked check-box glyph, measured with the current context's Graphics.
		/// </summary>
		public int GetActualCheckBoxSize()
		{
			int actualCheckBoxSize = CheckBoxRenderer.GetGlyphSize(this.graphics, System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal).Height;

			return actualCheckBoxSize;
		}

		public System.Drawing.Color GetActualBackColor(
			bool _selected
		)
		{
			System.Drawing.Color result;
			if (_selected)
			{
				result = System.Drawing.Color.FromArgb(204, 232, 255); // system highlight color is fine for desktop but doesn't look well on phone screen
			}
			else if (this.testingComponent != null && backColor == System.Drawing.SystemColors.Window)
			{
				// Reached only while backColor is still SystemColors.Window. System.Drawing.Color
				// equality also compares the known-colour identity, so an ARGB copy of the window
				// colour doesn't match and is returned as is.
				result = this.testingComponent.BackColor;
			}
			else
			{
				result = backColor;
			}
			return result;
		}

		public System.Drawing.Color GetActualFontColor(
			bool _selected
		)
		{
			System.Drawing.Color result;
			if (_selected)
			{
				result = System.Drawing.Color.Black; // system highlight color is fine for desktop but doesn't look well on phone screen
			}
			else if (this.testingComponent != null && foreColor == System.Drawing.SystemColors.WindowText)
			{
				// Follows the same rule as GetActualBackColor: WindowText defers to the TreeView's
				// ForeColor, and any other foreColor is used directly.
				result = this.testingComponent.ForeColor;
			}
			else
			{
				result = foreColor;
			}
			return result;
		}

		public void SetScaleFactor(
			double _value
		)
		{
			// Forwarded to the style layer, which applies it when it draws shapes and measures
			// text.
			this.styleLayer.ScaleFactor = _value;
		}

		public void CreateContext(
			System.Drawing.Graphics _canvas,
			bool _rtl
		)
		{
			// The Graphics stays with the caller; FreeContext only drops the reference. Every draw
			// method returns early until a context is set again.
			this.graphics = _canvas;
			this.rtl = _rtl;
		}

		public void FreeContext()
		{
			this.graphics = null;
		}
		#region DRAROVEL_StyleRendererAbstract

		public override DRAROVEL_Color GetBrushColor()
		{
			DRAROVEL_Color result = LorlaRel.RTL.__Global.GISColor(brushColor);
			return result;
		}

		public override void SetBrushColor(
			bool _selected
		)
		{
			if (this.graphics == null)
				return;

			// Both colours get the same value, so DrawRectangle(Rectangle) outlines in the fill
			// colour and its one-pixel border just widens the filled area. Without a context
			// nothing changes.
			backColorTemp = GetActualBackColor(_selected);
			this.brushColor = GetActualBackColor(_selected);
		}

		public override void DrawCheckBox(
			bool _checked,
			System.Drawing.Rectangle _rect
		)
		{
			if (this.graphics == null)
				return;

			this.styleLayer.DrawCheckBox(this.graphics, _checked, _rect);
		}

		public override void DrawExpandCollapseMarker(
			bool _expanded,
			System.Drawing.Rectangle _rect
		)
		{
			if (this.graphics == null)
				return;

			this.styleLayer.DrawExpandCollapseMarker(this.graphics, _expanded, _rect);
		}

		public override void DrawRectangle(
			System.Drawing.Rectangle _rect
		)
		{
			if (this.graphics == null)
				return;

			// Antialiasing remains set on the shared Graphics after this call returns.
			this.graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			// The brush and pen here are disposed, as in the overload below.
			using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(this.brushColor))
			using (System.Drawing.Pen p = new System.Drawing.Pen(backColorTemp, 1))
			{
				this.graphics.FillRectangle(b, _rect);
				this.graphics.DrawRectangle(p, _rect);
			}
		}

		public override void DrawRectangle(
			int _left, 
			int _top, 
			int _width, 
			int _height, 
			DRAROVEL_Color _brush, 
			DRAROVEL_Color _pen 
		)
		{
			if (this.graphics == null)
				return;

			// DRAROVEL colours are converted to GDI+ colours. The pen and brush are disposed in
			// finally, even if drawing throws.
			System.Drawing.Pen p = new System.Drawing.Pen(LorlaRel.RTL.__Global.WinFormsColor(_pen), 1);
			System.Drawing.Brush b = new System.Drawing.SolidBrush(LorlaRel.RTL.__Global.WinFormsColor(_brush));
			try
			{
				this.graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
				this.graphics.FillRectangle(b, _left, _top, _width, _height);
				this.graphics.DrawRectangle(p, _left, _top, _width, _height);
			}
			finally
			{
				b.Dispose();
				p.Dispose();
			}
		}

		public override System.Drawing.Point GetTextExtent(
			bool _selected,
			string _text
		)
		{
			System.Drawing.Size sz;

			// Measurement prefers the temporary bitmap, then the context Graphics, and otherwise a
			// throwaway 100 × 100 bitmap, so GetTextExtent works even before CreateContext.
			if (_tempBitmap != null)
			{
				System.Drawing.Graphics _g = System.Drawing.Graphics.FromImage(_tempBitmap);
				try
				{
					sz = this.styleLayer.GetTextExtent(_g, _selected, _text, this._font);
				}
				finally
				{
					_g.Dispose();
				}
			}
			else if (this.graphics != null)
			{
				sz = this.styleLayer.GetTextExtent(this.graphics, _selected, _text, this._font);
			}
			else
			{
				System.Drawing.Bitmap _b = new System.Drawing.Bitmap(100, 100, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				System.Drawing.Graphics _g = System.Drawing.Graphics.FromImage(_b);
				try
				{
					sz = this.styleLayer.GetTextExtent(_g, _selected, _text, this._font);
				}
				finally
				{
					_g.Dispose();
					_b.Dispose();
				}
			}

			// Width and height are returned as the X and Y of a Point.
			System.Drawing.Point result = LorlaRel.RTL.__Global.Point(sz.Width, sz.Height);
			return result;
		}

		public override void DrawText(
			bool _selected,
			string _text,
			System.Drawing.Rectangle _rect
		)
		{
			// A context is required even when the text is drawn into the temporary bitmap.
			if (this.graphics == null)
				return;

			if (_tempBitmap != null)
			{
				System.Drawing.Graphics _g = System.Drawing.Graphics.FromImage(_tempBitmap);
				try
				{
                    // Text uses grayscale AntiAlias when backColor is ARGB 0,0,0,0, and the system
                    // default otherwise.
                    if (backColor == System.Drawing.Color.FromArgb(0, 0, 0, 0))
                        _g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    else
                        _g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;

					// Font colour comes from GetActualFontColor, and rtl is the flag stored by
					// CreateContext.
					this.styleLayer.DrawText(_g, _selected, _text, _rect, this._font, GetActualFontColor(_selected), this.rtl);
				}
				finally
				{
					_g.Dispose();
				}
			}
			else
			{
                if (backColor == System.Drawing.Color.FromArgb(0, 0, 0, 0))
                    this.graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                else
                    this.graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
				this.styleLayer.DrawText(this.graphics, _selected, _text, _rect, this._font, GetActualFontColor(_selected), this.rtl);
			}
		}

		public override void DrawImage(
			DRAROVEL_Bitmap _bitmap,
			int _left,
			int _top,
			bool _transparent
		)
		{
			if (this.graphics == null)
				return;

			if (_tempBitmap != null)
			{
				System.Drawing.Graphics _g = System.Drawing.Graphics.FromImage(_tempBitmap);
                // The DRAROVEL bitmap is turned into a GDI+ Bitmap through the native bitmap
                // factory and drawn at its natural size at _left, _top.
                _g.DrawImage(_bitmap.GetData(LorlaRel.RENNORIX.__Global.NativeBitmapFactory, null) as System.Drawing.Bitmap, _left, _top);
				_g.Dispose();
			}
			else
			{
				this.graphics.DrawImage(_bitmap.GetData(LorlaRel.RENNORIX.__Global.NativeBitmapFactory, null) as System.Drawing.Bitmap, _left, _top);
			}
		}

		public override void CreateTemporaryContext(
			int _width,
			int _height,
			int _ppi
		)
		{
			if (this.graphics == null)
				return;

			object tmpObj;

			tmpObj = this._tempBitmap;
			LorlaRel.RTL.__Global.FreeObject(ref tmpObj);
			this._tempBitmap = (System.Drawing.Bitmap)tmpObj;
			// Any earlier temporary bitmap goes through FreeObject before a new 32-bit ARGB bitmap
			// of the requested size replaces it.
			this._tempBitmap = new System.Drawing.Bitmap(_width, _height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			// Setting the resolution to _ppi makes GDI+ size point-based fonts for that density.
			// An 8 pt font is 8 × 96 / 72 ≈ 10.7 pixels at 96 ppi and ≈ 21.3 at 192.
			if (((this._tempBitmap.HorizontalResolution != _ppi) || (this._tempBitmap.VerticalResolution != _ppi)))
				this._tempBitmap.SetResolution(_ppi, _ppi);

			System.Drawing.Graphics _g = System.Drawing.Graphics.FromImage(this._tempBitmap);
			// The bitmap is cleared with brushColor, so SetBrushColor should run first for it to
			// start in the item's background colour.
			_g.Clear(this.brushColor);
			_g.Dispose();
		}

		public override void RenderTemporaryContext(int	_left, int _top)
		{
			if (this.graphics == null)
				return;

			// Must follow CreateTemporaryContext. The bitmap is copied at _left, _top and then
			// freed, after which draw calls write to the context directly again.
			this.graphics.DrawImage(this._tempBitmap, _left, _top);

			object tmpObj = this._tempBitmap;
			LorlaRel.RTL.__Global.FreeObject(ref tmpObj);
			this._tempBitmap = (System.Drawing.Bitmap)tmpObj;
		}
		#endregion DRAROVEL_StyleRendererAbstract

		public System.Drawing.Color GetSysColor()
		{
			System.Drawing.Color result = styleLayer.GetSysColor();
			return result;
		}

		#endregion Public

		#region Internal

		/// <summary>
		/// Maps each DRAROVEL font style flag to its System.Drawing counterpart; a font with no flags
		/// becomes Regular.
		/// </summary>
		internal static System.Drawing.Font toNativeFont(
			DRAROVEL_Font _font
		)
		{
			// Font(string, float, FontStyle) takes the size in points; the name and size pass
			// through unchanged.
			System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
			if ((_font.Style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold) != 0)
				style |= System.Drawing.FontStyle.Bold;
			if ((_font.Style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic) != 0)
				style |= System.Drawing.FontStyle.Italic;
			if ((_font.Style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline) != 0)
				style |= System.Drawing.FontStyle.Underline;
			if ((_font.Style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut) != 0)
				style |= System.Drawing.FontStyle.Strikeout;

			System.Drawing.Font resultFont = new System.Drawing.Font(_font.Name, _font.Size, style);
			return resultFont;
		}

		#endregion Internal

		#region Protected

		internal System.Windows.Forms.Control control;
		/// <summary>
		/// The hidden TreeView used as a colour source; it is null when the renderer was built
		/// without a control.
		/// </summary>
		internal System.Windows.Forms.TreeView testingComponent;
		internal System.Drawing.Color backColor;
        internal System.Drawing.Color foreColor;
        internal System.Drawing.Font _font;
		/// <summary>
		/// The current target set by CreateContext; while it is null, draw calls return early.
		/// </summary>
		internal System.Drawing.Graphics graphics;
		/// <summary>
		/// The offscreen target, which exists only between CreateTemporaryContext and
		/// RenderTemporaryContext.
		/// </summary>
		internal System.Drawing.Bitmap _tempBitmap;
		internal DRAROVEL_StyleLayer styleLayer;
		internal bool rtl;
		/// <summary>
		/// Pen colour for DrawRectangle(Rectangle). brushColor fills that rectangle and clears the
		/// temporary bitmap.
		/// </summary>
		internal System.Drawing.Color backColorTemp;
        internal System.Drawing.Color brushColor;

		#endregion Protected
	}
}
