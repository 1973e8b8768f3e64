/*
 * Shows either a text caption or a bitmap inside one WinForms Panel held in oControl, acting as
 * the DRAROVEL_PvlPreviewPanel. The panel owns a Label and a PictureBox stacked at full size, and
 * the bitmapShown flag decides which of the two Invalidate makes visible. Setting a bitmap turns
 * the flag on. Setting the caption leaves the flag as it is and only refreshes, so a caption set
 * after a bitmap stays hidden. Each font property rebuilds the label's Font from its other two
 * parts.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;
using LorlaRel.RENNORIX;

namespace Internal
{
	#region fPu (class)

	internal class fPu : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPreviewPanel
	{
		#region Variables

			/// <summary>
			/// True only after fset_Bitmap received a value whose NativeBitmap is a
			/// System.Drawing.Bitmap; Invalidate reads it to choose the visible child.
			/// </summary>
			private bool bitmapShown;
			private System.Windows.Forms.Label captionLabel;
			private System.Windows.Forms.PictureBox pictureBox;

		#endregion fields

		protected internal override string fget_Caption()
		{
			string __result;
			__result = captionLabel.Text;
			return __result;
		}

		protected internal override void fset_Caption(string _value)
		{
			var _self = this;
			captionLabel.Text = _value;
			captionLabel.Width = _self.Width;
			captionLabel.Height = _self.Height;
			Invalidate();
		}

		protected internal override int fget_FontSize()
		{
			int __result;
			// Font.Size is a float, so it is rounded through RoundS before the cast to int.
			__result = (int)(LorlaRel.RTL.__Global.RoundS(captionLabel.Font.Size));
			return __result;
		}

		protected internal override void fset_FontSize(int _value)
		{
			// System.Drawing fonts cannot be changed in place, so a new Font keeps the old name
			// and style with the new size.
			captionLabel.Font = new System.Drawing.Font(captionLabel.Font.Name, _value, captionLabel.Font.Style);
		}

		protected internal override LorlaRel.RENNORIX.DRAROVEL_FontStyle fget_FontStyle()
		{
			LorlaRel.RENNORIX.DRAROVEL_FontStyle __result;
			LorlaRel.RENNORIX.DRAROVEL_FontStyle _check = default(LorlaRel.RENNORIX.DRAROVEL_FontStyle);
			__result = _check;
			// The masks 1, 2, 4 and 8 are the System.Drawing bold, italic, underline and strikeout
			// bits, and each set bit ORs in the matching DRAROVEL flag.
			if((1 & (int)captionLabel.Font.Style) != 0)
			{
				_check = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold;
				LorlaRel.RENNORIX.DRAROVEL_FontStyle _join = __result | _check;
				__result = _join;
			}

			if((2 & (int)captionLabel.Font.Style) != 0)
			{
				_check = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;
				LorlaRel.RENNORIX.DRAROVEL_FontStyle _join = __result | _check;
				__result = _join;
			}

			if((4 & (int)captionLabel.Font.Style) != 0)
			{
				_check = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline;
				LorlaRel.RENNORIX.DRAROVEL_FontStyle _join = __result | _check;
				__result = _join;
			}

			if((8 & (int)captionLabel.Font.Style) != 0)
			{
				_check = LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut;
				LorlaRel.RENNORIX.DRAROVEL_FontStyle _join = __result | _check;
				__result = _join;
			}

			LorlaRel.RENNORIX.DRAROVEL_FontStyle ___coalesce_0 = __result;
			__result = ___coalesce_0;
			return __result;
		}

		protected internal override void fset_FontStyle(LorlaRel.RENNORIX.DRAROVEL_FontStyle _value)
		{
			System.Drawing.FontStyle _style = System.Drawing.FontStyle.Regular;
			// Each bit is added at most once, so the sum equals an OR. For example, bits 1 and 4
			// give 0 + 1 + 4 = 5, which is bold and underline.
			if((1 & (int)_value) != 0)
				_style += (int)System.Drawing.FontStyle.Bold;
			if((2 & (int)_value) != 0)
				_style += (int)System.Drawing.FontStyle.Italic;
			if((4 & (int)_value) != 0)
				_style += (int)System.Drawing.FontStyle.Underline;
			if((8 & (int)_value) != 0)
				_style += (int)System.Drawing.FontStyle.Strikeout;

			captionLabel.Font = new System.Drawing.Font(captionLabel.Font.Name, captionLabel.Font.Size, _style);
		}

		protected internal override string fget_FontFamily()
		{
			string __result;
			__result = captionLabel.Font.Name;
			return __result;
		}

		protected internal override void fset_FontFamily(string _value)
		{
			captionLabel.Font = new System.Drawing.Font(_value, captionLabel.Font.Size, captionLabel.Font.Style);
		}

		protected internal override bool fget_Border()
		{
			bool __result;
			// Only FixedSingle counts as a border, so Fixed3D reads as false.
			__result = ((System.Windows.Forms.Panel)(oControl)).BorderStyle == BorderStyle.FixedSingle;
			return __result;
		}

		protected internal override void fset_Border(bool _value)
		{
			if(_value)
			{
				((System.Windows.Forms.Panel)(oControl)).BorderStyle = BorderStyle.FixedSingle;
			}
			else
			{
				((System.Windows.Forms.Panel)(oControl)).BorderStyle = BorderStyle.None;
			}
		}

		protected internal override LorlaRel.RENNORIX.DRAROVEL_Bitmap fget_Bitmap()
		{
			LorlaRel.RENNORIX.DRAROVEL_Bitmap __result;
			var _bmp = new LorlaRel.RENNORIX.DRAROVEL_Bitmap();
			// Each call wraps the PictureBox image in a new DRAROVEL_Bitmap, so callers get a
			// fresh object every time.
			_bmp.LoadFromBitmap(pictureBox.Image, "");
			__result = _bmp;
			return __result;
		}

		protected internal override void fset_Bitmap(LorlaRel.RENNORIX.DRAROVEL_Bitmap _value)
		{
			var _self = this;
			// A null bitmap is ignored, and the current display is left as it is.
			if(_value != null)
			{
				pictureBox.Width = _self.Width;
				pictureBox.Height = _self.Height;
				bitmapShown = false;
				// Any other native bitmap type leaves bitmapShown false, so Invalidate falls back
				// to the caption.
				if(_value.NativeBitmap is System.Drawing.Bitmap)
				{
					pictureBox.Image = _value.NativeBitmap as System.Drawing.Bitmap;
					bitmapShown = true;
				}

				Invalidate();
			}
		}

		protected internal override LorlaRel.RENNORIX.DRAROVEL_Color fget_Color()
		{
			LorlaRel.RENNORIX.DRAROVEL_Color __result;
			__result = LorlaRel.RTL.__Global.GISColor(((System.Windows.Forms.Panel)(oControl)).BackColor);
			return __result;
		}

		protected internal override void fset_Color(LorlaRel.RENNORIX.DRAROVEL_Color _value)
		{
			((System.Windows.Forms.Panel)(oControl)).BackColor = LorlaRel.RTL.__Global.WinFormsColor(_value);
		}

		public override void SetFocus()
		{
			((System.Windows.Forms.Panel)(oControl)).Focus();
		}

		public override void Invalidate()
		{
			// Whichever child is shown is first resized to the panel's current size, so a panel
			// resized since the last call is filled again.
			if(bitmapShown)
			{
				pictureBox.Width = ((System.Windows.Forms.Panel)(oControl)).Width;
				pictureBox.Height = ((System.Windows.Forms.Panel)(oControl)).Height;
				captionLabel.Visible = false;
				pictureBox.Visible = true;
			}
			else
			{
				captionLabel.Width = ((System.Windows.Forms.Panel)(oControl)).Width;
				captionLabel.Height = ((System.Windows.Forms.Panel)(oControl)).Height;
				captionLabel.Visible = true;
				pictureBox.Visible = false;
			}
		}

		public fPu( PvlContextWinForms _base) : base (_base)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();v4J.C3EQ();
			var _self = this;
			_base.controlHost.AddControl(this);
			oControl = new System.Windows.Forms.Panel();
			// Both children start hidden. AutoSize is off so the label keeps the panel's size, and
			// the text is centered in it.
			captionLabel = new System.Windows.Forms.Label();
			captionLabel.Parent = oControl as System.Windows.Forms.Panel;
			captionLabel.Visible = false;
			captionLabel.AutoSize = false;
			captionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			pictureBox = new System.Windows.Forms.PictureBox();
			pictureBox.Parent = oControl as System.Windows.Forms.Panel;
			pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
			pictureBox.Visible = false;
			(oControl as System.Windows.Forms.Control).Parent = _base.oParent as System.Windows.Forms.Control;
			// The children take their size from Width and Height after initControl, not before.
			base.initControl();
			captionLabel.Width = Width;
			captionLabel.Height = Height;
			pictureBox.Width = Width;
			pictureBox.Height = Height;
			pictureBox.Visible = true;
		}

	}
	#endregion fPu (class)
}
