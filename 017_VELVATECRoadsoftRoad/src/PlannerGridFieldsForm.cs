/*
 * Lets the user choose which fields a planner grid shows and in what order, editing the DataTable
 * the caller passes in directly. The Load handler wraps that table in a DataView, binds the grid,
 * gives columns stable names based on their header text and sorts by sort order. Right-click menu
 * items set the IsSelected column for every row or for the highlighted rows. Reordering needs
 * MouseDown, then MouseMove, then DragDrop: MouseDown records the pressed row, MouseMove starts
 * the drag, and DragDrop renumbers sort orders. The search box filters the view with an escaped
 * LIKE expression.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared;


namespace VELVATEC.Roadsoft.Road
{
	/// <summary> The form for choosing and ordering the planner grid fields </summary>
	public partial class PlannerGridFieldsForm: RSLDCBaseForm
	{
		/// <summary>
		/// Stays null until Load runs. Its RowFilter only hides rows in the grid: the check
		/// handlers loop over Table.Rows, so hidden rows change too.
		/// </summary>
		private DataView _FieldsDataView = null;
		private DataTable _FieldsDT;
		/// <summary>
		/// Empty means no drag may start. Otherwise it is a DragSize box centred on the mouse-down
		/// point, and the pointer must leave it before a drag begins.
		/// </summary>
		Rectangle dragBoxFromMouseDown;
		/// <summary>
		/// Captured at mouse down, because DragDrop needs the dragged row's sort order after the
		/// grid may have scrolled.
		/// </summary>
		private int _SortOrderFromMouseDown;
		private int _RowIndexFromMouseDown;
		/// <summary>
		/// Set in DragDrop from the row under the drop point.
		/// </summary>
		private int _SortOrderOfItemUnderMouseToDrop;
		private int _RowIndexOfItemUnderMouseToDrop;

		#region Constructors
		/// <summary>
		///  Constructor for this class - sets up the planner grid fields form
		/// </summary>
		//////////////////////////////////////////////////////////////////
		public PlannerGridFieldsForm(DataTable dataTable)
		{
			InitializeComponent();
			_CancelButton.Image = Shared.Properties.Resources.cancel;
			_SaveButton.Image = Shared.Properties.Resources.accept;
			_FieldsDataGridView.SetDataGridViewDefaults();
			_FieldsDT = dataTable;
			// Creating the view and binding are deferred to Load, so a failure, such as a table
			// without a SortOrder column, is reported against the shown form.
			this.Load += (o, e) =>
			{
				try
				{
					_FieldsDataView = new DataView(_FieldsDT);
					PopulateFields();
				}
				catch (Exception ex) { ex.DisplayException(this); }
			};
		}

		#endregion

		#region event handlers
		private void _FieldsDataGridView_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				// The designer wires the context menu's own mouse events to these handlers as
				// well, so a right-click inside the menu reopens it at the cursor.
				if (e.Button != MouseButtons.Right)
					return;
				_CheckContextMenuStrip.Show(Cursor.Position);
			}
			catch (Exception ex) { ex.DisplayException(this); }
		}

		private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Using Table.Rows rather than the view means rows hidden by the search filter are
				// also checked.
				foreach (DataRow dr in _FieldsDataView.Table.Rows)
					dr["IsSelected"] = true;
			}
			catch (Exception ex) { ex.DisplayException(this); }
		}

		private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// FullRowSelect makes every highlighted cell count as a whole row. Each row is
				// mapped back to its table row by field name.
				foreach (DataGridViewRow row in _FieldsDataGridView.SelectedRows)
				{
					var fieldname = row.Cells["fieldname"].Value.ToString();
					for (var i = 0; i < _FieldsDataView.Table.Rows.Count; i++)
					{
						var dr = _FieldsDataView.Table.Rows[i];
						// The comparison ignores case. The break stops at the first match, so when
						// names repeat only the first one is changed.
						if (fieldname.ToLower() == dr["Field Name"].ToString().ToLower())
						{
							dr["IsSelected"] = true;
							break;
						}
					}
				}
			}
			catch (Exception ex) { ex.DisplayException(this); }
		}

		private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Like Check All, this clears rows the filter currently hides.
				foreach (DataRow dr in _FieldsDataView.Table.Rows)
					dr["IsSelected"] = false;
			}
			catch (Exception ex) { ex.DisplayException(this); }
		}

		private void _UnCheckHighlightedSupportsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (DataGridViewRow row in _FieldsDataGridView.SelectedRows)
				{
					// Lookup and duplicate handling work as in the Check Highlighted handler.
					var fieldname = row.Cells["fieldname"].Value.ToString();
					for (var i = 0; i < _FieldsDataView.Table.Rows.Count; i++)
					{
						var dr = _FieldsDataView.Table.Rows[i];
						if (fieldname.ToLower() == dr["Field Name"].ToString().ToLower())
						{
							dr["IsSelected"] = false;
							break;
						}
					}
				}
			}
			catch (Exception ex) { ex.DisplayException(this); }
		}

		private void PopulateFields()
		{
			// Binding generates columns from the table. The loop renames them by header text so
			// that later code can use the fixed names fieldname and sortorder.
			_FieldsDataGridView.DataSource = _FieldsDataView;

			foreach (DataGridViewColumn column in _FieldsDataGridView.Columns)
			{
				if (column.HeaderText.Equals("UserID", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "userid";
					column.Visible = false;
					column.ValueType = typeof(int);
				}

				if (column.HeaderText.Equals("IsSelected", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "isselected";
					column.Visible = true;
					// The header is blanked after matching, so the checkbox column shows no title.
					column.HeaderText = "";
					column.ValueType = typeof(bool);
				}

				if (column.HeaderText.Equals("Field Name", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "fieldname";
					column.ReadOnly = true;
				}

				if (column.HeaderText.Equals("Field Description", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "fielddesc";
					column.ReadOnly = true;
					column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
				}

				if (column.HeaderText.Equals("SortOrder", StringComparison.OrdinalIgnoreCase))
				{
					column.Name = "sortorder";
					column.ValueType = typeof(int);
					column.Visible = false;
					column.ReadOnly = true;
				}
			}
			// Sorting a bound grid sets the DataView's sort, so later sortorder changes reorder
			// the displayed rows. If there is no SortOrder column, Columns["sortorder"] is null
			// and the call throws.
			_FieldsDataGridView.Sort(_FieldsDataGridView.Columns["sortorder"], ListSortDirection.Ascending);
			_FieldsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			_FieldsDataGridView.ReadOnly = false;
		}

		private void _FieldsDataGridView_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				// The mouse locations are relative to the screen, so they must be 
				// converted to client coordinates.
				var clientPoint = _FieldsDataGridView.PointToClient(new Point(e.X, e.Y));
				// RowIndex is -1 when the drop lands on a header or on empty space, and then
				// nothing changes.
				_RowIndexOfItemUnderMouseToDrop = _FieldsDataGridView.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

				// If the drag operation was a move then remove and insert the row.
				if (_RowIndexOfItemUnderMouseToDrop != -1)
				{
					var rowUnderMouse = _FieldsDataGridView.Rows[_RowIndexOfItemUnderMouseToDrop];
					_SortOrderOfItemUnderMouseToDrop = (int)rowUnderMouse.Cells["sortorder"].Value;
					if (e.Effect == DragDropEffects.Move)
					{
						var fieldname = (e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow).Cells["fieldname"].Value.ToString();

						if (_SortOrderOfItemUnderMouseToDrop != _SortOrderFromMouseDown)
						{
							// Moving up shifts the rows in between down by one. For example,
							// dragging 5 onto 2 sets 5 to 2 and turns 2, 3, 4 into 3, 4, 5, so the
							// values stay a permutation.
							if (_SortOrderOfItemUnderMouseToDrop < _SortOrderFromMouseDown)
							{
								for (var i = 0; i < _FieldsDataView.Table.Rows.Count; i++)
								{
									var dr = _FieldsDataView.Table.Rows[i];
									// DataRow column lookup falls back to a case-insensitive
									// match, so "sortorder" finds SortOrder.
									if ((int)dr["sortorder"] == _SortOrderFromMouseDown) //rowtomove
										dr["sortorder"] = _SortOrderOfItemUnderMouseToDrop;
									else if ((int)dr["sortorder"] >= _SortOrderOfItemUnderMouseToDrop && (int)dr["sortorder"] < _SortOrderFromMouseDown)
										dr["sortorder"] = (int)dr["sortorder"] + 1;
								}
							}
							else
							{
								// Moving down shifts the rows in between up by one. For example,
								// dragging 2 onto 5 sets 2 to 5 and turns 3, 4, 5 into 2, 3, 4.
								for (var i = 0; i < _FieldsDataView.Table.Rows.Count; i++)
								{
									var dr = _FieldsDataView.Table.Rows[i];
									if ((int)dr["sortorder"] == _SortOrderFromMouseDown) //rowtomove
										dr["sortorder"] = _SortOrderOfItemUnderMouseToDrop;
									else if ((int)dr["sortorder"] > _SortOrderFromMouseDown && (int)dr["sortorder"] <= _SortOrderOfItemUnderMouseToDrop)
										dr["sortorder"] = (int)dr["sortorder"] - 1;
								}
							}
						}
					}
				}
			}
			catch (Exception ex) { ex.DisplayException(this); }
		}

		private void _FieldsDataGridView_DragOver(object sender, DragEventArgs e)
		{
			// Every drag over the grid is accepted as a move, which DragDrop checks for.
			e.Effect = DragDropEffects.Move;

			//scroll the grid automatically when dragging beneath the grid's top
			if (e.Y <= this.PointToScreen(new Point(_FieldsDataGridView.Location.X, _FieldsDataGridView.Location.Y)).Y + 40)
			{
				// Each DragOver event inside the 40-pixel top band scrolls up one row, stopping at
				// the first row. The pointer is in screen coordinates, so the grid origin is
				// converted to match.
				if (_FieldsDataGridView.FirstDisplayedScrollingRowIndex > 0)
					_FieldsDataGridView.FirstDisplayedScrollingRowIndex--;
			}

			//scroll the grid automatically when dragging above the grid's bottom
			if (e.Y >= this.PointToScreen(new Point(_FieldsDataGridView.Location.X + _FieldsDataGridView.Width, _FieldsDataGridView.Location.Y + _FieldsDataGridView.Height)).Y - 10)
				_FieldsDataGridView.FirstDisplayedScrollingRowIndex++;
		}

		private void _FieldsDataGridView_MouseMove(object sender, MouseEventArgs e)
		{
			// A drag starts only while the left button is held. The DataGridViewRow itself is the
			// drag data, which DragDrop reads back by type.
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				// If the mouse moves outside the rectangle, start the drag.
				if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
				{

					// Proceed with the drag and drop, passing in the list item.                    
					DragDropEffects dropEffect = _FieldsDataGridView.DoDragDrop(
						   _FieldsDataGridView.Rows[_RowIndexFromMouseDown],
						   DragDropEffects.Move);
				}
			}
		}

		private void _FieldsDataGridView_MouseDown(object sender, MouseEventArgs e)
		{
			// Get the index of the item the mouse is below.
			_RowIndexFromMouseDown = _FieldsDataGridView.HitTest(e.X, e.Y).RowIndex;
			// A press on a header or empty area resets the box, so moving the mouse afterwards
			// starts no drag.
			if (_RowIndexFromMouseDown != -1)
			{
				var rowFromMouseDown = _FieldsDataGridView.Rows[_RowIndexFromMouseDown];
				// The sort order is read from the displayed row. For example, with DragSize 4x4
				// and a press at (100, 50), the box below spans (98, 48) to (102, 52).
				_SortOrderFromMouseDown = (int)rowFromMouseDown.Cells["sortorder"].Value;

				// Remember the point where the mouse down occurred. 
				// The DragSize indicates the size that the mouse can move 
				// before a drag event should be started.                
				Size dragSize = SystemInformation.DragSize;

				// Create a rectangle using the DragSize, with the mouse position being
				// at the center of the rectangle.
				dragBoxFromMouseDown = new Rectangle(new Point(
							   e.X - (dragSize.Width / 2),
							   e.Y - (dragSize.Height / 2)),
						 dragSize);
			}
			else
				// Reset the rectangle if the mouse is not over an item in the grid.
				dragBoxFromMouseDown = Rectangle.Empty;
		}

		private void _SearchTextBox_Search(object sender, EventArgs e)
		{
			try
			{
				// Surrounding spaces are ignored. An empty or blank search clears the filter and
				// shows every row.
				var txt = _SearchTextBox.Text.Trim();
				if (txt.IsNullOrEmpty())
					_FieldsDataView.RowFilter = string.Empty;
				else
				{
					// The escaped text is placed inside quoted LIKE literals with wildcards on
					// both ends, so it matches anywhere in either column.
					var pattern = EscapeLikeValue(txt);
					_FieldsDataView.RowFilter =
						"[Field Name] LIKE '%" + pattern + "%' OR " +
						"[Field Description] LIKE '%" + pattern + "%'";
				}
			}
			catch (Exception ex) { ex.DisplayException(this); }
		}

		#endregion event handlers

		/// <summary>
		/// Wraps *, %, [ and ] in brackets so the DataView LIKE treats them as literals, and
		/// doubles single quotes so they stay inside the quoted string. For example, 50%'s becomes
		/// 50[%]''s.
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			var sb = new StringBuilder(value.Length);
			foreach (var c in value)
			{
				if (c == '*' || c == '%' || c == '[' || c == ']')
					sb.Append('[').Append(c).Append(']');
				else if (c == '\'')
					sb.Append("''");
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
