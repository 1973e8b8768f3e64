/*
 * Wraps four native WinForms controls behind the PVL interfaces: a check box, a viewer window used
 * as a drawing canvas, a panel that shows either a caption or a picture, and a track bar. Each
 * class derives from DRAROVEL_PvlControlWinForms. Its doCreate override builds the native control,
 * stores it in the inherited oControl field and attaches it to the context's NativeParent. Later
 * getters and setters reach that control by casting oControl back to its concrete type, or, in the
 * preview panel, through its child label and picture box. Explicit interface members forward to
 * protected internal fget_/fset_ methods, and native events become PVL callbacks held in fields
 * that stay null and silent until assigned. A nested MetaClass singleton per class reports the
 * concrete type and builds instances through either constructor shape.
 */
using System;
using System.Drawing;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;


namespace Internal
{
	/// <summary>
	/// Check box wrapper that exposes Checked, Caption and the caption font of a WinForms CheckBox,
	/// and raises onChange from its rm1L override.
	/// </summary>
	internal class PvlWinFormsCheckBox : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox
	{
		/// <summary>
		/// Holds a single callback slot, not a list: fset_OnChange replaces any earlier handler,
		/// and while the slot is null rm1L raises nothing.
		/// </summary>
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent onChange;
		/// <summary>
		/// The check box starts with a fixed caption and is sized to PreferredSize for that text.
		/// The size is not recomputed here when fset_Caption later changes the text. If
		/// NativeParent is not a Control, the as cast yields null and the check box stays
		/// unparented.
		/// </summary>
		protected internal override void doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext pvlContext)
		{
			oControl = new System.Windows.Forms.CheckBox();
			(oControl as System.Windows.Forms.CheckBox).Text = "for height calculations";
			(oControl as System.Windows.Forms.CheckBox).Size = (oControl as System.Windows.Forms.CheckBox).PreferredSize;
			(oControl as System.Windows.Forms.Control).Parent = pvlContext.NativeParent as System.Windows.Forms.Control;
		}
		/// <summary>
		/// The base class handles the event first, and only then is onChange raised. Listeners
		/// receive the value of Parent(), not this wrapper; sender and e are not passed on.
		/// </summary>
		internal override void rm1L(object sender, System.EventArgs e)
		{
			PvlWinFormsCheckBox _this = this;
			base.rm1L(sender, e);
			if (onChange != null)
				onChange(_this.Parent());
		}
		/// <summary>
		/// Reads the live native state with no cached copy, so a click by the user is visible on
		/// the next call.
		/// </summary>
		protected internal bool fget_Checked()
		{
			bool result = (oControl as System.Windows.Forms.CheckBox).Checked;
			return result;
		}

		/// <summary>
		/// Explicit interface member. Like every IGIS_PvlCheckBox member below, it only forwards to
		/// the protected internal method of the same name, so behaviour changes belong in that
		/// method.
		/// </summary>
		bool LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_Checked()
		{
			return this.fget_Checked();
		} // fget_Checked
		
		/// <summary>
		/// Writes straight to the native control and does not call onChange itself.
		/// </summary>
		protected internal void fset_Checked(bool value)
		{
			(oControl as System.Windows.Forms.CheckBox).Checked = value;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_Checked(bool Value)
		{
			this.fset_Checked(Value);
		} // fset_Checked
		
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange()
		{
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result = onChange;
			return result;
		}

		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_OnChange()
		{
			return this.fget_OnChange();
		} // fget_OnChange
		
		protected internal void fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent value)
		{
			onChange = value;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent Value)
		{
			this.fset_OnChange(Value);
		} // fset_OnChange
		
		protected internal string fget_Caption()
		{
			string result = (oControl as System.Windows.Forms.CheckBox).Text;
			return result;
		}

		string LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_Caption()
		{
			return this.fget_Caption();
		} // fget_Caption
		
		protected internal void fset_Caption(string value)
		{
			(oControl as System.Windows.Forms.CheckBox).Text = value;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_Caption(string Value)
		{
			this.fset_Caption(Value);
		} // fset_Caption
		
		/// <summary>
		/// Font.Size is a float, and RoundS turns it into a whole number. A fractional size such as
		/// 8.25 therefore reads back as an integer, and reading then writing the size can change
		/// the font slightly.
		/// </summary>
		protected internal int fget_FontSize()
		{
			int result = LorlaRel.RTL.__Global.RoundS((oControl as System.Windows.Forms.CheckBox).Font.Size);
			return result;
		}

		int LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_FontSize()
		{
			return this.fget_FontSize();
		} // fget_FontSize
		
		/// <summary>
		/// A System.Drawing.Font cannot be edited in place because its properties are read-only. A
		/// new Font is therefore built from the current name and style with the new size, and it
		/// replaces the old one.
		/// </summary>
		protected internal void fset_FontSize(int value)
		{
			(oControl as System.Windows.Forms.CheckBox).Font = new System.Drawing.Font((oControl as System.Windows.Forms.CheckBox).Font.Name, (float)(value), (oControl as System.Windows.Forms.CheckBox).Font.Style);
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_FontSize(int Value)
		{
			this.fset_FontSize(Value);
		} // fset_FontSize
		
		/// <summary>
		/// Translates the native style one flag at a time. Each of Bold, Italic, Underline and
		/// Strikeout is tested by masking Font.Style and comparing the result with the flag.
		/// Example: a Bold|Underline font sets the DRAROVEL Bold and Underline flags on top of
		/// Regular, and Italic and StrikeOut stay clear.
		/// </summary>
		protected internal LorlaRel.RENNORIX.DRAROVEL_FontStyle fget_FontStyle()
		{
			LorlaRel.RENNORIX.DRAROVEL_FontStyle result;
			result = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Regular;
			if ((int)(System.Drawing.FontStyle.Bold) == ((int)((oControl as System.Windows.Forms.CheckBox).Font.Style) & (int)(System.Drawing.FontStyle.Bold)))
				result = result | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold;
			if ((int)(System.Drawing.FontStyle.Italic) == ((int)((oControl as System.Windows.Forms.CheckBox).Font.Style) & (int)(System.Drawing.FontStyle.Italic)))
				result = result | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;
			if ((int)(System.Drawing.FontStyle.Underline) == ((int)((oControl as System.Windows.Forms.CheckBox).Font.Style) & (int)(System.Drawing.FontStyle.Underline)))
				result = result | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline;
			if ((int)(System.Drawing.FontStyle.Strikeout) == ((int)((oControl as System.Windows.Forms.CheckBox).Font.Style) & (int)(System.Drawing.FontStyle.Strikeout)))
				result = result | LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut;
			return result;
		}

		LorlaRel.RENNORIX.DRAROVEL_FontStyle LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_FontStyle()
		{
			return this.fget_FontStyle();
		} // fget_FontStyle
		
		/// <summary>
		/// Reverse of fget_FontStyle, built the same way. Example: Italic|StrikeOut becomes
		/// FontStyle.Italic|FontStyle.Strikeout. Only these four flags are copied and any other
		/// bits in value are ignored. The rebuilt font keeps its current name and size.
		/// </summary>
		protected internal void fset_FontStyle(LorlaRel.RENNORIX.DRAROVEL_FontStyle value)
		{
			System.Drawing.FontStyle style;
			style = System.Drawing.FontStyle.Regular;
			if ((int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold) == ((int)(value) & (int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold)))
				style = style | (System.Drawing.FontStyle.Bold);
			if ((int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic) == ((int)(value) & (int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic)))
				style = style | (System.Drawing.FontStyle.Italic);
			if ((int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline) == ((int)(value) & (int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline)))
				style = style | (System.Drawing.FontStyle.Underline);
			if ((int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut) == ((int)(value) & (int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut)))
				style = style | (System.Drawing.FontStyle.Strikeout);
			(oControl as System.Windows.Forms.CheckBox).Font = new System.Drawing.Font((oControl as System.Windows.Forms.CheckBox).Font.Name, (oControl as System.Windows.Forms.CheckBox).Font.Size, style);
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_FontStyle(LorlaRel.RENNORIX.DRAROVEL_FontStyle Value)
		{
			this.fset_FontStyle(Value);
		} // fset_FontStyle
		
		/// <summary>
		/// Returns the family name of the current Font, which fset_FontFamily and the other setters
		/// keep when they rebuild it.
		/// </summary>
		protected internal string fget_FontFamily()
		{
			string result = (oControl as System.Windows.Forms.CheckBox).Font.Name;
			return result;
		}

		string LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fget_FontFamily()
		{
			return this.fget_FontFamily();
		} // fget_FontFamily
		
		/// <summary>
		/// Only the family changes; the size and style of the current Font are carried into the new
		/// Font.
		/// </summary>
		protected internal void fset_FontFamily(string value)
		{
			(oControl as System.Windows.Forms.CheckBox).Font = new System.Drawing.Font(value, (oControl as System.Windows.Forms.CheckBox).Font.Size, (oControl as System.Windows.Forms.CheckBox).Font.Style);
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlCheckBox.fset_FontFamily(string Value)
		{
			this.fset_FontFamily(Value);
		} // fset_FontFamily
		
		/// <summary>
		/// Control.Focus returns false without moving focus when the check box cannot take focus,
		/// and that result is dropped here.
		/// </summary>
		public override void SetFocus()
		{
			(oControl as System.Windows.Forms.CheckBox).Focus();
		}

		/// <summary>
		/// Every instance returns the same static MetaClass.Instance, so the metaclass is shared
		/// per class and never per object.
		/// </summary>
		public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return PvlWinFormsCheckBox.MetaClass.Instance;
		}

		/// <summary>
		/// Both constructors only pass their arguments to the base class. MetaClass.@new picks the
		/// three-argument form when a proxy is supplied.
		/// </summary>
		public PvlWinFormsCheckBox(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext pvlContext, LorlaRel.RENNORIX.PVL.IGIS_PvlBase aParent ) 
			:base( pvlContext, aParent )
		{}
		public PvlWinFormsCheckBox(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext pvlContext, LorlaRel.RENNORIX.PVL.IGIS_PvlBase aParent, object AProxy ) 
			:base( pvlContext, aParent, AProxy )
		{}

		public new class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
		{
			/// <summary>
			/// Hides the base Instance. It is readonly and is set exactly once by the static
			/// constructor before the first use of MetaClass.
			/// </summary>
			public readonly static new MetaClass Instance;
			protected internal MetaClass() :
				base()
			{
			} // .ctor

			static MetaClass()
			{
				Instance = new MetaClass();
			} // .cctor

			public override System.Type ActualType()
			{
				return typeof(PvlWinFormsCheckBox);
			}

			public override object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent)
			{
				return new PvlWinFormsCheckBox(_context, _parent);
			} // new

			public override object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent, object _proxy)
			{
				return new PvlWinFormsCheckBox(_context, _parent, _proxy);
			} // new
		}

	}
}
namespace Internal
{
	/// <summary>
	/// Canvas wrapper around DRAROVEL_ViewerWnd. Its only added behaviour is relaying the viewer's
	/// after-paint renderer event to a PVL onRender callback.
	/// </summary>
	internal class PvlWinFormsCanvas : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlCanvas
	{
		/// <summary>
		/// A single replaceable callback. While it is null, paint passes still run but nothing is
		/// forwarded.
		/// </summary>
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRendererEvent onRender;
		/// <summary>
		/// The viewer is created and parented first. With Enabled false, WinForms delivers no mouse
		/// or keyboard input to it. Its FOnAfterPaintRenderer is then pointed at
		/// doAfterPaintRenderer.
		/// </summary>
		protected internal override void doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext pvlContext)
		{
			oControl = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd();
			(oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Parent = pvlContext.NativeParent as System.Windows.Forms.Control;
			(oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).Enabled = false;
			(oControl as LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd).FOnAfterPaintRenderer = new LorlaRel.RENNORIX.DRAROVEL_RendererEvent(this.doAfterPaintRenderer);
		}

		/// <summary>
		/// Returns the handler last stored by fset_OnRender, or null if none has been set.
		/// </summary>
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRendererEvent fget_OnRender()
		{
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRendererEvent result = onRender;
			return result;
		}

		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRendererEvent LorlaRel.RENNORIX.PVL.IGIS_PvlCanvas.fget_OnRender()
		{
			return this.fget_OnRender();
		} // fget_OnRender
		
		/// <summary>
		/// Replaces any previous handler; assigning null stops forwarding without detaching
		/// doAfterPaintRenderer from the viewer.
		/// </summary>
		protected internal void fset_OnRender(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRendererEvent value)
		{
			onRender = value;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlCanvas.fset_OnRender(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlRendererEvent Value)
		{
			this.fset_OnRender(Value);
		} // fset_OnRender
		
		/// <summary>
		/// Unpacks the event args into the three-argument onRender call: sender, Renderer and
		/// DrawMode. Unlike the check box and the track bar, the sender is passed through exactly
		/// as received, not replaced by Parent().
		/// </summary>
		internal void doAfterPaintRenderer(object _sender, LorlaRel.RENNORIX.DRAROVEL_RendererEventArgs e)
		{
			if (onRender != null)
				onRender(_sender, e.Renderer, e.DrawMode);
		}

		public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return PvlWinFormsCanvas.MetaClass.Instance;
		}

		public PvlWinFormsCanvas(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext pvlContext, LorlaRel.RENNORIX.PVL.IGIS_PvlBase aParent ) 
			:base( pvlContext, aParent )
		{}
		public PvlWinFormsCanvas(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext pvlContext, LorlaRel.RENNORIX.PVL.IGIS_PvlBase aParent, object AProxy ) 
			:base( pvlContext, aParent, AProxy )
		{}

		/// <summary>
		/// Same metaclass pattern as the check box: one static Instance, ActualType reporting
		/// PvlWinFormsCanvas, and two factories matching the constructors.
		/// </summary>
		public new class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
		{
			public readonly static new MetaClass Instance;
			protected internal MetaClass() :
				base()
			{
			} // .ctor

			static MetaClass()
			{
				Instance = new MetaClass();
			} // .cctor

			public override System.Type ActualType()
			{
				return typeof(PvlWinFormsCanvas);
			}

			public override object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent)
			{
				return new PvlWinFormsCanvas(_context, _parent);
			} // new

			public override object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent, object _proxy)
			{
				return new PvlWinFormsCanvas(_context, _parent, _proxy);
			} // new
		}

	}
}
namespace Internal
{
	/// <summary>
	/// Panel that shows either a centred caption label or a picture box filling the panel, chosen
	/// by hasBitmap. It also exposes the caption font, border, background colour and a styled-area
	/// colour through IGIS_PvlPreviewPanel.
	/// </summary>
	internal class PvlWinFormsPreviewPanel : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel
	{
		/// <summary>
		/// The colour reported by fget_StyledAreaColor. It follows the system WindowText colour and
		/// is refreshed by updateStyledAreaColor, both from doCreate and on every DoRedraw.
		/// </summary>
		LorlaRel.RENNORIX.DRAROVEL_Color styledAreaColor;
		/// <summary>
		/// True only after fset_Bitmap has received a bitmap whose NativeBitmap is a
		/// System.Drawing.Bitmap. Invalidate reads it to decide which child is shown.
		/// </summary>
		bool hasBitmap = false;
		/// <summary>
		/// Created in doCreate and null before it. Every caption and font member dereferences it,
		/// so doCreate must have run first.
		/// </summary>
		protected System.Windows.Forms.Label captionLabel = null;
		/// <summary>
		/// Created in doCreate alongside captionLabel, and equally required by the bitmap members
		/// and by Invalidate.
		/// </summary>
		protected System.Windows.Forms.PictureBox pictureBox = null;
		/// <summary>
		/// Builds the panel and then both children inside it, hidden, before the panel is attached
		/// to the native parent. The children are sized only after that attachment.
		/// </summary>
		protected internal override void doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext pvlContext)
		{
			PvlWinFormsPreviewPanel _this = this;
			oControl = new System.Windows.Forms.Panel();
			captionLabel = new System.Windows.Forms.Label();
			captionLabel.Parent = (System.Windows.Forms.Control)(oControl as System.Windows.Forms.Panel);
			captionLabel.Visible = false;
			// AutoSize is off, so the label keeps the panel-sized bounds given to it. MiddleCenter
			// then centres the text within the whole panel.
			captionLabel.AutoSize = false;
			captionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			pictureBox = new System.Windows.Forms.PictureBox();
			pictureBox.Parent = (System.Windows.Forms.Control)(oControl as System.Windows.Forms.Panel);
			pictureBox.Visible = false;
			(oControl as System.Windows.Forms.Control).Parent = pvlContext.NativeParent as System.Windows.Forms.Control;
			// Both children get the width and height reported by the base class's fget_Width and
			// fget_Height at this point.
			captionLabel.Width = fget_Width();
			captionLabel.Height = fget_Height();
			pictureBox.Width = fget_Width();
			pictureBox.Height = fget_Height();
			// After creation the picture box is visible and the label hidden, even though
			// hasBitmap is still false. The first Invalidate call, from fset_Caption or
			// fset_Bitmap, switches to the layout that hasBitmap selects.
			pictureBox.Visible = true;
			// The Red value does not survive: updateStyledAreaColor overwrites it on the next
			// line.
			styledAreaColor = LorlaRel.RENNORIX.DRAROVEL_Color.Red;
			_this.updateStyledAreaColor();
		}

		/// <summary>
		/// Converts SystemColors.WindowText with GISColor. Because DoRedraw calls this again, a
		/// change to the system colour is picked up on the next redraw.
		/// </summary>
		internal void updateStyledAreaColor()
		{
			styledAreaColor = LorlaRel.RTL.__Global.GISColor(System.Drawing.SystemColors.WindowText);
		} // updateStyledAreaColor

		/// <summary>
		/// This panel always reports itself as styled, whatever its contents.
		/// </summary>
		protected internal override bool fget_IsStyled()
		{
			bool result;
			result = true;
			return result;
		} // fget_IsStyled

		protected internal string fget_Caption()
		{
			string result = captionLabel.Text;
			return result;
		}

		string LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fget_Caption()
		{
			return this.fget_Caption();
		} // fget_Caption
		/// <summary>
		/// Virtual. It stores the text, resizes the label, then calls Invalidate. The caption
		/// becomes visible only while hasBitmap is false; otherwise the text is kept but the
		/// picture stays on top.
		/// </summary>
		protected internal virtual void fset_Caption(string value)
		{
			captionLabel.Text = value;
			captionLabel.Width = fget_Width();
			captionLabel.Height = fget_Height();
			this.Invalidate();
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fset_Caption(string Value)
		{
			this.fset_Caption(Value);
		} // fset_Caption
		
		/// <summary>
		/// The font members here act on captionLabel, not the panel, and follow the check box's
		/// rules: RoundS on read, and a new Font on every write that keeps the other two
		/// attributes.
		/// </summary>
		protected internal int fget_FontSize()
		{
			int result = LorlaRel.RTL.__Global.RoundS(captionLabel.Font.Size);
			return result;
		}

		int LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fget_FontSize()
		{
			return this.fget_FontSize();
		} // fget_FontSize
		
		protected internal void fset_FontSize(int value)
		{
			captionLabel.Font = new System.Drawing.Font(captionLabel.Font.Name, (float)(value), captionLabel.Font.Style);
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fset_FontSize(int Value)
		{
			this.fset_FontSize(Value);
		} // fset_FontSize
		
		/// <summary>
		/// Same flag-by-flag mapping as the check box, applied to the label's font.
		/// </summary>
		protected internal LorlaRel.RENNORIX.DRAROVEL_FontStyle fget_FontStyle()
		{
			LorlaRel.RENNORIX.DRAROVEL_FontStyle result;
			result = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Regular;
			if ((int)(System.Drawing.FontStyle.Bold) == ((int)(captionLabel.Font.Style) & (int)(System.Drawing.FontStyle.Bold)))
				result = result | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold;
			if ((int)(System.Drawing.FontStyle.Italic) == ((int)(captionLabel.Font.Style) & (int)(System.Drawing.FontStyle.Italic)))
				result = result | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;
			if ((int)(System.Drawing.FontStyle.Underline) == ((int)(captionLabel.Font.Style) & (int)(System.Drawing.FontStyle.Underline)))
				result = result | LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline;
			if ((int)(System.Drawing.FontStyle.Strikeout) == ((int)(captionLabel.Font.Style) & (int)(System.Drawing.FontStyle.Strikeout)))
				result = result | LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut;
			return result;
		}

		LorlaRel.RENNORIX.DRAROVEL_FontStyle LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fget_FontStyle()
		{
			return this.fget_FontStyle();
		} // fget_FontStyle
		
		protected internal void fset_FontStyle(LorlaRel.RENNORIX.DRAROVEL_FontStyle value)
		{
			System.Drawing.FontStyle style;
			style = System.Drawing.FontStyle.Regular;
			if ((int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold) == ((int)(value) & (int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold)))
				style = style | (System.Drawing.FontStyle.Bold);
			if ((int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic) == ((int)(value) & (int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic)))
				style = style | (System.Drawing.FontStyle.Italic);
			if ((int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline) == ((int)(value) & (int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline)))
				style = style | (System.Drawing.FontStyle.Underline);
			if ((int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut) == ((int)(value) & (int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut)))
				style = style | (System.Drawing.FontStyle.Strikeout);
			captionLabel.Font = new System.Drawing.Font(captionLabel.Font.Name, captionLabel.Font.Size, style);
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fset_FontStyle(LorlaRel.RENNORIX.DRAROVEL_FontStyle Value)
		{
			this.fset_FontStyle(Value);
		} // fset_FontStyle
		
		protected internal string fget_FontFamily()
		{
			string result = captionLabel.Font.Name;
			return result;
		}

		string LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fget_FontFamily()
		{
			return this.fget_FontFamily();
		} // fget_FontFamily
		
		protected internal void fset_FontFamily(string value)
		{
			captionLabel.Font = new System.Drawing.Font(value, captionLabel.Font.Size, captionLabel.Font.Style);
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fset_FontFamily(string Value)
		{
			this.fset_FontFamily(Value);
		} // fset_FontFamily
		
		/// <summary>
		/// Only FixedSingle counts as a border; a Fixed3D style would read back as false.
		/// </summary>
		protected internal bool fget_Border()
		{
			bool result = (oControl as System.Windows.Forms.Panel).BorderStyle == System.Windows.Forms.BorderStyle.FixedSingle;
			return result;
		}

		bool LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fget_Border()
		{
			return this.fget_Border();
		} // fget_Border
		
		/// <summary>
		/// true maps to FixedSingle and false to None, so fget_Border returns whatever was last
		/// written here.
		/// </summary>
		protected internal void fset_Border(bool value)
		{
			if (value)
				(oControl as System.Windows.Forms.Panel).BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			else
				(oControl as System.Windows.Forms.Panel).BorderStyle = System.Windows.Forms.BorderStyle.None;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fset_Border(bool Value)
		{
			this.fset_Border(Value);
		} // fset_Border
		
		protected internal LorlaRel.RENNORIX.DRAROVEL_Bitmap fget_Bitmap()
		{
			// A new DRAROVEL_Bitmap is built on every read, so each call returns a separate object
			// filled from the picture box's current image.
			LorlaRel.RENNORIX.DRAROVEL_Bitmap result = new LorlaRel.RENNORIX.DRAROVEL_Bitmap();
			// If no image has been assigned, pictureBox.Image is null, and that null is what
			// LoadFromBitmap receives.
			result.LoadFromBitmap(pictureBox.Image, "");
			return result;
		}

		LorlaRel.RENNORIX.DRAROVEL_Bitmap LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fget_Bitmap()
		{
			return this.fget_Bitmap();
		} // fget_Bitmap
		
		/// <summary>
		/// A null value is ignored, so the previous image and hasBitmap stay as they were. For any
		/// other value hasBitmap is cleared first, and the picture box is resized to fget_Width and
		/// fget_Height.
		/// </summary>
		protected internal virtual void fset_Bitmap(LorlaRel.RENNORIX.DRAROVEL_Bitmap value)
		{
			if (value != null)
			{
				pictureBox.Width = fget_Width();
				pictureBox.Height = fget_Height();
				hasBitmap = false;
				// Only a System.Drawing.Bitmap is shown. Any other NativeBitmap leaves hasBitmap
				// false, so Invalidate switches to the caption while the older image stays,
				// hidden, in the picture box.
				if (value.NativeBitmap is System.Drawing.Bitmap)
				{
					pictureBox.Image = value.NativeBitmap as System.Drawing.Image;
					hasBitmap = true;
				}
				this.Invalidate();
			}
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fset_Bitmap(LorlaRel.RENNORIX.DRAROVEL_Bitmap Value)
		{
			this.fset_Bitmap(Value);
		} // fset_Bitmap
		
		/// <summary>
		/// Reads the panel's BackColor through GISColor, while fset_Color writes it through
		/// WinFormsColor. A round trip therefore depends on these two converters.
		/// </summary>
		protected internal LorlaRel.RENNORIX.DRAROVEL_Color fget_Color()
		{
			LorlaRel.RENNORIX.DRAROVEL_Color result = LorlaRel.RTL.__Global.GISColor((oControl as System.Windows.Forms.Panel).BackColor);
			return result;
		}

		LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fget_Color()
		{
			return this.fget_Color();
		} // fget_Color
		
		protected internal void fset_Color(LorlaRel.RENNORIX.DRAROVEL_Color value)
		{
			(oControl as System.Windows.Forms.Panel).BackColor = LorlaRel.RTL.__Global.WinFormsColor(value);
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fset_Color(LorlaRel.RENNORIX.DRAROVEL_Color Value)
		{
			this.fset_Color(Value);
		} // fset_Color
		
		/// <summary>
		/// Returns the cached value and does not reread the system colour. Only
		/// updateStyledAreaColor refreshes it.
		/// </summary>
		protected internal LorlaRel.RENNORIX.DRAROVEL_Color fget_StyledAreaColor()
		{
			LorlaRel.RENNORIX.DRAROVEL_Color result = styledAreaColor;
			return result;
		}

		LorlaRel.RENNORIX.DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlPreviewPanel.fget_StyledAreaColor()
		{
			return this.fget_StyledAreaColor();
		} // fget_StyledAreaColor
		
		/// <summary>
		/// Lays out the children without repainting. The child that hasBitmap selects is sized to
		/// the panel's current size and shown, and the other child is hidden. Example: for a 120 by
		/// 80 panel with hasBitmap true, the picture box becomes 120 by 80 and the label is hidden.
		/// </summary>
		public void Invalidate()
		{
			if (hasBitmap)
			{
				pictureBox.Width = (oControl as System.Windows.Forms.Panel).Width;
				pictureBox.Height = (oControl as System.Windows.Forms.Panel).Height;
				captionLabel.Visible = false;
				pictureBox.Visible = true;
			}
			else
			{
				captionLabel.Width = (oControl as System.Windows.Forms.Panel).Width;
				captionLabel.Height = (oControl as System.Windows.Forms.Panel).Height;
				captionLabel.Visible = true;
				pictureBox.Visible = false;
			}
		}

		/// <summary>
		/// Only refreshes styledAreaColor. It neither calls Invalidate nor changes which child is
		/// visible.
		/// </summary>
		public override void DoRedraw()
		{
			PvlWinFormsPreviewPanel _this = this;
			_this.updateStyledAreaColor();
		}

		public override void SetFocus()
		{
			(oControl as System.Windows.Forms.Panel).Focus();
		}

		public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return PvlWinFormsPreviewPanel.MetaClass.Instance;
		}

		public PvlWinFormsPreviewPanel(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext pvlContext, LorlaRel.RENNORIX.PVL.IGIS_PvlBase aParent ) 
			:base( pvlContext, aParent )
		{}
		public PvlWinFormsPreviewPanel(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext pvlContext, LorlaRel.RENNORIX.PVL.IGIS_PvlBase aParent, object AProxy ) 
			:base( pvlContext, aParent, AProxy )
		{}

		/// <summary>
		/// Same metaclass pattern: a single static Instance plus factories that build
		/// PvlWinFormsPreviewPanel with or without a proxy.
		/// </summary>
		public new class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
		{
			public readonly static new MetaClass Instance;
			protected internal MetaClass() :
				base()
			{
			} // .ctor

			static MetaClass()
			{
				Instance = new MetaClass();
			} // .cctor

			public override System.Type ActualType()
			{
				return typeof(PvlWinFormsPreviewPanel);
			}

			public override object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent)
			{
				return new PvlWinFormsPreviewPanel(_context, _parent);
			} // new

			public override object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent, object _proxy)
			{
				return new PvlWinFormsPreviewPanel(_context, _parent, _proxy);
			} // new
		}

	}
}
namespace Internal
{
	/// <summary>
	/// Track bar wrapper without tick marks. Minimum, Maximum and Position map directly onto the
	/// TrackBar's Minimum, Maximum and Value, and its ValueChanged event is relayed to onChange.
	/// </summary>
	internal class PvlWinFormsTrackBar : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlTrackBar
	{
		/// <summary>
		/// Protected, so subclasses overriding doChange can read it. While it is null, value
		/// changes are not reported.
		/// </summary>
		protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent onChange = null;
		/// <summary>
		/// ValueChanged is subscribed once here, so doValueChanged stays attached for the life of
		/// the native control.
		/// </summary>
		protected internal override void doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext pvlContext)
		{
			oControl = new System.Windows.Forms.TrackBar();
			(oControl as System.Windows.Forms.Control).Parent = pvlContext.NativeParent as System.Windows.Forms.Control;
			(oControl as System.Windows.Forms.TrackBar).TickStyle = System.Windows.Forms.TickStyle.None;
			(oControl as System.Windows.Forms.TrackBar).ValueChanged += new System.EventHandler(this.doValueChanged);
		}

		protected internal int fget_Minimum()
		{
			int result = (oControl as System.Windows.Forms.TrackBar).Minimum;
			return result;
		}

		int LorlaRel.RENNORIX.PVL.IGIS_PvlTrackBar.fget_Minimum()
		{
			return this.fget_Minimum();
		} // fget_Minimum
		
		/// <summary>
		/// The WinForms TrackBar keeps Minimum no greater than Maximum. Setting Minimum above the
		/// current Maximum raises Maximum to the same value, and fset_Maximum likewise lowers
		/// Minimum.
		/// </summary>
		protected internal void fset_Minimum(int value)
		{
			(oControl as System.Windows.Forms.TrackBar).Minimum = value;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlTrackBar.fset_Minimum(int Value)
		{
			this.fset_Minimum(Value);
		} // fset_Minimum
		
		protected internal int fget_Maximum()
		{
			int result = (oControl as System.Windows.Forms.TrackBar).Maximum;
			return result;
		}

		int LorlaRel.RENNORIX.PVL.IGIS_PvlTrackBar.fget_Maximum()
		{
			return this.fget_Maximum();
		} // fget_Maximum
		
		protected internal void fset_Maximum(int value)
		{
			(oControl as System.Windows.Forms.TrackBar).Maximum = value;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlTrackBar.fset_Maximum(int Value)
		{
			this.fset_Maximum(Value);
		} // fset_Maximum
		
		protected internal int fget_Position()
		{
			int result = (oControl as System.Windows.Forms.TrackBar).Value;
			return result;
		}

		int LorlaRel.RENNORIX.PVL.IGIS_PvlTrackBar.fget_Position()
		{
			return this.fget_Position();
		} // fget_Position
		
		/// <summary>
		/// TrackBar.Value throws ArgumentOutOfRangeException outside Minimum to Maximum, and an
		/// actual change raises ValueChanged, so programmatic moves also reach onChange. Example:
		/// with range 0 to 10, Position 15 throws, while moving from 3 to 4 fires onChange once.
		/// </summary>
		protected internal void fset_Position(int value)
		{
			(oControl as System.Windows.Forms.TrackBar).Value = value;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlTrackBar.fset_Position(int Value)
		{
			this.fset_Position(Value);
		} // fset_Position
		
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange()
		{
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result = onChange;
			return result;
		}

		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlTrackBar.fget_OnChange()
		{
			return this.fget_OnChange();
		} // fget_OnChange
		
		/// <summary>
		/// Replaces any earlier handler; passing null silences change reports.
		/// </summary>
		protected internal void fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent value)
		{
			onChange = value;
		}

		void LorlaRel.RENNORIX.PVL.IGIS_PvlTrackBar.fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent Value)
		{
			this.fset_OnChange(Value);
		} // fset_OnChange
		
		/// <summary>
		/// Virtual, so subclasses can alter or suppress the relay. The pvlSelf argument is not read
		/// here; the callback is given the value of Parent().
		/// </summary>
		internal virtual void doChange(object pvlSelf)
		{
			PvlWinFormsTrackBar _this = this;
			if (onChange != null)
				onChange(_this.Parent());
		}

		/// <summary>
		/// Turns every native ValueChanged into doChange, passing oParent as pvlSelf and dropping
		/// sender and e.
		/// </summary>
		internal void doValueChanged(object sender, System.EventArgs e)
		{
			this.doChange((object)oParent as object);
		}

		public override void SetFocus()
		{
			(oControl as System.Windows.Forms.TrackBar).Focus();
		}

		public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return PvlWinFormsTrackBar.MetaClass.Instance;
		}

		public PvlWinFormsTrackBar(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext pvlContext, LorlaRel.RENNORIX.PVL.IGIS_PvlBase aParent ) 
			:base( pvlContext, aParent )
		{}
		public PvlWinFormsTrackBar(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext pvlContext, LorlaRel.RENNORIX.PVL.IGIS_PvlBase aParent, object AProxy ) 
			:base( pvlContext, aParent, AProxy )
		{}

		/// <summary>
		/// Same metaclass pattern: one static Instance, ActualType reporting PvlWinFormsTrackBar,
		/// and factories matching both constructors.
		/// </summary>
		public new class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
		{
			public readonly static new MetaClass Instance;
			protected internal MetaClass() :
				base()
			{
			} // .ctor

			static MetaClass()
			{
				Instance = new MetaClass();
			} // .cctor

			public override System.Type ActualType()
			{
				return typeof(PvlWinFormsTrackBar);
			}

			public override object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent)
			{
				return new PvlWinFormsTrackBar(_context, _parent);
			} // new

			public override object @new(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent, object _proxy)
			{
				return new PvlWinFormsTrackBar(_context, _parent, _proxy);
			} // new
		}

	}
}
