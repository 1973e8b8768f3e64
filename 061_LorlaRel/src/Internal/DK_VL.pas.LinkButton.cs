/*
 * Presents a plain WinForms Button behind the generic button interface and stores the caption as
 * the button's Text. The button's height is its initial height scaled by the context's PPIFix, and
 * the button is then placed in the context's native parent. Default always reads false and ignores
 * assigned values. SetFocus moves input focus to the native button.
 */
using System;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
	internal class PvlLinkButtonWinForms : DRAROVEL_PvlControlWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlButton
	{
		protected internal override void doCreate(DRAROVEL_PvlContext context)
		{
			oControl = new Button();
			(oControl as Button).Height = ((int)LorlaRel.RTL.__Global.RoundS((double)(oControl as Button).Height*context.PPIFix));
			(oControl as Control).Parent = context.NativeParent as Control;
		}
		
		internal string fget_Caption()
		{
			string caption = (oControl as Button).Text;
			return caption;
		}
		
		string LorlaRel.RENNORIX.PVL.IGIS_PvlButton.fget_Caption()
		{
			return this.fget_Caption();
		}
		
		internal void fset_Caption(string value)
		{
			(oControl as Button).Text = value;
		}
		
		void LorlaRel.RENNORIX.PVL.IGIS_PvlButton.fset_Caption(string value)
		{
			this.fset_Caption(value);
		}
		
		internal bool fget_Default()
		{
			bool isDefault = false;
			// Always false, because fset_Default below discards its argument.
			return isDefault;
		}
		
		bool LorlaRel.RENNORIX.PVL.IGIS_PvlButton.fget_Default()
		{
			return this.fget_Default();
		}
		
		internal void fset_Default(bool value)
		{
		}
		
		void LorlaRel.RENNORIX.PVL.IGIS_PvlButton.fset_Default(bool value)
		{
			this.fset_Default(value);
		}
		public override void SetFocus()
		{
			(oControl as Button).Focus();
		}
		
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return PvlLinkButtonWinForms.MetaClass.Instance;
		}
		
		public PvlLinkButtonWinForms(DRAROVEL_PvlContext context, IGIS_PvlBase parent) : base(context, parent)
		{
		}
		public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
		{
			public static readonly PvlLinkButtonWinForms.MetaClass Instance = new MetaClass() ;
			
			protected internal MetaClass() : base()
			{
			}
			
			public override System.Type ActualType()
			{
				return typeof(PvlLinkButtonWinForms);
			}
			
			public override object @new(DRAROVEL_PvlContext _context, IGIS_PvlBase _parent)
			{
				return new PvlLinkButtonWinForms(_context, _parent);
			}
		}
	}
}
