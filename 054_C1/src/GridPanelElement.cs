using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.BrataRel;

/// <summary>
/// Arranges the items of an <see cref="InputGridPanel"/> in a table.
/// </summary>
internal class GridPanelElement : LayoutPanelElement {
    /// <summary>
    /// The component that owns this element.
    /// </summary>
    private readonly InputGridPanel _owner;

    /// <summary>
    /// Defines the table represents of columns and rows.
    /// </summary>
    private readonly GridPanel m_;

    /// <summary>
    /// Initializes a new instance of the <see cref="GridPanelElement"/>.
    /// </summary>
    /// <param name="owner">The associated <see cref="InputGridPanel"/> object.</param>
    internal GridPanelElement(InputGridPanel owner)
        : base(owner) {
        _owner = owner;
        m_ = new GridPanel();
        Children.Add(m_);
    }

    /// <summary>
    /// Returns an <see cref="ElementList"/> object that represents the render element list of the component.
    /// </summary>
    internal ElementList GetChildElements3() {
        return null;
    }

    /// <summary>
    /// Forms a list of elements that are processed by a auxilary visual style for the InputGridPanel object.
    /// </summary>
    internal override List<Element> GetChildElements() {
        var ss = new List<Element>();
        foreach (Element rowBase in m_.Rows) {
            foreach (Element item in rowBase.Children) {
                ss.Add(item);
            }
        }

        return ss;
    }

    internal void Rebuild() {
        _clear();
        _applyComponents();
    }

    /// <summary>
    /// Determines a table location (rowIndex and columnIndex) for a corresponding point of a <see cref="BrataRel"/> object.
    /// </summary>
    /// <param name="hitTestPoint">A point of a <see cref="BrataRel"/> object to determine a table location.</param>
    /// <returns>A Point object that defines a table location, where the x-coordinate is a column index and the y-coordinate is a row index.</returns>
    internal Point GetCellAt(Point hitTestPoint) {
        // Column and row bounds are only valid after layout, so a pending layout is run first on a
        // temporary graphics surface.
        if (IsDirty) {
            using (var g = InputComponent.InputPanel.CreateGraphics()) {
                Layout(g);
            }
        }

        Rectangle r = InputComponent.InputPanel.GetBounds(this);

        GridColumnCollection columns = m_.Columns;
        // A point outside every column or row falls back to index 0, not to -1.
        int gridX = 0;
        for (int x = 0; x < columns.Count; x++) {
            int bound = columns[x].Left + r.X;
            // Both ends are inclusive, so a point on a shared border resolves to the earlier
            // column or row.
            if (bound <= hitTestPoint.X && hitTestPoint.X <= columns[x].Width + bound) {
                gridX = x;
                break;
            }
        }

        GridRowCollection rows = m_.Rows;
        int gridY = 0;
        for (int y = 0; y < rows.Count; y++) {
            int bound = rows[y].Top + r.Y;
            if (bound <= hitTestPoint.Y && hitTestPoint.Y <= rows[y].Height + bound) {
                gridY = y;
                break;
            }
        }

        return new Point(gridX, gridY);
    }

    /// <summary>
    /// Paints the <see cref="GridPanelElement"/> object.
    /// </summary>
    /// <param name="g">Specifies a drawing surface.</param>
    /// <param name="clipRect">Specifies the clipping rectangle.</param>
    public override void Render(Graphics g, Rectangle clipRect) {
        base.Render(g, clipRect);
        _paintGridLines(g);
    }

    /// <include file='..\..\Doc\Overrides.xml' path='Overrides/Layout'/>
    public override void Layout(Graphics g) {
        if (IsDirty) {
            var styles = _owner.InputPanel.TooltipElement;
            // The grid is laid out once before sizing so auto-size columns and rows already hold
            // their natural sizes when the remaining space is shared out.
            m_.Layout(g);

            _calculateColumns();
            _calculateRows();

            if (_owner.Height != -1) {
                m_.Height = styles.ApplyZoom(_owner.Height);
            }

            if (_owner.Width != -1) {
                m_.Width = styles.ApplyZoom(_owner.Width);
            }

            // Explicit width and height are applied after the percent split and need a new layout
            // pass to take effect.
            m_.Layout(g); // update layout to take in account w/h

            SetSize(m_.Size);

            m_.Layout(g);// update layout to take in account w/h
            SetDirty(false);
        }
    }

    /// <summary>
    /// Calculates columns widths in a table.
    /// </summary>
    private void _calculateColumns() {
        var ie = _owner.InputPanel;
        var panel = ie.XInputPanel;
        var styles = ie.TooltipElement;

        // Without an explicit width, the grid gets the client width right of its own left edge,
        // less the vertical scroll bar and a 2-pixel margin.
        int __allWidth = panel.RenderStyle.Deflate(ie.ClientRectangle).Width - this.Location.X;

        if (panel.ScrollBarVertical.Visible) {
            __allWidth -= panel.ScrollBarVertical.Width + 2;
        }

        if (_owner.Width != -1) {
            __allWidth = styles.ApplyZoom(_owner.Width);
        }

        // Absolute columns take their zoomed width and auto-size columns keep their measured
        // width; both are subtracted before percent columns share what is left.
        int occupiedWidth = 0;
        for (int i = 0; i < _owner.ColumnDefinitions.Count; i++) {
            var c = _owner.ColumnDefinitions[i];
            if (c.SizeType == System.Windows.Forms.SizeType.Absolute) {
                var w = styles.ApplyZoom(c.Width);
                occupiedWidth += w;
                m_.Columns[i].Width = w;
            }
            else if (c.SizeType == System.Windows.Forms.SizeType.AutoSize) {
                occupiedWidth += m_.Columns[i].Width;
            }
        }

        // The remainder can go negative when fixed columns exceed the space; percent columns then
        // receive negative widths.
        __allWidth = __allWidth - occupiedWidth;

        // One percent of the remaining width, e.g. 350 pixels left gives 3.5 per percent.
        double unit = __allWidth / 100.0;
        var percentWidths = new Dictionary<int, int>();
        for (int i = 0; i < _owner.ColumnDefinitions.Count; i++) {
            var c = _owner.ColumnDefinitions[i];
            if (c.SizeType == System.Windows.Forms.SizeType.Percent) {
                percentWidths.Add(i, (int)Math.Floor(c.Width * unit));
            }
        }

        // Flooring loses fractions, so the last percent column absorbs the difference. With 350
        // left and two 50% columns, each floors to 175 and the delta is 0; with 351, both floor to
        // 175 and the last gets 176.
        int lastWidthDelta = __allWidth - percentWidths.Values.Sum();
        if (percentWidths.Count > 0) {
            int key = percentWidths.Keys.Last();
            percentWidths[key] += lastWidthDelta;
        }

        foreach (int key in percentWidths.Keys) {
            m_.Columns[key].Width = percentWidths[key];
        }
    }

    /// <summary>
    /// Calculates row heights in a table.
    /// </summary>
    private void _calculateRows() {
        var styles = _owner.InputPanel.TooltipElement;
        // Rows share the owner's zoomed height; with a height of -1 this starts from a negative
        // total, unlike columns, which fall back to the client width.
        int __allHeight = styles.ApplyZoom(_owner.Height);

        int occupiedHeight = 0;
        for (int i = 0; i < _owner.RowDefinitions.Count; i++) {
            var r = _owner.RowDefinitions[i];
            if (r.SizeType == System.Windows.Forms.SizeType.Absolute) {
                var __height = styles.ApplyZoom(r.Height);
                occupiedHeight += __height;
                m_.Rows[i].Height = __height;
            }

            if (r.SizeType == System.Windows.Forms.SizeType.AutoSize) {
                occupiedHeight += m_.Rows[i].Height;

            }
        }

        __allHeight = __allHeight - occupiedHeight;

        double unit = __allHeight / 100.0;
        var percentHeights = new Dictionary<int, int>();
        for (int i = 0; i < _owner.RowDefinitions.Count; i++) {
            var r = _owner.RowDefinitions[i];
            if (r.SizeType == System.Windows.Forms.SizeType.Percent) {
                percentHeights.Add(i, (int)Math.Floor(r.Height * unit));
            }
        }

        // As with columns, the last percent row takes the rounding remainder so the rows add up to
        // the full remaining height.
        int lastHeightDelta = __allHeight - percentHeights.Values.Sum();
        if (percentHeights.Count > 0) {
            var key = percentHeights.Keys.Last();
            percentHeights[key] += lastHeightDelta;
        }

        foreach (int key in percentHeights.Keys) {
            m_.Rows[key].Height = percentHeights[key];
        }
    }

    private void _paintGridLines(Graphics g) {
        // Dashed cell borders are drawn only while the panel is in layout hit-test mode, as a
        // design aid.
        if (IsPanelLayoutHitTest) {
            BrataRel __panel = InputComponent.InputPanel;
            Rectangle __bounds = __panel.GetBounds(this);
            int __inflate = __panel.Zoom(1);
            // The bounds are widened by one zoomed pixel so the lines reach past the element edge.
            __bounds.Inflate(__inflate, __inflate);
            using (var p = new Pen(SystemColors.ControlDark, 1)) {
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                var columns = m_.Columns;
                // Only inner borders are drawn, so a grid with n columns gets n-1 vertical lines.
                for (int i = 0; i < columns.Count - 1; i++) {
                    var x = columns[i].Left + columns[i].Width + __bounds.X;
                    g.DrawLine(p, new Point(x, __bounds.Top), new Point(x, __bounds.Bottom));
                }

                var rows = m_.Rows;
                for (int i = 0; i < rows.Count - 1; i++) {
                    var y = rows[i].Top + rows[i].Height + __bounds.Y;
                    g.DrawLine(p, new Point(__bounds.Left, y), new Point(__bounds.Right, y));
                }
            }
        }
    }

    private void _applyComponents() {
        for (int i = 0; i < _owner.ColumnDefinitions.Count; i++) {
            m_.Columns.Add(new GridColumn());
        }

        for (int i = 0; i < _owner.RowDefinitions.Count; i++) {
            m_.Rows.Add(new GridRow());
        }

        foreach (InputComponent component in _owner.Items) {
            int rowIndex = component.RowIndex;
            int columnIndex = component.ColumnIndex;

            // Items whose row or column lies outside the defined grid are not placed at all.
            if (m_.Columns.Count > columnIndex && m_.Rows.Count > rowIndex) {
                // The first item assigned to a cell wins; later items with the same row and column
                // are ignored.
                if (m_[rowIndex, columnIndex].Element == null) {
                    m_[rowIndex, columnIndex].Element = component.XInputElement;

                    int rowSpan = component.RowSpan;
                    // Spans are clipped to the grid, e.g. a 3-row span starting at row 2 of a
                    // 4-row grid becomes 2.
                    if (rowIndex + rowSpan > m_.Rows.Count) {
                        rowSpan = m_.Rows.Count - rowIndex;
                    }

                    m_[rowIndex, columnIndex].RowSpan = rowSpan;

                    int colSpan = component.ColumnSpan;
                    if (columnIndex + colSpan > m_.Columns.Count) {
                        colSpan = m_.Columns.Count - columnIndex;
                    }

                    m_[rowIndex, columnIndex].ColSpan = colSpan;
                }
            }
        }
    }

    private void _clear() {
        // Row children are cleared before the rows are removed so the cells release their item
        // elements.
        m_.Columns.Clear();
        for (int i = 0; i < m_.Rows.Count; i++) {
            m_.Rows[i].Children?.Clear();
        }

        m_.Rows.Clear();
        m_.Children.Clear();
    }
}
