/*
 * Shows the release history embedded as a tab-separated text resource, one grid row per update,
 * newest version first, with the latest version's rows highlighted. The load handler restores
 * saved window state, then parses the resource into a DataTable and binds it through a sorted
 * DataView. The search box filters that view by component. A hidden button, revealed by
 * Ctrl+Shift+Alt+H, copies the latest version's updates to the clipboard as a nested HTML list
 * grouped by component. Window-state changes are written to settings once the form has been shown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using DALRINOR.Common;
using DALRINOR.Common.Utils;
using DALRINOR.DockPanelSuite;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.WinForms.Controls;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Text;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Map.Properties;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Map
{
	public class UpdateHistoryForm : RSLDCBaseForm
	{
		/// <summary>
		/// Saved window layout: bound and applied in Load, and written back to settings whenever it
		/// changes.
		/// </summary>
		FormState _FormState;
		/// <summary>
		/// Sorted view over the parsed history. It is the grid's data source and is also used by
		/// the filter and the release-text builder.
		/// </summary>
		DataView _UpdateDataView;
		/// <summary>
		/// ReleaseVersion of the first row in sorted order; it stays null when the resource has no
		/// rows.
		/// </summary>
		string _LatestVersion;

		private IContainer components;
		private TableLayoutPanel _TableLayoutPanel;
		private DataGridView _Grid;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private SearchTextBox _SearchTextBox;
		private DataGridViewTextBoxColumn _colReleaseVersion;
		private DataGridViewTextBoxColumn _colDate;
		private DataGridViewTextBoxColumn _colComponent;
		private DataGridViewTextBoxColumn _colUpdate;
		private Button _ReleaseTextButton;

		public UpdateHistoryForm()
		{
			InitializeComponent();

			// Columns come from the designer and are bound by DataPropertyName. Without this line
			// the grid would also show MajorVersion, MinorVersion and RevisionVersion.
			_Grid.AutoGenerateColumns = false;

			_Grid.Scroll += (s, sea) =>
				{
					const string timerName = "Grid_Scroll";

					// When this DelayedEvent call returns false, a timer named Grid_Scroll is
					// registered that resizes columns to their displayed cells 500 ms later on the
					// current SynchronizationContext.
					if (!DelayedEventHandler.DelayedEvent(this, timerName, true))
					{
						DelayedEventHandler.DelayedEvent(this, timerName, SynchronizationContext.Current,
							500, () => _Grid.AutoResizeColumns(
								DataGridViewAutoSizeColumnsMode.DisplayedCells), true);
					}
				};

			// Works while the grid has focus because the designer sets KeyPreview on the form.
			KeyDown += (o, e) =>
				{
					// ctrl+shift+alt+H for Hidden Hidden
					if (e.Control && e.KeyCode == Keys.H && e.Shift && e.Alt)
						_ReleaseTextButton.Visible = true;
				};
		}

		// ------------------------------------

		private void UpdateHistoryForm_Load(object sender, EventArgs e)
		{
			// A null setting means no saved state exists, so a fresh FormState is created for this
			// form; otherwise the saved one is bound and applied.
			_FormState = Settings.Default.UpdateHistoryFormState;
			if (_FormState == null)
				_FormState = new FormState(this);
			else
			{
				_FormState.BindTo(this);
				_FormState.Apply();
			}

			// ----------------------------

			var historyText = string.Empty;

			using (var sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("VELVATEC.Roadsoft.Map.Properties.RS7History.txt")))
				historyText = sr.ReadToEnd();

			try
			{
				var hTable = new DataTable();
				hTable.Columns.Add("ReleaseVersion", typeof(string));
				hTable.Columns.Add("Date", typeof(DateTime));
				hTable.Columns.Add("Component", typeof(string));
				hTable.Columns.Add("Update", typeof(string));
				hTable.Columns.Add("MajorVersion", typeof(int));
				hTable.Columns.Add("MinorVersion", typeof(byte));
				hTable.Columns.Add("RevisionVersion", typeof(byte));

				if (!string.IsNullOrEmpty(historyText))
				{
					// Each non-empty line holds version, date, component and update separated by
					// tabs. The version is then split on dots, so "7.6.2" gives major 7, minor 6,
					// revision 2. Minor and revision are byte columns, so those parts must be
					// 0–255; any parse error reaches DisplayException.
					string[] lines = historyText.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

					foreach (string line in lines)
					{
						string[] cols = line.Split('\t');
						DataRow row = hTable.NewRow();
						string relVer = cols[0];
						row["ReleaseVersion"] = relVer;
						row["Date"] = cols[1];
						row["Component"] = cols[2];
						row["Update"] = cols[3];

						string[] verParts = relVer.Split('.');
						row["MajorVersion"] = verParts[0];
						row["MinorVersion"] = verParts[1];
						row["RevisionVersion"] = verParts[2];
						hTable.Rows.Add(row);
					}
				}

				// ----------------------------

				_UpdateDataView = new DataView(hTable);
				// Sorting on the numeric parts puts 7.10.0 above 7.9.0, which a string sort on
				// ReleaseVersion would not do.
				_UpdateDataView.Sort = "MajorVersion DESC, MinorVersion DESC, RevisionVersion DESC, Component, Update";

				_Grid.DataSource = _UpdateDataView;

				if (_UpdateDataView.Table.Rows.Count > 0)
				{
					// ToTable keeps the view's sort order, so the first row is the newest version.
					_LatestVersion = _UpdateDataView.ToTable().AsEnumerable().Select(r => r["ReleaseVersion"].ToSafeString()).FirstOrDefault();
					HighlightLatestVersion();

					try
					{
						// Deselects the initially selected cell so the first row shows its
						// highlight colour rather than the selection colour.
						if (_Grid.SelectedCells.Count > 0)
							_Grid.SelectedCells[0].Selected = false;
					}
					catch (Exception ex)
					{
						Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Clearing selected cells: " + ex.ToHumanReadableString(), typeof(UpdateHistoryForm).Name);
					}
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void UpdateHistoryForm_Shown(object sender, EventArgs e)
		{
			try
			{
				// Subscribed here, after Load has bound and applied the state, so only later
				// changes write it back.
				_FormState.PropertyChanged += _FormState_PropertyChanged;
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") showing the form: " + ex, typeof(UpdateHistoryForm).Name);
			}
		}

		// ----------------------------

		private void _Grid_Scroll(object sender, ScrollEventArgs e)
		{
			const string timerName = "Grid_Scroll";

			if (!DelayedEventHandler.DelayedEvent(this, timerName, true))
			{
				DelayedEventHandler.DelayedEvent(this, timerName, SynchronizationContext.Current,
					500, () => _Grid.AutoResizeColumns(
						DataGridViewAutoSizeColumnsMode.DisplayedCells), true);
			}
		}

		private void _FormState_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			try
			{
				Settings.Default.UpdateHistoryFormState = _FormState;
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		// ----------------------------

		private void _ReleaseTextButton_Click(object sender, EventArgs e)
		{
			// Walks the underlying table in resource order and keeps only the rows of
			// _LatestVersion. Whenever the component changes, it closes the previous component's
			// list and opens a new item with a nested list. Components A, A, B therefore yield two
			// items, and grouping depends on rows of the same component being adjacent in the
			// resource.
			try
			{
				if (_UpdateDataView.Table.Rows.Count > 0)
				{
					var sb = new StringBuilder();
					sb.AppendLine("<ul>");

					var lastComponent = string.Empty;

					foreach (DataRow row in _UpdateDataView.Table.Rows)
					{
						if (row["ReleaseVersion"].ToString() == _LatestVersion)
						{
							// Need to close last in the list
							var component = row["Component"].ToString();
							if (lastComponent != component)
							{
								if (!lastComponent.IsNullOrEmpty())
								{
									sb.AppendLine("\t</ul>");
									sb.AppendLine("\t</li>");
								}
								lastComponent = component;
								sb.AppendLine("\t<li><strong>" + lastComponent + ":</strong>");
								sb.AppendLine("\t<ul>");
							}
							sb.AppendLine("\t\t<li>" + row["Update"].ToString() + "</li>");
						}
					}

					// close last in it's ul & li and end list
					sb.AppendLine("\t</ul>");
					sb.AppendLine("\t</li>");
					sb.AppendLine("</ul>");

					Clipboard.SetText(sb.ToString());

				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// An empty term clears the filter and repaints the highlight. Otherwise it filters by
		/// substring: "Map" becomes Component LIKE '%Map%'.
		/// </summary>
		private void _SearchTextBox_Search(object sender, EventArgs e)
		{
			try
			{
				var searchTerm = _SearchTextBox.Text;
				if (searchTerm.IsNullOrEmpty())
				{
					_UpdateDataView.RowFilter = string.Empty;
					HighlightLatestVersion();
				}
				else
					_UpdateDataView.RowFilter = string.Format("Component LIKE '%{0}%'", EscapeLikeValue(searchTerm));

				try
				{
					if (_Grid.SelectedCells.Count > 0)
						_Grid.SelectedCells[0].Selected = false;
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Clearing selected cells: " + ex.ToHumanReadableString(), typeof(UpdateHistoryForm).Name);
				}
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Escapes text for a DataColumn LIKE expression. Wildcards and brackets are wrapped in
		/// brackets to make them literal, and quotes are doubled to keep the string literal closed,
		/// so "a%b'c" becomes "a[%]b''c".
		/// </summary>
		private static string EscapeLikeValue(string value)
		{
			var escaped = new StringBuilder();
			foreach (char ch in value)
			{
				if (ch == '*' || ch == '%' || ch == '[' || ch == ']')
					escaped.Append('[').Append(ch).Append(']');
				else if (ch == '\'')
					escaped.Append("''");
				else
					escaped.Append(ch);
			}
			return escaped.ToString();
		}

		/// <summary>
		/// Compares the first cell, the Version column, against _LatestVersion and paints matching
		/// rows wheat.
		/// </summary>
		private void HighlightLatestVersion()
		{
			if (_UpdateDataView.Table.Rows.Count > 0)
			{
				foreach (var r in _Grid.Rows.Cast<DataGridViewRow>().Where(row => row.Cells[0].Value.ToString() == _LatestVersion))
					r.DefaultCellStyle.BackColor = System.Drawing.Color.Wheat;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Puts the search box and the hidden button in the top row, with the grid spanning both
		/// columns below. Only the Update column fills the remaining width and wraps its text.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
			_TableLayoutPanel = new TableLayoutPanel();
			_Grid = new DataGridView();
			_colReleaseVersion = new DataGridViewTextBoxColumn();
			_colDate = new DataGridViewTextBoxColumn();
			_colComponent = new DataGridViewTextBoxColumn();
			_colUpdate = new DataGridViewTextBoxColumn();
			_SearchTextBox = new SearchTextBox();
			_ReleaseTextButton = new Button();
			dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
			dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
			_TableLayoutPanel.SuspendLayout();
			((ISupportInitialize)_Grid).BeginInit();
			SuspendLayout();
			// 
			// _TableLayoutPanel
			// 
			_TableLayoutPanel.ColumnCount = 2;
			_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			_TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			_TableLayoutPanel.Controls.Add(_Grid, 0, 1);
			_TableLayoutPanel.Controls.Add(_SearchTextBox, 0, 0);
			_TableLayoutPanel.Controls.Add(_ReleaseTextButton, 1, 0);
			_TableLayoutPanel.Dock = DockStyle.Fill;
			_TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			_TableLayoutPanel.Margin = new Padding(3, 4, 3, 4);
			_TableLayoutPanel.Name = "_TableLayoutPanel";
			_TableLayoutPanel.RowCount = 2;
			_TableLayoutPanel.RowStyles.Add(new RowStyle());
			_TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 81.08108F));
			_TableLayoutPanel.Size = new System.Drawing.Size(1030, 629);
			_TableLayoutPanel.TabIndex = 0;
			// 
			// _Grid
			// 
			_Grid.AllowUserToAddRows = false;
			_Grid.AllowUserToDeleteRows = false;
			_Grid.AllowUserToResizeColumns = false;
			_Grid.AllowUserToResizeRows = false;
			_Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
			_Grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 10F);
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
			_Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			_Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			_Grid.Columns.AddRange(new DataGridViewColumn[] { _colReleaseVersion, _colDate, _colComponent, _colUpdate });
			_TableLayoutPanel.SetColumnSpan(_Grid, 2);
			_Grid.Dock = DockStyle.Fill;
			_Grid.EditMode = DataGridViewEditMode.EditProgrammatically;
			_Grid.Location = new System.Drawing.Point(3, 40);
			_Grid.Margin = new Padding(3, 4, 3, 4);
			_Grid.MultiSelect = false;
			_Grid.Name = "_Grid";
			_Grid.ReadOnly = true;
			_Grid.RowHeadersVisible = false;
			_Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			_Grid.Size = new System.Drawing.Size(1024, 585);
			_Grid.TabIndex = 1;
			_Grid.Scroll += _Grid_Scroll;
			// 
			// _colReleaseVersion
			// 
			_colReleaseVersion.DataPropertyName = "ReleaseVersion";
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.TopLeft;
			_colReleaseVersion.DefaultCellStyle = dataGridViewCellStyle2;
			_colReleaseVersion.HeaderText = "Version";
			_colReleaseVersion.Name = "_colReleaseVersion";
			_colReleaseVersion.ReadOnly = true;
			_colReleaseVersion.Width = 79;
			// 
			// _colDate
			// 
			_colDate.DataPropertyName = "Date";
			dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.TopLeft;
			_colDate.DefaultCellStyle = dataGridViewCellStyle3;
			_colDate.HeaderText = "Date";
			_colDate.Name = "_colDate";
			_colDate.ReadOnly = true;
			_colDate.Width = 63;
			// 
			// _colComponent
			// 
			_colComponent.DataPropertyName = "Component";
			dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.TopLeft;
			_colComponent.DefaultCellStyle = dataGridViewCellStyle4;
			_colComponent.HeaderText = "Component";
			_colComponent.Name = "_colComponent";
			_colComponent.ReadOnly = true;
			_colComponent.Width = 107;
			// 
			// _colUpdate
			// 
			_colUpdate.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			_colUpdate.DataPropertyName = "Update";
			dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.TopLeft;
			dataGridViewCellStyle5.WrapMode = DataGridViewTriState.True;
			_colUpdate.DefaultCellStyle = dataGridViewCellStyle5;
			_colUpdate.HeaderText = "Update";
			_colUpdate.Name = "_colUpdate";
			_colUpdate.ReadOnly = true;
			// 
			// _SearchTextBox
			// 
			_SearchTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			_SearchTextBox.Location = new System.Drawing.Point(3, 4);
			_SearchTextBox.Margin = new Padding(3, 4, 3, 4);
			_SearchTextBox.Name = "_SearchTextBox";
			_SearchTextBox.SearchPrompt = "Filter by Component";
			_SearchTextBox.Size = new System.Drawing.Size(342, 26);
			_SearchTextBox.TabIndex = 5;
			_SearchTextBox.Search += _SearchTextBox_Search;
			// 
			// _ReleaseTextButton
			// 
			_ReleaseTextButton.AutoSize = true;
			_ReleaseTextButton.Location = new System.Drawing.Point(351, 3);
			_ReleaseTextButton.Name = "_ReleaseTextButton";
			_ReleaseTextButton.Size = new System.Drawing.Size(136, 30);
			_ReleaseTextButton.TabIndex = 6;
			_ReleaseTextButton.Text = "Create Release Text";
			_ReleaseTextButton.UseVisualStyleBackColor = true;
			_ReleaseTextButton.Visible = false;
			_ReleaseTextButton.Click += _ReleaseTextButton_Click;
			// 
			// dataGridViewTextBoxColumn1
			// 
			dataGridViewTextBoxColumn1.DataPropertyName = "ReleaseVersion";
			dataGridViewTextBoxColumn1.HeaderText = "Release Version";
			dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			dataGridViewTextBoxColumn1.ReadOnly = true;
			dataGridViewTextBoxColumn1.Width = 67;
			// 
			// dataGridViewTextBoxColumn2
			// 
			dataGridViewTextBoxColumn2.DataPropertyName = "Date";
			dataGridViewTextBoxColumn2.HeaderText = "Date";
			dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			dataGridViewTextBoxColumn2.ReadOnly = true;
			dataGridViewTextBoxColumn2.Width = 55;
			// 
			// dataGridViewTextBoxColumn3
			// 
			dataGridViewTextBoxColumn3.DataPropertyName = "Component";
			dataGridViewTextBoxColumn3.HeaderText = "Component";
			dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			dataGridViewTextBoxColumn3.ReadOnly = true;
			dataGridViewTextBoxColumn3.Width = 86;
			// 
			// dataGridViewTextBoxColumn4
			// 
			dataGridViewTextBoxColumn4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			dataGridViewTextBoxColumn4.DataPropertyName = "Update";
			dataGridViewCellStyle6.WrapMode = DataGridViewTriState.True;
			dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle6;
			dataGridViewTextBoxColumn4.HeaderText = "Update";
			dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			dataGridViewTextBoxColumn4.ReadOnly = true;
			// 
			// UpdateHistoryForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(1030, 629);
			Controls.Add(_TableLayoutPanel);
			Icon = Resources.book_open_icon;
			KeyPreview = true;
			Margin = new Padding(3, 4, 3, 4);
			MinimizeBox = false;
			Name = "UpdateHistoryForm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Roadsoft Update History";
			Load += UpdateHistoryForm_Load;
			Shown += UpdateHistoryForm_Shown;
			_TableLayoutPanel.ResumeLayout(false);
			_TableLayoutPanel.PerformLayout();
			((ISupportInitialize)_Grid).EndInit();
			ResumeLayout(false);
		}
	}
}
