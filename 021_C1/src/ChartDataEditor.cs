/*
 * Edits the data of one chart group in a DataGrid laid out with one row per point index and, for
 * each series, one column per data array used by the group's chart type. Setting Chart or calling
 * Rebuild rebuilds the DataTable schema and rows from the series; CommitChanges accepts the grid's
 * edits and writes every column back into its series array. A column's position is the series
 * index times the arrays per series, plus the array index, and the loading, write-back and paint
 * code all rely on that layout. ValuesChanged reports cell edits but is muted while the table is
 * rebuilt. The paint handler draws each series label above its columns, or a message when the
 * group has no series.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Text.RegularExpressions;
using System.Drawing.Drawing2D;
using C1.Win.C1Chart;

#region ** ChartDataEditor

internal class ChartDataEditor : UserControl
{
	// Fields
	private C1Chart _c1chart;
	private DataGrid _dataGrid;	
	private System.ComponentModel.Container components;
	private Panel _grid_panel;
	private DataTable _data_table = new DataTable();
	/// <summary>
	/// Index into the chart's ChartGroups; it is read each time the grid is rebuilt, so set it
	/// before Chart or Rebuild.
	/// </summary>
	private int _chartGroupIndex;
	/// <summary>
	/// Number of grid columns per series; setListChartType replaces this value and the names below
	/// with the ones for the group's chart type.
	/// </summary>
	private int _XYTypeSeriesChartDataArrayCount = 2;
	/// <summary>
	/// Header texts indexed by array position; getDataArray maps positions 0 to 4 to X, Y, Y1, Y2
	/// and Y3.
	/// </summary>
	private string[] _yearray_names = new string[] { "X", "Y", "Y1", "Y2", "Y3" };
	public event EventHandler ValuesChanged;
	/// <summary>
	/// False while updateGridData fills the table, so edits made by the reload itself are not
	/// reported as user changes.
	/// </summary>
	private bool _allow_raise_data_changed;

	/// <summary>
	/// Raises the ValuesChanged event.
	/// </summary>
	/// <param name="e">A System.EventArgs that contains the event data.</param>
	private void OnDataChanged(object sender, EventArgs e)
	{
		if (this.ValuesChanged != null)
			this.ValuesChanged(sender, e);
	}

	private void _data_table_ColumnChanged(object sender, DataColumnChangeEventArgs e)
	{
		if (this._allow_raise_data_changed)
			this.OnDataChanged(sender, EventArgs.Empty);
	}
	
	// ** constructor

	public ChartDataEditor()
	{
		this.InitializeComponent();
		// Every column change in the table is routed through the flag check before ValuesChanged
		// is raised.
		this._data_table.ColumnChanged += new DataColumnChangeEventHandler(_data_table_ColumnChanged);
	}

	// ** disposing

	protected override void Dispose( bool disposing )
	{
		if (disposing && components != null)
			components.Dispose();
		base.Dispose(disposing);
	}

	// ** properties

	# region ** properties

	/// <summary>
	/// A reference to the associated C1Chart.
	/// </summary>
	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public C1Chart Chart
	{
		get { return this._c1chart; }
		set
		{
			// Setting the chart rebuilds the grid at once; setting null leaves the grid as it is,
			// because updateGridData returns early.
			this._c1chart = value;
			this.updateGridData();
		}
	}

	// private helpers 

	// the current group
	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	private ChartGroup _current_group
	{
		// Reads the chart on each access, so _c1chart must be set first.
		get { return this._c1chart.ChartGroups[_chartGroupIndex]; }
	}

	// the current group index
	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public int CurrentGroupIndex
	{
		get { return _chartGroupIndex; }
		// Changing the index does not reload the grid; call Rebuild afterwards.
		set { _chartGroupIndex = value; }
	}

	// the grid view
	public DataGrid Grid
	{
		get { return _dataGrid; }
	}

	// the grid data table
	public DataTable SourceTable
	{
		get { return _data_table; }
	}

	# endregion

	// ** public methods

	# region ** public methods

	public void CommitChanges()
	{
		// The current row can be at or past the end of the table, for example 5 with 5 rows. It is
		// moved to 0, or to -1 when the table is empty, before AcceptChanges and restored
		// afterwards.
		int currRow = _dataGrid.CurrentRowIndex;

		// get columns count
		if (currRow >= this._data_table.Rows.Count && this._data_table.Rows.Count > 0)
			_dataGrid.CurrentRowIndex = 0;
		if (currRow >= this._data_table.Rows.Count && this._data_table.Rows.Count == 0)
			_dataGrid.CurrentRowIndex = -1;

		// accept modifications
		try { _data_table.AcceptChanges(); } catch { }

		// restore selection
		if (currRow >= 0)
			this._dataGrid.CurrentRowIndex = currRow;

		// Writes the accepted grid values back into the chart's series.
		this.updateChartData();
	}

	/// <summary>
	/// Reloads the grid from the data of the associated chart.
	/// </summary>
	public void Rebuild()
	{
		this.updateGridData();
	}

	# endregion

	// ** internal implementation

	# region ** private methods

	// get series max length
	private int getMaxPointIndex(ChartDataSeriesCollection LIST)
	{
		// Gives 0 for an empty collection, which produces a table with no rows.
		int max = 0;
		foreach (ChartDataSeries cds in LIST)
		{
			if (cds.PointData.Length > max)
				max = cds.PointData.Length;
		}
		return max;
	}

	// get the data array names for the group's chart type
	private void setListChartType(ChartGroup g)
	{
		// The labels returned by ChartHelpers.GetAxisLabels for the chart type set both the column
		// headers and the number of columns per series.
		_yearray_names = ChartHelpers.GetAxisLabels(g.ChartType);
		_XYTypeSeriesChartDataArrayCount = _yearray_names.Length;
	}
		
	private ChartDataArray getDataArray(ChartDataSeries row, int colIndex)
	{
		ChartDataArray dataArray = null;

		// Positions other than 0 to 4 give null.
		switch(colIndex)
		{
			case 0:
				dataArray = row.X;
				break;
			case 1:
				dataArray = row.Y;
				break;
			case 2:
				dataArray = row.Y1;
				break;
			case 3:
				dataArray = row.Y2;
				break;
			case 4:
				dataArray = row.Y3;
				break;
		}

		return dataArray;
	}
	
	// generate a DataColumnn. this will schema of a data table
	private void generateDataGridColumn(DataColumn[] colList, DataGridTableStyle style, ChartDataSeries cds, int curveIndex, int arrayType)
	{
		ChartDataArray selectedDataArray = getDataArray(cds, arrayType);
		// For example, with 2 arrays per series, series 1 and array 1 (Y) go to column 3, which is
		// named "3".
		int colIndex = curveIndex * _XYTypeSeriesChartDataArrayCount + arrayType;

		colList[colIndex] = new DataColumn();
		colList[colIndex].DataType = selectedDataArray.DataType;
		// The index string is also the MappingName, which binds the column style to this column.
		colList[colIndex].ColumnName = colIndex.ToString();

		// column style for DataGrid
		ValidatingTextColumn tbStyle = new ValidatingTextColumn();
		tbStyle.HeaderText = _yearray_names[arrayType];
		tbStyle.MappingName = colList[colIndex].ColumnName;
		// Cells holding DBNull are shown as "(hole)".
		tbStyle.NullText = "(hole)";
		tbStyle.Width = 60;
		// Before a cell edit is committed, blank or NaN text is replaced by the null text.
		tbStyle.Validating += new System.EventHandler(this.edit_column_style_validate);
		
		// add to table style
		style.GridColumnStyles.Add(tbStyle);
	}

	// generate a DataRow and load data from series to row
	private void loadRowDataFromSeries(object[] row, ChartDataSeries cds, int i, int cdaT, int rowIndex)
	{
		ChartDataArray chartDataSeries = getDataArray(cds, cdaT);

		// Points past the end of a shorter array stay null, and values the series counts as holes
		// are also left null, so both show as "(hole)".
		if (i < chartDataSeries.Length)
		{
			object obj = chartDataSeries[i];

			C1ChartDataConverter szV = new C1ChartDataConverter(obj);
			// check null/Nan/hole/empty...
			if (!cds.IsHole(szV.DoubleVal))
				row[rowIndex] = obj;
		}
	}

	// update the grid display.
	// This will generate table schema and load data into table
	// finally call DataGrid.SetDataBinding(...)
	private void updateGridData()
	{
		if (_c1chart == null)
			return;

		this._allow_raise_data_changed = false;

		// The grid is unbound before the table's columns and rows are cleared and rebuilt.
		this._dataGrid.DataSource = null;	// avoid DataGrid lock training

		// prepare to create columns with the max length
		this.setListChartType(this._current_group);

		// now create the columns
		ChartDataSeriesCollection SERIES = this._current_group.ChartData.SeriesList;

		// clear original
		_data_table.Columns.Clear();
		_data_table.Clear();

		// creates columns
		// get max count of points in all series to get rows count
		int pmax		= this.getMaxPointIndex(SERIES);

		// table style
		int col_count = SERIES.Count * _XYTypeSeriesChartDataArrayCount;
		DataColumn[] col_data = new DataColumn[col_count];
		DataGridTableStyle tableStyle = new DataGridTableStyle();
		tableStyle.AllowSorting = false;
		tableStyle.RowHeaderWidth = 20;
		tableStyle.RowHeadersVisible = true;

		for (int i = 0; i < SERIES.Count ; ++i)
		{
			for (int cdat = 0; cdat < _XYTypeSeriesChartDataArrayCount; ++cdat)
			{
				this.generateDataGridColumn( col_data, tableStyle, SERIES[i], i, cdat );
			}
		}

		this._data_table.Columns.AddRange(col_data);

		// add data rows
		// first pre-load with empty row and then load rows
		_data_table.BeginLoadData();
		for (int j = 0; j < pmax; ++j)
		{
			// Cells start as null, so any cell that loadRowDataFromSeries skips becomes a hole.
			object[] row = (object[])Array.CreateInstance(typeof(object), col_count);

			// fill the row object
			for (int i = 0; i < SERIES.Count ; ++i)
			{
				for (int cdat = 0; cdat < _XYTypeSeriesChartDataArrayCount; ++cdat)
				{
					this.loadRowDataFromSeries( row, SERIES[i], j, cdat, i*_XYTypeSeriesChartDataArrayCount + cdat);
				}
			}
			
			// Passing true accepts each loaded row, so the freshly loaded data carries no pending
			// changes.
			this._data_table.LoadDataRow(row, true);
		}
		_data_table.EndLoadData();
		
		// bind the default selected datasource(the datagrid)
		if (SERIES.Count > 0)
		{
			this._dataGrid.DataSource = this._data_table;
			// set grid data style
			this._dataGrid.TableStyles.Clear();
			this._dataGrid.TableStyles.Add( tableStyle );
		}

		this._allow_raise_data_changed = true;
	}

	// update the value of a particular DataArray. 
	// This sync the ChartDataSeries values
	private void updateDataSeriesArray(ChartDataSeries cds, int seriesIndex, int dataArrayType)
	{
		// Same layout as the columns built in updateGridData; an index past the current table
		// columns is skipped.
		int logicalCol = seriesIndex * _XYTypeSeriesChartDataArrayCount + dataArrayType;

		// check for edit-columns limit
		if (logicalCol >= this._data_table.Columns.Count)
			return;

		int pmax		= this._data_table.Rows.Count;

		ChartDataArray selectedDataArray = getDataArray(cds, dataArrayType);
		DataColumn col = this._data_table.Columns[logicalCol];
		
		// generate new array
		Array arr = Array.CreateInstance(col.DataType, pmax);

		// fill in data
		bool isAllNull = true;
		for (int i = 0; i < pmax; ++i)
		{
			object targetValue = this._data_table.Rows[i][logicalCol];
			// check for null
			if (targetValue == null || targetValue is System.DBNull)
			{			
				// Null cells get the Hole value of ChartGroups[0], converted to the column's type
				// for the types listed below.
				C1ChartDataConverter conv = new C1ChartDataConverter(_c1chart.ChartGroups[0].ChartData.Hole);

				if (col.DataType == typeof(System.Single))
					targetValue = conv.FloatVal;

				else if (col.DataType == typeof(System.Double))
					targetValue = conv.DoubleVal;

				else if (col.DataType == typeof(System.Int32))
					targetValue = conv.IntVal;

				else if (col.DataType == typeof(System.Int16))
					targetValue = conv.Int16Val;

				else if (col.DataType == typeof(System.Int64))
					targetValue = conv.Int64Val;

				else if (col.DataType == typeof(System.DateTime))
					targetValue = conv.DateVal;

				else if (col.DataType == typeof(System.Decimal))
					targetValue = conv.DecimalVal;
			}
			else
			{
				isAllNull = false;
			}
			// A column counts as all null only if no row has a non-null value.
			arr.SetValue(targetValue, i);
		}

		// set data array
		// this should sync the chart
		if (!isAllNull)
		{
			// replace this chart series's data array with new values
			selectedDataArray.CopyDataIn(arr);
		}
		else
		{
			// remove this column.
			selectedDataArray.Length = 0;
		}
	}

	// update the chart from data in the grid
	private void updateChartData()
	{
		// Visits every series and every array position, using the same per-series array count as
		// the column layout.
		ChartDataSeriesCollection SERIES = this._current_group.ChartData.SeriesList;
		for (int i = 0; i < SERIES.Count; ++i)
		{
			for (int ai = 0; ai < _XYTypeSeriesChartDataArrayCount; ++ai)
			{
				this.updateDataSeriesArray( SERIES[i], i, ai );
			}
		}
	}

	# endregion

	# region ** UI

	private void InitializeComponent()
	{
			this._dataGrid = new System.Windows.Forms.DataGrid();
			this._grid_panel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this._dataGrid)).BeginInit();
			this._grid_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _dataGrid
			// 
			this._dataGrid.AllowNavigation = false;
			this._dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._dataGrid.DataMember = "";
			this._dataGrid.FlatMode = true;
			this._dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this._dataGrid.Name = "dataGrid";
			this._dataGrid.Size = new System.Drawing.Size(446, 310);
			this._dataGrid.TabIndex = 0;
			this._dataGrid.Paint += new System.Windows.Forms.PaintEventHandler(this._dataGrid_Paint);
			this._dataGrid.Scroll += new System.EventHandler(this._dataGrid_Scroll);
			// 
			// _grid_panel
			// 
			this._grid_panel.AutoSize = false;
			this._grid_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._grid_panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this._dataGrid});
			this._grid_panel.Name = "panel1";
			this._grid_panel.Size = new System.Drawing.Size(448, 312);
			this._grid_panel.TabIndex = 1;
			// 
			// ChartDataEditor
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._grid_panel});
			this.Name = "ChartDataEditor";
			this.Size = new System.Drawing.Size(448, 312);
			((System.ComponentModel.ISupportInitialize)(this._dataGrid)).EndInit();
			this._grid_panel.ResumeLayout(false);
			this.ResumeLayout(false);

	}

	// paint group series name
	private void paintGroupName(System.Drawing.Graphics gr, System.Drawing.Font captionFont, System.Drawing.Brush b, System.Drawing.Rectangle tr, int seriesIndex)
	{
		ChartDataSeries cds = this._current_group.ChartData[seriesIndex];
		string seriesText = cds.Label;
		
		SizeF offset = gr.MeasureString(seriesText, captionFont);

		StringFormat sformat = new System.Drawing.StringFormat();
		sformat.Alignment = StringAlignment.Center;

		// check for second column limit
		if ((tr.Width - offset.Width) > 45)
		{
			tr.Width -= 30;
			ChartHelpers.DrawLegendSymbol( gr, new Rectangle(10 + tr.Right - (tr.Width - (int)offset.Width) / 2, tr.Y, 30, tr.Height),
				cds, this._current_group, _dataGrid.CaptionForeColor, _dataGrid.CaptionBackColor );
		}

		// paint
		gr.DrawString( seriesText, captionFont, b, tr, sformat );
	}
		
	private void _dataGrid_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
	{
		if (this._c1chart == null)
			return;

		Brush captionBrush = new SolidBrush(_dataGrid.CaptionForeColor);
		Pen boardPen = new Pen(this._dataGrid.CaptionForeColor);

		Rectangle r = this._dataGrid.ClientRectangle;
		ChartDataSeriesCollection SERIES = this._current_group.ChartData.SeriesList;
		if (SERIES.Count > 0)
		{
			int YOffset = 2;
			// Index of the leftmost column currently in view, used to skip series that have
			// scrolled off.
			int displaystartIndex = this._dataGrid.FirstVisibleColumn;

			for (int i = 0; i < SERIES.Count ; ++i)
			{
				// A series is drawn while its second column is still in view; with 2 arrays per
				// series and first visible column 3, series 1 (columns 2 and 3) is drawn and
				// series 0 is not.
				if ((i*_XYTypeSeriesChartDataArrayCount + 1) >= displaystartIndex)
				{
					// generate each series header rect
					Rectangle r1 = _dataGrid.GetCellBounds(0, i*_XYTypeSeriesChartDataArrayCount);
					Rectangle r2 = _dataGrid.GetCellBounds(0, i*_XYTypeSeriesChartDataArrayCount+_XYTypeSeriesChartDataArrayCount - 1);

					Rectangle rectGroupName;
					if ((i*_XYTypeSeriesChartDataArrayCount) < displaystartIndex)
					{
						// When the series' first column is out of view, the width of all its
						// columns is added up and the rectangle is made to end at its last
						// column's right edge.
						int RW = r1.Width + r2.Width;
						for (int j = 1; j < (_XYTypeSeriesChartDataArrayCount-1); ++j)
						{
							Rectangle r1i = _dataGrid.GetCellBounds(0, i*_XYTypeSeriesChartDataArrayCount+j);
							RW += r1i.Width;
						}
						rectGroupName = new Rectangle(r2.X-RW+ r2.Width, r.Y+YOffset+2, RW, _dataGrid.CaptionFont.Height);
					}
					else
					{
						// Otherwise the rectangle runs from the left of the first column to the
						// right of the last.
						rectGroupName = new Rectangle(r1.X, r.Y+YOffset+2, r2.Right-r1.Left, _dataGrid.CaptionFont.Height);
					}

					this.paintGroupName(e.Graphics, _dataGrid.CaptionFont, captionBrush, rectGroupName, i);

					e.Graphics.DrawLine(boardPen, rectGroupName.Right, rectGroupName.Top, rectGroupName.Right, rectGroupName.Bottom);
					e.Graphics.DrawLine(boardPen, rectGroupName.Left, rectGroupName.Top, rectGroupName.Left, rectGroupName.Bottom);
				}
			}
		}
		else
		{
			StringFormat sformat = new StringFormat();
			sformat.Alignment = StringAlignment.Center;
			sformat.LineAlignment = StringAlignment.Center;

			// The message names the current group index.
			string msg = string.Format(Localizer.GetString("Group{0} does not have any data series.\nUse Data page to add new series."), _chartGroupIndex);
			e.Graphics.DrawString(msg, this._dataGrid.Font, captionBrush, r, sformat);
		}

		captionBrush.Dispose();
		boardPen.Dispose();
	}

	private void _dataGrid_Scroll(object sender, System.EventArgs e)
	{
		Rectangle clientRect = this._dataGrid.ClientRectangle;
			
		Rectangle c = this._dataGrid.GetCellBounds(0, this._dataGrid.FirstVisibleColumn);
		// Repaints only the strip from the top of the client area to the first cell row, where the
		// series labels are painted, so they follow the scroll.
		this._dataGrid.Invalidate(new Rectangle(clientRect.X, clientRect.Y, clientRect.Width, c.Y - clientRect.Y));
	}

	protected override void OnResize(EventArgs e)
	{
		base.OnResize (e);

		// The panel fills the control and the grid fills the panel's client area inside its
		// border.
		this._grid_panel.Size = this.ClientSize;
		this._dataGrid.Size = _grid_panel.ClientSize;
	}

	/// <summary>
	/// Raises Validating before the base commit, so a handler can rewrite the editing text before
	/// it is stored.
	/// </summary>
	internal class ValidatingTextColumn : DataGridTextBoxColumn
	{
		public event System.EventHandler Validating;

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			if (Validating != null)
				Validating(this, EventArgs.Empty);
			return base.Commit(dataSource, rowNum);
		}
	}

	// column edit style validate
	private void edit_column_style_validate( object sender, EventArgs e)
	{
		System.Windows.Forms.DataGridTextBox tb = (System.Windows.Forms.DataGridTextBox)((ValidatingTextColumn)sender).TextBox;
		string szV = tb.Text.Trim();
		// Empty text, "NaN" or the current culture's float or double NaN text is replaced by
		// "(hole)", the column's NullText.
		if (szV == "" || szV == "NaN" || szV == float.NaN.ToString() || szV == double.NaN.ToString())
		{
			tb.Text = "(hole)";
		}
	}
	# endregion
}

# endregion
