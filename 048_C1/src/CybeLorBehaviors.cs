/*
 * Provides designer adorners for the CybeLor control: a glyph over a view's header band outlines
 * the column under the mouse and, on a left click, swaps the designer's smart-tag action list.
 * ListGlyph keeps its bounds and its adorner's enabled state in step with selection and with
 * layout-related property changes, and ViewGlyph supplies the bounds. SplitBehavior turns each
 * mouse position into a split and column. It stores the hover rectangle, the hit column and the
 * hit kind that Paint and OnMouseDown read later. Hover tracking and click handling are skipped
 * while DataView is MultipleLines.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using C1.Win.CybeLor;

/// <summary>
/// Base for adorner glyphs drawn over a CybeLor in the designer; it listens to selection and
/// component changes so its bounds and adorner state follow the control, and must be disposed to
/// unhook those events.
/// </summary>
internal abstract class ListGlyph : Glyph, IDisposable
{
    protected internal bool Disposed;
    /// <summary>
    /// Held in adorner-window coordinates and recomputed by UpdateBounds.
    /// </summary>
    protected Rectangle GlyphBounds;
    /// <summary>
    /// Area where GetHitTest reports the hand cursor; ViewGlyph sets it equal to GlyphBounds.
    /// </summary>
    protected Rectangle HitArea;
    protected Cursor HandCursor = Cursors.Hand;

    protected BehaviorService behaviorService;
    protected IComponentChangeService changeService;
    protected ISelectionService selectionService;
    protected IDesigner designer;
    protected Adorner adorner;
    protected CybeLor listControl;

    /// <summary>
    /// Subclasses convert their region into adorner-window coordinates and set GlyphBounds and
    /// HitArea.
    /// </summary>
    protected abstract void UpdateBounds();

    public ListGlyph(BehaviorService bhService, IComponentChangeService compChangeSvc, 
        ISelectionService selectSvc, IDesigner comp, Adorner adorner, SplitBehavior b)
        : base(b)
    {
        this.behaviorService = bhService;
        this.changeService = compChangeSvc;
        this.selectionService = selectSvc;
        this.designer = comp;
        this.adorner = adorner;
        // Stays null if the designer's component is not a CybeLor; Paint and UpdateBounds then
        // throw.
        listControl = designer.Component as CybeLor;

        selectionService.SelectionChanged += new EventHandler(this.OnSelChanged);
        changeService.ComponentChanged += new ComponentChangedEventHandler(this.OnCompChanged);
    }

    public void Dispose()
    {
        Dispose(true);
    }

    /// <summary>
    /// The Disposed flag makes repeat calls harmless; removing a new delegate with the same target
    /// and method unhooks the original handler.
    /// </summary>
    public virtual void Dispose(bool disposing)
    {
        if (!Disposed)
        {
            if (disposing)
            {
                if (selectionService != null)
                {
                    selectionService.SelectionChanged -= new EventHandler(this.OnSelChanged);
                }

                if (changeService != null)
                {
                    changeService.ComponentChanged -= new ComponentChangedEventHandler(this.OnCompChanged);
                }
            }
            Disposed = true;
        }
    }

    public override Rectangle Bounds
    {
        get
        {
            return GlyphBounds;
        }
    }

    /// <summary>
    /// HoverBounds is in control client coordinates, so it is taken to screen coordinates, then to
    /// adorner-window coordinates, grown by one pixel, and outlined with a 2-pixel dashed border on
    /// all four sides.
    /// </summary>
    public override void Paint(PaintEventArgs pe)
    {
        SplitBehavior tb = this.Behavior as SplitBehavior;
        if (tb != null && !tb.HoverBounds.IsEmpty)
        {
            Rectangle r = tb.HoverBounds;
            r = listControl.RectangleToScreen(r);
            r = new Rectangle(behaviorService.ScreenToAdornerWindow(r.Location), r.Size);
            r.Inflate(1, 1);
            ControlPaint.DrawBorder(pe.Graphics, r, SystemColors.ControlText, 2, ButtonBorderStyle.Dashed,
                SystemColors.ControlText, 2, ButtonBorderStyle.Dashed,
                SystemColors.ControlText, 2, ButtonBorderStyle.Dashed,
                SystemColors.ControlText, 2, ButtonBorderStyle.Dashed);
        }
    }

    /// <summary>
    /// Null means the point is not on this glyph.
    /// </summary>
    public override Cursor GetHitTest(Point p)
    {
        if (HitArea.Contains(p))
        {
            return HandCursor;
        }
        return null;
    }

    /// <summary>
    /// The adorner is shown only while this control is the primary selection, and its bounds are
    /// refreshed before it is enabled.
    /// </summary>
    void OnSelChanged(object s, EventArgs e)
    {
        if (selectionService.PrimarySelection == (object)listControl)
        {
            this.UpdateBounds();
            adorner.Enabled = true;
        }
        else
        {
            adorner.Enabled = false;
        }
    }

    void OnCompChanged(object s, ComponentChangedEventArgs e)
    {
        if (e.Component == (object)listControl && e.Member != null)
        {
            // Only members that change position, size or header layout trigger a recompute and
            // repaint; other changes are ignored.
            if (e.Member.Name == "Size" || e.Member.Name == "Height" ||
                e.Member.Name == "Width" || e.Member.Name == "Location" ||
                e.Member.Name == "FilterBar" || e.Member.Name == "DataView")
            {
                this.UpdateBounds();
                adorner.Invalidate();
            }
        }
    }
}

internal class ViewGlyph : ListGlyph
{
    private C1.Win.CybeLor.ListBase.View view;

    public ViewGlyph(C1.Win.CybeLor.ListBase.View v, BehaviorService bhService, IComponentChangeService compChangeSvc, 
        ISelectionService selectSvc, IDesigner comp, Adorner adorner)
        : base(bhService, compChangeSvc, selectSvc, comp, adorner, new SplitBehavior(comp))
    {
        this.view = v;
        // Bounds are computed at once so the glyph has a usable area before any selection or
        // change event.
        this.UpdateBounds();
    }

    protected override void UpdateBounds()
    {
        // The header area is extended down by two item heights, e.g. a 20-pixel header with
        // 16-pixel items gives a 52-pixel band, then clipped to the client area.
        Rectangle r = view.HeaderArea;
        r.Height += listControl.ItemHeight * 2;
        r.Intersect(listControl.ClientRectangle);

        r = listControl.RectangleToScreen(r);
        Point p = behaviorService.ScreenToAdornerWindow(r.Location);
        GlyphBounds = new Rectangle(p, r.Size);
        HitArea = GlyphBounds;
    }
}

#region SplitBehavior
internal class SplitBehavior : Behavior
{
    private CybeLorDesigner compDesigner;
    private CybeLor cybelor;

    // a precomputed rectangle around the column's header
    private Rectangle hotBounds = Rectangle.Empty;
    /// <summary>
    /// Hover rectangle from the previous move, kept so a repaint happens only when the hover
    /// changes.
    /// </summary>
    Rectangle spec = Rectangle.Empty;

    private object hotContext; // object under the mouse
    /// <summary>
    /// Set by Support_Detect: Drag over a column, Insert anywhere else in a split.
    /// </summary>
    private SplitHitKind what;

    internal SplitBehavior(IDesigner comp)
    {
        compDesigner = comp as CybeLorDesigner;
        // Each cast yields null when the designer or its component is of another type.
        cybelor = comp.Component as Control as CybeLor;
    }

    public override bool OnMouseDown(Glyph g, MouseButtons button, Point mouseLoc)
    {
        if (button == MouseButtons.Left)
        {
            if (cybelor.DataView != DataViewEnum.MultipleLines)
            {
                // The point goes from adorner window to screen to control client coordinates, the
                // space that split hit testing uses.
                var pt = compDesigner.behaviorService.AdornerWindowPointToScreen(mouseLoc);
                pt = cybelor.PointToClient(pt);

                DesignerActionUIService ui = compDesigner.actionUIService;
                if (ui != null)
                {
                    // The smart-tag panel is hidden, its lists are replaced according to the last
                    // hit kind, then it is shown again for the clicked column or the whole
                    // control.
                    ui.HideUI(cybelor);
                    compDesigner.ActionLists.Clear();
                    switch (this.what)
                    {
                        case SplitHitKind.Drag:
                        // HitItem is the display column recorded by the last mouse move.
                        compDesigner.ActionLists.Add(new C1.Win.CybeLor.Design.C1ColumnActionList(compDesigner, cybelor, (C1DisplayColumn)this.HitItem));
                        break;
                        case SplitHitKind.Insert:
                        compDesigner.ActionLists.Add(new C1.Win.CybeLor.Design.CybeLorActionList(compDesigner, cybelor));
                        break;
                    }
                    ui.ShowUI(cybelor);
                }
            }
        }
        return base.OnMouseDown(g, button, mouseLoc);;
    }

    public override bool OnMouseLeave(Glyph g)
    {
        // Clearing both rectangles and repainting removes the dashed outline.
        this.spec = this.hotBounds = Rectangle.Empty;
        compDesigner.adorner.Invalidate();
        return base.OnMouseLeave(g);
   }

    /// <summary>
    /// Tries a cell hit test first, then a header lookup; on a hit it records the column and Drag,
    /// and returns the header rectangle extended by two item heights and clipped to the split's
    /// client area. On a miss it returns an empty rectangle and col is negative.
    /// </summary>
    internal Rectangle FindItemBounds(Split split, Point pt, out int col)
	{
        int row = -1;
        col = -1;

		Rectangle r = Rectangle.Empty;

		r = split.ClientRect;
		// Because of the assignment in the condition, col comes from HitTest when that succeeds
		// and from GetHeaderColumnAt otherwise.
		if (split.HitTest(pt, out row, out col) || (col = split.GetHeaderColumnAt(pt)) >= 0)
		{
			this.hotContext = split.DisplayColumns2[col];
			this.what = SplitHitKind.Drag;
			Rectangle rc = split.GetHeaderRect(col);
			rc.Height += cybelor.ItemHeight * 2;

			r.Intersect(rc);
			return r;
		}
		return Rectangle.Empty;
    }

    /// <summary>
    /// Classifies the point: a column hit gives that column's rectangle and Drag; anything else
    /// gives an empty rectangle and Insert.
    /// </summary>
    private Rectangle Support_Detect(Split split, Point pt)
	{
		int col = -1;
		Rectangle r = Rectangle.Empty;

		r = split.ClientRect;

		if (split.HorizontalScrollBar.Visible)
			r.Height -= split.HorizontalScrollBar.Height;

        Rectangle rect = FindItemBounds(split, pt, out col);

		if (!rect.IsEmpty)
		{
			r = rect;
			this.hotContext = split.DisplayColumns2[col];
			this.what = SplitHitKind.Drag;
		}
		else
		{
			r = Rectangle.Empty;
			this.what = SplitHitKind.Insert;
		}

		return r;
	}


    public override bool OnMouseMove(Glyph g, MouseButtons button, Point mouseLoc)
    {
        // Cleared on every move so no old outline stays once the point leaves all splits or the
        // view is MultipleLines.
        this.hotBounds = Rectangle.Empty;

        if (cybelor.DataView == DataViewEnum.MultipleLines)
        {
            return true;
        }

        Point pt = compDesigner.behaviorService.AdornerWindowPointToScreen(mouseLoc);
        pt = cybelor.PointToClient(pt);

        int index = cybelor.SplitContaining(pt.X, pt.Y);
        // A negative index means no split contains the point, and the base behavior handles the
        // move.
        if (index > -1)
        {
            this.hotBounds = this.Support_Detect(cybelor.Splits[index], pt);

            // Repaints only when the hover rectangle changed, not on every move within one column.
            if (this.hotBounds != this.spec)
            {
                 compDesigner.adorner.Invalidate();
            }

            this.spec = this.hotBounds;

            // The split under the mouse becomes the control's current split.
            cybelor.SplitIndex = index;

            return true;
        }

        return base.OnMouseMove(g, button, mouseLoc);
    }

    #region Public Accessors

    /// <summary>
    /// Read by ListGlyph.Paint; an empty rectangle means no outline.
    /// </summary>
    public Rectangle HoverBounds
    {
        get
        {
            return this.hotBounds;
        }
    }

    /// <summary>
    /// Display column from the last hit, or null before any hit; leaving the control does not clear
    /// it.
    /// </summary>
    public object HitItem
    {
        get
        {
            return this.hotContext;
        }
    }

    public SplitHitKind HitKind
    {
        get
        {
            return this.what;
        }
    }
    #endregion
}
#endregion
