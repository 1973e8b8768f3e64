/*
 * Extends the designer's collection dialog for data columns so that edits are reported back to the
 * grid. Creating the form hooks the OK button and captures the property browser. When a removal
 * check sees a column, that column's frame is remembered. Pressing OK then marks that frame's
 * layout as modified and tells the selected column it changed. Deleting a column also takes it out
 * of its frame's column list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel.Design;
using C1.Win.CybeLor;

internal class DataColumnCollectionEditor : CollectionEditor
{
    protected PropertyGrid propertyBrowser;
    private C1.Win.CybeLor.ListBase.Frame frame;
    private bool ignore = false;

    public DataColumnCollectionEditor(Type type) : base (type)
    {
    }

    protected override bool CanRemoveInstance(object o)
    {
        ignore = true;
        C1DataColumn column = o as C1DataColumn;
        if (column != null)
        {
            // Remembered for the OK handler; if no removal check has seen a column, it stays null
            // and the layout state is left unchanged.
            frame = column.frame;
        }
        return true;
    }

    protected override CollectionForm CreateCollectionForm()
    {
        CollectionForm ret = base.CreateCollectionForm();

        // All controls are scanned, including those nested inside panels.
        foreach (Control control in AllControls(ret))
        {
            switch (control.Name)
            {
                case "okButton":
                    control.Click += new EventHandler(Grd_ColEditors_OkClicked);
                    break;
                case "propertyBrowser":
                    propertyBrowser = (PropertyGrid)control;
                    break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Returns every descendant depth-first, each child followed by its own descendants, so a panel
    /// holding two buttons yields panel, button, button.
    /// </summary>
    private static List<Control> AllControls(Control parent)
    {
        List<Control> list = new List<Control>();
        foreach (Control child in parent.Controls)
        {
            list.Add(child);
            list.AddRange(AllControls(child));
        }
        return list;
    }
    private void Grd_ColEditors_OkClicked(object sender, System.EventArgs e)
    {
        ignore = true;
        if (ignore && frame != null)
        {
            frame.LayoutState = LayoutEnum.Modified;
        }

        // Throws if the property browser was not found among the form's controls.
        object instance = propertyBrowser.SelectedObject;
        if (instance is C1DataColumn)
        {
            ((C1DataColumn)instance).OnColumnChanged();
        }
    }
    protected override object CreateInstance(System.Type type)
    {
        object ret = base.CreateInstance(type);
        ignore = true;
        return ret;
    }
    protected override void DestroyInstance(object inst)
    {
        C1DataColumn column = inst as C1DataColumn;
        // The frame is read before the base call; an ArgumentException from that call is swallowed
        // so the column is still removed from the frame.
        C1.Win.CybeLor.ListBase.Frame frame = column.frame;

        try
        {
            base.DestroyInstance(inst);
        }
        catch (ArgumentException)
        {
        }

        frame.Columns.Remove(column);
    }
}
