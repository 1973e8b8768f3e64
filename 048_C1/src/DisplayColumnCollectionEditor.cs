/*
 * Adapts the designer's collection dialog for display columns. The add and remove buttons are
 * hidden, and the up and down buttons are enabled only when GetItems returns a non-empty array.
 * Pressing OK makes the selected column's owning view recalculate its layout and repaint its host.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using C1.Win.CybeLor;

internal class DisplayColumnCollectionEditor : CollectionEditor
{
	protected PropertyGrid propertyBrowser;

	public DisplayColumnCollectionEditor(Type type) : base (type)
	{
	}

	private void SetupControls(Control c, object[] items)
	{
		foreach (Control control in c.Controls)
		{
			IButtonControl bt = control as IButtonControl;

			// Property grids also pass this test so that the property browser is captured; other
			// non-button controls are searched recursively.
			if (bt != null || control is PropertyGrid)
			{
				switch (control.Name)
				{
					case "removeButton":
					case "addButton":
						control.Visible = false;
						break;

					case "okButton":
						control.Click += new EventHandler(OkButtonClicked);
						break;

					case "upButton":
					case "downButton":
						control.Enabled = items.Length != 0;
						break;

					case "propertyBrowser":
						propertyBrowser = (PropertyGrid)control;
						break;
				}
				continue;
			}

			SetupControls(control, items);
		}
	}

	protected override CollectionForm CreateCollectionForm()
	{
		CollectionForm form = base.CreateCollectionForm();
		object[] items = GetItems(null);

		SetupControls(form, items);

		return form;
	}

	private void OkButtonClicked(object sender, EventArgs e)
	{
		if (propertyBrowser != null)
		{
			C1DisplayColumn column = propertyBrowser.SelectedObject as C1DisplayColumn;

			if (column != null && column.OwnerView != null)
			{
				column.OwnerView.RecalculateLayout();
				column.OwnerView.InvalidateHost();
			}
		}
	}
}
