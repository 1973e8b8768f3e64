using System;
using System.Data;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.GaldaTia;

internal class ColumnCollectionEditor : System.ComponentModel.Design.CollectionEditor
{
	C1.Win.GaldaTia.BaseGrid.Frame _frame;
	bool _bNewInstance;

	public ColumnCollectionEditor(Type type)
		: base(type)
	{
	}

	// we need this event to know if a column is going to be removed
	protected override bool CanRemoveInstance(object value)
	{
		_bNewInstance = true;
		C1DataColumn col = value as C1DataColumn;
		if(col != null)
			_frame = col.frame;
		return true;
	}

	protected override CollectionForm CreateCollectionForm()
	{
		CollectionForm cf = base.CreateCollectionForm();
		cf.Text = C1.Win.GaldaTia.Localization.DesignStrings.DataColumnCollectionEditor;
		foreach(Control c in cf.Controls)
		{
			if(c.Name == "okButton")
				c.Click += new EventHandler(this.OnOkClick);
			else if(c.Name == "propertyBrowser")
				PropertyBrowser = (PropertyGrid)c;
		}
		return cf;
	}

	/// <summary>
	/// PropertyBrowser is set only when a control named propertyBrowser is among the form's
	/// top-level controls; if it is not, this line throws.
	/// </summary>
	protected void OnOkClick(object sender, EventArgs e)
	{
		if(_bNewInstance && _frame != null)
		{
			_frame.columnLayoutState = LayoutEnum.Modified;
		}	

		object val = this.PropertyBrowser.SelectedObject;

		// TF197186 - check that the property specified is the DataColumn that was just added and 
		// not some other control on the designer
		if ((val is C1DataColumn))
		{
			((C1DataColumn)val).OnColumnChanged();
		}

	}

	protected PropertyGrid PropertyBrowser;

	// called to create the required data column
	protected override object CreateInstance(Type itemType)
	{
		object oItem = base.CreateInstance(itemType);
		_bNewInstance = true;
		return oItem;
	}

	// called when a data column is removed
	protected override void DestroyInstance(object instance)
	{
		C1DataColumn oDataCol = instance as C1DataColumn;
		C1.Win.GaldaTia.BaseGrid.Frame frame = oDataCol.frame;

		try
		{
			// this is very strange...
			// TF197186: for some reason sometimes the grid is passing a wrong column 
			base.DestroyInstance(instance);
		}
		catch(ArgumentException)
		{
		}

		frame.viewManager.RemoveColumnFromAll(oDataCol);
	}
}

/// <summary>
/// DataColumn collection editor specialized for GaldaTia; hides 
/// the Add button and the help button.
/// </summary>
internal class GroupedColumnCollectionEditor : ColumnCollectionEditor
{
	public GroupedColumnCollectionEditor(Type type)
		: base(type)
	{
	}

	private void RemoveAddButtons(Control.ControlCollection controls)
	{
		for (int i = 0; i < controls.Count; i++)
		{
			Control ctl = controls[i];
			
			if (ctl.Controls.Count > 0) 
			{
				RemoveAddButtons(ctl.Controls);
			}

			if (ctl is IButtonControl)
			{
				switch(ctl.Name)
				{
					case "addButton":
						ctl.Visible = false;
						break;
					case "helpButton":
						ctl.Visible = false;
						break;
				}
			}
		}
	}

	protected override CollectionForm CreateCollectionForm()
	{
		CollectionForm cf = base.CreateCollectionForm();
		RemoveAddButtons(cf.Controls);
		return cf;
	}

	/// <summary>
	/// Removing a column here ungroups it and clears its sort instead of deleting it. The frame
	/// must be a GaldaTia, or the cast throws.
	/// </summary>
	protected override void DestroyInstance(object instance)
	{
		C1DataColumn col = instance as C1DataColumn;
		C1.Win.GaldaTia.BaseGrid.Frame frame = col.frame;

		frame.viewManager.SetColumnSortState(col, false);
		col.sortDirection = C1.Win.GaldaTia.SortDirEnum.None;
		((C1.Win.GaldaTia.GaldaTia)frame).ReapplySorts();
	}
}
