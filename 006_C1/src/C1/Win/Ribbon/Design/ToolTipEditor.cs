/*
 * Provides a modal property-grid editor for a ribbon item's tooltip value. EditValue finds the
 * ribbon item, the editor service and the designer host, then shows a ToolTipEditorForm. The form
 * reads the ribbon control and context through the two properties, which are set just before the
 * dialog opens and cleared after it closes. With a designer host, the edit runs in a designer
 * transaction that is committed only on OK and cancelled otherwise. Without a host, the dialog is
 * shown with no transaction.
 */
namespace C1.Win.Ribbon.Design
{
	using System;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel.Design;
	using System.ComponentModel;

	internal class ToolTipEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Set only while the dialog is open, and null otherwise.
		/// </summary>
		private ITypeDescriptorContext _context;
		private IRibbonControl _ribbonControl;

        internal ITypeDescriptorContext Context
        {
            get { return _context; }
        }

        internal IRibbonControl RibbonControl
        {
            get { return _ribbonControl; }
        }

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || provider == null)
				return value;

			IRibbonItem item = context.Instance as IRibbonItem;
			// The value stays unchanged unless the item belongs to a ribbon control, because the
			// form takes its tooltip from that control.
			if (item == null || item.RibbonControl == null)
				return value;

			Component comp = (Component)item;
			IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			IDesignerHost host = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
			if (host == null && comp.Site != null)
				host = (IDesignerHost)comp.Site.GetService(typeof(IDesignerHost));

			DesignerTransaction dt = null;
			ToolTipEditorForm form = null;

			// With no designer host, the value is edited without a transaction.
			if (host == null && edSvc != null)
			{
				// we out of tran scope so we need save used component-related data to the variable
				_ribbonControl = item.RibbonControl;
				_context = context;

				using (form = new ToolTipEditorForm(this))
				{
					form.EditValue = value;
					if (edSvc.ShowDialog(form) == DialogResult.OK)
						value = form.EditValue;

					form.EditValue = null;
				}
			
				_ribbonControl = null;
				_context = null;

				return value;
			}

			if (edSvc == null)
				return value;
			// Editing is refused with a message while the host is in debug mode.
			if (C1.Win.Design.DesignUtil.InDebugMode(host))
			{
				MessageBox.Show(C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.UnableToModifyToolTip,
					C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.ToolTipEditor);
				return value;
			}
			
			try
			{
				dt = host.CreateTransaction(string.Format(Localization.DesignStrings.MiscStrings.ModifyToolTip, comp.Site != null ? comp.Site.Name : comp.GetType().Name));
			}
			catch (CheckoutException cex)
			{
				// A cancelled checkout returns the value unchanged, and any other checkout failure
				// is rethrown.
				if(cex != CheckoutException.Canceled)
					throw cex;

				return value;
			}

			try
			{
				// we out of tran scope so we need save used component-related data to the variable
				_ribbonControl = item.RibbonControl;
				_context = context;
			
				form = new ToolTipEditorForm(this);
				form.EditValue = value;
				if (edSvc.ShowDialog(form) == DialogResult.OK)
				{
					value = form.EditValue;
					dt.Commit();
					// Setting this to null marks the transaction as committed, so the finally
					// block does not cancel it.
					dt = null;
				}
			}
			finally
			{
				if (form != null)
				{
					form.EditValue = null;
					form.Dispose();
				}
				
				_ribbonControl = null;
				_context = null;

				// Reached on a non-OK result or an exception, which rolls back any changes.
				if (dt != null)
					dt.Cancel();
			}

			return value;
		}
	}
}
