/*
 * Shows the grid's rows grouped by the grid's grouped columns, as a tree of collapsible group rows
 * with optional footer rows and per-group aggregates. BuildGroups splits the data rows at each
 * level into runs of equal group text and stores the tree in mRows. Rows2 is the flat list
 * actually shown: expanding a group splices its child list in after it, and collapsing removes it.
 * Painting, hit testing, styles and data lookups first check whether a shown row is a GroupRow; if
 * so they draw or resolve group text and aggregates, otherwise they map the shown position to a
 * data row through ViewRow.Index. Toggles are mirrored into other splits, and added, removed or
 * moved rows are patched in place instead of rebuilding the tree.
 */
namespace C1.Win.GaldaTia
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Globalization;
    using C1.Win.GaldaTia.Localization;
    using C1.Win.GaldaTia.BaseGrid;
    using View = C1.Win.GaldaTia.BaseGrid.View;
    using C1.Win.GaldaTia.Styles;

	/// <summary>
	/// A split that replaces the plain row list with the grouped Rows2 list and overrides layout,
	/// painting and hit testing to leave room for the indent band of expand glyphs left of the
	/// first column.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class GroupByView : Split
	{
		/// <summary>
		/// Top-level rows of the group tree built by BuildGroups; each GroupRow keeps its children
		/// in m_rows, while Rows2 holds only what is shown.
		/// </summary>
		ViewRowList mRows;
		/// <summary>
		/// True only during BeginColumnDrag's call to UpdateColumnDropTarget, so SetDropTarget and
		/// IsBeforeAnchorColumn use the group-panel drop rules instead of the base ones.
		/// </summary>
		bool dragging;
		/// <summary>
		/// Set by SetDropTarget when the pointer is past two thirds of the last column's header;
		/// MoveColumnToGroup turns it into an insert offset of 1.
		/// </summary>
		bool dropAfter;
		/// <summary>
		/// Guards BuildGroups against reentry while it rebuilds Rows2 and resets positions.
		/// </summary>
		bool building;
		/// <summary>
		/// Data row index last moved to; ScrollToRow returns at once when asked for it again, and
		/// sorting resets it to 0.
		/// </summary>
		int lastDataRow;
		/// <summary>
		/// True while another split is mirroring a toggle into this one, so this split does not
		/// forward the toggle again.
		/// </summary>
		bool syncing;
		/// <summary>
		/// True while this split forwards a toggle to the other splits, so any ToggleGroupRow call
		/// made on this split meanwhile returns at once.
		/// </summary>
		bool toggling;
		/// <summary>
		/// While true, GetData returns aggregate values for grouped columns too, instead of their
		/// group text; RepaintGroupbar sets it around drawing aggregate cells.
		/// </summary>
		bool drawingAggregates;
		/// <summary>
		/// Set by ExpandAll and CollapseAll so each ToggleGroupRow skips layout and repaint; both
		/// do them once in their finally block.
		/// </summary>
		bool suspendRefresh;

		/// <summary>
		/// Group texts that BuildGroups expands on every rebuild, whatever the column's
		/// OutlineMode; they are matched against GroupRow.GroupedText at every level.
		/// </summary>
		internal List<string> ExpandedGroupTexts
		{
			get
			{
				return expandedRowList;
			}
			set
			{
				expandedRowList = value;
			}
		}

		private List<string> expandedRowList = new List<string>();

		internal GroupByView() : base()
		{
			mRows = new ViewRowList(this);
		}

		internal GroupByView(GaldaTia g) : base(g)
		{
			mRows = new ViewRowList(this);
		}

		/// <summary>
		/// When the source is a GroupByView, its tree and shown list are copied into new
		/// ViewRowLists owned by this view, replacing the empty list made just before.
		/// </summary>
		internal GroupByView(View v) : base(v)
		{
			mRows = new ViewRowList(this);
			if(v is GroupByView) 
			{
				mRows = new ViewRowList(this, ((GroupByView)v).mRows);
				Rows2 = new ViewRowList(this, ((GroupByView)v).Rows2);
			}
		}

		#region internals
		/// <summary>
		/// After the base attach, each column index held in RowHeightCache is mapped to its data
		/// column and added to the grouped set if not there yet; then the GroupInfo change handlers
		/// are hooked.
		/// </summary>
		internal override void AttachFrame(Frame v)
		{
			base.AttachFrame(v);
			// make sure the cached columns are part of the grouped columns
			if(RowHeightCache!=null)
			{
				for(int i= RowHeightCache.Length,j=0;j<i;j++)
				{
					C1DisplayColumn dc= DisplayColumns2[RowHeightCache[j]];
					if(GroupedColumns.IndexOf(dc.DataColumn)==-1)
					{
						GroupedColumns.AddInner(dc.DataColumn);
					}
				}
			}

			initGroupedRows();
		}

		/// <summary>
		/// Adds ScrollStyle change tracking so the group panel repaints; DetachStyleHandlers must
		/// remove the same handler.
		/// </summary>
		internal override void AttachStyleHandlers()
		{
			base.AttachStyleHandlers();

			ScrollStyle.Changed += this.OnStyleChanged;
		}

		internal override void DetachStyleHandlers()
		{
			base.DetachStyleHandlers();

			ScrollStyle.Changed -= this.OnStyleChanged;
		}

		private void OnStyleChanged(object sender, global::AttributeChangedEventArgs e)
		{
			this.InvalidateRect(GroupPanelRect);
		}

		/// <summary>
		/// Any column's GroupInfo change causes a full relayout and host repaint, because indent
		/// widths and header or footer rows depend on it.
		/// </summary>
		private void OnGroupInfoChanged(object sender, EventArgs e)
		{
			this.RecalculateLayout(false);
			this.InvalidateHost();
		}

		/// <summary>
		/// Subscribes to GroupInfo.Changed on each column of the grid; runs after AttachFrame and
		/// after RebuildColumns so newly built columns are covered.
		/// </summary>
		private void initGroupedRows()
		{
			if (Grid!=null)
			{
				for(int i=Grid.columnCollection.Count,j=0;j<i;j++)
				{
					Grid.columnCollection[j].GroupInfo.Changed += this.OnGroupInfoChanged;
				}
			}
		}

		internal override void RebuildColumns(C1DataColumnCollection dc)
		{
			base.RebuildColumns(dc);
			initGroupedRows();
		}

		/// <summary>
		/// Makes each shown row's Index equal its position when nothing is grouped. With an add-new
		/// row the last row is skipped so it keeps its own index; for example, 5 rows plus add-new
		/// gives indexes 0 to 3 set and row 4 left as it was.
		/// </summary>
		private void ResetRowIndexes()
		{
			int count = Rows2.Count;
			if (this.HasAddNewRow)
				count--;
			for (int i = 0; i < count; i++)
				Rows2[i].Index = i;
		}

		/// <summary>
		/// Runs only while the static RebuildEnabled flag is true, so sorting from SortByColumn
		/// does not rebuild. The base builds the flat rows; then either the group tree is built, or
		/// the rows are renumbered when nothing is grouped.
		/// </summary>
		internal override void InitializeRows(int row)
		{
			if (RebuildEnabled)
			{
				base.InitializeRows(row);
				if (mRows == null)
					mRows = new ViewRowList(this);
				if (GroupedColumns != null && GroupedColumns.Count != 0)
					BuildGroups();
				else
					ResetRowIndexes();
				RebuildEnabled = true;
			}
		}

		/// <summary>
		/// Removes from Rows2 the rows that follow the group at index: one removal per entry of the
		/// child list, always at index + 1, so only the total count matters. An expanded child
		/// group (Tag true, not a footer) first removes its own spliced rows the same way, and its
		/// Tag is cleared so it reopens collapsed.
		/// </summary>
		private void CollapseRows(int index, ViewRowList rows)
		{
			GroupRow gr = Rows2[index] as GroupRow;
			if (gr == null)
				return;
			for (int i = 0; i < rows.Count; i++)
			{
				ViewRow r = rows[i];
				if (r is GroupRow)
				{
					gr = (GroupRow)r;
					if (gr.Tag && gr.RowType != RowTypeEnum.FooterRow)
					{
						CollapseRows(index, gr.m_rows);
						gr.Tag = false;
					}
				}
				Rows2.RemoveAt(index + 1);
			}
		}

		/// <summary>
		/// Splices the group's child list into Rows2 right after it. Children keep their own Tag
		/// but their rows are not inserted, so the caller must expand them separately. Index must
		/// point at a GroupRow, since the cast is not checked.
		/// </summary>
		private void ExpandRows(int index)
		{
			GroupRow gr = (GroupRow)Rows2[index];
			if (gr == null || gr.Tag || gr.RowType == RowTypeEnum.FooterRow)
				return;
			ViewRowList rows = gr.m_rows;
			Rows2.InsertRowList(index + 1, rows);
		}

		/// <summary>
		/// Visits rows from last to first, so inserting children after row i never shifts the
		/// indexes of rows still to visit. A row of -1 means all rows; anything lower is ignored.
		/// </summary>
		private void ExpandAll(int row, bool expandSubRows)
		{
			if (row < -1)
				return;
			int last = Rows2.Count - 1;
			try
			{
				suspendRefresh = true;
				for (int i = last; i >= 0; i--)
					ExpandGroupRow(i, expandSubRows);
			}
			finally
			{
				suspendRefresh = false;
				this.RecalculateLayout(false);
				this.InvalidateHost();
			}
		}

		/// <summary>
		/// A negative row expands everything. After the toggle, the children sit at row + 1 through
		/// row + count; they are visited backwards so expanding one does not move those above it.
		/// For example, a group at 2 with 3 children visits 5, 4 and then 3.
		/// </summary>
		public override void ExpandGroupRow(int row, bool expandSubRows)
		{
			if (row < 0)
			{
				ExpandAll(row, expandSubRows);
				return;
			}
			GroupRow gr = Rows2[row] as GroupRow;
			if (gr == null || gr.Tag || gr.RowType == RowTypeEnum.FooterRow)
				return;
			ToggleGroupRow(row);
			if (expandSubRows)
			{
				int first = row + 1;
				for (int i = first + gr.m_rows.Count - 1; i >= first; i--)
					ExpandGroupRow(i, expandSubRows);
			}
		}

		/// <summary>
		/// Like ExpandAll, walks bottom-up so removing rows never shifts indexes still to visit;
		/// layout and repaint happen once at the end.
		/// </summary>
		private void CollapseAll(int row)
		{
			if (row < -1)
				return;
			try
			{
				suspendRefresh = true;
				for (int i = Rows2.Count - 1; i >= 0; i--)
					CollapseGroupRow(i);
			}
			finally
			{
				suspendRefresh = false;
				this.RecalculateLayout(false);
				this.InvalidateHost();
			}
		}

		/// <summary>
		/// A negative row collapses everything; rows that are not groups, or are already collapsed,
		/// are left alone.
		/// </summary>
		public override void CollapseGroupRow(int row)
		{
			if (row < 0)
			{
				CollapseAll(row);
				return;
			}
			GroupRow gr = Rows2[row] as GroupRow;
			if (gr == null || !gr.Tag)
				return;
			ToggleGroupRow(row);
		}

		/// <summary>
		/// Editing is ended before a toggle, except while the filter bar is active.
		/// </summary>
		private bool ShouldExitEdit()
		{
			return !FilterActive;
		}

		/// <summary>
		/// Order: guards, end edit, raise the cancellable Collapse or Expand event (chosen by the
		/// current Tag), clear fetched styles, splice rows, flip Tag, then raise Expanded or
		/// Collapsed (chosen by the new Tag). Footer rows never toggle.
		/// </summary>
		internal void ToggleGroupRow(int row)
		{
			if (toggling || row >= Rows2.Count)
				return;
			if (ShouldExitEdit() && !ExitEdit())
				return;
			GroupRow gr = Rows2[row] as GroupRow;
			if (gr == null)
				return;
			if (gr.RowType == RowTypeEnum.FooterRow)
				return;

			BandEventArgs e = new BandEventArgs(row);
			if (gr.Tag)
				Grid.RaiseCollapse(e);
			else
				Grid.RaiseExpand(e);
			if (e.Cancel)
				return;

			this.ClearFetchedStyles();
			ViewRowList rows = gr.m_rows;
			if (gr.Tag)
				CollapseRows(row, rows);
			else
				ExpandRows(row);
			gr.Tag = !gr.Tag;
			ResetTopBottomRow();

			BandChangedEventArgs f = new BandChangedEventArgs(row);
			if (gr.Tag)
				Grid.RaiseExpanded(f);
			else
				Grid.RaiseCollapsed(f);

			// Keeps CurrentRow in range after a collapse; for example, with 10 rows and current
			// row 8, collapsing 5 rows leaves 5 rows and sets current to 4.
			if (CurrentRow > this.RowCount2 - 1)
				CurrentRow = this.RowCount2 - 1;
			if (!suspendRefresh)
			{
				this.RecalculateLayout(false);
				this.InvalidateHost();
			}

			// Mirrors the toggle at the same row index into every other split with the same
			// HeaderRowCount. The target's syncing flag stops it from forwarding again, and this
			// split's toggling flag blocks calls coming back.
			toggling = true;
			if (!syncing)
			{
				foreach (GroupByView g in Grid.splitCollection)
				{
					if (g != this && g.HeaderRowCount == HeaderRowCount)
					{
						bool wasSyncing = g.syncing;
						g.syncing = true;
						g.ToggleGroupRow(row);
						g.syncing = wasSyncing;
					}
				}
			}
			toggling = false;
		}

		/// <summary>
		/// Group rows are painted as one bar by RepaintGroupbar, so cell drawing is refused for
		/// them unless the filter bar is active.
		/// </summary>
		internal override bool CanDrawCell(int row)
		{
			if(FilterActive) return base.CanDrawCell(row);
			if (row < 0 || row > Rows2.Count-1) return false;
			if(Rows2[row] is GroupRow) return false;
			return base.CanDrawCell(row);
		}

		/// <summary>
		/// Group rows have no cell buttons; out-of-range rows report no hit.
		/// </summary>
		internal override bool IsPointOnButton(Point p, int row, int col)
		{
			if(row < 0 ||  row > Rows2.Count-1) return false;
			if(Rows2[row] is GroupRow) return false;
			return base.IsPointOnButton(p, row, col);
		}

		/// <summary>
		/// A click inside a group row's expand glyph toggles it before the base handles the click,
		/// for example before selection.
		/// </summary>
		internal override void HandleMouseDown(MouseEventArgs e)
		{
			Point ptMouse = new Point(e.X, e.Y);
			int row;
			if (TryGetRowAtPoint(ptMouse, out row) && ShowExpandIcons)
			{
				int rw = row;
				if (Rows2[rw] is GroupRow)
				{
					Rectangle buttonRect, textRect, firstCellRect, fullRect;
					GetGroupRowBounds(row, out buttonRect, out textRect, out firstCellRect, out fullRect);
					if (buttonRect.Contains(ptMouse))
					{
						ToggleGroupRow(rw);
					}
				}
			}
			base.HandleMouseDown(e);
		}

		/// <summary>
		/// In right-to-left layout the first visible column gives up the indent band: (level + 1)
		/// glyph widths for group rows, and one per grouped column for data rows. For example, with
		/// a glyph width of 16 and level 1, the width shrinks by 32.
		/// </summary>
		internal override Rectangle GetCellRect2(int row, int col)
		{
			Rectangle r = base.GetCellRect2(row, col);
			if(col == this.GetFirstVisibleColumn(false) && IsRightToLeft)
			{
				GroupRow gt = Rows2[row] as GroupRow;
				if (gt != null)
					r.Width -= (gt.Level + 1) * ExpandGlyphSize.Width;
				else
					r.Width -= GroupedColumns.Count * ExpandGlyphSize.Width;
			}
			return r;
		}

		/// <summary>
		/// Width reserved left of the first column in left-to-right layout: grouped column count
		/// times glyph width, for example 3 × 16 = 48. Right-to-left returns 0 and narrows the cell
		/// instead (GetCellRect2).
		/// </summary>
		internal override int GetLeadingOffset()
		{
			if (!IsRightToLeft)
				return GroupedColumns.Count * ExpandGlyphSize.Width;
			return 0;
		}

		/// <summary>
		/// The indent band counts toward the scroll range, so a scroll bar appears once columns
		/// plus band exceed the data area width.
		/// </summary>
		internal override bool NeedsHorizontalScrollBar()
		{
			return HorizontalScrollRange + GetLeadingOffset() > DataRect.Width;
		}

		internal override void ResetMouseState()
		{
			dragging = false;
			base.ResetMouseState();
		}

		/// <summary>
		/// During a group-panel drag the side is decided by dropAfter instead of the pointer
		/// position.
		/// </summary>
		internal override bool IsBeforeAnchorColumn(int col, Point p)
		{
			if (!dragging)
				return base.IsBeforeAnchorColumn(col, p);
			return !dropAfter;
		}

		/// <summary>
		/// While dragging, an invalid target shows the No cursor, and an out-of-view column is
		/// scrolled in and painted synchronously. When the pointer moves to a new column,
		/// MoveToIndex follows and dropAfter is left as it is; the next call on that same column
		/// recomputes it. It becomes false for any column but the last, and for the last it uses
		/// the two-thirds test.
		/// </summary>
		internal override void SetDropTarget(int col, Point p)
		{
			if (dragging)
			{
				if (!this.IsValidDropTarget(col, p))
					this.SetHostCursor(Cursors.No);
				if (col >= 0 && IsColumnOutOfView(col))
				{
					this.HideDropIndicator();
					this.ScrollToColumn(col);
					Grid.Update();
				}
				if (col >= 0 && !IsColumnOutOfView(col))
				{
					// The last column is the previous visible one from the end, or
					// FrozenColumnCount when columns are frozen.
					int lastCol = this.FindPrevVisibleColumn(DisplayColumns2.Count - 1);
					if (FrozenColumnCount > -1)
						lastCol = FrozenColumnCount;
					if (col != MoveToIndex || col == lastCol)
					{
						if (col == lastCol && col == MoveToIndex)
						{
							dropAfter = false;
							Rectangle r = this.GetHeaderCellRect(col);
							// Integer math: a header at Left 100 with Width 90 gives 90 / 3 * 2 =
							// 60, so the threshold is 160, and X = 170 means drop after.
							int threshold = r.Left + r.Width / 3 * 2;
							if (p.X > threshold)
								dropAfter = true;
						}
						MoveToIndex = col;
						ShowDropIndicator(col, p);
						return;
					}
					MoveToIndex = col;
					dropAfter = false;
					ShowDropIndicator(col, p);
					return;
				}
			}
			else
			{
				base.SetDropTarget(col, p);
			}
		}

		/// <summary>
		/// dragging is true only for this call; HorizontalOffset2 keeps the dragged column's
		/// display index, which UpdateColumnDropTarget and MoveColumnToGroup read later.
		/// </summary>
		internal void BeginColumnDrag(Point ptClient, C1DataColumn dc)
		{
			dragging = true;
			HorizontalOffset2 = DisplayColumns2.IndexOf(dc);
			UpdateColumnDropTarget(ptClient);
			dragging = false;
		}

		/// <summary>
		/// Reads the live mouse position rather than the event's. Over the group panel the dragged
		/// column is passed to the grid as a column click; elsewhere the base drop logic runs.
		/// </summary>
		internal override void UpdateColumnDropTarget(object sender, MouseEventArgs e)
		{
			Point ptMouse = Control.MousePosition;
			ptMouse = this.ToClientPoint(ptMouse);
			if (GroupPanelRect.Contains(ptMouse))
			{
				Grid.OnDisplayColumnClick(DisplayColumns2[HorizontalOffset2]);
				return;
			}
			base.UpdateColumnDropTarget(sender, e);
		}

		/// <summary>
		/// Inserts the column at the target plus 0 or 1, then removes the old entry: at curIndex
		/// when it lay at or before the target, otherwise at curIndex + 1 because the insert
		/// shifted it. For example, a column at 5 dropped after target 2 is inserted at 3 and
		/// removed from 6.
		/// </summary>
		private void MoveDispColumn(C1DataColumn dc, int oldIndex, int newIndex)
		{
			int curIndex = DisplayColumns2.IndexOf(dc);
			C1DisplayColumn Col = DisplayColumns2[curIndex];

			this.DisplayColumns2.Insert(oldIndex+newIndex, Col);
			if(curIndex <= oldIndex)
			{
				this.DisplayColumns2.RemoveAt(curIndex);
				return;
			}
			DisplayColumns2.RemoveAt(curIndex+1);
		}

		/// <summary>
		/// Ends the drag, and fails if the cursor shows No. A move happens when no columns are
		/// visible, when the dragged column is not the target, or when it is shown while grouped.
		/// It raises cancellable GroupColMove, clears the column's sort, moves it in every split,
		/// then raises GroupColMoved. It returns true even when nothing moved.
		/// </summary>
		internal bool MoveColumnToGroup(Point ptMouse, C1DataColumn dc)
		{
			HorizontalOffset2 = DisplayColumns2.IndexOf(dc);
			this.EndColumnDrag();

			if(Grid.Cursor == Cursors.No)
				return false;
			if (VisibleColumnCount2==0 || HorizontalOffset2!= MoveToIndex || DisplayColumns2[HorizontalOffset2].DataColumn.GroupInfo.ColumnVisible)
			{
				GroupColMoveEventArgs e = new GroupColMoveEventArgs(MoveToIndex, -1, DisplayColumns2[HorizontalOffset2], dc);
				Grid.RaiseGroupColMove(e);
				if (e.Cancel) return false;

				dc.sortDirection = SortDirEnum.None;
				foreach(GroupByView g in Grid.splitCollection) 
				{
					g.MoveDispColumn(dc, MoveToIndex, dropAfter ? 1 : 0);
				}

				GroupColMovedEventArgs f = new GroupColMovedEventArgs(MoveToIndex, -1, DisplayColumns2[HorizontalOffset2], dc);
				Grid.RaiseGroupColMoved(f);
			}
			return true;
		}

		/// <summary>
		/// Releasing over the group panel ends the drag and, unless the cursor shows No, hands the
		/// dragged column and its index to the grid's OnDisplayColumnResize; other drops go to the
		/// base.
		/// </summary>
		internal override void OnColumnDragMouseUp(object sender, MouseEventArgs e)
		{
			Point ptMouse = Control.MousePosition;
			ptMouse = this.ToClientPoint(ptMouse);

			if (GroupPanelRect.Contains(ptMouse))
			{
				this.EndColumnDrag();
				if (Grid.Cursor == Cursors.No)
					return;
				Grid.OnDisplayColumnResize(DisplayColumns2[HorizontalOffset2], HorizontalOffset2);
				return;
			}
			base.OnColumnDragMouseUp(sender, e);
		}

		/// <summary>
		/// Rebuilds the whole tree from the flat data rows, shows only the top-level rows (all
		/// collapsed), and resets scroll and current position. It then expands level by level, so
		/// each level's children are already in Rows2 when the next level is scanned.
		/// </summary>
		private void BuildGroups()
		{
			if (building)
				return;
			building = true;
			mRows.Clear();
			// base.RowCount2 is the flat data row count; this class's RowCount2 returns the shown
			// count instead.
			ComputeChildRow(mRows, 0, base.RowCount2 - 1, 0);
			Rows2.Clear();
			int groupCount, expandedCount;
			for (int i = 0; i < mRows.Count; i++)
				Rows2.AddViewRow(mRows[i]);
			TopRow = 0;
			ResetTopBottomRow();
			AnchorRow = AnchorRowIndex = -1;
			CurrentRow = 0;
			// Column scroll and current column are reset only when the filter bar is not active.
			if (!filterActive)
			{
				ColumnScrollOffset = 0;
				CurrentColumn = 0;
			}
			groupCount = GroupedColumns.Count;
			expandedCount = ExpandedGroupTexts.Count;
			for (int level = 0; level < groupCount; level++)
			{
				bool startExpanded = GroupedColumns[level].GroupInfo.OutlineMode == OutlineModeEnum.StartExpanded;
				bool wasExpanded = false;
				// With no saved texts, the first level that does not start expanded stops the
				// loop, so deeper levels stay collapsed; for example, level 0 StartExpanded with
				// level 1 collapsed expands only level 0.
				if (expandedCount == 0 && !startExpanded)
					break;
				// Rows2.Count is read each pass, so rows spliced in by ExpandRows are scanned too;
				// they sit one level deeper and are handled in the next outer pass.
				for (int i = 0; i < Rows2.Count; i++)
				{
					GroupRow gr = Rows2[i] as GroupRow;
					if (gr != null)
					{
						wasExpanded = ExpandedGroupTexts.Contains(gr.GroupedText);
						if ((startExpanded || wasExpanded) && gr.level == level)
						{
							ExpandRows(i);
							gr.Tag = true;
						}
					}
				}
			}
			this.RecalculateLayout(false);
			this.InvalidateHost();
			building = false;
		}

		/// <summary>
		/// Clears the sort of every column except col, but columns with UseGroupVisibility keep
		/// theirs.
		/// </summary>
		internal override void ClearSortDirectionsExcept(int col)
		{
			for (int i = DisplayColumns2.Count, j = 0; j < i; j++)
			{
				if (j != col && !DisplayColumns2[j].UseGroupVisibility)
					DisplayColumns2[j].m_dataCol.sortDirection = SortDirEnum.None;
			}
		}

		/// <summary>
		/// While grouped, clicking a grouped column re-sorts that group through ApplyColumnSort.
		/// Any other column is added as the last sort key after the existing ones: as a
		/// ListSortDescription when advanced sorting is supported, otherwise as text. For example,
		/// "Region" plus a descending Amount gives "Region,Amount Desc".
		/// </summary>
		internal override void SortByColumn(int col)
		{
			if (GroupedColumns.Count > 0)
			{
				C1DataColumn dc = DisplayColumns2[col].m_dataCol;
				if (GroupedColumns.IndexOf(dc) > -1)
				{
					((GaldaTia)Grid).ApplyColumnSort(dc);
					return;
				}
				IBindingListView list = Grid.GetBindingListView();
				if (list != null && list.SupportsAdvancedSorting)
				{
					ListSortDescriptionCollection sorts = Grid.GetSortDescriptions();
					this.ClearSortDirectionsExcept(col);
					Grid.ToggleSortDirection(dc);
					ListSortDirection direction = ListSortDirection.Ascending;
					if (dc.sortDirection == SortDirEnum.Descending)
						direction = ListSortDirection.Descending;
					int count = sorts.Count;
					ListSortDescription[] items = new ListSortDescription[count + 1];
					sorts.CopyTo(items, 0);
					items[count] = new ListSortDescription(dc.propertyDescriptor, direction);
					sorts = new ListSortDescriptionCollection(items);
					// The static flag is false during the sort so InitializeRows does nothing, and
					// lastDataRow is reset to 0 so the next ScrollToRow is not skipped.
					RebuildEnabled = false;
					lastDataRow = 0;
					Grid.SortByDescriptions(sorts);
				}
				else
				{
					string sort = Grid.GetSortString();
					this.ClearSortDirectionsExcept(col);
					Grid.ToggleSortDirection(dc);
					sort = sort + "," + dc.DataField;
					if (dc.sortDirection == SortDirEnum.Descending)
						sort += " Desc";
					RebuildEnabled = false;
					lastDataRow = 0;
					Grid.SortByExpression(sort);
				}
				this.InvalidateHost();
				RebuildEnabled = true;
				return;
			}
			base.SortByColumn(col);
		}

		/// <summary>
		/// Creates a collapsed group row for startRow to lastRow. When the Position includes a
		/// footer, it also creates a footer row that shares the header's aggregate cache. Children
		/// are either subgroups of the next level or leaf rows whose Index is the data row. At the
		/// last level the same leaf instances also go into the footer's list, and the footer is
		/// appended as the last child.
		/// </summary>
		void AddChildRow(ViewRowList rows, int startRow, int lastRow, int level, string grpText, C1DisplayColumn dc) 
		{
			GroupPositionEnum grp = dc.DataColumn.GroupInfo.Position;
			bool hasFooter = grp == GroupPositionEnum.HeaderAndFooter || grp == GroupPositionEnum.Footer;
         
			GroupRow row = new GroupRow(startRow, lastRow, grpText, level, RowTypeEnum.CollapsedGroupRow);
			rows.AddViewRow(row);
			row.m_rows = new ViewRowList(this);	

			GroupRow footRow = null;
			if(hasFooter) 
			{
				footRow = new GroupRow(startRow, lastRow, grpText, level, RowTypeEnum.FooterRow);
				footRow.m_rows = new ViewRowList(this);	
				// Sharing one table means aggregates computed for the header are reused by the
				// footer, and the reverse.
				footRow.groupedRowsTable = row.groupedRowsTable;
			}

			if (level + 1 < GroupedColumns.Count)
				// build sub-groups
				ComputeChildRow(row.m_rows, row.startRow, row.endRow, level + 1);
			else 
			{
				// add viewrows
				for (int i = row.startRow; i<= row.endRow; ++i) 
				{
					ViewRow r = new ViewRow();
					r.Index = i; 
					row.m_rows.AddViewRow(r);
					if(footRow != null)
						footRow.m_rows.AddViewRow(r); 
				}
			}	

			if(hasFooter == true) 
			{
				row.m_rows.AddViewRow(footRow);
			}
		}

		/// <summary>
		/// True when D2 is on or after the 1st of the month two months after D1's month; for D1 on
		/// the 15th, day 1 is reached by going back 14 days, then two months are added.
		/// HandleDateTimeInput labels this "Beyond Next Month".
		/// </summary>
		private bool AreDateTimesSameMonth(System.DateTime D1, System.DateTime D2)
		{
			int d1 = D1.Day;

			DateTime stD1 = D1.AddDays(-(d1-1));
			DateTime edD1 = stD1.AddMonths(2);

			if (D2 >= edD1)
				return true;

			return false;
		}

		/// <summary>
		/// True when D2 is on or after the 1st of the month after D1's. It is checked after
		/// AreDateTimesSameMonth, so in practice it catches only next month.
		/// </summary>
		private bool AreDateTimesMonthApart(System.DateTime D1, System.DateTime D2)
		{
			int d1 = D1.Day;

			DateTime stD1 = D1.AddDays(-(d1-1));
			DateTime edD1 = stD1.AddMonths(1);

			if (D2 >= edD1)
				return true;

			return false;
		}

		/// <summary>
		/// Maps Sunday to 0 through Saturday to 6, the number of days back to that week's Sunday.
		/// </summary>
		private int GetDayCount(DateTime d1)
		{
			int number = 0;

			switch(d1.DayOfWeek)
			{
				case DayOfWeek.Sunday:
					number = 0;
					break;
				case DayOfWeek.Monday:
					number = 1;
					break;
				case DayOfWeek.Tuesday:
					number = 2;
					break;
				case DayOfWeek.Wednesday:
					number = 3;
					break;
				case DayOfWeek.Thursday:
					number = 4;
					break;
				case DayOfWeek.Friday:
					number = 5;
					break;
				case DayOfWeek.Saturday:
					number = 6;
					break;
			}
			return number;
		}

		/// <summary>
		/// Window of the Sunday-to-Saturday week three weeks after today's week; for a Wednesday
		/// (3), step back to Sunday and add 21 days. That Sunday must also fall in d2's month.
		/// </summary>
		private bool AreDateTimesThreeWeeks(DateTime dnow, DateTime d2)
		{
			int dow = GetDayCount(dnow);	
	
			DateTime std = dnow.AddDays(-dow);
			std = std.AddDays(21);
			DateTime end = std.AddDays(6);

			if (std.Month == d2.Month && d2 >= std && d2 <= end)
				return true;

			return false;
		}

		/// <summary>
		/// Same as the three-week window with 14 days, including the month check against d2.
		/// </summary>
		private bool AreDateTimesTwoWeeks(DateTime dnow, DateTime d2)
		{
			int dow = GetDayCount(dnow);	

			DateTime std = dnow.AddDays(-dow);
			std = std.AddDays(14);
			DateTime end = std.AddDays(6);

			if (std.Month == d2.Month && d2 >= std && d2 <= end)
				return true;

			return false;
		}

		/// <summary>
		/// The week right after today's week, Sunday through Saturday, with no month check.
		/// </summary>
		private bool AreDateTimesOneWeek(DateTime dnow, DateTime d2)
		{
			int dow = GetDayCount(dnow);	
			
			DateTime std = dnow.AddDays(-dow);
			std = std.AddDays(7);
			DateTime end = std.AddDays(6);

			if (d2 >= std && d2 <= end)
				return true;

			return false;
		}

		/// <summary>
		/// The week right before today's week, Sunday through Saturday.
		/// </summary>
		private bool AreDateTimesLastWeek(DateTime dnow, DateTime d2)
		{
			int dow = GetDayCount(dnow);	
			DateTime std = dnow.AddDays(-dow);
			std = std.AddDays(-7);
			DateTime end = std.AddDays(6);
			
			if (d2 >= std && d2 <= end)
				return true;

			return false;
		}

		/// <summary>
		/// The week two weeks before today's; the window's Sunday must fall in today's month, not
		/// d2's.
		/// </summary>
		private bool AreDateTimesLastTwoWeeks(DateTime dnow, DateTime d2)
		{
			int dow = GetDayCount(dnow);	
			DateTime std = dnow.AddDays(-dow);
			std = std.AddDays(-14);
			DateTime end = std.AddDays(6);

			if (std.Month == dnow.Month && d2 >= std && d2 <= end)
				return true;

			return false;
		}

		/// <summary>
		/// The week three weeks before today's; like the two-week case, its Sunday must be in
		/// today's month.
		/// </summary>
		private bool AreDateTimesLastThreeWeeks(DateTime dnow, DateTime d2)
		{
			int dow = GetDayCount(dnow);	
		
			DateTime std = dnow.AddDays(-dow);
			std = std.AddDays(-21);
			DateTime end = std.AddDays(6);

			if (std.Month == dnow.Month && d2 >= std && d2 <= end)
				return true;

			return false;
		}

		/// <summary>
		/// True when date2 is on or after the 1st of last month and before the 1st of this month.
		/// </summary>
		private bool AreDateTimesLastMonth(DateTime d13th, DateTime date2)
		{
			int d1 = d13th.Day;
			
			DateTime stD1 = d13th.AddDays(-(d1-1));
			DateTime edD1 = stD1.AddMonths(-1);

			if (date2 < stD1 && date2 >= edD1)
				return true;

			return false;
		}

		/// <summary>
		/// Range from the 1st of the month two back up to the 1st of this month; since
		/// AreDateTimesLastMonth is tried first, it catches only the month two back.
		/// </summary>
		private bool AreDateTimesBeforeLastMonth(DateTime d13th, DateTime date2)
		{
			int d1 = d13th.Day;
			
			DateTime stD1 = d13th.AddDays(-(d1-1));
			DateTime edD1 = stD1.AddMonths(-2);

			if (date2 < stD1 && date2 >= edD1)
				return true;

			return false;
		}

		/// <summary>
		/// Today compares dates only, but Tomorrow and Yesterday compare full values against
		/// midnight, so they match only a date2 with no time part. Anything else gives the
		/// culture's day name.
		/// </summary>
		private string GetString(System.DateTime dnow, System.DateTime date2)
		{
			if (dnow.Date == date2.Date)
				return "Today";
			else if (dnow.AddDays(1)==date2)
				return "Tomorrow";
			else if (dnow.AddDays(-1)==date2)
				return "Yesterday";

			return CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(date2.DayOfWeek).ToString();
		}

		/// <summary>
		/// The first matching test wins, so order matters: a date in next week is labelled "Next
		/// Week" even if it also falls in next month. Labels are fixed English strings.
		/// </summary>
		private string HandleDateTimeInput(DateTime date2)
		{
			string t = string.Empty;
			DateTime dnow = DateTime.Today;

			if (AreDateTimesOneWeek(dnow,date2)==true)
				t = "Next Week";
			else if (AreDateTimesLastWeek(dnow, date2)==true)
				t = "Last Week";
			else if (AreDateTimesSameMonth(dnow, date2)==true)
				t = "Beyond Next Month";
			else if(AreDateTimesMonthApart(dnow, date2)==true)
				t = "Next Month";
			else if (AreDateTimesThreeWeeks(dnow, date2)== true)
				t = "Three Weeks Away";
			else if (AreDateTimesTwoWeeks(dnow, date2)==true)
				t= "Two Weeks Away";
			else if (AreDateTimesLastTwoWeeks(dnow, date2)==true)
				t= "Two Weeks Ago";
			else if (AreDateTimesLastThreeWeeks(dnow, date2)==true)
				t= "Three Weeks Ago";
			else if (AreDateTimesLastMonth(dnow, date2)==true)
				t= "Last Month";
			else if (AreDateTimesBeforeLastMonth(dnow, date2)==true)
				t= "Older";
			else
				t=GetString(dnow,date2);

			return t;
		}

		/// <summary>
		/// This is the default formatting code when based on the interval being used.
		/// Override this method if you want to format differently.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="col"></param>
		/// <returns></returns>
		protected virtual string ProcessGroupedData(int row, C1DisplayColumn col)
		{
			// Gives the text that groups rows, by interval: first character (Alphabetical), short
			// date, relative label (DateSpan), month and year, year, or the GroupInterval event's
			// Value (Custom). If date conversion fails, the plain ToString text is kept.
			// ComputeChildRow compares only neighbouring rows, so equal texts that are not
			// adjacent form separate groups.
			DateTime dt;
			object dataColumnValue = base.GetData(row, col);

			string value = dataColumnValue.ToString();
			switch (col.DataColumn.GroupInfo.Interval)
			{
				case GroupIntervalEnum.Alphabetical:
					// Values of one character or empty are kept whole; "Apple" and "Avocado" both
					// become "A".
					if (value.Length > 1)
						value = value.Substring(0, 1);
					break;
				case GroupIntervalEnum.Date:
					try 
					{
						dt = Convert.ToDateTime(dataColumnValue, CultureInfo.CurrentCulture);
					} 
					catch
					{
						break;
					}
					value = dt.ToString ("d", CultureInfo.CurrentCulture);
					break;
				case GroupIntervalEnum.DateSpan:
					try 
					{
						dt = Convert.ToDateTime(dataColumnValue, CultureInfo.CurrentCulture);
					} 
					catch
					{
						break;
					}
					value = HandleDateTimeInput (dt);
					break;
				case GroupIntervalEnum.Month:
					try 
					{
						dt = Convert.ToDateTime(dataColumnValue, CultureInfo.CurrentCulture);
					} 
					catch
					{
						break;
					}
					value = dt.ToString ("MMMM yyyy", CultureInfo.CurrentCulture);
					break;
				case GroupIntervalEnum.Year:
					try 
					{
						dt = Convert.ToDateTime(dataColumnValue, CultureInfo.CurrentCulture);
					} 
					catch
					{
						break;
					}
					value = dt.ToString ("yyyy", CultureInfo.CurrentCulture);					
					break;
				case GroupIntervalEnum.Custom:
					GroupIntervalEventArgs e = new GroupIntervalEventArgs (row, col, dataColumnValue);
					Grid.RaiseGroupInterval(e);
					value = e.Value.ToString();
					break;
			}
			return value;
		}

		/// <summary>
		/// Splits startRow to lastRow into maximal runs of neighbouring rows with equal text at
		/// this level, adding one group per run; for example, texts A, A, B, A give groups A(0-1),
		/// B(2), A(3). With nothing grouped it adds plain leaf rows.
		/// </summary>
		private void ComputeChildRow(ViewRowList rows, int startRow, int lastRow, int level)
		{
			C1DataColumn groupedCol;
			C1DisplayColumn gc;
			string grpText;
			if (GroupedColumns.Count == 0)
			{
				for (int i = startRow; i<= lastRow; ++i)
				{
					ViewRow r = new ViewRow();
					r.Index = i;
					rows.AddViewRow(r);
				}
				return;
			}

			if (lastRow < startRow)
				return;
            groupedCol = GroupedColumns[level];
            gc = DisplayColumns2[groupedCol];
            // Seeds the current run with the first row's text; the loop re-reads it at i =
            // startRow, which is equal, so no empty group is made.
            grpText = ProcessGroupedData(startRow, gc);
			for (int i = startRow; i<= lastRow; ++i) 
			{
				string text = ProcessGroupedData(i, gc);
				if (!text.Equals(grpText)) 
				{
					AddChildRow(rows, startRow, i - 1, level, grpText, gc);
					grpText = text;
					startRow = i;
				}
			}
			// Closes the last run. An empty range (lastRow < startRow) has already returned above
			// without adding a group.
			AddChildRow(rows, startRow, lastRow, level, grpText, gc);
		}

		/// <summary>
		/// Group rows are never merged; out-of-range rows report no merge.
		/// </summary>
		internal override bool IsMergedCell(int row, int col)
		{
			if(row < 0 ||  row >= Rows2.Count || Rows2[row] is GroupRow) return false;
			return base.IsMergedCell(row, col);
		}

		/// <summary>
		/// Drops the column from the grouped set before the base removes it.
		/// </summary>
		protected internal override void RemoveCol (C1DataColumn dc)
		{
			int index = GroupedColumns.IndexOf(dc);
			if (index!=-1)
			{
				GroupedColumns.RemoveAt(index);
			}
			base.RemoveCol (dc);
		}	

		/// <summary>
		/// Computes a group row's glyph, text, first-cell and full-bar rectangles. Left-to-right,
		/// the glyph sits in the indent band at level × glyph width; with 3 groups, glyph 16 and
		/// level 1, the band is 48 and the glyph starts 32 left of the first cell. Text runs from
		/// the glyph to the last visible column. A collapsed row's full rect starts at the glyph,
		/// and it is widened by the divider line width.
		/// </summary>
		internal void GetGroupRowBounds(int row, out Rectangle buttonRect, out Rectangle textRect, out Rectangle firstCellRect, out Rectangle fullRect)
		{
			GroupRow gr = (GroupRow)Rows2[row];
			C1DataColumn dataCol = GroupedColumns[gr.level];
			C1DisplayColumn gc = DisplayColumns2[dataCol];

			buttonRect = textRect = ComputeCellRect(row, FindFirstVisibleColumn(0));
			int indent;
			if (!IsRightToLeft)
			{
				indent = GetLeadingOffset() - (gr.level * ExpandGlyphSize.Width);
				buttonRect.X -= indent;
				buttonRect.Width = ExpandGlyphSize.Width;
			}
			else
			{
				indent = gr.level * ExpandGlyphSize.Width;
				buttonRect.Width = ExpandGlyphSize.Width;
				buttonRect.X = textRect.Right - buttonRect.Width - indent;
			}
			if (!IsRightToLeft)
				textRect.X = buttonRect.Right;
			else
				textRect.Width -= indent;

			int lCol = GetLastVisibleColumn(false);
			// With frozen columns and no scrollable visible column, the bar ends at the frozen
			// boundary column.
			if (FrozenColumnCount > -1 && GetFirstVisibleColumn(false) < 0)
				lCol = FrozenColumnCount;
			Rectangle lastRect = ComputeCellRect(row, lCol);
			lastRect.Width --;

			if (!IsRightToLeft)
			{
				textRect.Width = lastRect.Right - textRect.Left;
			}
			else
			{
				textRect.Width = textRect.Right - buttonRect.Width - lastRect.Left;
				textRect.X = lastRect.Left;
			}

			firstCellRect = ComputeCellRect(row, FindFirstVisibleColumn(0));
			fullRect = textRect;
			if (!gr.Tag)
			{
				if (!IsRightToLeft)
				{
					fullRect.X = buttonRect.Left;
					fullRect.Width = lastRect.Right - fullRect.Left;
				}
				else
				{
					fullRect.X = lastRect.Left;
					fullRect.Width = buttonRect.Right - lastRect.Left;
				}
			}
			if(!IsRightToLeft)
				fullRect.X -= gc.ColumnDivider.LineWidth;
			fullRect.Width += gc.ColumnDivider.LineWidth;
		}

		/// <summary>
		/// Draws one group row: renderer background first, then the expand glyph (or a blank cell
		/// for footers), then the text from getGroupedData with Near and Far swapped for
		/// right-to-left. If the column is owner-drawn and the event handles it, only dividers
		/// follow.
		/// </summary>
		void DrawGroupbar(PaintEventArgs e, int row)
		{
			if (GroupedColumns.Count == 0) return;
			Rectangle rect = ComputeCellRect(row, FindFirstVisibleColumn(0));
			
			GroupRow gr = (GroupRow)Rows2[row];
			if (gr.level >= GroupedColumns.Count)
				return;
			C1DataColumn grpCol = GroupedColumns[gr.level];
			C1DisplayColumn grpvCol = DisplayColumns2[grpCol];

			Rectangle buttonRect, textRect, firstCellRect, fullRect;
			GetGroupRowBounds(row, out buttonRect, out textRect, out firstCellRect, out fullRect);

			Style style = this.GetGroupCellStyle (gr, row, grpvCol);

			DrawCellFlags clipFlags = DrawCellFlags.All;
			string grouptext;
			Style groupbarStyle;
			int frClpCol;
			C1DataColumn firstVisCol;
            if (Grid.Renderer != null)
            {
                bool isCurrent = row == CurrentRow;
                GridRenderer.CellType cellType = GridRenderer.CellType.Normal;
                if (isCurrent)
                    cellType = GridRenderer.CellType.Highlight;
                // DrawCell returns what the renderer drew; the inverse is kept so the later text
                // draw paints only the rest.
                clipFlags = Grid.DrawCell(e.Graphics, rect, -1, row, 0, "", style, cellType);
                clipFlags = DrawCellFlags.All & ~clipFlags;
            }

            if(gr.RowType != RowTypeEnum.FooterRow) 
			{
				if (this.ShowExpandIcons)
					DrawExpandIcon(e.Graphics, style, buttonRect, gr.Tag);
			}
			else
				style.DrawTextCell(e.Graphics, buttonRect, "");

			grouptext = getGroupedData(row, grpvCol);

			groupbarStyle = style.CloneStyle();

			if(RightToLeftMode==RightToLeft.Yes)
			{
				AlignHorzEnum align=style.HorizontalAlignment;
				switch(align)
				{
					case AlignHorzEnum.Near:
						groupbarStyle.HorizontalAlignment = AlignHorzEnum.Far;
						break;
					case AlignHorzEnum.Far:
						groupbarStyle.HorizontalAlignment = AlignHorzEnum.Near;
						break;
				}
			}
			// Finds the first visible column with an aggregate; the group text is cut off before
			// it so RepaintGroupbar can draw aggregates there.
			frClpCol = -1;
			if (this.GetFirstVisibleColumn(false) > -1)
			{
				for (int ix = this.GetFirstVisibleColumn(false); (ix < this.ColumnCount) && (frClpCol == -1); ix++)
				{
					C1DisplayColumn clippedColumn = DisplayColumns2[ix];
					if (clippedColumn.Visible && clippedColumn.DataColumn.Aggregate != AggregateEnum.None)
						frClpCol = ix;
				}
			}
			// Holds the level-0 grouped column; its aggregate setting also switches to the clipped
			// text layout.
			firstVisCol = GroupedColumns[0];
			if (grpvCol.OwnerDraw)
			{
				int gdIndex = Grid.splitCollection.IndexOf(this);
				OwnerDrawCellEventArgs arg = new OwnerDrawCellEventArgs(e.Graphics, textRect, gdIndex, row, gr.level, grouptext, style, grpvCol);
				Grid.RaiseOwnerDrawCell(arg);
				if (arg.Handled)
				{
					DrawCellDividers(e, fullRect, grpvCol);
					return;
				}
			}
			if ((firstVisCol.Aggregate != AggregateEnum.None || frClpCol != -1))
			{
				groupbarStyle.DrawTextCell(e.Graphics, textRect, "");
				Rectangle fixCell = ComputeCellRect(row, frClpCol);
				Rectangle lineCell = new Rectangle(textRect.Location, new Size(fixCell.X - textRect.X, textRect.Height));
				if (RightToLeftMode==RightToLeft.Yes)
					lineCell = new Rectangle(new Point(fixCell.Right, textRect.Y), new Size(Math.Abs(textRect.Right-fixCell.Right),textRect.Height));
				// A negative width (aggregate column left of the text start) falls back to the
				// whole text rect.
				if (lineCell.Width < 0)
					lineCell = textRect;

				groupbarStyle.DrawTextCell(e.Graphics, lineCell, grouptext);
			}
			else
			{
				groupbarStyle.DrawTextCellWithFlags(e.Graphics, textRect, grouptext, clipFlags);
			}
			DrawCellDividers(e, fullRect, grpvCol);
		}

		/// <summary>
		/// Clips to the frozen plus data area, draws the bar, then draws each visible aggregate
		/// cell over it. drawingAggregates makes GetData return aggregate values even for grouped
		/// columns.
		/// </summary>
		private void RepaintGroupbar(PaintEventArgs e, int row)
		{
			Rectangle highlight = FrozenRect.IsEmpty ? DataRect : Rectangle.Union(FrozenRect, DataRect);
			e.Graphics.SetClip(highlight);

			DrawGroupbar(e, row);

			drawingAggregates = true;
			if (FrozenColumnCount > -1)
			{
				for (int i=0; i<=FrozenColumnCount; i++)
				{
					C1DisplayColumn col = DisplayColumns2[i];
					if (col.Visible && col.DataColumn.Aggregate != AggregateEnum.None)
						DrawCell(e, row, i);
				}
			}

			if (this.GetFirstVisibleColumn(false) > -1)
			{
				for (int ix = this.GetFirstVisibleColumn(false); ix <= GetLastVisibleColumn(false); ix++)
				{
					C1DisplayColumn clippedColumn = DisplayColumns2[ix];
					if (clippedColumn.Visible && clippedColumn.DataColumn.Aggregate != AggregateEnum.None)
						DrawCell(e, row, ix);
				}
			}
			drawingAggregates = false;
		}
		
		#region GridPaint
		/// <summary>
		/// Group style for the whole bar, including the current-row style when row i is current.
		/// </summary>
		internal Style GetGroupCellStyle(GroupRow gr, int i, C1DisplayColumn col)
		{
			return ResolveGroupCellStyle(gr, i, col, false, null);
		}

		/// <summary>
		/// Builds the style in layers: clone the grouping column's header or footer style, apply
		/// its condition style, merge col's group style when col is another column, apply col's
		/// condition style, add the current-cell style, then let FetchGroupCellStyle change it.
		/// </summary>
		internal Style ResolveGroupCellStyle(GroupRow gr, int i, C1DisplayColumn col, bool calledFromDataCell, string cellText=null)
		{
			bool isMark = i == CurrentRow;
			CellStyleFlag cellStyleFlag = CellStyleFlag.NormalCell;

			C1DataColumn dataCol = GroupedColumns[gr.level];
			// Falls back to col's own header style when no data column exists at this level.
			if(dataCol == null) {
				return col.GroupHeaderStyle.CloneStyle();
			}

			C1DisplayColumn gc = DisplayColumns2[dataCol];
			bool isFooterRow = gr.RowType == RowTypeEnum.FooterRow;
			Style rStyle = isFooterRow ? gc.GroupFooterStyle.CloneStyle() : gc.GroupHeaderStyle.CloneStyle();

			bool flag = false;
			if (flag = gc.Style.HasConditions())
			{
				if (isMark)
				{
					cellStyleFlag |= CellStyleFlag.MarqueeRow;
				}
				if (flag)
				{
					Style s = null;
					if (cellText==null)
					{
						// Text is read once here; the check for col below then reuses this
						// grouping-column text.
						cellText = GetData(i, gc).ToString();
					}
					if (gc.Style.FindConditionStyle(out s, cellStyleFlag, cellText))
					{
						rStyle.ApplyInheritedAttributes(s, false);
					}
				}
			}

			if (gc != col)
				rStyle.ApplyInheritedAttributes(isFooterRow ? col.GroupFooterStyle : col.GroupHeaderStyle, true);

			flag = false;
			if (flag = col.Style.HasConditions())
			{
				if (isMark)
					cellStyleFlag |= CellStyleFlag.MarqueeRow;
				if (flag)
				{
					Style s = null;
					if (cellText==null)
					{
						cellText = GetData(i, col).ToString();
					}
					if (col.Style.FindConditionStyle(out s, cellStyleFlag, cellText))
					{
						rStyle.ApplyInheritedAttributes (s, false);
					}
				}
			}

			// Data-cell callers skip the current-cell layer.
			if (isMark && !calledFromDataCell)
				rStyle.ApplyInheritedAttributes(CurrentCellStyle, false);

			if (col.FetchStyle)
			{
				int s = Grid.splitCollection.IndexOf(this);
				int cIndex = this.DisplayColumns2.IndexOf(col);
				FetchGroupCellStyleEventArgs e = new FetchGroupCellStyleEventArgs (cellStyleFlag, s, i, cIndex, rStyle, col, gr.GroupedText, gr.StartIndex, gr.EndIndex);
				Grid.RaiseFetchGroupCellStyle(e);
			}

			return rStyle;
		}

        /// <summary>
        /// Returns a Style instance representing the style for the specified
        /// data cell.
        /// </summary>
        /// <param name="viewRow">GroupRow or ViewRow to get the cell style for.</param>
        /// <param name="row">Zero-based row index.</param>
        /// <param name="col">Zero-based column index.</param>
        /// <param name="celltext">The string that will be displayed in the cell.</param>
        /// <returns></returns>
		public override Style GetDataCellStyle (ViewRow viewRow, int row, int col, string celltext)
		{
			// Group rows get the group style with calledFromDataCell set, using the group's
			// DataRowIndex instead of row.
			if (viewRow is GroupRow)
				return ResolveGroupCellStyle(viewRow as GroupRow, viewRow.DataRowIndex, DisplayColumns2[col], true, celltext);
			return base.GetDataCellStyle(viewRow, row, col, celltext);
		}

		/// <summary>
		/// For group rows the base style is dropped entirely and replaced by the group style.
		/// </summary>
		protected internal override Style GetCellStyle(int row, int col, string celltext, bool @global = false)
		{			
			Style rStyle = base.GetCellStyle (row, col, celltext, @global);
			if (row >= 0 && row < Rows2.Count)
			{				
				GroupRow rowRef = Rows2[row] as GroupRow;
				if (rowRef != null)
				{
					rStyle = GetGroupCellStyle (rowRef, row, DisplayColumns2[col]);					
				}				
			}
			return rStyle;
		}

		/// <summary>
		/// Paints each visible shown row. Group rows go through RepaintGroupbar. Data rows draw
		/// frozen columns clipped to FrozenRect, then scrollable columns clipped to DataRect,
		/// skipping columns whose SelectedFlag is set. While grouped, a 1-pixel divider marks the
		/// left edge of the first detail column against the indent band.
		/// </summary>
		internal override void ButtonPart(PaintEventArgs e)  
		{
			if(Rows2.Count > 0 && VisibleColumnCount2 > 0) 
			{
				ClipDataRect(e);
				for(int r = GetFirstVisibleRow(); r <= GetLastVisibleRow(); r++) 
				{
					if (r >= 0 && Rows2[r].IsShown)
					{
						if(Rows2[r] is GroupRow) 
	                    {
		                     RepaintGroupbar(e, r);
	                    } 
                        else 
                        {
							int normalCol;
							if (FrozenColumnCount > -1)
							{
								int detailsCol = FindFirstVisibleColumn(0);
								e.Graphics.SetClip(FrozenRect);
								for (int ii = 0; ii <= FrozenColumnCount; ii++)
								{
									DrawCell(e, r, ii);
									if (ii == detailsCol && GroupedColumns.Count > 0)
									{
										Rectangle divider = this.ComputeCellRect(r, ii);
										divider.Width = 1;
										this.DrawCellDividers(e, divider, DisplayColumns2[ii]);
									}
								}
							}
							normalCol = GetFirstVisibleColumn(false);
							if (normalCol > -1)
							{
								e.Graphics.SetClip(DataRect);
								for (int ii = normalCol; ii <= GetLastVisibleColumn(false); ii++)
								{
									if (!DisplayColumns2[ii].SelectedFlag)
									{
										DrawCell(e, r, ii);
										if (FrozenColumnCount == -1 && ii == GetFirstVisibleColumn(false) && GroupedColumns.Count > 0)
										{
											Rectangle divider = this.ComputeCellRect(r, ii);
											divider.Width = 1;
											this.DrawCellDividers(e, divider, DisplayColumns2[ii]);
										}
									}
								}
							}
                        }
					}
				}
			}

			// Empty filler rows are painted only when nothing is grouped.
			if (GroupedColumns.Count == 0 && Grid.emptyRows)
			{
				PaintEmptyRows2(e);
			}
		}

		internal override void PaintEmptyRows(PaintEventArgs e)
		{
			if (GroupedColumns.Count == 0)
				base.PaintEmptyRows(e);
		}

		/// <summary>
		/// No marquee on a current group row unless the filter bar is active.
		/// </summary>
		internal override void PaintMarquee(PaintEventArgs e)
		{
			if (!filterActive)
			{
				int count = Rows2.Count;
				if (count > 0 && CurrentRow <= count - 1 && Rows2[CurrentRow] is GroupRow)
					return;
			}
			base.PaintMarquee(e);
		}

		/// <summary>
		/// X of the current cell when the first scrollable visible column is also the first visible
		/// column overall; otherwise 0.
		/// </summary>
		internal override int GetLeftBoundary()
		{
			int rowheight = 0;
			int detailsCol = this.GetFirstVisibleColumn(false);
			if(detailsCol == FindFirstVisibleColumn(0))
				rowheight = GetCellArea(CurrentRow, detailsCol).X;
			return rowheight;
		}

		/// <summary>
		/// Left-to-right, the first visible column's header is widened left across the indent band.
		/// </summary>
		internal override Rectangle GetHeaderCellRect(int col)
		{
			Rectangle r = base.GetHeaderCellRect(col);
			if (col != FindFirstVisibleColumn(0)) return r;

			if (!IsRightToLeft)
			{
				int groupWidth = GetLeadingOffset();
				r.X -= groupWidth;
				r.Width += groupWidth;
			}
			return r;
		}

		#region filter drawing 

		/// <summary>
		/// Returns the first visible column, from 0 to the last visible, whose filter cell holds p.
		/// </summary>
		protected override bool filterColumnAt(Point p, out int col)
		{
			col = -1;
			for (int i=0; i<=GetLastVisibleColumn(false); i++)
			{
				if (DisplayColumns2[i].Visible)
				{
					if (getFilterRect(i).Contains(p))
					{
						col = i;
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Widens the first column's footer across the indent band; in right-to-left layout
		/// GetLeadingOffset is 0, so nothing changes.
		/// </summary>
		internal override Rectangle GetFooterCellRect(int col)
		{
			Rectangle r = base.GetFooterCellRect(col);
			if (col != FindFirstVisibleColumn(0)) return r;

			int groupWidth = GetLeadingOffset();
			r.X -= groupWidth;
			r.Width += groupWidth;

			return r;
		}

        /// <summary>
        /// Returns the bounds of the filter cell of the specified column.
        /// </summary>
        /// <param name="col">Zero-based column index</param>
        /// <returns>A rectangle indicating the cell location and size.</returns>
		protected internal override Rectangle getFilterRect(int col)
		{
			// Widens the first column's filter cell across the indent band; X moves only in
			// left-to-right layout.
			Rectangle r = base.getFilterRect(col);
			if (col != FindFirstVisibleColumn(0)) return r;

			int groupWidth = GetLeadingOffset();
			if (!IsRightToLeft)
				r.X -= groupWidth;
			r.Width += groupWidth;

			return r;
		}
		#endregion

		#endregion GridPaint

		/// <summary>
		/// For Custom aggregates the GroupAggregate event supplies the caption. Built-in aggregates
		/// get the raw value of every leaf row under the group, collected recursively and passed as
		/// text. Footer children are skipped because they repeat the same leaf rows.
		/// </summary>
		internal void BuildAggregateText(AggregateAccumulator stats, GroupRow gr, C1DisplayColumn col)
		{
			bool builtIn = !(col.DataColumn.Aggregate == AggregateEnum.Custom);
			ViewRowList rows;
			int count;
			if (!builtIn)
			{
				GroupTextEventArgs e = new GroupTextEventArgs(col, gr.RowType, gr.groupText, string.Empty, gr.startRow, gr.endRow);
				Grid.RaiseGroupAggregate(e);
				stats.Caption = e.Text;
				return;
			}
			rows = gr.m_rows;
			count = rows.Count;
			for (int i = 0; i < count; i++)
			{
				GroupRow child = rows[i] as GroupRow;
				if (child != null)
				{
					if (child.RowType != RowTypeEnum.FooterRow)
						BuildAggregateText(stats, child, col);
				}
				else
				{
					stats.AddValue(GetRawDataValue(rows[i], col).ToString());
				}
			}
		}

		/// <summary>
		/// Looks up the group row at that shown position and formats its text; rows that are not
		/// groups give an empty string.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string getGroupedData(int row, C1DisplayColumn dc)
		{
			return getGroupedData(null, row, dc);
		}

		/// <summary>
		/// Takes the group text, translates it through ValueItems, then fills the header or footer
		/// template. A Custom template raises GroupText once per row type and caches the result in
		/// childCache. Otherwise {0} becomes the value and {1} the caption, for example "{1}: {0}"
		/// gives "Region: West". A template without {0} is returned as is.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string getGroupedData(GroupRow gr, int row, C1DisplayColumn dc)
		{
			if (gr==null) gr = Rows2[row] as GroupRow;

			if (gr == null) return "";
			string s = GetData(gr, row, dc).ToString();

			// user-defined ValueItems Translation
			ValueItems vi = dc.m_dataCol.ValueItems;
			string text;
			if(vi!=null && vi.Translate) 
			{
				ValueItem item = vi.TranslateValue(s);
				if(item != null && item.DisplayValue is string) 
				{				
					s = (string)item.DisplayValue;
				}
			}

			if (gr.RowType == RowTypeEnum.FooterRow)			
				text = dc.DataColumn.GroupInfo.FooterText;							
			else 				
				text = dc.DataColumn.GroupInfo.HeaderText;

			if (text==C1.Win.GaldaTia.Localization.DesignStrings.Custom)
			{		
				if (gr.childCache.Contains(gr.RowType))		
					text =(string)gr.childCache[gr.RowType];		
				else
				{
					// The event gets shown rows: group at 4 with data rows 10 to 14 gives first 5
					// and last 9.
					int first = row+1;
					int last = first+gr.endRow-gr.startRow;
					GroupTextEventArgs e = new GroupTextEventArgs(dc, gr.RowType, s, String.Empty, first, last);
					Grid.RaiseGroupText(e);	
					text = e.Text;
					gr.childCache[gr.RowType] = text;
				}
			}
			else if (text!=null && text.IndexOf("{0}")>-1)
			{
				text = String.Format(text,s,dc.DataColumn.Caption);
			}
			return text;
		}

        /// <summary>
        /// Gets the displayed data of the data row behind the specified view row.
        /// </summary>
        /// <param name="vr">The viewrow in the GroupByView for which the data needs to be retrieved</param>
        /// <param name="vc">The DisplayColumn for which the data needs to be retrieved.</param>
        /// <returns></returns>
		internal object GetRawCellData(ViewRow vr, C1DisplayColumn vc)
		{
			// Reads by the view row's data index, bypassing this class's group-row handling in
			// GetData.
			return base.GetData(vr.Index, vc);    
		}

		/// <summary>
		/// Gets the underlying value of the data row behind the specified view row.
		/// </summary>
		/// <param name="vr">The viewrow in the GroupByView for which the data needs to be retrieved</param>
		/// <param name="vc">The DisplayColumn for which the data needs to be retrieved.</param>
		/// <returns></returns>
		internal object GetRawDataValue(ViewRow vr, C1DisplayColumn vc)
		{
			// Raw underlying value by data index, used to feed aggregates.
			return base.GetCellValue(vr.Index, vc);    
		}

		/// <summary>
		/// Maps a shown position to its data row when in range and its Index is not negative;
		/// otherwise the position passes through unchanged.
		/// </summary>
		internal override object GetCellValue(int row, C1DisplayColumn dc)
		{
			if(row < Rows2.Count) 
			{
				ViewRow vr = Rows2[row];
				row = (vr.Index < 0)? row : vr.Index ;
			}
			return base.GetCellValue(row, dc);
		}
		 
		/// <summary>
		/// Needs a level within the grouped columns; header rows of footer-only groups show no
		/// aggregates.
		/// </summary>
		internal bool CanShowAggregates(GroupRow groupRow)
		{
			if (groupRow == null)
				return false;
			if (groupRow.Level < 0 || groupRow.Level > GroupedColumns.Count-1)
				return false;
			C1DataColumn groupCol = GroupedColumns[groupRow.Level];
			if (groupRow.RowType != RowTypeEnum.FooterRow && groupCol.GroupInfo.Position == GroupPositionEnum.Footer)
				return false;
			return true;
		}

        /// <summary>
        /// Returns the data to be displayed in the specified cell.
        /// </summary>
        /// <param name="row">Zero-based row index.</param>
        /// <param name="vc">The display column of the cell.</param>
        /// <param name="originalRow">Not used.</param>
        /// <returns>Data contained in the specified cell.</returns>
		public override object GetData(int row, C1DisplayColumn vc, int originalRow = -1)
		{
			// Delegates with no view row, so it is looked up from Rows2 by position.
			return GetData(null, row, vc);
		}

        /// <summary>
        /// Returns the data to be displayed in the specified cell; for group rows
        /// this is the group text or the aggregate value.
        /// </summary>
        /// <param name="vr">The view row, or null to look it up by index.</param>
        /// <param name="row">Zero-based row index.</param>
        /// <param name="vc">The display column of the cell.</param>
        /// <returns>Data contained in the specified cell.</returns>
		public object GetData(ViewRow vr, int row, C1DisplayColumn vc)
		{
			// For group rows a grouped column yields the group text, unless aggregates are being
			// drawn. An aggregate column reuses or builds an accumulator cached per display
			// column, formats it, then applies AggregatesText: "Total: {0}" with 1200 gives
			// "Total: 1200", and a text without {0} replaces the value. Other columns give an
			// empty string.
			if (vr == null)
				vr = Rows2[row];
			int index;
			if(vr is GroupRow) 
			{
				GroupRow groupRow = (GroupRow)vr;
				if (GroupedColumns.IndexOf(vc.DataColumn) != -1 && !drawingAggregates)
					return groupRow.groupText;
				AggregateEnum aggr = vc.DataColumn.Aggregate;
				if (aggr != AggregateEnum.None && CanShowAggregates(groupRow))
				{
					AggregateAccumulator stats = new AggregateAccumulator();
					if (groupRow.groupedRowsTable.Contains(vc))
						stats = (AggregateAccumulator)groupRow.groupedRowsTable[vc];
					else
					{
						// get statistics
						BuildAggregateText(stats, groupRow, vc);
						
						// cache statistics
						groupRow.groupedRowsTable.Add(vc, stats);
					}
				
					// compute value
					string value = (aggr==AggregateEnum.Custom)? 
						stats.Caption : stats.FormatAggregate(aggr).ToString();

					string aggregateFormat = vc.DataColumn.GroupInfo.AggregatesText;
					object dataColumnValue = ((GaldaTia)Grid).FormatDisplayValue(value, row, vc.DataColumn);

					if (!string.IsNullOrEmpty(aggregateFormat))
					{
						if (aggregateFormat.Contains("{0}"))
						{
							dataColumnValue = string.Format(aggregateFormat, dataColumnValue);
						}
						else
						{
							dataColumnValue = aggregateFormat;
						}
					}

					return dataColumnValue;
				} 
				return String.Empty;
			}
            // Data rows map to their data index; the shown position is passed as the third
            // argument.
            index = row;
            if (vr != null)
                index = vr.Index < 0 ? row : vr.Index;
            return base.GetData(index, vc, row);
		}

		/// <summary>
		/// Only the current row is invalidated, and only while row sizing is allowed.
		/// </summary>
		internal override void InvalidateRowRegion(int rowPos)
		{
			if (AllowRowSizing2)
				InvalidateRowIfVisible(CurrentRow);
		}

		/// <summary>
		/// Moves to the view row showing the specified data row, expanding
		/// collapsed groups on the way.
		/// </summary>
		/// <param name="row">data row to move to</param>
		/// <param name="change">passed on to the row move</param>
		internal override void ScrollToRow(int row, bool change = false)
		{
			// Scans shown rows top-down. The first collapsed group whose data range holds the row
			// is expanded, and the search restarts because its children are now shown; if the
			// expand was cancelled the search stops. A found leaf moves to its shown position.
			if(lastDataRow == row) return;
			int dCount = Rows2.Count;
			int groupRow = -1;
			for (int i =0; i<dCount;i++)
			{
				ViewRow r = Rows2[i];
				if (r is GroupRow)
				{
					GroupRow gRow = (GroupRow)r;
					// group row is collapsed
					if (!gRow.Tag && row >= gRow.startRow && row<=gRow.endRow)
					{
						ToggleGroupRow(i);
						if (!gRow.Tag)
							return;
						ScrollToRow(row, change);
						return;
					}
				}
				else if (r.Index == row)
				{
					groupRow = i;
					break;
				}
			}
			if (groupRow!=-1)
				MoveToRow(groupRow, change);
		}

		/// <summary>
		/// Ends any edit first. A group row becomes current after pending edits are committed. A
		/// data row moves the data source with MoveToRowAndCommit and updates CurrentRow only if
		/// that succeeds; the add-new row goes to the base. On change, old and new rows are
		/// repainted in the marquee's manner, and RowColChange reports 0 as the old row if the
		/// filter was active.
		/// </summary>
		internal override void SetCurrentCell(int row, int col, bool fireEvent = true)
		{
			Grid.inPositionChange = true;
			int oldRow = CurrentRow;
			int oldCol = CurrentColumn;
			allowFilterExit = !filterActive || (filterActive && col != CurrentColumn);
			if (!ExitEdit())
				return;
			bool changed = false;
			if (CurrentColumn != col && DisplayColumns2[col].AllowFocus)
			{
				changed = true;
				CurrentColumn = col;
			}
			ViewRow vr = null;
			if (Rows2.Count > 0)
			{
				vr = Rows2[row];
				if (vr is GroupRow)
				{
					if (Grid.HasPendingChanges())
					{
						if (!Grid.CommitCurrentEdit(true))
							return;
						InvalidateRow2(CurrentRow);
					}
					if (Grid.HasPendingChanges() && !Grid.CommitCurrentEdit(true))
						return;
					if (CurrentRow != row)
						changed = true;
					CurrentRow = row;
				}
				else if (row != CurrentRow)
				{
					if (this.IsAddNewRow(row))
					{
						lastDataRow = vr.Index;
						base.SetCurrentCell(row, col, true);
						return;
					}
					changed = true;
					lastDataRow = vr.Index;
					Grid.RowChangePending = true;
					if (Grid.MoveToRowAndCommit(lastDataRow))
						CurrentRow = row;
				}
			}
			if (changed)
			{
				Rectangle invRect = this.GetRowBounds(oldRow);
				this.InvalidateRect(invRect);
				invRect = this.GetRowBounds(CurrentRow);
				this.InvalidateRect(invRect);
				if (filterActive)
				{
					this.InvalidateFilterCell(col);
					this.InvalidateFilterCell(oldCol);
				}
				if (Marquee == MarqueeEnum.DottedRowBorder || Marquee == MarqueeEnum.HighlightRow || Marquee == MarqueeEnum.HighlightRowRaiseCell)
				{
					base.InvalidateRow2(oldRow);
					base.InvalidateRow2(CurrentRow);
				}
				else
				{
					invRect = this.ComputeCellRect(oldRow, oldCol);
					this.InvalidateRect(invRect);
					invRect = this.ComputeCellRect(CurrentRow, CurrentColumn);
					this.InvalidateRect(invRect);
					UpdateFloatingEditor(false);
				}
				if (Rows2.Count > 0)
				{
					if (vr is GroupRow)
						InvalidateGroupRow(CurrentRow);
					if (oldRow < Rows2.Count)
					{
						vr = Rows2[oldRow];
						if (vr is GroupRow)
							InvalidateGroupRow(oldRow);
					}
				}
				if (fireEvent)
				{
					Grid.RowChangePending = false;
					RowColChangeEventArgs e = new RowColChangeEventArgs(wasFilterActive ? 0 : oldRow, oldCol);
					Grid.RaiseRowColChange(e);
				}
			}
			Grid.inPositionChange = false;
		}

		/// <summary>
		/// Invalidates the full width of the data area, plus frozen columns, across the row's
		/// height.
		/// </summary>
		private void InvalidateGroupRow(int row)
		{
			Rectangle r = this.ComputeCellRect(row, CurrentColumn);
			Rectangle area = DataRect;
			if (FrozenColumnCount > -1)
				area = Rectangle.Union(FrozenRect, DataRect);
			r.X = area.Left;
			r.Width = area.Width;
			this.InvalidateRect(r);
		}

		/// <summary>
		/// The filter bar is always editable; group rows, grouping-visibility columns and
		/// out-of-range rows are not.
		/// </summary>
		internal override bool IsCurrentCellEditable()
		{
			if (filterActive)
				return true;
			if (Rows2.Count == 0)
				return false;
			C1DisplayColumn col = DisplayColumns2 != null ? DisplayColumns2[CurrentColumn] : null;
			if (col != null && col.UseGroupVisibility)
				return false;
			if (CurrentRow >= Rows2.Count)
				return false;
			return !(Rows2[CurrentRow] is GroupRow) && base.IsCurrentCellEditable();
		}

		/// <summary>
		/// Depth-first search for the first group whose own child list has a row with Index pos.
		/// </summary>
		private GroupRow FindGroup(ViewRowList rows, int pos)
		{
			for (int rowCount = rows.Count, i = 0; i<rowCount;i++)
			{
				GroupRow gr = rows[i] as GroupRow;
				if (gr != null)
				{
					if (FindRow(gr.m_rows, pos) != -1)
						return gr;
					gr = FindGroup(gr.m_rows, pos);
					if (gr!=null)
						return gr;
				}
			}
			return null;
		}

		/// <summary>
		/// Clears cached aggregates and custom texts on the group containing data row pos at each
		/// level, then invalidates it if it is visible.
		/// </summary>
		private void ResetValues(ViewRowList rows, int pos)
		{
			for (int rowCount = rows.Count, i = 0; i<rowCount;i++)
			{
				GroupRow gr = rows[i] as GroupRow;
				if (gr != null && pos >= gr.startRow && pos <= gr.endRow)
				{
					gr.groupedRowsTable.Clear();
					gr.childCache.Clear();
					ResetValues(gr.m_rows, pos);
					int firstR = GetFirstVisibleRow();
					for (int lastR = GetLastVisibleRow(), j = firstR; j<=lastR;j++)
					{
						if (Rows2[j] == gr) 
						{
							InvalidateGroupRow(j);
							return;
						}
					}
					return;
				}
			}
		}

		/// <summary>
		/// Linear search by Index; -1 if absent.
		/// </summary>
		int FindRow (ViewRowList rows, int pos)
		{
			for (int rowCount = rows.Count, i = 0; i<rowCount; i++)
			{
				if (rows[i].Index==pos)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Bypasses the grouped lookup and invalidates the shown row directly.
		/// </summary>
		internal override void RefreshRow(int row)
		{
			base.InvalidateRow2(row);
		}

		/// <summary>
		/// pos is a data row index. When it is shown, its style and cells are invalidated.
		/// Enclosing groups always lose their cached aggregates.
		/// </summary>
		internal override void InvalidateRow2(int pos)
		{			
			if (GroupedColumns != null && GroupedColumns.Count == 0)
			{
				base.InvalidateRow2(pos);
				return;
			}
			int index = FindRow(Rows2, pos);
			if (index >= 0)
			{
				this.ForgetRowStyle(index);
				for (int i = GetFirstVisibleColumn(false); i <= GetLastVisibleColumn(false); i++)
				{
					C1DisplayColumn col = DisplayColumns2[i];
					if (col != null && col.Visible)
					{
						Rectangle r = this.ComputeCellRect(index, i);
						this.InvalidateRect(r);
					}
				}
				this.InvalidateRowIfVisible(index);
			}
			ResetValues(Rows2, pos);
		}

		/// <summary>
		/// Walks up to the nearest group row above index. If that group covered a single data row,
		/// it is removed along with a footer right after it, and the current row steps up when it
		/// was last. Otherwise its cache is cleared and endRow shrinks by one. Non-top levels
		/// repeat from the row above.
		/// </summary>
		private void ShrinkGroups(int index)
		{
			GroupRow gr = null;
			int i = index;
			for (; i >= 0; i--)
			{
				gr = Rows2[i] as GroupRow;
				if (gr != null)
					break;
			}
			if (gr != null)
			{
				if (gr.startRow == gr.endRow)
				{
					if (CurrentRow == this.RowCount2 - 1)
						MoveToRow(CurrentRow - 1, false);
					Rows2.RemoveAt(i);
					if (i < Rows2.Count && Rows2[i].RowType == RowTypeEnum.FooterRow)
						Rows2.RemoveAt(i);
				}
				else
				{
					gr.groupedRowsTable.Clear();
					gr.endRow--;
				}
				if (gr.level != 0)
					ShrinkGroups(i - 1);
			}
		}

		/// <summary>
		/// From start onward, leaf indexes and group ranges move by offset. A collapsed group's
		/// hidden children shift too, since expanded groups' children already sit in this list. A
		/// startRow of 0 stays 0; for example, offset -1 turns 5..9 into 4..8 and 0..4 into 0..3.
		/// </summary>
		private void ShiftRowIndexes(ViewRowList rows, int start, int offset)
		{
			for (int count = rows.Count, i = start; i < count; i++)
			{
				ViewRow r = rows[i];
				if (r is GroupRow)
				{
					GroupRow gr = r as GroupRow;
					if (gr.RowType != RowTypeEnum.FooterRow)
					{
						if (!gr.Tag)
							ShiftRowIndexes(gr.m_rows, 0, offset);
						gr.endRow += offset;
						gr.startRow = gr.startRow == 0 ? 0 : gr.startRow + offset;
					}
				}
				else
				{
					r.Index += offset;
				}
			}
		}

		/// <summary>
		/// Removes the data row from the tree's child list that holds it.
		/// </summary>
		private void RemoveFromGroup(ViewRowList rows, int pos)
		{
			GroupRow gr = FindGroup(rows, pos);
			if (gr != null)
			{
				int index = FindRow(gr.m_rows, pos);
				gr.m_rows.RemoveAt(index);
			}
		}

		/// <summary>
		/// Ungrouped rows go through the base plus renumbering. Grouped, the row leaves the tree
		/// and Rows2, later indexes drop by one, enclosing groups shrink, and the view rescrolls
		/// when the bottom is showing.
		/// </summary>
		internal override void RemoveRow(int row)
		{
			if (GroupedColumns.Count == 0)
			{
				base.RemoveRow(row);
				ResetRowIndexes();
				return;
			}
			RemoveFromGroup(Rows2, row);
			int index = FindRow(Rows2, row);
			if (index >= 0)
			{
				this.ForgetRowStyle(index);
				Rows2.RemoveAt(index);
				ShiftRowIndexes(Rows2, index, -1);
				ShrinkGroups(index - 1);
				this.RecalculateLayout(false);
				if (this.GetFirstVisibleRow() != 0 && this.GetLastVisibleRow() == this.RowCount2 - 1)
					ScrollToCurrentRow();
				this.InvalidateHost();
			}
		}

		/// <summary>
		/// Grouped views only repaint; the flat case also renumbers.
		/// </summary>
		protected internal override void MoveRow(int oldrow, int newrow)
		{
			if (GroupedColumns.Count == 0)
			{
				base.MoveRow(oldrow, newrow);
				ResetRowIndexes();
				return;
			}
			this.InvalidateHost();
		}

		/// <summary>
		/// Only a single selected data row is deleted. The selection is switched to its data index
		/// for the call and restored if deletion fails.
		/// </summary>
		protected internal override void DeleteRows()
		{
			if (Grid.selectedRows.Count != 1)
				return;
			int row = Grid.selectedRows[0];
			if (!(Rows2[row] is GroupRow))
			{
				Grid.selectedRows[0] = Rows2[row].Index;
				if (!Grid.DeleteSelectedRow())
					Grid.selectedRows[0] = row;
			}
		}

		/// <summary>
		/// Group rows have no errors; data rows are checked by data index.
		/// </summary>
		protected internal override bool HasRowError(int row)
		{
			if (row < 0)
				return false;
			ViewRow vr = Rows2[row];
			if (vr is GroupRow)
				return false;
			return base.HasRowError(vr.Index);
		}

		/// <summary>
		/// Same mapping for column errors; the row must be in range.
		/// </summary>
		protected internal override bool HasColError(int row, C1DataColumn dc)
		{
			ViewRow vr = Rows2[row];
			if (vr is GroupRow)
				return false;
			return base.HasColError(vr.Index, dc);
		}

		/// <summary>
		/// Counts shown rows, including spliced children, not data rows.
		/// </summary>
		internal override int RowCount2
		{
			get
			{
				return Rows2.Count;
			}
		}

		internal override PointAtEnum HitTest(int x, int y)
		{
			return base.HitTest(x, y);
		}

		/// <summary>
		/// The base inserts the shown row; it gets its data index, later rows move up by one, and
		/// an add-new row keeps -1.
		/// </summary>
		protected internal override void AddRow(int newrow)
		{
			base.AddRow(newrow);
			Rows2[newrow].Index = newrow;
			ShiftRowIndexes(Rows2, newrow + 1, 1);
			if (this.HasAddNewRow)
				Rows2[Rows2.Count - 1].Index = -1;
		}

		/// <summary>
		/// Group panel hits succeed with row and column -1.
		/// </summary>
		internal override bool TryGetHitIndexes(Point p, out int row, out int col)
		{
			row = col = -1;
			if (GroupPanelRect.Contains(p))
				return true;
			return base.TryGetHitIndexes(p, out row, out col);
		}

		/// <summary>
		/// When the first scrollable column is also the first visible one and in view, a point in
		/// the indent band left of it counts as that column.
		/// </summary>
		internal override bool TryGetCellIndexes(Point p, out int row, out int col)
		{
			row = col = -1;
			if (TryGetRowAtPoint(p, out row) && !HitTestColumn(p, out col) && this.FindPrevVisibleColumn(this.GetFirstVisibleColumn(false) - 1) == -1 && !IsColumnOutOfView(this.GetFirstVisibleColumn(false)))
			{
				Rectangle r = this.ComputeCellRect(row, this.GetFirstVisibleColumn(false));
				int indent = r.Left - DataRect.Left;
				r.X -= indent;
				r.Width += indent;
				if (r.Contains(p))
				{
					col = this.GetFirstVisibleColumn(false);
					return true;
				}
			}
			return base.TryGetCellIndexes(p, out row, out col);
		}

		/// <summary>
		/// While grouped, scrolling left onto the first or second visible column resets the offset
		/// to 0 so the indent band shows.
		/// </summary>
		internal override void ScrollColumnLeft(ScrollEventArgs e)
		{
			if (GroupedColumns.Count != 0)
			{
				int prev = this.FindPrevVisibleColumn(this.GetFirstVisibleColumn(false) - 1);
				if (prev == -1 || this.FindPrevVisibleColumn(prev - 1) == -1)
				{
					this.SetLeftOffset(0);
					return;
				}
			}
			base.ScrollColumnLeft(e);
		}

		/// <summary>
		/// While grouped, the first visible column starts at 0; the band is added separately
		/// through GetLeadingOffset.
		/// </summary>
		internal override int GetColumnLeft(int col)
		{
			if (GroupedColumns.Count != 0 && this.FindPrevVisibleColumn(col - 1) == -1)
				return 0;
			return base.GetColumnLeft(col);
		}

		/// <summary>
		/// Grouped views handle rows through AddRow and RemoveRow instead.
		/// </summary>
		internal override void AddOrRemoveRow(bool add)
		{
			if (GroupedColumns == null || GroupedColumns.Count == 0)
				base.AddOrRemoveRow(add);
		}

		#region Properties
		/// <summary>
		/// The group panel shares the grid's filter bar area.
		/// </summary>
		internal Rectangle GroupPanelRect
		{
			get
			{
				return Grid.FilterBarArea;
			}
		}

		/// <summary>
		/// Null when no grid is attached.
		/// </summary>
		internal GroupedColumnCollection GroupedColumns 
		{
			get
			{
				if (Grid!=null)
					return ((GaldaTia)Grid).GroupedColumns;
				return null;
			}
		}

		/// <summary>
		/// No add-new row while any column is grouped.
		/// </summary>
		internal override bool HasAddNewRow
		{
			get
			{
				if (!Grid.allowAddNew || GroupedColumns != null && GroupedColumns.Count != 0)
					return false;
				return true;
			}
		}

		private bool RebuildEnabled
		{
			get
			{
				return rebuildEnabled;
			}
			set
			{
				rebuildEnabled = value;
			}
		}

        internal override int[] RowHeights
        {
            get { return base.RowHeights; }
            set { base.RowHeights = value; }
        }

		/// <summary>
		/// Column sizing follows the grid's FilterBar setting.
		/// </summary>
		internal override bool AllowColumnSizing
		{
			get { return ((GaldaTia)Grid).FilterBar; }		
		}

		/// <summary>
		/// Static, so one flag is shared by every GroupByView in every grid.
		/// </summary>
		private static bool rebuildEnabled = true;
		#endregion
		#endregion
	}
}
