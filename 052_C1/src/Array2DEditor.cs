/*
 * Shows a two-dimensional object array in an editable DataGrid by copying it into a DataTable with
 * one typed column per array column. SetData builds the columns and table style and loads each
 * row, storing cells equal to HoleValue as DBNull. GetData copies the table back into a fresh
 * array, turning each DBNull back into HoleValue. The Paint handler draws row titles over the row
 * headers. Each column's Validating event turns blank or NaN entries into the "(hole)" null text
 * before they are committed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Globalization;

internal class Array2DEditor : UserControl
{
	DataTable _dt = new System.Data.DataTable();
	private System.Windows.Forms.DataGrid dataGrid1;
	private System.ComponentModel.Container components;
	/// <summary>
	/// When true, the _colTitles and _rowTitles entries are used as headers; entries beyond their
	/// length fall back to generic names.
	/// </summary>
	bool _rwHeaders = true;
	object[] _colTitles;
	object[] _rowTitles;

	/// <summary>
	/// AcceptChanges makes pending grid edits the table's current values.
	/// </summary>
	internal void CommitData()
	{
		_dt.AcceptChanges();
	}

	public Boolean UseCustomHeaders
	{
		get
		{
			return _rwHeaders;
		}
		set
		{
			// The table style is rebuilt only when the value actually changes.
			if (_rwHeaders != value)
			{
				_rwHeaders = value;

				dataGrid1.TableStyles.Clear();
				DataGridTableStyle ts = new DataGridTableStyle();

				ts.AllowSorting = false;
				ts.RowHeaderWidth = 60;
				ts.RowHeadersVisible = true;

				for (int i = 0; i < _dt.Columns.Count; i++)
				{
					// Column names are reset to "Column{i}" so mapping names stay index-based, and
					// custom titles go only into HeaderText; with titles {1.5, 2.5} and headers
					// off, the captions become Column0 and Column1.
					_dt.Columns[i].ColumnName = String.Format(CultureInfo.CurrentCulture, "Column{0}", i);
					DataGridTextBoxColumn col = new ValidatedTextColumn();
					if (_rwHeaders && (_colTitles != null && i < _colTitles.Length))
						col.HeaderText = _colTitles[i].ToString();
					else
						col.HeaderText = _dt.Columns[i].ColumnName;

					col.MappingName = _dt.Columns[i].ColumnName;
					col.NullText = "(hole)";
					((ValidatedTextColumn)col).Validating += new EventHandler(Array2DEditor_Validate);
					ts.GridColumnStyles.Add(col);
				}
				dataGrid1.TableStyles.Add(ts);
				Refresh();
			}
		}
	}

	public object[] ColumnHeaders
	{
		set
		{
			_colTitles = value;
		}
	}

	public object[] RowHeaders
	{
		set
		{
			_rowTitles = value;
		}
	}

	/// <summary>
	/// Defaults to boxed 0.0; cells equal to it load as empty and empty cells read back as it.
	/// </summary>
	internal object HoleValue = 0d;

	public Array2DEditor()
	{
		InitializeComponent();

		dataGrid1.DataSource = _dt;
		_dt.Locale = CultureInfo.InvariantCulture;

		// These three styles make the control paint through a double buffer.
		SetStyle(ControlStyles.DoubleBuffer, true);
		SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		SetStyle(ControlStyles.UserPaint, true);
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
			_dt.Dispose();
		}
		base.Dispose( disposing );
	}

	#region Component Designer generated code
	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.dataGrid1 = new System.Windows.Forms.DataGrid();
		((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).BeginInit();
		this.SuspendLayout();
		// 
		// dataGrid1
		// 
		this.dataGrid1.AllowNavigation = false;
		this.dataGrid1.AllowSorting = false;
		this.dataGrid1.CaptionVisible = false;
		this.dataGrid1.DataMember = "";
		this.dataGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.dataGrid1.FlatMode = true;
		this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlText;
		this.dataGrid1.Name = "dataGrid1";
		this.dataGrid1.ParentRowsVisible = false;
		this.dataGrid1.PreferredColumnWidth = 80;
		this.dataGrid1.PreferredRowHeight = 0;
		this.dataGrid1.RowHeaderWidth = 80;
		this.dataGrid1.Size = new System.Drawing.Size(392, 248);
		this.dataGrid1.TabIndex = 0;
		this.dataGrid1.Paint += new System.Windows.Forms.PaintEventHandler(this.dataGrid1_Paint);
		// 
		// Array2DEditor
		// 
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	  this.dataGrid1});
		this.Name = "Array2DEditor";
		this.Size = new System.Drawing.Size(392, 248);
		((System.ComponentModel.ISupportInitialize)(this.dataGrid1)).EndInit();
		this.ResumeLayout(false);

	}
	#endregion


	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public object[,] Data
	{
		get
		{
			return GetData();
		}
		set
		{
			SetData(value);
		}
	}

	private object[,] GetData()
	{
		// Changes are accepted first, so edits still in progress are included in the copy.
		_dt.AcceptChanges();
		object[,] array = (object[,])Array.CreateInstance(typeof(object), _dt.Rows.Count, _dt.Columns.Count);

		for (int i = 0; i < _dt.Rows.Count; i++)
		{
			for (int j = 0; j < _dt.Columns.Count; j++)
			{
				object val = _dt.Rows[i].ItemArray[j];
				if (val is DBNull)
					array[i,j] = HoleValue;
				else
					array[i,j] = val;
			}
		}
		return array;
	}

	private void SetData(object[,] array)
	{
		// A null or empty array leaves the current table and grid unchanged.
		if (array == null || array.Length == 0)
			return;

		// The grid is detached while its columns are cleared and rebuilt, then bound again at the
		// end.
		dataGrid1.DataSource = null;
		_dt.Columns.Clear();
		_dt.Clear();
		int rows = array.GetLength(0);
		int cols = array.GetLength(1);

		DataColumn[] cs = (DataColumn[])Array.CreateInstance(typeof(DataColumn), cols);

		DataGridTableStyle ts = new DataGridTableStyle();

		ts.AllowSorting = false;
		ts.RowHeaderWidth = 60;
		ts.RowHeadersVisible = true;

		for (int i = 0; i < cols; i++)
		{
			cs[i] = new DataColumn();
			// Each column takes the runtime type of its first-row element, so a double in row 0
			// gives a double column.
			cs[i].DataType = array[0,i].GetType();
			if (_rwHeaders && (_colTitles != null && i < _colTitles.Length))
				cs[i].ColumnName = _colTitles[i].ToString();
			else
				cs[i].ColumnName = String.Format(CultureInfo.CurrentCulture, "Column{0}", i);
			DataGridTextBoxColumn col = new ValidatedTextColumn();
			col.HeaderText = cs[i].ColumnName;
			col.MappingName = cs[i].ColumnName;
			col.NullText = "(hole)";
			((ValidatedTextColumn)col).Validating += new EventHandler(Array2DEditor_Validate);
			ts.GridColumnStyles.Add(col);
		}

		_dt.Columns.AddRange(cs);

		_dt.BeginLoadData();

		for (int i = 0; i < rows; i++)
		{
			object[] row = (object[])Array.CreateInstance(typeof(object), cols);
			for (int j = 0; j < cols; j++)
			{
				// Object.Equals compares the boxed values, so with HoleValue -1.0 a cell holding
				// -1.0 loads as DBNull and shows as "(hole)".
				if (Object.Equals(array[i,j], HoleValue))
					row[j] = DBNull.Value;
				else
					row[j] = array[i,j];
			}
			// Passing true accepts each row as it loads, so the table starts with no pending
			// changes.
			_dt.LoadDataRow(row, true);
		}
		_dt.EndLoadData();
		// Rows cannot be added or deleted, which keeps the array's shape fixed.
		_dt.DefaultView.AllowNew = false;
		_dt.DefaultView.AllowDelete = false;

		dataGrid1.DataSource = _dt;
		dataGrid1.TableStyles.Add(ts);
	}

	private void dataGrid1_Paint(object sender, PaintEventArgs e)
	{

		if (dataGrid1.DataSource == null || _dt.Rows.Count == 0)
			return;

		int x = 20;
		SolidBrush brush = new SolidBrush(dataGrid1.HeaderForeColor);

		for (int i = 0; i < _dt.Rows.Count; i++)
		{
			// Row i is drawn only if the top of its first cell, probed at x = 20, falls in the
			// row-header area, so rows scrolled out of view get no title.
			Rectangle r = dataGrid1.GetCellBounds(i,0);
			int y = (int)r.Y;
			if (dataGrid1.HitTest(x,y).Type == DataGrid.HitTestType.RowHeader)
			{
				if (_rwHeaders && ( _rowTitles != null && i < _rowTitles.Length))
					e.Graphics.DrawString(_rowTitles[i].ToString(), dataGrid1.HeaderFont, brush, x, y);
				else
					e.Graphics.DrawString("Row" + i.ToString(CultureInfo.CurrentCulture), dataGrid1.HeaderFont, brush, x, y);
			}
		}

		brush.Dispose();
	}

	private void Array2DEditor_Validate(object sender, EventArgs e)
	{
		TextBox t = ((ValidatedTextColumn)sender).TextBox;
		string val = t.Text.Trim();
		// Blank text and any spelling of NaN become "(hole)", the columns' NullText, so the cell
		// is stored as empty.
		if (val == "" || val == "NaN" || val == float.NaN.ToString() || val == double.NaN.ToString())
			t.Text = "(hole)";
	}

	/// <summary>
	/// Raises Validating before the base Commit, so a handler can rewrite the edit box text before
	/// it is stored.
	/// </summary>
	internal class ValidatedTextColumn : DataGridTextBoxColumn
	{
		public event EventHandler Validating;

		protected override bool Commit(CurrencyManager dataSource, int rowNum)
		{
			if (Validating != null)
				Validating(this, EventArgs.Empty);
			return base.Commit (dataSource, rowNum);
		}
	}
}
