/*
 * Modal property editor for Style values. On OK it copies the dialog's Style into the existing
 * object and returns that same instance, so the property keeps its reference. When the edit comes
 * from a smart-tag action list, it also notifies that list's designer.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using C1.Win.CybeLor;

internal class StyleEditor : UITypeEditor
{
	public StyleEditor() : base()
	{
	}

	public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
	{
		return UITypeEditorEditStyle.Modal;
	}

	[PermissionSet(SecurityAction.Demand, Name="FullTrust")]
	public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
	{
		return false;
	}

	[PermissionSet(SecurityAction.Demand, Name="FullTrust")]
	public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
	{
		if(context != null && context.Instance != null && provider != null)
		{
			IWindowsFormsEditorService svs = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if(svs != null)
			{
				Style val = (Style)value;

				C1.Win.CybeLor.Design.StyleEditorForm dlg = new C1.Win.CybeLor.Design.StyleEditorForm(val);
				if(DialogResult.OK == dlg.ShowDialog())
				{
					val.CopyFrom(dlg.Style);

					// When the context instance is a smart-tag action list, the designer is
					// notified directly; other instances get no extra notification.
					C1.Win.CybeLor.Design.CybeLorActionListBase lst = context.Instance as C1.Win.CybeLor.Design.CybeLorActionListBase;
					if(lst != null)
					{
						lst._designer.NotifyPropBagChanged();
					}
				}
			}
		}

		return value;
	}
}
