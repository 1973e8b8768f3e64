using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using C1.Win.GaldaTia;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms.Design.Behavior;


/// <summary>
/// Provides a glyph that visually represents a column or the group by area in the grid.
/// </summary>
internal class GridAdornerGlyph : Glyph, IDisposable
{
    private GaldaTia _c1Grid;
    private Split split;
    private bool groupAreaFocused;
    private BehaviorService _behaviorService;
    private IComponentChangeService _changeService;
    private ISelectionService _selectionService;
    private GridDesigner _actionService;
    private Adorner _adorner;
    /// <summary>
    /// -1 means no column is hovered.
    /// </summary>
    private int displayColumnIndex = -1;

    /// <summary>
    /// Creates a new instance of the Glyph class.
    /// </summary>
    public GridAdornerGlyph (BehaviorService behaviorService,
        IComponentChangeService changeService, ISelectionService selectionService,
        GridDesigner actionService, Adorner adorner) : base(null)
    {
        this._behaviorService = behaviorService;
        this._changeService = changeService;
        this._selectionService = selectionService;
        this._actionService = actionService;
        this._adorner = adorner;
        _c1Grid = _actionService.Component as GaldaTia;

        this._selectionService.SelectionChanged += new EventHandler(this.behaviorColumn_SelectionChanged);
        this._changeService.ComponentChanged += new ComponentChangedEventHandler(this.behaviorColumn_ComponentChanged);

        GridGlyphBehavior glyphBehavior = new GridGlyphBehavior(this);
        this.SetBehavior(glyphBehavior);
    }

    /// <summary>
    /// Releases all resources used by the Glyph.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
    }

    /// <summary>
    /// Releases the resources used by Glyph.
    /// </summary>
    /// <param name="disposing">
    /// A value that indicates whether this method was called by the
    /// Dispose method.
    /// </param>
    public virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (_selectionService != null)
                _selectionService.SelectionChanged -= new EventHandler(this.behaviorColumn_SelectionChanged);

            if (_changeService != null)
                _changeService.ComponentChanged -= new ComponentChangedEventHandler(this.behaviorColumn_ComponentChanged);
        }
    }
    /// <summary>
    /// Overrides Glyph.Bounds.
    /// </summary>
    public override Rectangle Bounds
    {
        get
        {
            // Empty bounds keep the glyph from claiming an area; hit testing is done in GetHitTest
            // instead.
            return Rectangle.Empty;
        }
    }

    /// <summary>
    /// Gets or sets the index of the display column under the mouse cursor.
    /// </summary>
    public int HoverColumnIndex
    {
        get
        {
            // Columns can be removed while an index is stored, so an out-of-range index is reset
            // to -1 on read.
            if (HoverSplit != null &&
                this.displayColumnIndex >= HoverSplit.DisplayColumns.Count)
                this.displayColumnIndex = -1;
            return displayColumnIndex;
        }
        set
        {
            // Setters invalidate the adorner only on a real change, so repeated mouse moves over
            // the same column do not repaint.
            if (this.displayColumnIndex != value)
            {
                this.displayColumnIndex = value;
                _behaviorService.Invalidate();
            }
        }
    }

    /// <summary>
    /// Gets or sets the split under the mouse cursor.
    /// </summary>
    public Split HoverSplit
    {
        get
        {
            return split;
        }
        set
        {
            if (HoverSplit != value)
            {
                split = value;
                _behaviorService.Invalidate();
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the group by area of the grid is under the mouse cursor.
    /// </summary>
    public bool GroupByHovered
    {
        get
        {
            return groupAreaFocused;
        }
        set
        {
            if (groupAreaFocused != value)
            {
                groupAreaFocused = value;
                _behaviorService.Invalidate();
            }
        }
    }

    /// <summary>
    /// Gets the bounds of a value representing the
    /// grid column at the specified location.
    /// </summary>
    private Rectangle GetColRect(Point pt)
    {
        // Coordinates go adorner window to screen to grid client and back, because the grid and
        // the adorner window use different origins.
        pt = _behaviorService.AdornerWindowPointToScreen(pt);
        pt = _c1Grid.PointToClient(pt);

        Rectangle rect = _c1Grid.GetCellBounds(pt);

        rect = _c1Grid.RectangleToScreen(rect);
        rect.Location = _behaviorService.ScreenToAdornerWindow(rect.Location);

        return rect;
    }

    /// <summary>
    /// Gets the bounds of the group by area in adorner window coordinates.
    /// </summary>
    private Rectangle GetGroupByRect()
    {
        Rectangle rect = _c1Grid.GetGroupByRect();

        if (!rect.IsEmpty)
        {
            rect = _c1Grid.RectangleToScreen(rect);
            rect.Location = _behaviorService.ScreenToAdornerWindow(rect.Location);
        }
        return rect;
    }

    /// <summary>
    /// Gets the display column at the specified position in a split.
    /// </summary>
    private int GetColumnPointIndex(Split split, Point pt)
    {
        return split.GetColumnAtPoint(pt);
    }

    /// <summary>
    /// Gets the bounds of the display column at the specified index in a split.
    /// </summary>
    private Rectangle GetColRect(Split split, int index)
    {
        return _c1Grid.GetRowBounds(split, index);
    }

    /// <summary>
    /// Determines the column or group by area at the specified mouse location.
    /// Called from the glyph behavior to set the displayed focus rectangle in the grid.
    /// </summary>
    /// <param name="mouseButton">
    /// The currently pressed mouse button.
    /// </param>
    /// <param name="mousePosition">
    /// The position of the mouse cursor in the adorner window.
    /// </param>
    public void UpdateHover(MouseButtons mouseButton, Point mousePosition)
    {
        // Highlighting applies only while the grid is the primary selection; otherwise all hover
        // state is cleared.
        if (_selectionService.PrimarySelection != _c1Grid)
        {
            this.HoverColumnIndex = -1;
            this.HoverSplit = null;
            this.GroupByHovered = false;
            return;
        }

        // Hover is updated only while no button is held, so a drag keeps the last hover target.
        if (mouseButton == MouseButtons.None)
        {
            Point pos = _behaviorService.AdornerWindowPointToScreen(mousePosition);
            pos = _c1Grid.PointToClient(pos);

            int s = _c1Grid.SplitContaining(pos.X, pos.Y);
            // A point outside every split can still fall inside the group-by area.
            if (s < 0)
            {
                this.HoverSplit = null;
                this.HoverColumnIndex = -1;
                if (_c1Grid.GroupByRectangle.Contains(pos))
                {
                    this.GroupByHovered = true;
                }
                else
                    this.GroupByHovered = false;
                return;
            }

            this.GroupByHovered = false;

            this.HoverSplit = _c1Grid.Splits[s];
            this.HoverColumnIndex = this.GetColumnPointIndex(this.HoverSplit, pos);
        }
    }

    /// <summary>
    /// Reinitializes the internal state variables of the glyph.
    /// </summary>
    public void ResetHover()
    {
        this.HoverColumnIndex = -1;
        this.HoverSplit = null;
        this.GroupByHovered = false;
    }

    /// <summary>
    /// Detemines the behavior of the glyph when the mouse button 
    /// is pushed on a column or the group by area. Called from the glyph behavior.
    /// </summary>
    /// <param name="mouseButton">
    /// The currently pressed mouse button.
    /// </param>
    /// <param name="mousePosition">
    /// The position of the mouse cursor in the adorner window.
    /// </param>
    public void HandleMouseDown(MouseButtons mouseButton, Point mousePosition)
    {
        if (mouseButton == MouseButtons.Left)
        {
            DesignerActionUIService uiSvc = _actionService.actionUIService;
            // Priority is group-by area, then column, then the grid itself; each swaps the
            // designer's action list and reshows the panel.
            if (this.GroupByHovered) 
            {//SortBar
                uiSvc.HideUI(_c1Grid);
                _actionService.ActionLists.Clear();
                _actionService.ActionLists.Add(new GroupByActionList(_actionService, _c1Grid));
                uiSvc.ShowUI(_c1Grid);
                return;
            }
            if (this.HoverColumnIndex > -1) //Column
            {
                uiSvc.HideUI(_c1Grid);
                C1DisplayColumn col = HoverSplit.DisplayColumns[HoverColumnIndex];
                _actionService.ActionLists.Clear();
                _actionService.ActionLists.Add(new ColumnActionList(_actionService, _c1Grid, col));
                uiSvc.ShowUI(_c1Grid);
                return;
            }

            if (this.HoverSplit != null)
            {//Grid
                uiSvc.HideUI(_c1Grid);
                _actionService.ActionLists.Clear();
                _actionService.ActionLists.Add(new GridActionList2(_actionService, _c1Grid));
                uiSvc.ShowUI(_c1Grid);
                return;
            }
        }
    }

    /// <summary>
    /// Custom paint routine for the glyph to display the header focus highlight region.
    /// </summary>
    public override void Paint(PaintEventArgs pe)
    {
        Rectangle rect = Rectangle.Empty;
        if (this.GroupByHovered)
        {
            rect = _c1Grid.GroupByRectangle;
        }
        else if (this.HoverColumnIndex > -1 && this.HoverSplit != null)
            rect = this.GetColRect(HoverSplit, this.HoverColumnIndex);

        if (!rect.IsEmpty)
        {
            rect = _c1Grid.RectangleToScreen(rect);
            rect.Location = _behaviorService.ScreenToAdornerWindow(rect.Location);
            // The outer rectangle is filled with a 60-alpha tint, then a 2-pixel border is drawn
            // by excluding the inner area from the clip and filling again.
            rect.Inflate(1, 1);
            using (Brush lightHighlight = new
                SolidBrush(Color.FromArgb(60, VisualStyleInformation.ControlHighlightHot)))
            {
                pe.Graphics.FillRectangle(lightHighlight, rect);
            }

            using (Brush highlight = new
                SolidBrush(VisualStyleInformation.ControlHighlightHot))
            {
                rect.Inflate(-2, -2);
                pe.Graphics.ExcludeClip(rect);
                rect.Inflate(2, 2);
                pe.Graphics.FillRectangle(highlight, rect);
            }
        }
    }

    /// <summary>
    /// Gets the cursor for the current mouse position in the grid.
    /// </summary>
    /// <param name="p">
    /// The position of the mouse cursor in the adorner window.
    /// </param>
    public override Cursor GetHitTest(Point p)
    {
        if (_selectionService.PrimarySelection != _c1Grid)
            return null;

        if (Control.MouseButtons == MouseButtons.None)
        {
            // The hand cursor shows over the group-by area or a grid cell rectangle, and only
            // while no mouse button is pressed.
            if (GetGroupByRect().Contains(p) || GetColRect(p).Contains(p))
            {
                return Cursors.Hand;
            }
        }
        return null;
    }

    private void behaviorColumn_SelectionChanged(object sender, EventArgs e)
    {
        _adorner.Enabled = (_selectionService.PrimarySelection == _c1Grid);
    }

    private void behaviorColumn_ComponentChanged(object sender, ComponentChangedEventArgs e)
    {
        if (e.Component == _c1Grid && e.Member != null)
        {
            string memberName = e.Member.Name;
            // Only geometry changes invalidate the adorner, since they move the highlight
            // rectangles.
            if (memberName == "Size" || memberName == "Height" || memberName == "Width" || memberName == "Location")
                _adorner.Invalidate();
        }
    }
}

/// <summary>
/// Forwards mouse events from the behavior service to the glyph, then lets base handling continue.
/// </summary>
internal class GridGlyphBehavior : Behavior
{
    GridAdornerGlyph column;
    internal GridGlyphBehavior(GridAdornerGlyph column)
    {
        this.column = column;
    }

    /// <summary>
    /// Ouverriden OnMouseLeave operation.
    /// </summary>
    public override bool OnMouseLeave(Glyph g)
    {
        this.column.ResetHover();
        return base.OnMouseLeave(g);
    }

    /// <summary>
    /// Ouverriden OnMouseMove operation.
    /// </summary>
    public override bool OnMouseMove(Glyph g, MouseButtons button, Point mouseLoc)
    {
        this.column.UpdateHover(button, mouseLoc);
        return base.OnMouseMove(g, button, mouseLoc);
    }

    /// <summary>
    /// Ouverriden OnMouseDown operation.
    /// </summary>
    public override bool OnMouseDown(Glyph g, MouseButtons button, Point mouseLoc)
    {
        this.column.HandleMouseDown(button, mouseLoc);
        return base.OnMouseDown(g, button, mouseLoc);
    }        
}
