/*
 * Provides a bare editor service and type-descriptor context for running UI type editors outside a
 * property grid. Requests for IWindowsFormsEditorService return this object, and any other service
 * request returns null. Dialogs open modally over the owner form. Drop-down requests are ignored,
 * and component changes are never vetoed.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

internal class DropDownEditorContext : IWindowsFormsEditorService, IServiceProvider, ITypeDescriptorContext
{
	Form owner;
	public DropDownEditorContext(Form form)
	{
		owner = form;
	}

	#region IServiceProvider	Members

	public object GetService(Type serviceType)
	{
		if(serviceType == typeof(IWindowsFormsEditorService))
			return this;
		return null;
	}

	#endregion
	
	#region IWindowsFormsEditorService	Members

	public DialogResult ShowDialog(Form dialog)
	{
		// The owner form passed to the constructor becomes the parent of the modal dialog.
		return dialog.ShowDialog(owner);
	}


	public void CloseDropDown() {}

	public void DropDownControl(Control control) {}

	
	#endregion

	#region ITypeDescriptorContext	Members

	public IContainer Container
	{
		get
		{
			return null;
		}
	}

	public object Instance
	{
		get
		{
			return null;
		}
	}

	public PropertyDescriptor PropertyDescriptor
	{
		get
		{
			return null;
		}
	}

	public void OnComponentChanged()
	{}

	public bool OnComponentChanging()
	{
		return true;
	}


	#endregion
}
