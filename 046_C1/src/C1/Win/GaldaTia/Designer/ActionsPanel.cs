using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

using C1.Win.GaldaTia;
using C1.Win.GaldaTia.Design;
using C1.Win.GaldaTia.Designer;

#if !GRIDEXTENSION_2_0
using C1.Win.GaldaTia.Localization;
#endif

#region GridActionList2

internal class GridActionList2 : GridActionList
{
    public GridActionList2(GridDesigner designer, GaldaTia grid)
        : base(designer, grid)
    {
    }

    public VisualStyle VisualStyle
    {
        get { return (VisualStyle)TypeDescriptor.GetProperties(Component)["VisualStyle"].GetValue(Component); }
        set { TypeDescriptor.GetProperties(Component)["VisualStyle"].SetValue(Component, value); }
    }

    public bool AllowAddNew
    {
        get { return grid.AllowAddNew; }
        set { SetGridProperty("AllowAddNew", value); }
    }

    public bool AllowUpdate
    {
        get { return grid.AllowUpdate; }
        set { SetGridProperty("AllowUpdate", value); }
    }

    public bool AllowDelete
    {
        get { return grid.AllowDelete; }
        set { SetGridProperty("AllowDelete", value); }
    }

    public bool FilterBar
    {
        get { return grid.FilterBar; }
        set { SetGridProperty("FilterBar", value); }
    }

    public bool AlternatingRows
    {
        get { return grid.AlternatingRows; }
        set { SetGridProperty("AlternatingRows", value); }
    }

    public DataViewEnum DataView
    {
        get { return grid.DataView; }
        set
        {
            bool needRefillActions = false;
            if (value != grid.DataView)
            {
                if (grid.DataView == DataViewEnum.MultipleLinesFixed)
                    needRefillActions = true;
                if (value == DataViewEnum.MultipleLinesFixed)
                    needRefillActions = true;

                SetGridProperty("DataView", value);
                if (needRefillActions)
                    RefillActions();
            }
        }
    }
    public int LinesPerRow
    {
        get { return grid.LinesPerRow; }
        set { SetGridProperty("LinesPerRow", value); }
    }

    [AttributeProvider(typeof(IListSource))]
    public object DataSource
    {
        get { return grid.DataSource; }
        set 
        {
            SetGridProperty("DataSource", value);
            RefillActions();
        }
    }

    public string Caption
    {
        get { return grid.Caption; }
        set { SetGridProperty("Caption", value); }
    }

    public FlatModeEnum FlatStyle
    {
        get { return grid.FlatStyle; }
        set { SetGridProperty("FlatStyle", value); }
    }

    public void ShowAboutBox()
    {
        C1.Util.Licensing.ProviderInfo.ShowAboutBox(grid);
    }

    public override DesignerActionItemCollection GetSortedActionItems()
    {
        DesignerActionItemCollection items = new DesignerActionItemCollection();
        items.Add(new DesignerActionPropertyItem("DataSource", DesignStrings.ChooseDataSource, "Data"));
        items.Add(new DesignerActionPropertyItem("DataView", DesignStrings.DataLayout, "Layout"));
        if (grid.DataView == DataViewEnum.MultipleLinesFixed)
            items.Add(new DesignerActionPropertyItem("LinesPerRow", DesignStrings.LinesPerRow, "Layout"));
        items.Add(new DesignerActionPropertyItem("VisualStyle", DesignStrings.VisualStyle, "Design"));
        items.Add(new DesignerActionPropertyItem("Caption", DesignStrings.Caption, "Presentation"));
        items.Add(new DesignerActionPropertyItem("FlatStyle", DesignStrings.Appearance, "Presentation"));
        items.Add(new DesignerActionPropertyItem("AllowAddNew", DesignStrings.EnableAdding, "Enable"));
        items.Add(new DesignerActionPropertyItem("AllowUpdate", DesignStrings.EnableEditing, "Enable"));
        items.Add(new DesignerActionPropertyItem("AllowDelete", DesignStrings.EnableDeleting, "Enable"));
        items.Add(new DesignerActionPropertyItem("FilterBar", DesignStrings.EnableFilterBar, "Enable"));
        items.Add(new DesignerActionPropertyItem("AlternatingRows", DesignStrings.EnableAlternatingRows, "Enable"));
        if (grid.VisibleCols > 0)
            items.Add(new DesignerActionMethodItem(this, "ColumnTasks", DesignStrings.ColumnTasks, "DesignTask"));
        if (grid.DataView == DataViewEnum.GroupBy)
            items.Add(new DesignerActionMethodItem(this, "GroupByTasks", DesignStrings.GroupByTasks, "DesignTask"));
        items.Add(new DesignerActionMethodItem(this, "EditColumns", DesignStrings.Designer, "Designer"));
        items.Add(new DesignerActionMethodItem(this, "ShowAboutBox", DesignStrings.AboutTrueDBGrid, "About", true));
        return items;
    }

    private void RefillActions()
    {
        designer.actionUIService.HideUI(grid);
        designer.ActionLists.Clear();
        designer.ActionLists.Add(new GridActionList2(designer, grid));
        designer.actionUIService.ShowUI(grid);
    }
}

#endregion

#region GroupByActionList

internal class GroupByActionList : GridActionList
{
    public GroupByActionList(GridDesigner designer, GaldaTia grid)
        : base(designer, grid)
    {
    }

    public void GroupByStyle()
    {
        StyleEditorForm dlg = new StyleEditorForm(grid.GroupStyle);
        dlg.Text = DesignStrings.GroupByStyle;
        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            grid.GroupStyle.ApplyAttributes(dlg.Style, dlg.Style.GetStore().Flags);
            designer.NotifyGridChanged();
            grid.Invalidate();
        }
        dlg.Dispose();
    }

    public string GroupByCaption
    {
        get { return grid.GroupByCaption; }
        set { SetGridProperty("GroupByCaption", value); }
    }

    public bool GroupAreaVisible
    {
        get { return grid.GroupByAreaVisible; }
        set { SetGridProperty("GroupByAreaVisible", value); }
    }

    public override DesignerActionItemCollection GetSortedActionItems()
    {
        DesignerActionItemCollection items = new DesignerActionItemCollection();
        items.Add(new DesignerActionHeaderItem(DesignStrings.GroupByTasks));
        items.Add(new DesignerActionPropertyItem("GroupByCaption", DesignStrings.GroupCaption, "Group"));
        items.Add(new DesignerActionPropertyItem("GroupAreaVisible", DesignStrings.GroupAreaVisible, "Visible"));
        items.Add(new DesignerActionMethodItem(this, "GroupByStyle", DesignStrings.GroupStyle, "Style"));
        if (grid.VisibleCols > 0)
            items.Add(new DesignerActionMethodItem(this, "ColumnTasks", DesignStrings.ColumnTasks, "DesignTask"));
        items.Add(new DesignerActionMethodItem(this, "GridTasks", DesignStrings.TrueDBGridTasks, "DesignTask"));
        return items;
    }
}

#endregion

namespace C1.Win.GaldaTia.Designer
{
	#region SelectColumnActionUITypeEditor

    public class SelectColumnActionUITypeEditor : UITypeEditor
    {
        public SelectColumnActionUITypeEditor()
        {
        }

        private System.Windows.Forms.Design.IWindowsFormsEditorService edSvc;

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.DropDown;
            return base.GetEditStyle(context);
        }

        public void OnListBoxClick(object sender, EventArgs e)
        {
            edSvc.CloseDropDown();
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null && provider != null)
            {
                C1DisplayColumn dc = value as C1DisplayColumn;
                edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

                if (edSvc != null)
                {
                    System.Windows.Forms.ListBox lb = new System.Windows.Forms.ListBox();
                    lb.IntegralHeight = false;
                    lb.Click += new EventHandler(OnListBoxClick);
                    lb.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    lb.Dock = System.Windows.Forms.DockStyle.Fill;
                    int index = -1;
                    BaseGrid.View vw = dc.GridView;
                    int viewCountMax = vw.DisplayColumns2.Count;
                    for (int i = 0; i < viewCountMax; i++)
                    {
                        lb.Items.Add(vw.DisplayColumns2[i].ToString());
                        if ((object)vw.DisplayColumns2[i] == (object)dc)
                            index = i;
                    }
                    if (index > -1)
                        lb.SelectedIndex = index;

                    edSvc.DropDownControl(lb);

                    if (lb.SelectedItem == null)
                        return value;

                    return vw.DisplayColumns2[lb.SelectedIndex];
                }
            }

            return value;
        }
    }

    #endregion
}

#region ColumnActionList

internal class ColumnActionList : GridActionList
{
    protected C1DisplayColumn DisplayColumn;

    public ColumnActionList(GridDesigner designer, GaldaTia grid, C1DisplayColumn col)
        : base(designer, grid)
    {
        DisplayColumn = col;
    }

    [AttributeProvider(typeof(IListSource))]
    public object DataSource
    {
        get { return grid.DataSource; }
        set { SetGridProperty("DataSource", value); }
    }

    [Editor(typeof(SelectColumnActionUITypeEditor), typeof(UITypeEditor))]
    public C1DisplayColumn SelectedColumn
    {
        get { return DisplayColumn; }
        set
        {
            if ((object)DisplayColumn != (object)value)
            {
                DisplayColumn = value;
                designer.actionUIService.ShowUI(grid);
            }
        }
    }

    public string Caption
    {
        get { return DisplayColumn.DataColumn.Caption; }
        set
        {
            GetProperty(DisplayColumn.DataColumn, "Caption").SetValue(DisplayColumn.DataColumn, value);
            designer.NotifyGridChanged();
        }
    }

    [Editor("System.Windows.Forms.Design.DataMemberFieldEditor,System.Design", typeof(UITypeEditor))]
    public string DataField
    {
        get { return DisplayColumn.DataColumn.DataField; }
        set
        {
            GetProperty(DisplayColumn.DataColumn, "DataField").SetValue(DisplayColumn.DataColumn, value);
            designer.NotifyGridChanged();
        }
    }

    public void HeadingStyle()
    {
        StyleEditorForm dlg = new StyleEditorForm(DisplayColumn.HeadingStyle);
        dlg.Text = DesignStrings.CaptionStyle + "(" + DisplayColumn.ToString() + ")";
        Style style = dlg.Style;
        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            DisplayColumn.HeadingStyle.ApplyAttributes(dlg.Style, dlg.Style.GetStore().Flags);
            designer.NotifyGridChanged();
            grid.Invalidate();
        }
        dlg.Dispose();
    }

    public void ColumnStyle()
    {
        StyleEditorForm dlg = new StyleEditorForm(DisplayColumn.Style);
        dlg.Text = DesignStrings.ColumnStyle + "(" + DisplayColumn.ToString() + ")";
        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            DisplayColumn.Style.ApplyAttributes(dlg.Style, dlg.Style.GetStore().Flags);
            designer.NotifyGridChanged();
            grid.Invalidate();
        }
        dlg.Dispose();
    }

    [Editor(typeof(C1.Design.C1InputMaskUITypeEditor), typeof(UITypeEditor))]
    public string InputMask
    {
        get { return DisplayColumn.DataColumn.EditMask; }
        set
        {
            GetProperty(DisplayColumn.DataColumn, "EditMask").SetValue(DisplayColumn.DataColumn, value);
            designer.NotifyGridChanged();
        }
    }

    public AggregateEnum Aggregate
    {
        get { return DisplayColumn.DataColumn.Aggregate; }
        set
        {
            GetProperty(DisplayColumn.DataColumn, "Aggregate").SetValue(DisplayColumn.DataColumn, value);
            designer.NotifyGridChanged();
        }
    }

    public void ValueItems()
    {
        C1.Win.GaldaTia.Design.UIEditors.ValueItemsForm frm = new C1.Win.GaldaTia.Design.UIEditors.ValueItemsForm();
        frm.SetObjectValues(DisplayColumn.DataColumn.ValueItems);
        frm.Text = DesignStrings.ValueItems + " (" + DisplayColumn.ToString() + ")";
        if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            frm.GetObjectValues(DisplayColumn.DataColumn.ValueItems);
            designer.NotifyGridChanged();
        }
    }

    public bool Visible
    {
        get { return DisplayColumn.Visible; }
        set
        {
            GetProperty(DisplayColumn, "Visible").SetValue(DisplayColumn, value);
            designer.NotifyGridChanged();
        }
    }

    public bool KeepVisible
    {
        get { return DisplayColumn.DataColumn.GroupInfo.ColumnVisible; }
        set
        {
            GetProperty(DisplayColumn.DataColumn.GroupInfo, "ColumnVisible").SetValue(DisplayColumn.DataColumn.GroupInfo, value);
            designer.NotifyGridChanged();
        }
    }

    public bool EnableDateTimePicker
    {
        get { return DisplayColumn.DataColumn.EnableDateTimeEditor; }
        set
        {
            GetProperty(DisplayColumn.DataColumn, "EnableDateTimeEditor").SetValue(DisplayColumn.DataColumn, value);
            designer.NotifyGridChanged();
        }
    }

    public override DesignerActionItemCollection GetSortedActionItems()
    {
        DesignerActionItemCollection items = new DesignerActionItemCollection();
        items.Add(new DesignerActionHeaderItem(DesignStrings.ColumnTasks));
        items.Add(new DesignerActionPropertyItem("SelectedColumn", DesignStrings.SelectColumn, "Caption"));
        items.Add(new DesignerActionPropertyItem("Caption", DesignStrings.ColumnCaption, "Caption"));
        items.Add(new DesignerActionPropertyItem("DataField", DesignStrings.DataField, "Caption"));
        items.Add(new DesignerActionPropertyItem("InputMask", DesignStrings.InputMask, "Input"));
        items.Add(new DesignerActionPropertyItem("Aggregate", DesignStrings.Aggregate, "Input"));
        items.Add(new DesignerActionPropertyItem("Visible", DesignStrings.Visible, "Visible"));
        items.Add(new DesignerActionPropertyItem("KeepVisible", DesignStrings.VisibleWhenGrouped, "Visible"));
        items.Add(new DesignerActionPropertyItem("EnableDateTimePicker", DesignStrings.EditUsingDateTimePicker, "Visible"));
        items.Add(new DesignerActionMethodItem(this, "HeadingStyle", DesignStrings.CaptionStyle, "Style"));
        items.Add(new DesignerActionMethodItem(this, "ColumnStyle", DesignStrings.ColumnStyle, "Style"));
        items.Add(new DesignerActionMethodItem(this, "ValueItems", DesignStrings.ValueItems, "Style"));
        if (grid.DataView == DataViewEnum.GroupBy)
            items.Add(new DesignerActionMethodItem(this, "GroupByTasks", DesignStrings.GroupByTasks, "DesignTask"));
        items.Add(new DesignerActionMethodItem(this, "GridTasks", DesignStrings.TrueDBGridTasks, "DesignTask"));
        return items;
    }
}

#endregion
