using System;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Resources;
using System.Data;
using System.Data.OleDb;
using System.Security.Permissions;
using System.IO;
using System.Xml;
using System.Linq;
using System.ComponentModel.Design.Serialization;
using C1.Win.GaldaTia.Util;
using C1.Win.GaldaTia.Util.Xml.Serialization;
using C1.Win.GaldaTia.Util.Xml;
using System.Linq.Expressions;
using C1.Win.GaldaTia.Design;
using C1.Win.GaldaTia.Localization;
using C1.Win.GaldaTia.BaseGrid;
using C1.Win.C1Themes.Shared;


namespace C1.Win.GaldaTia
{
    public partial class GaldaTia : Frame, IC1ThemeControl
	{
		#region Styles && Styles Collections && Properties
		/// <summary>
		/// Controls the inactive heading style for the grid
		/// </summary>
		/// <seealso cref="Style"/>
		/// <seealso cref="Styles"/>
		[C1Category("Styles"), C1Description("GaldaTia.InactiveStyle", "Controls the inactive heading style for the grid")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Style InactiveStyle
		{
			get{return inactiveStyle;} 
			set{inactiveStyle = value;}
		}

		/// <summary>
		/// Controls the odd row style for the grid
		/// </summary>
		/// <seealso cref="Style"/>
		/// <seealso cref="Styles"/>
		[C1Category("Styles"), C1Description("GaldaTia.OddRowStyle", "Controls the row style for odd numbered rows")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Style OddRowStyle
		{
			get{return oddRowStyle;} 
			set{oddRowStyle = value;}
		}

		/// <summary>
		/// Controls record selector style for the grid
		/// </summary>
		/// <seealso cref="Style"/>
		/// <seealso cref="Styles"/>
		[C1Category("Styles"), C1Description("GaldaTia.RecordSelectorStyle", "Controls the record selector style for the grid")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Style RecordSelectorStyle
		{
			get{return recordSelectorStyle;} 
			set{recordSelectorStyle = value;}
		}

		/// <summary>
		/// Controls the selected row style for the grid
		/// </summary>
		/// <seealso cref="Style"/>
		/// <seealso cref="Styles"/>
		[C1Category("Styles"), C1Description("GaldaTia.SelectedStyle", "Controls the selected row style for the grid")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Style SelectedStyle
		{
			get{return selectedStyle;} 
			set{selectedStyle = value;}
		}

		/// <summary>
		/// Controls the normal style for the grid
		/// </summary>
		/// <seealso cref="Style"/>
		/// <seealso cref="Styles"/>
		[C1Category("Styles"), C1Description("GaldaTia.Style", "Controls the normal style for the grid")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Style Style
		{
			get{return m_styleNormal;} 
			set{m_styleNormal = value;}
		}
		
		/// <summary>
		/// Contains a collection of grid style objects
		/// </summary>
		[C1Category("Styles"), C1Description("GaldaTia.Styles", "Contains a collection of grid style objects")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GridStyleCollection Styles
		{
			get{return styleCollection;}
		}

		/// <summary>
		/// Controls whether the EvenRow/OddRow styles are applied for the grid
		/// </summary>
		[C1Category("Appearance"), DefaultValue(false), C1Description("GaldaTia.AlternatingRows", "Controls whether the EvenRow/OddRow styles are applied for the grid"), C1.Win.GaldaTia.Design.Layout, Localizable(true)]
		public bool AlternatingRows
		{
			get{return pendingLayout;}
			set
			{
				pendingLayout = value;
				viewManager.SetAllowUpdates(value);
				Invalidate();
			}
		}

		/// <summary>
		/// Controls interactive row resizing
		/// </summary>
		[DefaultValue( RowSizingEnum.AllRows), C1Category("Behavior"), C1Description("GaldaTia.AllowRowSizing", "Controls interactive row resizing"), C1.Win.GaldaTia.Design.Layout]
		public RowSizingEnum AllowRowSizing
		{
			get{return viewManager.ActiveView.RowSizing;}
			// The setter writes every split, while the getter reads only s_splitNormal. A split
			// changed on its own afterwards can differ from what this property reports.
			set{foreach(Split split in Splits) split.AllowRowSizing = value;}
		}

		/// <summary>
		/// Controls interactive creation of Horizontal Splits
		/// </summary>
		[DefaultValue(false), C1Category("Display"), C1Description("GaldaTia.AllowHorizontalSplit", "Controls interactive creation of Horizontal Splits"), C1.Win.GaldaTia.Design.Layout, Localizable(true)]
		public bool AllowHorizontalSplit
		{
			get{return preserveSplitHeights;}
			set
			{
				preserveSplitHeights = value;
				viewManager.BottomEdgeFlag = value;
			}
		}

		/// <summary>
		/// Controls interactive creation of Vertical Splits
		/// </summary>
		[DefaultValue(false), C1Category("Display"), C1Description("GaldaTia.AllowVerticalSplit", "Controls interactive creation of Vertical Splits"), C1.Win.GaldaTia.Design.Layout, Localizable(true)]
		public bool AllowVerticalSplit
		{
			get{return preserveSplitWidths;}
			set
			{
				preserveSplitWidths = value;
				viewManager.RightEdgeFlag = value;
			}
		}

		/// <summary>
		/// Contains a collection of grid split objects 
		/// </summary>
		[C1Description("GaldaTia.Splits", "Contains a collection of grid split objects"), C1Category("Display")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SplitCollection Splits
		{
			get{return splitCollection;}
		}

		/// <summary>
		/// Width of the Column in Form or Inverted DataView
		/// </summary>
		[C1Category("Appearance"), DefaultValue(0), C1Description("GaldaTia.ViewColumnWidth", "Width of the Column in Form or Inverted DataView"), C1.Win.GaldaTia.Design.Layout, Localizable(true)]
		public int ViewColumnWidth
		{
			get{return reserveIndexOne;}
			set
			{
				reserveIndexOne = value;
				// The width is always stored, but the view is rebuilt only in Form or Inverted
				// view. In other views it takes effect on a later switch.
				if(dataViewMode == DataViewEnum.Form || dataViewMode == DataViewEnum.Inverted)
				{
					viewManager.RecalcScrollBars();
					viewManager.Build();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Width of the Column caption in Form or Inverted DataView
		/// </summary>
		[C1Category("Appearance"), DefaultValue(0), C1Description("GaldaTia.ViewCaptionWidth", "Width of the Column caption in Form or Inverted DataView"), C1.Win.GaldaTia.Design.Layout, Localizable(true)]
		public int ViewCaptionWidth
		{
			get{return reserveIndexTwo;}
			set
			{
				reserveIndexTwo = value;
				if(dataViewMode == DataViewEnum.Form || dataViewMode == DataViewEnum.Inverted)
				{
					viewManager.Build();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Height of the rows in Form or Inverted DataView.
		/// </summary>
		[C1Category("Appearance"), DefaultValue(0), C1Description("GaldaTia.ViewRowHeight", "Height of the rows in Form or Inverted DataView."), C1.Win.GaldaTia.Design.Layout, Localizable(true)]
		public int ViewRowHeight
		{
			get{return reserveIndexThree;}
			set
			{
				// The equality test runs before clamping. Setting -5 while the value is 3 stores 0
				// and rebuilds; setting -5 while the value is already 0 also passes the test,
				// stores 0 and rebuilds again.
				if(reserveIndexThree == value) return;
				if(value < 0) value = 0;
				reserveIndexThree = value;
				if(dataViewMode == DataViewEnum.Form || dataViewMode == DataViewEnum.Inverted)
				{
					viewManager.SetDisplayColumnHeight(value);
					viewManager.Build();
					Invalidate();
				}
			}
		}

    /// <summary>
    /// Adding rows is refused only in GroupBy view with one or more grouped columns. GroupBy with
    /// no grouped columns still allows it. The check runs before the base call, so nothing is added
    /// when it throws.
    /// </summary>
    private void ThrowIfGroupedForAdd()
    {
      if (dataViewMode == DataViewEnum.GroupBy && groupedColumns.Count > 0)
        throw new InvalidOperationException(Strings.NotAllowedAddRowsWhenColumnsGrouped);
    }
    public override int AddRow(string data)
    {
      ThrowIfGroupedForAdd();
      return base.AddRow(data);
    }
    public override int AddRow(string data, char separator)
    {
      ThrowIfGroupedForAdd();
      return base.AddRow(data, separator);
    }
    public override int AddRows(int count)
    {
      ThrowIfGroupedForAdd();
      return base.AddRows(count);
    }

		/// <summary>
		/// Temporary suspension of data binding notifications from the datasource
		/// </summary>
		[C1Description("GaldaTia.SuspendBinding", "Temporary suspension of data binding notifications from the datasource")]
		public void SuspendBinding()
		{
			if(boundRowSource == null) return;
			// When nothing is bound this does nothing, and the flag is not set. Otherwise
			// list-change handling stays suppressed until ResumeBinding clears the flag.
			suppressListChanged = true;
			boundRowSource.SuspendBinding();
		}
    /// <summary>
    /// Resumes data binding notification from the datasource
    /// </summary>
		[C1Description("GaldaTia.ResumeBinding", "Resumes data binding notification from the datasource")]
		public void ResumeBinding()
		{
			// Any exception from resuming or rebuilding is swallowed, so the caller sees no error.
			// The finally block still clears suppressListChanged, even when nothing was bound.
			try
			{
				if(boundRowSource != null)
				{
					boundRowSource.ResumeBinding();
					// The cached list data is dropped before RebuildRows, so rows are built from
					// the list as it stands after the suspension.
					ClearBindingListCache();
					RebuildRows(true);
				}
			}
			catch
			{
				return;
			}
			finally
			{
				suppressListChanged = false;
			}
		}

		/// <summary>
		/// Adds a cell condition to the grid
		/// </summary>
		/// <seealso cref="AddRegexCellStyle"/>
		[C1Description("GaldaTia.AddCellStyle", "Adds a cell condition to the grid")]
		public void AddCellStyle(CellStyleFlag condition, Style style)
		{
			m_styleNormal.AddCellCondition(condition, style);
			Invalidate();
		}


		/// <summary>
		/// Adds a regular expression cell condition to the grid
		/// </summary>
		/// <seealso cref="AddCellStyle"/>
		/// <seealso cref="ClearCellStyle"/>
		/// <seealso cref="ClearRegexCellStyle(CellStyleFlag)"/>
		[C1Description("GaldaTia.AddRegexCellStyle", "Adds a regular expression cell condition to the grid")]
		public void AddRegexCellStyle(CellStyleFlag condition, Style style, string regex)
		{
			m_styleNormal.AddTextCondition(condition, regex, style);
			Invalidate();
		}

		/// <summary>
		/// Returns the row index of the DataSource for a display row
		/// </summary>
		[C1Description("GaldaTia.RowBookmark", "Returns the row index of the DataSource for a display row")]
		public int RowBookmark(int row)
		{
			// In GroupBy the display rows include group header rows, which have no data-source
			// row. They return -1, and so does an index that makes the lookup throw. In other
			// views the display row is returned unchanged, with no range check.
			if(DataView == DataViewEnum.GroupBy)
			{
				try
				{
					ViewRow rowView = viewManager.ActiveView.Rows2[row];
					if(rowView is GroupRow) return -1;
					return rowView.Index;
				}
				catch
				{
					return -1;
				}
			}
			else return row;
		}


		/// <summary>
		/// Removes a cell condition from the grid
		/// </summary>
		/// <seealso cref="ClearRegexCellStyle(CellStyleFlag)"/>
		[C1Description("GaldaTia.ClearCellStyle", "Removes a cell condition from the grid")]
		public void ClearCellStyle(CellStyleFlag condition)
		{
			m_styleNormal.RemoveCellCondition(condition);
			Invalidate();
		}
		/// <summary>
		/// Removes a regular expression cell condition from the grid
		/// </summary>
		/// <seealso cref="ClearCellStyle"/>
		[C1Description("GaldaTia.ClearRegexCellStyle", "Removes a regular expression cell condition from the grid")]
		public void ClearRegexCellStyle(CellStyleFlag condition)
		{
			m_styleNormal.RemoveTextCondition(condition, "");
			Invalidate();
		}
		/// <summary>
		/// Removes a regular expression cell condition from the grid
		/// </summary>
		/// <seealso cref="ClearCellStyle"/>
		[C1Description("GaldaTia.ClearRegexCellStyle", "Removes a regular expression cell condition from the grid")]
		public void ClearRegexCellStyle(CellStyleFlag condition, string regex)
		{
			m_styleNormal.RemoveTextCondition(condition, regex);
			Invalidate();
		}
		/// <summary>
		/// Clears the current column/field layout
		/// </summary>
		[C1Description("GaldaTia.ClearFields", "Clears the current column/field layout")]
		public void ClearFields()
		{
			ClearAllColumns();
		}

		/// <summary>
		/// Identifies the index of the DisplayColumn under an X coordinate
		/// </summary>
		/// <returns>Zero-based index of the DisplayColumn under the X coordinate</returns>
		[C1Description("GaldaTia.ColContaining", "Identifies the index of the DisplayColumn under an X coordinate")]
		public int ColContaining(int x)
		{
			// The vertical probe position skips the group-by area and the caption so it falls
			// inside the splits. For example, a 30-pixel group area and a 20-pixel caption give an
			// offset of 50.
			int offset = 0;
			
			if(GroupByAreaVisible)
				offset += GroupByRectangle.Height;
			if(!string.IsNullOrEmpty(Caption))
				offset += CaptionHeight;

			Point p;
			// Form and Inverted views lay columns out along the other axis. There, x becomes the Y
			// coordinate and the offset becomes X.
			if(dataViewMode == DataViewEnum.Inverted || dataViewMode == DataViewEnum.Form)
				p = new Point(offset, x);
			else
				p = new Point(x, offset);
				
			int col = -1;
			int split = SplitContaining(p.X, p.Y);
			
			if(split >= 0)
			{
				// HitTestColumn fills col. When no split contains the probe point, -1 is returned.
				Splits[split].HitTestColumn(p, out col);
				return col;
			}
			return col;
		}
		/// <summary>
		/// Identifies the index of the DisplayColumn under a point
		/// </summary>
		/// <returns>Zero-based index of the DisplayColumn under the Point</returns>
		[C1Description("GaldaTia.ColContaining2", "Identifies the index of the DisplayColumn under a point")]
		public int ColContaining(Point p)
		{
			int col = -1;
			int split = SplitContaining(p.X, p.Y);
			
			if(split >= 0)
			{
				Splits[split].HitTestColumn(p, out col);
				return col;
			}
			return col;
		}

		/// <summary>
		/// Identifies the ordinal position of the visible row under a Y coordinate
		/// </summary>
		/// <param name="y">The given Y coordinate.</param>
		/// <returns>Zero-based index of the visible row under the Y coordinate, or - 1 if no row is 
		/// displayed at the specified location</returns>
		[C1Description("GaldaTia.RowContaining", "Identifies the ordinal position of the visible row under a Y coordinate")]
		public int RowContaining(int y)
		{
			int r = -1;
			Point p;
			// Same axis swap as in ColContaining, with 0 on the other axis. The first split that
			// reports a row wins. With no splits the result is -1.
			if(dataViewMode == DataViewEnum.Inverted || dataViewMode == DataViewEnum.Form)
				p = new Point( y, 0 ); 
			else
				p = new Point( 0, y);
			// r is assigned by every TryGetRowAtPoint call, so when no split reports a hit, the
			// value comes from the last split tried.
			foreach(BaseGrid.View split in Splits)
			{
				if(split.TryGetRowAtPoint(p, out r)) 
					break;
			}
			return r;
		}

		/// <summary>
		/// Returns the Y position of a row's top border
		/// </summary>
		/// <param name="row">The row of which to return the top border position.</param>
		[C1Description("GaldaTia.RowTop", "Returns the Y position of a row's top border")]
		public int RowTop(int row)
		{
			return viewManager.ActiveView.GetRowTop(row);
		}
		/// <summary>
		/// Scrolls the grid data area by the specified number of rows and columns
		/// </summary>
		/// <param name="cols">The number of columns by which to scroll</param>
		/// <param name="rows">The number of rows by which to scroll</param>
		[C1Description("GaldaTia.ScrollGrid", "Scrolls the grid data area by the specified number of rows and columns")]
		public void ScrollGrid(int cols, int rows)
		{
			ScrollColumns(cols, rows);
		}
		/// <summary>
		/// Selects the specified rows and columns
		/// </summary>
		/// <param name="row">The first row to select</param>
		/// <param name="col">The first column to select</param>
		/// <param name="rowCount">The number of rows to select</param>
		/// <param name="colCount">The number of columns to select</param>
		/// <param name="show">Whether the selection should be shown</param>
		public void Select(int row, int col, int rowCount, int colCount, bool show)
		{
			// Existing row and column selections are dropped, and the active cell goes to (0,0)
			// before moving to the target cell.
			SelectedCols.Clear();
			SelectedRows.Clear();
			SetActiveCell(0, 0);
			SetActiveCell(row, col);

			viewManager.ActiveView.ApplyToCellRange(row, col, rowCount, colCount);

			// ScrollGrid takes columns first and then rows, which matches passing col and then
			// row.
			if(show)
				ScrollGrid(col, row);
		}

		/// <summary>
		/// Holds the current column/field layout
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Obsolete("Please use SetDataBinding() or Rebind(bool) instead."), C1Description("GaldaTia.HoldFields", "Holds the current column/field layout")]
		public void HoldFields()
		{
			layoutDirty = true;
		}

		/// <summary>
		/// Returns the type of grid element under the specified Point
		/// </summary>
		/// <param name="p">The Point at which to determine the element type</param>
		[C1Description("GaldaTia.PointAt", "Returns the type of grid element under the specified Point")]
		public PointAtEnum PointAt(Point p)
		{
			return this.PointAt(p.X, p.Y);
		}
		/// <summary>
		/// Returns the type of grid element under the specified (X,Y) coordinate
		/// </summary>
		/// <param name="x">The X-coordinate</param>
		/// <param name="y">The Y-coordinate</param>
		[C1Description("GaldaTia.PointAt2", "Returns the type of grid element under the specified (X,Y) coordinate")]
		public PointAtEnum PointAt(int x, int y)
		{
			// Checked in this order: the caption band (only when a caption is set, height
			// captionHeightPx), then the splits, then the group-by area. The group area is tested
			// only for points outside every split.
			if(this.ClientRectangle.Contains(x, y))
			{
				if(caption.Length > 0)
				{
					Rectangle rectCaption = this.ClientRectangle;
          rectCaption.Height = captionHeightPx;
					if(rectCaption.Contains(x, y)) return PointAtEnum.AtCaption;
				}

				int split = SplitContaining(x, y);

				if(split >= 0)
				{
					return Splits[split].HitTest(x, y);
				}
				else
				{
					Point p = new Point(x, y);
					if(IsInGroupArea(p))
					{
						if(GetColumnIndexAt(p) > -1) return PointAtEnum.AtGroupHeader;
						else return PointAtEnum.AtGroupArea;
					}
				}
			}

			// This runs even for points outside the client area. While a split drag is in
			// progress, AtSplitSizeBox is returned wherever the point is.
			if( (dragMode == ModeKind.ColumnSplit) 
				|| (dragMode == ModeKind.RowSplit) 
				|| IsOnColumnSplit(x, y) || IsOnRowSplit(x, y) ) return PointAtEnum.AtSplitSizeBox;
			return PointAtEnum.NotInGrid;
		}
    /// <summary>
    /// Reinitializes grid with data from its data source
    /// </summary>
		[C1Description("GaldaTia.Rebind", "Reinitializes grid with data from its data source")]
    public void Rebind(bool holdFields)
    {
      RebuildColumnLayout(holdFields);
      // The pending-row-change flag is cleared after the column layout is rebuilt.
      RowChangePending = false;
    }
		[Obsolete("Use Rebind(boolean holdFields)"), C1Description("GaldaTia.Rebind", "Reinitializes grid with data from its data source")]
		public void Rebind()
		{
      RefreshColumnLayout();
      RowChangePending = false;
		}

		/// <summary>
		/// Identifies the index of the grid split under an (X,Y) coordinate
		/// </summary>
		/// <returns>Zero-based index of the grid split</returns>
		[C1Description("GaldaTia.SplitContaining", "Identifies the index of the grid split under an (X,Y) coordinate")]
		public int SplitContaining(int x, int y)
		{
			// Splits are tested in collection order, and the first whose ClientRect contains the
			// point wins. If none does, -1 is returned.
			for(int i=0; i < Splits.Count; i++)
			{
				if(Splits[i].ClientRect.Contains(x, y)) return i;
			}
			return -1;
		}


		/// <summary>
		/// Updates any changes on the current row to the data source
		/// </summary>
		[C1Description("GaldaTia.UpdateData", "Updates any changes on the current row to the data source")]
		public virtual void UpdateData()
		{
			// isDeleting is held true for the duration of the commit and cleared afterwards.
			isDeleting = true;
			CommitCurrentEdit(true);
			isDeleting = false;
		}

		/// <summary>
		/// Moves to the row specified by the given row and offset
		/// </summary>
		[C1Description("GaldaTia.MoveRelative", "Moves to the row specified by the given row and offset")]
		public virtual void MoveRelative(int offset)
		{
			// The offset is applied to the current Position, so this needs a bound row source. For
			// example, Position 4 with offset -2 moves to row 2.
			int row = boundRowSource.Position + offset;
			MoveToRowAndCommit(row);
		}
		/// <summary>
		/// Moves to the row specified by the given row and offset
		/// </summary>
		/// <param name="offset">The offset from the row specified</param>
		/// <param name="row">The bookmark of the row to start from</param>
		[C1Description("GaldaTia.MoveRelative", "Moves to the row specified by the given row and offset")]
		public virtual void MoveRelative(int offset, int row)
		{
			// The offset is applied to the given row, not to the current position. Row 10 with
			// offset 3 moves to row 13.
			int newRow = row + offset;
			MoveToRowAndCommit(newRow);
		}

		/// <summary>
		/// Moves to the last row of the data source
		/// </summary>
		[C1Description("GaldaTia.MoveLast", "Moves to the last row of the data source")]
		public virtual void MoveLast()
		{
			// For an empty source, Count - 1 is -1.
			if(boundRowSource != null)
				boundRowSource.Position = boundRowSource.Count - 1;
		}

		/// <summary>
		/// Moves to the first row of the data source
		/// </summary>
		[C1Description("GaldaTia.MoveFirst", "Moves to the first row of the data source")]
		public virtual void MoveFirst()
		{
			if(boundRowSource != null)
				boundRowSource.Position = 0;
		}

		/// <summary>
		/// Moves to the next row of the data source
		/// </summary>
		[C1Description("GaldaTia.MoveNext", "Moves to the next row of the data source")]
		public virtual void MoveNext()
		{
			// No clamping happens here. Moving past either end is left to the row source.
			if(boundRowSource != null)
				boundRowSource.Position = boundRowSource.Position + 1;
		}

		/// <summary>
		/// Moves to the previous row of the data source
		/// </summary>
		[C1Description("GaldaTia.MovePrevious", "Moves to the previous row of the data source")]
		public virtual void MovePrevious()
		{
			if(boundRowSource != null)
				boundRowSource.Position = boundRowSource.Position - 1;
		}

		/// <summary>
		/// Deletes the current row and moves to the next row of the data source
		/// </summary>
		[C1Description("GaldaTia.Delete", "Deletes the current row and moves to the next row of the data source")]
		public virtual void Delete()
		{
			// isDeleting is true only while the current row is removed. With nothing bound, only
			// the flag toggles.
			isDeleting = true;
			if(boundRowSource != null)
				boundRowSource.RemoveItemAt(boundRowSource.Position);
			isDeleting = false;
		}

		/// <summary>
		/// Loads a saved layout from the given file
		/// </summary>
		[C1Description("GaldaTia.LoadLayout", "Loads a saved layout from the given file")]
		public void LoadLayout(string filename) 
		{
			// Only a non-empty name is accepted. A null name throws on Length before any file is
			// touched.
			if(filename.Length <= 0)
				throw new System.Exception(Strings.InvalidFileName);

			// FileMode.Open requires the file to exist already.
			FileStream stream = new FileStream(filename, FileMode.Open);
			LoadLayout(stream);
			stream.Close();
		}

		/// <summary>
		/// Loads a saved layout from the given stream
		/// </summary>
		[C1Description("GaldaTia.LoadLayout2", "Loads a saved layout from the given stream")]
		public void LoadLayout(Stream stream)
		{
			// The flags are set and images cleared before deserializing. Footers end up off and
			// headers on unless the layout file sets them otherwise. isLoadingProps stays true
			// only while the file is being read.
			isLoadingProps = true;
			_saving = false;
			imageCollection.Clear();
			columnFooters = false;
			columnHeaders = true;

			Serializer ser = new Serializer();
			XmlTextReader xr = new XmlTextReader(stream);
			// With no resolver, references to external entities or DTDs in the layout file are not
			// fetched.
			xr.XmlResolver = null;
			xr.WhitespaceHandling = WhitespaceHandling.None;
			xr.MoveToContent();
			ser.Deserialize(xr, this, typeof(GaldaTia), null);

			isLoadingProps = false;
			ApplyStyles();
			_saving = true;

			// Sort directions are read before BuildRelations and put back afterwards, matched by
			// DataField rather than by index, so a column whose position changes still gets its
			// direction back. If two columns share a DataField, both get the direction of the
			// first one captured.
			var ssd = Columns.Cast<C1DataColumn>().Where(x => x.SortDirection != SortDirEnum.None).Select(x => new { x.DataField, x.SortDirection }).ToList();
			BuildRelations(0, null, null);
			for(int i = 0; i < Columns.Count; i++)
			{				
				var found = ssd.FirstOrDefault(x => x.DataField == Columns[i].DataField);
				if (found != null)
				{
					Columns[i].SortDirection = found.SortDirection;
					SortByColumn(Columns[i]);
				}
			}

			// After the sorts are applied: column levels, then rows from the list, then layout.
			// previousClientArea is set just before UpdateLayout. Group state is refreshed only in
			// GroupBy with at least one grouped column.
			base.UpdateColumnLevels();
			RefreshRowsFromList();
			previousClientArea = layoutArea;
			base.UpdateLayout();
			if(dataViewMode == DataViewEnum.GroupBy && groupedColumns.Count > 0)
				RefreshViewState();
		}
		/// <summary>
		/// Saves the grids layout to the given file
		/// </summary>
		[C1Description("GaldaTia.SaveLayout", "Saves the grids layout to the given file")]
		public void SaveLayout(string filename)
		{
			SaveLayout(filename, false);
		}

		/// <summary>
		/// Saves the grids layout to the given stream
		/// </summary>
		[C1Description("GaldaTia.SaveLayout2", "Saves the grids layout to the given stream")]
		public void SaveLayout(Stream stream)
		{
			SaveLayout(stream, false);
		}

		/// <summary>
		/// Saves the grids layout to the given file
		/// </summary>
		[C1Description("GaldaTia.SaveLayout", "Saves the grids layout to the given file")]
		public void SaveLayout(string filename, bool withDefaultValues)
		{
			if(filename.Length <= 0)
				throw new System.Exception(Strings.InvalidFileName);

			// FileMode.Create overwrites an existing file with the same name.
			FileStream stream = new FileStream(filename, FileMode.Create);
			SaveLayout(stream, withDefaultValues);
			stream.Close();
		}

		/// <summary>
		/// Saves the grids layout to the given stream
		/// </summary>
		[C1Description("GaldaTia.SaveLayout2", "Saves the grids layout to the given stream")]
		public void SaveLayout(Stream stream, bool withDefaultValues)
		{
			// hideDataSource is true only while serializing. Only properties marked with
			// LayoutAttribute are written. saveImages runs first so the images are part of the
			// written layout.
			hideDataSource = true;
			Serializer ser = new Serializer();
			ser.Formatting = Formatting.Indented;
			ser.SerializeDefaultValues = withDefaultValues;

			XmlTextWriter xtw = null;

			saveImages();

			// Serialize hands back the writer through xtw, and it is flushed here. The stream
			// itself is left open and belongs to the caller.
			ser.Serialize(stream, this, null, null, out xtw, new Attribute[] { new Design.LayoutAttribute() });
			xtw.Flush();
			hideDataSource = false;
		}
		/// <summary>
		/// Returns the grid row and column located under an (x,y) coordinate
		/// </summary>
		/// <param name="x">The x-coordinate at which to query the grid</param>
		/// <param name="y">The y-coordinate at which to query the grid</param>
		/// <param name="row">The zero-based index of the row at the y-coordinate</param>
		/// <param name="col">The zero-based index of the column at the x-coordinate</param>
		/// <returns>True if no errors, otherwise false.</returns>

		[C1Description("GaldaTia.CellContaining", "Returns the grid row and column located under an (x,y) coordinate")]
		public bool CellContaining(int x, int y, out int row, out int col)
		{
			// Both outputs start at -1. The result is true only when a row and a column are both
			// hit. When a row is hit but no column, row can still hold the value found.
			row = -1; col = -1;
			int split = SplitContaining(x, y);
			if(split != -1) 
			{
				BaseGrid.View s = Splits[split];
				Point p = new Point(x, y);
				if(s.TryGetRowAtPoint(p, out row) && s.HitTestColumn(p, out col)) return true;
			}
			return false;
		}

		/// <summary>
		/// Repaints the current row
		/// </summary>
		[C1Description("GaldaTia.RefreshRow", "Repaints the current row")]
		public void RefreshRow()
		{
			// The current row is taken from the normal split, not from whichever split holds
			// focus.
			int row = viewManager.ActiveView.CurrentRow;
			viewManager.ScrollRowToTop(row);
		}
		/// <summary>
		/// Repaints the specified row
		/// </summary>
		[C1Description("GaldaTia.RefreshRow2", "Repaints the specified row")]
		public void RefreshRow(int row)
		{
			viewManager.ScrollRowToTop(row);
		}
		/// <summary>
		/// Repaints the current column
		/// </summary>
		[C1Description("GaldaTia.RefreshCol", "Repaints the current column")]
		public void RefreshCol()
		{
			C1DataColumn dataCol = viewManager.ActiveView.DisplayColumns2[Col].m_dataCol;
			viewManager.ActiveView.RemoveColumn(dataCol);
		}

		/// <summary>
		/// Repaints the specified column
		/// </summary>
		[C1Description("GaldaTia.RefreshCol2", "Repaints the specified column")]
		public void RefreshCol(int col)
		{
			viewManager.RefreshColumn(columnCollection[Col]);
		}
		/// <summary>
		/// Refetches the current row data from the data source
		/// </summary>
		[C1Description("GaldaTia.RefetchRow", "Refetches the current row data from the data source")]
		public void RefetchRow()
		{
			RefreshRow();
		}

		/// <summary>
		/// Refetches the specified row data from the data source
		/// </summary>
		[C1Description("GaldaTia.RefetchRow2", "Refetches the specified row data from the data source")]
		public void RefetchRow(int row)
		{
			RefreshRow(row);
		}

		/// <summary>
		/// Expands the given row in GroupBy DataView
		/// </summary>
		/// <param name="row">The row index</param>
		[C1Description("GaldaTia.ExpandGroupRow", "Expands the given row in GroupBy DataView")]
		public void ExpandGroupRow(int row)
		{
			// Outside GroupBy view this does nothing. Sub-rows are not expanded.
			if(DataView == DataViewEnum.GroupBy)
				viewManager.ExpandGroupRowAll(row, false);
		}
    public void ExpandGroupRow(int row, bool expandSubRows)
    {
      if (DataView == DataViewEnum.GroupBy)
        viewManager.ExpandGroupRowAll(row, expandSubRows);
		}
		/// <summary>
		/// Collapses the given row in GroupBy DataView
		/// </summary>
		/// <param name="row">The row index</param>
		[C1Description("GaldaTia.CollapseGroupRow", "Collapses the given row in GroupBy DataView")]
		public void CollapseGroupRow(int row)
		{
			if(DataView == DataViewEnum.GroupBy)
				viewManager.CollapseGroupRowAll(row);
		}

		/// <summary>
		/// Returns the band number given a column index
		/// </summary>
		[C1Description("GaldaTia.GetBand", "Returns the band number given a column index")]
		public int GetBand(int columnIndex)
		{
			// Views other than Hierarchical always report band 0.
			if(DataView == DataViewEnum.Hierarchical) return ((HierarchicalView)viewManager.ActiveView).GetBandLevel(columnIndex);
			return 0;
		}

		/// <summary>
		/// Returns the underlying row object for the given band and row. 
		/// </summary>
		[C1Description("GaldaTia.GetBandRow", "Returns the underlying row object for the given band and row.")]
		public object GetBandRow(int band, int row)
		{
			// Outside the Hierarchical view the band is ignored and the row indexer is used.
			if(DataView != DataViewEnum.Hierarchical) return this[row];
			else
			{
				HierarchicalView.HierarchyRow hRow = viewManager.ActiveView.Rows2[row] as HierarchicalView.HierarchyRow;
				// LevelValues[0] indexes the top-level row. For band > 0 the child list is
				// resolved along the row's path. If that list is null or empty, the band-0 row is
				// returned instead.
				object ret = boundRowSource.List[hRow.LevelValues[0]];
				if(ret != null)
				{
					if(band == 0) return ret;
					else
					{
						IBindingList ibl = GetBindingListForPath(hRow.LevelValues, band);
						if(ibl != null && ibl.Count > 0) 
							ret = ibl[hRow.LevelValues[band]];
					}
				}
				return ret;
			}
		}

		/// <summary>
		/// Returns true if the given band is in the expanded state
		/// </summary>
		[C1Description("GaldaTia.RowExpanded", "Returns true if the given band is in the expanded state")]
		public bool RowExpanded(int band)
		{
			return DataView == DataViewEnum.Hierarchical && ((HierarchicalView)viewManager.ActiveView).IsLevelExpanded(band);
		}

		/// <summary>
		/// Collapses the given band for all splits that shares common VerticalScrollGroup with current split.
		/// </summary>
		[C1Description("GaldaTia.CollapseBand", "Collapses the given band for all splits that shares common VerticalScrollGroup with current split.")]
		public bool CollapseBand(int band)
		{
			return DataView == DataViewEnum.Hierarchical && ((HierarchicalView)viewManager.ActiveView).ExpandLevel(band);
		}

		/// <summary>
		/// Expands the given band 
		/// </summary>
		[C1Description("GaldaTia.ExpandBand", "Expands the given band")]
		public bool ExpandBand(int band)
		{
			return DataView == DataViewEnum.Hierarchical && ((HierarchicalView)viewManager.ActiveView).CollapseLevel(band);
		}

		/// <summary>
		/// Closes the Child Grid
		/// </summary>
		[C1Description("GaldaTia.CollapseChild", "Closes the Child Grid")]
		public void CollapseChild()
		{
			(viewManager.ActiveView as Split).AllowsEdit();
		}

		/// <summary>
		/// Displays the Child Grid
		/// </summary>
		[C1Description("GaldaTia.ExpandChild", "Displays the Child Grid")]
		public void ExpandChild()
		{
			(viewManager.ActiveView as Split).ShowChildGrid();
		}

		/// <summary>
		/// Exports the grid to an HTML file
		/// </summary>
		[C1Description("GaldaTia.ExportToHTML", "Exports the grid to an HTML file")]
		public void ExportToHTML(string filename)
		{
			// The progress form and options dialog are turned off for the export and then set back
			// to the caller's values. The same pattern is used for PDF and RTF.
			bool committedShowProgressForm = PrintInfo.ShowProgressForm;
			PrintInfo.ShowProgressForm = false;
			bool committedShowOptions = PrintInfo.ShowOptionsDialog;
			PrintInfo.ShowOptionsDialog = false;
			PrintInfo.ExportHtml(filename);
			PrintInfo.ShowProgressForm = committedShowProgressForm;
			PrintInfo.ShowOptionsDialog = committedShowOptions;			
		}

		/// <summary>
		/// Exports the grid to a PDF file
		/// </summary>
		[C1Description("GaldaTia.ExportToPDF", "Exports the grid to a PDF file")]
		public void ExportToPDF(string filename)
		{
			bool committedShowProgressForm = PrintInfo.ShowProgressForm;
			PrintInfo.ShowProgressForm = false;
			bool committedShowOptions = PrintInfo.ShowOptionsDialog;
			PrintInfo.ShowOptionsDialog = false;
			PrintInfo.ExportPdf(filename);
			PrintInfo.ShowProgressForm = committedShowProgressForm;
			PrintInfo.ShowOptionsDialog = committedShowOptions;			
		}

		/// <summary>
		/// Exports the grid to a RTF file
		/// </summary>
		[C1Description("GaldaTia.ExportToRTF", "Exports the grid to a RTF file")]
		public void ExportToRTF(string filename)
		{
			bool committedShowProgressForm = PrintInfo.ShowProgressForm;
			PrintInfo.ShowProgressForm = false;
			bool committedShowOptions = PrintInfo.ShowOptionsDialog;
			PrintInfo.ShowOptionsDialog = false;
			PrintInfo.ExportRtf(filename);
			PrintInfo.ShowProgressForm = committedShowProgressForm;
			PrintInfo.ShowOptionsDialog = committedShowOptions;			
		}

		/// <summary>
		/// Exports the specified rows to a delimited text file, each value between prefix and
		/// suffix, optionally with a line of column captions first.
		/// </summary>
		[C1Description("GaldaTia.ExportToDelimitedFile", "Exports the specified rows from the grid to the specified file as delimited text.")]
		public void ExportToDelimitedFile(string outPath, RowSelectorEnum selector, string delim = " ", string prefix = "", string suffix = "", bool headers = false, System.Text.Encoding encoding = null)
		{
			GridExporter exporter = encoding == null ? new GridExporter(outPath) : new GridExporter(outPath, encoding);
			if (!exporter.OpenForExport())
			{
				throw new System.Exception(Strings.FilePathCanNotBeFound);
			}
			exporter.ExportGrid(this, selector, delim, prefix, suffix, headers);
		}

		#endregion
	}
}
