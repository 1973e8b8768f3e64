/*
 * Runs a modal dialog where the user picks a PR and a BMP/EMP milepoint range on it, and returns
 * the choice through GetPrMpRange. On load, the form either shows the PR it was given or opens the
 * PR search. Each new PR reloads the intersection table, which feeds the grid and seeds BMP with
 * the first milepoint and EMP with the last. Right-clicking a row selects it so the context menu
 * can copy its MP into BMP or EMP, after which EnsureValidMilepointRange moves EMP above BMP where
 * the table allows. The OK handler is the final check and closes the form only on a valid range.
 */
namespace VELVATEC.Roadsoft.Core
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Diagnostics;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using DALRINOR.Common.Extensions.PCL;
	using DALRINOR.Common.Utils;
	using DALRINOR.WinForms.Controls;
	using VELVATEC.Common.DB;
	using VELVATEC.Roadsoft.Shared;
	using VELVATEC.Roadsoft.Shared.OM;
	using DALRINOR.Roadsoft.Shared.PCL;

	public partial class SelectPrMpRangeForm : RSLDCBaseForm
	{
		/// <summary>
		/// Returns null unless the dialog ends with OK. Otherwise it returns the PR plus the BMP
		/// and EMP box text as unparsed strings, read before the using block disposes the form.
		/// </summary>
		public static object[] GetPrMpRange(PR startPR)
		{
			object[] values = null;
			using (var frm = new SelectPrMpRangeForm(startPR))
			{
				if (frm.ShowDialog(Form.ActiveForm) == DialogResult.OK)
				{
					values = new object[]
					{
						frm._CurrentPR,
						frm._BMPTextBox.Text,
						frm._EMPTextBox.Text,
					};
				}
			}

			return values;
		}

		/// <summary>
		/// Starts with no PR, so the form opens the PR search as soon as it loads.
		/// </summary>
		public static object[] GetPrMpRange()
		{
			return GetPrMpRange(null);
		}

		/// <summary>
		/// _IntTable is null until the first load and then holds the current PR's intersections
		/// ordered by MP. _CurrentPR stays null until a PR is passed in or picked.
		/// </summary>
		DataTable _IntTable;
		PR _CurrentPR;

		SelectPrMpRangeForm(PR startPR)
		{
			InitializeComponent();

			_FindPRButton.Image = Shared.Properties.Resources.find;
			_OKButton.Image = Shared.Properties.Resources.accept;
			_CancelButton.Image = Shared.Properties.Resources.cancel;
			_IntersectionsGrid.AutoGenerateColumns = false;
			_IntersectionsGrid.SetDataGridViewDefaults();

			if (startPR != null)
			{
				_CurrentPR = startPR;
			}
		}

		void _ContextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			// Both items stay disabled unless a table with rows is loaded, which keeps the menu
			// handlers from reaching a null _IntTable.
			var hasGrid = ((_IntTable != null) && (_IntTable.Rows.Count > 0));
			_SetAsBmpMenuItem.Enabled = hasGrid;
			_SetAsEmpMenuItem.Enabled = hasGrid;
		}

		void _OKButton_Click(object sender, EventArgs e)
		{
			try
			{
				// validate bmp
				decimal bmpMilepoint = 0;
				decimal empMilepoint = 0;
				// Each failed check shows a message and returns, leaving the dialog open so the
				// user can correct the values.
				if (!decimal.TryParse(_BMPTextBox.Text, out bmpMilepoint))
				{
					MessageBox.Show(this, "BMP must be a valid number.", "Select PR/Milepoint Range", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				if (!decimal.TryParse(_EMPTextBox.Text, out empMilepoint))
				{
					MessageBox.Show(this, "EMP must be a valid number.", "Select PR/Milepoint Range", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				if (bmpMilepoint < 0)
				{
					MessageBox.Show(this, "BMP must be a valid number greater than or equal to 0.000.", "Select PR/Milepoint Range", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// Equal ends are rejected, so BMP 2.5 with EMP 2.5 fails here.
				if (empMilepoint <= bmpMilepoint)
				{
					MessageBox.Show(this, "EMP must be greater than BMP.", "Select PR/Milepoint Range", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// Only this path ends the form with OK, which is the result GetPrMpRange tests
				// for.
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		void _FindPRButton_Click(object sender, EventArgs e)
		{
			try
			{
				// A null result leaves the current PR, grid and milepoints unchanged.
				var pr = SelectPRForm.GetPR();

				if (pr == null)
				{
					return;
				}

				_CurrentPR = pr;
				_PRTextBox.Text = _CurrentPR.ToString();
				LoadIntersectionsForCurrentPR();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		void _IntersectionsGrid_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
		{
			try
			{
				// RowIndex is -1 for the column header, which has no MP to copy.
				var rowIndex = e.RowIndex;
				if (rowIndex < 0)
				{
					return;
				}

				// Selecting the row and making it current before the menu opens lets the menu
				// items read the right-clicked row through CurrentRow.
				_IntersectionsGrid.ClearSelection();
				_IntersectionsGrid.Rows[rowIndex].Selected = true;
				_IntersectionsGrid.CurrentCell = _IntersectionsGrid.Rows[rowIndex].Cells[0];
			}
			catch (Exception ex)
			{
				ex.DisplayException();
			}
		}

		void Form_Load(object sender, EventArgs e)
		{
			try
			{
				// If we are passed a valid PR, then fill in the milepoint fields
				if ((_CurrentPR != null) && (_CurrentPR != PR.NULL_PRNo))
				{
					_PRTextBox.Text = _CurrentPR.ToString();
					LoadIntersectionsForCurrentPR();
				}
				else
				{
					// Otherwise, give the user the ability to do a search for the PR
					_FindPRButton_Click(null, EventArgs.Empty);
				}
			}
			catch (Exception ex)
			{
				// After a load failure, only Cancel remains usable.
				ex.DisplayException(this);

				_FindPRButton.Enabled = false;
				_OKButton.Enabled = false;
				_IntersectionsGrid.Enabled = false;
				_BMPTextBox.Enabled = false;
				_EMPTextBox.Enabled = false;
			}
		}

		void _MPTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			try
			{
				// Only backspace (char 8), digits and '.' pass; any other key is marked handled
				// and never reaches the box.
				if ((e.KeyChar != 8) && !Char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
				{
					e.Handled = true;
					return;
				}

				var tb = sender as TextBox;
				if (tb == null)
				{
					return;
				}

				// If there's a selection, ignore everything
				if (tb.SelectionLength > 0)
				{
					// Typed text replaces a selection, so the length limits are skipped.
					return;
				}

				// Also limit the length of the milepoint
				var t = tb.Text;
				var pos = t.IndexOf('.');

				// Length is checked before the key is added. "123456" refuses a seventh digit but
				// still accepts '.', and "123456.12" refuses any further digit.
				if (Char.IsDigit(e.KeyChar))
				{
					// without a decimal point, allow up to 6 characters
					// with a decimal point, allow up to 9 characters
					if (pos > -1)
						e.Handled = (t.Length >= 9);
					else
						e.Handled = (t.Length >= 6);
				}

				if ((e.KeyChar == '.') && (pos > -1))
				{
					// Only one decimal point can be written
					e.Handled = true;
				}
			}
			catch (Exception ex)
			{
				// Errors here are only traced, so a keystroke never raises a message box.
				Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") handling MPTextBox_KeyPress: " + ex.ToHumanReadableString(), typeof(SelectPrMpRangeForm).Name);
			}
		}

		void _SetAsBmpMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (_IntersectionsGrid.CurrentRow == null)
				{
					return;
				}

				var rowView = _IntersectionsGrid.CurrentRow.DataBoundItem as DataRowView;
				if (rowView == null)
				{
					return;
				}

				// Copies the row's MP, then lets EnsureValidMilepointRange adjust EMP if the range
				// is no longer valid.
				_BMPTextBox.Text = rowView["MP"].ToString();
				EnsureValidMilepointRange();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		void _SetAsEmpMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (_IntersectionsGrid.CurrentRow == null)
				{
					return;
				}

				var rowView = _IntersectionsGrid.CurrentRow.DataBoundItem as DataRowView;
				if (rowView == null)
				{
					return;
				}

				_EMPTextBox.Text = rowView["MP"].ToString();
				EnsureValidMilepointRange();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Resets an unparseable box to 0.000 and retries; then, if EMP is not above BMP, sets EMP
		/// to the first table MP greater than BMP. With rows 0.000, 1.250 and 3.500 and both boxes
		/// at 1.250, EMP becomes 3.500. If no MP exceeds BMP, EMP is left as it was, and OK rejects
		/// it.
		/// </summary>
		void EnsureValidMilepointRange()
		{
			// Make sure that BMP is a number
			decimal bmpMP = 0;
			decimal empMP = 0;
			if (!decimal.TryParse(_BMPTextBox.Text, out bmpMP))
			{
				_BMPTextBox.Text = "0.000";
				// The recursion ends once both boxes parse, which the 0.000 text ensures.
				EnsureValidMilepointRange();
				return;
			}

			if (!decimal.TryParse(_EMPTextBox.Text, out empMP))
			{
				_EMPTextBox.Text = "0.000";
				EnsureValidMilepointRange();
				return;
			}

			// EMP should be > BMP
			if (empMP > bmpMP)
			{
				return;
			}

			// Look for the first MP greater than BMP
			foreach (DataRow row in _IntTable.Rows)
			{
				var p = (decimal)row["MP"];
				if (p > bmpMP)
				{
					_EMPTextBox.Text = p.ToString();
					return;
				}
			}
		}

		void LoadIntersectionsForCurrentPR()
		{
			// set initial state
			_IntersectionsGrid.DataSource = null;
			// Clearing and disabling first means a PR without intersections leaves empty, disabled
			// boxes, so OK fails until another PR is picked.
			_BMPTextBox.Enabled = false;
			_BMPTextBox.Text = string.Empty;
			_EMPTextBox.Enabled = false;
			_EMPTextBox.Text = string.Empty;

			// ORDER BY MP lets the first and last rows below give the full span and lets
			// EnsureValidMilepointRange scan upward.
			_IntTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
				"SELECT MP, Name AS IntName FROM dbo.FW_Intersection WHERE PRNo=@PRNo ORDER BY MP",
				"@PRNo", _CurrentPR.PRNo
			);

			if (_IntTable.Rows.Count == 0)
			{
				return;
			}

			_IntersectionsGrid.DataSource = _IntTable;

			// set initial values
			var row = _IntTable.Rows[0];
			// Seeds the widest range, such as BMP 0.000 and EMP 3.500 for rows 0.000 to 3.500.
			_BMPTextBox.Text = row["MP"].ToString();

			row = _IntTable.AsEnumerable().Last();
			_EMPTextBox.Text = row["MP"].ToString();

			_BMPTextBox.Enabled = true;
			_EMPTextBox.Enabled = true;
		}
	}
}
