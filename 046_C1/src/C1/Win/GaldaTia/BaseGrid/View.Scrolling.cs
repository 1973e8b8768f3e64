using System;
using System.Drawing;
using System.Windows.Forms;

using C1.Util;
using C1.Util.Win;

using C1.Win.GaldaTia;
using C1.Win.GaldaTia.Util;

namespace C1.Win.GaldaTia.BaseGrid
{
	public partial class View : IDisposable, IStateful, IGridContext
	{
		/// <summary>
		/// In a hierarchical grid, repaints the cells of the row that span child rows
		/// </summary>
		/// <param name="row">Index of the row</param>
		private void RefreshHierarchicalRows(int row)
		{
			// Only a true grid showing hierarchical data has spanned rows, so any other grid or
			// data view returns here without repainting anything.
			if ((object)Grid is GaldaTia && ((GaldaTia)(object)Grid).DataView == DataViewEnum.Hierarchical)
			{
				// This is a direct cast, so it throws rather than yielding null when the view is
				// not a HierarchicalView; the null check below never catches that case.
				HierarchicalView hView = (HierarchicalView)(object)this;
				if (hView != null)
				{
					int cw = 0, bw = 0;

					for (int i = 0; i < DisplayColumns2.Count; i++)
					{
						// The span is read per display column, and only columns whose bw span is
						// positive are repainted.
						hView.GetRowSpan(row, i, out cw, out bw);

						if (bw > 0)
						{
							this.InvalidateCell(row, i);
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves the current cell to the specified row, keeping the current column
		/// </summary>
		/// <param name="row">Index of the row</param>
		/// <param name="force">Passed on when bringing the row into view</param>
		internal virtual void MoveToRow(int row, bool force = false)
		{
			// Rows the view refuses are ignored silently: nothing scrolls and the current cell
			// stays where it is.
			if (!this.CanMoveToRow(row))
				return;
			// The row is scrolled into view before the current cell moves, so the repaint done by
			// SetCurrentCell uses the new layout.
			this.EnsureRowVisible(row, force);
			this.RefreshHierarchicalRows(row);
			this.SetCurrentCell(row, CurrentColumn, true);
		}

		/// <summary>
		/// Checks whether the rows from the specified one to the last fit into the data area
		/// </summary>
		/// <param name="row">Index of the row to check</param>
		/// <returns>True - if the rows fit, False - otherwise</returns>
		internal virtual bool FitsInView(int row)
		{
			// Heights are summed from this row down to the last row. The loop stops as soon as the
			// total passes the data area height. Example: rows of 20 with a 50 high area give 20,
			// 40, 60, so the check fails at the third row.
			int rowHeight = GetRowHeight(row);
			row = row + 1;
			for (int i = row, len = RowCount2; i < len; i++)
			{
				rowHeight += GetRowHeight(i);
				if (rowHeight > DataRect.Height)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Get the bookmark of the row
		/// </summary>
		/// <param name="row">the ordinal number of the row</param>
		/// <returns>the bookmark of the row</returns>
		internal virtual int GetRowIndex(int row)
		{
			return Rows2[row].Index;
		}

		/// <summary>
		/// Finds the next visible row in the given direction
		/// </summary>
		/// <param name="row">Starting row</param>
		/// <param name="offst">Step</param>
		/// <returns>Index of the row</returns>
		internal virtual int FindNextVisibleRow(int row, int offst)
		{
			// Each step moves by offst, and an index that runs past either end is clamped to 0 or
			// to the last row. The first and last rows are returned even when they are hidden.
			do
			{
				row = row + offst;
				if (row < 0)
					return 0;
				// With no rows at all this returns -1.
				if (row > RowCount2 - 1)
					return RowCount2 - 1;
			} while (!Rows2[row].IsShown && (row != 0 && row != RowCount2 - 1));
			return row;
		}

		/// <summary>
		/// make the row the top row
		/// </summary>
		/// <param name="row">ordinal number of the row</param>
		internal virtual void ScrollToRow(int row)
		{
			this.SetTopRow(GetRowIndex(row));
			this.SetVerticalScroll(TopRow);
		}

		/// <summary>
		/// make the row visible
		/// </summary>
		/// <param name="row">ordinal number of the row</param>
		internal virtual void ScrollRowIntoView2(int row)
		{
			// When every row from here to the end already fits, the view scrolls to the last row
			// instead of putting this row on top, so no empty space is left below the rows.
			if (FitsInView(row))
			{
				ScrollRowIntoView(RowCount2 - 1);
				return;
			}
			this.SetTopRow(GetRowIndex(row));
			this.SetVerticalScroll(TopRow);
		}

		/// <summary>
		/// Get the top row
		/// </summary>
		/// <returns></returns>
		internal int GetTopRow()
		{
			return this.TopRow;
		}

		/// <summary>
		/// Get the horizontal scroll offset
		/// </summary>
		/// <returns></returns>
		internal int GetLeftOffset()
		{
			return this.ColumnScrollOffset;
		}

		/// <summary>
		/// Tells the other views of the same row group that the top row is changed
		/// </summary>
		internal virtual void SyncSplitRows()
		{
			// The top row is read once, before the loop. Each view that is set here calls
			// SyncSplitRows in turn, but those calls pass the same value, so they stop at the
			// SetTopRow equality check.
			int nbot = GetTopRow();
			foreach (View w in this.Grid.splitCollection)
			{
				// Only views with the same number of header rows are kept in step.
				if (w != this)
					if (this.HeaderRowCount == w.HeaderRowCount)
					{
						w.SetTopRow(nbot);
						w.SetVerticalScroll(w.TopRow);
					}
			}
		}

		/// <summary>
		/// Set the top row
		/// </summary>
		/// <param name="_r"></param>
		internal void SetTopRow(int _r)
		{
			// The equality check is what stops the mutual recursion through SyncSplitRows. Without
			// it, panes in step would keep setting each other's top row without end.
			if (this.TopRow != _r)
			{
				// The first visible row is read before the change, so FirstRowChange fires only
				// when the visible first row really moves.
				int r1 = this.GetFirstVisibleRow();
				// The pixels are scrolled from the old top row to the new one before TopRow is
				// assigned, because ScrollRowsVertically needs both values.
				this.ScrollRowsVertically(this.TopRow, _r);
				this.TopRow = _r;
				this.ResetTopBottomRow();
				if (r1 != this.GetFirstVisibleRow())
					this.Grid.RaiseFirstRowChange(new SplitEventArgs(this.Grid.splitCollection.IndexOf(this)));
				this.SyncSplitRows();
				this.RepositionEditor();
			}
		}

		/// <summary>
		/// Shows the scrolltip beside the vertical scrollbar
		/// </summary>
		/// <param name="text">text of scrolltip</param>
		/// <param name="style">style of scrolltip</param>
		internal void ShowVerticalScrollTip(string text, Style style)
		{
			Rectangle workingRect = SystemInformation.WorkingArea;
			Point p = Control.MousePosition;
			p = ToClientPoint(p);

			// resize scroll tip rect to text 
			Graphics g = Grid.CreateGraphics();
			// The text is measured against the whole working area, then widened by 2 so the
			// rounded size does not clip the last glyph.
			System.Drawing.SizeF size = style.MeasureTextSize(g, text, workingRect.Size);
			g.Dispose();
			size.Width += 2;
			Size newSize = Size.Ceiling(size);

			// By default the tip sits 3 pixels to the right of the vertical bar. It moves to the
			// left of the bar when it would run past the right edge of the working area.
			p.X = this.VerticalBar.Location.X + this.VerticalBar.Width + 3;
			p = ToScreenPoint(p);
			StyledLabel window = Grid.tipLabel;
			if (p.X + newSize.Width > workingRect.Right)
			{
				p = ToClientPoint(p);
				p.X = this.VerticalBar.Location.X - 4 - newSize.Width;
				p = ToScreenPoint(p);
			}
			// In right-to-left layout the tip is shifted a further bar width plus 6 pixels to the
			// left.
			if (IsRightToLeft)
			{
				p.X -= this.VerticalBar.Width + 6;
			}
			window.AutoFit(text, p, style.GetStore(), workingRect.Size);
			if (!window.Visible)
				window.Show();
			else
				window.Refresh();
		}

		/// <summary>
		/// Handles scrolling the grid by the vertical scrollbar
		/// </summary>
		/// <param name="e">the scroll event of the vertical scrollbar</param>
		internal virtual void OnVerticalScroll(ScrollEventArgs e)
		{
			// An open dropdown is closed before scrolling, so it is not left attached to a cell
			// that has moved.
			if (IsDropDownOpen)
				this.CloseDropDown(false);
			int cur = this.VerticalBar.Value;
			// Listeners are asked only when the value really changes. If they cancel, NewValue is
			// reset so the scrollbar thumb stays where it was.
			if (cur != e.NewValue)
			{
				CancelScrollEventArgs cancelArgs = new CancelScrollEventArgs(cur, e.NewValue);
				Grid.RaiseScroll(cancelArgs);
				if (cancelArgs.Cancel)
				{
					e.NewValue = cur;
					return;
				}
			}
			switch (e.Type)
			{
				case ScrollEventType.First:
					this.SetTopRow(0);
					this.FirstRowCache = 0;
					break;
				case ScrollEventType.Last:
					this.SetTopRow(e.NewValue);
					break;
				case ScrollEventType.LargeIncrement:
					this.SetTopRow(e.NewValue);
					break;
				case ScrollEventType.LargeDecrement:
					this.SetTopRow(e.NewValue);
					break;
				case ScrollEventType.SmallIncrement:
					// Small steps act on the view returned by viewManager.bw for this view, which
					// may be a different view, and not always on this one.
					View v = this.Grid.viewManager.FindShortestSibling(this);
					// Once the last row is visible, one more small step scrolls to the current row
					// instead of moving further down.
					if (v.GetLastVisibleRow() == RowCount2 - 1)
						v.ScrollToCurrentRow();
					else
						v.ScrollRowIntoView2(FindNextVisibleRow(v.GetFirstVisibleRow(), this.BorderSpacing));
					// NewValue is overwritten with the top row that results, so the thumb follows
					// the row-based step and not the raw increment.
					e.NewValue = ClampVerticalScroll(v.TopRow);
					break;
				case ScrollEventType.SmallDecrement:
					View v2 = this.Grid.viewManager.FindShortestSibling(this);
					int nchbd = v2.GetFirstVisibleRow();
					// A row that is only partly above the top, or that is also the last visible
					// row, counts as shown, so the step moves one more visible row up.
					if (nchbd > 0)
					{
						if (!v2.IsRowAboveView(nchbd) || nchbd == v2.GetLastVisibleRow())
							nchbd = v2.FindNextVisibleRow(nchbd, -this.BorderSpacing);
					}
					if (nchbd >= 0)
						v2.ScrollRowIntoView2(nchbd);
					e.NewValue = ClampVerticalScroll(v2.TopRow);
					// Rows within BorderSpacing of the new top row are repainted, and only those
					// inside the row range.
					for (int i = -this.BorderSpacing; i <= this.BorderSpacing; i++)
					{
						if ((nchbd + i) >= 0 && (nchbd + i) < RowCount2)
							this.RefreshHierarchicalRows(nchbd + i);
					}
					break;
				case ScrollEventType.ThumbTrack:
					if (this.ScrollTrackEnabled)
						this.SetTopRow(e.NewValue);
					// bfh decides whether scroll tips are shown. Without live tracking, the row
					// under the thumb is found from its position instead of from the view.
					if (this.Grid.scrollTips)
					{
						int row = 0;
						if (this.ScrollTrackEnabled)
						{
							// Update forces the pending repaint first, so the first visible row is
							// read after the track scroll has been drawn.
							this.Grid.Update();
							row = this.GetFirstVisibleRow();
						}
						else
							row = FindRowAtPosition(0, RowCount2 - 1, e.NewValue);
						int Col = this.Grid.splitCollection.IndexOf(this);
						Style tStyle = this.BaseStyle.CloneStyle();
						tStyle.BackColor = SystemColors.Info;
						int vCol = this.GetFirstVisibleColumn(false);
						FetchScrollTipsEventArgs scrollTipArgs = new FetchScrollTipsEventArgs(
							Col, vCol, row, ScrollBarEnum.Vertical, tStyle, DisplayColumns2[vCol]);
						this.Grid.RaiseFetchScrollTips(scrollTipArgs);
						if (scrollTipArgs.ScrollTip.Length > 0)
						{
							this.ShowVerticalScrollTip(scrollTipArgs.ScrollTip, tStyle);
							// When a tip is shown, the handler returns early so the ThumbTrack
							// break is skipped.
							return;
						}
					}
					break;
				case ScrollEventType.ThumbPosition:
					this.SetTopRow(e.NewValue);
					break;
				case ScrollEventType.EndScroll:
					// The tip window stays up for the whole drag and is hidden only when scrolling
					// ends.
					if (this.Grid.scrollTips)
						this.Grid.tipLabel.Visible = false;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="_col"></param>
		/// <returns></returns>
		internal int FindFirstVisibleColumn(int _col)
		{
			// A negative start finds nothing. Columns with zero width still count as visible here.
			if (_col >= 0)
			{
				for (; _col < ColumnCount; _col++)
				{
					if (DisplayColumns2[_col].Visible && DisplayColumns2[_col].Width >= 0)
						return _col;
				}
			}
			return -1;
		}

		/// <summary>
		/// </summary>
		/// <param name="col"></param>
		/// <returns></returns>
		internal virtual int FindNextFocusableColumn(int col)
		{
			for (; col < ColumnCount; col++)
				if (DisplayColumns2[col].Visible && DisplayColumns2[col].AllowFocus)
					return col;
			return -1;
		}

		/// <summary>
		/// </summary>
		/// <param name="_row"></param>
		/// <returns></returns>
		internal int FindFirstVisibleRow(int _row)
		{
			if (_row >= 0)
				for (int count = Rows2.Count; _row < count; _row++)
				{
					if (Rows2[_row].Visible)
						return _row;
				}
			return -1;
		}

		/// <summary>
		/// </summary>
		/// <param name="_row"></param>
		/// <returns></returns>
		internal int FindPrevVisibleRow(int _row)
		{
			for (; _row >= 0; _row--)
				if (Rows2[_row].Visible)
					return _row;
			return -1;
		}

		/// <summary>
		/// </summary>
		/// <param name="_col"></param>
		/// <returns></returns>
		internal int FindPrevVisibleColumn(int _col)
		{
			for (; _col >= 0; _col--)
				if (DisplayColumns2[_col].Visible && DisplayColumns2[_col].Width >= 0)
					return _col;
			return -1;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="col"></param>
		/// <returns></returns>
		internal virtual int FindPrevFocusableColumn(int col)
		{
			// Unlike the other searches, this one also skips columns of zero width.
			for (; col >= 0; col--)
				if (DisplayColumns2[col].Visible &&
					DisplayColumns2[col].AllowFocus && DisplayColumns2[col].Width > 0)
					return col;
			return -1;
		}

		/// <summary>
		/// Align the x coord of an column
		/// </summary>
		/// <param name="col">Index of the column</param>
		/// <returns>Align the absolute x coord of column on the specified one</returns>
		internal virtual int GetColumnLeft(int col)
		{
			if (this.RightToLeftMode != RightToLeft.Yes)
				return this.DisplayColumns2[col].CellX;
			// In right-to-left layout the x position is mirrored from the right of the client
			// area, minus the offset and the column's own width. It is clamped at 0. Example:
			// right 500, offset 0, CellX 100, width 80 gives 320.
			return Math.Max(this.ClientBounds.Right - this.RightToLeftOffset - this.DisplayColumns2[col].CellX - this.DisplayColumns2[col].Width, 0);
		}

		/// <summary>
		/// Checks whether the columns from the specified one to the last overflow the data area
		/// </summary>
		/// <param name="col">The new left col</param>
		/// <returns>True if the columns don't fill the data area and the column is not the first visible one</returns>
		internal virtual bool IsColumnClippedLeft(int col)
		{
			C1DisplayColumn _col = this.DisplayColumns2[col];
			int width = this.GetColumnWidth(col);
			// Only visible columns add to the width after the first one, but the starting column's
			// own width is always counted.
			for (int i = col + 1; i < ColumnCount; i++)
			{
				if (DisplayColumns2[i].Visible)
					width += this.GetColumnWidth(i);
				if (width >= this.DataRect.Width)
					return false;
			}
			// The first visible column is never reported as clipped, even when all the columns are
			// narrower than the data area.
			return !(col == FindFirstVisibleColumn(0));
		}

		/// <summary>
		/// Checks whether the columns from the specified one to the last overflow the data area
		/// </summary>
		/// <param name="col">The new left col</param>
		/// <returns>True if the columns don't fill the data area and the column is not the first visible one</returns>
		internal virtual bool IsColumnClippedRight(int col)
		{
			C1DisplayColumn _col = this.DisplayColumns2[col];
			int width = this.GetColumnWidth(col);
			for (int i = col + 1; i < ColumnCount; i++)
			{
				if (DisplayColumns2[i].Visible)
					width += this.GetColumnWidth(i);
				if (width >= this.DataRect.Width)
					return false;
			}
			return !(col == FindFirstVisibleColumn(0));
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="newleft"></param>
		/// <returns></returns>
		protected internal virtual int newLeft(int newleft)
		{
			return newleft;
		}

		/// <summary>
		/// Scrolls horizontally so that the column becomes the left one
		/// </summary>
		/// <param name="col">Column will be positioned</param>
		internal virtual void ScrollColumnIntoView(int col)
		{
			// When the columns from here on cannot fill the area, the view scrolls so that the
			// last column sits at the right edge instead. This leaves no blank strip.
			if (IsColumnClippedLeft(col))
				this.ScrollColumnToLeft(FindPrevVisibleColumn(this.ColumnCount - 1));
			else
			{
				this.SetLeftOffset(GetColumnLeft(col));
				SetHorizontalScroll(this.ColumnScrollOffset);
				this.AnchorRow = this.newLeft(col);
				// The result is thrown away. The call is kept only for whatever side effects
				// GetLastVisibleColumn has.
				GetLastVisibleColumn(false);
			}
			// In NumberOfColumns mode, once the offset lines up with the first visible column, the
			// viewManager ah and ak calls run before the repaint.
			if (this.SizeMode == SizeModeEnum.NumberOfColumns)
				if (this.ColumnScrollOffset == GetColumnLeft(this.GetFirstVisibleColumn(false)))
				{
					Grid.viewManager.SetSplitBounds();
					Grid.viewManager.RefreshLayoutChanged();
					this.InvalidateHost();
				}
			this.InvalidateHost();
		}

		/// <summary>
		/// Scrolls horizontally to the specified column
		/// </summary>
		/// <param name="col">Index of the column</param>
		internal virtual void ScrollColumnFromRight(int col)
		{
			if (col == this.ColumnCount - 1)
				this.ScrollColumnToRight(col);
			else
			{
				this.SetLeftOffset(GetColumnLeft(col));
				SetHorizontalScroll(this.ColumnScrollOffset);
			}
			if (this.SizeMode == SizeModeEnum.NumberOfColumns)
				if (this.ColumnScrollOffset == GetColumnLeft(GetLastVisibleColumn(false)))
				{
					Grid.viewManager.SetSplitBounds();
					Grid.viewManager.RefreshLayoutChanged();
					this.InvalidateHost();
				}
			this.InvalidateHost();
		}

		/// <summary>
		/// Gets the data area extended by the column headers and the footer
		/// </summary>
		internal virtual Rectangle GetRowAreaWithFooter()
		{
			Rectangle markRect = DataRect;
			if (HasColumnHeaders)
			{
				markRect.Y -= HeaderBounds.Height;
				markRect.Height += HeaderBounds.Height;
			}
			if (HasFooter)
				markRect.Height += FooterRect.Height;
			return markRect;
		}

		/// <summary>
		/// Repaints or scrolls the window horizontally (ScrollWindowEx) if DoubleBuffer is off
		/// </summary>
		/// <param name="_old">Previous offset</param>
		/// <param name="_Current">Current offset</param>
		internal virtual void ScrollViewport(int _old, int _Current)
		{
			Rectangle winRect = GetRowAreaWithFooter();
			if (this.Grid.DoubleBuffer)
			{
				this.InvalidateRect(winRect);
				if (!IsEditing && Marquee == MarqueeEnum.DottedRowBorder)
					SetMarqueeToRow(_old, _Current);
			}
			else
			{
				// A shift wider than the data area cannot reuse any pixels, so the whole area is
				// repainted.
				if (Math.Abs(_old - _Current) > DataRect.Width)
				{
					this.InvalidateRect(winRect);
				}
				else
				{
					Win32.RECT rc = new Win32.RECT(winRect);
					Win32.RECT rcClip = Win32.RECT.FromXYWH(0, 0, 0, 0);
					// The pixel shift is old minus current, and its sign flips in right-to-left
					// layout because content moves the other way.
					int offset = _old - _Current;
					if (RightToLeftMode == RightToLeft.Yes)
						offset = -offset;
					const int flags = 0x02 // SW_INVALIDATE
						| 0x01 // SW_ERASE
						| 0x04; // SW_SCROLLCHILDREN
					Win32.ScrollWindowEx(Grid.Handle, offset, 0, ref rc, ref rc, new IntPtr(0), ref rcClip, flags);
					if (!IsEditing)
					{
						if (Marquee == MarqueeEnum.DottedRowBorder)
							SetMarqueeToRow(_old, _Current);
						this.RefreshCurrentCell2();
						this.InvalidateRowLines();
					}
				}
			}
		}

		/// <summary>
		/// Gets the data area including the frozen area
		/// </summary>
		internal virtual Rectangle GetInvalidRect()
		{
			Rectangle markRect = DataRect;
			// A FrozenColumnCount of -1 means no columns are frozen. Otherwise the frozen strip is
			// repainted together with the data area.
			if (this.FrozenColumnCount > -1)
				markRect = Rectangle.Union(FrozenRect, DataRect);
			return markRect;
		}

		/// <summary>
		/// Repaints or scrolls the window vertically (ScrollWindowEx) if DoubleBuffer is off
		/// </summary>
		/// <param name="_old">Previous top row</param>
		/// <param name="_Current">Current top row</param>
		internal virtual void ScrollRowsVertically(int _old, int _Current)
		{
			if (this.Grid.DoubleBuffer)
			{
				this.InvalidateRect(GetInvalidRect());
				this.InvalidateRowLines();
				if (!IsEditing && Marquee == MarqueeEnum.DottedRowBorder)
					SetMarqueeToRow(_old, _Current);
			}
			else
			{
				Rectangle winRect = DataRect;
				if (this.FrozenColumnCount > -1)
					winRect = Rectangle.Union(DataRect, FrozenRect);
				// This compares the top-row difference against the pixel height. When the gap is
				// large, the area is widened by the split size box and repainted in full.
				if (Math.Abs(_old - _Current) > DataRect.Height)
				{
					winRect.X -= SplitSizeBoxWidth;
					winRect.Width += SplitSizeBoxWidth;
					this.InvalidateRect(winRect);
					return;
				}
				else
				{
					Win32.RECT rc = new Win32.RECT(winRect);
					Win32.RECT rcClip = Win32.RECT.FromXYWH(0, 0, 0, 0);
					int offset = _old - _Current;

					const int flags = 0x02 // SW_INVALIDATE
						| 0x01 // SW_ERASE
						| 0x04; // SW_SCROLLCHILDREN
					Win32.ScrollWindowEx(Grid.Handle, 0, offset, ref rc, ref rc, new IntPtr(0), ref rcClip, flags);
					if (!IsEditing)
					{
						if (Marquee == MarqueeEnum.DottedRowBorder)
							SetMarqueeToRow(_old, _Current);
						this.RefreshCurrentCell2();
					}
				}
				this.InvalidateRowLines();
			}
		}

		/// <summary>
		/// Moves the current cell in the current row to the last or first visible column
		/// </summary>
		/// <param name="_old"></param>
		/// <param name="_Current"></param>
		private void SetMarqueeToRow(int _old, int _Current)
		{
			// Scrolling forward puts the current cell on the last visible column, and scrolling
			// back puts it on the first.
			if (_Current > _old)
				this.SetCurrentCell(CurrentRow, GetLastVisibleColumn(false), true);
			else
				this.SetCurrentCell(CurrentRow, this.GetFirstVisibleColumn(false), true);
		}

		/// <summary>
		/// Tells the other views of the same column group that the horizontal offset is changed
		/// </summary>
		internal virtual void SyncColumnSplits()
		{
			int oldOFFSET = this.GetLeftOffset();
			foreach (View w in this.Grid.splitCollection)
			{
				if (w != this)
					if (this.ColumnSpacing == w.ColumnSpacing)
					{
						w.SetLeftOffset(oldOFFSET);
						w.SetHorizontalScroll(ColumnScrollOffset);
					}
			}
		}

		/// <summary>
		/// Sets the horizontal scroll offset of the view
		/// </summary>
		/// <param name="_offset">the new offset</param>
		internal void SetLeftOffset(int _offset)
		{
			// As in SetTopRow, the equality check is what stops SyncColumnSplits from recursing
			// without end.
			if (this.ColumnScrollOffset != _offset)
			{
				int oldLC = this.GetFirstVisibleColumn(false);
				this.ColumnScrollOffset = _offset;
				this.InvalidateHost();
				// Any change of offset clears both anchors.
				this.AnchorRow = this.AnchorRowIndex = -1;
				if (oldLC != this.GetFirstVisibleColumn(false))
					this.Grid.RaiseLeftColChange(new SplitEventArgs(this.Grid.splitCollection.IndexOf(this)));
				this.SyncColumnSplits();
				this.RepositionEditor();
			}
		}

		/// <summary>
		/// Shows the scrolltip beside the horizontal scrollbar
		/// </summary>
		/// <param name="text">text of scrolltip</param>
		/// <param name="style">style of scrolltip</param>
		internal void ShowHorizontalScrollTip(string text, Style style)
		{
			Rectangle workingRect = SystemInformation.WorkingArea;
			Point p = Control.MousePosition;
			p = ToClientPoint(p);
			// The tip goes half a cursor height below the horizontal bar. It flips above the bar
			// when it would run past the bottom of the working area.
			p.Y = this.HorizontalScrollBar.Location.Y + this.HorizontalScrollBar.Height + Cursors.Default.Size.Height / 2;
			p = ToScreenPoint(p);
			StyledLabel window = Grid.tipLabel;

			// resize scroll tip rect to text 
			Graphics g = Grid.CreateGraphics();
			System.Drawing.SizeF size = style.MeasureTextSize(g, text, workingRect.Size);
			g.Dispose();
			size.Width += 2;
			Size newSize = Size.Ceiling(size);

			if (p.Y + newSize.Height > workingRect.Bottom)
			{
				p = ToClientPoint(p);
				p.Y = this.HorizontalScrollBar.Location.Y - Cursors.Default.Size.Height / 2;
				p = ToScreenPoint(p);
			}
			window.AutoFit(text, p, style.GetStore(), workingRect.Size);
			if (!window.Visible)
				window.Show();
			else
				window.Refresh();
		}

		/// <summary>
		/// Scrolls one column to the left
		/// </summary>
		/// <param name="e">the scroll event of the horizontal scrollbar</param>
		internal virtual void ScrollColumnLeft(ScrollEventArgs e)
		{
			this.AnchorRow = -1;
			int lastCol = this.FindPrevVisibleColumn(this.GetFirstVisibleColumn(true) - 1);
			// With nothing to the left, the first visible column is used instead.
			if (lastCol == -1)
				lastCol = this.FindFirstVisibleColumn(0);
			// if there are no visible columns, do not scroll anything and set values on scrollbar
			if (lastCol == -1 || (lastCol != -1 &&
				DisplayColumns2[lastCol].Visible && DisplayColumns2[lastCol].Width <= 0))
			{
				this.SetLeftOffset(0);
				e.NewValue = ClampHorizontalScroll(0);
				return;
			}
			this.ScrollColumnIntoView(lastCol);
			e.NewValue = ClampHorizontalScroll(this.ColumnScrollOffset);
		}

		/// <summary>
		/// Scrolls one column to the right
		/// </summary>
		internal virtual void MoveToNextColumn2()
		{
			if (!this.IsRightToLeft)
			{
				// Once the last column is visible, the step aligns that column to the right edge
				// and goes no further.
				if (this.GetLastVisibleColumn(true) == this.FindPrevVisibleColumn(this.ColumnCount - 1))
				{
					this.ScrollColumnToLeft(this.GetLastVisibleColumn(true));
					return;
				}
				this.ScrollColumnIntoView(this.FindFirstVisibleColumn(this.GetFirstVisibleColumn(true) + 1));
			}
			else
			{
				// In right-to-left layout, the view scrolls to the first non-frozen column that
				// starts left of the data area.
				for (int i = this.FrozenColumnCount + 1; i < DisplayColumns2.Count; i++)
					if (this.GetColumnLeft2(i) < DataRect.Left)
					{
						this.ScrollToColumn(i);
						return;
					}
			}
		}

		/// <summary>
		/// Scrolls one column back
		/// </summary>
		/// <param name="e">the scroll event of the horizontal scrollbar</param>
		internal virtual void MoveToPreviousColumn(System.Windows.Forms.ScrollEventArgs e)
		{
			if (!this.IsRightToLeft)
				this.ScrollColumnLeft(e);
			else
			{
				// The loop stops at the first match, so the view scrolls to the column with the
				// highest index past the right edge.
				for (int i = DisplayColumns2.Count - 1; i > this.FrozenColumnCount; i--)
				{
					if (this.GetColumnLeft2(i) + this.GetColumnWidth(i) > DataRect.Right)
					{
						this.ScrollToColumn(i);
						return;
					}
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		private int GetNextScrollValue()
		{
			// do not scroll after last col
			if (GetLastVisibleColumn(false) == this.FindPrevVisibleColumn(this.ColumnCount - 1))
				return this.ColumnScrollOffset + this.GetColumnOverflow(GetLastVisibleColumn(false));
			return this.ClampHorizontalScroll(this.GetColumnLeft(this.FindFirstVisibleColumn(this.GetFirstVisibleColumn(false) + 1)));
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		private int GetPrevScrollValue()
		{
			int nlc = this.FindPrevVisibleColumn(this.GetFirstVisibleColumn(false) - 1);
			if (nlc == -1)
				nlc = this.FindFirstVisibleColumn(0);
			return this.ClampHorizontalScroll(this.GetColumnLeft(nlc));
		}

		/// <summary>
		/// Handles scrolling the grid by the horizontal scrollbar
		/// </summary>
		/// <param name="e"></param>
		internal virtual void OnHorizontalScroll(System.Windows.Forms.ScrollEventArgs e)
		{
			// With no columns there is nothing to scroll, and the column searches below would
			// return -1.
			if (this.ColumnCount == 0)
				return;

			if (IsDropDownOpen)
				this.CloseDropDown(false);
			int cur = this.HorizontalScrollBar.Value;
			if (cur != e.NewValue)
			{
				// For small steps, listeners are given the column-aligned offset that will be
				// applied, not the raw scrollbar value.
				int newVal = e.NewValue;
				if (e.Type == ScrollEventType.SmallIncrement)
					newVal = this.GetNextScrollValue();
				else if (e.Type == ScrollEventType.SmallDecrement)
					newVal = this.GetPrevScrollValue();
				CancelScrollEventArgs cancelArgs = new CancelScrollEventArgs(cur, newVal);
				Grid.RaiseScroll(cancelArgs);
				if (cancelArgs.Cancel)
				{
					e.NewValue = cur;
					return;
				}
			}
			switch (e.Type)
			{
				case ScrollEventType.First:
					this.SetLeftOffset(0);
					break;
				case ScrollEventType.Last:
					this.SetLeftOffset(e.NewValue);
					break;
				case ScrollEventType.LargeIncrement:
					this.SetLeftOffset(e.NewValue);
					break;
				case ScrollEventType.LargeDecrement:
					this.SetLeftOffset(e.NewValue);
					break;
				case ScrollEventType.SmallIncrement:
					this.MoveToNextColumn2();
					e.NewValue = this.ClampHorizontalScroll(this.ColumnScrollOffset);
					break;
				case ScrollEventType.SmallDecrement:
					this.MoveToPreviousColumn(e);
					e.NewValue = this.ClampHorizontalScroll(this.ColumnScrollOffset);
					break;
				case ScrollEventType.ThumbTrack:
					if (this.ScrollTrackEnabled)
						this.SetLeftOffset(e.NewValue);
					if (this.Grid.scrollTips)
					{
						int col = 0;
						if (this.ScrollTrackEnabled)
						{
							this.Grid.Update();
							col = this.GetFirstVisibleColumn(false);
						}
						else
							col = FindColumnAtPosition(e.NewValue, false);
						int splitIndex = this.Grid.splitCollection.IndexOf(this);
						Style tStyle = this.BaseStyle.CloneStyle();
						tStyle.BackColor = SystemColors.Info;
						FetchScrollTipsEventArgs scrollTipArgs = new FetchScrollTipsEventArgs(
							splitIndex, col, this.GetFirstVisibleRow(), ScrollBarEnum.Horizontal, tStyle, DisplayColumns2[col]);
						this.Grid.RaiseFetchScrollTips(scrollTipArgs);
						if (scrollTipArgs.ScrollTip.Length > 0)
						{
							this.ShowHorizontalScrollTip(scrollTipArgs.ScrollTip, tStyle);
							return;
						}
					}
					break;
				case ScrollEventType.ThumbPosition:
					this.SetLeftOffset(e.NewValue);
					break;
				case ScrollEventType.EndScroll:
					if (this.Grid.scrollTips)
						this.Grid.tipLabel.Visible = false;
					// In NumberOfColumns mode the scrollbar control is repainted after every
					// scroll.
					if (this.SizeMode == SizeModeEnum.NumberOfColumns)
						this.HorizontalScrollBar.ScrollBarControl.Invalidate();
					break;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		internal int GetTotalColumnWidth()
		{
			int width = 0;
			switch (this.SizeMode)
			{
				case SizeModeEnum.NumberOfColumns:
					if (this.VisibleColumnCount2 > 0)
					{
						int count = this.ColumnsPerView;
						// Only the first ColumnsPerView visible columns from the first visible one
						// are summed. Example: 3 per view with widths 50, 60, 70 gives 180, plus
						// the scrollbar and the split box.
						for (int i = this.GetFirstVisibleColumn(false); i < this.ColumnCount; i++)
						{
							if (DisplayColumns2[i].Visible)
							{
								if (count-- <= 0)
									break;
								width += this.GetColumnWidth(i);
							}
						}

						// If VscrollBar is visible
						if (this.VerticalBar.Visible)
							width += this.VerticalBar.Width;

						width += this.SplitSizeBoxWidth;
					}
					break;
				case SizeModeEnum.Exact:
					// In Exact mode ColumnsPerView holds a pixel width, not a count.
					width = this.ColumnsPerView;
					break;
				case SizeModeEnum.Scalable:
					width = this.ClientBounds.Width;
					break;
			}
			return width;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="point"></param>
		/// <returns></returns>
		internal virtual int GetColumnAtPoint(Point point)
		{
			// Frozen columns are tested first, because they are drawn over the scrolled columns.
			if (this.FrozenColumnCount > -1)
			{
				for (int j = 0; j <= this.FrozenColumnCount; j++)
				{
					C1DisplayColumn dc = DisplayColumns2[j];
					if (dc != null && dc.Visible)
					{
						Rectangle r = this.GetHeaderCellRect(j);
						if (point.X >= r.Left && point.X <= r.Right)
							return j;
					}
				}
			}
			for (int i = this.GetFirstVisibleColumn(false); i <= this.GetLastVisibleColumn(false); i++)
			{
				C1DisplayColumn dc = DisplayColumns2[i];
				if (dc != null && dc.Visible)
				{
					Rectangle r = this.GetHeaderCellRect(i);
					if (point.X >= r.Left && point.X <= r.Right)
						return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Determines whether a point is within the bounderies of a cell
		/// </summary>
		/// <param name="point">A point to check</param>
		/// <param name="outCol">Out param: column number</param>
		/// <returns>True if a point is within column, False otherwise</returns>
		internal virtual bool TryHitTestColumn(Point point, out int outCol)
		{
			return this.HitTestColumn(point, out outCol);
		}

		/// <summary>
		/// Determines whether a point is within the bounderies of a cell
		/// </summary>
		/// <param name="point">A point to check</param>
		/// <param name="outCol">Out param: column number</param>
		/// <returns>True if a point is within column, False otherwise</returns>
		internal virtual bool HitTestColumn(Point point, out int outCol)
		{
			outCol = -1;
			if (this.FrozenColumnCount > -1)
			{
				for (int j = 0; j <= this.FrozenColumnCount; j++)
				{
					C1DisplayColumn dc = DisplayColumns2[j];
					if (dc != null && dc.Visible)
					{
						Rectangle r = ComputeCellRect(0, j);
						if (point.X >= r.Left && point.X <= r.Right)
						{
							outCol = j;
							return true;
						}
					}
				}
			}
			for (int i = this.GetFirstVisibleColumn(false); i <= this.GetLastVisibleColumn(false); i++)
			{
				C1DisplayColumn dc = DisplayColumns2[i];
				if (dc != null && dc.Visible)
				{
					Rectangle r = ComputeCellRect(0, i);

					// A partly scrolled-out column is trimmed to the data area, so a point over
					// the frozen strip does not hit it.
					if (r.Left < DataRect.Left)
					{
						int dif = DataRect.Left - r.Left;
						r.X = DataRect.Left;
						r.Width -= dif;
					}

					// Here the right edge is exclusive, while the frozen test above includes it.
					if (point.X >= r.Left && point.X < r.Right && point.X <= ClientBounds.Right)
					{
						outCol = i;
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Constraints rectangle by normal area rect
		/// </summary>
		/// <param name="val">Initial rect</param>
		/// <returns>Constraints rect</returns>
		private Rectangle ClipRect(Rectangle val)
		{
			if (val.Top < DataRect.Top)
			{
				int dif = DataRect.Top - val.Top;
				val.Y = DataRect.Top;
				val.Height -= dif;
			}

			// The height may end up negative when the rectangle starts below the data area.
			if (val.Bottom > DataRect.Bottom)
				val.Height = DataRect.Bottom - val.Top;

			return val;
		}

		/// <summary>
		/// Constraints rectangle by normal area rect
		/// </summary>
		/// <param name="r">Initial rect</param>
		/// <returns>Constraints rect</returns>
		protected internal virtual Rectangle ClipRowRect(Rectangle r)
		{
			return this.ClipRect(r);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="point"></param>
		/// <param name="outRow"></param>
		/// <returns></returns>
		internal virtual bool TryGetRowAtPoint(Point point, out int outRow)
		{
			return this.HitTestRow(point, out outRow, true);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="point"></param>
		/// <param name="outRow"></param>
		/// <param name="considerUnderscore"></param>
		/// <returns></returns>
		internal bool HitTestRow(Point point, out int outRow, bool considerUnderscore)
		{
			outRow = -1;
			System.Drawing.Rectangle rc;

			if (Rows2.Count == 0)
				return false;
			for (int i = this.GetFirstVisibleRow(); i <= this.GetLastVisibleRow(); i++)
			{
				// This condition is true for every index below Rows2.Count, including negative
				// ones. Those are then skipped by the i >= 0 test.
				if (i <= -1 || i < this.Rows2.Count)
				{
					if (i >= 0 && this.Rows2[i].IsShown)
					{
						rc = this.HeaderBounds;
						rc.Y = this.GetRowTop(i);
						rc.Height = this.GetRowHeight(i);

						// Without considerUnderscore, the grid line height is left out, so a point
						// on the line under a row does not hit that row.
						if (!considerUnderscore)
							rc.Height -= this.GridLineStyle.LineWidth;

						rc = this.ClipRowRect(rc);

						// When the row's rectangle lies past the data area and does not touch the
						// frozen strip, no later row can hit either, so the loop stops.
						if (this.FrozenColumnCount > -1)
						{
							if (!(rc.Top <= this.FrozenRect.Bottom && rc.Left <= this.FrozenRect.Right))
							{
								if (rc.Top > DataRect.Bottom || rc.Left > DataRect.Right)
									break;
							}
						}
						else if (rc.Top > DataRect.Bottom || rc.Left > DataRect.Right)
							break;

						if (point.Y >= rc.Top && point.Y <= rc.Bottom)
						{
							outRow = i;
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="point"></param>
		/// <param name="outCol"></param>
		/// <returns></returns>
		internal bool TryGetColumnRectAt(Point point, out int outCol)
		{
			// On a miss, outCol is left one past the last column that was tested, not -1.
			outCol = this.GetFirstVisibleColumn(false);

			if (this.FrozenColumnCount > -1)
			{
				outCol = 0;
				while (outCol <= this.FrozenColumnCount)
				{
					C1DisplayColumn dc = DisplayColumns2[outCol];
					if (dc != null && dc.Visible)
					{
						Rectangle r = this.GetHeaderCellRect(outCol);
						if (r.Contains(point))
						{
							return true;
						}
					}

					outCol++;
				}
			}

			if (this.HasColumnHeaders)
			{
				outCol = this.GetFirstVisibleColumn(false);

				while (outCol <= this.GetLastVisibleColumn(false))
				{
					C1DisplayColumn dc = DisplayColumns2[outCol];
					if (dc != null && dc.Visible)
						if (this.GetHeaderCellRect(outCol).Contains(point))
						{
							return true;
						}
					outCol++;
				}
			}
			return false;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="point"></param>
		/// <param name="outRow"></param>
		/// <returns></returns>
		internal virtual bool TryGetRowRectAt(Point point, out int outRow)
		{
			outRow = this.GetFirstVisibleRow();

			if (outRow < 0)
				return false;

			if (this.AllowRowSizing2 && this.Rows2.Count > 0)
			{
				outRow = this.GetFirstVisibleRow();
				while (outRow <= this.GetLastVisibleRow())
				{
					// Negative or out-of-range indexes pass this test and are measured with
					// GetRowBounds. Only rows in range that are not b are skipped.
					if (outRow <= -1 || this.Rows2.Count <= outRow || this.Rows2[outRow].IsShown)
					{
						Rectangle r = this.GetRowBounds(outRow);
						r = ClipRowRect(r);
						if (r.Contains(point))
						{
							return true;
						}
					}

					outRow++;
				}
			}
			return false;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="point"></param>
		/// <param name="outRow"></param>
		/// <param name="outCol"></param>
		/// <returns></returns>
		internal virtual bool TryGetCellAt(Point point, out int outRow, out int outCol)
		{
			outCol = -1;
			if (this.TryGetRowAtPoint(point, out outRow) == true)
				if (this.HitTestColumn(point, out outCol) == true)
					return true;
			return false;
		}

		/// <summary>
		/// returns true if the passed column is not fully inside its area
		/// </summary>
		/// <param name="col"></param>
		/// <returns></returns>
		internal virtual bool IsColumnOutOfView(int col)
		{
			Rectangle r = ComputeCellRect(0, col);
			// Frozen columns are measured against the frozen strip, and all other columns against
			// the data area.
			if (col > -1 && col <= this.FrozenColumnCount)
			{
				if (r.Left < FrozenRect.Left || r.Right > FrozenRect.Right)
					return true;
				return false;
			}
			if (r.Left < DataRect.Left || r.Right > DataRect.Right)
				return true;
			return false;
		}

		/// <summary>
		/// returns true if the passed row starts above the data area
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		internal virtual bool IsRowAboveView(int row)
		{
			Rectangle r = ComputeCellRect(row, CurrentColumn);
			return r.Top < DataRect.Top;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		internal virtual bool IsRowOutOfView(int row)
		{
			Rectangle r = ComputeCellRect(row, CurrentColumn);
			return (r.Bottom > DataRect.Bottom || r.Top < DataRect.Top) ? true : false;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="onlyInvalidateMarqueRect"></param>
		internal virtual void UpdateFloatingEditor(bool onlyInvalidateMarqueRect = false)
		{
			// repositioning editor
			InEditorCheck = true;
			if (DisplayColumns2.Count > 0 && this.IsHostReady &&
				this.Marquee == MarqueeEnum.FloatingEditor)
			{
				// Toggle and button cells get no floating editor. They are repainted instead.
				if (this.IsCurrentCellToggleable() ||
					DisplayColumns2[CurrentColumn].ButtonText)
				{
					this.IsEditing = false;
					this.RefreshCurrentCell2();
				}
				else if (!this.IsEditing && this.Grid.viewManager.ActiveView == this)
				{
					this.HandleKeyPress('\0', onlyInvalidateMarqueRect, true);
					if (this.ActiveEditor != null)
						this.ActiveEditor.FocusEditor();
				}
			}
			this.InEditorCheck = false;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="col"></param>
		/// <returns></returns>
		internal virtual bool CanFocusRow(int col)
		{
			// When there are no columns, no column can take focus.
			return DisplayColumns2.Count == 0 ? false : DisplayColumns2[col].AllowFocus;
		}

		/// <summary>
		/// Repaints the old and the new current row and cell
		/// </summary>
		/// <param name="oldRow"></param>
		/// <param name="newRow"></param>
		/// <param name="oldCol"></param>
		/// <param name="newCol"></param>
		internal void InvalidateCells(int oldRow, int newRow, int oldCol, int newCol)
		{
			Rectangle r = this.GetRowBounds(oldRow); this.InvalidateRect(r);
			r = this.GetRowBounds(newRow); this.InvalidateRect(r);

			if (this.Marquee == MarqueeEnum.DottedRowBorder
				|| this.Marquee == MarqueeEnum.HighlightRow
				|| this.Marquee == MarqueeEnum.HighlightRowRaiseCell)
			{
				this.InvalidateRow2(oldRow);
				this.InvalidateRow2(newRow);
			}
			else
			{
				r = this.ComputeCellRect(oldRow, oldCol); this.InvalidateRect(r);
				r = this.ComputeCellRect(newRow, newCol); this.InvalidateRect(r);
				this.UpdateFloatingEditor(false);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="row"></param>
		/// <param name="col"></param>
		protected virtual void NotifyRowColChange(int row, int col)
		{
			if (this.Grid.IsRestoringRow)
				return;
			RowColChangeEventArgs e = new RowColChangeEventArgs(row, col);
			this.Grid.RaiseRowColChange(e);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="newRow"></param>
		/// <param name="newCol"></param>
		/// <param name="notifyGrid"></param>
		internal virtual void SetCurrentCell(int newRow, int newCol, bool notifyGrid = true)
		{
			int lastRow = CurrentRow;
			int lastCol = CurrentColumn;

			bool isValid = this.IsDropdownOpen();
			if (isValid && ActiveEditor != null)
			{
				// While the dropdown is open, the edit is committed only when the caret sits at
				// the end of the text and the move goes right, or at the start of the text and the
				// move goes left.
				bool pAssyColumn = ActiveEditor.SelectionLength == 0 && ActiveEditor.SelectionStart == ActiveEditor.Text.Length && newCol > lastCol;
				bool pDescColumn = ActiveEditor.SelectionLength == 0 && ActiveEditor.SelectionStart == 0 && newCol < lastCol;
				// If the edit cannot be left, the move is abandoned and nothing changes.
				if (!this.TryExitEdit(pAssyColumn | pDescColumn, false))
					return;
			}
			else
			{
				if (!this.TryExitEdit(!isValid, false))
					return;
			}

			bool needRaeChangePosition = false;
			bool needShow = false;

			if (CurrentColumn != newCol)
			{
				if (this.CanFocusRow(newCol))
				{
					needShow = needRaeChangePosition = true;
				}
			}
			if (newRow != CurrentRow)
			{
				// A row change is only taken when the target column can take focus.
				if (this.CanFocusRow(newCol))
				{
					IsRecordSaving = false;
					needRaeChangePosition = true;
					bool inLast = this.IsAddNewRow(newRow);
					// CurrentRow is set before the commit, so MoveToRowAndCommit sees the new row.
					// If it fails, the old row is restored and the move is abandoned.
					CurrentRow = newRow;
					if (!Grid.MoveToRowAndCommit(newRow))
					{
						// Row validation failed.
						// Keep the grid without changes
						IsRecordSaving = true;
						CurrentRow = lastRow;
						this.InvalidateCells(lastRow, lastRow, newCol, CurrentColumn);
						return;
					}
					else if (inLast)
						CurrentRow = this.RowCount2 - 1;
				}
			}
			if (needShow)
			{
				int oldCol = this.CurrentColumn;
				this.CurrentColumn = newCol;
				// Despite its name, InvalidateRow repaints a column header cell. Both the new and
				// the old header are repainted here.
				this.InvalidateRow(newCol);
				this.InvalidateRow(oldCol);
				this.UpdateImeMode();
			}
			if (needRaeChangePosition)
			{
				// The selection tracker, the text and the tip are cleared before RowColChange is
				// raised, and the event carries the previous row and column.
				this.Grid.selectionTracker = null;
				this.CurrentText = String.Empty;
				this.CurrentTip = String.Empty;
				this.InvalidateCells(lastRow, CurrentRow, lastCol, CurrentColumn);
				this.NotifyRowColChange(lastRow, lastCol);
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="col"></param>
		/// <param name="value"></param>
		internal void SetColumnButton(C1DataColumn col, bool value)
		{
			// Any exception thrown while setting Button is swallowed.
			try
			{
				DisplayColumns2[col].Button = value;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Repaints the header cell of the column
		/// </summary>
		/// <param name="col"></param>
		internal void InvalidateRow(int col)
		{
			if (col < 0 || col >= DisplayColumns2.Count)
				return;
			if (this.HasColumnHeaders)
			{
				Rectangle r = this.GetHeaderCellRect(col);
				this.InvalidateRect(r);
			}
		}

		/// <summary>
		/// Repaints the footer cell of the column
		/// </summary>
		/// <param name="col"></param>
		internal void InvalidateFooter(int col)
		{
			if (col < 0 || col >= this.DisplayColumns2.Count)
				return;

			if (this.HasFooter)
			{
				Rectangle r = GetFooterCellRect(col);
				this.InvalidateRect(r);
			}
		}

		/// <summary>
		/// Repaints the current cell
		/// </summary>
		internal virtual void RefreshCurrentCell2()
		{
			if (this.RowCount2 == 0 || this.ColumnCount == 0)
				return;
			InvalidateCell(CurrentRow, CurrentColumn);
		}

		/// <summary>
		/// Repaints a cell
		/// </summary>
		/// <param name="_row"></param>
		/// <param name="col"></param>
		internal void InvalidateCell(int _row, int col)
		{
			if (RowCount2 == 0 || ColumnCount == 0)
				return;
			Rectangle r = ComputeCellRect(_row, col);
			InvalidateRect(r);
		}

		/// <summary>
		/// Repaints the visible cells of a column
		/// </summary>
		/// <param name="_col"></param>
		internal virtual void InvalidateColumn(int _col)
		{
			if (RowCount2 == 0 || ColumnCount == 0)
				return;

			// A frozen column is also repainted by the visible-range loop below, if it falls
			// inside that range.
			if (_col >= 0 && _col <= FrozenColumnCount)
			{
				for (int r = GetFirstVisibleRow(); r <= GetLastVisibleRow(); r++)
				{
					Rectangle rc = ComputeCellRect(r, _col);
					InvalidateRect(rc);
				}
			}

			if (_col >= GetFirstVisibleColumn(false) && _col <= GetLastVisibleColumn(false))
			{
				for (int r = GetFirstVisibleRow(); r <= GetLastVisibleRow(); r++)
				{
					Rectangle rc = ComputeCellRect(r, _col);
					InvalidateRect(rc);
				}
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="col"></param>
		/// <param name="extend"></param>
		private void InvalidateColumnRows(int col, bool extend)
		{
			if (RowCount2 == 0 || ColumnCount == 0)
				return;
			for (int r = GetFirstVisibleRow(); r <= GetLastVisibleRow(); r++)
			{
				Rectangle rc = ComputeCellRect(r, col);
				// The loop stops at the first cell past the data area. With extend, the width
				// grows by the column divider.
				if (rc.Top > DataRect.Bottom || rc.Left > DataRect.Right)
					break;
				if (extend)
					rc.Width += DisplayColumns2[col].ColumnDivider.LineWidth;
				InvalidateRect(rc);
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="_row"></param>
		internal void InvalidateRowRect(int _row)
		{
			if (RowCount2 < 1)
				return;
			Rectangle rc = GetRowBounds(_row);
			InvalidateRect(rc);
		}

		/// <summary>
		/// </summary>
		private void InvalidateRowLines()
		{
			if (RowCount2 < 1)
				return;
			if (this.AllowRowSizing2)
			{
				if (this.HasColumnHeaders)
				{
					// Row -1 is the header row and row -2 is the footer row, and both are
					// repainted along with the visible rows.
					Rectangle rc = GetRowBounds(-1);
					InvalidateRect(rc);
				}

				for (int r = GetFirstVisibleRow(); r <= GetLastVisibleRow(); r++)
				{
					Rectangle rc = GetRowBounds(r);
					InvalidateRect(rc);
				}

				if (this.HasFooter)
				{
					Rectangle rc = GetRowBounds(-2);
					InvalidateRect(rc);
				}
			}
		}

		/// <summary>
		/// </summary>
		internal void InvalidateAllRows()
		{
			for (int c = GetFirstVisibleColumn(false); c <= GetLastVisibleColumn(false); c++)
				this.InvalidateRow(c);
		}

		/// <summary>
		/// Checks if column is in the frozen area or fully inside the normal area
		/// </summary>
		internal bool IsColumnFullyVisible(int col)
		{
			// Any column at or below FrozenColumnCount counts as visible, even when it is hidden.
			if (col <= this.FrozenColumnCount)
				return true;
			if (col < GetFirstVisibleColumn(false) || col > GetLastVisibleColumn(false))
				return false;
			if (!DisplayColumns2[col].Visible)
				return false;
			// A column that is alone in the view counts as fully visible even if it overflows.
			if (GetFirstVisibleColumn(false) == GetLastVisibleColumn(false))
				return true;
			if (IsColumnOutOfView(col))
				return false;
			GetLastVisibleColumn(false);
			return true;
		}

		/// <summary>
		/// Calculates the scroll offset required to bring a column into view
		/// </summary>
		internal virtual int GetColumnOverflow(int _col)
		{
			if (_col < 0)
				return 0;
			C1DisplayColumn c = DisplayColumns2[_col];
			if (c == null)
				return 0;
			// This is how far the column's right edge, divider included, lies past the data area.
			// Example: left 0, CellX 300, width 100, divider 1, offset 0, right 350 gives 51.
			return DataRect.Left + c.CellX + c.Width + c.ColumnDivider.LineWidth - ColumnScrollOffset - DataRect.Right;
		}

		/// <summary>
		/// Sets DataColumn into view
		/// </summary>
		internal void ScrollColumnToLeft(int _col)
		{
			// The new offset never goes below zero. If it would, the view is reset to offset 0.
			if (ColumnScrollOffset + GetColumnOverflow(_col) > 0)
			{
				this.SetLeftOffset(ColumnScrollOffset + GetColumnOverflow(_col));
				this.SetHorizontalScroll(ColumnScrollOffset);
			}
			else
			{
				this.SetLeftOffset(0);
				this.SetHorizontalScroll(0);
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="col"></param>
		internal void ScrollColumnToRight(int col)
		{
			// The offset is the column's right edge minus the data area width. When that is not
			// positive, the offset falls back to 0.
			int offset = DisplayColumns2[col].CellX + DisplayColumns2[col].Width - DataRect.Width;
			if (offset > 0)
			{
				this.SetLeftOffset(offset);
				this.SetHorizontalScroll(ColumnScrollOffset);
			}
			else
			{
				this.SetLeftOffset(0);
				this.SetHorizontalScroll(0);
			}
		}
	}
}
