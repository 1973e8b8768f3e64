/*
 * Runs a modal dialog in which the user picks the default alias for one or more segments and adds,
 * edits or deletes user-defined aliases. Show builds the form: the constructor reduces the
 * incoming list to one entry per FullName for the grid, and grid clicks keep
 * _CurrentlySelectedAlias in step with the current row. Add and Edit bind the panel's controls to
 * a working alias, which Save Edits either copies onto the selection or appends. Deletes are only
 * queued until Save, which runs the database deletes, marks the selection as default and closes
 * with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
	public partial class SegmentNameForm : RSLDCBaseForm
	{
		#region Variables

		/// <summary>
		/// Grid data source: one Clone() result per distinct FullName; Show returns this list to
		/// the caller.
		/// </summary>
		private BindingList<Alias> _AliasList;
		/// <summary>
		/// The caller's list, which can hold several entries with the same FullName, one per
		/// segment; Save uses it to find every row to delete.
		/// </summary>
		private List<Alias> _AliasListFull;
		private Alias _CurrentlySelectedAlias;
		/// <summary>
		/// Aliases removed from the grid but not yet deleted in the database; Save flushes them,
		/// and Cancel drops them.
		/// </summary>
		private List<Alias> _DeletedAliases;
		/// <summary>
		/// Working alias bound to the edit controls: a new Alias when adding, a clone of the
		/// selection when editing.
		/// </summary>
		private Alias _EditAlias;
		private EditMode _EditMode;
		/// <summary>
		/// Its count picks the delete statement in Save and the wording of the delete prompt.
		/// </summary>
		private List<int> _SegmentIDList;
		private List<Segment> _Segments;

		#endregion

		#region Constructors

		private SegmentNameForm(List<Alias> aliasList, List<int> segmentIDList)
		{
			InitializeComponent();
			_SaveEditsButton.Image = Properties.Resources.apply;
			_CancelEditsButton.Image = Shared.Properties.Resources.cancel;
			_DeleteButton.Image = Properties.Resources.delete;
			_EditButton.Image = Properties.Resources.EditTableHS;
			_AddButton.Image = Shared.Properties.Resources.add;
			_CancelButton.Image = Shared.Properties.Resources.cancel;
			_SaveButton.Image = Properties.Resources.apply;
			_AliasGrid.SetDataGridViewDefaults();
			_AliasList = new BindingList<Alias>();
			// Grouping by FullName keeps the first of each group, so three segments that each
			// carry "Main St" give one row.
			foreach (var alias in aliasList.GroupBy(a => a.FullName).Select(a => a.First()).ToList())
			{
				_AliasList.Add(alias.Clone());
			}
			_AliasListFull = aliasList;
			_DeletedAliases = new List<Alias>();
			// Columns come from the designer's DataPropertyName settings rather than from Alias
			// properties.
			_AliasGrid.AutoGenerateColumns = false;
			_SegmentIDList = segmentIDList;
		}

		#endregion

		#region Events

		private void _AddButton_Click(object sender, EventArgs e)
		{
			try
			{
				_EditMode = EditMode.AddNew;
				// Bindings are cleared before _EditAlias is replaced, because WinForms rejects a
				// second binding to the same control property.
				UnhookAliasEditBinding();
				_EditAlias = new Alias();
				HookAliasEditBinding();
				ToggleEditModeControls(editing: true);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _AliasGrid_Click(object sender, EventArgs e)
		{
			try
			{
				UpdateCurrentlySelectedAlias();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _CancelEditsButton_Click(object sender, EventArgs e)
		{
			try
			{
				ToggleEditModeControls(editing: false);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _DeleteButton_Click(object sender, EventArgs e)
		{
			try
			{
				if (!_CurrentlySelectedAlias.UserDefined)
				{
					return;
				}
				// At least one alias must remain, so the reselection below always has a row to
				// select.
				if (_AliasList.Count < 2)
				{
					MessageBox.Show(this, "Unable to delete the last remaining alias.", "Delete Alias not Allowed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				string segmentIDMsg = string.Empty;
				if (_SegmentIDList.Count > 1)
				{
					segmentIDMsg = " Deleting this alias will remove it's association with all selected segments.";
				}
				var result = MessageBox.Show(this, "Remove the selected Alias?" + segmentIDMsg, "Delete Alias", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.No)
				{
					return;
				}
				// Only queued here; the database rows are removed in _SaveButton_Click.
				_DeletedAliases.Add(_CurrentlySelectedAlias);
				_AliasList.Remove(_CurrentlySelectedAlias);

				// Reselects the row flagged IsDefault, or row 0 if no row has that flag, and then
				// refreshes the selection, since the removed alias was current.
				var alias = _AliasList.FirstOrDefault(a => a.IsDefault);
				int row = 0;
				if (alias != null)
				{
					row = _AliasList.IndexOf(alias);
				}
				_AliasGrid.CurrentCell = _AliasGrid.Rows[row].Cells[0];
				_TableLayoutPanelOutline.Visible = false;
				UpdateCurrentlySelectedAlias();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _EditButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Grid double-clicks also arrive here, so the Visible check ignores them while the
				// edit panel is open.
				if (!_CurrentlySelectedAlias.UserDefined || !_EditButton.Visible)
				{
					return;
				}
				_EditMode = EditMode.Edit;
				UnhookAliasEditBinding();
				_EditAlias = _CurrentlySelectedAlias.Clone();
				HookAliasEditBinding();
				ToggleEditModeControls(editing: true);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void Form_Load(object sender, EventArgs e)
		{
			// The empty string lets the user choose no direction.
			string[] prefixStrings = { "", "N" , "S" , "E" , "W" , "NE" , "NW" , "SE" , "SW" };
			string[] suffixStrings = { "", "N" , "S" , "E" , "W" , "NE" , "NW" , "SE" , "SW" };
			_EditPrefixComboBox.DataSource = prefixStrings;
			_EditSuffixComboBox.DataSource = suffixStrings;

			_AliasGrid.DataSource = _AliasList;
			var alias = _AliasList.FirstOrDefault(a => a.IsDefault);
			int row = 0;
			if (alias != null)
			{
				row = _AliasList.IndexOf(alias);
			}
			// For example, if the alias at index 2 has IsDefault, row 2 becomes current; otherwise
			// row 0 does.
			_AliasGrid.CurrentCell = _AliasGrid.Rows[row].Cells[0];
			UpdateCurrentlySelectedAlias();
		}

		private void _SaveButton_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (var alias in _DeletedAliases)
				{
					// Every entry in the full list with the deleted FullName is processed, which
					// covers its rows for all segments.
					foreach (var inListAlias in _AliasListFull.Where(a => a.FullName == alias.FullName).ToList())
					{
						// A single segment is deleted by segment and alias ID; several segments
						// are passed as an XML ID string, together with the FullName, to the
						// stored procedure.
						if (_SegmentIDList.Count == 1)
						{
							Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
								"DELETE FROM [ROAD_Alias] WHERE SegmentID=@SegID AND [ID]=@ID",
								"@SegID", _SegmentIDList.First(),
								"@ID", inListAlias.ID);
						}
						else
						{
							var SegIDs = SharedUtils.CreateXmlIDString(_SegmentIDList, "Segments", "SegmentID");
							Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_MultiEditDelete_Alias",
													"@IDs", SegIDs,
													"@FullName", inListAlias.FullName);
						}
						_AliasListFull.Remove(inListAlias);
					}
					_AliasList.Remove(alias);
				}
				_DeletedAliases.Clear();
				// Sets IsDefault on the alias that equals the current selection and clears it on
				// all the others.
				foreach (var alias in _AliasList)
				{
					alias.IsDefault = alias == _CurrentlySelectedAlias;
				}
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		private void _SaveEditsButton_Click(object sender, EventArgs e)
		{
			try
			{
				// Null until Add or Edit has been clicked.
				if (_EditAlias == null)
				{
					return;
				}
				if (_EditAlias.Name.IsNullOrEmpty())
				{
					MessageBox.Show(this, "Alias requires at least a Name.", "Save Alias", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				// A case-insensitive FullName clash counts only against an alias with a different
				// ID, so saving an edit without renaming it passes.
				if (_AliasList.Where(a => a.FullName.EqualsIgnoreCase(_EditAlias.FullName) && a.ID != _EditAlias.ID).FirstOrDefault() != null)
				{
					MessageBox.Show(this, "Alias already exists", "Save Alias", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				// An edit writes the fields back onto the selected row's alias, so the grid shows
				// the change; an add appends the working alias itself.
				if (_EditMode == EditMode.Edit)
				{
					_CurrentlySelectedAlias.DirectionPrefix = _EditAlias.DirectionPrefix;
					_CurrentlySelectedAlias.DirectionSuffix = _EditAlias.DirectionSuffix;
					_CurrentlySelectedAlias.Name = _EditAlias.Name;
					_CurrentlySelectedAlias.Type = _EditAlias.Type;
				}
				else
				{
					_AliasList.Add(_EditAlias);
				}
				ToggleEditModeControls(editing: false);
			}
			catch (Exception ex)
			{
				ex.DisplayException(this);
			}
		}

		#endregion

		#region Methods

		private void HookAliasEditBinding()
		{
			_EditNameTextBox.DataBindings.Add("Text", _EditAlias, "Name", false, DataSourceUpdateMode.OnPropertyChanged);
			_EditPrefixComboBox.DataBindings.Add("SelectedItem", _EditAlias, "DirectionPrefix", false, DataSourceUpdateMode.OnPropertyChanged);
			_EditSuffixComboBox.DataBindings.Add("SelectedItem", _EditAlias, "DirectionSuffix", false, DataSourceUpdateMode.OnPropertyChanged);
			_EditTypeTextBox.DataBindings.Add("Text", _EditAlias, "Type", false, DataSourceUpdateMode.OnPropertyChanged);
		}

		/// <summary>
		/// The edit panel and the list controls swap visibility, so only one of the two is shown at
		/// a time.
		/// </summary>
		private void ToggleEditModeControls(bool editing)
		{
			_TableLayoutPanelOutline.Visible = editing;
			if (editing)
			{
				_EditPrefixComboBox.Focus();
			}
			_AddButton.Visible = !editing;
			_EditButton.Visible = !editing;
			_DeleteButton.Visible = !editing;
			_AliasGrid.Visible = !editing;
			_SaveButton.Visible = !editing;
			_CancelButton.Visible = !editing;
		}

		private void UnhookAliasEditBinding()
		{
			_EditNameTextBox.DataBindings.Clear();
			_EditPrefixComboBox.DataBindings.Clear();
			_EditSuffixComboBox.DataBindings.Clear();
			_EditTypeTextBox.DataBindings.Clear();
		}

		private void UpdateCurrentlySelectedAlias()
		{
			// Edit and Delete are enabled only when the current row holds a user-defined alias.
			var alias = _AliasGrid.CurrentRow.DataBoundItem as Alias;
			_CurrentlySelectedAlias = alias;
			if (alias != null)
			{
				_SelectedAliasTextBox.Text = alias.FullName;
			}
			_EditButton.Enabled = _CurrentlySelectedAlias != null && _CurrentlySelectedAlias.UserDefined;
			_DeleteButton.Enabled = _CurrentlySelectedAlias != null && _CurrentlySelectedAlias.UserDefined;
		}

		/// <summary>
		/// Returns the grid's aliases, with their IsDefault flags set, after Save; returns null
		/// after Cancel.
		/// </summary>
		public static List<Alias> Show(List<Alias> aliasList, List<int> segmentIDList, IWin32Window hostingWindow)
		{
			using (var f = new SegmentNameForm(aliasList, segmentIDList))
			{
				if (f.ShowDialog(hostingWindow) == DialogResult.Cancel)
				{
					return null;
				}
				return f._AliasList.ToList();
			}
		}

		#endregion

		private enum EditMode
		{
			AddNew,
			Edit
		}
	}
}
