/*
 * Lays out and drives a transposed grid view: display columns are stacked top to bottom, each
 * placed by its CellY offset, and records run left to right, each placed by its OffsetX, so a
 * header strip HeaderWidth wide sits at the left and the record selectors form a strip across the
 * top. The layout overrides fill DataRect, FrozenRect, FrozenBounds and HeaderBounds, along with
 * the CellY and OffsetX values and the totals HorizontalScrollRange and ScrollBase, and hit
 * testing, painting and scrolling all read from these. Because the axes are swapped, the vertical
 * bar scrolls through columns, the horizontal bar scrolls through records, and several overrides
 * forward to the opposite base method. The last visible column and the last visible record are
 * cached in AnchorRowIndex and EditRowIndex, and each is recomputed only once it has been reset to
 * -1. The record-width and header-width settings are stored on the grid, so any change to them
 * triggers a relayout of every view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.GaldaTia;
using BaseGrid = C1.Win.GaldaTia.BaseGrid;

#pragma warning disable 1591

internal class SplitView : Split
{
    /// <summary>
    /// Width of the left header strip in pixels, set by ComputeHeaderWidth and forced to 0 when
    /// ColumnHeaders is off; LayoutSplitBar, GetHeaderCellRect and GetInvalidRect all read it.
    /// </summary>
    protected internal int HeaderWidth;

    /// <summary>
    /// Width of a record before its grid line is added, taken from ViewColumnWidthSetting or, when
    /// that is 0, from the header width; GetColumnWidth2 falls back to it.
    /// </summary>
    protected int DefaultColumnWidth;
    /// <summary>
    /// Total height, dividers included, of the visible frozen columns, summed by ComputeFixedArea;
    /// LayoutDataBounds uses it to size the frozen band and to push DataRect down.
    /// </summary>
    protected int FixedHeight;
    /// <summary>
    /// Cleared only while MoveToPreviousColumn or MoveToNextColumn run, so that HandleDropDownKey
    /// in this class reports false during those base moves.
    /// </summary>
    protected bool KeyNavigationEnabled = true;

    internal SplitView() : base()
    {
    }
    internal SplitView(BaseGrid.Frame p) : base(p)
    {
    }
    /// <summary>
    /// Aligns the headings, centres the edit background picture, and sets the caches FirstRowCache,
    /// EditRowIndex and AnchorRowIndex to -1 so the first queries recompute them.
    /// </summary>
    internal SplitView(BaseGrid.View p) : base(p)
    {
        this.InitializeDefaults();
        EditStyle.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Center;
        FirstRowCache = EditRowIndex = AnchorRowIndex = -1;
    }

    internal override Style GetHeadingStyle(C1DisplayColumn col)
    {
        return col.HeadingStyle.CloneStyle();
    }

    /// <summary>
    /// Sets every column heading to Near alignment, looping over ColumnCount entries of
    /// DisplayColumns2.
    /// </summary>
    private void InitializeDefaults()
    {
        for (int i = 0; i < ColumnCount; i++)
        {
            DisplayColumns2[i].HeadingStyle.HorizontalAlignment = AlignHorzEnum.Near;
        }
    }

    /// <summary>
    /// Takes a column index despite the parameter name and reports whether that column's cell for
    /// CurrentRow extends vertically outside its band, which is FrozenRect for frozen columns and
    /// DataRect for the rest.
    /// </summary>
    internal override bool IsColumnOutOfView(int row)
    {
        Rectangle rc = ComputeCellRect(CurrentRow, row);
        // Frozen columns are 0 through FrozenColumnCount inclusive, so FrozenColumnCount of -1
        // means none.
        if (row > -1 && row <= FrozenColumnCount)
        {
            if (rc.Bottom > FrozenRect.Bottom || rc.Top < FrozenRect.Top)
            {
                return (true);
            }
            return (false);
        }
        if (rc.Bottom > DataRect.Bottom || rc.Top < DataRect.Top)
        {
            return (true);
        }
        return (false);
    }

    internal override bool IsRowAboveView(int coord)
    {
        return (IsRowOutOfView(coord));
    }

    /// <summary>
    /// Takes a record index and checks whether its cell in CurrentColumn crosses the left or right
    /// edge of DataRect; only the horizontal extent matters here.
    /// </summary>
    internal override bool IsRowOutOfView(int coord)
    {
        Rectangle rc = ComputeCellRect(coord, CurrentColumn);
        if (rc.Right > DataRect.Right || rc.Left < DataRect.Left)
        {
            return (true);
        }
        return (false);
    }

    /// <summary>
    /// Only Y is compared because every record shares a column's vertical span, so record 0's cell
    /// gives that span. Frozen columns are tested first, then the visible scrollable range, and
    /// hidden or null columns are skipped.
    /// </summary>
    internal override bool HitTestColumn(Point p, out int coord)
    {
        coord = -1;
        if (FrozenColumnCount > -1)
        {
            for (int row = 0; row <= FrozenColumnCount; row++)
            {
                C1DisplayColumn col = DisplayColumns2[row];
                if (col != null && col.Visible)
                {
                    Rectangle rt = ComputeCellRect(0, row);
                    if (p.Y >= rt.Top && p.Y <= rt.Bottom)
                    {
                        coord = row;
                        return true;
                    }
                }
            }
        }
        for (int row = GetFirstVisibleColumn(false); row <= GetLastVisibleColumn(false); row++)
        {
            C1DisplayColumn c1c = DisplayColumns2[row];
            if (c1c != null && c1c.Visible)
            {
                Rectangle rt = ComputeCellRect(0, row);
                if (p.Y >= rt.Top && p.Y <= rt.Bottom)
                {
                    coord = row;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Finds the record whose horizontal span contains p.X. Each record's rectangle is stretched to
    /// the full height of the data area, including the frozen band when one exists, before it is
    /// clipped, so a point anywhere in that height counts.
    /// </summary>
    internal override bool TryGetRowAtPoint(Point p, out int coord)
    {
        coord = -1;
        Rectangle pa = DataRect;
        if (FrozenColumnCount > -1)
        {
            pa = Rectangle.Union(FrozenRect, DataRect);
        }

        // The i >= 0 test stops the loop at once when GetFirstVisibleRow returns -1.
        for (int i = GetFirstVisibleRow(); i >= 0 && i <= GetLastVisibleRow(); i++)
        {
            Rectangle rc = CalcScreenRect(i, GetFirstVisibleColumn(false));
            rc.Y = pa.Y;
            rc.Height = pa.Height;
            rc.Intersect(pa);
            if (p.X >= rc.Left && p.X <= rc.Right)
            {
                coord = i;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Tests only the vertical position: a point is outside when it lies above ClientRect.Top or
    /// below ClientRect.Bottom, whatever its X.
    /// </summary>
    internal override bool IsOutsideViewBounds(Point hp)
    {
        if (hp.Y >= ClientRect.Top)
            return hp.Y > ClientRect.Bottom;

        return true;
    }

    /// <summary>
    /// Same search as HitTestColumn but without the visibility check, returning the index directly
    /// or -1 when no column band contains p.Y.
    /// </summary>
    internal override int GetColumnAtPoint(Point p)
    {
        if (FrozenColumnCount > -1)
        {
            for (int i = 0; i <= FrozenColumnCount; i++)
            {
                Rectangle rt = ComputeCellRect(0, i);
                if (p.Y >= rt.Top && p.Y <= rt.Bottom)
                {
                    return i;
                }
            }
        }
        for (int i = GetFirstVisibleColumn(false); i <= GetLastVisibleColumn(false); i++)
        {
            Rectangle rt = ComputeCellRect(0, i);
            if (p.Y >= rt.Top && p.Y <= rt.Bottom)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Gives a record's width including its grid line. An index past the last record or exactly -1
    /// gives 0. Under individual sizing, a shown record with a positive stored width uses that
    /// width; otherwise DefaultColumnWidth is used. For example, a default of 100 and a line width
    /// of 1 give 101.
    /// </summary>
    protected internal virtual int GetColumnWidth2(int row)
    {
        if (row > RowCount2 - 1 || row == -1)
        {
            return 0;
        }
        int width = DefaultColumnWidth + GridLineStyle.LineWidth;
        if (RowSizing == RowSizingEnum.IndividualRows && Rows2[row].Width > 0 && Rows2[row].IsShown)
        {
            width = Rows2[row].Width + GridLineStyle.LineWidth;
        }
        return width;
    }

    internal override int GetRowTop(int col)
    {
        return (DataRect.Top);
    }

    /// <summary>
    /// Screen X of a record's left edge after a horizontal scroll of cb pixels: with DataRect.Left
    /// 50, OffsetX 202 and cb 101, the result is 151. Returns 0 when there are no records.
    /// </summary>
    internal override int GetCellOffset(int col, int cb)
    {
        if (Rows2.Count != 0)
        {
            return (DataRect.Left + Rows2[col].OffsetX - cb);
        }
        return (0);
    }

    /// <summary>
    /// Clips a rectangle horizontally to DataRect; a rectangle at X 50, 100 wide, against a left
    /// edge of 60 becomes X 60, 90 wide. Its vertical extent is left as it is.
    /// </summary>
    private Rectangle ScaleRect(Rectangle rt)
    {
        if (rt.Left < DataRect.Left)
        {
            int d = DataRect.Left - rt.Left;
            rt.X = DataRect.Left;
            rt.Width -= d;
        }
        if (rt.Right > DataRect.Right)
        {
            rt.Width = DataRect.Right - rt.Left;
        }
        return (rt);
    }

    protected internal override Rectangle ClipRowRect(Rectangle rt)
    {
        return (ScaleRect(rt));
    }

    /// <summary>
    /// Removes the column divider from the bottom and the grid line from the right, so the result
    /// covers only the cell content inside the separators.
    /// </summary>
    internal override Rectangle GetCellRect2(int fetchRow, int coord)
    {
        Rectangle rc = ComputeCellRect(fetchRow, coord);
        C1DisplayColumn c1c = DisplayColumns2[coord];
        rc.Height -= c1c.ColumnDivider.LineWidth;
        rc.Width -= GridLineStyle.LineWidth;
        return (rc);
    }

    /// <summary>
    /// Reports whether a record's horizontal span from its offset to offset plus width overlaps the
    /// clip rectangle cr; vertical position plays no part in the answer.
    /// </summary>
    internal override bool IsRowInClip(int col, Rectangle cr)
    {
        int left = GetRowOffset(col);
        int right = GetColumnWidth2(col);
        GetRowTop(col);
        GetRowHeight(col);
        if (left > cr.Right || left + right < cr.Left) return false;
        return true;
    }

    /// <summary>
    /// Builds a cell rectangle. Y is the column's CellY measured from FrozenRect for frozen
    /// columns, or from DataRect moved up by ColumnScrollOffset for scrolling ones; height is the
    /// column height plus its divider. X and width come from the record. A column index out of
    /// range returns Rectangle.Empty.
    /// </summary>
    private Rectangle CalcScreenRect(int row, int col)
    {
        if (col < 0 || DisplayColumns2.Count <= col) return Rectangle.Empty;
        Rectangle rt = Rectangle.Empty;
        if (col <= FrozenColumnCount)
        {
            rt = FrozenRect;
        }
        else
        {
            rt = DataRect;
            rt.Y -= ColumnScrollOffset;
        }

        C1DisplayColumn c1c = DisplayColumns2[col];
        rt.Y += c1c.CellY;
        rt.Height = c1c.Height + c1c.ColumnDivider.LineWidth;
        rt.X = GetRowOffset(row);
        rt.Width = GetColumnWidth2(row);

        return (rt);
    }

    /// <summary>
    /// A merged cell covers the union of its first and last cells, clipped vertically to DataRect
    /// so that a range partly scrolled out of view does not draw over the headers or the selector
    /// strip.
    /// </summary>
    internal override Rectangle ComputeCellRect(int row, int col)
    {
        if (!IsMergedCell(row, col))
        {
            return CalcScreenRect(row, col);
        }

        CellRange cr = base.GetCachedCellRange(row, col);
        Rectangle rt1 = CalcScreenRect(cr.RowStart, cr.ColStart);
        Rectangle rt2 = CalcScreenRect(cr.RowEnd, cr.ColEnd);
        Rectangle rt = Rectangle.Union(rt1, rt2);
        if (rt.Top < DataRect.Top)
        {
            int d = DataRect.Top - rt.Top;
            rt.Y = DataRect.Y;
            rt.Height -= d;
        }
        if (rt.Bottom > DataRect.Bottom)
        {
            rt.Height = DataRect.Bottom - rt.Top;
        }
        return rt;
    }

    /// <summary>
    /// Ignores row and uses the header cell of col, so the resize clip and the new height are both
    /// measured from that header's top.
    /// </summary>
    protected virtual Rectangle GetResizeBounds(int row, int col)
    {
        return GetHeaderCellRect(col);
    }

    /// <summary>
    /// Header cell for a column: frozen columns sit in FrozenBounds with no scroll offset, the
    /// others sit in HeaderBounds shifted by ColumnScrollOffset, and every header cell is
    /// HeaderWidth wide, with CellY and height following the column.
    /// </summary>
    internal override Rectangle GetHeaderCellRect(int coord)
    {
        Rectangle rt = Rectangle.Empty;
        if (coord <= FrozenColumnCount)
        {
            rt = FrozenBounds;
        }
        else
        {
            rt = HeaderBounds;
            rt.Y -= ColumnScrollOffset;
        }

        C1DisplayColumn c1c = DisplayColumns2[coord];
        rt.Height = c1c.Height + c1c.ColumnDivider.LineWidth;
        rt.Width = HeaderWidth;
        rt.Y += c1c.CellY;
        return (rt);
    }

    /// <summary>
    /// Record selector cell in the strip under the caption: for col 0 or above it is placed at that
    /// record's offset and width, for -1 it is the corner above the header strip, HeaderWidth wide
    /// at the client's left, and any other negative value returns Empty.
    /// </summary>
    internal override Rectangle GetRowBounds(int col)
    {
        Rectangle rt = ClientRect;
        if (Caption2.Length != 0)
        {
            rt.Y += CaptionHeight3;
        }
        if (col >= 0)
        {
            rt.X = GetRowOffset(col);
            rt.Width = GetColumnWidth2(col);
        }
        else if (col == -1)
        {
            rt.Width = HeaderWidth;
        }
        else
        {
            return Rectangle.Empty;
        }
        rt.Height = RecordSelectorSize;
        return rt;
    }

    /// <summary>
    /// Shrinks the rectangle by one pixel so both lines fall inside the cell; the grid line is
    /// drawn as the vertical separator between records and the column divider as the horizontal
    /// one.
    /// </summary>
    internal override void DrawCellDividers(PaintEventArgs e, Rectangle rc, C1DisplayColumn dispCol)
    {
        rc.Height--;
        rc.Width--;
        GridLineStyle.DrawVertical(e.Graphics, rc, IsRightToLeft);
        dispCol.ColumnDivider.DrawHorizontal(e.Graphics, rc);
    }

    /// <summary>
    /// The vertical bar is needed when the stacked scrollable columns, whose total height is
    /// HorizontalScrollRange, are taller than the data area.
    /// </summary>
    internal override bool NeedsVerticalScrollBar()
    {
        return (HorizontalScrollRange > DataRect.Height);
    }
    /// <summary>
    /// The horizontal bar is needed when the total width of the records, held in ScrollBase,
    /// exceeds the data area's width.
    /// </summary>
    internal override bool NeedsHorizontalScrollBar()
    {
        return (ScrollBase > DataRect.Width);
    }

    /// <summary>
    /// Places the vertical bar against the right edge; when HasVerticalSplit is set it starts below
    /// CornerRectangle, otherwise at the client's top.
    /// </summary>
    internal override void LayoutScrollBars2()
    {
        int infoBarTop = CornerRectangle.Height;
        if (!HasVerticalSplit)
        {
            infoBarTop = 0;
        }
        VerticalBar.Location = new Point(ClientRect.Right - VScrollBar.Width, ClientRect.Top + infoBarTop);
        VerticalBar.Height = ClientRect.Height - infoBarTop;
    }

    /// <summary>
    /// A caption width setting of 0 makes the header strip as wide as the widest visible column
    /// plus its divider: widths 80 and 120 with a 1-pixel divider give 121. DefaultColumnWidth
    /// copies the header width before it is zeroed for hidden headers, so records keep a width even
    /// when no headers are shown.
    /// </summary>
    private void ComputeHeaderWidth()
    {
        DefaultColumnWidth = ViewColumnWidthSetting;
        HeaderWidth = ViewCaptionWidthSetting;
        if (HeaderWidth == 0)
        {
            for (int i = 0; i < ColumnCount; i++)
            {
                C1DisplayColumn c = DisplayColumns2[i];
                if (c.Visible && c.Width > HeaderWidth)
                {
                    HeaderWidth = c.Width + c.ColumnDivider.LineWidth;
                }
            }
        }
        if (DefaultColumnWidth == 0)
        {
            DefaultColumnWidth = HeaderWidth;
        }
        if (!ColumnHeaders)
        {
            HeaderWidth = 0;
        }
    }

    /// <summary>
    /// Splits the client area from top to bottom into the caption, the record selector strip, the
    /// frozen band FixedHeight tall, and the scrollable DataRect. HeaderBounds starts as a copy of
    /// DataRect, and LayoutSplitBar later narrows it to the header strip. FixedHeight has to be
    /// current from ComputeFixedArea.
    /// </summary>
    internal override void LayoutDataBounds()
    {
        DataRect = ClientRect;
        if (Caption2.Length != 0)
        {
            DataRect.Y += CaptionHeight3;
            DataRect.Height -= CaptionHeight3;
        }
        if (FrozenColumnCount > -1)
        {
            FrozenRect = DataRect;
            FrozenRect.Y += RecordSelectorSize;
            FrozenRect.Height = FixedHeight;
            FrozenBounds = FrozenRect;
        }
        DataRect.Y += RecordSelectorSize + FixedHeight;
        DataRect.Height -= RecordSelectorSize + FixedHeight;
        HeaderBounds = DataRect;
        ComputeHeaderWidth();
    }

    /// <summary>
    /// Moves the frozen and data areas to the right of the header strip and gives the header bounds
    /// exactly HeaderWidth, so it relies on HeaderWidth having been set by LayoutDataBounds.
    /// </summary>
    internal override void LayoutSplitBar()
    {
        if (ColumnHeaders)
        {
            if (FrozenColumnCount > -1)
            {
                FrozenRect.X += HeaderWidth;
                FrozenRect.Width -= HeaderWidth;
                FrozenBounds.Width = HeaderWidth;
            }
            DataRect.X += HeaderWidth;
            DataRect.Width -= HeaderWidth;
            HeaderBounds.Width = HeaderWidth;
        }
    }

    internal override void LayoutFooter()
    {
        FooterRect = Rectangle.Empty;
    }

    /// <summary>
    /// The vertical bar also narrows the frozen band because that band spans the same width as the
    /// data; the horizontal bar only shortens DataRect.
    /// </summary>
    internal override void LayoutScrollBars()
    {
        if (VerticalBar.Visible)
        {
            DataRect.Width -= VerticalBar.Width;
            FrozenRect.Width -= VerticalBar.Width;
        }
        if (HorizontalScrollBar.Visible)
        {
            DataRect.Height -= HorizontalScrollBar.Height;
        }
    }

    internal override void PaintFooters(PaintEventArgs e)
    {
    }

    /// <summary>
    /// Pixels by which a column's bottom falls below DataRect.Bottom at the current scroll, where a
    /// positive value means it is cut off. With Top 100, Bottom 300, CellY 180, height 40, divider
    /// 1 and no scroll, the result is 21.
    /// </summary>
    internal override int GetColumnOverflow(int row)
    {
        if (row < 0)
            return 0;
        C1DisplayColumn c = DisplayColumns2[row];
        if (c == null)
            return 0;
        return (DataRect.Top + c.CellY + c.Height + c.ColumnDivider.LineWidth - ColumnScrollOffset - DataRect.Bottom);
    }

    /// <summary>
    /// Sums the height plus divider of each visible frozen column; with FrozenColumnCount at -1 the
    /// loop is skipped and FixedHeight stays 0.
    /// </summary>
    protected internal override void ComputeFixedArea()
    {
        int cols = ColumnCount;
        FixedHeight = 0;
        for (int i = 0; i <= FrozenColumnCount; i++)
        {
            C1DisplayColumn c1c = DisplayColumns2[i];
            if (c1c != null && c1c.Visible)
            {
                FixedHeight += c1c.Height + c1c.ColumnDivider.LineWidth;
            }
        }
    }
    /// <summary>
    /// Frozen columns receive CellY values from 0, and hidden frozen ones get a CellY without
    /// advancing it. Scrollable columns start again at 0 and skip hidden or Frozen entries, which
    /// keep their previous CellY. Heights 20 and 30 with 1-pixel dividers give CellY values 0 and
    /// 21 and a HorizontalScrollRange of 52.
    /// </summary>
    internal override void LayoutColumns()
    {
        int off = 0;
        HorizontalScrollRange = 0;
        int cols = ColumnCount;
        for (int i = 0; i <= FrozenColumnCount; i++)
        {
            C1DisplayColumn c = DisplayColumns2[i];
            if (c != null)
            {
                c.CellY = off;
                if (c.Visible)
                {
                    off += c.Height + c.ColumnDivider.LineWidth;
                }
            }
        }
        off = 0;
        for (int i = FrozenColumnCount + 1; i < cols; i++)
        {
            C1DisplayColumn c1c = DisplayColumns2[i];
            if (c1c != null && c1c.Visible && !c1c.Frozen)
            {
                c1c.CellY = off;
                off += c1c.Height + c1c.ColumnDivider.LineWidth;
                HorizontalScrollRange += c1c.Height + c1c.ColumnDivider.LineWidth;
            }
        }
    }

    internal virtual int GetRowGapHeight()
    {
        return 0;
    }

    /// <summary>
    /// Gives each shown record its OffsetX and accumulates ScrollBase. Three records 101 wide with
    /// no gap get offsets 0, 101 and 202 and a ScrollBase of 303. Records that are not shown keep
    /// their old offset and add nothing to ScrollBase.
    /// </summary>
    internal override void LayoutRows()
    {
        int off = 0;
        ScrollBase = 0;
        if (Rows2.Count == 0)
        {
            return;
        }
        for (int n = Math.Min(RowCount2, Rows2.Count), i = 0; i < n; i++)
        {
            BaseGrid.ViewRow r = Rows2[i];
            if (r != null && r.IsShown)
            {
                r.OffsetX = off;
                off += GetColumnWidth2(i) + GetRowGapHeight();
                ScrollBase += GetColumnWidth2(i) + GetRowGapHeight();
            }
        }
    }

    /// <summary>
    /// Places the drag image 7 pixels to the right of the target header, 5 pixels above its top
    /// edge when IsBeforeAnchorColumn holds and 5 pixels above its bottom edge otherwise; Theme is
    /// cast to DragImage for this.
    /// </summary>
    internal override void ShowDropIndicator(int row, Point d)
    {
        bool up = IsBeforeAnchorColumn(row, d);
        Rectangle rt = GetHeaderCellRect(row);
        Point pt;
        if (up)
        {
            pt = new Point(rt.Right + 7, rt.Top - 5);
        }
        else
        {
            pt = new Point(rt.Right + 7, rt.Bottom - 5);
        }
        ((DragImage)Theme).MoveTo(pt);
    }

    /// <summary>
    /// Adds up the height of col, counted even if hidden, and of each visible column after it. Once
    /// the sum reaches DataRect.Height the result is false. If the sum never reaches it, the result
    /// is true unless col is the first visible column.
    /// </summary>
    internal override bool IsColumnClippedLeft(int col)
    {
        C1DisplayColumn c = DisplayColumns2[col];
        int len = c.Height + c.ColumnDivider.LineWidth;
        for (int i = col + 1; i < this.ColumnCount; i++)
        {
            c = this.DisplayColumns2[i];
            if (c.Visible)
            {
                len += c.Height + c.ColumnDivider.LineWidth;
            }

            if (len >= DataRect.Height)
                return false;
        }

        return col != FindFirstVisibleColumn(0);
    }

    internal override Cursor GetNormalCursor()
    {
        return (Cursor)BaseGrid.Frame.cursorCache[EditKind.RowSelect];
    }
    internal override Cursor GetSplitCursor()
    {
        return (Cursor)BaseGrid.Frame.cursorCache[EditKind.ColumnSelect];
    }
    /// <summary>
    /// A point within 3 pixels of the right edge of the selector corner above the header strip
    /// shows the east-west sizing cursor, and LastHoverColumn is set to -1 to mark a header-width
    /// resize for CommitColumnResize.
    /// </summary>
    internal virtual bool TrySetSplitCursor(Point hp)
    {
        Rectangle rc = GetRowBounds(-1);
        if (hp.Y >= rc.Top && hp.Y <= rc.Bottom && Math.Abs(hp.X - rc.Right) < 3)
        {
            SetHostCursor(Cursors.SizeWE);
            LastHoverColumn = -1;
            return true;
        }
        return false;
    }
    /// <summary>
    /// The first visible column with hidden columns before it checks the column just before it,
    /// with rc cut to 1 pixel high; other columns check the next one. A hidden, sizable neighbour
    /// is offered for unhiding when the point is 3 to 6 pixels under rc's bottom. Otherwise the
    /// bottom edge within 3 pixels resizes Col, and a plain header click shows the select cursor.
    /// </summary>
    private bool UpdateHeaderCursor(int Col, Point hp)
    {
        C1DisplayColumn c = DisplayColumns2[Col];
        if (c != null && c.Visible)
        {
            Rectangle rc = GetHeaderCellRect(Col);
            int next = Col;
            if (Col == FindFirstVisibleColumn(0) && Col != 0)
            {
                next = Col - 1;
                rc.Height = 1;
            }
            else if (next != ColumnCount - 1)
            {
                next++;
            }
            C1DisplayColumn nextcol = DisplayColumns2[next];
            if (next != Col && !nextcol.Visible && nextcol.AllowSizing && hp.X >= rc.Left && hp.X <= rc.Right && hp.Y - rc.Bottom >= 3 && hp.Y - rc.Bottom <= 6)
            {
                SetHostCursor((Cursor)BaseGrid.Frame.cursorCache[EditKind.ColumnSizeDown]);
                ActiveColumn = next;
                return true;
            }
            else if (c.AllowSizing && hp.X >= rc.Left && hp.X <= rc.Right && Math.Abs(hp.Y - rc.Bottom) < 3)
            {
                SetHostCursor(Cursors.SizeNS);
                ActiveColumn = Col;
                return true;
            }
            else if (!c.ButtonHeader && AllowHeaderClick && rc.Contains(hp))
            {
                SetHostCursor((Cursor)BaseGrid.Frame.cursorCache[EditKind.RowSelect]);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks in order of priority: the header cells (frozen ones first), then the header-width
    /// splitter, then the right edges and bodies of the record selectors. The first match sets the
    /// cursor and returns; if nothing matches, the hover state is cleared and the default cursor
    /// restored.
    /// </summary>
    internal override void UpdateCursorForHit(Point hp)
    {
        if (ColumnHeaders)
        {
            if (FrozenColumnCount > -1)
            {
                for (int i = 0; i <= FrozenColumnCount; i++)
                {
                    if (UpdateHeaderCursor(i, hp))
                    {
                        return;
                    }
                }
            }
            for (int i = GetFirstVisibleColumn(false); i <= GetLastVisibleColumn(false); i++)
            {
                if (UpdateHeaderCursor(i, hp))
                {
                    return;
                }
            }
        }

        if (AllowRowSizing2)
        {
            if (ColumnHeaders && TrySetSplitCursor(hp))
            {
                return;
            }
            for (int i = GetFirstVisibleRow(); i >= 0 && i <= GetLastVisibleRow(); i++)
            {
                Rectangle rt = GetRowBounds(i);
                rt = ScaleRect(rt);
                // Selectors are visited from left to right, so once one starts past the data
                // area's right edge none of the later ones can match.
                if (rt.Left > DataRect.Right) break;
                if (hp.Y >= rt.Top && hp.Y <= rt.Bottom && Math.Abs(hp.X - rt.Right) < 3)
                {
                    SetHostCursor(Cursors.SizeWE);
                    LastHoverColumn = i;
                    return;
                }
                else if (AllowColumnResize && rt.Contains(hp))
                {
                    SetHostCursor((Cursor)BaseGrid.Frame.cursorCache[EditKind.ColumnSelect]);
                    return;
                }
            }
        }

        //default cursor
        ActiveColumn = -1;
        LastHoverColumn = -1;
        ResetHostLayout();
    }

    /// <summary>
    /// Limits the mouse during a column-height drag to the header cell's width, running from its
    /// top to 2 pixels below the bottom of the data area, converted to screen coordinates.
    /// </summary>
    internal override void ClipCursorForRowResize()
    {
        Rectangle rc = GetResizeBounds(LastHoverColumn, ActiveColumn);
        rc.Height = DataRect.Bottom - rc.Top + 2;
        rc = ToScreenRect(rc);
        Cursor.Clip = rc;
    }

    /// <summary>
    /// The drag does not begin when the current edit cannot be ended or the grid does not hold
    /// focus. Otherwise the start point and the RowSplit state are recorded before the cursor is
    /// clipped and the first guide line is drawn.
    /// </summary>
    protected override void BeginVerticalResizing(Point curPt)
    {
        if (!ExitEdit())
        {
            return;
        }
        if (!Grid.ContainsFocus)
        {
            return;
        }
        MouseDownLocation = curPt;
        DragState = ModeKind.RowSplit;
        ClipCursorForRowResize();
        DrawVerticalGuide(MouseDownLocation);
    }
    /// <summary>
    /// The guide is drawn again at MouseDownLocation and the clip and drag state are released. The
    /// new height is the drop Y minus the header top, so Y 145 under a top of 120 gives 25. Zero or
    /// less hides the column. A cancelled ColResize event or a non-sizable column restores both
    /// values; otherwise the layout is rebuilt and the last-visible-column cache cleared.
    /// </summary>
    internal override void CommitRowResize()
    {
        DrawVerticalGuide(MouseDownLocation);
        ReleaseCursorClip();
        ResetHostLayout();
        DragState = ModeKind.Idle;
        Rectangle rc = GetResizeBounds(LastHoverColumn, ActiveColumn);
        int ds = MouseDownLocation.Y - rc.Top;
        C1DisplayColumn c = DisplayColumns2[ActiveColumn];
        bool bBackupVisible = c.Visible;
        int iBackupHeight = c.Height;
        if (ds <= 0)
        {
            ds = 0;
            c.Visible = false;
        }
        else
        {
            c.Visible = true;
            c.Height = ds;
        }
        ColResizeEventArgs e = new ColResizeEventArgs(ActiveColumn, c);
        Grid.RaiseColResize(e);
        if (e.Cancel || !c.AllowSizing)
        {
            c.Height = iBackupHeight;
            c.Visible = bBackupVisible;
        }
        else
        {
            RecalculateLayout(false);
            InvalidateHost();
            AnchorRow = AnchorRowIndex = -1;
        }
        InvalidateColumn(0);
    }

    /// <summary>
    /// Restricts painting to the record selector strip: DataRect's horizontal span, starting under
    /// the caption, RecordSelectorSize tall.
    /// </summary>
    internal override void ClipToVisibleArea(PaintEventArgs e)
    {
        Rectangle rt = DataRect;
        rt.Y = ClientRect.Y;
        if (Caption2.Length != 0)
        {
            rt.Y += CaptionHeight3;
        }
        rt.Height = RecordSelectorSize;
        e.Graphics.SetClip(rt);
    }

    /// <summary>
    /// Limits the mouse during a record-width drag to run from the hovered selector's left edge to
    /// the right edge of the data area.
    /// </summary>
    internal override void ClipCursorForColumnResize()
    {
        Rectangle rc = GetRowBounds(LastHoverColumn);
        rc.Width = DataRect.Right - rc.Left;
        rc = ToScreenRect(rc);
        Cursor.Clip = rc;
    }

    /// <summary>
    /// Caps a child grid's height at the distance from the top of CornerRectangle to the bottom of
    /// the current record's last visible column cell.
    /// </summary>
    internal override int GetChildGridHeight(GaldaTia grid)
    {
        int capWidth = grid.Bounds.Height;
        Rectangle rt = ComputeCellRect(CurrentRow, GetLastVisibleColumn(false));
        return Math.Min(capWidth, rt.Bottom - CornerRectangle.Top);
    }

    internal override void PaintEmptyRows(PaintEventArgs e)
    {
    }
    internal override void PaintEmptyRows2(PaintEventArgs e)
    {
    }
    /// <summary>
    /// In AllRows mode the width goes to the shared setting and the default, and the record's own
    /// width is reset to -1. In IndividualRows mode the grid line is subtracted first, because
    /// GetColumnWidth2 adds it back: 101 is stored as 100 and later read as 101. Any other mode
    /// changes nothing.
    /// </summary>
    internal void SetRowSize(int col, int width)
    {
        switch (this.AllowRowSizing)
        {
            case RowSizingEnum.AllRows:
                {
                    ViewColumnWidthSetting = width;
                    DefaultColumnWidth = width;
                    Rows2[col].RowSize.Width = -1;
                }
                break;
            case RowSizingEnum.IndividualRows:
                Rows2[col].RowSize.Width = width - GridLineStyle.LineWidth;
                break;
        }
    }
    /// <summary>
    /// The new width is the drop X minus the selector's left edge, and LastHoverColumn of -1 means
    /// the header strip. The old value is saved before the change is applied and the RowResize
    /// event raised. On cancel the old value is put back. Either way, shared settings relayout
    /// every view through the view manager, while individual widths relayout only this view.
    /// </summary>
    internal override void CommitColumnResize()
    {
        ResetHostState();
        DrawHorizontalGuide(MouseDownLocation);
        Rectangle hc = GetRowBounds(LastHoverColumn);
        ReleaseCursorClip();
        ResetHostLayout();
        DragState = ModeKind.Idle;

        int dx = MouseDownLocation.X - hc.Left;
        int oldWidthVal = DefaultColumnWidth;
        if (LastHoverColumn == -1)
        {
            oldWidthVal = ViewCaptionWidthSetting;
        }
        else if (GetRowSizingMode() == RowSizingEnum.IndividualRows)
        {
            oldWidthVal = Rows2[LastHoverColumn].Width;
        }

        if (LastHoverColumn == -1)
        {
            ViewCaptionWidthSetting = dx;
        }
        else
        {
            SetRowSize(LastHoverColumn, dx);
        }

        // fire event
        C1.Win.GaldaTia.CancelEventArgs cancelEvent = new C1.Win.GaldaTia.CancelEventArgs();
        Grid.RaiseRowResize(cancelEvent);
        if (cancelEvent.Cancel)
        {
            // undo
            if (LastHoverColumn == -1)
            {
                ViewCaptionWidthSetting = oldWidthVal;
                Grid.viewManager.UpdateAllViewsLayout();
            }
            else
            {
                switch (GetRowSizingMode())
                {
                    case RowSizingEnum.AllRows:
                        ViewColumnWidthSetting = oldWidthVal;
                        DefaultColumnWidth = oldWidthVal;
                        Rows2[LastHoverColumn].RowSize.Width = -1;
                        Grid.viewManager.UpdateAllViewsLayout();
                        break;
                    case RowSizingEnum.IndividualRows:
                        Rows2[LastHoverColumn].RowSize.Width = oldWidthVal;
                        RecalculateLayout(false);
                        break;
                }
            }
            InvalidateHost();
        }
        else
        {
            if (GetRowSizingMode() == RowSizingEnum.AllRows)
            {
                Grid.viewManager.UpdateAllViewsLayout();
            }
            else
            {
                RecalculateLayout(false);
            }
            InvalidateHost();
        }
        ResetTopBottomRow();
    }

    /// <summary>
    /// Measures each visible column's display text for the record Col, translated through
    /// ValueItems when translation is on and an entry is found. The largest measurement plus the
    /// grid line becomes the record's width through SetRowSize, which honours the sizing mode, and
    /// the layout is rebuilt afterwards.
    /// </summary>
    protected internal override void AutoSizeRow(int Col)
    {
        Graphics g = Grid.CreateGraphics();

        int iColCnt = DisplayColumns2.Count;
        int newWidth = 0;
        for (int i = 0; i < iColCnt; i++)
        {
            C1DisplayColumn dispCol = DisplayColumns2[i];
            if (dispCol.Visible)
            {
                Style style = GetCellStyle(Col, dispCol, false, false);
                C1DataColumn dataCol = dispCol.m_dataCol;

                string StrData = GetData(Col, dispCol, -1).ToString();
                ValueItems vi = dataCol.ValueItems;
                if (vi != null && vi.Translate && vi.Values.Count > 0)
                {
                    ValueItem Aitem = vi.TranslateValue(StrData);
                    if (Aitem != null && Aitem.DisplayValue is string)
                    {
                        StrData = (string)Aitem.DisplayValue;
                    }
                }

                GetCellBounds2(Col, i);
                int curCellWidth = style.MeasureTextHeight(g, StrData);
                if (curCellWidth > newWidth)
                {
                    newWidth = curCellWidth;
                }
            }
        }
        g.Dispose();
        SetRowSize(Col, newWidth + GridLineStyle.LineWidth);
        RecalculateLayout(false);
        InvalidateHost();
        ResetTopBottomRow();
    }

    /// <summary>
    /// The left offset, which scrolls the stacked columns, is kept only while the vertical bar is
    /// needed; otherwise it is reset to 0.
    /// </summary>
    internal override void UpdateHorizontalScroll()
    {
        int delta = 0;
        if (NeedsVerticalScrollBar())
        {
            delta = GetLeftOffset();
        }
        SetLeftOffset(delta);
    }
    /// <summary>
    /// The top row acts here as the horizontal pixel offset across the records. It is kept only
    /// while the horizontal bar is needed, is otherwise reset to 0, and is then written back to the
    /// horizontal bar.
    /// </summary>
    internal override void UpdateVerticalScroll()
    {
        int delta = 0;
        if (NeedsHorizontalScrollBar())
        {
            delta = GetTopRow();
        }
        SetTopRow(delta);
        SetVerticalScroll(delta);
    }
    /// <summary>
    /// Keeps a record-scroll value within the horizontal bar's Minimum and Maximum, since that bar
    /// carries the top row in this view.
    /// </summary>
    internal override int ClampVerticalScroll(int value)
    {
        if (value < HorizontalScrollBar.Minimum)
        {
            value = HorizontalScrollBar.Minimum;
        }
        else if (value > HorizontalScrollBar.Maximum)
        {
            value = HorizontalScrollBar.Maximum;
        }
        return value;
    }

    internal override void SetVerticalScroll(int value)
    {
        if (HorizontalScrollBar.Visible)
        {
            HorizontalScrollBar.Value = ClampVerticalScroll(value);
        }
    }

    /// <summary>
    /// The vertical bar spans the total height of the scrollable columns: a HorizontalScrollRange
    /// of 500 with a data height of 200 gives a Maximum of 499 and a LargeChange of 200.
    /// </summary>
    internal override void UpdateVerticalScrollBar()
    {
        VerticalBar.Minimum = 0;
        VerticalBar.Maximum = Math.Max(0, HorizontalScrollRange - 1);
        VerticalBar.LargeChange = Math.Max(0, DataRect.Height);
        VerticalBar.SmallChange = 1;
    }

    internal override int ClampHorizontalScroll(int value)
    {
        if (value > VerticalBar.Maximum)
            value = VerticalBar.Maximum;
        return value;
    }

    internal override void SetHorizontalScroll(int value)
    {
        if (VerticalBar.Visible)
        {
            VerticalBar.Value = value;
        }
    }

    /// <summary>
    /// The horizontal bar spans the record widths less the trailing gap: a ScrollBase of 303 with
    /// no gap gives a Maximum of 302, and LargeChange is the data width, never less than 1.
    /// </summary>
    internal override void UpdateHorizontalScrollBar()
    {
        HorizontalScrollBar.Minimum = 0;
        HorizontalScrollBar.Maximum = ScrollBase - GetRowGapHeight() - 1;
        HorizontalScrollBar.LargeChange = Math.Max(1, DataRect.Width);
        HorizontalScrollBar.SmallChange = 1;
    }

    /// <summary>
    /// The scroll events and the base handlers are crossed because the vertical bar moves columns
    /// and the horizontal bar moves records.
    /// </summary>
    internal override void OnVerticalScroll(ScrollEventArgs e)
    {
        base.OnHorizontalScroll(e);
    }
    internal override void OnHorizontalScroll(ScrollEventArgs se)
    {
        base.OnVerticalScroll(se);
    }

    /// <summary>
    /// Arrow keys first go to any open drop-down; otherwise Down and Up move between the stacked
    /// columns through the base column moves.
    /// </summary>
    internal override void MoveDown()
    {
        if (HandleDropDownKey(Keys.Down)) return;
        base.MoveToNextColumn();
    }
    internal override void MoveUp()
    {
        if (HandleDropDownKey(Keys.Up)) return;
        base.MoveToPreviousColumn();
    }
    /// <summary>
    /// The flag is turned off around the base move so that any call reaching this class's
    /// HandleDropDownKey during it returns false.
    /// </summary>
    internal override void MoveToPreviousColumn()
    {
        KeyNavigationEnabled = false;
        base.MoveUp();
        KeyNavigationEnabled = true;
    }
    internal override void MoveToNextColumn()
    {
        KeyNavigationEnabled = false;
        base.MoveDown();
        KeyNavigationEnabled = true;
    }
    /// <summary>
    /// Page keys jump to the last or first column through the base methods; this class's own
    /// MoveToFirstColumn and MoveToLastColumn do nothing.
    /// </summary>
    internal override void PageDown()
    {
        if (HandleDropDownKey(Keys.Next)) return;
        base.MoveToLastColumn();
    }
    internal override void PageUp()
    {
        if (HandleDropDownKey(Keys.Prior)) return;
        base.MoveToFirstColumn();
    }
    internal override void MoveToFirstColumn()
    {
    }

    internal override void MoveToLastColumn()
    {
    }
    internal override bool HandleDropDownKey(Keys pageAction)
    {
        return KeyNavigationEnabled && base.HandleDropDownKey(pageAction);
    }

    /// <summary>
    /// Calculate for computeing the height and width of the view object and returns its dimension.
    /// </summary>
    /// <returns>Rectangle with the height and width of view object.</returns>
    internal override Rectangle GetRowAreaWithFooter()
    {
        // Adds the selector strip above the data area, joined with the frozen band when one
        // exists, by moving the top up and adding RecordSelectorSize to the height.
        Rectangle viewObjRect = DataRect;
        if (FrozenColumnCount > -1)
        {
            viewObjRect = Rectangle.Union(DataRect, FrozenRect);
        }
        if (RecordSelectors)
        {
            viewObjRect.Y -= RecordSelectorSize;
            viewObjRect.Height += RecordSelectorSize;
        }
        return viewObjRect;
    }

    internal override Rectangle GetInvalidRect()
    {
        // The repaint area is the data area widened to the left by the header strip when headers
        // are shown.
        Rectangle r = DataRect;
        if (ColumnHeaders)
        {
            r.X -= HeaderWidth;
            r.Width += HeaderWidth;
        }
        return r;
    }

    /// <summary>
    /// The two scroll overrides are crossed over to the opposite base methods; this one also
    /// invalidates every record after the scroll.
    /// </summary>
    internal override void ScrollViewport(int row, int newVH)
    {
        base.ScrollRowsVertically(row, newVH);
        InvalidateAllRows();
    }
    internal override void ScrollRowsVertically(int row, int newVH)
    {
        base.ScrollViewport(row, newVH);
    }
    internal override void ScrollToNextRowPosition()
    {
    }

    /// <summary>
    /// Sums the widths from the given record to the last one and returns false as soon as the sum
    /// passes the data width: with three records 101 wide and a width of 250, the sum reaches 303
    /// on the third and the result is false.
    /// </summary>
    internal override bool FitsInView(int row)
    {
        int total = GetColumnWidth2(row);
        row++;
        for (int i = row; i < RowCount2; i++)
        {
            total += GetColumnWidth2(i);
            if (total > DataRect.Width)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The offset is changed so that the record's right edge lines up with the data area's right
    /// edge. With Left 50, Right 350, OffsetX 400, width 101 and TopRow 0, delta is 201. When that
    /// would take TopRow below 0, the next record is tried instead, and the recursion ends once the
    /// index passes the last record.
    /// </summary>
    internal override void ScrollRowIntoView(int row)
    {
        if (row < 0 || row > Rows2.Count - 1)
        {
            return;
        }
        BaseGrid.ViewRow r = Rows2[row];
        int delta = DataRect.Left + r.OffsetX + GetColumnWidth2(row) - TopRow - DataRect.Right;
        if (TopRow + delta < 0)
        {
            ScrollRowIntoView(row + 1);
            return;
        }
        SetTopRow(TopRow + delta);
        SetVerticalScroll(TopRow);
    }

    internal override int GetRowIndex(int col)
    {
        return Rows2[col].OffsetX;
    }
    internal override int GetColumnLeft(int col)
    {
        return DisplayColumns2[col].CellY;
    }

    /// <summary>
    /// Returns the first visible column whose span contains position, since the test reduces to
    /// CellY &lt;= position &lt; CellY + height. With CellY values 0, 21 and 52 and position 30,
    /// the column at 21 is chosen. When nothing matches, the first visible column searched is
    /// returned.
    /// </summary>
    internal override int FindColumnAtPosition(int position, bool includeFrozen = false)
    {
        int first = 0;
        if (includeFrozen)
        {
            first = FindFirstVisibleColumn(0);
        }
        else
        {
            first = FindFirstVisibleColumn(FrozenColumnCount + 1);
        }
        int firstC = first;
        for (int i = first; i < ColumnCount; i++)
        {
            C1DisplayColumn c = DisplayColumns2[i];
            if (c != null && c.Visible)
            {
                int height = c.Height + c.ColumnDivider.LineWidth;
                int bot1 = c.CellY + DataRect.Top - position;
                int bot2 = bot1 + height;
                if (DataRect.Top >= bot1 && DataRect.Top < bot2)
                {
                    firstC = i;
                    break;
                }
            }
        }
        return firstC;
    }

    /// <summary>
    /// Uses the cached value while AnchorRowIndex is 0 or more. Otherwise the default is the last
    /// visible column, and the scan looks for the first visible column whose scrolled span
    /// straddles DataRect.Bottom; the result stays cached until something resets it to -1.
    /// </summary>
    internal override int GetLastVisibleColumn(bool includeFrozen = false)
    {
        if (AnchorRowIndex >= 0)
        {
            return AnchorRowIndex;
        }
        AnchorRowIndex = FindPrevVisibleColumn(ColumnCount - 1);
        for (int i = FindColumnAtPosition(0, includeFrozen); i < ColumnCount; i++)
        {
            C1DisplayColumn c = DisplayColumns2[i];
            if (c != null && c.Visible)
            {
                int top = DataRect.Top + c.CellY - ColumnScrollOffset;
                int height = c.Height + c.ColumnDivider.LineWidth;
                if (top <= DataRect.Bottom && top + height >= DataRect.Bottom)
                {
                    AnchorRowIndex = i;
                    break;
                }
            }
        }
        return AnchorRowIndex;
    }

    /// <summary>
    /// Binary search over records for the one whose scrolled span covers DataRect.Left, which
    /// relies on OffsetX growing from left to right as LayoutRows assigns it. An empty range falls
    /// back to the first visible record from 0.
    /// </summary>
    internal override int FindRowAtPosition(int low, int high, int scroll)
    {
        if (low > high)
        {
            return FindFirstVisibleRow(0);
        }
        int mid = (high + low) / 2;
        int left = GetCellOffset(mid, scroll);
        if (DataRect.Left >= left && DataRect.Left < left + GetColumnWidth2(mid))
        {
            return FindFirstVisibleRow(mid);
        }
        if (left > DataRect.Left)
        {
            return FindRowAtPosition(low, mid - 1, scroll);
        }
        return FindRowAtPosition(mid + 1, high, scroll);
    }

    /// <summary>
    /// Cached in EditRowIndex until that is set back to -1. It defaults to the last record, and the
    /// scan from the first visible record picks the first shown one whose span straddles
    /// DataRect.Right.
    /// </summary>
    internal override int GetLastVisibleRow()
    {
        int count = RowCount2;
        if (EditRowIndex != -1)
        {
            return EditRowIndex;
        }
        EditRowIndex = count - 1;
        if (EditRowIndex >= 0)
        {
            for (int i = GetFirstVisibleRow(); i >= 0 && i < count; i++)
            {
                int left = GetRowOffset(i);
                if (left <= DataRect.Right && left + GetColumnWidth2(i) >= DataRect.Right && Rows[i].IsShown)
                {
                    EditRowIndex = i;
                    break;
                }
            }
        }
        return EditRowIndex;
    }

    /// <summary>
    /// Height of the selector strip across the top: RowHeight when record selectors are on,
    /// otherwise 0, so every layout step that adds it is then unaffected.
    /// </summary>
    protected int RecordSelectorSize
    {
        get
        {
            if (!RecordSelectors)
            {
                return 0;
            }
            return RowHeight;
        }
    }

    /// <summary>
    /// The block at the top right above the vertical bar, as wide as the bar and 2 *
    /// SplitDividerWidth + 2 pixels tall.
    /// </summary>
    internal override Rectangle CornerRectangle
    {
        get
        {
            Rectangle r = ClientRect;
            r.Location = new Point(ClientRect.Right - VScrollBar.Width, ClientRect.Top);
            r.Height = SplitDividerWidth * 2 + 2;
            r.Width = VScrollBar.Width;
            return r;
        }
    }

    internal override int ContentWidth
    {
        get
        {
            return (DefaultColumnWidth + GridLineStyle.LineWidth);
        }
    }

    /// <summary>
    /// Stored on the grid rather than on the view, so a change made through one view affects every
    /// view; this is why AllRows resizing calls UpdateAllViewsLayout.
    /// </summary>
    internal int ViewColumnWidthSetting
    {
        get
        {
            return ((GaldaTia)(object)Grid).ViewColumnWidth;
        }
        set
        {
            ((GaldaTia)(object)Grid).ViewColumnWidth = value;
        }
    }

    internal int ViewCaptionWidthSetting
    {
        get
        {
            return ((GaldaTia)(object)Grid).ViewCaptionWidth;
        }
        set
        {
            ((GaldaTia)(object)Grid).ViewCaptionWidth = value;
        }
    }

    /// <summary>
    /// Returns 0 and ignores writes when Grid is not the expected grid type.
    /// </summary>
    internal int ViewRowHeightSetting
    {
        get
        {
            GaldaTia tg = (object)Grid as GaldaTia;
            if (tg == null)
                return 0;

            return tg.ViewRowHeight;
        }
        set
        {
            GaldaTia tg = (object)Grid as GaldaTia;
            if (tg == null)
                return;

            tg.ViewRowHeight = value;
        }
    }
    /// <summary>
    /// The getter always reports false, so values stored by the setter never show through this
    /// property.
    /// </summary>
    public override bool FilterBar
    {
        get
        {
            return false;
        }
        set
        {
            filterBar = value;
        }
    }

    /// <summary>
    /// Copies this view's left offset to each other view that has the same HeaderRowCount, so their
    /// column scrolling stays in step.
    /// </summary>
    internal override void SyncColumnSplits()
    {
        int newWidth = GetLeftOffset();
        foreach (BaseGrid.View v in Grid.splitCollection)
        {
            if (v != this && HeaderRowCount == v.HeaderRowCount)
            {
                v.SetLeftOffset(newWidth);
            }
        }
    }
    /// <summary>
    /// Copies this view's top row to each other view with the same ColumnSpacing and updates their
    /// scroll bars to match.
    /// </summary>
    internal override void SyncSplitRows()
    {
        int newheight = GetTopRow();
        foreach (BaseGrid.View v in Grid.splitCollection)
        {
            if (v != this && ColumnSpacing == v.ColumnSpacing)
            {
                v.SetTopRow(newheight);
                v.SetVerticalScroll(v.TopRow);
            }
        }
    }
    /// <summary>
    /// Draws only for the active, ready view with columns, and skips a hidden current column. The
    /// cell is clipped to its frozen or data band. DottedRowBorder replaces the cell's Y and height
    /// with a box from below the grid caption, the view caption and the selector strip, covering
    /// all visible columns plus one pixel each. The box is drawn on a new Graphics from the grid
    /// and on the paint Graphics.
    /// </summary>
    internal override void PaintMarquee(PaintEventArgs e)
    {
        if (MarqueeActive && IsHostReady && Grid.viewManager.ActiveView == this &&
            ColumnCount > 0)
        {
            Rectangle rc = GetCellBounds2(CurrentRow, CurrentColumn);
            C1DisplayColumn c = DisplayColumns2[CurrentColumn];
            if (!c.Visible)
            {
                return;
            }

            if (c.ButtonText) rc.Inflate(-1, -1);

            if (CurrentColumn <= FrozenColumnCount)
            {
                rc.Intersect(FrozenRect);
            }
            else
            {
                rc.Intersect(DataRect);
            }

            if (Marquee == MarqueeEnum.DottedRowBorder)
            {
                int captionHeight = Grid.Caption != "" ? Grid.CaptionHeight : 0;
                int infoBarHeight = Caption2 != "" ? CaptionHeight3 : 0;
                rc.Y = 0;
                if (RecordSelectors)
                {
                    rc.Y = RowHeight;
                }
                rc.Y += captionHeight + infoBarHeight;
                int fheight = 0;
                for (int i = 0; i < DisplayColumns.Count; i++)
                {
                    if (DisplayColumns[i].Visible)
                        fheight = fheight + DisplayColumns[i].Height + 1;
                }

                rc.Height = fheight;
                using (Style ds = GetCellStyle(CurrentRow, c, false, false))
                {
                    using (Pen pen = new Pen(ds.MarqueeBorderColor, 1f))
                    {
                        using (Pen penFore = new Pen(ds.ForeColor, 1f))
                        {
                            using (Graphics grfx = Grid.CreateGraphics())
                            {
                                DrawMarqueeBorder(Marquee, pen, penFore, grfx, rc);
                            }
                            DrawMarqueeBorder(Marquee, pen, penFore, e.Graphics, rc);
                        }
                    }
                }
            }
            else
            {
                base.PaintMarquee(e);
            }
        }
    }
}
