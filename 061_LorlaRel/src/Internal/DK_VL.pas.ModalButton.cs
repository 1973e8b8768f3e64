/*
 * Backs a modal button with a WinForms Button that is built like the other Button-based controls:
 * its height is scaled by PPIFix and it is then parented to the context's native parent. Caption
 * and Default are reached through IGIS_PvlButton, which the class takes on through
 * IGIS_PvlModalButton; Default is fixed at false. getNativeParent and setNativeParent expose the
 * Button's Parent as a plain object, so the button can be moved to another container after
 * creation.
 */
using System;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
	internal class PvlModalButtonWinForms : DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlModalButton
	{
		protected internal override void doCreate(DRAROVEL_PvlContext context)
		{
			oControl = new Button();
			(oControl as Button).Height = ((int)LorlaRel.RTL.__Global.RoundS((double)(oControl as Button).Height*context.PPIFix));
			(oControl as Control).Parent = context.NativeParent as Control;
		}
		
		protected internal string fget_Caption()
		{
			string caption = (oControl as Button).Text;
			return caption;
		}
		
		string LorlaRel.RENNORIX.PVL.IGIS_PvlButton.fget_Caption()
		{
			return this.fget_Caption();
		}
		
		protected internal void fset_Caption(string value)
		{
			(oControl as Button).Text = value;
		}
		
		void LorlaRel.RENNORIX.PVL.IGIS_PvlButton.fset_Caption(string value)
		{
			this.fset_Caption(value);
		}
		
		protected internal bool fget_Default()
		{
			// Always false, because fset_Default discards its argument, so this value never
			// changes.
			bool isDefault = false;
			return isDefault;
		}
		
		bool LorlaRel.RENNORIX.PVL.IGIS_PvlButton.fget_Default()
		{
			return this.fget_Default();
		}
		
		protected internal void fset_Default(bool value)
		{
		}
		
		void LorlaRel.RENNORIX.PVL.IGIS_PvlButton.fset_Default(bool value)
		{
			this.fset_Default(value);
		}
		
		protected internal object getNativeParent()
		{
			object parent = (oControl as Button).Parent;
			return parent;
		}
		
		protected internal void setNativeParent(object parent)
		{
			(oControl as Button).Parent = parent as Control;
		}
		public override void SetFocus()
		{
			(oControl as Button).Focus();
		}
		
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return PvlModalButtonWinForms.MetaClass.Instance;
		}
		
		public PvlModalButtonWinForms(DRAROVEL_PvlContext context, IGIS_PvlBase parent) : base(context, parent)
		{
		}
		public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
		{
			public static readonly PvlModalButtonWinForms.MetaClass Instance = new MetaClass() ;
			
			protected internal MetaClass() : base()
			{
			}
			
			public override System.Type ActualType()
			{
				return typeof(PvlModalButtonWinForms);
			}
			
			public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
			{
				return new PvlModalButtonWinForms(_context, _parent);
			}
		}
	}
}
