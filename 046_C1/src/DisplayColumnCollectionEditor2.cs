/*
 * Gives display columns a collection editor with the add and remove buttons hidden. While
 * searching the form, it keeps the property grid and hooks the OK button. On OK it recalculates
 * the layout of the selected column's view and repaints its host.
 */
using System;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.GaldaTia;

internal class DisplayColumnCollectionEditor2 : System.ComponentModel.Design.CollectionEditor
{
	protected PropertyGrid PropertyBrowser = null;

	public DisplayColumnCollectionEditor2(Type type)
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

            // Matching goes by name on every control rather than only on buttons, so the same walk
            // also finds the OK button and the property grid.
            switch (ctl.Name)
            {
                case "removeButton":
                case "addButton":
                    ctl.Visible = false;
                    break;
                case "okButton":
                    ctl.Click += new EventHandler(this._OnOk);
                    break;
                case "propertyBrowser":
                    this.PropertyBrowser = (PropertyGrid)ctl;
                    break;
            }
		}
	}

	protected override CollectionForm CreateCollectionForm()
	{
        CollectionForm cf = base.CreateCollectionForm();
        RemoveAddButtons(cf.Controls);
        cf.Text = C1.Win.GaldaTia.Localization.DesignStrings.DisplayColumnCollectionEditor;
		return cf;
	}


    void _OnOk(object sender, EventArgs e)
    {
        // Only the column selected in the property grid when OK is pressed is relaid out, and only
        // if it belongs to a view.
        if (this.PropertyBrowser != null)
        {
            C1DisplayColumn col = this.PropertyBrowser.SelectedObject as C1DisplayColumn;
            if (col != null && col.GridView != null)
            {
                col.GridView.RecalculateLayout(false);
                col.GridView.InvalidateHost();
            }
        }
    }
}
