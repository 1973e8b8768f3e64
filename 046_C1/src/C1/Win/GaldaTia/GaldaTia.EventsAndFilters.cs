/*
 * Raises the grid's public events from the base class's override hooks, and adds work to a few of
 * them: a data source change rebuilds expressions, filtering and sorting drop cached expression
 * results, and errors show a message box unless handled. It also drives two expression engines
 * through reflection, calling "Update", "Evaluate" and the "ItemContext" property on objects whose
 * types are not referenced here: BoolMode.Editor2 for cell expressions and BoolMode.Calculated for
 * footer expressions. Evaluating a whole column clears the filter and sort, walks every row, then
 * restores sort and filter in reverse order. The shared suppressListChanged flag keeps AfterSort
 * quiet during those temporary re-sorts. The rest maps theme values onto a Style and computes cell
 * and row bounds for hit testing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.IO;
using System.Security.Permissions;
using C1.Win.C1Themes.Shared;
using l = C1.Win.GaldaTia.Localization.Strings;

using C1.Win.C1Themes;

namespace C1.Win.GaldaTia
{
	using static DataViewEnum;
	using TThemeValue = C1.Win.C1Themes.Shared.GradientMode;

	public partial class GaldaTia : BaseGrid.Frame, C1.Win.C1Themes.Shared.IC1ThemeControl
    {
		#region ** events

		[Localization.C1Category("Behavior")]
		[Localization.C1Description("GaldaTia.OnInit", "Occurs after the grid has been initialized.")]
		public event EventHandler OnInit;

		protected override void On_Init(EventArgs e)
		{
			OnInit?.Invoke(this, e);
		}

		[Localization.C1Category("Property Changed")]
		[Localization.C1Description("GaldaTia.DataSourceChanged", "Occurs whenever the datasource changes.")]
		public event EventHandler DataSourceChanged;

		/// <summary>
		/// Each expression kind is rebuilt only when SyncExpressionDataSource reports true for it.
		/// The cell-expression path clears CalcTable first, so rows computed against the previous
		/// source are not kept. The public event is raised last, so handlers see the expressions
		/// already re-registered.
		/// </summary>
		protected override void OnDataSourceChanged(EventArgs e)
		{
			if (SyncExpressionDataSource(BoolMode.Editor2))
			{
				CalcTable?.Clear();
				UpdateExpression(BoolMode.Editor2);
			}
			if (SyncExpressionDataSource(BoolMode.Calculated))
			{
				UpdateExpression(BoolMode.Calculated);
			}
			DataSourceChanged?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.Collapse", "Occurs whenever a hierarchical row is collapsed.")]
		public event BandEventHandler Collapse;

		protected override void OnCollapse(BandEventArgs e)
		{
			Collapse?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.Collapsed", "Occurs after a hierarchical row has been collapsed.")]
		public event EventHandler<BandChangedEventArgs> Collapsed;

		protected override void OnCollapsed(BandChangedEventArgs e)
		{
			Collapsed?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.Expand", "Occurs whenever a hierarchical row is expanded.")]
		public event BandEventHandler Expand;

		protected override void OnExpand(BandEventArgs e)
		{
			Expand?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.Expanded", "Occurs after a hierarchical row has been expanded.")]
		public event EventHandler<BandChangedEventArgs> Expanded;

		protected override void OnExpanded(BandChangedEventArgs e)
		{
			Expanded?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.GroupColMove", "Occurs whenever a column is moved into or out of the grouping area.")]
		public event GroupColMoveEventHandler GroupColMove;

		protected override void OnGroupColMove(GroupColMoveEventArgs e)
		{
			GroupColMove?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.GroupColMoved", "Occurs after a column has been moved into or out of the grouping area.")]
		public event EventHandler<GroupColMovedEventArgs> GroupColMoved;

		protected override void OnGroupColMoved(GroupColMovedEventArgs e)
		{
			GroupColMoved?.Invoke(this, e);
		}

		[Localization.C1Category("Property Changed")]
		[Localization.C1Description("GaldaTia.GroupText", "Occurs when the GroupInfo.HeaderText property is set to custom.")]
		public event GroupTextEventHandler GroupText;

		protected override void OnGroupText(GroupTextEventArgs e)
		{
			GroupText?.Invoke(this, e);
		}

		[Localization.C1Category("Property Changed")]
		[Localization.C1Description("GaldaTia.GroupAggregate", "Occurs when the C1DataColumn.Aggregate is set to Custom for a grouped row.")]
		public event GroupTextEventHandler GroupAggregate;

		protected override void OnGroupAggregate(GroupTextEventArgs e)
		{
			GroupAggregate?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.GroupHeadClick", "Occurs whenever a column in the grouping area is clicked.")]
		public event GroupColEventHandler GroupHeadClick;

		protected override void OnGroupHeadClick(GroupColEventArgs e)
		{
			GroupHeadClick?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.GroupInterval", "Occurs whenever a row is being grouped and a custom interval has been specified.")]
		public event GroupIntervalEventHandler GroupInterval;

		protected override void OnGroupInterval(GroupIntervalEventArgs e)
		{
			GroupInterval?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.FetchScrollTips", "Occurs whenever the grid has focus and the scrollbar thumb is moved using the mouse.")]
		public event FetchScrollTipsEventHandler FetchScrollTips;

		protected override void OnFetchScrollTips(FetchScrollTipsEventArgs e)
		{
			FetchScrollTips?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.FilterChange", "Occurs when the contents of a cell in the filterbar changes.")]
		public event EventHandler FilterChange;

		protected override void OnFilterChange(EventArgs e)
		{
			FilterChange?.Invoke(this, e);
		}

		[Localization.C1Description("GaldaTia.FilterButtonClick", "Occurs when a button is clicked in the filterbar.")]
		public event ColEventHandler FilterButtonClick;

		protected override void OnFilterButtonClick(ColEventArgs e)
		{
			FilterButtonClick?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.BeforeOpen", "Occurs when the user attempts to open a child grid.")]
		public event CancelEventHandler BeforeOpen;

		/// <summary>
		/// Handlers may set e.Cancel, but this method does not read it; acting on the flag is left
		/// to whoever raised the hook.
		/// </summary>
		protected override void OnBeforeOpen(CancelEventArgs e)
		{
			BeforeOpen?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.BeforeClose", "Occurs when the user attempts to close a child grid.")]
		public event CancelEventHandler BeforeClose;

		protected override void OnBeforeClose(CancelEventArgs e)
		{
			BeforeClose?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.Sort", "Occurs when the user drags a column into the grouping area.")]
		public event FilterEventHandler Sort;

		protected override void OnSort(FilterEventArgs e)
		{
			Sort?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.Filter", "Occurs when the user types in the filterbar and the BaseGrid.Frame.AllowFilter property is false.")]
		public event FilterEventHandler Filter;

		protected override void OnFilter(FilterEventArgs e)
		{
			Filter?.Invoke(this, e);
		}

		[Localization.C1Category("Data")]
		[Localization.C1Description("GaldaTia.AfterFilter", "Occurs after the datasource has been filtered.")]
		public event FilterEventHandler AfterFilter;

		/// <summary>
		/// Cached expression results are dropped before handlers run, because the set of rows they
		/// were computed for has changed.
		/// </summary>
		protected override void OnAfterFilter(FilterEventArgs e)
		{
			ClearExpressionCache();
			AfterFilter?.Invoke(this, e);
		}

		[Localization.C1Category("Data")]
		[Localization.C1Description("GaldaTia.AfterSort", "Occurs after a column has been sorted.")]
		public event FilterEventHandler AfterSort;

		/// <summary>
		/// Fetched cell styles in every view are also cleared, since rows have been reordered. The
		/// public event is skipped while suppressListChanged is set, which PreserveSortDir and
		/// RestoreSortDir do around their internal re-sorts, so handlers see only user-visible
		/// sorts.
		/// </summary>
		protected override void OnAfterSort(FilterEventArgs e)
		{
			ClearExpressionCache();
			foreach (BaseGrid.View view in splitCollection)
				view.ClearFetchedStyles();

			if (!suppressListChanged)
				AfterSort?.Invoke(this, e);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.Error", "Occurs whenever an exception is thrown during end user interaction.")]
		public event ErrorEventHandler Error;

		protected override void OnError(ErrorEventArgs e)
		{
			// While a delete is in progress the exception is rethrown instead of reported, and
			// isDeleting is reset first so later errors take the normal path. Otherwise handlers
			// run, and a message box shows the exception text only if none of them set e.Handled.
			if (isDeleting)
			{
				isDeleting = false;
				throw e.Exception;
			}
			Error?.Invoke(this, e);
			if (!e.Handled)
				MessageBox.Show(e.Exception.Message, "GaldaTia", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		[Localization.C1Category("Action")]
		[Localization.C1Description("GaldaTia.CustomizeFilterEditor", "Occurs before creating value editor of condition filter.")]
		public event CustomizeFilterEditorEventHandler CustomizeFilterEditor;

		protected override void OnCustomizeFilterEditor(CustomizeFilterEditorEventArgs e)
		{
			CustomizeFilterEditor?.Invoke(this, e);
		}

		#endregion

		#region ** overrides
		/// <summary>
		/// True only when the marquee style is FloatingEditor; every other style reports no split
		/// layout.
		/// </summary>
		internal override bool UsesSplitLayout
		{
			get
			{
				return MarqueeStyle == MarqueeEnum.FloatingEditor;
			}
		}

		/// <summary>
		/// Returns the first split's filter string, or an empty string when there are no splits.
		/// PreserveSortFilter saves this value next to FilterText so RestoreFilter can reapply
		/// both.
		/// </summary>
		internal string ControlCaptionText
		{
			get
			{
				if (Splits.Count == 0)
					return "";
				else
					return Splits[0].GetFilterString();
			}
		}
		#endregion

        #region ** Printing

        /// <exclude/>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		]
		public Stream C1PrintableGetTree()
		{
            return this.PrintInfo.PrintToStream(false);
        }
        
		/// <exclude/>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		]
		public Stream C1PrintableGetTreeBinary()
		{
            return this.PrintInfo.PrintToStream(true);
        }

        #endregion

		#region ** internal

		/// <summary>
		/// Finds the split under the point and returns Rectangle.Empty when there is none (index
		/// below zero). It starts from the header bounds and adds the frozen area when
		/// FrozenColumnCount is above -1. pageCorrect counts two extra rows, or three when
		/// AllowAddNew adds the new-row line. Example in the default view: header height 20,
		/// RowHeight 18, AllowAddNew on and a 20-pixel filter bar give 20 + 3*18 + 20 = 94.
		/// Inverted and Form views grow the width by pageCorrect times the first column's width
		/// instead, and take the height from HorizontalScrollRange.
		/// </summary>
		internal Rectangle GetCellBounds(Point point)
		{
			int splitIndex = SplitContaining(point.X, point.Y);
			if (splitIndex < 0)
				return Rectangle.Empty;

			Split split = Splits[splitIndex];

			Rectangle inner = split.HeaderBounds;
			if (split.FrozenColumnCount > -1)
				inner = Rectangle.Union(inner, split.FrozenBounds);

			int pageCorrect = AllowAddNew ? 3 : 2;
            
			switch (DataView)
			{
				case DataViewEnum.Inverted:
				case DataViewEnum.Form:
				{
					int border = (split as SplitView).GetColumnWidth2(0);
					inner.Width += border * pageCorrect;
					inner.Height = (split as SplitView).HorizontalScrollRange;
					break;
				}
				default:
					inner.Height += RowHeight * pageCorrect;
					if (FilterBar) inner.Height += split.filterBarRect.Height;
					break;
			}

			return inner;
		}

		/// <summary>
		/// Changes no state; it returns GroupByRectangle in the GroupBy view and Rectangle.Empty in
		/// every other view.
		/// </summary>
		internal Rectangle UpdateLayout()
		{
			Rectangle groupArea = Rectangle.Empty;
			if (DataView == DataViewEnum.GroupBy) 
			{
				groupArea = GroupByRectangle;
			}
			return groupArea;
		}

		/// <summary>
		/// Tries three lookups in order: a data cell, then a filter-bar column (only when FilterBar
		/// is on and the first lookup missed), then GetColumnAtPoint2. It returns the first column
		/// found, or -1 when all three miss.
		/// </summary>
		internal int HitTestRow(Split split, Point clientPt)
		{
			int splitIndex = -1;
			int column = -1;

			bool found = split.TryGetCellAt(clientPt, out splitIndex, out column);
			if (!found && FilterBar)
				found = split.TryGetFilterColumn(clientPt, out column);

			if (found || (column = split.GetColumnAtPoint2(clientPt)) >= 0)
				return column;

			return -1;
		}

		/// <summary>
		/// Extends the column's header cell downward by the same extra rows and filter bar as
		/// GetCellBounds, or sideways in Inverted and Form views, then clips the result to the
		/// split's client area. A column outside that area yields an empty rectangle.
		/// </summary>
		internal Rectangle GetRowBounds(Split split, int column)
		{
			Rectangle pt = Rectangle.Empty;
			pt = split.ClientRect;

			int pageCorrect = AllowAddNew ? 3 : 2;

			Rectangle colRect = split.GetHeaderCellRect(column);

			switch (DataView)
			{
				case DataViewEnum.Inverted:
				case DataViewEnum.Form:
					colRect.Width += (split as SplitView).GetColumnWidth2(0) * pageCorrect;
					break;
				default:
					colRect.Height += RowHeight * pageCorrect;
					if (FilterBar) colRect.Height += split.filterBarRect.Height;
					break;
			}

			pt.Intersect(colRect);
			return pt;
		}

		/// <summary>
		/// Returns true as soon as any split has an active filter, and false when none does or
		/// there are no splits.
		/// </summary>
		internal override bool CanSkipRowChange()
		{
			foreach (Split split in Splits)
				if (split.filterActive)
					return true;

			return false;
		}
		#endregion

		#region ** methods

		/// <summary>
		/// Suspends grid updating until EndUpdate is called.
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public void BeginUpdate()
        {
			// A plain flag, not a counter: a single EndUpdate ends any number of BeginUpdate
			// calls.
			_updating = true;
			this.VScrollBar.ScrollBarControl.Enabled = false;
		}
        
		/// <summary>
		/// Performs a refresh and re-enables grid updating
		/// after if was halted via BeginUpdate
		/// </summary>
		/// <remarks>
		/// <para>
		/// You may call this at any time should you find the 
		/// need to halt grid modifications in order to optimize
		/// performance while dealing with large numbers of records.
		/// </para>
		/// </remarks>
		[
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public void EndUpdate()
        {
			// Re-enables the vertical scroll bar that BeginUpdate disabled, then refreshes once to
			// show the changes made in between.
			_updating = false;
			this.VScrollBar.ScrollBarControl.Enabled = true;
			this.Refresh();
		}

		#region ** internal filter/sort refresh handling

		/// <summary>
		/// Saves FilterText, the caption filter string and the current row position (0 when there
		/// is no bound row source), then clears the filter. On success it returns true and leaves
		/// layout suspended and filter events disabled; the caller must end with RestoreFilter to
		/// undo both. If clearing throws, RestoreFilter runs at once and false is returned, so the
		/// caller skips its work.
		/// </summary>
		private bool PreserveSortFilter(out int lastpos, out string lasttext, out string lastFilterText)
		{
			bool status = true;
			lasttext = this.FilterText;
			lastFilterText = this.ControlCaptionText;
			lastpos = this.boundRowSource != null ? this.boundRowSource.Position : 0;

			try
			{
				this.DisableFilterEvents();
				this.SuspendLayout();
				suppressListChanged = true;
				// Applying an empty filter string exposes every row. suppressListChanged is set
				// around the call so the change does not raise list-change notifications to the
				// grid's handlers.
				this.ApplyFilter("");
			}
			catch(System.Exception)
			{
				this.RestoreFilter(lastpos, lasttext, lastFilterText);
				status = false;
			}
			finally
			{
				suppressListChanged = false;
			}

			return status;
		}

		/// <summary>
		/// Undoes PreserveSortFilter. The finally block resumes layout, restores the saved row
		/// position, clears the flag and re-enables filter events even if reapplying a filter
		/// throws.
		/// </summary>
		private void RestoreFilter(int lastpos, string lasttext, string lastFilterText)
		{
			try
			{
				suppressListChanged = true;
				
				if (lasttext != "")
					ApplyFilter(lasttext);

				// The caption filter is reapplied only when it adds something. Example: lasttext
				// "A>1 AND B<2" and lastFilterText "B<2" skip this step because the text is
				// already contained; lastFilterText "C=3" would be applied as well.
				if (lastFilterText != lasttext && lastFilterText != "" && !lasttext.Contains(lastFilterText))
					ApplyFilter(lastFilterText);

			}
			finally
			{
				ResumeLayout();
				if (this.boundRowSource != null) 
					this.boundRowSource.Position = lastpos;
				suppressListChanged = false;
				this.EnableFilterEvents();
			}
		}

		/// <summary>
		/// Records the column's sort direction, and only when the column is sorted re-sorts it with
		/// None and returns true. Layout then stays suspended until RestoreSortDir, so callers must
		/// call RestoreSortDir exactly when this returns true to keep SuspendLayout and
		/// ResumeLayout paired.
		/// </summary>
		private bool PreserveSortDir(C1DataColumn col, out SortDirEnum wason)
		{
			wason = col.SortDirection;

			if (col.SortDirection != SortDirEnum.None)
			{
				this.SuspendLayout();
				suppressListChanged = true;
				col.SortDirection = SortDirEnum.None;
				SortByColumn(col);
				suppressListChanged = false;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Reapplies the saved direction with list-change notifications suppressed, then resumes
		/// the layout that PreserveSortDir suspended.
		/// </summary>
		private void RestoreSortDir(C1DataColumn col, SortDirEnum wason)
		{
			suppressListChanged = true;
			col.SortDirection = wason;
			SortByColumn(col);
			this.ResumeLayout();
			suppressListChanged = false;
		}
		#endregion
		#endregion

		/// <summary>
		/// Recomputes one cell-expression column across all rows. It runs only when a
		/// cell-expression editor exists and the filter could be cleared. The sort is cleared after
		/// the filter and restored before it, so setup and teardown nest. The row count comes from
		/// CursorKind(); each index from 0 up to that count is evaluated with the filter and sort
		/// removed.
		/// </summary>
		private void Evaluate(string columnName)		
		{
			int oldPos = 0;
			string oldFilterText1, oldFilterText2;

			if (HasExpressionKind(BoolMode.Editor2) && PreserveSortFilter(out oldPos, out oldFilterText1, out oldFilterText2))
			{
				C1DataColumn column = Columns[columnName];
				SortDirEnum oldSortDir;
				bool sorted = PreserveSortDir(column, out oldSortDir);

				int dataRowsCount = this.CursorKind();
				for (int gridRowIndex = 0; gridRowIndex < dataRowsCount; gridRowIndex++)
				{
					Evaluate(gridRowIndex, columnName);
				}

				if (sorted) RestoreSortDir(column, oldSortDir);

				RestoreFilter(oldPos, oldFilterText1, oldFilterText2);
			}
		}

		/// <summary>
		/// Evaluates every expression column for one row. Nothing happens without a cell-expression
		/// editor or a CalcTable. An index past CalcTable's last row grows the table first, so the
		/// write in the per-cell overload finds a row.
		/// </summary>
		private void Evaluate(int gridRowIndex)
		{
			if (!HasExpressionKind(BoolMode.Editor2) || CalcTable == null) return;

			if (CalcTable != null && gridRowIndex >= CalcTable.Rows.Count)
				ResizeCalcTable();

			foreach (string columnName in ExpressionColumns)
			{
				Evaluate(gridRowIndex, columnName);
			}
		}

		/// <summary>
		/// Sets the editor's ItemContext to the grid row, then invokes its Evaluate(string) with
		/// the column name. A column with an empty DataField is unbound, so its result goes into
		/// CalcTable; a bound column's result is written back through the grid indexer. The value
		/// is returned, or null when there is no cell-expression editor or the editor has no
		/// ItemContext property.
		/// </summary>
		private object Evaluate(int gridRowIndex, string columnName)
		{
			if (!HasExpressionKind(BoolMode.Editor2)) return null;

			object gridRow = this[gridRowIndex];

			System.Type typ = ExpressionEditors.GetType();
			PropertyInfo property = typ.GetProperty("ItemContext");
			if (property != null)
			{
				property.SetValue(ExpressionEditors, gridRow, null);
				object value = typ.GetMethod("Evaluate", new Type[] { typeof(string) }).Invoke(ExpressionEditors, new object[] { columnName });
				if (Columns[columnName].DataField.Length == 0)
				{
					if (CalcTable != null)
						CalcTable.Rows[gridRowIndex][columnName] = value;
				}
				else
					this[gridRowIndex, columnName] = value;
				return value;
			}

			return null;
		}

		/// <summary>
		/// Computes a footer value. The editor's context is SyncObject, a one-row table of the
		/// current footer values, so footer expressions can refer to other columns' footers. The
		/// result is stored in FooterTag, which SyncObject prefers over FooterText on the next
		/// evaluation.
		/// </summary>
		private void Evaluate(C1DataColumn column)
		{
			if (!HasExpressionKind(BoolMode.Calculated) || string.IsNullOrEmpty(column.FooterExpression)) return;

			PropertyInfo property = ExpressionEditorInstance.GetType().GetProperty("ItemContext");
			if (property != null)
			{
				property.SetValue(ExpressionEditorInstance, SyncObject, null);
				MethodInfo method = ExpressionEditorInstance.GetType().GetMethod("Evaluate", new Type[] { typeof(string) });
				if (method != null)
				{
					string columnName = column.EffectiveDataName;
					column.FooterTag = method.Invoke(ExpressionEditorInstance, new object[] { columnName });
				}
			}
		}

		/// <summary>
		/// Maps the expression kind to the column property holding its text; any other kind yields
		/// an empty string.
		/// </summary>
		internal string GetExpressionText(C1DataColumn column, BoolMode expressionType)
		{
			switch (expressionType)
			{
				case BoolMode.Editor2:
					return column.Expression;
				case BoolMode.Calculated:
					return column.FooterExpression;
				default:
					return "";
			}
		}

		/// <summary>
		/// Does nothing until an editor of this kind exists. After that it re-registers only the
		/// columns that carry an expression of this kind.
		/// </summary>
		private void UpdateExpression(BoolMode expressionType)
		{
			if (!HasExpressionKind(expressionType)) return;

				foreach (C1DataColumn column in Columns)
					if ((expressionType == BoolMode.Editor2 && column.HasExpression) || (expressionType == BoolMode.Calculated && !string.IsNullOrEmpty(column.FooterExpression)))
						UpdateExpression(column, expressionType);
			}

		/// <summary>
		/// Creates the editor on demand when it is missing and this column needs it. Once an editor
		/// of this kind exists, the column is passed to its Update(name, text) whether or not it
		/// has an expression. Unbound cell-expression columns get a CalcTable column first. The
		/// footer editor's ItemContext is set to DataSource only while it is still null. Bound cell
		/// columns are evaluated over all rows at once, and the grid is invalidated. An empty
		/// effective name throws ExpressionException; an editor without an Update method makes this
		/// a no-op.
		/// </summary>
		private void UpdateExpression(C1DataColumn column, BoolMode expressionType)
		{
			if (GetExpressionEditor(expressionType) == null)
				if ((expressionType == BoolMode.Editor2 && column.HasExpression) || (expressionType == BoolMode.Calculated && !string.IsNullOrEmpty(column.FooterExpression)))
					CreateExpressionEditor(expressionType);

			if (HasExpressionKind(expressionType))
			{
				object filter = GetExpressionEditor(expressionType);

				System.Type t = filter.GetType();
				MethodInfo method = t.GetMethod("Update");
				if (method != null)
				{
					string column_name = column.EffectiveDataName;
					if (IsNonEmpty(column_name))
					{
						if (expressionType == BoolMode.Editor2 && column.DataField.Length == 0)
						{
							EnsureCalcColumn(column_name, true);
						}

						if (expressionType == BoolMode.Calculated)
						{
							PropertyInfo pr = t.GetProperty("ItemContext");
							if (pr != null && pr.GetValue(filter, null) == null)
							{
								pr.SetValue(filter, DataSource, null);
							}
						}
						method.Invoke(filter, new object[] { column_name, GetExpressionText(column, expressionType) });

						if (expressionType == BoolMode.Editor2 && column.DataField.Length != 0) Evaluate(column_name);
						Invalidate();
						return;
					}
					throw new ExpressionException(l.NameOfExpressionColumnCannotBeEmpty);
				}
			}
		}

		/// <summary>
		/// Creates the cell-expression editor only if some display column in any split allows
		/// expression editing. The return after the first match keeps it to a single creation; with
		/// no such column no editor is made.
		/// </summary>
		private void UpdateExpressionList()
		{
			if (!HasExpressionKind(BoolMode.Editor2))
			{
				foreach (Split split in Splits)
					foreach (C1DisplayColumn displayCol in split.DisplayColumns)
						if (displayCol.AllowExpressionEditing)
						{
							CreateExpressionEditor(BoolMode.Editor2);
							UpdateExpression(BoolMode.Editor2);
							return;
						}
			}
			else
				UpdateExpression(BoolMode.Editor2);
		}

		/// <summary>
		/// Same pattern for footers: the calculated editor is created only if some column has a
		/// non-empty FooterExpression, and only once.
		/// </summary>
		private void UpdateFooterExpressionList()
		{
			if (!HasExpressionKind(BoolMode.Calculated))
			{
				foreach (C1DataColumn column in Columns)
					if (!string.IsNullOrEmpty(column.FooterExpression))
					{
						CreateExpressionEditor(BoolMode.Calculated);
						UpdateExpression(BoolMode.Calculated);
						return;
					}
			}
			else
				UpdateExpression(BoolMode.Calculated);
		}


		internal override void OnPropBagLoaded()
		{
			// After saved properties are loaded, both expression lists are rebuilt, cell
			// expressions first and then footers.
			UpdateExpressionList();
			UpdateFooterExpressionList();
		}

		/// <summary>
		/// Builds a new one-row DataTable on every read, with one column per effective data name.
		/// DataTable rejects duplicate column names, so two columns sharing a name make this getter
		/// throw. Each cell holds FooterTag when set, otherwise FooterText. Columns use the default
		/// string type, so a FooterTag of 12 is stored as the text "12".
		/// </summary>
		internal override object SyncObject
		{
			get
			{
				System.Data.DataTable dt = new System.Data.DataTable();
				foreach (C1DataColumn column in Columns)
					dt.Columns.Add(column.EffectiveDataName);

				dt.Rows.Add(dt.NewRow());

				foreach (C1DataColumn column in Columns)
                {
					dt.Rows[0][column.EffectiveDataName] = (column.FooterTag != null ? column.FooterTag : column.FooterText);
				}

				return dt.Rows[0];
			}
		}

		internal override void OnColumnLayoutChanged(object sender, ColumnEventArgs e)
		{
			// The base handler runs first; the sender must be a C1DataColumn or the cast throws.
			// The column's cell expression is then re-registered.
			base.OnColumnLayoutChanged(sender, e);
			C1DataColumn column = (C1DataColumn)sender;
			UpdateExpression(column, BoolMode.Editor2);
		}

		internal override void OnColumnValueChanged(object sender, ColumnEventArgs e)
		{
			base.OnColumnValueChanged(sender, e);
			C1DataColumn column = (C1DataColumn)sender;
			// A non-empty footer expression is registered and evaluated at once into FooterTag. An
			// empty one is removed from the calculated editor so stale results are not kept.
			if (!string.IsNullOrEmpty(column.FooterExpression))
			{
				UpdateExpression(column, BoolMode.Calculated);
				Evaluate(column);
			}
			else
			{
				RemoveExpression(column.EffectiveDataName, BoolMode.Calculated);
			}
		}

		/// <summary>
		/// Shows the editor's dialog near the mouse cursor through its OpenExpressionEditorForm
		/// method, if the method exists. An unbound column missing from CalcTable is registered
		/// first, so the dialog finds its calc column. A null result from the dialog sets
		/// Expression to an empty string, and an empty effective name throws ExpressionException.
		/// </summary>
		internal override void OpenExpressionEditorForm(C1DataColumn col)
		{
			if (!HasExpressionKind(BoolMode.Editor2)) return;

			MethodInfo t = ExpressionEditors.GetType().GetMethod("OpenExpressionEditorForm");
			if (t != null)
			{
				C1DataColumn column = (C1DataColumn)col;
				string column_name = column.EffectiveDataName;
				if (IsNonEmpty(column_name))
				{
					if (col.DataField.Length == 0)
					{
						if (this.CalcTable == null || (this.CalcTable != null && !this.CalcTable.Columns.Contains(column_name)))
						{
							UpdateExpression(column, BoolMode.Editor2);
						}
					}

					string caption = string.Format("Edit Expression of the {0} column", column_name);
					Point pos = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
					string expr = (string)t.Invoke(ExpressionEditors, new object[] { column_name, caption, false, pos });
					col.Expression = expr != null ? expr : "";
				}
				else
					throw new ExpressionException(l.NameOfExpressionColumnCannotBeEmpty);
			}
		}

		private void OnSpecialTheme(object sender)
		{
			// Forwards the theme change to the cell-expression editor's ThemeChanged method, if
			// the editor and that method both exist.
			if (!HasExpressionKind(BoolMode.Editor2)) return;
			MethodInfo t = ExpressionEditors.GetType().GetMethod("ThemeChanged");
			if (t != null)
				t.Invoke(ExpressionEditors, new object[] { sender });
		}

        /// <summary>
        /// DiagonalDown maps to ForwardDiagonal and DiagonalUp to BackwardDiagonal. Any mode not
        /// listed falls back to None, so the style draws a flat BackColor.
        /// </summary>
        static GradientModeEnum ThemeBrushTypeToGradientMode(float index)
        {
            switch (GradientConverter.ToGradientMode(index))
            {
                case TThemeValue.DiagonalDown:
                    return GradientModeEnum.ForwardDiagonal;
                case TThemeValue.DiagonalUp:
                    return GradientModeEnum.BackwardDiagonal;
                case TThemeValue.Horizontal:
                    return GradientModeEnum.Horizontal;
                case TThemeValue.Vertical:
                    return GradientModeEnum.Vertical;
            }
            return GradientModeEnum.None;
        }

		internal static void LoadStyle(ThemeReader nApp, Style style, string key)
		{
			// Reset runs first, so every property missing from the theme ends at its default
			// rather than at the value from an earlier load. Keys are the given prefix plus a
			// suffix: with key "K" the font is read from "KFont".
			style.Reset();

			var bg = StyleValueLoader.GetValue(nApp, key + "Background", null);
			if (bg is SolidBackground)
            {
				style.BackColor = ((SolidBackground)bg).Color;
				style.GradientMode = GradientModeEnum.None;
			}
			else if (bg is LinearGradientBackground)
			{
				LinearGradientBackground g = (LinearGradientBackground)bg;
				style.GammaCorrection = g.GammaCorrection;
				style.GradientMode = ThemeBrushTypeToGradientMode(g.Type);
				style.BackColor = g.StartColor;
				style.BackColor2 = g.EndColor;
			}
			else if (bg is MultiColorGradientBackground)
			{
				MultiColorGradientBackground g = (MultiColorGradientBackground)bg;
				style.GammaCorrection = g.GammaCorrection;
				style.GradientMode = ThemeBrushTypeToGradientMode(g.Type);
				// Only the first and last gradient stops are kept; stops in between are dropped. A
				// pattern background likewise keeps only its first stop color, and an unknown or
				// missing background becomes plain white.
				style.BackColor = g.GradientStops.Colors[0];
				style.BackColor2 = g.GradientStops.Colors[g.GradientStops.Colors.Length - 1];
			}
			else if (bg is ColorBackground)
			{
				ColorBackground br = ((ColorBackground)bg);
				style.GradientMode = GradientModeEnum.None;
				style.BackColor = br.Color;
			}
			else if (bg is PatternBackground)
			{
				PatternBackground br = ((PatternBackground)bg);
				style.GradientMode = GradientModeEnum.None;
				style.BackColor = br.GradientStops.Colors[0];
			}
			else
			{
				style.GradientMode = GradientModeEnum.None;
				style.BackColor = Color.White;
			}

			// Themes older than BackImageFormatVersion store the image under
			// Background\BackgroundImage with a text scaling name; "Scale" and unknown names both
			// map to Center. Newer themes read BackImage and a BackImageDrawMode enum directly.
			if (nApp.FormatVersion < DefaultThemeInfo.BackImageFormatVersion)
			{
				if (nApp.HasValue(key + @"Background\BackgroundImage"))
					style.BackgroundImage = nApp.GetImage(key + @"Background\BackgroundImage");

				if (nApp.HasValue(key + @"Background\BackImageScaling"))
					switch (nApp.GetEnumStringWithDefault(key + @"Background\BackImageScaling", null))
					{
						case "Scale": style.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Center; break;
						case "Stretch": style.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Stretch; break;
						case "Tile": style.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Tile; break;
						case "Fill": style.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Fill; break;
						default: style.BackgroundPictureDrawMode = BackgroundPictureDrawModeEnum.Center; break;
					}
			}
			else
			{
				if (nApp.HasValue(key + @"BackImage"))
					style.BackgroundImage = nApp.GetImage(key + @"BackImage");

				if (nApp.HasValue(key + @"Background\BackImageDrawMode"))
					style.BackgroundPictureDrawMode = nApp.GetEnum<BackgroundPictureDrawModeEnum>(key + @"Background\BackImageDrawMode", BackgroundPictureDrawModeEnum.Center);
			}

			// Unlike the other border values, BorderType is always assigned, so a theme without it
			// gets BorderTypeEnum.None.
			style.Borders.BorderType = nApp.GetEnum<BorderTypeEnum>(key + @"Borders\BorderType", BorderTypeEnum.None);

			if (nApp.HasValue(key + @"Borders\Color"))
				style.Borders.Color = nApp.GetColor(key + @"Borders\Color");

			if (nApp.HasValue(key + @"Borders\Left"))
				style.Borders.Left = nApp.GetInt(key + @"Borders\Left");

			if (nApp.HasValue(key + @"Borders\Top"))
				style.Borders.Top = nApp.GetInt(key + @"Borders\Top");

			if (nApp.HasValue(key + @"Borders\Right"))
				style.Borders.Right = nApp.GetInt(key + @"Borders\Right");

			if (nApp.HasValue(key + @"Borders\Bottom"))
				style.Borders.Bottom = nApp.GetInt(key + @"Borders\Bottom");

			if (nApp.HasValue(key + @"Font"))
				style.Font = nApp.GetFont(key + @"Font");

			if (nApp.HasValue(key + @"ForeColor"))
				style.ForeColor = nApp.GetColor(key + @"ForeColor");

			if (nApp.HasValue(key + @"ForegroundImage"))
				style.ForegroundImage = nApp.GetImage(key + @"ForegroundImage");

			if (nApp.HasValue(key + @"ForegroundPicturePosition"))
				style.ForeGroundPicturePosition = nApp.GetEnum<ForeGroundPicturePositionEnum>(key + @"ForegroundPicturePosition", ForeGroundPicturePositionEnum.LeftOfText);

			if (nApp.HasValue(key + @"HorizontalAlignment"))
				style.HorizontalAlignment = nApp.GetEnum<AlignHorzEnum>(key + @"HorizontalAlignment", AlignHorzEnum.General);

			if (nApp.HasValue(key + @"VerticalAlignment"))
				style.VerticalAlignment = nApp.GetEnum<AlignVertEnum>(key + @"VerticalAlignment", AlignVertEnum.Top);

			// Negative padding is clamped: a stored -3 becomes 0. The same applies to all four
			// sides.
			if (nApp.HasValue(key + @"Padding\Left"))
				style.Padding.Left = Math.Max(0, nApp.GetInt(key + @"Padding\Left"));

			if (nApp.HasValue(key + @"Padding\Top"))
				style.Padding.Top = Math.Max(0, nApp.GetInt(key + @"Padding\Top"));

			if (nApp.HasValue(key + @"Padding\Right"))
				style.Padding.Right = Math.Max(0, nApp.GetInt(key + @"Padding\Right"));

			if (nApp.HasValue(key + @"Padding\Bottom"))
				style.Padding.Bottom = Math.Max(0, nApp.GetInt(key + @"Padding\Bottom"));

			if (nApp.HasValue(key + @"Trimming"))
				style.Trimming = nApp.GetEnum<StringTrimming>(key + @"Trimming", StringTrimming.None);

			if (nApp.HasValue(key + @"WrapText"))
				style.Wrap = nApp.GetBool(key + @"WrapText") ? TextWrapping.Wrap : TextWrapping.NoWrap;

			// When a theme has both WrapText and Wrap, Wrap is read last and overrides the boolean
			// setting.
			if (nApp.HasValue(key + @"Wrap"))
				style.Wrap = nApp.GetEnum<TextWrapping>(key + @"Wrap", TextWrapping.NoWrap);
		}

		private void SetDefaultBackColor()
		{
			// A fixed light gray with red, green and blue all at 240, fully opaque.
			this.BackColor = Color.FromArgb(240, 240, 240);
		}

        internal ThemeReader Host
        {
            get { return app; }
            set { app = value; }
        }

        internal object DataSourceHolder {
			get { return apq; }
			private set { apq = value; }
		}
        /// <summary>
        /// The font is reset only while it still equals the stored value headingFont, and headingFont is cleared
        /// either way.
        /// </summary>
        private void ResetThemeFont()
		{
			if (Object.Equals(this.Font, headingFont))
				ResetFont();

			headingFont = null;
        }
    }
}
