using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using C1.Win.BrataRel;
using C1.Win.BrataRel.Localization;


namespace C1.Win.BrataRel.Design
{
	/// <summary>
	/// UI Type editor for the Items collection.
	/// </summary>
	internal class InputCollectionEditor : UITypeEditor
	{
		#region Private
		private ITypeDescriptorContext _context;
		private IDesignerHost _designerHost;
		#endregion

		#region Internal
		/// <summary>
		/// Gets the context of the current edit operation.
		/// </summary>
		internal ITypeDescriptorContext Context
		{
			get { return _context; }
		}

		/// <summary>
		/// Gets the designer host of the current edit operation.
		/// </summary>
		internal IDesignerHost DesignerHost
		{
			get { return _designerHost; }
		}

		/// <summary>
		/// Gets the component whose items are edited.
		/// </summary>
		internal IInputComponent InputComponent
		{
			get { return (IInputComponent)_context.Instance; }
		}

		/// <summary>
		/// Gets the types of items that can be added.
		/// </summary>
		internal NewItemType[] NewItemTypes
		{
			get { return this.InputComponent.GetEditorNewItemTypes(); }
		}

		/// <summary>
		/// Gets the index of the default type of new items.
		/// </summary>
		internal int DefaultNewTypeIndex
		{
			get { return this.InputComponent.GetDefaultNewTypeIndex(); }
		}

		/// <summary>
		/// Gets the caption of the editor form.
		/// </summary>
		internal string EditorFormCaption
		{
			get
			{
				object instance = _context.Instance;
				// The caption comes from the owner of the edited collection, not from the instance
				// itself.
				return ((InputComponentCollection)_context.PropertyDescriptor.GetValue(instance)).Owner.GetEditorCaption();
			}
		}
		#endregion

		#region Public
		#region UITypeEditor implementation
		/// <summary>
		/// Returns the Modal editor style.
		/// </summary>

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Shows the Items Collection editor.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// A bound combo box takes its items from the data source, so the list is left
			// unchanged.
			if (context.Instance is InputComboBox && ((InputComboBox)context.Instance).HasDataManager)
			{
				MessageBox.Show(DesignStrings.Misc.FrozenInBoundMode, ((IInputComponent)context.Instance).GetEditorCaption());
				return value;
			}

			IWindowsFormsEditorService editorSvc = null;
			IDesignerHost host = null;
			Component comp = context.Instance as Component;
			if ((provider != null) && (comp != null))
			{
				editorSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
				host = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
			}

			// Falls back to the component's site when the provider gives no host; comp is
			// dereferenced here even when it was null above.
			if ((host == null) && (comp.Site != null))
			{
				host = (IDesignerHost)comp.Site.GetService(typeof(IDesignerHost));
			}

			// Without a designer host, edits run with no transaction, so nothing can be undone as
			// one change.
			if ((host == null) && (editorSvc != null))
			{
				ITypeDescriptorContext savedContext = _context;
				IDesignerHost savedHost = _designerHost;
				InputCollectionEditorForm form = null;
				try
				{
					_context = context;
					_designerHost = null;
					form = new InputCollectionEditorForm(this);			
					form.Components = value;
					// Only OK replaces the value; any other result keeps the value passed in.
					if (editorSvc.ShowDialog(form) == DialogResult.OK)
					{
						value = form.Components;
					}
				}
				finally
				{
					if (form != null)
					{
						form.Components = null;
						form.Dispose();
					}
					_context = savedContext;
					_designerHost = savedHost;
				}

				return value;
			}

			if (editorSvc == null)
			{
				return value;	// can't do anything
			}

			// if the host is read-only, show a warning
			if (InputPanelDesignContext.IsDebugMode(host))
			{
				MessageBox.Show(DesignStrings.Misc.ItemsFrozen, ((IInputComponent)context.Instance).GetEditorCaption());
				return value;
			}

			DesignerTransaction dt = null;
			try
			{
				dt = host.CreateTransaction(string.Format(DesignStrings.Misc.ModifyItemsCollection, comp.Site.Name));
			}
			catch (CheckoutException cex)
			{
				// A cancelled checkout means the user declined, so the value is returned
				// unchanged; any other checkout failure propagates.
				if (cex != CheckoutException.Canceled)
				{
					throw cex;
				}

				return value;
			}

			try
			{
				// Saved so a nested or re-entrant edit gets its own context and host back once the
				// dialog closes.
				ITypeDescriptorContext savedContext = _context;
				IDesignerHost savedHost = _designerHost;
				InputCollectionEditorForm form = null;
				try
				{
					_context = context;
					_designerHost = host;
					form = new InputCollectionEditorForm(this);			
					form.Components = value;
					if (editorSvc.ShowDialog(form) == DialogResult.OK)
					{
						value = form.Components;
						dt.Commit();
						// Cleared after Commit so the outer finally does not cancel a committed
						// transaction.
						dt = null;
					}
				}
				finally
				{
					if (form != null)
					{
						// Value is cleared before disposing so the form keeps no reference to the
						// edited collection.
						form.Components = null;
						form.Dispose();
					}
					_context = savedContext;
					_designerHost = savedHost;
				}
			}
			finally
			{
				// dt is still set only when the dialog was not accepted, so the whole edit is
				// rolled back as one undoable step.
				if (dt != null)
				{
					dt.Cancel();
				}
			}
			return value;
		}
		#endregion
		#endregion
	}
}
