/*
 * A docked panel lists the stored files attached to a module's current map feature. It shows a
 * preview thumbnail for each file, filters rows by name, and offers context-menu actions to open,
 * delete, rename and show details. A selection change on the data manager sets the repopulate flag
 * and calls PopulateData. PopulateData gates the controls on the user's module permission and on
 * the selection, fills previews into the view model's table, then binds the grid to that table.
 * Each row's bound DataRowView holds the displayed name at item 1 and the file object at item 2,
 * and every action reads files from there. When the entire-selection checkbox is ticked, adding
 * and deleting extend to every feature selected on the module's map layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Culvert.Component.Managers.View;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.FileStore;
using VELVATEC.Roadsoft.Shared.Properties;

namespace VELVATEC.Roadsoft.Core {
	/// <summary>
	/// The load, delete, rename and details handlers are virtual, so a subclass can replace them
	/// while keeping the same grid and view model.
	/// </summary>
	public class DocsForm : BindingDockContent {

		#region Members

		/// <summary>
		/// Holds the details dialog only while ToolStripMenuItemDetails_Click shows it; the using
		/// block disposes it once ShowDialog returns.
		/// </summary>
		protected DocAssetInfoForm _AssetForm;

		protected IModuleDataManager _DataManager;
		private List<IFileStoreFile> _FsFiles;
		/// <summary>
		/// Map layer derived from the module type in the constructor; entire-selection add and
		/// delete read the selected feature UIDs from this layer.
		/// </summary>
		protected RoadsoftLayerType _LayerType;
		protected IModuleManager _ModuleManager;
		/// <summary>
		/// Set by form load and by feature selection changes. When true, PopulateData unbinds the
		/// grid before rebuilding it; AfterLoadImagePreview clears it again.
		/// </summary>
		private bool _RequestRepopulate;
		protected ViewManager _ViewManager;
		protected RSFileStoreViewModel _ViewModel;

		/// <summary>
		/// Reference to the Rename menu item, so the selection handler can remove it and test
		/// whether it is present.
		/// </summary>
		private ToolStripItem _RenameFileTool;
		/// <summary>
		/// These two boxes exist only during an inline rename: they are created by the Rename menu
		/// click and hidden and set to null by Rename.
		/// </summary>
		private TextBox _EditFileName;
		private TextBox _EditBackground;
		#endregion

		/// <summary>
		/// Add and entire-selection start enabled only for ReadWrite users; the checkbox is shown
		/// only when the data manager allows many selections. PopulateData recomputes these states
		/// once a selection exists.
		/// </summary>
		public DocsForm(IModuleDataManager dataManager, IModuleManager moduleManager, ViewManager viewManager) {
			InitializeComponent();

			_AddNew.Image = Resources.add;

			DALRINOR.WinForms.Controls.Utilities.SetFontForAllControls(this);

			// Runs before the menu appears, so a right-click on an unselected row first makes that
			// row the selection the menu acts on.
			contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.CellRightClickSelect);
			dataGrid.AutoGenerateColumns = false;
			DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(dataGrid);

			_ViewManager = viewManager;
			// Assigned through the property rather than the field so the CurrentFeatureIDChanged
			// subscription is made.
			DataManager = dataManager;
			_ModuleManager = moduleManager;
			_RequestRepopulate = false;

			_FsFiles = new List<IFileStoreFile>();
			_LayerType = Shared.SharedUtils.GetLayerForModule(moduleManager.ModuleType);

			_AddNew.Enabled = CoreUtils.GlobalUserInfo[_ModuleManager.ModuleType] == ModulePermissions.ReadWrite;

			_EntireSelectionCheckbox.Enabled = CoreUtils.GlobalUserInfo[_ModuleManager.ModuleType] == ModulePermissions.ReadWrite && _DataManager.AllowManySelections;
			_EntireSelectionCheckbox.Visible = _DataManager.AllowManySelections;
		}

		#region Properties

		/// <summary>
		/// The setter returns early on the same instance to avoid a second subscription, and it
		/// unsubscribes from the previous manager. Setting null, as FormClosing and Dispose do,
		/// fully detaches the form.
		/// </summary>
		protected IModuleDataManager DataManager {
			get { return _DataManager; }
			set {
				if (_DataManager == value) return;

				if (_DataManager != null) _DataManager.CurrentFeatureIDChanged -= new EventHandler(_DataManager_SelectionChanged);
				_DataManager = value;
				if (_DataManager != null) _DataManager.CurrentFeatureIDChanged += new EventHandler(_DataManager_SelectionChanged);
			}
		}

		#endregion
		#region Interface Members

		/// <summary>
		/// Called from event handlers, so errors are shown to the user instead of being thrown.
		/// Without a selection, Add, the context menu and search are disabled; Delete needs only
		/// write permission.
		/// </summary>
		protected void PopulateData() {
			try {
				var writer = CoreUtils.GlobalUserInfo[_ModuleManager.ModuleType] == ModulePermissions.ReadWrite;

				dataGrid.Refresh();
				// This takes the Rename item by its field, whatever its current position. The
				// selection handler removes it for multi-row selections and restores it.
				_RenameFileTool = toolStripMenuItemRename;

				_AddNew.Enabled = _DataManager.HasSelection() && writer;
				contextMenuStrip.Enabled = _DataManager.HasSelection();
				toolStripMenuItemDelete.Enabled = writer;
				_EntireSelectionCheckbox.Enabled = _DataManager.HasSelection() && writer && _DataManager.AllowManySelections;
				_SearchTextBox.Enabled = _DataManager.HasSelection();

				// Created lazily; assigning through the property also subscribes to FilesChanged.
				if (ViewModel == null) {
					ViewModel = new RSFileStoreViewModel(DataManager, _ModuleManager);
				}
				dataGrid.EndEdit(DataGridViewDataErrorContexts.Display);

				// On a requested repopulate the grid is detached from its data source, so the
				// binding in AfterLoadImagePreview starts fresh.
				if (_RequestRepopulate) {
					_RequestRepopulate = false;
					dataGrid.DataSource = null;
					dataGrid.DataBindings.Clear();
					dataGrid.Refresh();
					if (ViewModel == null) {
						ViewModel = new RSFileStoreViewModel(DataManager, _ModuleManager);
					}

				}
				// Order matters: previews must be written into the table before
				// AfterLoadImagePreview accepts the changes and binds the grid.
				LoadImagePreview();

				AfterLoadImagePreview();
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Detaches the handler from the old instance before attaching to the new one, so
		/// reassigning the same instance still leaves exactly one subscription.
		/// </summary>
		public RSFileStoreViewModel ViewModel {
			get { return _ViewModel; }
			set {
				if (_ViewModel != null) _ViewModel.FilesChanged -= new EventHandler(_ViewModel_FilesChanged);
				_ViewModel = value;
				if (_ViewModel != null) _ViewModel.FilesChanged += new EventHandler(_ViewModel_FilesChanged);
			}
		}

		/// <summary>
		/// Repopulates without setting the repopulate flag, so the grid is not unbound first;
		/// AfterLoadImagePreview rebinds it in either case.
		/// </summary>
		private void _ViewModel_FilesChanged(object sender, EventArgs e) {
			PopulateData();
		}

		/// <summary>
		/// Gathers the file objects of all selected rows and passes them to the view model in one
		/// call. Only a FileNotFound result produces a message.
		/// </summary>
		private void ViewSelectedFiles() {
			try {
				List<IFileStoreFile> files = new List<IFileStoreFile>();
				foreach (DataGridViewRow row in dataGrid.SelectedRows) {
					IFileStoreFile file = (row.DataBoundItem as System.Data.DataRowView).Row.ItemArray[2] as IFileStoreFile;
					files.Add(file);
				}
				FileStoreViewModelResult result = ViewModel.View(files.ToArray());
				if (result.Equals(FileStoreViewModelResult.FileNotFound)) {
					MessageBox.Show("The file does not exist in the database", "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Both handlers are removed first, so a later key press or focus loss on the same box
		/// cannot run Rename a second time for one edit.
		/// </summary>
		private void Rename() {
			_EditFileName.Leave -= new EventHandler(_EditFileName_Leave);
			_EditFileName.KeyDown -= new KeyEventHandler(_EditFileName_KeyDown);
			dataGrid.ContextMenuStrip.Enabled = true;
			// Saves only when the text differs from the cell and does not start with a dot. For
			// example, ".pdf" is rejected without a message and the box is simply dismissed.
			if (!(dataGrid.SelectedRows[0].Cells[1].Value).Equals(_EditFileName.Text) && !_EditFileName.Text.StartsWith(".")) {
				if (MessageBox.Show("Change file name to " + _EditFileName.Text + "?", "Change File Name?", MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.Yes)) {
					var mgr = new FileStoreManager(CoreUtils.GlobalUserInfo.ConnectionInfo, CoreUtils.GlobalUserInfo);
					// The bound file object's OriginalFilename is changed and saved through a new
					// FileStoreManager. The cell is then updated directly, so the grid shows the
					// new name without a repopulate.
					FileStoreFile f = (dataGrid.SelectedRows[0].DataBoundItem as System.Data.DataRowView).Row.ItemArray[2] as FileStoreFile;
					f.OriginalFilename = _EditFileName.Text;
					mgr.Save(f);
					dataGrid.SelectedRows[0].Cells[1].Value = _EditFileName.Text;
				}
			}
			_EditBackground.Hide();
			_EditBackground = null;
			_EditFileName.Hide();
			_EditFileName = null;
		}

		/// <summary>
		/// Load always forces a full repopulate, including unbinding the grid.
		/// </summary>
		protected virtual void DocsForm_Load(object sender, EventArgs e) {
			try {
				if (ViewModel == null) {
					ViewModel = new RSFileStoreViewModel(DataManager, _ModuleManager);
				}
				_RequestRepopulate = true;
				PopulateData();
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// A first pass checks every selected row before any confirmation is shown. One match in
		/// the photo store stops the whole delete.
		/// </summary>
		protected virtual void toolStripMenuItemDelete_Click(object sender, EventArgs e) {
			try {
				var writer = CoreUtils.GlobalUserInfo[_ModuleManager.ModuleType] == ModulePermissions.ReadWrite;

				foreach (DataGridViewRow row in dataGrid.SelectedRows) {
					string s = (row.DataBoundItem as DataRowView).Row.ItemArray[1].ToString();
					// files that belong to a stream crossing survey cannot be removed here
					const string query = @"SELECT *
                                            FROM dbo.FS_FileStore INNER JOIN dbo.CULV_PhotoStore
                                            ON dbo.FS_FileStore.ID = dbo.CULV_PhotoStore.FSID
                                            where @name = OriginalFilename";
					// The displayed name from item 1 is bound to @name, so the match is by
					// OriginalFilename, not by file ID.
					if (DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query, "@name", s).Rows.Count > 0) {
						StringBuilder sb = new StringBuilder();
						sb.Append("One or more of the files selected is part of a stream crossing survey and cannot be deleted here.");
						MessageBox.Show(sb.ToString(), "unable to remove selected items", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}

				// Entire-selection mode deletes the selected files from every selected map feature
				// as well as from the current one, after a single confirmation.
				if (_EntireSelectionCheckbox.Checked) {
					if (MessageBox.Show("Are you sure you want to delete file for the entire selection?", "Delete file for selection?", MessageBoxButtons.YesNo) == DialogResult.No) {
						return;
					} else {
						IEnumerable<int> uids = _ViewManager.CurrentView.MapLayers[_LayerType].SelectedUIDs;
						var featureIDs = new List<int>();
						// Lazily evaluated: the FSIDs are read from the selected rows when the
						// pairs are enumerated below.
						var fsids =
								dataGrid.SelectedRows.Cast<DataGridViewRow>()
										.AsEnumerable()
										.Select(r => (r.DataBoundItem as DataRowView).Row.ItemArray[2] as IFileStoreFile)
										.Select(f => f.FSID);
						using (var _featureView = _DataManager.FeaturesIDfromUIDs(uids)) {
							featureIDs = _featureView.AsEnumerable().Select(v => v.Field<int>("ID")).ToList();
						}
						// The current feature is always appended, even if the map selection
						// already contains it.
						featureIDs.Add(_DataManager.CurrentFeatureID);
						// Builds the cross product of features and files. For example, features
						// {10, 11} and files {5, 7} give [10,5], [10,7], [11,5], [11,7], with the
						// feature at p[0] and the FSID at p[1].
						var pairs = featureIDs.SelectMany(featureID => fsids, (featureID, fsid) => new[] { featureID, fsid });
						List<IFileStoreFile> f = new List<IFileStoreFile>();
						pairs.ToList().ForEach(p => {
							FileStoreFile file;
							// ContainsFile takes the FSID first and then the feature ID. Only
							// existing links are collected, so unlinked pairs are skipped rather
							// than treated as errors.
							if (((FileStoreManager)_ModuleManager.FileManager).ContainsFile(p[1], p[0], _ModuleManager.ModuleType, out file)) f.Add(file);
						});
						ViewModel.Delete(f.ToArray());
					}
				} else {
					if (MessageBox.Show(this, "Remove the selected document from the database?", "Delete Document", MessageBoxButtons.YesNo,
							MessageBoxIcon.Question) == DialogResult.No) {
						return;
					}
					// Single mode deletes only the file objects bound to the selected rows.
					List<IFileStoreFile> files = new List<IFileStoreFile>();
					foreach (DataGridViewRow row in dataGrid.SelectedRows) {
						files.Add((row.DataBoundItem as System.Data.DataRowView).Row.ItemArray[2] as IFileStoreFile);
					}
					ViewModel.Delete(files.ToArray());
				}
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Works only when exactly one row is selected. It overlays a borderless text box on that
		/// row's name cell and disables the grid's menu until Rename re-enables it.
		/// </summary>
		protected virtual void toolStripMenuItemRename_Click(object sender, EventArgs e) {
			if (dataGrid.SelectedRows.Count == 1) {
				dataGrid.ContextMenuStrip.Enabled = false;
				_EditFileName = new TextBox();
				Controls.Add(_EditFileName);
				_EditFileName.BorderStyle = BorderStyle.None;
				_EditFileName.Text = (dataGrid.SelectedRows[0].Cells[1].Value).ToSafeString();
				_EditFileName.Size = new Size(NameColumn.Width, dataGrid.SelectedRows[0].Height);
				// X sits 3 px past the image column. Y is the header height plus row index times
				// row height plus half the row/box height difference. For example, header 23, row
				// height 70, index 2 and box height 20 give 23 + 140 + 25 = 188 px below the grid
				// top.
				_EditFileName.Location = new Point(
					dataGrid.Location.X + ImageColumn.Width + 3,
					dataGrid.Location.Y + dataGrid.ColumnHeadersHeight + (dataGrid.SelectedRows[0].Height / 2 - _EditFileName.Height / 2) + dataGrid.SelectedRows[0].Index * dataGrid.SelectedRows[0].Height);
				_EditBackground = new TextBox();
				Controls.Add(_EditBackground);
				_EditBackground.ReadOnly = true;
				_EditBackground.MinimumSize = new Size(NameColumn.Width, dataGrid.SelectedRows[0].Height);
				_EditBackground.Location = new Point(
					dataGrid.Location.X + ImageColumn.Width + 1,
					dataGrid.Location.Y + dataGrid.ColumnHeadersHeight + dataGrid.SelectedRows[0].Index * dataGrid.SelectedRows[0].Height);
				_EditBackground.BackColor = Color.White;
				_EditBackground.BringToFront();
				_EditFileName.BringToFront();
				Refresh();
				_EditFileName.Focus();
				// Selects the text before the first dot, so "report.v2.pdf" selects "report" and
				// the extension stays unselected.
				_EditFileName.Select(0, _EditFileName.Text.IndexOf('.'));

				// Either the Return key or focus leaving the box commits the edit through Rename.
				_EditFileName.Leave += new EventHandler(_EditFileName_Leave);
				_EditFileName.KeyDown += new KeyEventHandler(_EditFileName_KeyDown);
			}
		}

		private void _EditFileName_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode.Equals(Keys.Return)) {
				Rename();
			}
		}
		private void _EditFileName_Leave(object sender, EventArgs e) {
			Rename();
		}
		/// <summary>
		/// The early return on no selection still runs the finally block, so the grid is
		/// repopulated. After the dialog, PopulateData runs from both the Disposed handler and the
		/// finally block.
		/// </summary>
		protected virtual void ToolStripMenuItemDetails_Click(object sender, EventArgs e) {
			try {
				List<IFileStoreFile> files = new List<IFileStoreFile>();
				foreach (DataGridViewRow row in dataGrid.SelectedRows) {
					files.Add((row.DataBoundItem as System.Data.DataRowView).Row.ItemArray[2] as IFileStoreFile);
				}
				if (files.Count == 0)
					return;
				using (_AssetForm = new DocAssetInfoForm(files, _ModuleManager.FileManager, _ViewManager, _ModuleManager.ModuleType, _LayerType)) {
					_AssetForm.Disposed += ((o, args) => {
						// Repopulate the docs form to refresh image previews after manually modifying files using Details form
						try {
							PopulateData();
						} catch (Exception ex) {
							CommonUtils.DisplayException(ex);
						}
					});
					_AssetForm.ShowDialog(this);
				}
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			} finally {
				// Repopulate the docs form to refresh image previews after manually modifying files using Details form
				PopulateData();
			}
		}
		/// <summary>
		/// Lets the user pick several files at once. Cancel returns without repopulating. The
		/// current feature is always appended to the target feature IDs, and the chosen files are
		/// added to every feature in that list in one call.
		/// </summary>
		private void _AddNew_Click(object sender, EventArgs e) {
			try {
				using (OpenFileDialog dialog = new OpenFileDialog()) {
					dialog.Title = "Browse for File to Associate with this Asset";
					// Restricts the dialog to the listed document, image, archive and drawing
					// extensions.
					dialog.Filter = "Formats Allowed|*.pdf;*.doc;*.docx;*.txt;*.rtf;*.odt;*.md;*.xls;*.xlsx;*.csv;*.ods;*.ppt;*.pptx;*.odp;*.jpg;*.jpeg;*.png;*.gif;*.bmp;*.tiff;*.svg;*.webp;*.zip;*.rar;*.7z;*.tar;*.gz;*.dwg;*.dxf";
					dialog.Multiselect = true;

					if (dialog.ShowDialog(this) == DialogResult.Cancel)
						return;
					List<int> featureIDs = new List<int>();
					if (_EntireSelectionCheckbox.Checked) {
						IEnumerable<int> uids = _ViewManager.CurrentView.MapLayers[_LayerType].SelectedUIDs;
						using (var _featureView = _DataManager.FeaturesIDfromUIDs(uids)) {
							featureIDs = _featureView.AsEnumerable().Select(v => v.Field<int>("ID")).ToList();
						}
					}
					featureIDs.Add(_DataManager.CurrentFeatureID);
					ViewModel.Add(dialog.FileNames, featureIDs);
				}
				PopulateData();
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// A feature selection change always forces a full repopulate.
		/// </summary>
		private void _DataManager_SelectionChanged(object sender, EventArgs e) {
			_RequestRepopulate = true;
			PopulateData();
		}

		/// <summary>
		/// Matching is case-insensitive in both directions. Searching "report.pdf" keeps a row
		/// named "report", and an empty search keeps every row because every name contains "".
		/// </summary>
		private void _SearchTextBox_Search(object sender, EventArgs e) {
			try {
				var s = _SearchTextBox.Text.ToSafeString().ToLower();
				// A row matches in either direction: the name contains the search text, or the
				// search text contains the name. Rows that do not match are hidden.
				var matches = dataGrid.Rows.Cast<DataGridViewRow>().Where(row => row.Cells[1].Value.ToSafeString().ToLower().Contains(s) | s.Contains(row.Cells[1].Value.ToSafeString().ToLower())).ToList();
				// The bound grid cannot hide its current row, so the current cell moves to a
				// matching row first.
				if (matches.Count > 0 && dataGrid.CurrentRow != null && !matches.Contains(dataGrid.CurrentRow)) {
					dataGrid.CurrentCell = matches[0].Cells[1];
				}
				foreach (DataGridViewRow row in dataGrid.Rows) {
					// The current row always stays visible. When nothing matches, it is not moved
					// and remains shown alone.
					row.Visible = matches.Contains(row) || row == dataGrid.CurrentRow;
				}
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Skipped when the view model's table is missing or not initialized. Deleted and detached
		/// rows are passed over, and each row's "Preview" column, which is bound to ImageColumn, is
		/// filled from ViewModel.Load.
		/// </summary>
		private void LoadImagePreview() {
			if (ViewModel.ViewModel == null || !ViewModel.ViewModel.IsInitialized) {
				return;
			}
			for (int i = 0; i < ViewModel.ViewModel.Rows.Count; i++) {
				try {
					System.Data.DataRow r = ViewModel.ViewModel.Rows[i];
					// Default image, replaced by the out parameter of Load.
					Image n = SystemIcons.WinLogo.ToBitmap();
					if (r.RowState == DataRowState.Deleted || r.RowState == DataRowState.Detached) {
						continue;
					}
					r.BeginEdit();
					var f = r.ItemArray[2] as IFileStoreFile;
					ViewModel.Load(out n, f);
					r.SetField<Image>("Preview", n);
					r.EndEdit();
				} catch (Exception e) {
					Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") Loading image preview: " + e, "DocsForm");
				}
			}
		}
		/// <summary>
		/// AcceptChanges turns the preview edits into committed values before binding, so they are
		/// not left pending in the table.
		/// </summary>
		public void AfterLoadImagePreview() {
			_RequestRepopulate = false;
			ViewModel.ViewModel.AcceptChanges();
			dataGrid.EndEdit(DataGridViewDataErrorContexts.Commit);
			dataGrid.DataSource = ViewModel.ViewModel;
			dataGrid.Refresh();
		}
		#endregion

		#region Event Handlers

		private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e) {

		}

		private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {

		}

		/// <summary>
		/// Opens every selected row, not only the row that was double-clicked.
		/// </summary>
		private void DataGrid_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e) {
			try {
				ViewSelectedFiles();
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void DataGrid_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e) {
		}

		/// <summary>
		/// With several rows selected, Rename is removed. Otherwise the menu is rebuilt in its
		/// designer order whenever Rename is missing, which puts Rename back in third place.
		/// </summary>
		private void dataGrid_SelectionChanged(object sender, EventArgs e) {
			if (dataGrid.SelectedRows.Count > 1) {
				contextMenuStrip.Items.Remove(_RenameFileTool);
			} else {
				if (!contextMenuStrip.Items.Contains(_RenameFileTool)) {
					while (contextMenuStrip.Items.Count > 0) {
						contextMenuStrip.Items.RemoveAt(0);
					}
					contextMenuStrip.Items.AddRange(new ToolStripItem[]
				{
					toolStripMenuItemOpen,
					toolStripMenuItemDelete,
					toolStripMenuItemRename,
					toolStripMenuItemDetails
				});
				}
			}
		}
		/// <summary>
		/// Detaching through the property unsubscribes the form, so feature selection changes no
		/// longer repopulate it.
		/// </summary>
		private void DocsForm_FormClosing(object sender, FormClosingEventArgs e) {
			try {
				DataManager = null;
			} catch (Exception ex) { CommonUtils.DisplayException(ex); }
		}

		private void ToolStripMenuItemOpen_Click(object sender, EventArgs e) {
			try {
				ViewSelectedFiles();
			} catch (Exception ex) {
				CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Each row's display rectangle is offset by the grid location and converted to screen
		/// coordinates, then compared with the cursor using strict bounds. A row already holding
		/// selected cells keeps the existing multi-row selection.
		/// </summary>
		private void CellRightClickSelect(object sender, EventArgs e) {
			var cursor = Cursor.Position;

			foreach (DataGridViewRow row in dataGrid.Rows) {
				var rectangle = dataGrid.GetRowDisplayRectangle(row.Index, true);
				rectangle.X += dataGrid.Location.X;
				rectangle.Y += dataGrid.Location.Y;
				rectangle = RectangleToScreen(rectangle);

				if (cursor.X > rectangle.X && cursor.X < rectangle.X + rectangle.Width && cursor.Y > rectangle.Y && cursor.Y < rectangle.Y + rectangle.Height && !row.HasSelectedCells()) {
					dataGrid.ClearSelection();
					row.Selected = true;
					dataGrid.CurrentCell = row.Cells[0];
					break;
				}
			}
		}

		#endregion
		/// <summary>
		/// Disables the same controls that PopulateData gates on a selection.
		/// </summary>
		public void SetEmptySelection() {
			_AddNew.Enabled = false;
			contextMenuStrip.Enabled = false;
			toolStripMenuItemDelete.Enabled = false;
			_EntireSelectionCheckbox.Enabled = false;
			_SearchTextBox.Enabled = false;
		}

		/// <summary>
		/// Each detach has its own try, so a failure in one still lets the other run and
		/// base.Dispose be called.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				try {
					if (_DataManager != null)
						DataManager = null;

				} catch (Exception ex) {
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unloading Data Manager: " + ex, "DocsForm");
				}

				try {
					if (_ViewModel != null)
						ViewModel = null;
				} catch (Exception ex) {
					Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") unloading ViewModel: " + ex, "DocsForm");
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocsForm));
			this._AddNew = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this._EntireSelectionCheckbox = new System.Windows.Forms.CheckBox();
			this.SelectedLabel = new System.Windows.Forms.Label();
			this.SelectedIcon = new System.Windows.Forms.PictureBox();
			this._SearchTextBox = new DALRINOR.WinForms.Controls.SearchTextBox();
			this.dataGrid = new System.Windows.Forms.DataGridView();
			this.ImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
			this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemRename = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SelectedIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			this.contextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// _AddNew
			// 
			this._AddNew.AutoSize = true;
			this._AddNew.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this._AddNew.Location = new System.Drawing.Point(0, 0);
			this._AddNew.Margin = new System.Windows.Forms.Padding(0);
			this._AddNew.Name = "_AddNew";
			this._AddNew.Padding = new System.Windows.Forms.Padding(1);
			this._AddNew.Size = new System.Drawing.Size(73, 25);
			this._AddNew.TabIndex = 0;
			this._AddNew.Text = "Add File";
			this._AddNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this._AddNew.UseVisualStyleBackColor = true;
			this._AddNew.Click += new System.EventHandler(this._AddNew_Click);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel1.Controls.Add(this._EntireSelectionCheckbox, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.SelectedLabel, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.SelectedIcon, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this._AddNew, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.dataGrid, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this._SearchTextBox, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 4;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(621, 552);
			this.tableLayoutPanel1.TabIndex = 2;
			// 
			// _EntireSelectionCheckbox
			// 
			this._EntireSelectionCheckbox.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this._EntireSelectionCheckbox.AutoSize = true;
			this._EntireSelectionCheckbox.Location = new System.Drawing.Point(76, 4);
			this._EntireSelectionCheckbox.Name = "_EntireSelectionCheckbox";
			this._EntireSelectionCheckbox.Size = new System.Drawing.Size(144, 17);
			this._EntireSelectionCheckbox.TabIndex = 1;
			this._EntireSelectionCheckbox.Text = "Apply to entire selection?";
			this._EntireSelectionCheckbox.UseVisualStyleBackColor = true;
			// 
			// SelectedLabel
			// 
			this.SelectedLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.SelectedLabel.AutoSize = true;
			this.tableLayoutPanel1.SetColumnSpan(this.SelectedLabel, 2);
			this.SelectedLabel.Location = new System.Drawing.Point(76, 533);
			this.SelectedLabel.Margin = new System.Windows.Forms.Padding(3);
			this.SelectedLabel.Name = "SelectedLabel";
			this.SelectedLabel.Size = new System.Drawing.Size(27, 13);
			this.SelectedLabel.TabIndex = 4;
			this.SelectedLabel.Text = "asdf";
			this.SelectedLabel.Visible = false;
			// 
			// SelectedIcon
			// 
			this.SelectedIcon.InitialImage = null;
			this.SelectedIcon.Location = new System.Drawing.Point(2, 530);
			this.SelectedIcon.Margin = new System.Windows.Forms.Padding(2);
			this.SelectedIcon.Name = "SelectedIcon";
			this.SelectedIcon.Size = new System.Drawing.Size(20, 20);
			this.SelectedIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.SelectedIcon.TabIndex = 1;
			this.SelectedIcon.TabStop = false;
			this.SelectedIcon.Visible = false;
			// 
			// _SearchTextBox
			// 
			this._SearchTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.SetColumnSpan(this._SearchTextBox, 3);
			this._SearchTextBox.Location = new System.Drawing.Point(3, 505);
			this._SearchTextBox.Name = "_SearchTextBox";
			this._SearchTextBox.SearchPrompt = "Find file...";
			this._SearchTextBox.Size = new System.Drawing.Size(615, 20);
			this._SearchTextBox.TabIndex = 8;
			this._SearchTextBox.Search += new System.EventHandler(this._SearchTextBox_Search);
			// 
			// dataGrid
			// 
			this.dataGrid.AllowUserToAddRows = false;
			this.dataGrid.AllowUserToResizeColumns = false;
			this.dataGrid.AllowUserToResizeRows = false;
			this.dataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
			this.dataGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ImageColumn,
            this.NameColumn});
			this.tableLayoutPanel1.SetColumnSpan(this.dataGrid, 2);
			this.dataGrid.ContextMenuStrip = this.contextMenuStrip;
			this.dataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dataGrid.Location = new System.Drawing.Point(3, 28);
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.ReadOnly = true;
			this.dataGrid.RowHeadersVisible = false;
			this.dataGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGrid.Size = new System.Drawing.Size(615, 471);
			this.dataGrid.TabIndex = 9;
			this.dataGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGrid_CellContentDoubleClick);
			this.dataGrid.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.DataGrid_DataBindingComplete);
			// 
			// ImageColumn
			// 
			this.ImageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ImageColumn.DataPropertyName = "Preview";
			this.ImageColumn.HeaderText = "Preview";
			this.ImageColumn.MinimumWidth = 70;
			this.ImageColumn.Name = "ImageColumn";
			this.ImageColumn.ReadOnly = true;
			this.ImageColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.ImageColumn.Width = 70;
			// 
			// NameColumn
			// 
			this.NameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.NameColumn.DataPropertyName = "File Name";
			this.NameColumn.HeaderText = "File Name";
			this.NameColumn.Name = "NameColumn";
			this.NameColumn.ReadOnly = true;
			this.dataGrid.SelectionChanged += new System.EventHandler(this.dataGrid_SelectionChanged);
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.AllowMerge = false;
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOpen,
            this.toolStripMenuItemDelete,
            this.toolStripMenuItemRename,
            this.toolStripMenuItemDetails});
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.Size = new System.Drawing.Size(110, 70);
			// 
			// toolStripMenuItemOpen
			// 
			this.toolStripMenuItemOpen.Name = "toolStripMenuItemOpen";
			this.toolStripMenuItemOpen.Size = new System.Drawing.Size(109, 22);
			this.toolStripMenuItemOpen.Text = "Open";
			this.toolStripMenuItemOpen.Click += new System.EventHandler(this.ToolStripMenuItemOpen_Click);
			// 
			// toolStripMenuItemDelete
			// 
			this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
			this.toolStripMenuItemDelete.Size = new System.Drawing.Size(109, 22);
			this.toolStripMenuItemDelete.Text = "Delete";
			this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
			// 
			// toolStripMenuItemRename
			// 
			this.toolStripMenuItemRename.Name = "toolStripMenuItemRename";
			this.toolStripMenuItemRename.Size = new System.Drawing.Size(109, 22);
			this.toolStripMenuItemRename.Text = "Rename";
			this.toolStripMenuItemRename.Click += new System.EventHandler(this.toolStripMenuItemRename_Click);
			// 
			// toolStripMenuItemDetails
			// 
			this.toolStripMenuItemDetails.Name = "toolStripMenuItemDetails";
			this.toolStripMenuItemDetails.Size = new System.Drawing.Size(109, 22);
			this.toolStripMenuItemDetails.Text = "Details";
			this.toolStripMenuItemDetails.Click += new System.EventHandler(this.ToolStripMenuItemDetails_Click);
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(20, 20);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// backgroundWorker
			// 
			this.backgroundWorker.WorkerSupportsCancellation = true;
			this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorker_DoWork);
			this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
			// 
			// DocsForm
			// 
			this.AutoHidePortion = 0.45D;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(621, 552);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DocsForm";
			this.TabText = "Documents";
			this.Text = "Documents";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DocsForm_FormClosing);
			this.Load += new System.EventHandler(this.DocsForm_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.SelectedIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			this.contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private System.ComponentModel.IContainer components;

		protected BackgroundWorker backgroundWorker;

		/// <summary>
		/// Protected so subclasses can read the checkbox and the grid.
		/// </summary>
		protected CheckBox _EntireSelectionCheckbox;
		protected DataGridView dataGrid;

		private Button _AddNew;
		private TableLayoutPanel tableLayoutPanel1;

		private DataGridViewImageColumn ImageColumn;
		private DataGridViewTextBoxColumn NameColumn;

		private ImageList imageList;

		private ContextMenuStrip contextMenuStrip;
		private ToolStripMenuItem toolStripMenuItemOpen;
		private ToolStripMenuItem toolStripMenuItemDelete;
		private ToolStripMenuItem toolStripMenuItemRename;
		private ToolStripMenuItem toolStripMenuItemDetails;

		private SearchTextBox _SearchTextBox;

		private PictureBox SelectedIcon;
		private Label SelectedLabel;
	}
}
