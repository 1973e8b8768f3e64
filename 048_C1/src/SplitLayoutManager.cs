/*
 * Arranges a grid of views that live in the frame's split collection, and sends layout, data and
 * input work to them. The collection stores views row by row, so the view at row r, column c sits
 * at flat index colCount*r + c. rowCount and colCount must change in step with each insert or
 * removal. Adding or removing a split row or column clones or disposes one view per cell of that
 * line, then rebuilds borders and names and relinks scroll offsets. Sizing first writes each
 * view's ClientRect size; LayoutSplits then places the views with 5-pixel gaps. Point input goes
 * to the locked view if one is set, otherwise to the view under the point.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using C1.Win.CybeLor;
using C1.Win.CybeLor.ListBase;
using View = C1.Win.CybeLor.ListBase.View;

internal class SplitLayoutManager
{
	/// <summary>
	/// Owner of the split collection and the client area, and the source of the split change and
	/// split removed events.
	/// </summary>
	internal Frame frame;
	internal SplitCollection splits;
	/// <summary>
	/// Set by LockView; while it is set, every point lookup returns this view wherever the point
	/// is.
	/// </summary>
	private View activeSplit;
	// the current keyboard focus window
	private View focusSplit;

	/// <summary>
	/// The collection is the frame's own, so views added here are seen by the frame. The first view
	/// is also the focused one.
	/// </summary>
	internal SplitLayoutManager(View view, Frame frame)
	{
		this.frame = frame;
		splits = this.frame.Splits;
		splits.AddView(view);
		focusSplit = view;

		UpdateSplitNames();
	}

	/// <summary>
	/// Returns null when no view is locked and the point falls in a gap between splits or outside
	/// them all.
	/// </summary>
	private View FindSplitView(int x, int y)
	{
		if (activeSplit != null)
			return activeSplit;

		foreach (View g in splits)
		{
			if (g.ClientRect.Contains(x, y))
				return g;
		}
		return null;
	}

	internal View ViewAtPoint(Point pt)
	{
		return FindSplitView(pt.X, pt.Y);
	}

	internal void LockView(View activeSplit)
	{
		this.activeSplit = activeSplit;
	}

	internal void UnlockView()
	{
		activeSplit = null;
	}

	internal void NotifyColumnAdded(C1DataColumn col)
	{
		// propagate to all views
		foreach (object o in splits)
		{
			((View)o).InvalidateColumnData(col);
		}
	}
	internal void NotifyColumnRemoved(C1DataColumn col)
	{
		// propagate to all views
		foreach (object o in splits)
		{
			((View)o).InvalidateColumnData(col);
		}
	}
	internal void NotifyColumnInserted(int index, C1DataColumn col)
	{
		// propagate to all views
		foreach (object o in splits)
		{
			((View)o).InvalidateCellFor(index, col);
		}
	}
	internal void InvalidateCurrentCell(C1DataColumn col)
	{
		foreach (object o in splits)
		{
			((View)o).InvalidateCurrentRowCell(col);
		}
	}
	internal void NotifyItemRemoved(int index)
	{
		// propagate to all views
		foreach (object o in splits)
		{
			((View)o).InvalidateRow(index);
		}
	}
	internal void NotifyItemInserted(int index)
	{
		// propagate to all views
		foreach (object o in splits)
		{
			((View)o).InsertRow(index);
		}
	}
	internal void NotifyItemChanged(int index)
	{
		// propagate to all views
		foreach (object o in splits)
		{
			((View)o).RemoveRow(index);
		}
	}
	internal void NotifyColumnMoved(int index, C1DataColumn col)
	{
		foreach (View v in splits)
		{
			v.InvalidateRowSelector(index);
			v.InvalidateColumnData(col);
		}
	}
	internal void SetColumnVisibility(C1DataColumn col, bool value)
	{
		// propagate to all views
		foreach (object o in splits)
		{
			((View)o).SetColumnFlag(col, value);
		}
	}
	internal void InsertSplitRow(int insertPos)
	{
		AllowVerticalSplit = false;
		// propagate to all views 
		int colSplits = splits.colCount;
		int rowSplits = splits.rowCount;
		splits.rowCount = rowSplits + 1;
		int	refRowSplit = 0;
		foreach (object v in splits)
		{
			refRowSplit = Math.Max(refRowSplit, ((View)v).RowGroupIndex);
		}
		// The new row group is one above the highest in use, e.g. groups 0 and 1 give 2, so the
		// clones form a group of their own.
		refRowSplit += 1;			// expanded

		// The reference row is the one above the insert point, e.g. insertPos 2 clones row 1.
		// Inserting at the top clones row 0.
		int refRowSplitStart = insertPos - 1;
		if (insertPos == 0)
			refRowSplitStart = 0;
		ArrayList list = new ArrayList();
		// All clones are made before any insert, so the reference row's flat indexes don't shift
		// while it is being read.
		for (int j = 0; j < colSplits; j++)
		{
			View refv = splits[refRowSplitStart, j];
			View cloned = (View)frame.GetActiveView(refv);
			cloned.RowGroupIndex = refRowSplit;
			list.Add(cloned);
		}
		// insert copy at new location
		for (int j = 0; j < colSplits; j++)
		{
			// With 3 columns and insertPos 2, the clones go to flat indexes 6, 7 and 8, each
			// landing right after the one before.
			int index = colSplits*insertPos + j;
			View v = (View)list[j];
			splits.InsertView(index, v);
		}
		UpdateBorders();
		UpdateSplitNames();
		// Clones keep their column group index, so relinking columns gives the new views the
		// horizontal offset of their column.
		PropagateColumnLinks();
	}
	/// <summary>
	/// The row takes colSplits consecutive entries from colCount*rowSplit. Removing at that same
	/// index colSplits times deletes the whole row.
	/// </summary>
	internal void RemoveSplitRow(int rowSplit)
	{
		int colSplits = splits.colCount;
		int index = colSplits*rowSplit;
		bool removedActiveSplit = false;
		for (int j = 0; j < colSplits; j++)
		{
			Split v = splits[rowSplit, j];
			if (v == focusSplit)
				removedActiveSplit = true;
			v.Dispose();
		}
		for (int j = 0; j < colSplits; j++)
		{
			splits.RemoveAt(index);
		}
		// The row that is now on top has no view above it, so its Top border side is cleared.
		if (rowSplit == 0)
		{
			for (int j = 0; j < colSplits; j++)
			{
				splits[0, j].BorderSide &= (~Border3DSide.Top);
			}
		}
		// Focus moves by plain assignment here, so no split change event is raised.
		if (removedActiveSplit)
			SetActiveView(splits[0]);

		splits.rowCount--;
		UpdateSplitNames();
		frame.RaiseSplitRemoved(EventArgs.Empty);
	}
	/// <summary>
	/// Rebuilds every view's border sides from its grid position. In a 2x2 grid, [0,0] gets
	/// Right|Bottom, [0,1] Left|Bottom, [1,0] Right|Top and [1,1] Left|Top. Views in column 0 get
	/// Right even when there is only one column.
	/// </summary>
	internal void UpdateBorders()
	{
		int count = splits.Count;
		int rowSplits = splits.rowCount;
		int colSplits = splits.colCount;

		// clear out existing borders
		for (int j = 0; j < count; j++)
		{
			splits[j].BorderSide = 0;
		}

		for (int j = 0; j < rowSplits; j++)
		{
			// the first column in each row, set
			splits[j, 0].BorderSide = Border3DSide.Right;
			
			// then set for the remaining columns
			for (int k = 0; k < colSplits-1; k++)
			{
				splits[j, k].BorderSide |= Border3DSide.Right;
				splits[j, k+1].BorderSide |= Border3DSide.Left;
			}
		}

		for (int j = 0; j < rowSplits-1; j++)
		{
			// for each Bottom column in this row, set 
			// a Top for the Top row
			for (int k = 0; k < colSplits; k++)
			{
				splits[j, k].BorderSide |= Border3DSide.Bottom;
				splits[j+1, k].BorderSide |= Border3DSide.Top;
			}
		}
	}

	internal void InsertSplitColumn(int insertPos)
	{
		AllowHorizontalSplit = false;
		// propagate to all views 
		int rowSplits = splits.rowCount;
		int colSplits = splits.colCount;
		// colCount is raised first, so newColSplits*j+insertPos is the position after the insert.
		// Each earlier insert shifts later rows by one, which is why the reference index steps by
		// newColSplits.
		int newColSplits = colSplits + 1;
		splits.colCount = newColSplits;

		int	refColSplit = 0;
		// for all views, update the column split 
		foreach (View v in splits)
		{
			refColSplit = Math.Max(refColSplit, v.ColumnGroupIndex);
		}
		refColSplit += 1;			// expanded

		// With 2 rows of 2 and insertPos 1, flat 0 is cloned into 1. Row 1's column 0 has then
		// moved to flat 3, and its clone goes to 4.
		int	refColSplitStart = insertPos-1;
		int	yInterval = newColSplits;
		if (insertPos == 0)
			refColSplitStart = 0;

		// clone new column/split view
		for (int j = 0; j < rowSplits; j++)
		{
			int	index = newColSplits*j+insertPos;
			View refv = splits[refColSplitStart];
			View cloned = (View)frame.GetActiveView(refv);
			cloned.ColumnGroupIndex = refColSplit;
			splits.InsertView(index, cloned);
			refColSplitStart += yInterval;
		}
		UpdateBorders();
		UpdateSplitNames();
		// The new views have their own column group but keep their row group, so row links give
		// them their row's vertical offset.
		PropagateRowLinks();
	}
	internal void RemoveSplitColumn(int colSplit)
	{
		// propagate to all views 
		splits.colCount--;
		bool removedActiveSplit = false;
		for (int j = 0; j < splits.rowCount; j++)
		{
			int index = splits.colCount*j+colSplit;
			if (focusSplit == splits[index])
				removedActiveSplit = true;
			splits[index].Dispose();
			splits.RemoveAt(index);
		}
		// Unlike row removal, this goes through ChangeFocusedView, which invalidates and raises
		// the split change event.
		if (removedActiveSplit)
			ChangeFocusedView(splits[0]);

		UpdateSplitNames();
		frame.RaiseSplitRemoved(EventArgs.Empty);
	}
	/// <summary>
	/// Each Note becomes "Split[row,col]" with invariant digits, e.g. "Split[1,0]" for row 1,
	/// column 0. A caption that starts with "Split[" is cleared; any other caption is kept.
	/// </summary>
	internal void UpdateSplitNames()
	{
		int colSplits = splits.colCount;
		int rowSplits = splits.rowCount;

		// based on the split layout, update all names
		for (int j = 0; j < colSplits; j++)
		{
			for (int k = 0; k < rowSplits; k++)
			{
				string split_name = "Split[" + k.ToString(CultureInfo.InvariantCulture) + "," + j.ToString(CultureInfo.InvariantCulture) + "]";
				View g = splits[k, j];
				g.Note = split_name;
				// only update default (split name with index such as Split[0,0])
				if (g.Caption2.IndexOf("Split[") == 0)
					g.Caption2 = string.Empty;
			}
		}
	}
	/// <summary>
	/// k is a split column. Only the size changes; positions are set later by LayoutSplits.
	/// </summary>
	internal void SetColumnWidth(int k, int dx)
	{
		// update column width for all columns
		int rowSplits = splits.rowCount;
		
		for (int j = 0; j < rowSplits; j++)
		{
			View g = splits[j, k];
			Rectangle rcSplit = g.ClientRect;

			rcSplit.Width = dx;
			g.ClientRect = rcSplit;
		}
	}
	internal void SetRowHeight(int k, int dy)
	{
		// update row height for all rows
		int colSplits = splits.colCount;
		for (int j = 0; j < colSplits; j++)
		{
			View g = splits[k, j];
			Rectangle rcSplit = g.ClientRect;
			rcSplit.Height = dy;
			g.ClientRect = rcSplit;
		}
	}
	/// <summary>
	/// Copies the column's visibility and width to every other view in the same column group and
	/// recalculates each one. A view whose last visible column now has negative overhang is
	/// scrolled back to that column's right edge. The column caches are reset to -1 so they are
	/// recomputed.
	/// </summary>
	internal void SyncColumnAcrossSplits(View view, C1DataColumn col, int width, bool visible)
	{
		int colGroup = view.ColumnGroupIndex;
		foreach (View g in splits)
		{
			if (colGroup == g.ColumnGroupIndex && g != view)
			{
				C1DisplayColumn dc = g.DisplayColumns2[col];
				dc.visibleFlag = visible;
				dc.extent.Width = width;
				g.RecalculateLayout();
				if (g.GetOverhang(g.GetLastVisibleColumn()) < 0)
					g.ScrollToColumnRightEdge(g.GetLastVisibleColumn());
				g.FirstColumnCache = g.LastColumnCache = -1;
				g.InvalidateClientArea();
				if (g.IsSized)
					g.UpdateSizeRatios();
			}
		}
		if (view.IsSized)
			view.UpdateSizeRatios();
	}
	/// <summary>
	/// Row heights are scaled to fill the area. Rows of 100 and 200 give totalHeight
	/// (100+5)+(200+5)=310, so an area 620 high gives ratio 2. Row 0 gets 200, and the last row
	/// gets the rest below it, 620-205=415. Widths are used as already set.
	/// </summary>
	internal void LayoutSplits(Rectangle rcOldArrange)
	{
		Rectangle rcSplit = rcOldArrange;
		int hGap = 5;
		int vGap = 5;
				                    
		// via the total total height of all horizontal Splits, calculate a ratio 
		// based on the difference in the total showing height (dy) and the total 
		// horizontal Splits height
		double totalHeight = 0;
		int j;
		for (j = 0; j < splits.rowCount; j++)
		{
			// Column 0 of each row stands for the row's height, since every view in a row shares
			// it.
			View v = splits.GetView(j, 0);
			// add height rect of one split view and then the vertical bars
			totalHeight += v.ClientRect.Height + vGap;
		}
		// now with the total height also discount the vertical gaps
		double heightRatio = rcOldArrange.Height/totalHeight;
		for (j = 0; j < splits.rowCount; j++)
		{
			View v = splits.GetView(j, 0);
			// The last row takes whatever is left, so rounding never leaves a strip or runs past
			// the bottom of the area.
			rcSplit.Height = ((j == splits.rowCount-1) ? 
				(rcOldArrange.Y + rcOldArrange.Height - rcSplit.Y) : 
				(int)(v.ClientRect.Height*heightRatio));
		
			// update width for all verticle splits
			int k = 0;
			for (; k < splits.colCount; k++)
			{
				v = splits.GetView(j, k);
				rcSplit.Width = v.ClientRect.Width;
				v.ClientRect = rcSplit;
				// Exact-size views store the width they were given as their SizeValue.
				if (v.SizeMode == SizeModeEnum.Exact)
					v.SizeValue = rcSplit.Width;
				// A zero-width column gets no gap after it, so the next column starts at the same
				// X.
				int hGapAdj = (rcSplit.Width == 0) ? 0 : hGap;	// avoid Off-By-One error when colsplitter canceled
				rcSplit.Offset(rcSplit.Width + hGapAdj, 0);
			}
			rcSplit.X = rcOldArrange.X;
			rcSplit.Offset(0, rcSplit.Height + vGap);
		}
	}

	/// <summary>
	/// Uses one view per split column, taken from the top row.
	/// </summary>
	internal int GetTotalWidth()
	{
		int totalWidth = 0;
		for (int j = 0; j < splits.colCount; j++)
		{
			View v = splits.GetView(0, j);
			totalWidth += v.GetTotalColumnWidth();
		}
		return totalWidth;
	}

	internal int GetTotalHeight()
	{
		int totalHeight = 0;
		for (int j = 0; j < splits.rowCount; j++)
		{
			View v = splits.GetView(j, 0);
			totalHeight += v.TotalRowHeight;
		}
		return totalHeight;
	}

	/// <summary>
	/// Non-scalable columns get their preferred width, and scalable columns share the rest in
	/// proportion to SizeValue. Take width 400 and three columns, the first fixed at 100 and the
	/// others scalable 1 and 3. The space left is 400-10-100=290. Column 1 gets 1/4*290+.5, which
	/// is 73; the last column takes the remaining 217.
	/// </summary>
	internal void DistributeWidths()
	{
		int hgap = 5;
		View v;
		Rectangle rcArrange = frame.ClientArea;

		// a single column of splits takes the whole width
		if (splits.colCount == 1)
		{
			for (int j = 0; j < splits.rowCount; j++)
			{
				v = splits.GetView(j, 0);
				Rectangle r = v.ClientRect;
				r.Width = rcArrange.Width;
				v.ClientBounds = r;
			}
			return;
		}

		int fixedWidth = 0;
		int totalScalable = 0;
		int emptyAdjust = 0;
		for (int j = 0; j < splits.colCount; j++)
		{
			v = splits.GetView(0, j);
			if (v.SizeMode != SizeModeEnum.Scalable)
			{
				int preferredWidth = v.GetPreferredWidth();
				if (preferredWidth == 0)
					emptyAdjust += 5;
				fixedWidth += preferredWidth;
			}
			else
				totalScalable += v.SizeValue;
		}

		int availableWidth = rcArrange.Width - hgap * (splits.colCount - 1) - fixedWidth + emptyAdjust;
		int remainingWidth = availableWidth;
		for (int j = 0; j < splits.colCount; j++)
		{
			v = splits.GetView(0, j);
			int individualWidth = 0;
			if (v.SizeMode == SizeModeEnum.Scalable)
			{
				// Once no width remains, later scalable columns get 0.
				if (remainingWidth > 0)
				{
					individualWidth = (int)((float)v.SizeValue/totalScalable*availableWidth+.5);
					if (individualWidth > remainingWidth || j == (splits.colCount-1))
						individualWidth = remainingWidth;
				}
				remainingWidth -= individualWidth;
			}
			else
				individualWidth = v.GetPreferredWidth();

			for (int k = 0; k < splits.rowCount; k++)
			{
				View v1 = splits.GetView(k, j);
				Rectangle r = v1.ClientRect;
				r.Width = individualWidth;
				v1.ClientRect = r;
			}
		}

		LayoutSplits(rcArrange);
	}

	/// <summary>
	/// Row heights are rescaled in proportion to their current heights to fill the area minus the
	/// gaps. Rows of 50 and 100 in an area 455 high leave 450: row 0 gets 50/150*450+.5, which is
	/// 150, and the last row gets 300. If every row is 0 high, the last row receives all of it.
	/// </summary>
	internal void DistributeHeights()
	{
		const int hgap = 5;
		Rectangle rcArrange = frame.ClientArea;
		int availableHeight = rcArrange.Height;

		// via the total total height of all horizontal Splits, calculate a ratio 
		// based on the difference in the total showing height (dy) and the total 
		// horizontal Splits height
		int totalHeight = 0;
		for (int j = 0; j < splits.rowCount; j++)
		{
			View v = splits.GetView(j, 0);
			totalHeight += v.ClientRect.Height;
		}
		availableHeight -= hgap * (splits.rowCount-1);
		// Running remainder of height; the last row and any row that overshoots are clamped to it.
		int availableheight = availableHeight;
		// now with the total height also discount the Horizontal gaps
		for (int j = 0; j < splits.rowCount; j++)
		{
			int individualHeight = 
				(totalHeight == 0) ? 0 : 
				((int)((float)(splits.GetView(j, 0).ClientRect.Height)/totalHeight*availableHeight+.5));
			if (individualHeight > availableheight || j == (splits.rowCount-1))
				individualHeight = availableheight;
			availableheight -= individualHeight;

			for (int k = 0; k < splits.colCount; k++)
			{
				View v1 = splits.GetView(j, k);
				Rectangle r = v1.ClientRect;
				r.Height = individualHeight;
				v1.ClientRect = r;
			}
		}
		LayoutSplits(rcArrange);
	}

	/// <summary>
	/// This routine responds to the child splits resizing. When a
	/// child split resized, it will inform the top max rect to 
	/// relayout all child splits.
	/// </summary>
	internal void ResizeLayout(Rectangle rcOldArrange, Rectangle rcNewArrange)
	{
		// The distribute methods lay out against frame.ClientArea, and the final call lays out
		// against rcNewArrange. When neither size changed, only that final layout runs.
		if (rcNewArrange.Width-rcOldArrange.Width != 0)
			DistributeWidths();
		if (rcNewArrange.Height-rcOldArrange.Height != 0)
			DistributeHeights();
		LayoutSplits(rcNewArrange);
	}

	/// <summary>Places the splits in the frame's client area again and recalculates each one.</summary>
	internal void RecalcLayoutDimensions()
	{
		LayoutSplits(frame.ClientArea);
		RefreshSplits();
	}

	internal void RefreshSplits()
	{
		foreach (View v in splits)
		{
			v.RecalculateLayout();
		}
	}

	/// <summary>
	/// set the size mode of all views in a split column
	/// </summary>
	internal void SetColumnSize(int k, int sizeValue, SizeModeEnum sizeMode)
	{
		// update column width for all columns
		int rowSplits = splits.rowCount;
		
		for (int j = 0; j < rowSplits; j++)
		{
			View g = splits.GetView(j, k);
			g.SizeValue = sizeValue;
			g.SizeMode = sizeMode;
		}
	}
	/// <summary>
	/// Finds the grid column that holds v and applies the size to each view in that column. It
	/// stops after the first match; if v is not in the grid, nothing changes.
	/// </summary>
	internal void SetColumnSizeForView(View v, int sizeValue, SizeModeEnum sizeMode)
	{
		int rowSplits = splits.rowCount;
		for (int j = 0; j < rowSplits; j++)
		{
			int colSplits = splits.colCount;
			for (int k = 0; k < colSplits; k++)
			{
				View g = splits.GetView(j, k);
				if (v == g)
				{
					// found the source view. Assume all other Splits follow this binding
					// rule
					for (int i = 0; i < rowSplits; i++)
					{
						View v1 = splits.GetView(i, k);
						v1.SizeValue = sizeValue;
						v1.SizeMode = sizeMode;
					}
					return;
				}
			}
		}
	}
	internal void ForwardKeyDown(KeyEventArgs e)
	{
		FocusedView.HandleKeyDown(e);
	}
	internal void ForwardKeyPress(KeyPressEventArgs e)
	{
		FocusedView.HandleKeyPress(e);
	}
	internal void ForwardKeyUp(KeyEventArgs e)
	{
		FocusedView.OnKeyDownIdle(e);
	}
	internal bool ForwardMouseDown(MouseEventArgs e)
	{
		View v = FindSplitView(e.X, e.Y);
		if (v != FocusedView)
		{
			FocusedView.ClearPopupHover();
		}
		if (v != null)
			return v.HandleMouseMove(e);
		return false;
	}
	internal void ForwardMouseClick(Point pt)
	{
		View v = FindSplitView(pt.X, pt.Y);
		if (v != null)
			v.OnHoverIdle(pt);
	}
	internal void ForwardMouseMove(MouseEventArgs e)
	{
		View v = FindSplitView(e.X, e.Y);
		// When the point is over no split, the focused view receives the event.
		if (v == null)
			v = focusSplit;
		v.HandleMouseWheel(e);
	}
	internal void ForwardMouseUp(MouseEventArgs e)
	{
		View v = FindSplitView(e.X, e.Y);
		if (v != null)
			v.HandleMouseDown(e);
	}
	internal void ForwardMouseWheel(MouseEventArgs e)
	{
		View v = FindSplitView(e.X, e.Y);
		if (v != null)
			v.HandleMouseUp(e);
	}
	internal void ForwardMouseLeave()
	{
		foreach (View g in splits)
			g.ClearAllHover();
	}
	internal void ForwardContextMenu(Point pt)
	{
		View v = FindSplitView(pt.X, pt.Y);
		if (v != null)
			v.HandleClick(pt);
	}
	internal void ForwardDoubleClick(Point pt)
	{
		View v = FindSplitView(pt.X, pt.Y);
		if (v != null)
			v.AutoSizeOnDoubleClick(pt);
	}
	internal void ForwardPaint(PaintEventArgs pe)
	{
		foreach (View g in splits)
			g.PaintView(pe);
	}
	internal void ForwardDataChanged(object sender, AttributeFlagsEventArgs e)
	{
		foreach (View g in splits)
			g.OnHeaderStyleChanged(sender, e);
	}
	internal void ForwardColumnsChanged(C1DataColumnCollection columns)
	{
		foreach (View g in splits)
			g.RebuildColumns(columns);
	}
	internal void SetFixedRows(int row, int current)
	{
		foreach (View g in splits)
		{
			g.ResetRows(row);
			// A current row below zero falls back to row 0.
			g.CurrentRow = (current > -1) ? current : 0;
		}
	}
	internal void SetTopRow(int row)
	{
		foreach (View g in splits)
			g.ResetRows(row);
	}
	internal void SetBorderStyle(BorderStyle borderStyle)
	{
		foreach (View g in splits)
			g.BorderStyle = borderStyle;
	}
	internal void SetShowGrid(bool value)
	{
		foreach (View g in splits)
			g.AlternatingRows = value;
	}
	internal void SetDefaultRowHeight(int value)
	{
		foreach (View g in splits)
			g.ScrollToRow(value);
	}
	internal void SetDefaultColumnWidth(int value)
	{
		foreach (View g in splits)
			g.SelectRow(value);
	}
	internal void SetAllowResize(bool value)
	{
		foreach (View g in splits)
			g.AddOrRemoveNewRow(value);
	}
	internal void ResetLayout()
	{
		foreach (View g in splits)
			g.OnHighlightLost();
	}
	/// <summary>
	/// Returns the right neighbour in the same row. Returns null at the end of a row, when the view
	/// is not found, or when the frame cannot create splits.
	/// </summary>
	internal View NextView(View refSplit)
	{
		if (frame.canCreateSplits())
		{
			for (int j = 0; j < splits.rowCount; j++)
			{
				for (int k = 0; k < splits.colCount; k++)
				{
					if (refSplit == splits[j, k])
					{
						if (k == splits.colCount-1)
							return null;
						return splits[j, k+1];
					}
				}
			}
		}
		return null;
	}
	internal View PreviousView(View refSplit)
	{
		if (frame.canCreateSplits())
		{
			for (int j = 0; j < splits.rowCount; j++)
			{
				for (int k = splits.colCount-1; k >= 0; k--)
				{
					if (refSplit == splits[j, k])
					{
						if (k == 0)
							return null;
						return splits[j, k-1];
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Looks only in the focused view's row and returns its leftmost view with ShowRowDividers set.
	/// Without split support, only the focused view itself is checked.
	/// </summary>
	internal View FirstSelectableView()
	{
		if (frame.canCreateSplits())
		{
			for (int j = 0; j < splits.rowCount; j++)
			{
				for (int k = 0; k < splits.colCount; k++)
				{
					if (focusSplit == splits[j, k])
					{
						for (int i = 0; i < splits.colCount; i++)
						{
							if (splits[j, i].ShowRowDividers)
								return splits[j, i];
						}
						return null;
					}
				}
			}
		}
		else if (focusSplit.ShowRowDividers)
			return focusSplit;
		return null;
	}

	internal View LastSelectableView()
	{
		if (frame.canCreateSplits())
		{
			for (int j = 0; j < splits.rowCount; j++)
			{
				for (int k = 0; k < splits.colCount; k++)
				{
					if (focusSplit == splits[j, k])
					{
						for (int i = splits.colCount-1; i >= 0; i--)
						{
							if (splits[j, i].ShowRowDividers)
								return splits[j, i];
						}
						return null;
					}
				}
			}
		}
		else if (focusSplit.ShowRowDividers)
			return focusSplit;
		return null;
	}

	/// <summary>
	/// Assigns focus only, with no repaint and no event, unlike ChangeFocusedView.
	/// </summary>
	internal void SetActiveView(View f)
	{
		focusSplit = f;
	}
	/// <summary>
	/// Moves each view's current column to its first visible column; views where none is found (-1)
	/// are left as they are.
	/// </summary>
	internal void ReapplyFixedRows()
	{
		foreach (View v in splits)
		{
			int col = v.FirstVisibleColumn(0);
			if (col >= 0)
				v.SetCurrentColumn(col);
		}
	}
	/// <summary>
	/// Repaints the active cell of both the old and the new view and stops any drag in the old one.
	/// The event is raised only when focus actually changes, and the result is true in every case.
	/// </summary>
	internal bool ChangeFocusedView(View view)
	{
		if (focusSplit != view)
		{
			if (focusSplit != null)
			{
				focusSplit.InvalidateActiveCell();
				focusSplit.StopDrag();
			}
			if (view != null)
			{
				view.InvalidateActiveCell();
			}
			focusSplit = view;
			frame.RaiseSplitChange(EventArgs.Empty);
		}
		return true;
	}
	
	internal View FocusedView
	{
		get
		{
			return focusSplit;
		}
	}

	internal bool HasLockedView
	{
		get
		{
			return activeSplit != null;
		}
	}
	
	/// <summary>
	/// Write-only; it affects only the view in the last row, column 0.
	/// </summary>
	internal bool AllowHorizontalSplit
	{
		set
		{
			splits[splits.rowCount-1, 0].AllowHorizontalSplit = value;
		}
	}

	/// <summary>
	/// Write-only; it affects only the view in row 0, last column.
	/// </summary>
	internal bool AllowVerticalSplit
	{
		set
		{
			splits[0, splits.colCount-1].AllowVerticalSplit = value;
		}
	}
	
	/// <summary>
	/// Splitter rectangle of the bottom-left view, or Rectangle.Empty when that view has no
	/// horizontal split.
	/// </summary>
	internal Rectangle LastRowBounds
	{
		get 
		{
			View v = splits[splits.rowCount-1, 0];
			if (v != null && v.HasHorizontalSplit)
				return v.HorizontalSplitRect;
			else
				return Rectangle.Empty;
		}
	}

	internal Rectangle LastColumnBounds
	{
		get 
		{
			View v = splits[0, splits.colCount-1];
			if (v != null && v.HasVerticalSplit)
				return v.VerticalSplitRect;
			else
				return Rectangle.Empty;
		}
	}

	/// <summary>
	/// vSel ends as the last view in collection order with this row group, so the result is true
	/// only for that view.
	/// </summary>
	internal bool IsFirstInRow(View activeSplit)
	{
		int rowGroup = activeSplit.GetRowGroupIndex();
		View vSel = null;

		foreach (View v in splits)
		{
			if (rowGroup == v.GetRowGroupIndex())
			{
				vSel = v;
			}
		}
		return vSel == activeSplit;
	}

	internal bool IsFirstInColumn(View activeSplit)
	{
		int colGroup = activeSplit.ColumnGroupIndex;
		View vSel = null;

		foreach (View v in splits)
		{
			if (colGroup == v.ColumnGroupIndex)
			{
				vSel = v;
			}
		}
		return vSel == activeSplit;
	}

	/// <summary>
	/// For each row group, the view chosen by IsFirstInRow passes its vertical offset to the other
	/// views of its group.
	/// </summary>
	internal void PropagateRowLinks()
	{
		foreach (View v in splits)
		{
			if (IsFirstInRow(v))
			{
				int rowGroup = v.GetRowGroupIndex();
				LinkRowMembers(rowGroup, v);
			}
		}
	}

	internal void PropagateColumnLinks()
	{
		foreach (View v in splits)
		{
			if (IsFirstInColumn(v))
			{
				int colGroup = v.ColumnGroupIndex;
				LinkColumnMembers(colGroup, v);
			}
		}
	}

	/// <summary>
	/// Compares against RowGroupIndex, and every other view in the group gets the source's vertical
	/// offset.
	/// </summary>
	internal void LinkRowMembers(int rowGroup, View source)
	{
		int offset = source.GetVerticalOffset();
		foreach (View g in splits)
		{
			if (g != source && rowGroup == g.RowGroupIndex)
				g.SetTopOffset(offset);
		}
	}

	/// <summary>
	/// Every other view in the column group gets the source's horizontal offset.
	/// </summary>
	internal void LinkColumnMembers(int colGroup, View source)
	{
		int offset = source.GetHorizontalOffset();
		foreach (View g in splits)
		{
			if (g != source && colGroup == g.ColumnGroupIndex)
				g.SetScrollLeft(offset);
		}
	}

	internal void ClearDisplayColumns()
	{
		foreach (View v in splits)
		{
			// Removes from the end so the remaining indexes stay valid, and disposes each column
			// after it has left the list.
			for (int i = v.DisplayColumns2.Count - 1; i > -1; i--)
			{
				C1DisplayColumn dc = v.DisplayColumns2[i];
				v.DisplayColumns2.RemoveAt(i);
				dc.Dispose();
			}
			v.displayCollectionClearedComplete(v.DisplayColumns2);
		}
	}

	internal void ForwardColumnAdded(C1DataColumn col)
	{
		foreach (object o in splits)
		{
			((View)o).AddColumn(col);
		}
	}

	internal void ForwardColumnRemoved(C1DataColumn col)
	{
		foreach (object o in splits)
		{
			((View)o).RemoveColumn(col);
		}
	}

	internal void ForwardRefresh()
	{
		foreach (object o in splits)
		{
			((View)o).ClearColumns();
		}
	}

	internal void ForwardRepaint()
	{
		foreach (object o in splits)
		{
			((View)o).ClearColumns();
		}
	}

	internal void ForwardRecalculate()
	{
		foreach (object o in splits)
		{
			((View)o).UpdateSizeRatios();
		}
	}
}
