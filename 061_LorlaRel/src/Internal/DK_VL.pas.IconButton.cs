/*
 * Shows an icon-only push button by hosting a WinForms CheckBox drawn as a button, sized and
 * painted from the owning DRAROVEL_PvlIconButton held in oParent. doCreate builds the native
 * control and routes its Click to dKBr. DoRedraw renders the selected glyph into a bitmap and
 * gives the control a copy as its image. The CheckBox's checked state is the only store for
 * Pushed, and dKBr clears it after each click unless StayPressed is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
	internal class PvlIconButtonWinForms : DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlIconButton
	{
		protected internal override void doCreate(DRAROVEL_PvlContext context)
		{
			oControl = new CheckBox();
			(oControl as CheckBox).Appearance = Appearance.Button;
			(oControl as Control).Parent = context.NativeParent as Control;
			(oControl as CheckBox).Width = ((int)LorlaRel.RTL.__Global.RoundS((((DRAROVEL_PvlIconButton)oParent).IconSize*(1.5))*oContext.PPIFix));
			(oControl as CheckBox).Height = ((int)LorlaRel.RTL.__Global.RoundS((((DRAROVEL_PvlIconButton)oParent).IconSize*(1.5))*oContext.PPIFix));
			(oControl as CheckBox).Click += new System.EventHandler(dKBr);
		}
		
		protected internal override void DoRedraw()
		{
			// While no icon list is set, or the indexed entry is null, nothing is drawn and the
			// previous image stays on the control.
			if (((DRAROVEL_PvlIconButton)oParent).IconsList == null)
			{
				return;
			}
			DRAROVEL_SymbolAbstract symbol = ((DRAROVEL_PvlIconButton)oParent).IconsList[((DRAROVEL_PvlIconButton)oParent).IconIndex];
			if (symbol == null)
			{
				return;
			}
			DRAROVEL_Bitmap bitmap;
			bitmap = new DRAROVEL_Bitmap(((int)LorlaRel.RTL.__Global.RoundS((((DRAROVEL_PvlIconButton)oParent).IconSize*oContext.CanvasScale))), ((int)LorlaRel.RTL.__Global.RoundS((((DRAROVEL_PvlIconButton)oParent).IconSize*oContext.CanvasScale))));
			DRAROVEL_Color color;
			if (((DRAROVEL_PvlIconButton)oParent).Enabled)
			{
				color = LorlaRel.RTL.__Global.GISColor(SystemColors.ControlText);
			}
			else
			{
				color = LorlaRel.RTL.__Global.GISColor(SystemColors.GrayText);
			}
			// The glyph size passed here is PPI*IconSize/16*CanvasScale, so PPI 96, IconSize 16
			// and CanvasScale 1 give 96.
			bitmap.DrawGlyph(symbol, ((int)LorlaRel.RTL.__Global.RoundS((oContext.PPI*((DRAROVEL_PvlIconButton)oParent).IconSize)/(16.0)*oContext.CanvasScale)), color, true);
			// Only a bitmap whose top-left pixel exactly matches Color.Fuchsia in ARGB is made
			// transparent.
			if (hasFuchsiaCorner((bitmap.NativeBitmap as System.Drawing.Bitmap)))
			{
				bitmap.MakeTransparent();
			}
			(oControl as CheckBox).Image = ((System.Drawing.Image)((bitmap.NativeBitmap as System.Drawing.Bitmap).Clone() as System.Drawing.Bitmap));
		}
		
		internal override void dKBr(object sender, System.EventArgs e)
		{
			// Without StayPressed the CheckBox is unchecked again on every click, so it acts as a
			// momentary button. The handler is then called with the owning parent object.
			if (!(((DRAROVEL_PvlIconButton)oParent).StayPressed))
			{
				(oControl as CheckBox).Checked = false;
			}
			if (KTPy != null)
			{
				KTPy((oParent as object));
			}
		}
		
		internal bool fget_Pushed()
		{
			bool pushed = (oControl as CheckBox).Checked;
			return pushed;
		}
		
		bool LorlaRel.RENNORIX.PVL.IGIS_PvlIconButton.fget_Pushed()
		{
			return this.fget_Pushed();
		}
		
		internal void fset_Pushed(bool value)
		{
			(oControl as CheckBox).Checked = value;
		}
		
		void LorlaRel.RENNORIX.PVL.IGIS_PvlIconButton.fset_Pushed(bool value)
		{
			this.fset_Pushed(value);
		}
		public override void SetFocus()
		{
		}
		
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return PvlIconButtonWinForms.MetaClass.Instance;
		}
		
		public PvlIconButtonWinForms(DRAROVEL_PvlContext context, IGIS_PvlBase parent) : base(context, parent)
		{
		}
		internal static bool hasFuchsiaCorner(System.Drawing.Bitmap bitmap)
		{
			bool result = Color.Fuchsia.ToArgb()==bitmap.GetPixel(0, 0).ToArgb();
			return result;
		}
		public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
		{
			public static readonly PvlIconButtonWinForms.MetaClass Instance = new MetaClass() ;
			
			protected internal MetaClass() : base()
			{
			}
			
			public override System.Type ActualType()
			{
				return typeof(PvlIconButtonWinForms);
			}
			
			public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
			{
				return new PvlIconButtonWinForms(_context, _parent);
			}
		}
	}
}
