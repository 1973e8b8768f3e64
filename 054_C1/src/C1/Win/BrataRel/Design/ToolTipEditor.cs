/*
 * A modal editor for a tooltip property of an InputComponent, shown through TooltipEditorForm.
 * EditValue stores the component's panel and the context in fields that the form's constructor
 * reads, shows the form, and then clears those fields. With no designer host, the form is shown
 * directly. With a host, editing is refused while the IDE debugger is active, and the edit runs
 * inside a designer transaction that is committed only on OK and cancelled on any other exit.
 * TooltipEditorForm adds newly chosen images to the right image list with change notifications,
 * and keeps a byte snapshot of the panel's tooltip settings so they can be restored.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.BrataRel;
using C1.Win.BrataRel.Design;
using C1.Win.BrataRel.Localization;
using C1.Win.C1SuperTooltip;
using C1.Win.C1SuperTooltip.Design;

namespace C1.Win.BrataRel.Design
{
	/// <summary>
	/// Editor used for editing input panel supertooltips.
	/// </summary>
	internal class ToolTipEditor : UITypeEditor
	{
		/// <summary>
		/// These fields are valid only while EditValue runs. They must be set before a
		/// TooltipEditorForm is created, because its constructor reads them through Context and
		/// InputPanel.
		/// </summary>
		private ITypeDescriptorContext _context;
		private C1.Win.BrataRel.BrataRel _inputPanel;

		internal ITypeDescriptorContext Context
		{
			get { return _context; }
		}

		internal C1.Win.BrataRel.BrataRel InputPanel
		{
			get { return _inputPanel; }
		}

		/// <summary>
		/// Overrides uittypeeditor
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// System.Drawing.Design.UITypeEditorEditStyle.Modal: A modal window that contains the UI of a user interface type editor.
			return UITypeEditorEditStyle.Modal;
		}

		/// <summary>
		/// Creates instance of tooltipeditor and records context and value
		/// </summary>
		/// <param name="context"></param>
		/// <param name="provider"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context == null || provider == null)
				return value;

			InputComponent inputComponent = context.Instance as InputComponent;
			// Only components attached to an input panel can be edited; anything else keeps its
			// value unchanged.
			if (inputComponent == null || inputComponent.InputPanel == null)
				return value;

			// The property name is used in the dialog title and in the messages below.
			string attributes = context.PropertyDescriptor.Name;
			string hdr = string.Format(DesignStrings.Misc.XEditor, attributes);
			IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			IDesignerHost host = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
			// If the provider has no designer host, the component's own site is tried next.
			if (host == null)
			{
				if (inputComponent.Site != null)
				{
					host = (IDesignerHost)inputComponent.Site.GetService(typeof(IDesignerHost));
				}
			}
			// Without a host there is no transaction and no debugger check; the form is shown
			// directly, and the value changes only on OK.
			if (host == null)
			{
				if (edSvc != null)
				{
					this._inputPanel = inputComponent.InputPanel;
					this._context = context;
					using (TooltipEditorForm tooltipForm = new TooltipEditorForm(this))
					{
						tooltipForm.Text = hdr;
						tooltipForm.EditValue = value;
						if (edSvc.ShowDialog(tooltipForm) == DialogResult.OK)
						{
							value = tooltipForm.EditValue;
						}
						tooltipForm.EditValue = null;
					}
					this._inputPanel = null;
					this._context = null;
					return value;
				}
				else
				{
					return value;
				}
			}
			if (edSvc == null)
			{
				return value;
			}
			// When the IDE debugger is not in design mode, a message is shown and the value is
			// left as it was.
			if (InputPanelDesignContext.IsDebugMode(host))
			{
				System.Windows.Forms.MessageBox.Show(
					string.Format(DesignStrings.Misc.PropertyFrozen, attributes),
					hdr);
				return value;
			}
			// designer transaction, can be cancelled, so editor does not gets activated
			DesignerTransaction transaction = null;
			try
			{
				// Creating the transaction can raise a CheckoutException. If the user cancelled
				// the checkout, the editor is not opened and the value stays the same; any other
				// checkout failure is passed on.
				transaction = host.CreateTransaction(
					string.Format(DesignStrings.Misc.ModifyXY,
					inputComponent.Site.Name, attributes));
			}
			catch (System.ComponentModel.Design.CheckoutException cex)
			{
				if (cex == CheckoutException.Canceled)
					return value;
				else
					throw cex;
			}
			TooltipEditorForm tooltipEdForm = null;
			try
			{
				this._inputPanel = inputComponent.InputPanel;
				this._context = context;
				tooltipEdForm = new TooltipEditorForm(this);
				tooltipEdForm.Text = hdr;
				tooltipEdForm.EditValue = value;
				if (edSvc.ShowDialog(tooltipEdForm) == DialogResult.OK)
				{
					value = tooltipEdForm.EditValue;
					// The transaction is cleared after Commit so that the finally block does not
					// cancel it. Every other exit, including an exception, reaches the Cancel
					// below.
					transaction.Commit();
					transaction = null;
				}
			}
			finally
			{
				if (tooltipEdForm != null)
				{
					tooltipEdForm.EditValue = null;
					tooltipEdForm.Dispose();
				}
				this._inputPanel = null;
				this._context = null;
				if (transaction != null)
					transaction.Cancel();
			}
			return value;
		}
	}
}

#region ** TooltipEditorForm editor form class
/// <summary>
/// Class for Owner Tooltip simple editing
/// </summary>
internal class TooltipEditorForm : C1.Win.C1SuperTooltip.Design.TooltipBaseEditorForm
{
	#region ** fields
	private ToolTipEditor _toolTipEditor;
	/// <summary>
	/// Holds the XML snapshot written by SaveTooltipSettings. LoadTooltipSettings needs it to be
	/// filled first, because a MemoryStream built from a null array throws.
	/// </summary>
	byte[] settings;
	#endregion

	#region ** ctor

	internal TooltipEditorForm(ToolTipEditor toolTipEditor)
	{
		this._toolTipEditor = toolTipEditor;

		// Needs the editor's InputPanel to be set already; otherwise this line throws a
		// NullReferenceException.
		this.OwnerTip = this._toolTipEditor.InputPanel.EffectiveTooltip;
		this.Context = this._toolTipEditor.Context;
		this.Images = OwnerTip.Images;
		InitializeTooltipForm();
	}
	#endregion

	#region *** Overrides

	/// <summary>
	/// Returns the image entry that is passed to the dialog, 
	/// and that is associated with the curretly selected image.
	/// </summary>
	/// <returns></returns>
	public override ImageEntry GetNewImage()
	{
		ImageEntry newEntry = ImageEntry.NewEntry();
		if (newEntry != null)
		{
			// An entry with no key or no image is thrown away, and the caller gets null.
			if (string.IsNullOrEmpty(newEntry.Key) || newEntry.Image == null)
			{
				newEntry = null;
			}
			else
			{
				// The panel's own ToolTipSettings image list is used unless the panel uses an
				// external tooltip, in which case that tooltip's list is used.
				if (!this._toolTipEditor.InputPanel.IsExternalTooltip)
				{
					ToolTipSettings toolTipSettings = this._toolTipEditor.InputPanel.ToolTipSettings;
					int entryIndex = toolTipSettings.Images.IndexOf(newEntry.Key);

					// If the key is already in the list, the stored entry is returned instead of
					// adding a duplicate.
					if (entryIndex >= 0)
					{
						newEntry = toolTipSettings.Images[entryIndex];
					}
					else
					{
						IComponentChangeService changeSvc =
										(IComponentChangeService)Context.GetService(typeof(IComponentChangeService));
						// With no change service, the image is added without notifications.
						// Otherwise the add is wrapped in changing and changed calls for the
						// Images property, so the designer sees the change.
						if (changeSvc == null)
						{
							toolTipSettings.Images.Add(newEntry);
						}
						else
						{
							PropertyDescriptor pd = TypeDescriptor.GetProperties(toolTipSettings).Find("Images", false);
							changeSvc.OnComponentChanging(toolTipSettings, pd);
							toolTipSettings.Images.Add(newEntry);
							changeSvc.OnComponentChanged(toolTipSettings, pd, null, null);
						}
					}
				}
				else
				{
					C1SuperTooltipBase exernalToolTip = this.OwnerTip;
					int entryIndex = exernalToolTip.Images.IndexOf(newEntry.Key);

					if (entryIndex >= 0)
					{
						newEntry = exernalToolTip.Images[entryIndex];
					}
					else
					{
						IComponentChangeService changeSvc =
										(IComponentChangeService)Context.GetService(typeof(IComponentChangeService));
						if (changeSvc == null)
						{
							exernalToolTip.Images.Add(newEntry);
						}
						else
						{
							PropertyDescriptor pd = TypeDescriptor.GetProperties(exernalToolTip).Find("Images", false);
							changeSvc.OnComponentChanging(exernalToolTip, pd);
							exernalToolTip.Images.Add(newEntry);
							changeSvc.OnComponentChanged(exernalToolTip, pd, null, null);
						}
					}
				}
			}
		}
		return newEntry;
	}

	protected override void SaveTooltipSettings()
	{
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		System.Xml.XmlWriter xml = System.Xml.XmlWriter.Create(memoryStream);
		this._toolTipEditor.InputPanel.ToolTipSettings.Save(xml);
		// Closing the writer flushes its buffered XML into the stream; ToArray called before this
		// could miss data.
		xml.Close();
		settings = memoryStream.ToArray();
		memoryStream.Dispose();
	}

	protected override void LoadTooltipSettings()
	{
		System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(settings);
		System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
		doc.Load(memoryStream);
		// The snapshot is expected to have a "toolTipSettings" root element.
		System.Xml.XmlNode root = doc.SelectSingleNode("toolTipSettings");
		this._toolTipEditor.InputPanel.ToolTipSettings.Load(root);
		memoryStream.Dispose();
	}

	#endregion
}
#endregion
