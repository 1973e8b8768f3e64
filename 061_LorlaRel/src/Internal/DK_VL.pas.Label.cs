/*
 * Backs a text label with a WinForms Label and keeps every caption, font and alignment value
 * directly on that native control. The focus target is the exception and lives in the focusControl
 * field. Each property has an internal getter and setter, plus an explicit IGIS_PvlLabel member
 * that only forwards to it. Each font setter builds a new System.Drawing.Font from the current one
 * and replaces one part (name, size or style), so the other two carry over. Style and alignment
 * are translated both ways between the DRAROVEL enums and the System.Drawing and ContentAlignment
 * values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
	internal class PvlLabelWinForms : DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlLabel
	{
		/// <summary>
		/// Control to focus, set through fset_FocusControl. It is null until assigned, and doCreate
		/// resets it to null.
		/// </summary>
		private DRAROVEL_PvlControl focusControl;
		protected internal override void doCreate(DRAROVEL_PvlContext context)
		{
			oControl = new Label();
			(oControl as Control).Parent = context.NativeParent as Control;
			Label label = oControl as Label;
			// Padding is a struct, so it is copied, changed and assigned back; changing only the
			// copy would leave the label untouched. Both Padding and Margin lose their left
			// spacing, so no extra space is added on the left inside or outside the label.
			Padding padding = label.Padding;
			padding.Left = 0;
			label.Padding = padding;
			label = oControl as Label;
			padding = label.Margin;
			padding.Left = 0;
			label.Margin = padding;
			(oControl as Label).TextAlign = ContentAlignment.MiddleLeft;
			focusControl = null;
		}
		
		internal string fget_Caption()
		{
			string caption = (oControl as Label).Text;
			return caption;
		}
		
		string LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fget_Caption()
		{
			return this.fget_Caption();
		}
		
		internal void fset_Caption(string value)
		{
			(oControl as Label).Text = value;
		}
		
		void LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fset_Caption(string value)
		{
			this.fset_Caption(value);
		}
		
		internal DRAROVEL_PvlControl fget_FocusControl()
		{
			DRAROVEL_PvlControl control = focusControl;
			return control;
		}
		
		DRAROVEL_PvlControl LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fget_FocusControl()
		{
			return this.fget_FocusControl();
		}
		
		internal void fset_FocusControl(DRAROVEL_PvlControl value)
		{
			focusControl = value;
			// A non-null control is focused at once when assigned; null only clears the stored
			// reference.
			if (focusControl != null)
			{
				(focusControl.NativeControl as Control).Focus();
			}
		}
		
		void LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fset_FocusControl(DRAROVEL_PvlControl value)
		{
			this.fset_FocusControl(value);
		}
		
		internal int fget_FontSize()
		{
			// Font.Size is a float and is rounded to an int here, so a fractional size is not
			// returned as is. A later fset_FontSize then writes the whole number.
			int size = ((int)LorlaRel.RTL.__Global.RoundS((oControl as Label).Font.Size));
			return size;
		}
		
		int LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fget_FontSize()
		{
			return this.fget_FontSize();
		}
		
		internal void fset_FontSize(int value)
		{
			(oControl as Label).Font = new System.Drawing.Font((oControl as Label).Font.Name, value, (oControl as Label).Font.Style);
		}
		
		void LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fset_FontSize(int value)
		{
			this.fset_FontSize(value);
		}
		
		internal DRAROVEL_FontStyle fget_FontStyle()
		{
			DRAROVEL_FontStyle oFlags;
			// Starts with no flags and ORs in one DRAROVEL flag for each System.Drawing style bit
			// that is set; a bold italic font yields Bold|Italic.
			DRAROVEL_FontStyle flag = ((DRAROVEL_FontStyle)(0));
			oFlags = flag;
			DRAROVEL_FontStyle combined;
			if ((System.Drawing.FontStyle.Bold & (oControl as Label).Font.Style) != 0)
			{
				flag = DRAROVEL_FontStyle.Bold;
				combined = oFlags|flag;
				oFlags = combined;
			}
			if ((System.Drawing.FontStyle.Italic & (oControl as Label).Font.Style) != 0)
			{
				flag = DRAROVEL_FontStyle.Italic;
				combined = oFlags|flag;
				oFlags = combined;
			}
			if ((System.Drawing.FontStyle.Underline & (oControl as Label).Font.Style) != 0)
			{
				flag = DRAROVEL_FontStyle.Underline;
				combined = oFlags|flag;
				oFlags = combined;
			}
			if ((System.Drawing.FontStyle.Strikeout & (oControl as Label).Font.Style) != 0)
			{
				flag = DRAROVEL_FontStyle.StrikeOut;
				combined = oFlags|flag;
				oFlags = combined;
			}
			DRAROVEL_FontStyle result = oFlags;
			return result;
		}
		
		DRAROVEL_FontStyle LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fget_FontStyle()
		{
			return this.fget_FontStyle();
		}
		
		internal void fset_FontStyle(DRAROVEL_FontStyle style)
		{
			// Flags are added as integers onto Regular, which is zero. Each System.Drawing flag is
			// a distinct bit and is added at most once, so the sum equals a bitwise OR; Bold with
			// Underline gives 1 + 4 = 5.
			System.Drawing.FontStyle oStyle = System.Drawing.FontStyle.Regular;
			if ((DRAROVEL_FontStyle.Bold & style) != 0)
			{
				oStyle = (System.Drawing.FontStyle)(((int)(oStyle))+(System.Drawing.FontStyle.Bold));
			}
			if ((DRAROVEL_FontStyle.Italic & style) != 0)
			{
				oStyle = (System.Drawing.FontStyle)(((int)(oStyle))+(System.Drawing.FontStyle.Italic));
			}
			if ((DRAROVEL_FontStyle.Underline & style) != 0)
			{
				oStyle = (System.Drawing.FontStyle)(((int)(oStyle))+(System.Drawing.FontStyle.Underline));
			}
			if ((DRAROVEL_FontStyle.StrikeOut & style) != 0)
			{
				oStyle = (System.Drawing.FontStyle)(((int)(oStyle))+(System.Drawing.FontStyle.Strikeout));
			}
			(oControl as Label).Font = new System.Drawing.Font((oControl as Label).Font.Name, (oControl as Label).Font.Size, oStyle);
		}
		
		void LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fset_FontStyle(DRAROVEL_FontStyle value)
		{
			this.fset_FontStyle(value);
		}
		
		internal string fget_FontFamily()
		{
			string family = (oControl as Label).Font.Name;
			return family;
		}
		
		string LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fget_FontFamily()
		{
			return this.fget_FontFamily();
		}
		
		internal void fset_FontFamily(string value)
		{
			(oControl as Label).Font = new System.Drawing.Font(value, (oControl as Label).Font.Size, (oControl as Label).Font.Style);
		}
		
		void LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fset_FontFamily(string value)
		{
			this.fset_FontFamily(value);
		}
		
		internal DRAROVEL_Color fget_FontColor()
		{
			DRAROVEL_Color color = LorlaRel.RTL.__Global.GISColor((oControl as Label).ForeColor);
			return color;
		}
		
		DRAROVEL_Color LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fget_FontColor()
		{
			return this.fget_FontColor();
		}
		
		internal void fset_FontColor(DRAROVEL_Color value)
		{
			(oControl as Label).ForeColor = LorlaRel.RTL.__Global.WinFormsColor(value);
		}
		
		void LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fset_FontColor(DRAROVEL_Color value)
		{
			this.fset_FontColor(value);
		}
		
		internal DRAROVEL_PvlLabelTextAlignment fget_Alignment()
		{
			// Any TextAlign other than MiddleCenter, MiddleLeft or MiddleRight returns the enum's
			// zero default.
			DRAROVEL_PvlLabelTextAlignment alignment = default(DRAROVEL_PvlLabelTextAlignment);
			if ((oControl as Label).TextAlign == ContentAlignment.MiddleCenter)
			{
				alignment = DRAROVEL_PvlLabelTextAlignment.Center;
			}
			else if ((oControl as Label).TextAlign == ContentAlignment.MiddleLeft)
			{
				alignment = DRAROVEL_PvlLabelTextAlignment.Left;
			}
			else if ((oControl as Label).TextAlign == ContentAlignment.MiddleRight)
			{
				alignment = DRAROVEL_PvlLabelTextAlignment.Right;
			}
			return alignment;
		}
		
		DRAROVEL_PvlLabelTextAlignment LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fget_Alignment()
		{
			return this.fget_Alignment();
		}
		
		internal void fset_Alignment(DRAROVEL_PvlLabelTextAlignment value)
		{
			// Values other than Center, Right and Left leave TextAlign unchanged.
			if (value == DRAROVEL_PvlLabelTextAlignment.Center)
			{
				(oControl as Label).TextAlign = ContentAlignment.MiddleCenter;
			}
			else if (value == DRAROVEL_PvlLabelTextAlignment.Right)
			{
				(oControl as Label).TextAlign = ContentAlignment.MiddleRight;
			}
			else if (value == DRAROVEL_PvlLabelTextAlignment.Left)
			{
				(oControl as Label).TextAlign = ContentAlignment.MiddleLeft;
			}
		}
		
		void LorlaRel.RENNORIX.PVL.IGIS_PvlLabel.fset_Alignment(DRAROVEL_PvlLabelTextAlignment value)
		{
			this.fset_Alignment(value);
		}
		public override void SetFocus()
		{
		}
		
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return PvlLabelWinForms.MetaClass.Instance;
		}
		
		public PvlLabelWinForms(DRAROVEL_PvlContext context, IGIS_PvlBase parent) : base(context, parent)
		{
		}
		public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
		{
			public static readonly PvlLabelWinForms.MetaClass Instance = new MetaClass() ;
			
			protected internal MetaClass() : base()
			{
			}
			
			public override System.Type ActualType()
			{
				return typeof(PvlLabelWinForms);
			}
			
			public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
			{
				return new PvlLabelWinForms(_context, _parent);
			}
		}
	}
}
