/*
 * Shows a modal dialog in which the user picks a control section and a begin/end milepoint range
 * within it. GetCtlSecMpRange returns the section number and the two milepoint strings, or null on
 * cancel. The section comes from the caller or from SelectControlSectionForm.
 * LoadMilepointsForCurrentCS then queries that section's segments into _CSTable, binds them to the
 * grid and prefills BMP and EMP. Right-clicking a row makes it current so the context menu can
 * copy its milepoints into the text boxes, after which ValidateMPRange adjusts EMP when it does
 * not exceed BMP. OK accepts only when both parse, BMP is at least zero and EMP exceeds BMP.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core {
	/// <summary>
	/// The SelectControlSectionRangeForm is a dialog box that allows the user selection a specific 
	/// control section and range of milepoints within that control section.
	/// </summary>
	/// <remarks>
	/// - The user can either select a control section via a <see cref="SelectControlSectionForm"/>
	/// - OR - pass in a control section in <see cref="SelectControlSectionRangeForm.GetCtlSecMpRange(int)"/> to 
	/// load the milepoints from an existing control section.
	/// - Once this locator form is called, the milepoints for the current control section are loaded and limited as
	/// user is making modifications.  Rules for limiting milepoints that will be allowed: 
	/// EMP > BMP
	/// </remarks>
	public class SelectControlSectionRangeForm : RSLDCBaseForm {
		/// <summary>
		/// Zero means no section is chosen. It is set by the constructor or the Find button, and
		/// read by Load and GetCtlSecMpRange.
		/// </summary>
		int _CurrentCS;						// int, the current control section selected from SelectControlSectionForm
		/// <summary>
		/// Null until the first load. Rows are ordered by CSBmp, which fixes the first and last
		/// rows used to prefill BMP and EMP.
		/// </summary>
		DataTable _CSTable;				// DataTable, the milepoints from db to be loaded against current control section
		System.ComponentModel.IContainer components;
		TableLayoutPanel _TableLayoutPanel;
		Label _LabelMPDefinition;
		Label _LabelSelectedCtlSec;
		Button _FindCSButton;
		TextBox _CSTextBox;
		DataGridView _MilepointGrid;
		Label _LabelBMP;
		Label _LabelEMP;
		TextBox _BMPTextBox;
		TextBox _EMPTextBox;
		Panel _DividerPanel;
		Button _OKButton;
		Button _CancelButton;
		Label _LabelHint;
		DataGridViewTextBoxColumn CSBmp;
		DataGridViewTextBoxColumn CSEMP;
		DataGridViewTextBoxColumn PRNo;
		DataGridViewTextBoxColumn RoadName;
		ContextMenuStrip _ContextMenuStrip;
		ToolStripMenuItem _SetCSBMPToolStripMenuItem;
		ToolStripMenuItem _SetCSEMPToolStripMenuItem;
		ToolStripMenuItem _SetCSBMPAndEMPToolStripMenuItem;

		/// <summary>
		/// Passes 0, which Load treats as "no section", so the section picker opens at once.
		/// </summary>
		public static object[] GetCtlSecMpRange() {
			return GetCtlSecMpRange(0);
		}

		/// <summary>
		/// Returns null unless the dialog closes with OK. Otherwise element 0 is the int section
		/// and elements 1 and 2 are the BMP and EMP strings, which the OK handler has already
		/// checked parse with 0 &lt;= BMP &lt; EMP.
		/// </summary>
		public static object[] GetCtlSecMpRange(Int32 startCS) {
			object[] tempInfo = null;

			// The values are copied out inside the using block, before the form is disposed.
			using(SelectControlSectionRangeForm ctlsecform = new SelectControlSectionRangeForm(startCS)) {
				if(ctlsecform.ShowDialog(Form.ActiveForm) == DialogResult.OK) {
					tempInfo = new object[3];
					tempInfo[0] = ctlsecform._CurrentCS;
					tempInfo[1] = ctlsecform._BMPTextBox.Text;
					tempInfo[2] = ctlsecform._EMPTextBox.Text;
				}
			}
			return tempInfo;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectControlSectionRangeForm"/> class.
		/// </summary>
		/// <param name="startCS">The start control section.</param>
		public SelectControlSectionRangeForm(Int32 startCS) {
			InitializeComponent();
			this._FindCSButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.find;
			this._OKButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
			this._CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			this._MilepointGrid.AutoGenerateColumns = false;
			DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(_MilepointGrid);

			// -1 leaves _CurrentCS at its default of 0, so -1 and 0 both mean "ask the user for a
			// section".
			if(startCS != -1) {
				this._CurrentCS = startCS;
			}
		}

		#region Event Handling Methods

		/// <summary>
		/// Handles the Load event of the SelectControlSectionRangeForm control.
		/// Loads the milepoints for the current control section.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		void SelectControlSectionRangeForm_Load(Object sender, EventArgs e) {
			try {
				// A nonzero section from the caller is loaded directly. With zero, the picker is
				// run as if Find had been clicked.
				if(this._CurrentCS != 0) {
					_CurrentCS.ToString();
					this._CSTextBox.Text = _CurrentCS.ToString();
					this.LoadMilepointsForCurrentCS();
				} else {
					this._FindCSButton_Click(null, EventArgs.Empty);
				}
			} catch(Exception ex) {
				// Only failures from the direct-load branch reach here, because the Find handler
				// catches its own. Every control except Cancel is disabled, so the dialog can only
				// be dismissed without a result.
				ex.DisplayException(this);
				this._FindCSButton.Enabled = false;
				this._OKButton.Enabled = false;
				this._MilepointGrid.Enabled = false;
				this._BMPTextBox.Enabled = false;
				this._EMPTextBox.Enabled = false;
				return;
			}
		}

		/// <summary>
		/// Handles the Click event of the _FindCSButton control.
		/// Loads the milepoints for the selected control section.
		/// </summary>
		/// <remarks>
		/// Displays <see cref="SelectControlSectionForm"/> to allow the user to select a control section.
		/// </remarks>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		void _FindCSButton_Click(Object sender, EventArgs e) {
			try {
				int tempCS = SelectControlSectionForm.GetControlSection();
				// 0 from the picker means no choice, so the previous section, grid and milepoints
				// stay as they were. On first open this leaves the text boxes empty and disabled,
				// so OK fails on parsing.
				if(tempCS == 0) {
					return;
				}
				this._CurrentCS = tempCS;
				this._CSTextBox.Text = _CurrentCS.ToString();
				this.LoadMilepointsForCurrentCS();
			} catch(Exception ex) {
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Handles the Click event of the _OKButton control.
		/// </summary>
		/// <remarks>
		/// Validates that the selected BMP and EMP are valid before returning.
		/// </remarks>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		void _OKButton_Click(Object sender, EventArgs e) {
			try {
				// The checks run in order, and the first one that fails shows its message and
				// keeps the dialog open. For example, BMP "1.5" and EMP "1.5" pass both parses and
				// the BMP >= 0 check, then stop at EMP <= BMP.
				decimal bmp = default(decimal);
				decimal emp = default(decimal);

				if(!decimal.TryParse(this._BMPTextBox.Text, out bmp)) {
					MessageBox.Show(this, "BMP must be a valid number.", "Select Control Section/Milepoint Range",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				if(!decimal.TryParse(this._EMPTextBox.Text, out emp)) {
					MessageBox.Show(this, "EMP must be a valid number.", "Select Control Section/Milepoint Range",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				if(bmp < 0) {
					MessageBox.Show(this, "BMP must be a valid number greater than or equal to 0.000.",
						"Select Control Section/Milepoint Range", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				if(emp <= bmp) {
					MessageBox.Show(this, "EMP must be greater than BMP.", "Select Control Section/Milepoint Range",
						MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// Setting DialogResult is what GetCtlSecMpRange tests after ShowDialog returns.
				this.DialogResult = DialogResult.OK;
				this.Close();
			} catch(Exception ex) {
				ex.DisplayException(this);
			}
		}

		/// <summary>
		/// Handles the KeyPress event of the MPTextBox control.
		/// </summary>
		/// <remarks>
		/// Only backspace, digits and a single decimal point are accepted, and the length of the input is limited.
		/// </remarks>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
		void _MPTextBox_KeyPress(Object sender, KeyPressEventArgs e) {
			try {
				// Backspace passes through without the length checks, since it is neither a digit
				// nor '.'.
				if(e.KeyChar == '\b' || Char.IsDigit(e.KeyChar) || e.KeyChar == '.') {
					TextBox txt = sender as TextBox;

					if(txt == null) {
						return;
					}
					// When text is selected the key is let through unchecked, because it replaces
					// the selection.
					if(txt.SelectionLength > 0) {
						return;
					}

					string temp = txt.Text;
					int decimalIndex = temp.IndexOf('.');

					// limit the input length
					if(Char.IsDigit(e.KeyChar)) {
						// For example, "123456" rejects a seventh digit, while "123.45678" (nine
						// characters) rejects any further digit.
						if(decimalIndex > -1) {
							// don't allow digit if nine character (counting decimal) string is input
							e.Handled = temp.Length >= 9;
						} else {
							// don't allow digit if no decimal and six place input
							e.Handled = temp.Length >= 6;
						}
					}

					// A second decimal point is always refused.
					if(e.KeyChar == '.' && decimalIndex > -1) {
						e.Handled = true;
					}

				} else {
					// not a valid input character, reject it.
					e.Handled = true;
				}
			} catch(Exception ex) {
				Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") handling MPTextBox_KeyPress: "
					+ ex.ToHumanReadableString(), typeof(SelectPrMpRangeForm).Name);
			}
		}

		void _ContextMenuStrip_Opening(Object sender, System.ComponentModel.CancelEventArgs e) {
			// The items are disabled when no section has loaded or the section had no segments.
			bool enabled = this._CSTable != null && this._CSTable.Rows.Count > 0;

			this._SetCSBMPToolStripMenuItem.Enabled = enabled;
			this._SetCSEMPToolStripMenuItem.Enabled = enabled;
			this._SetCSBMPAndEMPToolStripMenuItem.Enabled = enabled;
		}

		void _MilepointGrid_CellContextMenuStripNeeded(Object sender, DataGridViewCellContextMenuStripNeededEventArgs e) {
			try {
				int index = e.RowIndex;

				// A RowIndex of -1 (header) is ignored. Otherwise the right-clicked row becomes
				// selected and current, because the menu handlers read the grid's CurrentRow
				// rather than the clicked cell.
				if(index >= 0) {
					this._MilepointGrid.ClearSelection();
					this._MilepointGrid.Rows[index].Selected = true;
					this._MilepointGrid.CurrentCell = this._MilepointGrid.Rows[index].Cells[0];
				}
			} catch(Exception ex) {
				ex.DisplayException();
			}
		}

		void _SetCSBMPToolStripMenuItem_Click(Object sender, EventArgs e) {
			try {
				//Get selected row
				if(this._MilepointGrid.CurrentRow == null)	return;
				// Rows are bound from _CSTable, so each DataBoundItem is a DataRowView of that
				// table.
				DataRowView drView = this._MilepointGrid.CurrentRow.DataBoundItem as DataRowView;
				if(drView == null)	return;
				//Set BMP
				this._BMPTextBox.Text = drView["CSBMP"].ToString();
				this.ValidateMPRange();
			} catch(Exception ex) {
				ex.DisplayException(this);
			}
		}

		void _SetCSEMPToolStripMenuItem_Click(Object sender, EventArgs e) {
			try {
				//Get selected row
				if(this._MilepointGrid.CurrentRow == null)	return;
				DataRowView drView = this._MilepointGrid.CurrentRow.DataBoundItem as DataRowView;
				if(drView == null)	return;
				//Set EMP
				this._EMPTextBox.Text = drView["CSEMP"].ToString();
				// Only EMP changes here, so ValidateMPRange may move it if it no longer exceeds
				// the current BMP.
				this.ValidateMPRange();
			} catch(Exception ex) {
				ex.DisplayException(this);
			}
		}

		void _SetCSBMPAndEMPToolStripMenuItem_Click(Object sender, EventArgs e) {
			try {
				//Get selected row
				if(this._MilepointGrid.CurrentRow == null)	return;
				DataRowView drView = this._MilepointGrid.CurrentRow.DataBoundItem as DataRowView;
				if(drView == null)	return;
				//Set BMP and EMP
				this._BMPTextBox.Text = drView["CSBMP"].ToString();
				// Both values are set before validating, so a row whose EMP exceeds its BMP passes
				// ValidateMPRange unchanged.
				this._EMPTextBox.Text = drView["CSEMP"].ToString();
				this.ValidateMPRange();
			} catch(Exception ex) {
				ex.DisplayException(this);
			}
		}

		#endregion EventHandlingMethods

		/// <summary>
		/// Loads the milepoints for current CS.
		/// </summary>
		/// <remarks>
		/// - Finds all the segments with their milepoints for the
		/// selected CS.
		/// </remarks>
		void LoadMilepointsForCurrentCS() {
			// The grid and text boxes are reset before querying, so a failed or empty query leaves
			// no milepoints from a previous section. Exceptions propagate to the Load or Find
			// handler.
			this._MilepointGrid.DataSource = null;
			this._BMPTextBox.Enabled = false;
			this._BMPTextBox.Text = String.Empty;
			this._EMPTextBox.Enabled = false;
			this._EMPTextBox.Text = String.Empty;
			// DISTINCT collapses duplicate segment/alias rows. The name sort only orders rows that
			// share the same CSbmp.
			const string sql = "SELECT DISTINCT f.ControlSection, f.CSBmp, f.CSEmp, f.PRNo, alias.FullName AS Name " +
				"FROM dbo.FW_FWSegMst f INNER JOIN dbo.ROAD_AliasPR alias ON f.PRNo=alias.PRNo WHERE f.ControlSection=@CtlSec " +
				"  ORDER BY CSbmp, Name, f.ControlSection ";
			this._CSTable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql,
				"@CtlSec", this._CurrentCS);

			// With no rows the grid stays unbound and the boxes stay empty and disabled, so OK
			// rejects the dialog.
			if(this._CSTable.Rows.Count == 0) {
				return;
			}

			this._MilepointGrid.DataSource = this._CSTable;

			// For example, rows 0.000–1.200 and 1.200–2.500 prefill BMP 0.000 and EMP 2.500. EMP
			// comes from the last row in CSbmp order, which is not necessarily the largest CSEmp.
			DataRow row = this._CSTable.Rows[0];
			this._BMPTextBox.Text = row["CSBmp"].ToString();
			row = this._CSTable.AsEnumerable().Last();
			this._EMPTextBox.Text = row["CSEmp"].ToString();
			this._BMPTextBox.Enabled = true;
			this._EMPTextBox.Enabled = true;
		}

		/// <summary>
		/// Validates the BMP parameters/range.
		/// </summary>
		void ValidateMPRange() {
			// Called only after a context-menu item copies milepoints from the current row.
			decimal bmp = default(decimal);
			decimal emp = default(decimal);

			//Check BMP
			if(!decimal.TryParse(this._BMPTextBox.Text, out bmp)) {
				// The recursion ends because the next call parses "0.000". For example, BMP "abc"
				// with EMP "2" becomes BMP 0.000, then 2 > 0 returns.
				this._BMPTextBox.Text = "0.000";
				this.ValidateMPRange();
				return;
			}

			//Check EMP
			if(!decimal.TryParse(this._EMPTextBox.Text, out emp)) {
				this._EMPTextBox.Text = "0.000";
				this.ValidateMPRange();
				return;
			}

			//Check EMP greater then BMP
			if(emp > bmp)	return;

			//Get the selected row PRNo
			DataRowView drView = this._MilepointGrid.CurrentRow.DataBoundItem as DataRowView;
			// The search below is limited to segments on the same PRNo as the right-clicked row.
			if(drView == null) return;
			String selPRNo = drView["PRNo"].ToString();
			//Get the begin point greater then EMP on the selected PRNo
			foreach(DataRow curRow in this._CSTable.Rows) {
				// Rows are scanned in CSbmp order, so the first match is the lowest begin
				// milepoint on this PRNo that lies beyond EMP.
				String curPRNo = curRow["PRNo"].ToString();
				if(selPRNo == curPRNo) {
					// The direct cast needs the database to return CSBMP as a decimal value.
					decimal curBMP = (decimal)curRow["CSBMP"];
					if(curBMP > emp) {
						// The matched begin milepoint is compared only with EMP before it replaces
						// EMP.
						this._EMPTextBox.Text = curBMP.ToString();
						return;
					}
				}
			}

			//Incriment emp
			if(emp == bmp) {
				// For example, BMP 3.000 and EMP 3.000 with no later segment gives EMP 3.001.
				emp = bmp + new decimal(0.001);
				this._EMPTextBox.Text = emp.ToString();
			}
		}


		#region VS Component Designer Code

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing"><see langword="true"/> to release both managed and unmanaged resources; 
		/// <see langword="false"/> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing) {
			// components owns the context menu, which InitializeComponent created with this
			// container. The controls themselves are disposed by the base form.
			if(disposing && (this.components != null)) {
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectControlSectionRangeForm));
			this._TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._LabelMPDefinition = new System.Windows.Forms.Label();
			this._LabelSelectedCtlSec = new System.Windows.Forms.Label();
			this._FindCSButton = new System.Windows.Forms.Button();
			this._CSTextBox = new System.Windows.Forms.TextBox();
			this._MilepointGrid = new System.Windows.Forms.DataGridView();
			this.CSBmp = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CSEMP = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PRNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.RoadName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this._SetCSBMPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._SetCSEMPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._SetCSBMPAndEMPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this._LabelBMP = new System.Windows.Forms.Label();
			this._LabelEMP = new System.Windows.Forms.Label();
			this._BMPTextBox = new System.Windows.Forms.TextBox();
			this._EMPTextBox = new System.Windows.Forms.TextBox();
			this._DividerPanel = new System.Windows.Forms.Panel();
			this._OKButton = new System.Windows.Forms.Button();
			this._CancelButton = new System.Windows.Forms.Button();
			this._LabelHint = new System.Windows.Forms.Label();
			this._TableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._MilepointGrid)).BeginInit();
			this._ContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			this._TableLayoutPanel.ColumnCount = 4;
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this._TableLayoutPanel.Controls.Add(this._LabelMPDefinition, 0, 2);
			this._TableLayoutPanel.Controls.Add(this._LabelSelectedCtlSec, 0, 0);
			this._TableLayoutPanel.Controls.Add(this._FindCSButton, 0, 1);
			this._TableLayoutPanel.Controls.Add(this._CSTextBox, 1, 1);
			this._TableLayoutPanel.Controls.Add(this._MilepointGrid, 0, 3);
			this._TableLayoutPanel.Controls.Add(this._LabelBMP, 2, 4);
			this._TableLayoutPanel.Controls.Add(this._LabelEMP, 3, 4);
			this._TableLayoutPanel.Controls.Add(this._BMPTextBox, 2, 5);
			this._TableLayoutPanel.Controls.Add(this._EMPTextBox, 3, 5);
			this._TableLayoutPanel.Controls.Add(this._DividerPanel, 0, 6);
			this._TableLayoutPanel.Controls.Add(this._OKButton, 2, 7);
			this._TableLayoutPanel.Controls.Add(this._CancelButton, 3, 7);
			this._TableLayoutPanel.Controls.Add(this._LabelHint, 0, 7);
			this._TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._TableLayoutPanel.Name = "_TableLayoutPanel";
			this._TableLayoutPanel.RowCount = 8;
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 12.5F));
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this._TableLayoutPanel.Size = new System.Drawing.Size(508, 457);
			this._TableLayoutPanel.TabIndex = 1;
			// 
			// _LabelMPDefinition
			// 
			this._LabelMPDefinition.AutoSize = true;
			this._TableLayoutPanel.SetColumnSpan(this._LabelMPDefinition, 4);
			this._LabelMPDefinition.Location = new System.Drawing.Point(3, 41);
			this._LabelMPDefinition.Name = "_LabelMPDefinition";
			this._LabelMPDefinition.Size = new System.Drawing.Size(194, 13);
			this._LabelMPDefinition.TabIndex = 3;
			this._LabelMPDefinition.Text = "Milepoint Definitions for Control Section:";
			// 
			// _LabelSelectedCtlSec
			// 
			this._LabelSelectedCtlSec.AutoSize = true;
			this._TableLayoutPanel.SetColumnSpan(this._LabelSelectedCtlSec, 4);
			this._LabelSelectedCtlSec.Location = new System.Drawing.Point(3, 0);
			this._LabelSelectedCtlSec.Name = "_LabelSelectedCtlSec";
			this._LabelSelectedCtlSec.Size = new System.Drawing.Size(127, 13);
			this._LabelSelectedCtlSec.TabIndex = 0;
			this._LabelSelectedCtlSec.Text = "Selected Control Section:";
			// 
			// _FindCSButton
			// 
			this._FindCSButton.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._FindCSButton.AutoSize = true;
			this._FindCSButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._FindCSButton.Location = new System.Drawing.Point(3, 16);
			this._FindCSButton.Name = "_FindCSButton";
			this._FindCSButton.Size = new System.Drawing.Size(22, 22);
			this._FindCSButton.TabIndex = 1;
			this._FindCSButton.UseVisualStyleBackColor = true;
			this._FindCSButton.Click += new System.EventHandler(this._FindCSButton_Click);
			// 
			// _CSTextBox
			// 
			this._CSTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._TableLayoutPanel.SetColumnSpan(this._CSTextBox, 3);
			this._CSTextBox.Location = new System.Drawing.Point(31, 17);
			this._CSTextBox.Name = "_CSTextBox";
			this._CSTextBox.ReadOnly = true;
			this._CSTextBox.Size = new System.Drawing.Size(474, 20);
			this._CSTextBox.TabIndex = 2;
			// 
			// _MilepointGrid
			// 
			this._MilepointGrid.AllowUserToAddRows = false;
			this._MilepointGrid.AllowUserToDeleteRows = false;
			this._MilepointGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
			this._MilepointGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._MilepointGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CSBmp,
            this.CSEMP,
            this.PRNo,
            this.RoadName});
			this._TableLayoutPanel.SetColumnSpan(this._MilepointGrid, 4);
			this._MilepointGrid.ContextMenuStrip = this._ContextMenuStrip;
			this._MilepointGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._MilepointGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this._MilepointGrid.Location = new System.Drawing.Point(3, 57);
			this._MilepointGrid.MultiSelect = false;
			this._MilepointGrid.Name = "_MilepointGrid";
			this._MilepointGrid.ReadOnly = true;
			this._MilepointGrid.RowHeadersVisible = false;
			this._MilepointGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this._MilepointGrid.Size = new System.Drawing.Size(502, 315);
			this._MilepointGrid.TabIndex = 4;
			this._MilepointGrid.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this._MilepointGrid_CellContextMenuStripNeeded);
			// 
			// CSBmp
			// 
			this.CSBmp.DataPropertyName = "CSBMP";
			dataGridViewCellStyle7.Format = "N3";
			dataGridViewCellStyle7.NullValue = null;
			this.CSBmp.DefaultCellStyle = dataGridViewCellStyle7;
			this.CSBmp.HeaderText = "CS Bmp";
			this.CSBmp.Name = "CSBmp";
			this.CSBmp.ReadOnly = true;
			this.CSBmp.ToolTipText = "Control Section Begin Milepoint";
			this.CSBmp.Width = 70;
			// 
			// CSEMP
			// 
			this.CSEMP.DataPropertyName = "CSEMP";
			dataGridViewCellStyle8.Format = "N3";
			dataGridViewCellStyle8.NullValue = null;
			this.CSEMP.DefaultCellStyle = dataGridViewCellStyle8;
			this.CSEMP.HeaderText = "CS Emp";
			this.CSEMP.Name = "CSEMP";
			this.CSEMP.ReadOnly = true;
			this.CSEMP.ToolTipText = "Control Section End Milepoint";
			this.CSEMP.Width = 70;
			// 
			// PRNo
			// 
			this.PRNo.DataPropertyName = "PRNo";
			dataGridViewCellStyle9.Format = "##########";
			dataGridViewCellStyle9.NullValue = null;
			this.PRNo.DefaultCellStyle = dataGridViewCellStyle9;
			this.PRNo.HeaderText = "PRNo";
			this.PRNo.MaxInputLength = 10;
			this.PRNo.Name = "PRNo";
			this.PRNo.ReadOnly = true;
			this.PRNo.Width = 61;
			// 
			// RoadName
			// 
			this.RoadName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.RoadName.DataPropertyName = "Name";
			this.RoadName.HeaderText = "Name";
			this.RoadName.MaxInputLength = 255;
			this.RoadName.Name = "RoadName";
			this.RoadName.ReadOnly = true;
			// 
			// _ContextMenuStrip
			// 
			this._ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SetCSBMPToolStripMenuItem,
            this._SetCSEMPToolStripMenuItem,
            this._SetCSBMPAndEMPToolStripMenuItem});
			this._ContextMenuStrip.Name = "_ContextMenuStrip";
			this._ContextMenuStrip.Size = new System.Drawing.Size(186, 70);
			this._ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this._ContextMenuStrip_Opening);
			// 
			// _SetCSBMPToolStripMenuItem
			// 
			this._SetCSBMPToolStripMenuItem.Name = "_SetCSBMPToolStripMenuItem";
			this._SetCSBMPToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this._SetCSBMPToolStripMenuItem.Text = "Set CS BMP ";
			this._SetCSBMPToolStripMenuItem.Click += new System.EventHandler(this._SetCSBMPToolStripMenuItem_Click);
			// 
			// _SetCSEMPToolStripMenuItem
			// 
			this._SetCSEMPToolStripMenuItem.Name = "_SetCSEMPToolStripMenuItem";
			this._SetCSEMPToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this._SetCSEMPToolStripMenuItem.Text = "Set CS EMP";
			this._SetCSEMPToolStripMenuItem.Click += new System.EventHandler(this._SetCSEMPToolStripMenuItem_Click);
			// 
			// _SetCSBMPAndEMPToolStripMenuItem
			// 
			this._SetCSBMPAndEMPToolStripMenuItem.Name = "_SetCSBMPAndEMPToolStripMenuItem";
			this._SetCSBMPAndEMPToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this._SetCSBMPAndEMPToolStripMenuItem.Text = "Set CS BMP and EMP";
			this._SetCSBMPAndEMPToolStripMenuItem.Click += new System.EventHandler(this._SetCSBMPAndEMPToolStripMenuItem_Click);
			// 
			// _LabelBMP
			// 
			this._LabelBMP.AutoSize = true;
			this._LabelBMP.Location = new System.Drawing.Point(359, 375);
			this._LabelBMP.Name = "_LabelBMP";
			this._LabelBMP.Size = new System.Drawing.Size(50, 13);
			this._LabelBMP.TabIndex = 5;
			this._LabelBMP.Text = "CS BMP:";
			// 
			// _LabelEMP
			// 
			this._LabelEMP.AutoSize = true;
			this._LabelEMP.Location = new System.Drawing.Point(435, 375);
			this._LabelEMP.Name = "_LabelEMP";
			this._LabelEMP.Size = new System.Drawing.Size(50, 13);
			this._LabelEMP.TabIndex = 6;
			this._LabelEMP.Text = "CS EMP:";
			// 
			// _BMPTextBox
			// 
			this._BMPTextBox.Enabled = false;
			this._BMPTextBox.Location = new System.Drawing.Point(359, 391);
			this._BMPTextBox.Name = "_BMPTextBox";
			this._BMPTextBox.Size = new System.Drawing.Size(70, 20);
			this._BMPTextBox.TabIndex = 7;
			// 
			// _EMPTextBox
			// 
			this._EMPTextBox.Enabled = false;
			this._EMPTextBox.Location = new System.Drawing.Point(435, 391);
			this._EMPTextBox.Name = "_EMPTextBox";
			this._EMPTextBox.Size = new System.Drawing.Size(70, 20);
			this._EMPTextBox.TabIndex = 8;
			// 
			// _DividerPanel
			// 
			this._DividerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._DividerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._TableLayoutPanel.SetColumnSpan(this._DividerPanel, 4);
			this._DividerPanel.Location = new System.Drawing.Point(3, 417);
			this._DividerPanel.Name = "_DividerPanel";
			this._DividerPanel.Size = new System.Drawing.Size(502, 4);
			this._DividerPanel.TabIndex = 9;
			// 
			// _OKButton
			// 
			this._OKButton.AutoSize = true;
			this._OKButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._OKButton.Location = new System.Drawing.Point(359, 427);
			this._OKButton.MinimumSize = new System.Drawing.Size(70, 27);
			this._OKButton.Name = "_OKButton";
			this._OKButton.Padding = new System.Windows.Forms.Padding(2);
			this._OKButton.Size = new System.Drawing.Size(70, 27);
			this._OKButton.TabIndex = 10;
			this._OKButton.Text = "OK";
			this._OKButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._OKButton.UseVisualStyleBackColor = true;
			this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
			// 
			// _CancelButton
			// 
			this._CancelButton.AutoSize = true;
			this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Location = new System.Drawing.Point(435, 427);
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.Padding = new System.Windows.Forms.Padding(2);
			this._CancelButton.Size = new System.Drawing.Size(70, 27);
			this._CancelButton.TabIndex = 11;
			this._CancelButton.Text = "Cancel";
			this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _LabelHint
			// 
			this._LabelHint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));
			this._LabelHint.AutoSize = true;
			this._TableLayoutPanel.SetColumnSpan(this._LabelHint, 2);
			this._LabelHint.Location = new System.Drawing.Point(3, 434);
			this._LabelHint.Name = "_LabelHint";
			this._LabelHint.Size = new System.Drawing.Size(183, 13);
			this._LabelHint.TabIndex = 12;
			this._LabelHint.Text = "* Right-click grid for milepoint options.";
			// 
			// SelectControlSectionRangeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(508, 457);
			this.Controls.Add(this._TableLayoutPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SelectControlSectionRangeForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Control Section Range";
			this.Load += new System.EventHandler(this.SelectControlSectionRangeForm_Load);
			this._TableLayoutPanel.ResumeLayout(false);
			this._TableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._MilepointGrid)).EndInit();
			this._ContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion VS Component Designer Code
	}
}
