/*
 * Extends the shared grid frame with a group-by bar, switchable view layouts, formatted display
 * values and cell writes. The view mode picks which view type CreateView and RebuildViews build
 * for each split. In GroupBy mode UpdateClientArea carves a band off the top of the client area,
 * and PaintGroupByArea draws the grouped column headings there as a staircase. Mouse handlers let
 * the user drag headings into, within and out of that band; MoveColumnInGroup and OnHeaderMouseUp
 * edit groupedColumns, then RefreshViewState re-sorts the data and rebuilds rows. The flags
 * sortRequested and groupLayoutDirty coordinate RefreshViewState with RebuildRows so the two do
 * not keep calling each other.
 */
namespace C1.Win.GaldaTia
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Resources;
	using System.Drawing;
	using System.Drawing.Printing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Data.OleDb;
	using System.IO;
	using C1.Util.Licensing;
	using C1.Win.Util;
	using C1.Win.Util.Toolbox;
	using C1.Win.C1Themes.Shared;

	/// <summary>
	/// <para>GaldaTia is a simple grid control for Windows Forms applications. It can display data from DataSource.</para>
	/// </summary>
	/// <example>
	/// 1. Place the <see cref="C1.Win.GaldaTia"/> control on the form.
	/// </example>
	/// The following code will set the <see cref="C1.Win.GaldaTia.GaldaTia"/>
	/// to bound with database:
	/// <code>
	///  In VB.NET
	///  -------------------------
	/// 
	///    Me.GaldaTia1.DataSource = ds.Tables(0).DefaultView
	///  
	///  In C#
	///  -------------------------
	/// 
	///    this.galdaTia1.DataSource = ds.Tables[0].DefaultView;
	/// </code>
	[ToolboxItem(typeof(LegacyItem))]
	[Docking(DockingBehavior.Ask)]
	[ComplexBindingProperties("DataSource", "DataMember")]
	[ToolboxBitmap(typeof(GaldaTia), "GaldaTia.png")]
	[Localization.C1Description("C1ControlLegacy", "This is a legacy control; use C1.Win.C1FlexGrid.C1FlexGrid instead.")]
	[DefaultProperty("DataSource"),LicenseProvider(typeof(LicenseProvider))]
	[Designer(typeof(GridDesigner)), Localizable(true)]
	public partial class GaldaTia : BaseGrid.Frame, IC1ThemeControl
	{
		#region Private Fields

		/// <summary>
		/// Selects the view class that CreateView(other) and RebuildViews build for each split; it
		/// also decides splitting, overlay glyphs and row counting elsewhere in this class.
		/// </summary>
		private DataViewEnum dataViewMode;
		private string groupByCaptionText = string.Empty;
		private bool groupByAreaShown = true;
		private C1.Win.GaldaTia.Util.GridLines gridLines2;
		internal PrintInfo printInfo;
		internal PrintPreviewWinSettings previewWinSettings = new PrintPreviewWinSettings();
		private int reserveIndexOne;
		private int reserveIndexTwo = 0;
		private int reserveIndexThree;
		/// <summary>
		/// Copied onto every view in ApplyStyles, so a change takes effect when styles are next
		/// applied.
		/// </summary>
		private bool columnHeaders = true, columnFooters;
		private GaldaTia childGridControl = null;
		internal GaldaTia linkedGrid = null;
		internal bool splitActive = false;
		/// <summary>
		/// Replacement colours for pure-black pixels in the collapse and expand glyphs, applied by
		/// SetExpandState.
		/// </summary>
		internal System.Drawing.Color CollapseColorValue = System.Drawing.Color.Black, ExpandColorValue = System.Drawing.Color.Black;
		internal GroupedColumnCollection groupedColumns;
		/// <summary>
		/// Stores the column index for column header being dragged to group it. 
		/// </summary>
		internal int draggedGroupIndex = -1;
		/// <summary>
		/// Stores the position for column header being dragged to group it.
		/// </summary>
		internal System.Drawing.Point dragStartPoint = Point.Empty;
		/// <summary>
		/// Stores the bounds in which drag initiation can't occur.
		/// </summary>
		internal System.Drawing.Rectangle dragStartBounds = System.Drawing.Rectangle.Empty;
		internal const int GroupAreaPadding = 6;
		private bool _addRowPending;
		private bool _modifiedBookmarkArray;
		private bool isSettingValue;
		private bool batchUpdating;
		private bool isRangeSelected;
		private bool _saving;
		internal object _theme;
		internal bool skipExpand;
		internal ThemeReader _themeReader;
		private ThemeReader app;
		private object apq;
		/// <summary>
		/// Positions into columnCollection from which ApplyStyles rebuilds groupedColumns, so each
		/// entry must be a valid column index at that time.
		/// </summary>
		internal int[] groupedColumnIndexes = null;
		/// <summary>
		/// sortRequested is set by RebuildRows and read by RefreshViewState to tell whether a sort
		/// already rebuilt the rows; groupLayoutDirty stops RebuildRows from starting another
		/// refresh while one is running.
		/// </summary>
		internal bool sortRequested = false, groupLayoutDirty = false;
		private C1.Win.GaldaTia.Util.Localization.Language language;
		private ThemeReader themeReader;
		private object cachedState;
		private System.Drawing.Font headingFont;

		#endregion
		#region Public Constructors

		/// <summary>
		/// Constructor that will create a new instance of the <see cref="C1.Win.GaldaTia.GaldaTia"/> object.
		/// </summary>
		public GaldaTia()
		{
			// Wraps the inherited grid line settings and listens for their changes, so
			// OnGridLinesChanged can rebuild the wrapper and the layout.
			ProviderInfo.Validate(typeof(GaldaTia), this);
			gridLines2 = new C1.Win.GaldaTia.Util.GridLines(gridLines);
			gridLines.LineChanged2 += this.OnGridLinesChanged;

			printInfo = new PrintInfo(this);

			groupByCaptionText = Localization.Strings.DragColumnHeaderHere;
			groupedColumns = new GroupedColumnCollection(this);
			UseCompatibleTextRendering = UseCompatibleTextRenderingDefault;
		}
		#endregion
		#region Dispose of resources
		/// <summary>
		/// Disposes of managed and unmanaged resources.
		/// </summary>
		/// <param name="disposing">If true is specified, both managed and unmanaged resources will be freed.</param>
		protected override void Dispose(bool disposing)
		{

			// Both operands are evaluated here; the overlay is disposed only on an explicit
			// dispose of a grid not yet disposed.
			if (!isDisposed & disposing)
			{
				if (editorOverlay != null)
					editorOverlay.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new GridAccessibleObject(this);
		}

		internal override void InitializeLayout()
		{
			// With no data source on the design surface, two placeholder columns at depth 0 and 1
			// are added before the base layout runs.
			if (dataSource == null && this.DesignMode)
			{
				C1.Win.GaldaTia.C1DataColumn dc = new C1.Win.GaldaTia.C1DataColumn();
				dc.Depth = 0;
				columnCollection.Add(dc);

				dc = new C1.Win.GaldaTia.C1DataColumn();
				dc.Depth = 1;
				columnCollection.Add(dc);
			}
			base.InitializeLayout();
		}

		internal override void ApplyStyles()
		{
			// The group list is emptied before the base styles run and refilled afterwards from
			// groupedColumnIndexes, so it always refers to the columns as they stand after
			// styling.
			groupedColumns.ClearInner();
			base.ApplyStyles();

			foreach (C1.Win.GaldaTia.BaseGrid.View view in splitCollection)
			{
				view.HasColumnHeaders = columnHeaders;
				view.HasFooter = columnFooters;
			}
			// Split-size preservation flags are passed to the view manager before the layout is
			// recalculated at the end.
			this.viewManager.BottomEdgeFlag = preserveSplitHeights;
			this.viewManager.RightEdgeFlag = preserveSplitWidths;
			if (groupedColumnIndexes != null)
			{
				int i = 0, length = groupedColumnIndexes.Length;
				for (; i < length; i++)
					this.groupedColumns.AddInner(this.columnCollection[groupedColumnIndexes[i]]);
			}
			// Print settings take styles after the grid's own, then the layout is recalculated and
			// repainted once.
			printInfo.ApplyStyles(this);

			this.viewManager.RecalculateLayout();
			Invalidate();
		}

		/// <summary>
		/// Creates new Split object for this Frame object. This method is called when new Frame is constructed.
		/// </summary>
		internal protected override C1.Win.GaldaTia.BaseGrid.View CreateView()
		{
			// The overlay is rebuilt for each new view because its glyph depends on the current
			// view mode.
			CreateEditorOverlay();
			return new Split((C1.Win.GaldaTia.BaseGrid.Frame)this);
		}

		/// <summary>
		/// Creates new Split object that uses specified Split as the base Split object. This method is called when new vertical or horizontal Split is created.
		/// </summary>
		internal protected override C1.Win.GaldaTia.BaseGrid.View CreateView(C1.Win.GaldaTia.BaseGrid.View other)
		{
			// Builds the split type matching dataViewMode from the view being split, then copies
			// its vertical scroll position and range so both halves start on the same row.
			C1.Win.GaldaTia.BaseGrid.View view = null;
			switch (dataViewMode)
			{
				case DataViewEnum.Inverted:
					view = new SplitView(other);
					break;
				case DataViewEnum.Normal:
					view = new Split(other);
					break;
				case DataViewEnum.Form:
					view = new ColumnHeaderView(other);
					break;
				case DataViewEnum.GroupBy:
					view = new GroupByView(other);
					break;
				case DataViewEnum.MultipleLines:
					view = new MultiRowSplit(other);
					break;
				case DataViewEnum.MultipleLinesFixed:
					view = new ColumnSplit(other);
					break;
				case DataViewEnum.Hierarchical:
					view = new HierarchicalView(other);
					break;
			}
			if (other.VerticalBar != null)
			{
				view.SetTopRow(other.VerticalBar.Value);
				view.VerticalBar.Maximum = other.VerticalBar.Maximum;
				view.VerticalBar.Value = other.VerticalBar.Value;
			}
			CreateEditorOverlay();
			return view;
		}

		/// <summary>
		/// Called to initialize style collection.
		/// </summary>
		protected override void initializeStyles()
		{
			base.initializeStyles();
		}

		/// <summary>
		/// Change <see cref="C1.Win.GaldaTia.GaldaTia.DataView"/> property of all views.
		/// </summary>
		private void RebuildViews()
		{
			// Walks every cell of the split grid, building a view of the mode's type from the old
			// one, copying its split flags, disposing the old view and moving the active-view mark
			// over when the old one was active.
			for (int i = 0; i < splitCollection.RowCount; i++)
			{
				for (int j = 0; j < splitCollection.colTotal; j++)
				{
					C1.Win.GaldaTia.BaseGrid.View view = splitCollection[i, j];
					global::C1.Win.GaldaTia.BaseGrid.View vw = null;
					switch (dataViewMode)
					{
						case DataViewEnum.Inverted:
							vw = new SplitView(view);
							break;
						case DataViewEnum.Normal:
							vw = new Split(view);
							break;
						case DataViewEnum.Form:
							vw = new ColumnHeaderView(view);
							break;
						case DataViewEnum.GroupBy:
							vw = new GroupByView(view);
							break;
						case DataViewEnum.MultipleLines:
							vw = new MultiRowSplit(view);
							break;
						case DataViewEnum.MultipleLinesFixed:
							vw = new ColumnSplit(view);
							break;
						case DataViewEnum.Hierarchical:
							vw = new HierarchicalView(view);
							break;
					}
					vw.HasHorizontalSplit = view.HasHorizontalSplit;
					vw.HasVerticalSplit = view.HasVerticalSplit;
					view.Dispose(true);
					splitCollection[i, j] = (C1.Win.GaldaTia.Split)vw;
					viewManager.ResetViews();
					if (viewManager.ActiveView == view)
						viewManager.SetActiveView(vw);
				}
			}
			// After all views are swapped, the layout, drop overlay and flat mode are refreshed
			// once for the new set.
			base.UpdateLayout();
			CreateEditorOverlay();
			viewManager.ApplyFlatMode(flatModeValue);
		}


		/// <param name="a"></param>
		internal override void SetExpandState(int a)
		{
			// 0 recolours the collapsed glyph and 1 the expanded glyph, turning each pixel whose
			// ARGB equals opaque black into the configured colour; any other value changes
			// nothing.
			switch (a)
			{
				case 0:
					{
						Bitmap bitmap = (Bitmap)Glyphs[GlyphType.Collapsed];
						for (int i = 0; i < bitmap.Width; i++)
						{
							for (int j = 0; j < bitmap.Height; j++)
							{
								if (bitmap.GetPixel(i, j).ToArgb() == Color.Black.ToArgb())
									bitmap.SetPixel(i, j, CollapseColorValue);
							}
						}
						break;
					}
				case 1:
					{
						Bitmap bitmap = (Bitmap)Glyphs[GlyphType.Expanded];
						for (int i = 0; i < bitmap.Width; i++)
						{
							for (int j = 0; j < bitmap.Height; j++)
							{
								if (bitmap.GetPixel(i, j).ToArgb() == Color.Black.ToArgb())
									bitmap.SetPixel(i, j, this.ExpandColorValue);
							}
						}
						break;
					}
			}
		}


		public override void EndInit()
		{
			base.EndInit();
			// In spring mode each view recomputes its column size ratios before grouping and
			// layout are finished.
			if (SpringMode)
				foreach (C1.Win.GaldaTia.BaseGrid.View v in this.splitCollection)
					v.UpdateColumnSizeRatios();
			// Grouping has to wait until initialization ends, since the columns and data it sorts
			// on are only complete then.
			FinishInitialization();
			this.viewManager.RecalculateLayout();
		}

		/// <summary>
		/// Rows are grouped again after the grouped columns or their order change.
		/// </summary>
		internal void UpdateGroupedView()
		{
			RebuildRows(true);
		}

		/// <summary>
		/// Grouping loaded with the layout takes effect once initialization has finished.
		/// </summary>
		private void FinishInitialization()
		{
			// Grouping restored with a saved layout only affects rows when the grid is in GroupBy
			// mode and has at least one grouped column.
			if (dataViewMode == DataViewEnum.GroupBy && groupedColumns.Count > 0)
				UpdateGroupedView();
		}

		/// <summary>
		/// Styles fetched for cells under the previous theme are dropped, so cells are styled again.
		/// </summary>
		private void ResetViewGridStyles()
		{
			foreach (C1.Win.GaldaTia.BaseGrid.View view in splitCollection)
				view.ClearFetchedStyles();
		}

		private void SetActiveCell(int row, int col)
		{
			Row = row;
			Col = col;
		}

		/// <summary>
		/// Bounds of the group-by bar, empty when the grid shows none.
		/// </summary>
		internal Rectangle GetGroupByRect()
		{
			// The filter bar area doubles as the group-by band; it is reported only in GroupBy
			// mode with the band shown.
			if (dataViewMode == DataViewEnum.GroupBy && groupByAreaShown)
				return FilterBarArea;
			return Rectangle.Empty;
		}

		internal void ReleaseCapture()
		{
			// Resets the sort direction of every column to None; MoveColumnInGroup calls this
			// before the first column is grouped.
			for (int count = columnCollection.Count, i = 0; i < count; i++)
				columnCollection[i].sortDirection = SortDirEnum.None;
		}

		/// <summary>
		/// Builds one sort description per grouped column that has a property descriptor, in group
		/// order. For three grouped columns of which one lacks a descriptor, c is 1 and the array
		/// holds 2 entries. Any direction other than Descending sorts ascending.
		/// </summary>
		internal override System.ComponentModel.ListSortDescriptionCollection GetSortDescriptions()
		{
			System.ComponentModel.ListSortDescriptionCollection sds = new System.ComponentModel.ListSortDescriptionCollection();
			int count = groupedColumns.Count;
			int c = 0;
			for (int i = 0; i < groupedColumns.Count; i++)
				if (groupedColumns[i].propertyDescriptor == null)
					c++;

			System.ComponentModel.ListSortDescription[] array =
				new System.ComponentModel.ListSortDescription[count - c];
			int num = 0;
			for (int i = 0; i < count; i++)
			{
				C1DataColumn col = groupedColumns[i];
				if (col.propertyDescriptor != null)
				{
					System.ComponentModel.ListSortDirection sortDir =
						System.ComponentModel.ListSortDirection.Ascending;
					if (col.sortDirection == SortDirEnum.Descending)
						sortDir = System.ComponentModel.ListSortDirection.Descending;
					array[num] =
						new System.ComponentModel.ListSortDescription(col.propertyDescriptor, sortDir);
					num++;
				}
			}
			sds = new System.ComponentModel.ListSortDescriptionCollection(array);
			return sds;
		}

		/// <summary>
		/// Joins the data fields of grouped, bound columns with commas and adds " Desc" for
		/// descending ones; a column Name ascending and Age descending give "Name,Age Desc".
		/// Unbound columns are skipped and the trailing comma is removed.
		/// </summary>
		internal override string GetSortString()
		{
			string str = string.Empty;
			for (int i = 0; i < groupedColumns.Count; i++)
			{
				C1DataColumn col = groupedColumns[i];
				if (col.DataField.Length > 0)
				{
					str += col.DataField;
					if (col.sortDirection == SortDirEnum.Descending)
						str += " Desc";
					str += ",";
				}
			}
			if (str.Length > 0)
				str = str.Remove(str.Length - 1, 1);

			return str;
		}

		internal override void OnLayoutReset()
		{
			if (GroupByAreaVisible)
				base.UpdateLayout();
		}

		/// <summary>
		/// Re-sorts the source by the grouped columns, through IBindingListView descriptions when
		/// advanced sorting is supported, otherwise through the sort string. sortRequested is
		/// cleared first; if nothing during the sort reached RebuildRows, which sets it, rows are
		/// rebuilt here so the grouping is redrawn either way.
		/// </summary>
		internal void RefreshViewState()
		{
			sortRequested = false;
			if(GroupByAreaVisible)
				base.UpdateLayout();
			System.ComponentModel.IBindingListView bildv = GetBindingListView();
			if (bildv != null && bildv.SupportsAdvancedSorting)
				SortByDescriptions(GetSortDescriptions());
			else
				SortByExpression(GetSortString());
			if (!sortRequested)
				RebuildRows(true);
			sortRequested = false;
		}

		internal override void CreateEditorOverlay()
		{
			Bitmap b = null;
			// Inverted and Form modes get the sideways insert glyph, the other modes the upward
			// one; the glyph is copied into a new bitmap owned by the overlay, and any previous
			// overlay is disposed.
			if (DataView == DataViewEnum.Inverted || DataView == DataViewEnum.Form)
				b = new Bitmap(((Bitmap)Glyphs[GlyphType.ColInsertLeft]));
			else
				b = new Bitmap(((Bitmap)Glyphs[GlyphType.ColInsertUp]));

			if (editorOverlay != null)
				editorOverlay.Dispose();
			editorOverlay = new RowDragImage(b, System.Drawing.Point.Empty, this);
		}

		/// <summary>
		/// Returns the index of the grouped heading under the mouse. Past the far side of the last
		/// heading it returns the last index, before the near side of the first heading it returns
		/// 0, and otherwise -1; the sides swap for right-to-left layout.
		/// </summary>
		internal int EndEditRow()
		{
			System.Drawing.Rectangle bounds;
			Point pt = Control.MousePosition;
			pt = PointToClient(pt);

			for (int i = 0; i < groupedColumns.Count; i++)
			{
				bounds = GetHeadingRect(i);
				if (bounds.Contains(pt))
					return i;
			}
			bounds = GetHeadingRect(groupedColumns.Count - 1);
			if (!IsRightToLeft && pt.X > bounds.Right ||
				 IsRightToLeft && pt.X < bounds.Left)
				return groupedColumns.Count - 1;
			bounds = GetHeadingRect(0);
			if (!IsRightToLeft && pt.X < bounds.Left ||
				IsRightToLeft && pt.X > bounds.Right)
				return 0;
			return -1;
		}

		/// <summary>
		/// Lays out the grouped headings as a staircase: each starts one scroll bar width to the
		/// right of the previous one and half a cell height lower. With the bar at 0,0, a pad of
		/// 17, widths of 80 and a cell height of 20, heading 0 is at 17,6 and heading 1 at 114,16.
		/// The loop stops at index a, so an index past the end yields the last heading.
		/// </summary>
		internal System.Drawing.Rectangle GetHeadingRect(int a)
		{
			int pad = SystemInformation.VerticalScrollBarWidth;
			int x = FilterBarArea.Left + pad;
			int y = FilterBarArea.Top + 6;
			System.Drawing.Rectangle rc = System.Drawing.Rectangle.Empty;
			C1.Win.GaldaTia.BaseGrid.View vw = splitCollection[0];
			for (int i = 0; i < groupedColumns.Count; i++)
			{
				C1DisplayColumn dc = vw.DisplayColumns2[groupedColumns[i]];
				rc.Height = vw.CellHeight;
				rc.Width = dc.Width + dc.ColumnDivider.LineWidth;
				rc.X = rc.Y = 0;
				rc.Offset(x, y);
				x = rc.Right + pad;
				y += rc.Height / 2;
				if (i == a) break;
			}
			if (IsRightToLeft)
				rc.X = FilterBarArea.Right - rc.Left - rc.Width;
			return rc;
		}

		private int GetColumnIndexAt(System.Drawing.Point a)
		{
			int result = -1;
			System.Drawing.Rectangle r = FilterBarArea;
			// A zero-height band, hidden or not in GroupBy mode, never reports a heading.
			if (r.Height > 0)
			{
				for (int i = 0; i < groupedColumns.Count; i++)
				{
					if (GetHeadingRect(i).Contains(a))
					{
						result = i;
						break;
					}
				}
			}
			return result;
		}

		internal override void OnDisplayColumnClick(C1DisplayColumn a)
		{
			PositionDropIndicator(a.DataColumn);
		}

		internal void PositionDropIndicator(C1DataColumn a)
		{
			// Places the drop marker while a column is dragged over the band. With no grouped
			// columns it sits near the band's start, one cell height below the heading row;
			// otherwise it sits on the bottom edge of the target heading, on its near side or on
			// its far side once the mouse passes that heading.
			PushCursor((System.Windows.Forms.Cursor)cursorCache[EditKind.ColumnMove]);
			int pad = SystemInformation.VerticalScrollBarWidth;
			int x = FilterBarArea.Left + pad;
			int y = FilterBarArea.Top + 6;
			System.Drawing.Point pt = Point.Empty;
			if (groupedColumns.Count < 1)
			{
				pt = new System.Drawing.Point(x, y + splitCollection[0].CellHeight);
				((DragImage)editorOverlay).MoveTo(pt);
				return;
			}
			int index = EndEditRow();
			if (index > -1)
			{
				pt = Control.MousePosition;
				pt = this.PointToClient(pt);
				System.Drawing.Rectangle rc = GetHeadingRect(index);
				int pos = (!IsRightToLeft ? rc.Left : rc.Right);
				System.Drawing.Point p = new System.Drawing.Point(pos, rc.Bottom);
				if (!IsRightToLeft && pt.X > rc.Right)
					p.X = rc.Right;
				else if (IsRightToLeft && pt.X < rc.Left)
					p.X = rc.Left;
				((DragImage)editorOverlay).MoveTo(p);
			}
		}

		/// <summary>
		/// Hooked to the tooltip's MouseMove during a group heading drag: inside the band it moves
		/// the drop marker, outside it passes the dragged column to the GroupByView under the
		/// mouse.
		/// </summary>
		internal override void OnHeaderMouseDown(object a, System.Windows.Forms.MouseEventArgs b)
		{
			if (IsMouseInGroupArea())
				PositionDropIndicator(groupedColumns[draggedGroupIndex]);
			else
			{
				System.Drawing.Point pt = Control.MousePosition;
				pt = PointToClient(pt);
				GroupByView gvw = viewManager.ViewAtPoint(pt) as GroupByView;
				if (gvw != null)
					gvw.BeginColumnDrag(pt, groupedColumns[draggedGroupIndex]);
			}
		}

		internal override void OnDisplayColumnResize(C1DisplayColumn a, int b)
		{
			MoveColumnInGroup(a.DataColumn, a, b);
		}

		/// <summary>
		/// Adds a column to the group or reorders it; cur is its grid position when it is not
		/// grouped yet and col is null for moves inside the band. Each path raises GroupColMove
		/// first and stops if it is cancelled; after a change rows are re-sorted and GroupColMoved
		/// reports source and destination. Setting groupLayoutDirty first keeps RebuildRows from
		/// starting its own refresh during this one.
		/// </summary>
		internal void MoveColumnInGroup(C1DataColumn a, C1DisplayColumn col, int cur)
		{
			groupLayoutDirty = true;
			bool moveCol = false;
			this.editorOverlay.HideCurrent();
			int variableDestination = -1, eventDestination = -1;
			if (groupedColumns.Count == 0)
			{
				GroupColMoveEventArgs e = new GroupColMoveEventArgs(cur, groupedColumns.Count, col, a);
				RaiseGroupColMove(e);
				if (e.Cancel) return;

				// The column's direction is saved before every column's direction is reset to
				// None, then restored or set to Ascending, since a grouped column can never be
				// unsorted.
				SortDirEnum direction = a.SortDirection;
				this.ReleaseCapture();
				if (direction == SortDirEnum.None)
					direction = SortDirEnum.Ascending;
				a.sortDirection = direction;
				groupedColumns.AddInner(a);
				moveCol = true;
				variableDestination = cur;
				eventDestination = groupedColumns.Count;
			}
			else
			{
				int dest = EndEditRow();
				if (dest > -1)
				{
					Point pt = Control.MousePosition;
					pt = PointToClient(pt);
					System.Drawing.Rectangle bounds = GetHeadingRect(dest);
					int i = groupedColumns.IndexOf(a);
					// A drop past the far side of the last heading appends the column at the end,
					// removing it from its old slot first if it was already grouped.
					if (!IsRightToLeft && pt.X > bounds.Right ||
						IsRightToLeft && pt.X < bounds.Left)
					{
						if (i != dest)
						{
							System.Int32 source = (i != -1) ? i : cur;
							System.Int32 destination = (i != -1) ? groupedColumns.Count - 1 : groupedColumns.Count;
							GroupColMoveEventArgs e = new GroupColMoveEventArgs(source, destination, col, a);
							RaiseGroupColMove(e);
							if (e.Cancel) return;
							if (i != -1)
								groupedColumns.RemoveInner(i);
							else if (a.SortDirection == SortDirEnum.None)
								a.sortDirection = SortDirEnum.Ascending;
							groupedColumns.AddInner(a);
							moveCol = true;
							variableDestination = source;
							eventDestination = destination;
						}
					}
					else
					{
						if (i != -1)
						{
							if (i != dest)
							{
								// Moving right across at least one heading uses MoveItem(i, dest);
								// dropping on the heading just right of it (dest equal to i + 1)
								// leaves the order as it is and raises no event.
								if (i < dest && dest > (i + 1))
								{
									GroupColMoveEventArgs e = new GroupColMoveEventArgs(i, dest, col, a);
									RaiseGroupColMove(e);
									if (e.Cancel) return;

									moveCol = true;
									groupedColumns.MoveItem(i, dest, a);
								}
								else if (i > dest)
								{
									GroupColMoveEventArgs e = new GroupColMoveEventArgs(i, dest, col, a);
									RaiseGroupColMove(e);
									if (e.Cancel) return;

									moveCol = true;
									groupedColumns.MoveItem(i + 1, dest, a);
								}
								variableDestination = i;
								eventDestination = dest;
							}
						}
						else
						{
							// A new column dropped on a heading or before the first one is
							// inserted at that heading's index with at least ascending sort.
							GroupColMoveEventArgs e = new GroupColMoveEventArgs(cur, dest, col, a);
							RaiseGroupColMove(e);
							if (e.Cancel) return;

							moveCol = true;
							if (a.SortDirection == SortDirEnum.None)
								a.sortDirection = SortDirEnum.Ascending;
							groupedColumns.InsertInner(dest, a);
							variableDestination = cur;
							eventDestination = dest;
						}
					}
				}
			}
			if (moveCol)
			{
				this.RefreshViewState();
				int i = this.splitCollection.Count;
				for (System.Int32 j = 0; j < i; j++)
				{
					this.splitCollection[j].UpdateLastVisibleColumn();
				}

				GroupColMovedEventArgs e = new GroupColMovedEventArgs(variableDestination, eventDestination, col, a);
				RaiseGroupColMoved(e);
			}
		}

		internal override void OnHeaderMouseUp(object a, System.Windows.Forms.MouseEventArgs b)
		{
			// Ends the drag started by StartHeadingDragImage, detaching the tooltip handlers it
			// attached.
			editorOverlay.HideCurrent();
			dragMode = ModeKind.Idle;
			tooltipController.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.OnHeaderMouseDown);
			this.tooltipController.MouseUp -= new MouseEventHandler(this.OnHeaderMouseUp);

			// A drop inside the band reorders the dragged grouped column; a drop accepted by a
			// GroupByView removes it from the group.
			if (IsMouseInGroupArea())
				MoveColumnInGroup(groupedColumns[draggedGroupIndex], null, -1);
			else
			{
				System.Drawing.Point pt = Control.MousePosition;
				pt = PointToClient(pt);
				GroupByView gvw = viewManager.ViewAtPoint(pt) as GroupByView;
				if (gvw != null)
				{
					C1DataColumn colGroupped = groupedColumns[draggedGroupIndex];
					if (gvw.MoveColumnToGroup(pt, colGroupped))
					{
						base.EndEditRow();
						System.Int32 index = groupedColumns.IndexOf(colGroupped);
						groupedColumns.RemoveInner(index);
						this.RefreshViewState();
						System.Int32 count = splitCollection.Count;
						for (System.Int32 j = 0; j < count; j++)
						{
							splitCollection[j].UpdateLastVisibleColumn();
						}
						// When the view holds more than one pending column, the ungrouped column
						// is selected if it lands strictly between the first and last of them, and
						// unselected otherwise.
						if (gvw.PendingColumns.Count > 1)
						{
							System.Int32 indexColGroupped = gvw.DisplayColumns2.IndexOf(colGroupped);
							System.Int32 first = gvw.DisplayColumns.IndexOf((C1DataColumn)gvw.PendingColumns[0]);
							System.Int32 last = gvw.DisplayColumns.IndexOf((C1DataColumn)gvw.PendingColumns[(gvw.PendingColumns.Count - 1)]);
							if (first < indexColGroupped && indexColGroupped < last)
								this.selectedColumns.Add(colGroupped);
							else if (this.selectedColumns.IndexOf(colGroupped) != -1)
								this.selectedColumns.RemoveAt(selectedColumns.IndexOf(colGroupped));
						}
						this.TryCommitEdit();
					}
				}
			}
			this.PopCursor();
		}

		internal override void RebuildRows(bool a)
		{
			// Marks that rows are being rebuilt so RefreshViewState knows it need not rebuild them
			// again; with columns grouped, the first rebuild also re-sorts by the group.
			sortRequested = true;
			if (groupedColumns.Count > 0 && !groupLayoutDirty)
			{
				groupLayoutDirty = true;
				this.RefreshViewState();
			}
			base.RebuildRows(a);
		}

		private bool IsInGroupArea(System.Drawing.Point a)
		{
			if (dataViewMode == DataViewEnum.GroupBy && groupByAreaShown)
			{
				if (FilterBarArea.Contains(a))
					return true;
			}
			return false;
		}

		private bool IsMouseInGroupArea()
		{
			System.Drawing.Point pt = Control.MousePosition;
			pt = PointToClient(pt);
			return IsInGroupArea(pt);
		}

		private void BeginGroupDrag(System.Drawing.Point a, int b)
		{
			// A drag begins only when column moves are allowed and the active view leaves edit
			// mode.
			if (!AllowColMove) return;
			if (!viewManager.ActiveView.ExitEdit()) return;

			this.draggedGroupIndex = b;
			this.dragStartPoint = a;
			this.dragMode = ModeKind.Pending;
			// A 1x1 rectangle inflated by 1 on each side gives a 3x3 zone around the press; the
			// pointer must leave it before dragging starts.
			this.dragStartBounds = new System.Drawing.Rectangle(a.X, a.Y, 1, 1);
			this.dragStartBounds.Inflate(1, 1);
		}

		private void StartHeadingDragImage(System.Drawing.Point a)
		{
			// On leaving the start zone the heading's caption is drawn into a bitmap of the
			// heading's size and shown under the pointer, and the tooltip's mouse events are
			// routed to the drag handlers.
			if (!this.dragStartBounds.Contains(a))
			{
				this.dragMode = ModeKind.Dragging;
				this.dragStartPoint = a;
				System.Drawing.Rectangle rc = this.GetHeadingRect(this.draggedGroupIndex);
				Bitmap bitmap = new Bitmap(rc.Width, rc.Height);
				Graphics g = Graphics.FromImage(bitmap);
				C1DisplayColumn col = splitCollection[0].DisplayColumns2[groupedColumns[draggedGroupIndex]];
				col.HeadingStyle.DrawTextCell(g, new Rectangle(0, 0, rc.Width, rc.Height), col.m_dataCol.Caption);
				this.tooltipController.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnHeaderMouseDown);
				this.tooltipController.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnHeaderMouseUp);
				g.Dispose();
				tooltipController.ShowImage(bitmap);
				PushCursor((System.Windows.Forms.Cursor)cursorCache[EditKind.ColumnMove]);
			}
		}

		/// <summary>
		/// Processes left mouse button clicks.
		/// </summary>
		/// <param name="a">A MouseEventArgs that contains the event data.</param>
		internal override void HandleMouseDownState(System.Windows.Forms.MouseEventArgs a)
		{
			int index;
			System.Drawing.Point pt = new System.Drawing.Point(a.X, a.Y);
			// Presses inside the band start a pending group drag on a heading when no drag is
			// running; all others go to the base grid.
			if (IsMouseInGroupArea())
			{
				if (dragMode == ModeKind.Idle)
				{
					if ((index = GetColumnIndexAt(pt)) >= 0)
						BeginGroupDrag(pt, index);
				}
			}
			else
				base.HandleMouseDownState(a);
		}

		internal void SetGroupedColumnSort(C1DataColumn a, SortDirEnum b)
		{
			// A grouped column must stay sorted, so None is rejected with ArgumentException; a
			// grouped column whose direction differs from b goes to ApplyColumnSort, and a column
			// not in the group is left alone.
			if (groupedColumns.IndexOf(a) >= 0 && b == SortDirEnum.None)
				throw new System.ArgumentException("Sort direction for grouped column can not be None.");
			if (groupedColumns.IndexOf(a) >= 0 && a.SortDirection != b)
				ApplyColumnSort(a);
		}

		internal void ApplyColumnSort(C1DataColumn a)
		{
			// Does nothing when sorting is disabled. A bound column is sorted by re-sorting the
			// source on the whole group; an unbound column raises Sort with its caption, plus "
			// Desc" when descending, so the handler sorts it.
			if (!sortEnabled)
				return;
			if (a.DataField.Length > 0)
			{
				ToggleSortDirection(a);	// We have changed the value of SortDirection on the column.
				System.ComponentModel.IBindingListView bildv = GetBindingListView();
				if (bildv != null && bildv.SupportsAdvancedSorting)
					SortByDescriptions(GetSortDescriptions());
				else
					SortByExpression(GetSortString());
			}
			else
			{
				ToggleSortDirection(a); // We have changed the value of SortDirection on the column.
				string colName = a.Caption;
				if (a.sortDirection == SortDirEnum.Descending)
					colName += " Desc";
				OnSort(new FilterEventArgs(colName));
			}
		}

		internal override void HandleClickState(System.EventArgs a)
		{
			// A click on a grouped heading raises GroupHeadClick and then changes that column's
			// sort; clicks elsewhere go to the base grid.
			if (IsMouseInGroupArea())
			{
				System.Drawing.Point pt = Control.MousePosition;
				pt = PointToClient(pt);
				int index;
				if ((index = GetColumnIndexAt(pt)) >= 0)
				{
					C1DataColumn col = groupedColumns[index];
					GroupColEventArgs e = new GroupColEventArgs(index, col);
					RaiseGroupHeadClick(e);
					this.ApplyColumnSort(col);
				}
			}
			else
			{
				base.HandleClickState(a);
			}
		}

		/// <summary>
		/// Processes left mouse button clicks.
		/// </summary>
		/// <param name="a">A MouseEventArgs that contains the event data.</param>
		internal override void HandleMouseUpState(System.Windows.Forms.MouseEventArgs a)
		{
			// Releasing inside the band cancels a pending drag that never left its start zone.
			if (IsMouseInGroupArea())
				this.dragMode = ModeKind.Idle;
			base.HandleMouseUpState(a);
		}

		internal override void HandleMouseMoveState(System.Windows.Forms.MouseEventArgs a)
		{
			// Only a pending drag inside the band is promoted to a real drag; other moves go to
			// the base grid.
			if (IsMouseInGroupArea() && dragMode == ModeKind.Pending)
			{
				System.Drawing.Point pt = new System.Drawing.Point(a.X, a.Y);
				StartHeadingDragImage(pt);
			}
			else
				base.HandleMouseMoveState(a);
		}

		internal override void UpdateClientArea()
		{
			base.UpdateClientArea();
			// In GroupBy mode the band takes the top of the client area and the rest moves below
			// it. The band is 12 pixels plus one cell height plus half a cell per extra grouped
			// column: cell height 20 with 3 grouped columns gives 12 + 20 + 20 = 52. A hidden band
			// has height 0.
			if (dataViewMode == DataViewEnum.GroupBy)
			{
				System.Drawing.Rectangle rc = clientArea;
				if (groupByAreaShown)
				{
					int hgt = splitCollection[0].CellHeight;
					int grpCount = groupedColumns.Count;
					rc.Height = 12 + hgt + (Math.Max(0, grpCount - 1) * hgt / 2);
				}
				else
					rc.Height = 0;
				FilterBarArea = rc;
				rc = clientArea;
				rc.Y = FilterBarArea.Bottom;
				rc.Height = rc.Height - FilterBarArea.Height;
				clientArea = rc;
			}
		}

		/// <param name="a"></param>
		private void PaintDropIndicator(System.Windows.Forms.PaintEventArgs a)
		{
			if (editorOverlay != null)
				editorOverlay.Draw(a);
		}

		/// <param name="a"></param>
		private void PaintGroupByArea(System.Windows.Forms.PaintEventArgs a)
		{
			// With no grouped columns the band shows only its caption; otherwise the background is
			// painted empty and the headings are drawn over it.
			if (dataViewMode != DataViewEnum.GroupBy)
				return;
			// Check whether the group by area is visible or not
			if (!GroupByAreaVisible)
				return;
			if (groupedColumns.Count == 0)
			{
				groupStyle.DrawTextCell(a.Graphics, FilterBarArea, GroupByCaption);
				return;
			}
			groupStyle.DrawTextCell(a.Graphics, FilterBarArea, "");
			Pen borderPen = new Pen(Color.Black, 1.0f);
			int pad = SystemInformation.VerticalScrollBarWidth;
			int x = pad;
			int y = FilterBarArea.Top + 6;
			System.Drawing.Point pt = System.Drawing.Point.Empty;
			int height = 0;
			C1.Win.GaldaTia.BaseGrid.View vw = splitCollection[0];
			for (int i = 0; i < groupedColumns.Count; i++)
			{
				C1DataColumn col = groupedColumns[i];
				C1DisplayColumn dc = vw.DisplayColumns2[col];
				// From the second heading on, an elbow line runs from the previous heading's
				// bottom down to gap below the current top and across to this heading; height 20
				// gives gap 20 - 5 = 15.
				if (height != 0)
				{
					int gap = height - ((height + 1) / 4);
					a.Graphics.DrawLine(borderPen, pt.X, pt.Y, pt.X, y + gap);
					a.Graphics.DrawLine(borderPen, pt.X, y + gap, x, y + gap);
				}

				System.Drawing.Rectangle rc = GetHeadingRect(i);
				height = rc.Height;
				Style st = dc.HeadingStyle.CloneStyle();

				// A sort glyph is shown for bound or sorted columns, ascending unless descending,
				// placed after the text or before it in right-to-left layout.
				if (sortEnabled && (col.DataField.Length != 0 || col.SortDirection != SortDirEnum.None))
				{
					Bitmap img = null;
					if (col.sortDirection != SortDirEnum.Descending)
						img = (Bitmap)Glyphs[GlyphType.SortAscending];
					else
						img = (Bitmap)Glyphs[GlyphType.SortDescending];
					st.ForegroundImage = img;
					st.ForeGroundPicturePosition = IsRightToLeft ?
						ForeGroundPicturePositionEnum.LeftOfText : ForeGroundPicturePositionEnum.RightOfText;
					if (IsRightToLeft && st.HorizontalAlignment == AlignHorzEnum.Near)
						st.HorizontalAlignment = AlignHorzEnum.Far;
				}

				st.DrawTextCell(a.Graphics, rc, col.Caption);
				// The elbow starts one pad inside the heading's far edge and the next heading
				// begins one pad beyond it, matching the spacing GetHeadingRect uses.
				if (!IsRightToLeft)
					pt.X = rc.Right - pad;
				else
					pt.X = rc.Left + pad;
				if (!IsRightToLeft)
					x = rc.Right + pad;
				else
					x = rc.Left - pad;
				pt.Y = rc.Bottom;
				y += (height / 2);
			}
			borderPen.Dispose();
		}

		/// <summary>
		/// Processes OnPaint.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			// The band and then the drop marker are painted after the grid so the marker stays on
			// top.
			base.OnPaint(e);
			PaintGroupByArea(e);
			PaintDropIndicator(e);
		}

		internal C1.Win.GaldaTia.Util.GridLines GridLinesSettings
		{
			get { return gridLines2; }
		}

		internal object FormatDisplayValue(object a, int b, C1DataColumn c)
		{
			// An empty format leaves the value unchanged. "Edit Mask" applies the column's edit
			// mask through its own editor host or the active view's default editor, "FormatText
			// Event" lets a FormatText handler replace the text (null becomes empty), and any
			// other string is passed to NumberFormat.FormatValue.
			string nf = c.NumberFormat;
			if (nf != null && nf.Length > 0)
			{
				if (nf == "Edit Mask" && c.EditMask.Length > 0)
				{
					EmbeddedEditorHost inp = null;
					if (c.Editor != null)
						inp = c.editorHost;
					else
						inp = viewManager.ActiveView.DefaultEditor;
					a = inp.C1EditorFormat(a.ToString(), c.EditMask);
				}
				else if (nf == "FormatText Event")
				{
					FormatTextEventArgs e = new FormatTextEventArgs(columnCollection.IndexOf(c), b, a.ToString(), c);
					OnFormatText(e);
					a = (e.Value == null) ? string.Empty : e.Value;
				}
				else
					a = C1.Win.GaldaTia.Util.NumberFormat.FormatValue(a, nf, c.propertyDescriptor);
			}
			return a;
		}

		public override object GetData(int row, C1DataColumn dc, int originalRow = -1)
		{
			// In Hierarchical mode a row of the active view that is a hierarchy node is read
			// through the node's level values instead of a flat row index.
			if ((DataView == DataViewEnum.Hierarchical) && (row < viewManager.ActiveView.Rows2.Count))
			{
				HierarchicalView.HierarchyRow node = viewManager.ActiveView.Rows2[row] as HierarchicalView.HierarchyRow;
				if (node != null)
				{
					return base.GetData(node.LevelValues, dc, -1);
				}
			}
			return base.GetData(row, dc, originalRow);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override object GetDisplayData(C1DataColumn dc)
		{
			// Top-level columns read the grid's row position; deeper levels read the active view's
			// current row.
			int row = dc.Level == 0 ? RowPosition : viewManager.ActiveView.CurrentRow;
			return GetDisplayData(row, dc, -1);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override object GetDisplayData(int row, C1DataColumn dc, int originalRow = -1)
		{
			object obj = base.GetDisplayData(row, dc, originalRow);
			return FormatDisplayValue(obj, row, dc);
		}

		internal override object GetDisplayData(int a, int[] b, C1DataColumn c)
		{
			object val = base.GetDisplayData(a, b, c);
			return FormatDisplayValue(val, a, c);
		}

		internal override bool SetCellValue(C1.Win.GaldaTia.C1DataColumn a, object b)
		{
			// For a masked column that is not set to store the masked text, and that is being
			// edited in the active view, the value written is taken from the editor in place of b.
			if (a.EditMask.Length > 0 &&
				!a.EditMaskUpdate)
			{
				EmbeddedEditorHost inp = null;
				if (a.Editor != null)
					inp = a.editorHost;
				else
					inp = this.viewManager.ActiveView.GetEditor(false);

				C1.Win.GaldaTia.BaseGrid.View vw = viewManager.ActiveView;

				if (vw.IsEditing && vw.DisplayColumns2[vw.CurrentColumn].DataColumn == a)
					b = inp.C1EditorGetValue();
			}
			return base.SetCellValue(a, b);
		}

		private void OnIgnoredEvent(object a, System.EventArgs b)
		{

		}

		/// <param name="a"></param>
		/// <param name="b"></param>
		private void OnGridLinesChanged(object a, System.EventArgs b)
		{
			// The wrapper is rebuilt from the changed grid lines and keeps the colour the old
			// wrapper held.
			System.Drawing.Color clr = gridLines2.Color;
			gridLines2 = new C1.Win.GaldaTia.Util.GridLines(gridLines);
			gridLines2.Color = clr;
			viewManager.RecalculateLayout();
			Invalidate();
		}

		/// <summary>
		/// Processes canCreateSplits.
		/// </summary>
		protected internal override bool canCreateSplits()
		{
			// Hierarchical mode never splits; every other mode allows it.
			if (dataViewMode == DataViewEnum.Hierarchical)
				return false;
			return true;
		}

		protected override void OnImeModeChanged(System.EventArgs e)
		{
			base.OnImeModeChanged(e);
		}

		internal override void OnDataBound()
		{
			// In GroupBy mode the view manager's row index is set to the number of bound items
			// after binding.
			if (dataViewMode == DataViewEnum.GroupBy)
				if (boundRowSource != null)
					viewManager.SetRowIndex(boundRowSource.List.Count);
		}

		internal override void ClearAllColumns()
		{
			// Groups are cleared first so none is left pointing at a removed column.
			groupedColumns.ClearInner();
			base.ClearAllColumns();
		}

		private void SetCellValueSafely(int a, C1DataColumn b, object c)
		{
			// isSettingValue marks the write for its whole duration and is reset in finally.
			// Hierarchical mode writes through the active view, the others through a one-row list;
			// the source is committed unless a batch update is running, and the row is scrolled to
			// the top. Any exception is reported through the Error event and not rethrown.
			isSettingValue = true;
			try
			{
				if (dataViewMode == DataViewEnum.Hierarchical)
				{
					C1.Win.GaldaTia.BaseGrid.View vw = viewManager.ActiveView;
					vw.SetCellValue(a, vw.DisplayColumns2[b], c);
				}
				else
				{
					int[] list = { a };
					SetCellValue(list, b, c);
				}
				if (!this.batchUpdating)
					this.CommitDataSource();
				this.viewManager.ScrollRowToTop(a);
			}
			catch (System.Exception ee)
			{
				ErrorEventArgs e = new ErrorEventArgs(ee);
				RaiseError(e);
				return;
			}
			finally
			{
				isSettingValue = false;
			}
		}
		/// <summary>
		/// Computes the number of rows that fit in the visible area of the grid.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override int GetVisibleRowCount()
		{
			// Takes the split with the most room, height in row layouts or width in Inverted and
			// Form, and divides by row height or content width, rounding up so a partly shown row
			// counts: 205 pixels over 20-pixel rows gives 11.
			bool vert = dataViewMode == DataViewEnum.Inverted || dataViewMode == DataViewEnum.Form;
			System.Int32 gridPos = 0;
			System.Int32 maxWidth = 0;
			for (System.Int32 i = 0; i < splitCollection.Count; i++)
			{
				Rectangle r = splitCollection[i].ClientRect;
				if (vert)
				{
					if (maxWidth < r.Width)
					{
						gridPos = i;
						maxWidth = r.Width;
					}
				}
				else if (maxWidth < r.Height)
				{
					gridPos = i;
					maxWidth = r.Height;
				}
			}

			int visCount = 0;
			if (vert)
				visCount = (int)Math.Ceiling((double)maxWidth / (double)splitCollection[gridPos].ContentWidth);
			else
				visCount = (int)Math.Ceiling((double)maxWidth / (double)splitCollection[gridPos].RowHeight);
			return visCount;
		}

		/// <summary>
		/// An object that contains data for the selected item in grid.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object CurrentDataBoundItem
		{
			get
			{
				// Null while the grid has no bound row source, otherwise that source's current
				// item.
				if (boundRowSource == null)
					return null;
				return boundRowSource.Current;
			}
		}
	}
}
