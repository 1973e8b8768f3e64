/*
 * Smart-tag action list for the grid at design time, holding the grid and its designer. Its task
 * methods switch the panel to another action list: they hide the panel, replace the designer's
 * ActionLists and show the panel again. The property helpers set grid properties through
 * TypeDescriptor property descriptors.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using C1.Win.GaldaTia;

internal class GridActionList : DesignerActionList
{
    protected GaldaTia grid;
    protected internal GridDesigner designer;

    /// <summary>
    /// Returns null when the object has no property of that name.
    /// </summary>
    internal PropertyDescriptor GetProperty(object o, string s) {
        return System.ComponentModel.TypeDescriptor.GetProperties(o)[s];
    }
    internal virtual void SetGridProperty(string o, object obj) {
        this.SetProperty(grid, o, obj);
    }
    internal void SetProperty(object o, string s, object item) {
        // Goes through the property descriptor instead of assigning the property directly.
        this.GetProperty(o, s).SetValue(o, item);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GridActionList"/> class.
    /// </summary>
    public GridActionList(GridDesigner actionService, GaldaTia c1)
        : base(c1)
    {
        designer = actionService;
        grid = c1;
        // Lets the panel be shown automatically when it is created.
        this.AutoShow = true;
    }

    public void EditColumns()
    {
        if (this.designer != null && this.grid != null)
        {
            this.designer.ShowDesigner();
        }
    }

    /// <summary>
    /// Shows properties for the display column
    /// gained focus.
    /// </summary>
    public void ColumnTasks()
    {
        this.designer.actionUIService.HideUI(this.grid);
        this.designer.ActionLists.Clear();
		// With no visible columns the panel is not shown again, leaving it hidden with an empty
		// ActionLists.
		if (grid.VisibleCols > 0)
		{
			// Uses the column at the grid's current Col in the focused split.
			C1DisplayColumn column = grid.FocusedSplit.DisplayColumns[grid.Col];
			this.designer.ActionLists.Add(new ColumnActionList(this.designer, this.grid, column));
			this.designer.actionUIService.ShowUI(this.grid);
		}
    }

    /// <summary>
    /// Shows properties for the grouping bar. 
    /// </summary>
    public void GroupByTasks()
    {
        this.designer.actionUIService.HideUI(this.grid);
        C1DisplayColumn column = grid.FocusedSplit.DisplayColumns[grid.Col];
        this.designer.ActionLists.Clear();
        this.designer.ActionLists.Add(new GroupByActionList(this.designer, this.grid));
        this.designer.actionUIService.ShowUI(this.grid);
    }

    /// <summary>
    /// Shows properties for the grid.
    /// </summary>
    public void GridTasks()
    {
        this.designer.actionUIService.HideUI(this.grid);
        this.designer.ActionLists.Clear();
        this.designer.ActionLists.Add(new GridActionList2(this.designer, this.grid));
        this.designer.actionUIService.ShowUI(this.grid);
    }        
}
