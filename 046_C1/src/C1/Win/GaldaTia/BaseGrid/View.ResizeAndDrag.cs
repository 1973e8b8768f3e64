/*
 * Runs the grid view's pointer gestures: sizing rows and columns by dragging a guide line,
 * reordering columns by dragging an image of their header, extending a mouse selection, and
 * auto-sizing columns and rows, along with the scrolling and current-cell moves these need. The
 * shared DragState field records which gesture is active, and MouseDownLocation holds the press
 * point or the last guide position. Begin methods set both, update methods redraw from them, and
 * commit or end methods clear them through ResetMouseState. UpdateCursorForHit runs on hover to
 * pick a cursor and record ActiveColumn or LastHoverColumn, which the later resize calls read.
 * Column moves, column resizes and row resizes raise grid events whose Cancel flag makes the code
 * restore the earlier state. OnAutoScrollTimer brings ScrollTimer ticks onto the UI thread, where
 * AutoScrollTick scrolls and extends the drag in progress.
 */
#region Usings

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;
using C1.Util.Win;

#endregion

namespace C1.Win.GaldaTia.BaseGrid
{
    public partial class View : IDisposable, IStateful, IGridContext
    {

        ///<summary>
        ///Scrolls the column with the given display index into view
        ///</summary>
        internal void ScrollToColumn(int a)
        {
            // A column that is already fully shown needs no scrolling, so the offset is left as it
            // is.
            if (IsColumnFullyVisible(a))
                return;
            // Left-to-right layouts hand the work to the ScrollColumnIntoView and
            // ScrollColumnToLeft helpers; only right-to-left layouts reach the manual offset
            // arithmetic further down.
            if (!IsRightToLeft)
            {
                if (a < this.GetFirstVisibleColumn(false))
                {
                    ScrollColumnIntoView(a);
                    return;
                }

                else if (a == GetLastVisibleColumn(false))
                {
                    // Reaching this point means the last visible column is only partly shown. It
                    // is pulled to the left edge only when exposeCellMode is ScrollOnSelect;
                    // otherwise it stays clipped.
                    if (Grid.exposeCellMode == ExposeCellModeEnum.ScrollOnSelect)

                        ScrollColumnToLeft(GetLastVisibleColumn(false));

                    return;
                }

                else
                {
                    ScrollColumnIntoView(a);
                    return;
                }
            }
            // In right-to-left mode only indexes above FrozenColumnCount are scrolled. Frozen
            // columns, up to and including that index, keep their place.
            if (a > FrozenColumnCount)
            {
                var x = GetColumnLeft2(a);
                if (x < DataRect.Left)
                {
                    // The column starts left of the data area, so the offset grows by the hidden
                    // amount. With DataRect.Left 20, x 5 and offset 30, the new offset is 15 + 30
                    // = 45. Negative results are clamped to 0.
                    var newval = (DataRect.Left - x) + ColumnScrollOffset;
                    if (newval < 0) newval = 0;
                    SetLeftOffset(newval);
                    // The scrollbar is set from ColumnScrollOffset after SetLeftOffset, so the
                    // thumb matches the offset just applied.
                    SetHorizontalScroll(ColumnScrollOffset);
                }
                else if (x + GetColumnWidth(a) > DataRect.Right)
                {
                    // The column ends past the right edge, so the overflow comes off the offset.
                    // With x 300, width 80 and DataRect.Right 350 the overflow is 30, and an
                    // offset of 30 becomes 0.
                    var newval = ColumnScrollOffset - ((x + GetColumnWidth(a)) - DataRect.Right);
                    if (newval < 0) newval = 0;
                    SetLeftOffset(newval);
                    SetHorizontalScroll(ColumnScrollOffset);
                }

            }
            return;
        }

        ///<summary>
        ///Sets the RowColDisplayIndex
        ///</summary>
        internal void SetCurrentCell(int a, int b)
        {


            // a is the row and b the column display index. b is replaced by what
            // FindFirstVisibleColumn returns for it, and a negative result ends the call with
            // nothing changed.
            b = FindFirstVisibleColumn(b);

            if (b < 0)
                return;



            // The column is already current and in view, so only the row has to move, through
            // MoveToRow.
            if (CurrentColumn == b && !IsColumnOutOfView(b))

                MoveToRow(a, false);

            else
            {
                // The column changes, so it is scrolled first; the row and cell work that follows
                // then sees the new horizontal layout.
                ScrollToColumn(b);

                // A row index outside Rows2, or a row that is already current and in view, needs
                // only the column changed. SelectColumn keeps CurrentRow.
                if (a < 0 || a > Rows2.Count - 1 ||
                    (CurrentRow == a && !IsRowOutOfView(a)))

                    SelectColumn(b, true);



                else
                {
                    // Otherwise the row is brought into view first, and then the three-argument
                    // SetCurrentCell overload moves both coordinates.
                    EnsureRowVisible(a,false);
                    SetCurrentCell(a, b, true);
                }
            }
        }

        ///<summary>
        ///Gets whether the column is not the current one in view, using the display index
        ///</summary>
        internal bool IsNewColumn(int a)
        {
            // Uses the same column mapping as SetCurrentCell, so the test is made against the
            // column a selection would actually land on. It is true when that column differs from
            // CurrentColumn or is scrolled out of view.
            a = FindFirstVisibleColumn(a);

            return CurrentColumn != a || IsColumnOutOfView(a);
        }

        ///<summary>
        ///Sets the ColDisplayIndex
        ///</summary>
        internal void SelectColumn(int a,
                        bool b = true)
        {
            // A negative mapped index means there is no visible column to select, and the call
            // does nothing.
            a = FindFirstVisibleColumn(a);
            if (a < 0)
                return;

            // When already on this column and in view, there is no scroll and no cell change. The
            // floating editor is refreshed only if the marquee uses one, no edit is open, and the
            // view is busy or the grid holds focus.
            if (CurrentColumn == a && !IsColumnOutOfView(a))
            {

                if (IsBusy() || Grid.ContainsFocus)
                {
                    if (Marquee == MarqueeEnum.FloatingEditor && !IsEditing)
                        UpdateFloatingEditor(false);
                }

                return;
            }

            // Scrolls before SetCurrentCell so the new cell is placed against the updated offset.
            // CurrentRow is kept as the row.
            ScrollToColumn(a);
            SetCurrentCell(CurrentRow, a, b);
        }

        /// <summary>
        /// Tests the point against the button of the current cell.
        /// </summary>
        internal virtual bool IsPointOnButton(Point target)
        {
            return IsPointOnButton(target, CurrentRow, CurrentColumn);
        }
        /// <summary>
        /// Returns true when the point hits the cell button of the given row and column. Columns
        /// that cannot take focus or have neither button flag never report a hit.
        /// </summary>
        internal virtual bool IsPointOnButton(Point target, int row, int col)
        {
            if (col < 0)
                return false;

            C1DisplayColumn dispColumn = DisplayColumns2[col];
            if (dispColumn == null)
                return false;

            if (!dispColumn.AllowFocus)
                return false;
            
            // Columns with neither Button nor ButtonText have no button. ButtonText columns treat
            // the whole cell as the button, so the point itself is not checked for them.
            if (!dispColumn.Button && !dispColumn.ButtonText)
                return false;

            if (dispColumn.ButtonText)
                return true;

            //// compute bounds
            string val = GetData(row, dispColumn, -1).ToString();
            // The cell style is fetched for the cell's text so that GetCellRectangle can turn the
            // raw cell bounds into the style's cell rectangle before the button strip is cut from
            // it.
            Style lineStyle = GetCellStyle(row, col, val, false);
            Rectangle rect = ComputeCellRect(row, col);
            rect = lineStyle.GetCellRectangle(rect);
            // The button hotspot is a strip at the right edge as wide as the system vertical
            // scrollbar. With a cell area at X 100, width 120, and a scrollbar width of 17, the
            // strip is X 203, width 17.
            rect.X = rect.Right - SystemInformation.VerticalScrollBarWidth;
            rect.Width = SystemInformation.VerticalScrollBarWidth;
            // With ToButton stretch, the strip is also cut to the horizontal scrollbar height,
            // measured from the cell's top.
            if (dispColumn.m_dataCol.ButtonStretch == C1.Framework.Stretch.ToButton)
            {
                rect.Height = SystemInformation.HorizontalScrollBarHeight;
            }

            if (rect.Contains(target))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Only the current cell's button is considered. A hit raises ButtonClick for CurrentColumn
        /// and, for combo columns, closes the dropdown if it is open or opens it otherwise.
        /// </summary>
        internal virtual bool ClickButtonAt(Point a)
        {
            if (IsPointOnButton(a))
            {
                Grid.RaiseButtonClick(new ColEventArgs(CurrentColumn, DisplayColumns2[CurrentColumn]));
                if (HasCombo())
                {
                    if (IsDropDownOpen)
                        CloseDropDown(false);
                    else
                        OpenDropDown(true);
                }
                // True tells the caller that the click went to the button.
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only when TryGetCellAt finds a cell at p and that cell is CurrentRow and
        /// CurrentColumn. Points off every cell give false.
        /// </summary>
        bool IsPointOnCurrentCell(Point p)
        {
            int dr, nc;
            if (TryGetCellAt(p, out dr, out nc))
            {
                if (dr == CurrentRow && nc == CurrentColumn)
                    return true;
            }
            return false;
        }

        ///<summary>
        ///Draws a reversible vertical line through a given point
        ///</summary>
        internal void DrawVerticalGuide(Point a)
        {
        // The line runs across the view at a.Y, from ClientBounds.Left to DataRect.Right.
        Point a2 = a;
        a2.X = ClientBounds.Left;

            // MouseDownLocation keeps the line's start point. Passing it back in redraws the same
            // line, and CommitRowResize reads its Y as the row's new bottom edge.
            MouseDownLocation = a2;
        Point b = a;
        b.X = DataRect.Right;

        Win32.DrawReversibleLine(
                Grid, a2, b);
        }

        ///<summary>
        ///Removes any clip mask on the mouse cursor
        ///</summary>
        internal void ReleaseCursorClip()
        {
            // Setting Cursor.Clip to Rectangle.Empty lifts the confinement, so the cursor can move
            // anywhere on screen again.
            System.Windows.Forms.Cursor.Clip = Rectangle.Empty;
        }

        /// <summary>
        ///Used in row resizing functions to set the
        ///mouse cursor clipping region
        /// </summary>
        internal virtual void ClipCursorForRowResize()
        {
            // LastHoverColumn holds the row index UpdateCursorForHit stored when it showed the
            // SizeNS cursor. The clip starts 3 px below that row's top and runs to 2 px below
            // DataRect.Bottom. For a row top of 40 and a DataRect.Bottom of 300, the clip is Y 43
            // with height 259, so the height CommitRowResize computes is at least 3.
            Rectangle rect = GetRowBounds(LastHoverColumn);
            //rect is the rect of the resized row

            rect.Y += 3;

            //Inflate the height to cover all the Data Area
            rect.Height = DataRect.Bottom - rect.Top + 2;

            // Cursor.Clip works in screen coordinates, so the client rectangle is converted first.
            rect = ToScreenRect(rect);
            System.Windows.Forms.Cursor.Clip = rect;
        }

        ///<summary>
        ///Allows row sizing using extended resizing style
        ///</summary>
        protected virtual void BeginVerticalResizing(Point p)
        {
            // The gesture starts only when row sizing is enabled, any open edit can be closed, and
            // the grid has focus.
            if (RowSizing == RowSizingEnum.None)
                return;

            if (!ExitEdit())
                return;

            if (!Grid.ContainsFocus)
                return;

            // The clip in force before the gesture is kept in dragRect before
            // ClipCursorForRowResize replaces it.
            dragRect = System.Windows.Forms.Cursor.Clip;

            MouseDownLocation = p;

            // RowSplit is the state EndDragOperation checks to tell a row resize from a column
            // resize.
            DragState = ModeKind.RowSplit;

            ClipCursorForRowResize();

            // The first guide is drawn at the press point; later moves redraw it through
            // UpdateRowResizeLine.
            DrawVerticalGuide(MouseDownLocation);
        }

        ///<summary>
        ///Handles vertical resizing
        ///</summary>
        internal virtual void UpdateRowResizeLine(Point a)
        {

            // Redraws at the stored location first so the reversible drawing removes the old
            // guide. The second call draws at a and stores it as the new MouseDownLocation.
            DrawVerticalGuide(MouseDownLocation);

            DrawVerticalGuide(a);

        }

        /// <summary>
        /// Virtual hook for the sizing mode; the base version returns RowSizing.
        /// </summary>
        internal virtual RowSizingEnum GetRowSizingMode()
        {
            return RowSizing;
        }
        /// <summary>
        /// Stores the height minus the grid line width. A guide height of 25 with a 1 px line gives
        /// 24.
        /// </summary>
        internal virtual void SetRowSizingHeight(int newval)
        {
            Grid.rowHeightPx=
                	newval - GridLineStyle.LineWidth;
        }

        /// <summary>
        ///Ends the row resizing and raises the RowResize event
        /// </summary>
        internal virtual void CommitRowResize()
        {
            // Removes the last guide first, using the position UpdateRowResizeLine left in
            // MouseDownLocation.
            DrawVerticalGuide(MouseDownLocation);

            // Bounds of the row being sized, indexed by the row that UpdateCursorForHit stored in
            // LastHoverColumn.
            Rectangle rect = GetRowBounds(LastHoverColumn);

            this.ReleaseCursorClip();
            ResetHostLayout();
            ResetMouseState();

            // The new height is the guide's Y minus the row's top: a top of 40 and a guide at 65
            // give 25.
            int newval = MouseDownLocation.Y - rect.Top ;

            int oldVal = 0;

            // oldVal records, for each mode, the value the cancel branch writes back.
            switch (GetRowSizingMode())
            {
                case RowSizingEnum.AllRows:
                    oldVal = HorizontalScrollValue;
                    SetRowSizingHeight(newval);
                    break;
                case RowSizingEnum.IndividualRows:
                    oldVal = Rows2[LastHoverColumn].Height;
                    // Individual mode sets only this row's height, again leaving out the grid line
                    // width.
                    Rows2[LastHoverColumn].RowSize.Height =
                        newval - GridLineStyle.LineWidth;
                    break;
            }

            //Invoke RowResize Event....calling application
            //may cancel the resizing
            CancelEventArgs e = new CancelEventArgs();

            // Handlers see the new height already applied and may cancel it.
            Grid.RaiseRowResize(e);

            // On cancel, oldVal is written back and the method returns without a relayout or an
            // invalidation.
            if (e.Cancel)
            {
                switch (GetRowSizingMode())
                {
                    case RowSizingEnum.AllRows:
                        Grid.rowHeightPx = oldVal;	//reset to original row height
                        break;
                    case RowSizingEnum.IndividualRows:
                        Rows2[LastHoverColumn].RowSize.Height = oldVal;
                        //set back to old value
                        break;
                }
                return;
            }
            else
            {
                // A kept change is laid out again: all rows through the view manager, a single row
                // through RecalculateLayout.
                if (GetRowSizingMode() == RowSizingEnum.AllRows)
                    Grid.viewManager.RefreshRowHeights();
                else //Individual Rows
                    RecalculateLayout(false);
            }

            InvalidateHost();
        }

        /// <summary>
        /// Repaints the header cell at headerHotCol, when it is set, inside HeaderBounds. It uses a
        /// temporary Graphics that the using block disposes.
        /// </summary>
        virtual internal void DrawHighlightedColumn(int column, Point a)
        {
            // don't invalidate Select All marquee
            if (headerHotCol != -1)
                using (Graphics g = Grid.CreateGraphics())
                    PaintHeaderCell(g, headerHotCol, HeaderBounds);
        }

        ///<summary>
        ///Draws a reversible horizontal line through a given point
        ///</summary>
        internal void DrawHorizontalGuide(Point a)
        {
            // Draws a reversible vertical line at a.X, from ClientRect.Top down to
            // DataRect.Bottom.
            Point a2 = a;
            a2.Y = ClientRect.Top;

            // The start point is kept so the line can be redrawn in the same place, and
            // CommitColumnResize reads its X as the new column edge.
            MouseDownLocation = a2;
            Point b = a;
            b.Y = DataRect.Bottom;

            Win32.DrawReversibleLine(
                    Grid, a2, b);
        }

        /// <summary>
        ///Used in Horiz resizing functions to set the
        ///mouse cursor clipping region
        /// </summary>
        internal virtual void ClipCursorForColumnResize()
        {
            // Confines the cursor during column sizing, starting from the header rectangle of
            // ActiveColumn.
            Rectangle rect = GetHeaderCellRect(ActiveColumn);

            int right = rect.Right;

            if (IsRightToLeft)
            {

                // Right-to-left: the clip starts at client X 0, and its width is set after
                // conversion to the column's client right edge, so it spans from the view's left
                // to that edge.
                rect.X = 0;

                rect = ToScreenRect(rect);
                rect.Width = right;
            }
            else
            {
                // Left-to-right: the clip runs from the column's left to DataRect.Right. A header
                // at X 100, width 80, gives right 180; with DataRect.Right 600 the width becomes
                // 500.
                rect = ToScreenRect(rect);
                rect.Width += DataRect.Right - right;
            }
            System.Windows.Forms.Cursor.Clip = rect;
        }

        ///<summary>
        ///Ends the horiz/vertical resizing process
        ///</summary>
        internal void EndDragOperation()
        {
            // Abandons a sizing gesture without applying it. Each branch erases the guide for its
            // own direction and releases the cursor clip.
            this.ResetHostState();
            if (DragState == ModeKind.ColumnSplit)
            {
                DrawHorizontalGuide(MouseDownLocation);
                ReleaseCursorClip();
                ResetMouseState();
            }
            // The row branch also resets the host layout, matching the cleanup CommitRowResize
            // does.
            if (DragState == ModeKind.RowSplit)
            {
                DrawVerticalGuide(MouseDownLocation);
                ReleaseCursorClip();
                ResetHostLayout();
                ResetMouseState();
            }
        }

        /// <summary>
        ///handles the start of the Horiz resizing 
        ///using extended Horiz resizing style
        /// </summary>
        protected internal virtual void beginHorizontalResizing(Point p)
        {
            // A press only arms the gesture: the state becomes ColumnMove with the press point
            // stored. The guide and the cursor clip wait until UpdateColumnDrag sees enough
            // movement.
            if (!ExitEdit() || !Grid.ContainsFocus)
                return;

            // The clip in force before the gesture is kept in dragRect.
            dragRect = System.Windows.Forms.Cursor.Clip;
            DragState = ModeKind.ColumnMove;
            MouseDownLocation = p;
            this.RegisterView();

        }

        ///<summary>
        ///Handles the mouse move during the horiz resizing
        ///</summary>
        private void UpdateColumnDrag(Point a)
        {
            // Once sizing is under way, each move erases the old guide and draws the new one.
            if (DragState == ModeKind.ColumnSplit)
            {
                DrawHorizontalGuide(MouseDownLocation);
                DrawHorizontalGuide(a);

            }
            else
            {
                // Sizing starts only after more than 3 px of horizontal travel. With a press at X
                // 200, a move to 203 does nothing, and a move to 204 switches to ColumnSplit with
                // the guide at 204.
                int nd = a.X - MouseDownLocation.X;
                if (System.Math.Abs(nd) > 3)
                {
                    dragRect = System.Windows.Forms.Cursor.Clip;
                    MouseDownLocation = a;
                    DragState = ModeKind.ColumnSplit;
                    // The cursor is clipped before the first guide is drawn, so later moves stay
                    // within the column's sizing range.
                    ClipCursorForColumnResize();
                    DrawHorizontalGuide(MouseDownLocation);
                }
            }
        }
        ///<summary>
        ///Handles the end of the horiz resizing for for both DrawReversible and XOR modes
        ///</summary>
        internal virtual void CommitColumnResize()
        {
            //handles the end of the horiz sizing

            ResetHostState();
            // The guide is erased at its last X and the clip released before the width is worked
            // out from that X.
            DrawHorizontalGuide(MouseDownLocation);
            ReleaseCursorClip();
            
            ResetMouseState();

            Rectangle selRect;
            // ActiveColumn comes from UpdateCursorForHit. The old width and visibility are kept so
            // a cancel can restore them.
            C1DisplayColumn disp = DisplayColumns2[ActiveColumn];
            bool oldVisibile = disp.Visible;
            int oldWidth = disp.Width, delta;

            // A hidden column is being sized back into view; UpdateCursorForHit can choose hidden
            // columns that allow sizing. Its width is measured against a visible column to its
            // left.
            if (!disp.Visible) //em..user us sizing a hidden col?
            {
                //get the prev visible column
                int j = FindPrevVisibleColumn(ActiveColumn - 1);

                // With no visible column before it, a one-pixel rectangle at the left of DataRect
                // is used as the reference.
                if (j < 0) //em an invisible first column
                {
                    //fake the selRect
                    selRect = DataRect;
                    selRect.Width = 1;
                }
                else
                {
                    // Otherwise the reference is the header of FindPrevVisibleColumn applied to j.
                    selRect = GetHeaderCellRect(FindPrevVisibleColumn(j));
                }
            }
            else
                selRect = GetHeaderCellRect(ActiveColumn);

            // The width runs from the header's left to the guide: a left of 100 and a guide at 190
            // give 90.
            delta = MouseDownLocation.X - selRect.Left;

            // For the first visible column, GetLeadingOffset is taken off the width.
            if (ActiveColumn == FindFirstVisibleColumn(0))
                delta -= GetLeadingOffset();

            // For a hidden column, the width is measured from the reference's right edge instead:
            // a right of 180 and a guide at 230 give 50.
            if (!disp.Visible)
                delta = MouseDownLocation.X - selRect.Right;

            // Right-to-left mirrors the measure. A header width of 80 and a delta of 30 give 50.
            if (IsRightToLeft)
                delta = selRect.Width - delta;

            // A width of zero or less hides the column instead of storing a non-positive width.
            if (delta <= 0)
            {
                delta = 0;
                disp.Visible = false;
            }
            else
            {
                disp.Visible = true;
                disp.Width = delta;
            }

            ColResizeEventArgs newColSizeArgs =
                new ColResizeEventArgs(ActiveColumn, DisplayColumns2[ActiveColumn]);

            // Handlers see the new width and visibility already applied; a cancel restores both
            // and skips the relayout.
            Grid.RaiseColResize(newColSizeArgs);

            if (newColSizeArgs.Cancel)
            {
                //reset to first values
                disp.Width = oldWidth;
                disp.Visible = oldVisibile;
                return;
            }

            // If the current column was just hidden, focus moves to the next focusable column to
            // the right, or else to the one on the left. If neither exists, the current column
            // stays.
            if (!disp.Visible &&
                ActiveColumn == CurrentColumn)
            {
                int nIdx = FindNextFocusableColumn(CurrentColumn + 1);
                if (nIdx == -1)
                    nIdx = FindPrevFocusableColumn(CurrentColumn - 1);
                if (nIdx > -1)
                    SelectColumn(nIdx, true);
            }

            // Layout is recalculated before the overflow test so the test uses the new widths.
            RecalculateLayout(false);

            // A negative overflow on the last visible column makes the view scroll so that column
            // sits at the left.
            if (GetColumnOverflow(GetLastVisibleColumn(false)) < 0)
                ScrollColumnToLeft(GetLastVisibleColumn(false));

            InvalidateHost();

            // Both row anchor values are reset to -1 after a column resize.
            AnchorRow = AnchorRowIndex = -1;

            UpdateColumnSizeRatios();

        }

        ///<summary>
        ///Determines whether resizing is allowed
        ///</summary>
        internal virtual bool CanResizeBetween(int firstVisIdx, int altIdx)
        {
            // The base version allows every pair; overrides can refuse a boundary.
            return true;
        }

        ///<summary>
        ///Updates the mouse cursor and row/col indexs if
        ///the point is over a separator in the column heading bar
        ///</summary>
        internal virtual void UpdateCursorForHit(Point a)
        {
            // Chooses the hover cursor and records ActiveColumn or LastHoverColumn. Header tests
            // run first and return as soon as a cursor is chosen. Row edges are tested next, and
            // if nothing matches, both indexes are reset to -1.
            int n = VisibleColumnCount2;

            bool allowH = HasColumnHeaders && n > 0;

            if (allowH)
            {
                // check if over Select All area
                Rectangle selRect = HeaderBounds;
                // When frozen columns exist, their area is joined to the header band for the
                // vertical test.
                if (FrozenColumnCount > -1)
                    selRect = Rectangle.Union(HeaderBounds, FrozenBounds);

                // The vertical test is inclusive at both the top and the bottom of the band.
                if (a.Y >= selRect.Top && a.Y <= selRect.Bottom)//do the point is over 
                //heading area?
                {
                    int vIndex = -1;

                    // found is false when no header lies under the point.
                    var found = TryHitTestColumn(a, out vIndex);



                    Rectangle nr = Rectangle.Empty;
                    int tColumn;
                    C1DisplayColumn ctc;
                    bool right = false;
                    if (found)
                    {
                        // tColumn starts just left of the hit column, for the hidden-column scan
                        // below. right is true when X is 3–6 px inside the left edge
                        // (left-to-right) or 3–6 px past the right edge (right-to-left); a left
                        // edge of 100 gives 103–106.
                        tColumn = vIndex - 1;
                        ctc = DisplayColumns2[vIndex];
                        nr = GetHeaderCellRect(vIndex);
                        if (!IsRightToLeft)
                            right = a.X >= nr.Left + 3
                                   && a.X <= nr.Left + 3 * 2;
                        else
                            right = a.X >= nr.Right + 3
                                   && a.X <= nr.Right + 3 * 2;

                    }
                    else
                    {
                        // Past the last header, the last visible column is taken. The boundary
                        // counts as found only when X is 3–6 px beyond its right edge
                        // (left-to-right) or its left edge; a right edge of 500 gives 503–506.
                        tColumn = vIndex = ColumnCount - 1;

                        while (vIndex > -1 && !DisplayColumns2[vIndex].Visible)
                            vIndex--;

                        ctc = DisplayColumns2[vIndex];
                        nr = GetHeaderCellRect(vIndex);

                        if (!IsRightToLeft)
                        {
                            var rt = (a.X >= nr.Right + 3
                                   && a.X <= nr.Right + 3 * 2);
                            right = rt;
                            found = rt;
                        }
                        else
                        {
                            var rt = (a.X >= nr.Left + 3
                                  && a.X <= nr.Left + 3 * 2);
                            right = rt;
                            found = rt;
                        }
                    }

                    if (found)
                    {

                        //test for column to the left of a sizing point
                        if (right)
                        {
                            // In that band, the scan walks left over hidden columns next to the
                            // boundary. The first one that allows sizing gets the ColumnSize
                            // cursor and becomes ActiveColumn, which lets CommitColumnResize show
                            // it again. The scan stops at the first visible column.
                            for (; tColumn > -1 && !DisplayColumns2[tColumn].Visible;tColumn--)
                            {
                                if (DisplayColumns2[tColumn].AllowSizing)
                                {
                                    SetHostCursorFromObject(Frame.cursorCache[EditKind.ColumnSize]);
                                    ActiveColumn = tColumn;
                                    return;
                                }
                            }
                        }

                        //test for right side
                        if (!IsRightToLeft &&
                            Math.Abs(a.X - nr.Left) < 3 ||
                            IsRightToLeft && (Math.Abs(a.X - nr.Right) < 3))
                        {
                            // Within 3 px of the hit column's leading edge, the edge belongs to
                            // the previous visible column, so vIndex moves there. If there is
                            // none, or CanResizeBetween refuses, the method returns without
                            // changing the cursor or the indexes.
                            int orig = vIndex;
                            vIndex = FindPrevVisibleColumn(vIndex - 1);
                            if (vIndex < 0) return;
                            if (!CanResizeBetween(orig, vIndex)) return;
                            ctc = DisplayColumns2[vIndex];
                        }

                        // The sizing cursor needs AllowSizing, Y within nr, and X within 3 px of
                        // either edge of nr. An edge at 180 accepts X 178–182. nr is still the hit
                        // column's rectangle even after vIndex has moved.
                        if (ctc.AllowSizing
                            && a.Y >= nr.Top
                            && a.Y <= nr.Bottom)
                        {
                            if (Math.Abs(a.X - nr.Right) < 3 ||
                                Math.Abs(a.X - nr.Left) < 3)//
                            {
                                SetHostCursor(System.Windows.Forms.Cursors.SizeWE);
                                ActiveColumn = vIndex;
                                return;
                            }
                        }

                        // Over a header or footer area of the column, the default cursor is shown.
                        if (ctc.IsInHeaderBounds(a))
                        {
                            SetHostCursor(System.Windows.Forms.Cursors.Default);
                        }
                        else if (ctc.IsInFooterBounds(a))
                        {
                            SetHostCursor(System.Windows.Forms.Cursors.Default);
                        }
                        else
                        {
                            // Elsewhere in the column's header inside the band, the column-select
                            // cursor is shown for plain headers when header clicks are allowed.
                            // Button headers get it only while Ctrl is held.
                            if (
                                    !ctc.ButtonHeader &&
                                    AllowHeaderClick && nr.Contains(a) &&
                                    (
                                    selRect.Contains(a)
                                    ))

                            {
                                SetHostCursorFromObject(Frame.cursorCache[EditKind.ColumnSelect]);
                                return;
                            }
                            else
                                if (
                                    (System.Windows.Forms.Control.ModifierKeys & Keys.Control) != 0 &&
                                    ctc.ButtonHeader &&
                                    AllowHeaderClick && nr.Contains(a))
                            {
                                SetHostCursorFromObject(Frame.cursorCache[EditKind.ColumnSelect]);
                                return;
                            }

                        }
                    }
                }
            }
            // Row tests cover each index from the first to the last visible row. Indexes outside
            // Rows2 also pass the filter.
            if (AllowRowSizing2)
            {
                //if we're at the bottom of the column area, no need to check
                //below the line

                if (n > 0 && Rows2.Count > 0)
                {
                    int vr;
                    for (vr = GetFirstVisibleRow(); vr <= GetLastVisibleRow(); vr++)
                    {
                        if (vr <= -1 || Rows2.Count <= vr || Rows2[vr].Visible)
                        {
                            var rc = GetRowBounds(vr);
                            rc = ClipRowRect(rc);
                            // Within 3 px of a row's bottom edge, across its width, the SizeNS
                            // cursor is shown. The row index goes into LastHoverColumn for
                            // ClipCursorForRowResize and CommitRowResize.
                            if (RowSizing != RowSizingEnum.None &&
                                 a.X >= rc.Left &&
                                 a.X <= rc.Right && Math.Abs(a.Y - rc.Bottom) < 3)
                            {
                                SetHostCursor(System.Windows.Forms.Cursors.SizeNS);
                                LastHoverColumn = vr;
                                return;
                            }
                            // Inside the row with AllowColumnResize set, the row-select cursor is
                            // shown. For a row with an error, a point inside the adjusted
                            // rectangle moves on to the next row instead.
                            if (AllowColumnResize && rc.Contains(a))
                            {
                                if (HasRowError(vr))
                                {
                                    rc = AdjustForScrollBar(rc);
                                    if (rc.Contains(a))
                                        continue;
                                }

                                SetHostCursorFromObject(Frame.cursorCache[EditKind.RowSelect]);
                                return;
                            }
                        }
                    }
                }
            }
            // Nothing matched, so both hover indexes are cleared to -1 and the host layout is
            // reset.
            ActiveColumn = -1;
            LastHoverColumn = -1;
            ResetHostLayout();
        }

        ///<summary>
        ///Test for the column currently pointed at
        ///</summary>
        internal virtual int GetColumnAtPoint2(Point a)
        {
            // Frozen columns 0 through FrozenColumnCount are checked first, then the scrolling
            // range. With FrozenColumnCount 1, columns 0 and 1 are tested first; with -1 the
            // frozen pass is skipped.
            var fixedContainerCol = FrozenColumnCount;
            //check if over a fixed col
            if (HasColumnHeaders)
            {

                if (fixedContainerCol > -1)
                {
                    for (int fixedOrigIdx = 0; fixedOrigIdx <= fixedContainerCol; fixedOrigIdx++)
                    {
                        C1DisplayColumn disp = DisplayColumns2[fixedOrigIdx];
                        if (disp != null && disp.Visible)
                        {
                            Rectangle colRect = GetHeaderCellRect(fixedOrigIdx);
                            if (colRect.Contains(a))
                                return fixedOrigIdx;
                        }
                    }
                }

                // Next come the scrolling columns, from the first to the last visible one, testing
                // each visible column's header rectangle.
                for (int col = GetFirstVisibleColumn(false); col <= GetLastVisibleColumn(false); col++)
                {
                    C1DisplayColumn disp = DisplayColumns2[col];
                    if (disp != null && disp.Visible)
                    {
                        if (GetHeaderCellRect(col).Contains(a))
                            return col;
                    }
                }
            }

            // Returns -1 when there are no column headers or no header contains the point.
            return -1;
        }

        ///<summary>
        ///Gets the row displayindex at the specified point
        ///</summary>
        internal virtual int GetRowIndexAtPoint(Point a)
        {
            // The base view returns -1 for every point; views that can hit-test rows override
            // this.
            return -1;
        }


        ///<summary>
        ///Test for the footer column currently pointed at
        ///</summary>
        internal virtual int GetPrintColumnAtPoint(Point a)
        {

            // Runs the same two-pass search as GetColumnAtPoint2, but against footer cell
            // rectangles and only when HasFooter is set.
            var fixedRows = FrozenColumnCount;
            //look through the fixed columns first
            if (HasFooter)
            {
                if (fixedRows > -1)
                {
                    for (int n = 0; n <= fixedRows; n++)
                    {
                        C1DisplayColumn disp = DisplayColumns2[n];
                        if (disp != null && disp.Visible)
                        {
                            Rectangle rowRect = GetFooterCellRect(n);

                            if (rowRect.Contains(a))
                                return n;
                        }
                    }
                }
                // then look through the scrolling columns
                int c = GetFirstVisibleColumn(false);
                int n2 = GetLastVisibleColumn(false);
                for (int n3 = c; n3 <= n2; ++n3)
                {
                    C1DisplayColumn disp = DisplayColumns2[n3];
                    if (disp != null && disp.Visible)
                    {
                        Rectangle ncell = GetFooterCellRect(n3);

                        if (ncell.Contains(a))
                            return n3;
                    }
                }
            }

            return -1;
        }

        ///<summary>
        ///Gets whether dragging is allowed
        ///</summary>
        internal virtual bool HasRows
        {
            get{
                // True only when column dragging is enabled and more than one column is visible.
                return AllowColumnDrag && VisibleColumnCount2 > 1;
            }
        }
       

        ///<summary>
        ///Handle the start of the column dragging operation
        ///in nonlinear mode
        ///</summary>
        internal virtual void BeginColumnDrag(Point a, int origIdx)
        {
            // A drag is armed only if dragging is allowed and any open edit can be closed.
            if (!HasRows)
                return;

            if (!ExitEdit())
                return;


            // The source and target both start at origIdx. A release before any target change
            // therefore leaves the order alone, because OnColumnDragMouseUp compares the two.
            HorizontalOffset2 = MoveToIndex = origIdx;
            MouseDownLocation = a;
            DragState = ModeKind.ColumnDragPending;
            // The dead zone is a 1×1 rectangle inflated to 3×3 around the press, covering X-1 to
            // X+1. StartColumnDragFeedback starts the visible drag once the pointer leaves it.
            ClientRect2 = new Rectangle(MouseDownLocation.X, MouseDownLocation.Y, 1, 1);
            ClientRect2.Inflate(1, 1);

            RegisterView();
        }

        ///<summary>
        ///Safety test used in dragging operation
        ///</summary>
        internal virtual bool StartColumnDragFeedback(Point a)
        {
            bool found = false;
            // Acts only while a drag is pending, and returns true only on the move that switches
            // to ColumnDrag.
            if (DragState == ModeKind.ColumnDragPending)
            {

                if (!ClientRect2.Contains(a))
                {
                    DragState = ModeKind.ColumnDrag;
                    MouseDownLocation = a;
                    // The dragged column's caption is drawn, in its heading style, into a bitmap
                    // the size of its header cell.
                    Rectangle rect = GetHeaderCellRect(HorizontalOffset2);
                    Bitmap nbmp;
                    Graphics g;
                    C1DisplayColumn disp = DisplayColumns2[HorizontalOffset2];
                    nbmp = new Bitmap(rect.Width, rect.Height);
                    g = Graphics.FromImage(nbmp);

                    //construct the header image
                    disp.HeadingStyle.DrawTextCell(g,
                        new Rectangle(0, 0, rect.Width, rect.Height),
                        disp.m_dataCol.Caption);
                    // The image form's move and up events drive the rest of the drag.
                    // EndColumnDrag removes these same handlers.
                    DragImageForm x = Grid.tooltipController;
                    x.MouseMove += UpdateColumnDropTarget;
                    x.MouseUp += OnColumnDragMouseUp;

                    g.Dispose();
                    x.ShowImage(nbmp);
                    // With one visible column, the No cursor is shown, which OnColumnDragMouseUp
                    // treats as an invalid drop.
                    if (VisibleColumnCount2 == 1)
                        SetHostCursor(System.Windows.Forms.Cursors.No);
                    else
                        SetHostCursor((Cursor)Frame.cursorCache[EditKind.ColumnMove]);
                    found = true;
                }
            }
            return found;
        }

        ///<summary>
        ///Safety test used in dragging operation
        ///</summary>
        internal bool IsValidDropTarget(int newOrigIdx, Point a)
        {
            // allowMove is true when the dragged column is frozen, meaning its index is at most
            // FrozenColumnCount. Frozen and scrolling columns cannot trade places: with
            // FrozenColumnCount 1, dragging 0 to 3 or 4 to 1 is rejected, while 0 to 1 is
            // accepted.
            bool allowMove = HorizontalOffset2 <= FrozenColumnCount;
            if (newOrigIdx >= 0)
                if ((allowMove &&
                    newOrigIdx > FrozenColumnCount)
                    ||
                    ((!allowMove) &&
                     newOrigIdx <= FrozenColumnCount))
                    return false;

            // When no header is under the point, only the areas past either end are checked.
            if (newOrigIdx < 0)
            {
                // Right of the last visible header, a frozen column's drop is refused when that
                // last column is a scrolling one.
                int index = GetLastVisibleColumn(false);
                Rectangle rect = GetHeaderCellRect(index);
                if (a.X > rect.Right &&
                    allowMove &&
                    index > FrozenColumnCount)
                    return false;

                // Left of the first column (the first visible overall when frozen columns exist),
                // a scrolling column's drop is refused when that column is frozen.
                var index1 = GetFirstVisibleColumn(false);
                if (FrozenColumnCount > -1)
                    // don't allow locall column to move into scrolling pane
                    index1 = FindFirstVisibleColumn(0);
                rect = GetHeaderCellRect(index1);
                if (a.X < rect.Left &&
                    !allowMove && index1 <= FrozenColumnCount)
                    return false;

            }
            return true;
        }

        ///<summary>
        ///Handles the mouse move operation for the move column
        ///DragDrop operation
        ///</summary>
        internal virtual void UpdateColumnDropTarget(Point a)
        {
            int co = -1;

            // At the horizontal edge, the timer takes over through AutoScrollTick and the drop
            // target is left unchanged.
            if (IsOutsideViewBounds(a))//'hit the edge of the grid while dragging
            {
                ScrollTimer.Start();//'start the movement
                return;
            }
            else
            {
                // Back inside, the timer stops and the column under the pointer is looked up.
                ScrollTimer.Stop();//'stop the movement
                co = GetColumnAtPoint2(a);

                // Right of the last header that is in view, the target becomes that last column.
                if (co < 0)//we're not on the heading but maybe to the right of the last col?
                {
                    int vIndex = GetLastVisibleColumn(false);
                    if (!IsColumnOutOfView(vIndex))
                    {
                        Rectangle rect = GetHeaderCellRect(vIndex);

                        if (a.X > rect.Right)
                            co = vIndex;
                    }
                }
            }


            // An invalid target shows the No cursor and keeps the previous MoveToIndex. A valid
            // one restores the move cursor.
            if (!IsValidDropTarget(co, a))
            {
                SetHostCursor(System.Windows.Forms.Cursors.No);
                return;
            }
            else
                SetHostCursor((Cursor)Frame.cursorCache[EditKind.ColumnMove]);

            // A target of -1 that passed the check reaches SetDropTarget, which then hides the
            // indicator.
            SetDropTarget(co, a);
        }

        internal virtual void UpdateColumnDropTarget(object o, MouseEventArgs e)
        {
            // The event's coordinates are relative to the image form, so the grid-client position
            // is taken from the screen cursor instead.
            Point p = Control.MousePosition;
            p = ToClientPoint(p);
            UpdateColumnDropTarget(p);
        }

        ///<summary>
        ///Ends the move column operation
        ///</summary>
        internal void EndColumnDrag()
        {
            // Undoes what the drag set up: unhooks the image-form handlers, hides the image and
            // indicator, stops auto-scroll and releases the clip.
            DragImageForm x = Grid.tooltipController;
            x.MouseMove -= UpdateColumnDropTarget;
            x.MouseUp -= OnColumnDragMouseUp;
            x.HideImage();
            ScrollTimer.Stop();//'stop the movement
            Theme.HideCurrent();
            ResetMouseState();
            ReleaseCursorClip();
        }

        ///<summary>
        ///Handles the movement of a column when the column is in
        ///non linear mode and dragged to a new position.
        ///This hanlders is also responsible for generating the
        ///ColumnMove Event
        ///</summary>
        internal virtual void OnColumnDragMouseUp(object o, MouseEventArgs e)
        {
            // Cleanup runs first so the image and timer stop even when no move happens.
            EndColumnDrag();

            // A No cursor left by the last target update marks an invalid drop, and nothing moves.
            if (Grid.Cursor == System.Windows.Forms.Cursors.No) //hit an illegal region
                return;

            // Moves the column by removing it and inserting it again. For [A,B,C,D] with source 0
            // and target 2, removal gives [B,C,D] and insertion gives [B,C,A,D].
            if (HorizontalOffset2 != MoveToIndex)  //hit an illegal region or tried to move to same column
            {
                //get the column we want to move
                C1DisplayColumn disp = DisplayColumns2[HorizontalOffset2];
                //send the move column event
                ColMoveEventArgs cevent = new ColMoveEventArgs(HorizontalOffset2, MoveToIndex, disp);
                //Remove the column
                DisplayColumns2.RemoveAt(HorizontalOffset2);
                //re-insert the column ar its new position
                DisplayColumns2.Insert(MoveToIndex, disp);

                // Layout and the row cache are refreshed before the event, so handlers see the new
                // order.
                LayoutColumns();
                ClearRowCache();
                Grid.RaiseColMove(cevent);

                // On cancel, RestoreColumnOrder reverses the move and the layout is rebuilt again.
                if (cevent.Cancel)
                {
                    RestoreColumnOrder(cevent);
                    //'Remove& Reinsert
                    LayoutColumns();
                    ClearRowCache();
                }

                InvalidateHost();
            }
        }

        internal void RestoreColumnOrder(ColMoveEventArgs a)
        {
        // Removes the column at a.Position and reinserts it at a.ColIndex. For [B,C,A,D] with
        // Position 2 and ColIndex 0, the result is [A,B,C,D].
        C1DisplayColumn disp = DisplayColumns2[a.Position];
        DisplayColumns2.RemoveAt(a.Position);
        DisplayColumns2.Insert(a.ColIndex, disp);
        }

        ///<summary>
        ///Safety test to see if the mouse is over the edge of the column area
        ///</summary>
        internal virtual bool IsOutsideViewBounds(Point a)
        {
            // Only X is tested, so dragging above or below the grid never counts as outside.
            return a.X < ClientBounds.Left ||
                   a.X > ClientBounds.Right;
        }

        private void AutoScrollTick()
        {
            // The timer is stopped on entry, and each branch that should keep scrolling restarts
            // it. Each tick therefore makes one step, and scrolling ends once no branch restarts
            // it.
            ScrollTimer.Stop();

            // IsAutoScrolling is true for the length of the tick.
            IsAutoScrolling = true;

            // The live cursor position is read, because the tick carries no pointer data.
            Point p = Control.MousePosition;
            p = ToClientPoint(p);

            switch (DragState)
            {
                case ModeKind.ColumnDrag:
                    // dir is in scroll terms: in right-to-left layouts, left of the grid means 1
                    // and right of it means -1.
                    int dir = 0;
                    if (p.X < ClientBounds.Left)
                        dir = IsRightToLeft ? 1 : -1;
                    else if (p.X > ClientBounds.Right)
                        dir = IsRightToLeft ? -1 : 1;
                    if (dir == -1) //mouse is left of the grid
                    {
                        if (p.X < ClientBounds.Left)
                        {
                            // Scrolls back one small step only while the first scrolling column is
                            // partly hidden or is not the first visible column overall; then that
                            // column becomes the drop target.
                            int index = GetFirstVisibleColumn(false);
                            if (IsColumnOutOfView(index) ||
                                index != FindFirstVisibleColumn(0))
                            {
                                ScrollEventArgs s = new ScrollEventArgs(System.Windows.Forms.ScrollEventType.SmallDecrement, 0);

                                OnHorizontalScroll(s);
                                // Refresh paints at once, so the drop indicator is placed against
                                // the scrolled headers.
                                Grid.Refresh();
                                SetDropTarget(GetFirstVisibleColumn(false), p);

                            }
                            else
                            {
                                index = GetFirstVisibleColumn(false);
                            }
                            ScrollTimer.Start();
                        }
                    }
                    else if (dir == 1)// right
                    {
                        // Scrolls forward while the last visible column is partly hidden or is not
                        // the last visible column overall. A fully shown last column is first
                        // advanced to the next visible column.
                        int index = GetLastVisibleColumn(false);

                        if (IsColumnOutOfView(index) ||
                            index != FindPrevVisibleColumn(ColumnCount - 1))
                        {

                            if (!IsColumnOutOfView(index))
                            {
                                index = FindFirstVisibleColumn(index + 1);
                            }

                            ScrollToColumn(index);
                            Grid.Refresh();
                            SetDropTarget(GetLastVisibleColumn(false), p);
                        }
                        ScrollTimer.Start();
                    }
                    break;
                // While a selection is pending, vertical auto-scroll replaces the selection with
                // the whole row now at the edge.
                case ModeKind.SelectPending: //'we're selecting
                    if (p.Y < ClientBounds.Top)
                    {
                        ScrollEventArgs s = new ScrollEventArgs(System.Windows.Forms.ScrollEventType.SmallDecrement, 0);

                        OnVerticalScroll(s);
                        SaveSelectionState(false);
                        CellNavigator.ClearSelection();
                        Grid.rowNavigator.Reset();
                        if (Grid.multiSelectMode == MultiSelectEnum.None)
                            ColumnSelection.ClearSelection();
                        ColumnSelection.SelectRow(GetFirstVisibleRow(), true);
                        ApplySelection();
                        ScrollTimer.Start();

                    }
                    else if (p.Y > ClientBounds.Bottom)
                    {
                        ScrollEventArgs s = new ScrollEventArgs(System.Windows.Forms.ScrollEventType.SmallIncrement, 0);

                        OnVerticalScroll(s);
                        SaveSelectionState(false);
                        CellNavigator.ClearSelection();
                        Grid.rowNavigator.Reset();
                        if (Grid.multiSelectMode == MultiSelectEnum.None)
                            ColumnSelection.ClearSelection();
                        ColumnSelection.SelectRow(GetLastVisibleRow(), true);
                        ApplySelection();
                        ScrollTimer.Start();
                    }
                    break;
                // In a range selection, the horizontal and vertical edges are checked separately,
                // so a diagonal pointer scrolls both ways in one tick and stretches the range to
                // the edge column and row.
                case ModeKind.RangeSelect:
                    if (p.X < ClientBounds.Left)
                    {
                        ScrollEventArgs s = new ScrollEventArgs(System.Windows.Forms.ScrollEventType.SmallDecrement, 0);

                        OnHorizontalScroll(s);
                        SaveSelectionState(false);
                        Grid.rowNavigator.UpdateColumns(this, GetFirstVisibleColumn(false));
                        ApplySelection();
                        ScrollTimer.Start();

                    }
                    else if (p.X > ClientBounds.Right)
                    {
                        ScrollEventArgs s = new ScrollEventArgs(System.Windows.Forms.ScrollEventType.SmallIncrement, 0);

                        OnHorizontalScroll(s);
                        SaveSelectionState(false);
                        Grid.rowNavigator.UpdateColumns(this, GetLastVisibleColumn(false));
                        ApplySelection();
                        ScrollTimer.Start();
                    }
                    if (p.Y < ClientBounds.Top)
                    {
                        ScrollEventArgs s = new ScrollEventArgs(System.Windows.Forms.ScrollEventType.SmallDecrement, 0);

                        OnVerticalScroll(s);
                        SaveSelectionState(false);
                        Grid.rowNavigator.UpdateRows(this, GetFirstVisibleRow());
                        ApplySelection();
                        ScrollTimer.Start();
                    }
                    else if (p.Y > ClientBounds.Bottom)
                    {
                        ScrollEventArgs s = new ScrollEventArgs(System.Windows.Forms.ScrollEventType.SmallIncrement, 0);

                        OnVerticalScroll(s);
                        SaveSelectionState(false);
                        Grid.rowNavigator.UpdateRows(this, GetLastVisibleRow());
                        ApplySelection();
                        ScrollTimer.Start();
                    }
                    break;
            }
            IsAutoScrolling = false;
        }

        private void OnAutoScrollTimer(object a, ElapsedEventArgs b)
        {
            // System.Timers.Timer can raise Elapsed on a worker thread. When that happens, Invoke
            // runs the tick on the grid's thread and waits for it to finish.
            if (Grid.InvokeRequired)
            {
                AutoScrollHandler method =new AutoScrollHandler(AutoScrollTick);
                Grid.Invoke(method);
                return;
            }
            
            AutoScrollTick();
        }


        ///<summary>
        ///Handles the Mouse down move operation required by the mouse multiselect
        ///</summary>
        private void BeginRangeSelection(Point a, int row, int col)
        {
            // Only Extended multi-select arms a drag selection. It uses the same 3×3 dead zone as
            // column dragging.
            if (Grid.multiSelectMode == MultiSelectEnum.Extended)
            {
                RefreshSelectionState();
                MouseDownLocation = a;
                DragState = ModeKind.SelectPending;//'selecting type
                ClientRect2 = new Rectangle(MouseDownLocation.X, MouseDownLocation.Y, 1, 1);

                ClientRect2.Inflate(1, 1);

                // DragAnchor holds the column in X and the row in Y.
                DragAnchor = new Point(col, row);
            }
        }

        ///<summary>
        ///Handles the Mouse move operation required by the mouse multiselect
        ///</summary>
        private void UpdateMouseSelection(Point a)
        {
            int c;
        int r;

            // The gesture is cancelled when the edit cannot close, the grid loses focus, or the
            // buttons held are anything other than the left button alone.
            if (!ExitEdit() || !Grid.ContainsFocus || System.Windows.Forms.Control.MouseButtons != System.Windows.Forms.MouseButtons.Left)
            {
                CancelMouseSelection();
                return;
            }


            switch (DragState)
            {
                case ModeKind.SelectPending:

                    // Moves inside the dead zone do nothing.
                    if (!ClientRect2.Contains(a))
                    {
                        if (TryGetCellAt(a, out r, out c))
                        {
                            // Over a cell other than the anchor, the mode switches to a range from
                            // the anchor to that cell. A true result from ApplySelection ends
                            // mouse tracking; otherwise the view registers to keep receiving
                            // moves.
                            if (DragAnchor.X != c || DragAnchor.Y != r)
                            {
                                SaveSelectionState(false);
                                DragState = ModeKind.RangeSelect;
                                Grid.rowNavigator.UpdateSelection(this, DragAnchor.Y, DragAnchor.X);
                                Grid.rowNavigator.UpdateSelection(this, r, c);
                                if (ApplySelection())
                                {
                                    ResetMouseState();
                                }
                                else
                                {
                                    RegisterView();
                                }
                            }
                        }
                        else
                        {
                            // Off any cell: outside ClientRect, auto-scroll starts; inside, if the
                            // point is over a row's rectangle, that whole row is selected.
                            if (!ClientRect.Contains(a))
                                ScrollTimer.Start();
                            else
                            {
                                ScrollTimer.Stop();
                                if (TryGetRowRectAt(a, out c))
                                {
                                    SaveSelectionState(false);
                                    CellNavigator.ClearSelection();
                                    Grid.rowNavigator.Reset();
                                    if (Grid.multiSelectMode == MultiSelectEnum.None)
                                        ColumnSelection.ClearSelection();
                                    ColumnSelection.SelectRow(c, true);
                                    ApplySelection();
                                    RegisterView();
                                }
                            }
                        }
                    }
                    break;
                case ModeKind.RangeSelect:
                    // In range mode, moves inside the view stretch the range to the cell under the
                    // pointer, and moves outside start auto-scroll.
                    if (ClientRect.Contains(a))
                    {
                        ScrollTimer.Stop();

                        if (TryGetCellAt(a, out r, out c))
                        {
                            SaveSelectionState(false);
                            bool b = Grid.rowNavigator.UpdateSelection(this, r, c);

                            ApplySelectionChange(b, false, true);
                        }
                    }
                    else
                        ScrollTimer.Start();
                    break;
            }
        }

        ///<summary>
        ///Ends the multi-select operation
        ///</summary>
        internal void CancelMouseSelection()
        {
            // Stops auto-scroll and clears both host and mouse state without touching the
            // selection.
            ScrollTimer.Stop();
            ResetHostState();
            ResetMouseState();
        }

        ///<summary>
        ///safety check used in column dragging
        ///</summary>
        internal virtual bool IsBeforeAnchorColumn(int newOrigIndex, Point a)
        {
            //'a is used in the datagridview dragging operation

            if (!IsRightToLeft)
                return newOrigIndex < HorizontalOffset2;//original idx of col being draged
            // In left-to-right layouts a target before the dragged column returns true;
            // right-to-left uses >= so that an equal index also counts. With a source of 3, a
            // target of 1 gives true and 5 gives false.
            return newOrigIndex >= HorizontalOffset2; //need >= for RTL
        }

        ///<summary>
        ///Shows the dragging line
        ///</summary>
        internal virtual void ShowDropIndicator(int newOrigIndex, Point a)
        {
            // The indicator sits at the bottom of the target header, on its left edge when
            // IsBeforeAnchorColumn is true and on its right edge otherwise.
            bool allowl = IsBeforeAnchorColumn(newOrigIndex, a);

            Rectangle rect = GetHeaderCellRect(newOrigIndex);

            Point p;
            if (allowl)
                p = new Point(rect.Left, rect.Bottom);
            else
                p = new Point(rect.Right, rect.Bottom);

            ((DragImage)Theme).MoveTo(p);
        }


        ///<summary>
        ///Handles Status of operation
        ///</summary>
        internal virtual void SetDropTarget(int newOrigIndex, Point a)
        {
            // Only a column in view is accepted. Aiming back at the dragged column records the
            // target without an indicator; anything else hides the indicator and keeps the
            // previous MoveToIndex.
            if (newOrigIndex >= 0 && !IsColumnOutOfView(newOrigIndex))
            {
                if (newOrigIndex == HorizontalOffset2)
                {
                    MoveToIndex = newOrigIndex;
                    return;
                }

                MoveToIndex = newOrigIndex;
                ShowDropIndicator(newOrigIndex, a);
                return;
            }
            HideDropIndicator();
        }

        ///<summary>
        ///Ends showing the dragging line
        ///</summary>
        internal void HideDropIndicator()
        {
            Theme.HideCurrent();
        }

        private void MoveColumnTo(int newColIdx)
        {
            // Hides the drop indicator, scrolls the column into view and repaints the host.
            Theme.HideCurrent();
            ScrollColumnIntoView(newColIdx);
            InvalidateHost();
            this.Update();
        }

        private void SelectCellAt(Point a)
        {

            int dr;
            int nc;
            // Extends the selection to the cell under the point; points off every cell are
            // ignored.
            if (TryGetCellAt(a, out dr, out nc))
            {
                SaveSelectionState(false);
                Grid.rowNavigator.UpdateSelection(this, dr, nc);
                ApplySelection();
            }
        }

        ///<summary>
        ///Clears the pending row or footer highlight
        ///</summary>
        internal bool ApplyPendingAction()
        {
            // Repaints the highlighted row or footer at DragColumn, clears the pending kind and
            // resets the host state. Returns true only when something was pending.
            if (ButtonKind != SelectKind.None)
            {
                switch (ButtonKind)
                {
                    case SelectKind.Row:
                        InvalidateRow(DragColumn);
                        break;
                    case SelectKind.Footer:
                        InvalidateFooter(DragColumn);
                        break;
                }

                ButtonKind = SelectKind.None;

                ResetHostState();
                DragColumn = -1;

                return true;
            }
            return false;
        }

        ///<summary>
        ///Called during autosizing to get the size of any UI emenet other than the text
        ///in a cell
        ///</summary>
        internal virtual int GetExtraAutoSizeWidth(C1DisplayColumn a)
        {
            // The base view adds no width; overrides add room for extra parts of a cell.
            return 0;
        }

        ///<summary>
        ///Sizes the column to its widest text and fires the Column Size Event
        ///</summary>
        internal virtual void AutoSizeColumn(C1DisplayColumn mycol)
        {
            // The add-new row is left out of the measurement.
            int n = this.RowCount2;
            if (this.HasAddNewRow)
            {
                n = n - 1;
            }
            using (var graphics = Grid.CreateGraphics())
            {
                Style mystyle = GetHeadingStyle(mycol);
                C1DataColumn dataColumn = mycol.m_dataCol;
                
                // The header caption plus any sort and filter glyph width set the minimum width.
                int maxwidth = mystyle.MeasureTextHeight(graphics, dataColumn.Caption) + this.GetSortAndFilterGlyphWidth(mycol);//'The header width
                ValueItems vitems = dataColumn.ValueItems;
                string maxwstring = "";
                for (int index = 0; index < n; index++)
                {
                    string node = GetData(index, mycol, -1).ToString();
                    //'Use replace when we have bool datatype
                    if (vitems != null && vitems.Translate == true)
                    {
                        // When ValueItems translate, the displayed string is measured instead of
                        // the stored value.
                        ValueItem valueItem = vitems.TranslateValue(node);
                        if (valueItem != null)
                        {   string selNode = valueItem.DisplayValue as string;
                                if (selNode != null)
                                {
                                    node = selNode;
                                }
                            }
                    }

                    // Only the first 1000 rows are measured directly. For every row, the longest
                    // string by character count is kept and measured once after the loop, so a
                    // long value at row 3000 of 5000 still counts.
                    if (index < 1000)
                    {
                        int wtemp = mycol.Style.MeasureTextHeight(graphics, node) + this.GetExtraAutoSizeWidth(mycol);

                    if (wtemp > maxwidth)
                        maxwidth = wtemp;
                    }
                    if (node != null && node.Length > maxwstring.Length)
                        maxwstring = node;
                }
                int width = mycol.Style.MeasureTextHeight(graphics, maxwstring) + this.GetExtraAutoSizeWidth(mycol);

                if (width > maxwidth)
                    maxwidth = width;

                int oldWidth = mycol.Width;
                // The width is set before the event; a cancel puts back the old width, and
                // otherwise the layout is rebuilt and the view redrawn.
                mycol.Width = maxwidth;

                //Raise the Col Size event
                ColResizeEventArgs myargs2 =
                  new ColResizeEventArgs(DisplayColumns2.IndexOf(mycol), mycol);
                Grid.RaiseColResize(myargs2);

                //Check if cancel flag has been set.
                if (myargs2.Cancel)
                {
                    //Reset the width...just in case the user changed it in the event
                    mycol.Width = oldWidth;
                }
                else
                {
                    RecalculateLayout(false);
                    //Invalidate the area to redraw
                    InvalidateRect(ClientRect);
                }
            }
        }

        /// <summary>
        /// Applies an autosized height to the row, or to all rows
        /// </summary>
        protected internal virtual void setAutoSizeRowHeight(int row, int height)
        {
            // In AllRows mode the height goes to the grid as a whole, and this method does no
            // relayout of its own.
            if (RowSizing == RowSizingEnum.AllRows)
            {
                Grid.SetRowHeightInternal(height);
                return;
            }

            Rows2[row].Height = height;
            //redraw
            RecalculateLayout(false);
            InvalidateRect(ClientRect);

        }
        ///<summary>
        ///Sets the height of a row equal to the value of the longest visible
        ///text it contains
        ///</summary>
        protected internal virtual void AutoSizeRow(int row)
        {
            // Finds the tallest wrapped text among the visible columns, each measured at its
            // cell's current width. With no visible columns, a height of 0 is passed on.
            int n = DisplayColumns2.Count;
            int height=0;
            using (var graphics = Grid.CreateGraphics())
            {
                for (int idx = 0; idx < n; idx++)
                {
                    //get the data
                    C1DisplayColumn mycol = (C1DisplayColumn)DisplayColumns2[idx];
                    if (mycol.Visible)
                    {
                        Style mystyle = GetCellStyle(row, mycol, false, false);
                        C1DataColumn dataColumn = mycol.m_dataCol;

                        string node = GetData(row, mycol, -1).ToString();
                        ValueItems vitems = dataColumn.ValueItems;
                        //'Use replace when we have bool datatype
                        if (vitems != null && vitems.Translate == true && vitems.Values.Count > 0)
                        {
                            ValueItem valueItem = vitems.TranslateValue(node);
                            if (valueItem != null)
                            {
                                if (valueItem.DisplayValue is string)
                                    node = (string)valueItem.DisplayValue;
                            }
                        }

                        Rectangle r = GetCellBounds2(row, idx);

                        // Measures the text wrapped to the cell's width, so the result is the
                        // height it needs at that width.
                        int wtemp = mystyle.MeasureTextHeightForWidth(graphics, r.Width, node);

                        if (wtemp > height)
                            height = wtemp;
                    }
                }
            }
            setAutoSizeRowHeight(row, height);
        }

        ///<summary>
        ///Invalidates the area of the grid
        ///</summary>
        protected internal virtual void displayCollectionAdded(C1DisplayColumnCollection c)
        {
            // Updates from the column collection are ignored while hidden columns are being
            // updated; otherwise the last visible column is recomputed and the host repainted.
            if (IsHiddenColumnsUpdating) //not updated
                return;

            UpdateLastVisibleColumn();
            InvalidateHost();
        }

        ///<summary>
        ///Invalidates the area of the grid
        ///</summary>
        protected internal virtual void displayCollectionRemoved
            (C1DisplayColumnCollection c, int idx, object val)
        {
            if (IsHiddenColumnsUpdating)
                return;

            UpdateLastVisibleColumn();
            InvalidateHost();
        }

        ///<summary>
        ///Invalidates the area of the grid
        ///</summary>
        protected internal virtual void displayCollectionRemoveComplete
            (C1DisplayColumnCollection c)
        {
            if (IsHiddenColumnsUpdating)
                return;

            UpdateLastVisibleColumn();
            InvalidateHost();
        }
        ///<summary>
        ///Invalidates the area of the grid and resets lastcol pos
        ///</summary>
        protected internal virtual void displayCollectionCleared(C1DisplayColumnCollection c)
        {
        }
        ///<summary>
        ///Invalidates the area of the grid and resets lastcol pos
        ///</summary>
        protected internal virtual void displayCollectionClearedComplete(C1DisplayColumnCollection c)
        {
            // Clearing the collection also resets both row anchors to -1 before the same refresh.
            AnchorRow = -1;
            AnchorRowIndex = -1;
            UpdateLastVisibleColumn();
            InvalidateHost();
        }

        ///<summary>
        ///Determines whether the current cell for
        ///the given column would be editable
        ///</summary>
        internal bool CanEditCell(int a, Style b)
        {

            // An empty grid or a missing style rules out editing before DisplayColumns2 is
            // indexed.
            if (VisibleColumnCount2 == 0 || RowCount2 == 0 || b == null)
                return false;

            if (b.Locked)
                return false;

            if (AllowEdit)
                return false;

            C1DisplayColumn dc = DisplayColumns2[a];

            if (dc.Locked)
                return false;

            if (Grid.showRowSelectors)
                return true;

            return false;
        }

        ///<summary>
        ///Test if the current cells corresponding
        ///variable for the current view type is editable
        ///</summary>
        internal bool IsEditModeAvailable
        {
            get
            {
                // True when the current cell can be edited, or when the grid uses a split layout
                // and the current cell is not toggleable.
                return IsCurrentCellEditable() ||
                    (Grid.UsesSplitLayout   && !IsCurrentCellToggleable());
            }
        }

        ///<summary>
        ///Test if the current cells corresponding
        ///variable for the current view type is editable
        ///</summary>
        internal virtual bool IsCurrentCellEditable()
        {
            // Guards against an empty grid before CurrentColumn is used as an index.
            if (VisibleColumnCount2 == 0 || RowCount2 == 0)
                return false;

            C1DisplayColumn currDispCol = DisplayColumns2[CurrentColumn];

            if (!currDispCol.AllowFocus)
                return false;

            Style cs;
            
            // The current cell's style is passed to CanEditCell, which applies the lock checks.
            cs = GetCellStyle(CurrentRow, DisplayColumns2[CurrentColumn], false, true);

           return CanEditCell(CurrentColumn, cs);
        }
    }

}
