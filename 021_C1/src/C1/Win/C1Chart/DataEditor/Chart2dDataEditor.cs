/*
 * Runs a modal grid dialog that edits one or more parallel chart data columns. A caller assigns
 * editorColumnData before showing the form. OnLoad turns each EditorColumn into a DataTable column
 * with a validating text style, then loads rows by index until every source array runs out. Hole
 * values show as "(hole)", and MyValidation checks each cell commit, holding the selection on a
 * cell whose text does not parse. On OK, buttonOK_Click rebuilds each column's Data array from the
 * table, and the caller reads the results back from the same EditorColumn objects.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
namespace C1.Win.C1Chart.DataEditor
{
	public partial class Chart2dDataEditor : System.Windows.Forms.Form
	{
		// we want to catch the WM when the data get written, 
		// in order to validate individual cell input of headerText
		internal class
			ValidatingTextColumn : DataGridTextBoxColumn
		{
			/// <summary>
			/// Handlers run inside Commit before the base class stores the text, so any text a
			/// handler puts into the TextBox is what reaches the row.
			/// </summary>
			public event EventHandler Validate;

			override protected bool Commit(CurrencyManager dataSource, int rowNum)
			{
				if (Validate != null)
				{
					this.Validate(this, EventArgs.Empty);
				}
				return base.Commit(dataSource, rowNum);
			}
		}

		private System.Windows.Forms.DataGrid dataGrid1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblMessage;
		
		/// <summary>
		/// Shared by reference with the caller, which reads the edited Data back after OK.
		/// </summary>
		private EditorColumn[] columnArray;

		private int mouseCount = 0;
		/// <summary>
		/// Set when a commit fails to parse; while it is set, CurrentCellChanged moves the
		/// selection back to lastSelectedCell.
		/// </summary>
		private bool numError = false;

		public Chart2dDataEditor()
		{
			InitializeComponent();

			Localizer.ApplyFormLocalization(this, components);
			dataTable.RowDeleted += new DataRowChangeEventHandler(this.OnRowDeleted);
		}

		private void OnRowDeleted(object sender, DataRowChangeEventArgs e)
		{
			// Accepting right after a delete removes the row from Rows, so the row count and index
			// loop in buttonOK_Click see only live rows.
			dataTable.AcceptChanges();
		}

		protected override void OnLoad(EventArgs e)
		{
			// Controls are placed first because SetUpGridForArrays widens the form against the
			// current ClientSize.
			SetupControls();
			SetUpGridForArrays();
		}

		/// <summary>
		/// float, double, DateTime and decimal are converted with the culture in cul, and the
		/// integer types use the converter's default. Any other type, or any conversion exception,
		/// gives false.
		/// </summary>
		private bool TryParse(string s, Type t)
		{
			bool ret = true;
			try
			{
				IFormatProvider ifp =cul;
				if(t.Equals(typeof(float)))
				{
					System.Convert.ToSingle(s, ifp);
				}
				else if(t.Equals(typeof(double)))
				{
					System.Convert.ToDouble(s, ifp);
				}
					
				else if(t.Equals(typeof(DateTime)))
				{
					System.Convert.ToDateTime(s, ifp);
				}
				else if(t.Equals(typeof(System.Int32)))
				{
					System.Convert.ToInt32(s);
				}
				else if(t.Equals(typeof(int)))
				{
					System.Convert.ToInt32(s);
				}
				else if(t.Equals(typeof(long)))
				{
					System.Convert.ToInt64(s);
				}
				else if(t.Equals(typeof(decimal)))
				{
					System.Convert.ToDecimal(s, ifp);
				}
				else if(t.Equals(typeof(System.Int16)))
				{
					System.Convert.ToInt16(s);
				}
				else 
				{
					ret=false;
				}
				
			}
			catch
			{
				ret=false;
			}
			return ret;
		}

		public object editorColumnData
		{
			get
			{
				return columnArray;
			}
			set
			{
				System.Type t = value.GetType();
				// An EditorColumn array is kept as is, and a single column is wrapped in a
				// one-element array; anything else throws, and a null value fails at GetType.
				if(t.IsArray && t.GetElementType().Equals(typeof(EditorColumn)))
				{
					columnArray = ((EditorColumn[])value);
				}
				else if (t.Equals(typeof(EditorColumn)))
				{
					columnArray = new EditorColumn[] {(EditorColumn)value};
				}
				else
				{
					throw new Exception(Localizer.GetString("editorColumnData setting invalid"));
				}
			}
		}

		/// <summary>
		/// A column whose array is too short gives null, and a hole gives null so the grid shows
		/// NullText. The method returns null only when no column reaches rowNdx. Example: arrays of
		/// length 3 and 5 give rows 0 to 4, with rows 3 and 4 null in the first cell, and GetRow(5)
		/// returns null, which ends the load loop.
		/// </summary>
		private System.Object[] GetRow(int rowNdx)
		{
			int columns = columnArray.Length;
			
			Object[] row = (Object[])Array.CreateInstance(typeof(Object), columns);
			Object cell_value = null;
			bool RowHasInfo=false;

			for (int columnNdx=0;(columnNdx<columns);columnNdx++)
			{
				EditorColumn column = columnArray[columnNdx];
				Array array = column.Data;
				if(rowNdx >= array.Length)
				{
					row[columnNdx]=null;
				}
				else
				{
					RowHasInfo = true;
       
					cell_value = array.GetValue(rowNdx);
					if(cell_value!=null &&(column.IsHole(cell_value)))
					{
						cell_value=null;
					}
        			
					row[columnNdx] = cell_value;
				}
			}
			return RowHasInfo ? row : null;
		}

		private void SetUpGridForArrays()
		{
			dataGrid1.AllowNavigation=false;
			dataGrid1.CaptionVisible=false;
			dataTable.Columns.Clear();
			dataTable.Clear();
			dataGrid1.TableStyles.Clear();
			// Makes dataGrid1_Paint measure the first row's top again for the new layout.
			GridTopOfFirstVisibleRow=-1;
			if(columnArray == null)
			{
				return;
			}
	
			int columns = columnArray.Length;
			
			DataGridTableStyle dts= new DataGridTableStyle();
			dts.AllowSorting = false;
			dts.RowHeaderWidth = 60;
			dts.RowHeadersVisible=true;

			// Widths add up as a 60-pixel row header, plus 130 per DateTime column and 60 per
			// other column.
			int totalWidth = dts.RowHeaderWidth;
			
			for(int i=0; i<columns;i++)
			{
				EditorColumn column = columnArray[i];
				DataColumn dc = new DataColumn(column.Name, column.DataType);
				dataTable.Columns.Add(dc);
				ValidatingTextColumn tco
					= new ValidatingTextColumn();
				tco.HeaderText = dc.ColumnName;
				tco.MappingName = dc.ColumnName;
		
				tco.FormatInfo = cul;
				// Text equal to NullText commits as a null cell, which buttonOK_Click turns back
				// into the column's hole value.
				tco.NullText = "(hole)"; 
				tco.Validate
					+= new EventHandler(MyValidation);
		
				if (dc.DataType.Equals(typeof(DateTime)))
				{
					tco.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
					tco.Format = "G";
					tco.Width = 130;
				}
				else
				{
					tco.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
					tco.Width = 60;
				}
				totalWidth+=tco.Width;
				dts.GridColumnStyles.Add(tco);
			}
			int rowcount=0;	
			dataTable.BeginLoadData();
			Object[] newrow=null;
			do
			{
				newrow = GetRow(rowcount);
				if(newrow!=null)
				{	
					// Rows load with fAcceptChanges false, and the single AcceptChanges below then
					// leaves every row Unchanged.
					dataTable.LoadDataRow(newrow, false);
					rowcount++;
				}
			} while (newrow!=null);
			dataTable.AcceptChanges();
			dataTable.EndLoadData();
			dataTable.DefaultView.AllowNew=true;		

			dataTable.DefaultView.AllowDelete=true;		
			dataGrid1.DataSource = dataTable;

			dataGrid1.TableStyles.Add(dts);

			totalWidth += 4;	// account for border
			// Example: two float columns need 60+60+60+4 = 184 pixels. The form grows only when
			// this exceeds the client width, and the frame width is added back.
			if(totalWidth>ClientSize.Width)
			{
				this.Width = totalWidth + (this.Width - ClientSize.Width);
			}
		}
		/// <summary>
		/// Draws each visible row's index inside its row header at x = 20, clipped to the grid
		/// minus its 2-pixel border.
		/// </summary>
		private void dataGrid1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int x = 20;
			int col = dataGrid1.FirstVisibleColumn;
			if(dataGrid1.TableStyles.Count >= 1 && col >=0)
			{
				Region r = e.Graphics.Clip;
				Rectangle rectDataGrid = dataGrid1.ClientRectangle;
				rectDataGrid.Inflate(-2, -2);
				rectDataGrid.Intersect(e.ClipRectangle);
				e.Graphics.SetClip(rectDataGrid);
			
				DataGridTableStyle dgts = dataGrid1.TableStyles[0];
				SolidBrush backBrush = new SolidBrush(dgts.HeaderForeColor);	
			
				Font drawFont = dgts.HeaderFont;
				try
				{
					if(	GridTopOfFirstVisibleRow < 0)
					{
						// This is computed once per grid build. Hit-testing at that height then
						// finds the first row shown after scrolling.
						GridTopOfFirstVisibleRow= dataGrid1.GetCellBounds(0,col).Top;
					}
					DataGrid.HitTestInfo hti = dataGrid1.HitTest(x, GridTopOfFirstVisibleRow);
					bool done = false;
					int row = hti.Row;
					if(row < 0)
					{
						row=0;
					}
					for(int i= row; i<dataTable.Rows.Count;i++)
					{
						Rectangle rc = dataGrid1.GetCellBounds(i, col);
						if(rectDataGrid.IntersectsWith(rc))
						{
							int y = rc.Y;
							hti = dataGrid1.HitTest(x, y);
							// Only rows whose header is on screen get a number. After the first
							// numbered row, the next row that is not a header ends the scan.
							if(hti.Type == DataGrid.HitTestType.RowHeader)
							{
								done = true;
								e.Graphics.DrawString(i.ToString(), drawFont, backBrush, x, y+2);
							}
							else if (done)
							{
								break;
							}
						}
					}
				} 
				catch
				{
					mouseCount+=1;
				}
					
				finally
				{
					backBrush.Dispose();
					// The original clip is restored even when a grid call throws.
					e.Graphics.Clip = r;
				}
			}	
		}

		/// <summary>
		/// Empty or NaN text is replaced with "(hole)" so that it commits as a hole. Text that does
		/// not parse as the column's type sets numError, records the current cell and shows the
		/// message. A valid commit right after an error only clears numError.
		/// </summary>
		private void MyValidation(Object myObject,
			EventArgs myEventArgs) 
		{
			DataGridTextBoxColumn tb =
				(DataGridTextBoxColumn) myObject;
			System.Windows.Forms.TextBox txtBox = tb.TextBox;
			string text =txtBox.Text.Trim();
			if (text == string.Empty)
			{
				txtBox.Text = "(hole)";
			}
			else if (text == "NaN" || text == float.NaN.ToString()
				|| text == double.NaN.ToString())
			{
				// NaN is matched both literally and as the current culture writes float and double
				// NaN.
				txtBox.Text = "(hole)";
			}
			else if (text != "(hole)" &&
				 !TryParse(txtBox.Text,
				dataTable.Columns[tb.MappingName].DataType)
				 )
			{
				this.lastSelectedCell = dataGrid1.CurrentCell;
				numError = true;
				lblMessage.Text = 
					Localizer.GetString("Invalid input for cell.  Original data restored.");

				lblMessage.Visible = true;
				return;
			}
			if (numError)
			{
				numError = false;
				return;
			}
			lblMessage.Visible = false;
		}
	
		private void dataGrid1_CurrentCellChanged(object sender, System.EventArgs e)
		{
			// Keeps focus on the cell that failed validation.
			if (numError) 
			{
				dataGrid1.CurrentCell = this.lastSelectedCell;
			} 

		}
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			EditorColumn[] columnArray=this.columnArray;

			int columns = columnArray.Length;
			int rows = dataTable.Rows.Count;
			
			for(int j=0; j<columns;j++)
			{
				// Each array gets exactly one element per table row, so rows added or deleted in
				// the grid change the column's length.
				Array a = Array.CreateInstance(columnArray[j].DataType, rows);
				for(int i=0; i<rows; i++)
				{
					Object obj = dataTable.Rows[i].ItemArray[j];
					// Empty cells become the column's hole value, converted to the column's type.
					if(obj == null || obj is DBNull)
					{
						C1ChartDataConverter cdc = new C1ChartDataConverter(columnArray[j].Hole);
						obj = cdc.GetDataByType(columnArray[j].DataType);
					}
					a.SetValue(obj, i);
				}

				// The type editors read this Data after ShowDialog returns the OK result that the
				// button's DialogResult supplies.
				columnArray[j].Data = a;
			}
			Close();
		}

		private void dataGrid1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button.Equals(MouseButtons.Left))
			{
				if(e.Clicks == 2)
				{
					DataGrid.HitTestInfo dataHitInfo =dataGrid1.HitTest(e.X,e.Y);
					if(dataHitInfo.Type.Equals(DataGrid.HitTestType.ColumnHeader))
					{
						// The same index serves both the DataTable and the style list, which were
						// filled in the same order.
						int dtCol = dataHitInfo.Column;	//  Will contain the clicked column
						if(dataTable.Columns[dtCol].DataType.Equals(typeof(DateTime)))
						{
							DataGridTextBoxColumn tb = (DataGridTextBoxColumn) dataGrid1.TableStyles[0].GridColumnStyles[dtCol];
							string f = tb.Format;
							// Double-clicking a DateTime header cycles the format from G to d to T
							// and back to G.
							if(f == "G")
							{
								tb.Format = "d";
							}
							else if(f == "d")
							{
								tb.Format = "T";
							}
							else
							{
								tb.Format = "G";
							}
						}
					}
				}
			}
		}
	}
}
