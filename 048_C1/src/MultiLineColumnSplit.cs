using System.Drawing;
using C1.Win.CybeLor;
using C1.Win.CybeLor.ListBase;
using C1.Win.CybeLor.Util;

#pragma warning disable 1591

/// <summary>
/// This class implement behavior of the flat view.
/// </summary>
internal class MultiLineColumnSplit : Split
{

	//======================================================================
	// Flag - if true then the column layout is being recalculated
	private bool _recalculateViewInfo = false;

	//======================================================================
	// Last resizing column
	//
	private int _lastSizedColumn = -1;


	//======================================================================
	//======================================================================
	// Constructors
	//
	/// <summary>
	/// Creates instance of FlatView.
	/// </summary>
	internal MultiLineColumnSplit()
	{
	}

	/// <summary>
	/// Creates instance of FlatView.
	/// </summary>
	/// <param name="frame">Frame which use FlatView.</param>
	internal MultiLineColumnSplit( CybeLorBase frame ) : base(frame)
	{
	}

	/// <summary>
	/// Creates instance of FlatView.
	/// </summary>
	/// <param name="frame">Frame which use FlatView.</param>
	internal MultiLineColumnSplit( CybeLor frame ) : base(frame)
	{
	}

	/// <summary>
	/// Creates instance of FlatView.
	/// </summary>
	/// <param name="view">View which use FlatView.</param>
	internal MultiLineColumnSplit( View view ) : base(view)
	{
	}
	//
	//======================================================================


	//======================================================================
	//======================================================================
	// Methods implementation
	//

	internal override void RebuildColumns(C1DataColumnCollection dataColumns)
	{
		// Clearing the line count before the base rebuild means layout that runs during the
		// rebuild sees zero lines, until CalcSubLine counts them again.
		SubLineCount = 0;
		base.RebuildColumns(dataColumns);
	}

	//
	//======================================================================

	//======================================================================
	//======================================================================
	// Functions overrides
	//

	/// <summary>
	/// Compute area for Column Headers.
	/// </summary>
	protected override void computeColHeaderArea()
	{
		// The header takes its space from the top of the data area, so the data area shrinks by
		// one header height for each line.
		HeaderArea = DataArea; 
		if (ColumnHeaders)
		{
			HeaderArea.Height = HeaderHeight * SubLineCount;
			DataArea.Y	  += HeaderHeight * SubLineCount;
			DataArea.Height -= HeaderHeight * SubLineCount;
		}

		if (FilterBarOn)
		{
			FilterBarBounds = DataArea;
			// The filter bar has one row height for each line plus 4 pixels; with 3 lines at 20
			// pixels it is 64 pixels tall.
			FilterBarBounds.Height = DefaultRowHeight * SubLineCount + 4;
			DataArea.Y += FilterBarBounds.Height;
			DataArea.Height -= FilterBarBounds.Height;
		}
	}
	/// <summary>
	/// Calculates the area rectangle for displaying column footers.
	/// </summary>
	protected override void computeColFooterArea()
	{
		FooterArea = DataArea;				
		if (ShowColumnFooters)
		{
			FooterArea.Height = FooterHeight * SubLineCount;
			// Footers sit at the bottom of the data area. This runs after the header and filter
			// space has been taken, so the bottom is still the client bottom.
			FooterArea.Y	  = DataArea.Bottom - FooterHeight * SubLineCount;
			DataArea.Height -= FooterArea.Height;
		}
	}

	/// <summary>
	/// Returns a value indicating whether the view has no sublevels.
	/// </summary>
	internal virtual bool ClipCursorToRows()
	{
		return ( SubLineCount == 0 );
	}

	/// <summary> 
	/// Calculate sublevels (in each element of the display columns)
	/// Number of sublevels is set to SubLineCount.
	/// </summary>
	private void CalcSubLine()
	{
		// Renumbers the line indexes so they run 0, 1, 2 with no gaps, in display order. Stored
		// indexes 0,0,5,5,2 become 0,0,1,1,2, and the count becomes 3.
		int x = -1;
		int prev = -1;
		for(int i=0; i<DisplayColumns2.Count; i++)
		{
			C1DisplayColumn dc = DisplayColumns2[i];
			// A line index only counts as new when it differs from the previous column's index. If
			// the same index shows up again later, it still becomes a separate line.
			if (dc.subLineIndex != prev)
			{
				prev = dc.subLineIndex;
				x++;
			}
			dc.subLineIndex = x;
		}
		// With no display columns x stays -1, so the count becomes 0.
		SubLineCount = (x+1);
	}

	/// <summary>
	/// Returns width of specified sublevel 
	/// This function is needed to compute colum's stering area.
	/// </summary>
	private int GetSubLineWidth( int subLevel )
	{
		int i, x = 0;

		for( i=0; i<ColumnCount; i++)
		{
			C1DisplayColumn dc = DisplayColumns2[i];
			if (dc.Visible && dc.SubLine == subLevel)
			{
				// A line's width includes each column's divider, so that it can be compared
				// directly with the data area width.
				x += dc.Width + dc.ColumnDivider.Thickness;
			}
		}
		return x;
	}

	/// <summary>
	/// Scales the widths of the columns of a sublevel and fits the sublevel into the data area.
	/// </summary>
	/// <param name="subLevel">Sublevel number.</param>
	/// <param name="scale">Scale factor for width.</param>
	/// <param name="ignorePos">Columns up to this position are not scaled.</param>
	private void UpdateCenterWidth( int subLevel, float scale, int ignorePos )
	{
		int i;
		// Change width of all columns (proportionally)
		for( i=0; i<ColumnCount; i++)
		{
			// Columns at or before ignorePos keep their width. Passing -1 scales every column on
			// the line.
			if(i>ignorePos)
			{
				C1DisplayColumn dc = DisplayColumns2[i];
				if (dc.Visible && dc.SubLine == subLevel)
					dc.SetWidth((int) (scale*dc.Width + 0.5));
			}
		}

		if(ColumnCount>0)
		{
			int wc = GetSubLineWidth( subLevel );

			// Rounding can leave the line a few pixels off. The rightmost visible column on the
			// line takes up the difference, so every line ends exactly at the data area edge.
			if(wc != DataArea.Width )
			{
				int remroo = wc - DataArea.Width;				
				C1DisplayColumn dc = DisplayColumns2[ GetRightMostColumn( subLevel) ];

				if( dc == null)
				{
					return;
				}
				int newW = dc.Width - remroo;

				// If that column is too narrow to absorb the overflow, it is clamped to 0, and the
				// line may still be wider than the data area.
				if( newW < 0 )
					newW = 0;
				dc.SetWidth( newW );
			}
		}
	}


	/// <summary>
	/// Updates the columns width proportionally
	/// </summary>
	private void resizeColumns()
	{
		for(int n=0;n<SubLineCount;n++)
		{
			int wc = GetSubLineWidth( n );
			if(wc != DataArea.Width && wc != 0)
			{
				// The scale is the data area width over the line width. A 400-pixel data area and
				// a 500-pixel line give 0.8.
				UpdateCenterWidth( n , (float) DataArea.Width / (float) wc, -1);
			}
		}
	}

	/// <summary>
	/// Returns the position of the last visible column of a sublevel.
	/// </summary>
	private int GetRightMostColumn( int subLevel )
	{
		// If no visible column is on this line, the result falls back to the last visible column
		// overall.
		int rightmost =	GetPrevVisibleColumn(ColumnCount - 1);
		for(int i=0; i<ColumnCount; i++)
		{
			C1DisplayColumn dc = DisplayColumns2[i];
			if (dc.Visible && dc.SubLine == subLevel)
			{
				rightmost = i;
			}
		}			
		return rightmost;
	}

	/// <summary>
	/// Returns the position of the first visible column of a sublevel.
	/// </summary>
	private int GetLeftMostColumn( int subLevel )
	{
		// If no visible column is on this line, the result falls back to the first visible column
		// overall.
		int j = GetNextVisibleColumn(0);
		for(int i=0; i<ColumnCount; i++)
		{
			C1DisplayColumn dc = DisplayColumns2[i];
			if (dc.Visible && dc.SubLine == subLevel)
			{
				return i;
			}
		}
		return j;
	}

	/// <summary> 
	/// Calculates the start position of each display cell.
	/// </summary> 
	internal void LayoutColumnPositions()
	{
		TotalColumnWidth = 0;

		for(int i=0;i<SubLineCount;i++)
		{
			int pos = getLeftStartPos();
			// Every line starts at the same left position. The total width is the widest line, not
			// the sum of all lines.
			for(int j=0; j<=GetLastVisibleColumn(); j++)
			{
				C1DisplayColumn dc = DisplayColumns2[j];
				if (dc != null)
				{
					if (dc.SubLine==i && dc.Visible)
					{
						dc.OffsetX = pos;
						pos += dc.Width + dc.ColumnDivider.Thickness;
						if (pos > TotalColumnWidth)
						{
							TotalColumnWidth = pos;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Calculates total width of the visible columns.
	/// </summary>
	internal int GetTotalColumnWidth2()
	{
		int width = 0;
		for (int j=0; j<(ColumnCount); j++)
		{
			C1DisplayColumn dc = DisplayColumns2[j];
			if (dc!=null)
			{
				if (dc.Visible)
				{
					width += dc.Width + dc.ColumnDivider.Thickness;
				}
			}
		}
		return width;
	}


	/// <summary>
	/// Recalc columns weights.
	/// </summary>
	internal override void LayoutColumns()
	{
		// No layout is done while a column resize is being applied, or when there are no columns.
		// This stops resizeColumns from undoing the user's new width.
		if (_lastSizedColumn != -1 || ColumnCount == 0)
		{
			return;
		}

		// Avoid subsequent invocation
		if (_recalculateViewInfo)
		{
			return;
		}
		_recalculateViewInfo = true;

		// Calc array of "sublevels" for each display column
		CalcSubLine();

		// Resize columns (maintain total row width)
		resizeColumns();
		
		// Calc grid cell's position of flat view across rows
		LayoutColumnPositions();

		// Recalculation is executed
		_recalculateViewInfo = false;
	}

	/// <summary>
	/// The flat view never shows a horizontal scroll bar.
	/// </summary>
	protected override bool needsHorzSB()
	{
		// Every line is stretched to the data area width, so there is never anything to scroll
		// sideways.
		return false;
	}

	/// <summary>
	/// Resizes the other columns of the sublevel after a column was resized.
	/// </summary>
	protected override void endHorizontalResizing()
	{
		// Setting this before the base call blocks LayoutColumns. Otherwise the proportional refit
		// would overwrite the new width.
		_lastSizedColumn = ResizingColumn;
		C1DisplayColumn col = DisplayColumns2[ResizingColumn];
		int wBefore = DataArea.Width - col.Width;

		base.endHorizontalResizing();

		// resize columns belonging to the same sublevel
		int wAfter = DataArea.Width - col.Width;
		// Columns to the right of the resized one share out the space it gave up or took. If the
		// column grew from 100 to 150 in a 400-pixel area, they scale by 250/300.
		UpdateCenterWidth( col.SubLine, (float)wAfter/(float)wBefore, _lastSizedColumn);

		// Avoid continued calculations for cells if columns are resized ok
		_lastSizedColumn = -1;

		RecalculateLayout();
	}


	/// <summary>
	/// Calculates new column position depending on the mouse cursor position 
	/// </summary>
	/// <param name="i">Pointed column's position in the display columns.</param>
	/// <param name="p">Mouse cursor position.</param>
	/// <returns></returns>
	protected override bool isLeftInsert( int i, Point p )
	{
		C1DisplayColumn dcDropCell = DisplayColumns2[i];
		C1DisplayColumn dcDragged  = DisplayColumns2[MoveFromColumn];
		if(dcDragged.SubLine == dcDropCell.SubLine)
		{
			return base.isLeftInsert( i,p );
		}
		// When dropping onto another line, the drop only counts as a left insert if the pointer is
		// left of the data area.
		return p.X < DataArea.Left;
	}

	/// <summary>
	/// Draws indicator for column moving.
	/// </summary>
	/// <param name="ptr">Index of the pointed element in the display columns.</param> 
	/// <param name="p">Mouse position.</param>
	protected override void drawColMoveIndicator(int ptr, Point p)
	{
		// -2 means the pointer is below the last line. The marker is drawn one line below the
		// existing lines.
		if (ptr==-2)
		{
			Point drop = new Point(ClientBounds.Left, CalcIndicatorPosY(SubLineCount + 1));
			drop = PointToScreenPoint(drop);
			if (InsertMarker==null)
			{
				ShowColumnMoveMarker(HeaderHeight/2, drop);
			}
			else
			{
				InsertMarker.MoveTo(drop);
			}
			return;
		}
		base.drawColMoveIndicator(ptr, p);
	}

	/// <summary>
	/// If a column is dropped beyond the view, it is moved to a new, empty sublevel.
	/// </summary>
	private bool _insertToNewLevelOnDrop = false;
	/// <summary>
	/// Displays insertion point in the pointed position.
	/// </summary>
	/// <param name="ptr">Index of the pointed element in the display columns.</param>
	/// <param name="p">Mouse position.</param>
	protected override void displayInsertionPoint(int ptr, Point p)
	{
		_insertToNewLevelOnDrop = false;
		if (ptr==-2)
		{
			_insertToNewLevelOnDrop = true;
			// For a drop onto a new line, the target is the last visible column, so the column is
			// appended at the end.
			MoveToColumn = GetPrevVisibleColumn(ColumnCount - 1);
			drawColMoveIndicator(ptr, p);
			return;
		}
		base.displayInsertionPoint(ptr,p);
	}

	/// <summary>
	/// Called on mouse move if column drag mode is activated.
	/// </summary>
	/// <param name="p">The position of mouse pointer.</param>
	/// <returns></returns>
	protected override bool continueMoveColumn(Point p) 
	{
		bool cont = false;
		switch(DragState)
		{
			case DragMode.ColumnMove:
				DragImage.MoveTo(PointToScreenPoint(p));
				// Pointed column index
				int ptr = pointInColWidth(p);
				// The drag image is hidden while the marker is drawn, then shown again.
				HideDragImage();
				displayInsertionPoint(ptr,p);
				DragImage.Show();
				cont = true;
				break;
			case DragMode.ColumnMovePending:
				cont = base.continueMoveColumn(p);
				break;
		}
		return cont;
	}
	
	/// <summary>
	/// Method called on mouse up event when a column is moved 
	/// </summary>
	/// <param name="p">Mouse up position</param>
	protected override void endMoveColumn(Point p)
	{
		ScrollTimer.Stop();
		ReleaseView();

		DragImage.Release(PointToScreenPoint(p));
		if (InsertMarker != null)
		{
			InsertMarker.Close();
			InsertMarker = null;
		}
		
		// Clears drag mode flag
		DragState = DragMode.None;
		
		// Cursor was changed to NO = move is not allowed
		if (CurrentCursor == System.Windows.Forms.Cursors.No) return;

		// A drop onto a new line is handled even when the source and target positions are the
		// same.
		if (_insertToNewLevelOnDrop || MoveFromColumn != MoveToColumn)
		{
			ColumnMoved = true;
			
			// New position of moved column
			ColMoveEventArgs e = new ColMoveEventArgs(MoveFromColumn,MoveToColumn);
			Host.RaiseColMove(e);

			if (!e.Cancel)
			{
				C1DisplayColumn src = DisplayColumns2[MoveFromColumn];
				C1DisplayColumn hit = DisplayColumns2[MoveToColumn];
				if(_insertToNewLevelOnDrop)
				{
					// The new index is one past the last line. CalcSubLine turns it into a new
					// last line on the next layout.
					src.subLineIndex = SubLineCount;
				}
				else
				{
					// Logic for sublevels
					if (src.SubLine != hit.SubLine)
					{
						// Computes new move to position
						if (isLeftInsert(MoveToColumn, p))
						{
							// Column should be moved to the left
							MoveToColumn--;
						}
						else
						{
							// Column should be moved to the right
							MoveToColumn++;
						}
						// Fits move to position into the visible columns interval
						MoveToColumn = System.Math.Min(GetLastVisibleColumn(), System.Math.Max(0, MoveToColumn));
					}
				
					// Set the same sublevel
					src.subLineIndex = hit.subLineIndex;
				}
				
				// Physically change position of moved column
				DisplayColumns2.RemoveAt(MoveFromColumn);
				// ColumnMoved is cleared before the insert, so that a layout refresh caused by the
				// insert runs. While ColumnMoved was set, RefreshLayoutAfterClear skipped the
				// refresh caused by the removal.
				ColumnMoved = false;
				DisplayColumns2.Insert(MoveToColumn, src);

				InvalidateHost();
			}
			ColumnMoved = false;
		}
	}

	/// <summary>
	/// Returns the top position of the indicator for the specified sublevel.
	/// </summary>
	/// <param name="subLevel">Sublevel number.</param>
	/// <returns></returns>
	private int CalcIndicatorPosY(int subLevel)
	{
		Rectangle r = GetHeaderRect(GetNextVisibleColumn(0));
		r.Offset(0, HeaderHeight * subLevel);
		return r.Y;
	}

	/// <summary>
	/// Column header / filter offset.
	/// Both column headers and column filter cells are displayed depending on the sublevel - 
	/// - the combination of SubLine property and headers height.
	/// </summary>
	internal override int GetColumnIndent(C1DisplayColumn column)
	{
		return HeaderHeight * column.SubLine;
	}

	/// <summary>
	/// Returns the column pointed while a column is dragged, or -2 below the last sublevel.
	/// </summary>
	protected override int pointInColWidth(Point p)
	{
		// Checks for column headers (or filter) row collection
		//
		for (int i=GetFirstVisibleColumn(); i<=GetLastVisibleColumn(); i++)
		{
			if(GetHeaderRect(i).Contains(p))
			{
				return i;
			}
		}

		// Not in the column headers rows

		// Remembers the sublevel
		int pointedSubLevel = DisplayColumns2[MoveFromColumn].SubLine;
		
		int subLevelTop;
		// Check for other sublevels
		for (int i=0; i<=SubLineCount; i++)
		{
			// if it's not "pointedSublevel"
			if (i != pointedSubLevel)
			{
				// topmost coordinate of sublevel
				subLevelTop = CalcIndicatorPosY(i);

				// if user points the place which belongs to one of the sublevels
				if (p.Y >= subLevelTop  &&  p.Y <= subLevelTop + HeaderHeight)
				{
					if (p.X <= DataArea.Left)
					{
						// left-most column
						return( GetLeftMostColumn(i) );
					}
					else if (p.X >= DataArea.Right)
					{
						// right-most column
						return( GetRightMostColumn(i) );
					}
				}
				// the last sublevel and point.Y out its area
				if  (p.Y >= subLevelTop && i == SubLineCount) 						
				{
					// -2 means the column should go onto a new line.
					return -2;
				}
			}
		}
		// -1 means no drop target was found.
		return -1;
	}

	/// <summary>
	/// Determine if a part of a given row is inside the grid.
	/// </summary>
	protected override bool partialRow(int row)
	{
		// The check uses the current column's cell, and that cell lies on that column's line.
		Rectangle dest = base.GetCellRect(row, CurrentColumn);
		if (dest.Bottom > DataArea.Bottom  || dest.Top < DataArea.Top)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the column whose filter cell contains the point.
	/// </summary>
	protected override bool FilterColumnAt(Point p, out int index)
	{
		index = -1;
		for (int i=GetFirstVisibleColumn(); i<=GetLastVisibleColumn(); i++)
		{
			if (getFilterRect(i).Contains(p))
			{
				index = i;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Returns the column whose cell in the given row contains the point.
	/// </summary>
	protected bool TryGetColumnAtPoint(Point p, int y, out int selC)
	{
		selC = -1;
		for (int i = GetFirstVisibleColumn(); i<=GetLastVisibleColumn(); i++) 
		{
			// A negative index means no column is visible, so nothing can be hit.
			if (i<0) break;
			if (GetCellRect(y, i).Contains(p)) 
			{
				selC = i;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Checks row and column indexes corresponding to given mouse position.
	/// </summary>
	/// <param name="p">Mouse position.</param>
	/// <param name="selR">Ref. row index.</param>
	/// <param name="selC">Ref. col index.</param>
	internal override bool HitTest(Point p, out int selR, out int selC)
	{
		selC = -1;
		return HitTestRow(p, out selR) && TryGetColumnAtPoint(p, selR, out selC);
	}
	/// <summary>
	/// Returns the rectangle of the filter cell of a column.
	/// </summary>
	protected override Rectangle getFilterRect(int column)
	{
		Rectangle resRect = GetCellRect(GetTopRow(), column);
		C1DisplayColumn dispCol = DisplayColumns2[column];
		// Each line adds one row height plus one grid line thickness. On line 2, with rows of 20
		// pixels and 1-pixel lines, the offset is 42 pixels.
		resRect.Y = FilterBarBounds.Y + DefaultRowHeight * dispCol.SubLine + dispCol.SubLine * GridLineSettings.Thickness;
		return resRect;
	}


	/// <summary> 
	/// Returns rectangle of specified cell.
	/// </summary> 
	internal override Rectangle GetCellRect(
		int row, int col)
	{
		Rectangle resRect = base.GetCellRect(row, col);
		C1DisplayColumn dispCol = DisplayColumns2[col];
		resRect.Y = resRect.Y + DefaultRowHeight * dispCol.SubLine + dispCol.SubLine * GridLineSettings.Thickness;
		// Every cell is exactly one line high, even though the row as a whole covers all the
		// lines.
		resRect.Height = DefaultRowHeight + GridLineSettings.Thickness;
		return resRect;
	}

	/// <summary>
	/// Returns the rectangle of a column header.
	/// </summary>
	internal override Rectangle GetHeaderRect(int col)
	{
		Rectangle resRect = base.GetHeaderRect(col);
		C1DisplayColumn dispCol = DisplayColumns2[col];
		resRect.Offset(0, HeaderHeight * dispCol.SubLine);
		return resRect;
	}

	protected internal override Rectangle getColumnFooterRect(int index)
	{
		bool headersOld = ShowColumnHeaders;
		// Headers are shown for a moment so that the base returns a full-height rectangle even
		// when headers are off. The setting is then put back.
		ShowColumnHeaders = true;
		Rectangle resRect = base.GetHeaderRect(index);
		ShowColumnHeaders = headersOld;
		resRect.Y = FooterArea.Top;

		C1DisplayColumn dispCol = DisplayColumns2[index];
		resRect.Offset(0, FooterHeight * dispCol.SubLine);
		return resRect;
	}

	/// <summary>
	/// Returns the record selector rectangle of a row, of the headers (-1) or of the footers.
	/// </summary>
	protected internal override Rectangle getRecordSelectorRect(int row)
	{
		// Main rectangle
		if (row >= 0)
		{
			return base.getRecordSelectorRect(row);
		}
		Rectangle r = ClientRect;

		if (TitleText.Length != 0)
		{
			r.Y += TitleHeight;			
		}
		// Headers
		if (row == -1)
		{
			// -1 stands for the header area. Any other negative row stands for the footer area.
			r.Height = HeaderHeight * SubLineCount;
		}
		else
		{
			// Footers
			r = FooterArea;
			r.Height = FooterHeight * SubLineCount;
			r.X = ClientRect.X;
		}
		r.Width = RecordSelectorWidth2;
		return r;

	}

	/// <summary>
	/// Returns the row sizing mode; any sizing applies to all rows.
	/// </summary>
	internal override RowSizingEnum GetRowSizingMode()
	{
		// Because every row holds the same stack of lines, any row sizing mode becomes all-rows
		// sizing.
		if (RowSizing != RowSizingEnum.None)
		{
			return RowSizingEnum.AllRows;
		}			
		return RowSizing;
	}

	/// <summary>
	/// Sets default row height
	/// </summary>
	internal override void SetRowHeight(int v)
	{
		if (SubLineCount == 0)
		{				
			base.SetRowHeight(v);
			return;
		}
		// Turns a whole-row height into a per-line height. A row of 66 pixels over 3 lines with
		// 1-pixel grid lines gives 66/3 - 2 = 20. This is not exactly the inverse of RowHeight,
		// which adds 3 pixels for 3 lines.
		v = v / SubLineCount - (SubLineCount-1) * GridLineSettings.Thickness;
		Host.RowHeight = v;
	}

	/// <summary>
	/// Paints the grid lines of a cell.
	/// </summary>
	protected override void drawCellLines( System.Windows.Forms.PaintEventArgs e, Rectangle r, C1DisplayColumn dc )
	{
		// Remove padding from rectangle
		r.Height--;
		r.Width--;
		// Paint horizontal lines

		if (dc.SubLine == SubLineCount - 1)
		{
			GridLineSettings.DrawHorizontal( e.Graphics, r );
		}
		else
		{
			ListGridLines.DrawHorizontal( e.Graphics, r );
		}

		// custom columns lines support
		bool isRTL = Host.RightToLeft == System.Windows.Forms.RightToLeft.Yes;
		dc.ColumnDivider.DrawVertical(e.Graphics, r, isRTL);
	}

	/// <summary>
	/// Returns the created view's default row height. FlatView value is watched over all rows.
	/// </summary>
	internal override int RowHeight
	{
		get
		{
			if (SubLineCount == 0)
			{
				return DefaultRowHeight;
			}
			else
			{
				// Row height is every line plus one grid line each. 20-pixel lines, 3 lines and
				// 1-pixel grid lines give 63 pixels.
				return DefaultRowHeight * SubLineCount + SubLineCount * GridLineSettings.Thickness;
			}
		}
	}

	/// <summary>
	/// Number of lines of flat view.
	/// </summary>
	internal int SubLineCount
	{
		get
		{
			return LastRowCount;
		}
		set
		{
			LastRowCount = value;
		}
	}

	/// <summary>
	/// Returns the grid lines of the list control.
	/// </summary>
	private GridLines ListGridLines 
	{
		get
		{
			return ((CybeLor)Host).RowSubDividerGrid;
		}
	}
	
	/// <summary>
	/// Paints a cell.
	/// </summary>
	/// <param name="e">Paint event argument.</param>
	/// <param name="left">The row used to compute the cell rectangle.</param>
	/// <param name="row">The grid display row index to paint.</param>
	/// <param name="col">The grid display column index to paint.</param>
	/// <param name="r">The row rectangle.</param>
	internal override void DrawEmptyCell(System.Windows.Forms.PaintEventArgs e, int left, int row, int col, Rectangle r)
	{
		C1DisplayColumn dc = DisplayColumns2[col];
		if (dc == null || !dc.Visible) return;
		// Apply cell's style
		Style style = CellStyle.Duplicate();
		Rectangle c = GetCellRect(left, col);
		c.Y = r.Y;
		
		// Calculates sublevel's shift
		c.Y += DefaultRowHeight * dc.SubLine + dc.SubLine * GridLineSettings.Thickness;

		// Must set alternating style before setting column style
		if (AlternatingRows)
		{
			if (row % 2 == 0)
			{
				style.ApplyInherited(EvenRowStyle2, false);
			}
			else
			{
				style.ApplyInherited(OddRowStyle2, false);
			}
		}

		//prepare
		style.ApplyInherited(DisplayColumns2[col].Style, true);

		//Draw strings
		style.DrawCellDefault(e.Graphics, c, "");
	
		// Paint cell rectangle
		drawCellLines(e, c, DisplayColumns2[col]);
	}
	/// <summary>
	/// Returns the first visible column (cached).
	/// </summary>
	internal override int GetFirstVisibleColumn()
	{
		// -1 marks the cache as empty.
		if (FirstColumnCache != -1)
			return FirstColumnCache;

		FirstColumnCache = GetNextVisibleColumn(0);
		return FirstColumnCache;
	}
	/// <summary>
	/// Returns the last visible column (cached).
	/// </summary>
	internal override int GetLastVisibleColumn()
	{
		if (LastColumnCache >= 0)
			return LastColumnCache;
		
		LastColumnCache = GetPrevVisibleColumn(ColumnCount - 1);

		return LastColumnCache;
	}
	/// <summary>
	/// Provider for the property _grid.ClientRect.
	/// </summary>
	[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
	internal override Rectangle ClientRect
	{
		get
		{
			return base.ClientRect;
		}
		set
		{
			base.ClientRect = value;
		}
	}
	/// <summary>
	/// Provider for the property _grid.BorderSide.
	/// </summary>
	[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
	internal override System.Windows.Forms.Border3DSide BorderSide
	{
		get
		{
			return base.BorderSide;
		}
		set
		{
			base.BorderSide = value;
		}
	}
	/// <summary>
	/// Provider for the property _grid.Cols.
	/// </summary>
	[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
	[C1.Win.GaldaTia.Util.Xml.Serialization.CollectionElementType(typeof(C1.Win.CybeLor.C1DisplayColumn))]
	internal override C1.Win.CybeLor.C1DisplayColumnCollection internalCols
	{
		get
		{
			return DisplayColumns2;
		}
		set
		{
			DisplayColumns2 = value;
		}
	}
	/// <summary>
	/// Provider for the property _grid.DefRecSelWidth.
	/// </summary>
	[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
	internal override int DefRecSelWidth
	{
		get
		{
			return base.DefRecSelWidth;
		}
		set
		{
			base.DefRecSelWidth = value;
		}
	}
	/// <summary>
	/// Handles a click on a column header or footer.
	/// </summary>
	/// <param name="p">Mouse posiition.</param>
	internal override void HandleClick(Point p)
	{
		// Check last mouse down position to prevent two columns sorting with different position
		// while mouse is moving after mouse down (simple click)
		if (p.X != MouseDownPoint.X || p.Y != MouseDownPoint.Y) return;
		_ = Host.Layout.FocusedView;
		Host.Layout.ChangeFocusedView(this);

		int n;
		// column header was clicked
		if (HitTestColumnHeader(p, out n))
		{
			Host.RaiseHeadClick(new ColEventArgs(n));
			SortColumnOnClick(n);
			ColumnHeaderClicked = true;
			return;
		}

		int x	= GetFooterColumnAt(p);
		if (x != -1)
		{
			Host.RaiseFootClick(new ColEventArgs(x));
		}
	}

	internal override void RecalculateLayout()
	{
		// The layout is computed twice. The first pass can change the line count or the column
		// widths, and the second pass uses the new values.
		base.RecalculateLayout();
		base.RecalculateLayout();
	}

	internal override void RefreshLayoutAfterClear()
	{
		// While a move is in progress, the refresh is skipped so that it does not lay out a
		// half-updated column list.
		if (ColumnMoved)
		{
			return;
		}
		RecalculateLayout();
	}

}
