/*
 * Shows the data series of one chart group as an editable DataGrid table. Each series takes _props
 * adjacent columns (the value names for the group's chart type), and row i holds point i of every
 * series. LoadData rebuilds the DataTable and grid style from the chart, and edits then raise
 * DataChanged through the table's ColumnChanged event. UpdateChart accepts the edits and writes
 * each column back into its series array, turning empty cells into the chart's hole value. The
 * Paint handler draws each series label across its columns in the caption band.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1Chart.Util;

namespace C1.Win.C1Chart.Designer
{
	internal class ChartDataEditor : System.Windows.Forms.UserControl
	{
		private DataTable _dt = new DataTable();
		private C1Chart _Chart;
		private DataGrid dataGrid;
		private System.ComponentModel.Container components = null;
		private Panel panel1;
		/// <summary>
		/// Setting GroupIndex does not reload the grid; RefreshChartData or a new Chart must
		/// follow.
		/// </summary>
		int _currentGroupIdx = 0;
		/// <summary>
		/// Number of value columns per series; AnalyzeGroup replaces it and _seriesNames together,
		/// so the two lengths always match.
		/// </summary>
		int _props = 2;
		string[] _seriesNames = new string[] { "X", "Y", "Y1", "Y2", "Y3" };
		public event EventHandler DataChanged;
		/// <summary>
		/// False while LoadData fills the table, so loading does not raise DataChanged.
		/// </summary>
		bool _initialized = false;


		/// <summary>
		/// Raises TextBoxCommit before the base commit, so TextBox_Committed can rewrite the edited
		/// text before the grid stores it.
		/// </summary>
		internal class TextBoxColumn : DataGridTextBoxColumn
		{
			public event EventHandler TextBoxCommit;
			protected override bool Commit(System.Windows.Forms.CurrencyManager cm, int row)
			{
				if(TextBoxCommit != null)
					TextBoxCommit(this, EventArgs.Empty);
				return base.Commit (cm, row);
			}
		}

		public ChartDataEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			_dt.ColumnChanged += new DataColumnChangeEventHandler(_dt_ColumnChanged);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Public

		/// <summary>
		/// Chart
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public C1Chart Chart
		{
			get { return _Chart; }
			set 
			{ 
				// The table is rebuilt on every assignment; a null chart leaves the old table in
				// place because LoadData returns early.
				_Chart = value;
				LoadData();
			}
		}

		/// <summary>
		/// Group
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private ChartGroup Group
		{
			get { return _Chart.ChartGroups[_currentGroupIdx]; }
		}
		
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int GroupIndex
		{
			get { return _currentGroupIdx; }
			set 
			{
				_currentGroupIdx = value;
			}
		}

		public DataGrid DataGrid
		{
			get { return dataGrid; }
		}

		public DataTable DataTable
		{
			get { return _dt; }
		}

		public void UpdateChart()
		{
			// The current row is moved into range before AcceptChanges and set back afterwards
			// when it was not negative; any error from AcceptChanges is ignored before the data is
			// written back.
			int currentRow = dataGrid.CurrentRowIndex;
			if(currentRow >= _dt.Rows.Count && _dt.Rows.Count > 0)
				dataGrid.CurrentRowIndex = 0;
			if(currentRow >= _dt.Rows.Count && _dt.Rows.Count == 0)
				dataGrid.CurrentRowIndex = -1;
			try
			{
				_dt.AcceptChanges();
			}
			catch {}

			if(currentRow >= 0)
				dataGrid.CurrentRowIndex = currentRow;
			UpdateChartData();
		}


		public void RefreshChartData()
		{
			LoadData();
		}

		#endregion


		private int GetDataCount(ChartDataSeriesCollection sc)
		{
			// The row count is the longest series; for example, series of 5 and 8 points give 8
			// rows, and the shorter series leaves nulls in rows 5 to 7.
			int max = 0;
			foreach (ChartDataSeries cds in sc)
				if (cds.PointData.Length > max) max = cds.PointData.Length;
			return max;
		}

		private void AnalyzeGroup(ChartGroup grp)
		{
			_seriesNames = ChartConvert.ValueNameFromGroup(grp.ChartType);
			_props = _seriesNames.Length;
		}

		/// <summary>
		/// Returns X, Y, Y1, Y2, Y3 etc. for integer index
		/// </summary>
		private ChartDataArray GetPropValues(ChartDataSeries cds, int propIndex)
		{
			// Index 0 is X, 1 is Y, and 2 to 4 are Y1 to Y3; any other index returns null.
			ChartDataArray arr = null;
			switch(propIndex)
			{
				case 0:
					arr = cds.X;
					break;
				case 1:
					arr = cds.Y;
					break;
				case 2:
					arr = cds.Y1;
					break;
				case 3:
					arr = cds.Y2;
					break;
				case 4:
					arr = cds.Y3;
					break;
			}
			return arr;
		}

		private void CreateColumn(DataColumn[] cols, DataGridTableStyle ts, ChartDataSeries cds, int seriesIndex, int propIndex)
		{
			ChartDataArray arr = GetPropValues(cds, propIndex);

			// The columns are laid out by series and then by value. With _props 2, series 1 value
			// 1 becomes column 3, named "3". The column type follows the series array.
			int columnIndex = seriesIndex*_props+propIndex;
			cols[columnIndex] = new DataColumn();
			cols[columnIndex].DataType = arr.DataType;
			cols[columnIndex].ColumnName = columnIndex.ToString();

			TextBoxColumn c = new TextBoxColumn();
			c.HeaderText = this._seriesNames[propIndex];
			c.MappingName = cols[columnIndex].ColumnName;
			c.NullText = "(hole)";
			c.Width = 60;
			c.TextBoxCommit += new EventHandler(TextBox_Committed);
			ts.GridColumnStyles.Add(c);
		}

		private void PopulateDataRow(object[] values, ChartDataSeries cds, int rowIndex, int propIndex, int columnIndex)
		{
			ChartDataArray arr = GetPropValues(cds, propIndex);

			// A cell stays null when the row lies past the array's end or the value is a hole, so
			// the grid shows it as "(hole)".
			if(rowIndex < arr.Length)
			{
				object value = arr[rowIndex];
				C1ChartDataConverter c = new C1ChartDataConverter(value);
				if( !cds.IsHole(c.DoubleVal))
					values[columnIndex] = value;
			}			
		}

		private void LoadData()
		{
			if(_Chart == null) 
				return;
			_initialized = false;
			// The grid is detached before the columns are cleared and rebuilt, and reattached only
			// at the end.
			dataGrid.DataSource = null;

			AnalyzeGroup(this.Group);
			ChartDataSeriesCollection sc = this.Group.ChartData.SeriesList;
			// cleanup first
			_dt.Columns.Clear();
			_dt.Clear();

			// data count
			int cnt = GetDataCount(sc);
			// columns
			int colCnt = sc.Count * _props;

			DataColumn[] dcs = new DataColumn[colCnt];
			
			DataGridTableStyle ts = new DataGridTableStyle();
			ts.AllowSorting = false;
			ts.RowHeaderWidth=20;
			ts.RowHeadersVisible = true;

			for(int i=0; i<sc.Count; i++)
			{
				for(int j=0; j<_props; j++)
					CreateColumn(dcs, ts, sc[i], i, j);
			}

			// update columns
			_dt.Columns.AddRange(dcs);

			// update rows
			_dt.BeginLoadData();
			for(int i=0; i<cnt; i++)
			{
				object[] rows = (object[])Array.CreateInstance(typeof(object), colCnt);
				for(int j=0; j<sc.Count; j++)
				{
					for(int k=0; k <_props; k++)
					{
						PopulateDataRow(rows, sc[j], i, k, (j*_props)+k);
					}
				}
				// Passing true accepts each loaded row, so the rows start out unchanged.
				_dt.LoadDataRow(rows, true);
			}
			_dt.EndLoadData();
			// With no series the grid keeps no data source, and dataGrid_Paint draws a message
			// instead.
			if(sc.Count > 0)
			{
				dataGrid.DataSource = _dt;
				dataGrid.TableStyles.Add(ts);
			}
			_initialized = true;
		}

		/// <summary>
		/// Builds one typed array from the column. Null cells become group 0's Hole converted to
		/// that type, so a double column holding 1, null, 3 gives 1, Hole, 3. A column of only
		/// nulls sets the series array's length to 0 instead.
		/// </summary>
		private void UpdateChartData(ChartDataSeries cds, int seriesIndex, int propIndex)
		{
			int columnIndex = seriesIndex*_props+propIndex;
			if(columnIndex >= _dt.Columns.Count)
				return;

			int rowCount = _dt.Rows.Count;
			ChartDataArray arr = GetPropValues(cds, propIndex);
			DataColumn col = _dt.Columns[columnIndex];

			Array a = Array.CreateInstance(col.DataType, rowCount);
			bool fullyEmpty = true;
			for(int i=0; i<rowCount; i++)
			{
				object val = _dt.Rows[i][columnIndex];
				if(val == null || val is DBNull)
				{
					C1ChartDataConverter c = new C1ChartDataConverter(
						_Chart.ChartGroups[0].ChartData.Hole);
					// this should never throw; we've been THERE!
					// could be NaN too
					if(col.DataType == typeof(float))
						val = c.FloatVal;
					else if(col.DataType == typeof(double))
						val = c.DoubleVal;
					else if(col.DataType == typeof(int))
						val = c.IntVal;
					else if(col.DataType == typeof(short))
						val = c.Int16Val;
					else if(col.DataType == typeof(long))
						val = c.Int64Val;
					else if(col.DataType == typeof(DateTime))
						val = c.DateVal;
					else if(col.DataType == typeof(decimal))
						val = c.DecimalVal;
				}
				else
					fullyEmpty = false;
				a.SetValue(val, i);
			}
			if(!fullyEmpty)
				arr.CopyDataIn(a);
			else
				arr.Length = 0;
		}

		private void UpdateChartData()
		{
			ChartDataSeriesCollection sc = this.Group.ChartData.SeriesList;
			for(int i=0; i<sc.Count; i++)
				for(int j=0; j< _props; j++)
					UpdateChartData(sc[i], i, j);
		}



		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			dataGrid = new System.Windows.Forms.DataGrid();
			panel1 = new Panel();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dataGrid
			// 
			this.dataGrid.AllowNavigation = false;
			this.dataGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.dataGrid.DataMember = "";
			this.dataGrid.FlatMode = true;
			this.dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.Size = new System.Drawing.Size(446, 310);
			this.dataGrid.TabIndex = 0;
			// this fixes the direct draw of custom images without dirtying up the gridlines
			this.dataGrid.Paint += new System.Windows.Forms.PaintEventHandler(this.dataGrid_Paint);
			this.dataGrid.Scroll += new System.EventHandler(this.dataGrid_Scroll);
			//
			// panel1
			// 
			panel1.AutoSize = false;
			panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			panel1.Controls.AddRange( new Control[] {dataGrid} );
			panel1.Name = "panel1";
			panel1.Size = new Size(448, 312);
			panel1.TabIndex = 1;

			this.Controls.AddRange( new Control[] {panel1} );
			this.Name = "ChartDataEditor";
			this.Size = new System.Drawing.Size(448, 312);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// caption for the series
		/// </summary>
		private void PaintCaption(Graphics G, Font f, Brush b, Rectangle bounds, int seriesIndex)
		{
			// The label is centered over bounds. When more than 45 pixels are spare, bounds loses
			// 30 pixels and the series image is drawn just right of the text.
			ChartDataSeries cds = Group.ChartData[seriesIndex];
			string text = cds.Label;
			// compute size
			SizeF sf = G.MeasureString(text, f);
			// draw at the "center of the old text"
			StringFormat st = new StringFormat();
			st.Alignment = StringAlignment.Center;
			if(bounds.Width - sf.Width > 45)
			{
				bounds.Width -= 30;
				ChartConvert.DrawImage(G, 
					new Rectangle(10 + bounds.Right - (bounds.Width - (int)sf.Width)/2, bounds.Y, 30, bounds.Height), cds, Group,
					dataGrid.CaptionForeColor, dataGrid.CaptionBackColor);
			}
			G.DrawString(text, f, b, bounds, st); 
		}

		private void dataGrid_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if(Chart == null) return;
			Brush b = new SolidBrush(dataGrid.CaptionForeColor);
			Pen p = new Pen(dataGrid.CaptionForeColor);
			Rectangle rc = dataGrid.ClientRectangle;

			if(Group.ChartData.SeriesList.Count > 0)
			{
				int capOffset = 2;
				// +1 since there is some row with index 0 that we do not know
				int first = dataGrid.FirstVisibleColumn;

				for(int i=0; i<Group.ChartData.SeriesList.Count; i++)
				{
					if(i*_props+1 >= first)
					{
						// get both left and right bounds
						Rectangle leftBounds = dataGrid.GetCellBounds(0, i*_props);
						Rectangle rightBounds = dataGrid.GetCellBounds(0, i*_props+_props-1);
						Rectangle bounds;

						// if we are out on left
						if(i*_props < first)
						{
							int temp = leftBounds.Width + rightBounds.Width;
							for(int j=1; j<_props-1; j++)
							{
								Rectangle middle = dataGrid.GetCellBounds(0, i*_props+j);
								temp += middle.Width;
							}
							
							bounds = new Rectangle(rightBounds.X - temp + rightBounds.Width, rc.Y + capOffset+2, temp, dataGrid.CaptionFont.Height);
						}
						else
						{
							bounds = new Rectangle(
								leftBounds.X, 
								rc.Y + capOffset+2, 
								(rightBounds.Right - leftBounds.Left),
								dataGrid.CaptionFont.Height);
						}
						PaintCaption(e.Graphics, dataGrid.CaptionFont, b, bounds, i);
						e.Graphics.DrawLine(p, bounds.Right, bounds.Top, bounds.Right, bounds.Bottom);
						e.Graphics.DrawLine(p, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom);
					}
				}
			}
			else
			{
				StringFormat st = new StringFormat();
				st.Alignment = StringAlignment.Center;
				st.LineAlignment = StringAlignment.Center;

				string text = string.Format(Localizer.GetString("Group{0} does not have any data series.\nUse Data page to add new series."), _currentGroupIdx);

				e.Graphics.DrawString( text, dataGrid.Font, b, rc, st);
			}
			// The brush and pen are created on each paint and disposed here.
			b.Dispose();
			p.Dispose();
		}

		private void dataGrid_Scroll(object sender, System.EventArgs e)
		{
			// invalidate the caption only
			Rectangle bounds = dataGrid.ClientRectangle;
			Rectangle rc = dataGrid.GetCellBounds(0, dataGrid.FirstVisibleColumn);
			dataGrid.Invalidate(new Rectangle(bounds.X, bounds.Y, bounds.Width, rc.Y - bounds.Y));
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
			// Keeps the panel filling the control and the grid filling the panel.
			panel1.Size = this.ClientSize;
			dataGrid.Size = panel1.ClientSize;
		}

		private void _dt_ColumnChanged(object sender, System.Data.DataColumnChangeEventArgs e)
		{
			if(_initialized)
				OnDataChanged(sender, System.EventArgs.Empty);
		}

		private void TextBox_Committed(object sender, EventArgs e)
		{
			TextBox tb = ((TextBoxColumn)sender).TextBox;
			// not elegant, but simple and fast
			string text = tb.Text.Trim();
			// Empty text and NaN in either invariant or current-culture form become "(hole)", the
			// NullText set in CreateColumn. UpdateChartData then turns that empty cell into the
			// hole value.
			if(text == "" || text == "NaN" 
				|| text == float.NaN.ToString()
				|| text == double.NaN.ToString())
				tb.Text = "(hole)";
		}

		private void OnDataChanged(object sender, EventArgs e)
		{
			// The sender is the DataTable forwarded from _dt_ColumnChanged, not this control.
			if(DataChanged != null)
				DataChanged(sender, e);
		}
	}
}
