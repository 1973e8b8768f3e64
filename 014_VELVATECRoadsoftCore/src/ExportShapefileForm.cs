/*
 * Runs a modal dialog that exports a map layer to Shapefile, KML, DBF, File Geodatabase, CSV, TXT
 * or XML, and also builds the RALLANEX county export and two culvert uploads that return a
 * DataTable to the caller. Field choices live in _FieldsDT, which both grids show through filtered
 * views, ordered by UserSortOrder. On Export, CreateFieldnames turns the chosen rows into a SELECT
 * list. A background delegate then passes that list either to SQL stored procedures, with an
 * optional #PivotTable on the same transaction, or to an entity-mirror DAL. Most output is staged
 * in a temp folder and copied out on the UI thread, and _isBizzy blocks closing while the work
 * runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.WinForms.Controls;
using ICSharpCode.SharpZipLib.Zip;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using Utils = VELVATEC.Tatuk.Utils.Utils;
using LorlaRel.RENNORIX;
using Trace = System.Diagnostics.Trace;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Both constructors are private, so instances come only from the static entry points below.
    /// Each instance serves one export and closes itself with DialogResult.OK once the export
    /// succeeds.
    /// </summary>
    public class ExportShapefileForm : RSLDCBaseForm
    {
        #region Private Members
        /// <summary>
        /// Loaded once in the constructor. It supplies the recent export paths and the animal-crash
        /// visibility flag, and it is saved after a successful file export.
        /// </summary>
        private UserSettings _UserSettings;
        private ViewManager _ViewManager;
        /// <summary>
        /// The layer being exported. Most code casts it to RSMapLayer, and then to BuiltinMapLayer
        /// or EntityMirrorMapLayer depending on the layer type.
        /// </summary>
        private MapLayer _MapLayer;
        /// <summary>
        /// Single source for both field grids. Rows with IsSelected false show in the available
        /// grid, and rows with IsSelected true show in the export grid sorted by UserSortOrder.
        /// Selected rows are numbered 1, 2, 3 and so on, and unselected rows hold 0, so editing a
        /// row here moves it between grids.
        /// </summary>
        private DataTable _FieldsDT;
        /// <summary>
        /// Filled only by the XML branch of ExportToCSVorTXT. The RALLANEX summary reads it, and
        /// the culvert upload entry points return it to their callers.
        /// </summary>
        private DataTable _ExportDataTable;
        /// <summary>
        /// Set by the county combo handler. It stays null until a county is chosen, and
        /// ValidateExportCriteria rejects a null county for RALLANEX and culvert exports.
        /// </summary>
        private CountyLookupValue _County;
        /// <summary>
        /// Rating year from the year combo; it stays 0 until PopulateYears selects an item.
        /// </summary>
        private int _Year;
        /// <summary>
        /// A new temporary folder is created on each click of Export. Non-Geodatabase output is
        /// written here first, then MoveExport copies it out and deletes the folder.
        /// </summary>
        private string _DBStagingPath;
        /// <summary>
        /// The user's destination folder, trimmed. Only ValidateExportCriteria_ExportToPath sets
        /// it, so it stays unset for CSS uploads, which skip validation.
        /// </summary>
        private string _DBFinalPath;
        /// <summary>
        /// Label field passed to the shapefile/KML writer. The Export click fills it from the
        /// county combo text when it is empty, and CreateFieldnames falls back to RoadsoftID if it
        /// is still empty.
        /// </summary>
        private string _KMLNameField = string.Empty;

        /// <summary>
        /// True while the background export runs; ExportShapefileForm_FormClosing cancels every
        /// close attempt while it is set.
        /// </summary>
        private bool _isBizzy = false;
        /// <summary>
        /// True when the layer belongs to no Roadsoft module. Such layers skip the field grids, the
        /// saved field choices and the SQL procedures, and they export through
        /// ExportNonModuleToShapefileOrKML.
        /// </summary>
        private bool _NonModuleMapLayer = false;
        /// <summary>
        /// Set by AppendYears when a rating-history field is chosen. It makes every SQL export path
        /// build #PivotTable first, and it makes the shape export use the road pivot procedure.
        /// </summary>
        private bool _RoadPivot;
        /// <summary>
        /// Decides whether 'Export Only Selected Items' is offered and pre-checked. RALLANEX and
        /// culvert exports force it false, and the collection-area upload forces it true.
        /// </summary>
        private bool _SelectionExists;
        /// <summary>
        /// True when the layer already had a filter applied as the form loaded; it enables and
        /// checks 'Use Current Filter'.
        /// </summary>
        private bool _HasFilter;
        /// <summary>
        /// True for the two culvert upload modes. In these modes the file controls are hidden, path
        /// validation and file moving are skipped, and the result goes back as a DataTable.
        /// </summary>
        private bool _ForCSSUpload;
        /// <summary>
        /// Set by PopulateCustomFields when the layer type has custom filter fields. Only then do
        /// CreateFieldnames and the shape export pass custom-field joins.
        /// </summary>
        private bool _LayerHasCustomFields = false;
        /// <summary>
        /// Maps each custom field's SELECT fragment, such as ", cf1.Name as [Abbr]", to the extra
        /// lookup-table join it needs. The value is a single space when no extra join is needed.
        /// </summary>
        private Dictionary<string, string> _CustomField_FieldAndTables;
        /// <summary>
        /// Base join from the layer view v to its custom-field table as cf1, plus cf2 for signs.
        /// CreateFieldnames adds it once, ahead of the joins for the first custom field chosen.
        /// </summary>
        private string _CustomField_InnerJoin = null;
        /// <summary>
        /// Parallel to _columnNamesCount. Together they record which generic-field descriptions
        /// were already added in the current CreateFieldnames run and how often each was seen, so
        /// that repeats get a numbered prefix.
        /// </summary>
        private List<string> _columnNames;
        private List<int> _columnNamesCount;

        /// <summary>
        /// Name of the layer's filtered-feature table while 'Use Current Filter' is checked,
        /// otherwise null. Every data query receives it, and the pivot query joins on it.
        /// </summary>
        private string _UserFeatureTable;
        /// <summary>
        /// Output format. The entry point sets the first value, and the export type combo replaces
        /// it whenever its selection changes.
        /// </summary>
        private ExternalExportFileType _ExportFileType;
        /// <summary>
        /// The export mode of this instance; the four-argument constructor overwrites the Standard
        /// default.
        /// </summary>
        private readonly ExternalExportType _ExportType = ExternalExportType.Standard;
        /// <summary>
        /// Filter ID the layer had when the form loaded, 0 for none. The close handler restores it
        /// if the user switched filters in this dialog.
        /// </summary>
        private short _FilterIDOnOpen;
        /// <summary>
        /// First year offered by PopulateYears, computed once when the form is built. From January
        /// through March it is the previous calendar year, and from April on it is the current one.
        /// </summary>
        private int currentYear = DateTime.Now.Month <= 3 ? DateTime.Now.Year - 1 : DateTime.Now.Year;
        #endregion


        #region Interface

        /// <summary>
        /// Shows the dialog modally over the active form, preset to KML, and disposes the dialog
        /// when it closes. The dialog reports success on its own, so the result is not read.
        /// </summary>
        public static void ExportLayerAsKML(MapLayer mapLayer, ViewManager viewManager)
        {
            Form parentForm = ActiveForm;
            using (var exportForm = new ExportShapefileForm(mapLayer, viewManager, ExternalExportFileType.KML))
            {
                exportForm.ShowDialog(parentForm);
            }
        }

        /// <summary>
        /// Same as ExportLayerAsKML, but preset to Shapefile; the user can still switch format in
        /// the export type combo.
        /// </summary>
        public static void ExportLayerAsShapefile(MapLayer mapLayer, ViewManager viewManager)
        {
            Form parentForm = ActiveForm;
            using (var exportForm = new ExportShapefileForm(mapLayer, viewManager, ExternalExportFileType.Shapefile))
            {
                exportForm.ShowDialog(parentForm);
            }
        }

        /// <summary>
        /// Opens the RALLANEX mode preset to XML. Load disables the field grids and the format
        /// combo, so the user only picks a county, a year and a folder.
        /// </summary>
        public static void ExportRALLANEXFileForCouncil(MapLayer roadMapLayer, ViewManager viewManager)
        {
            Form parentForm = ActiveForm;
            using (var exportForm = new ExportShapefileForm(roadMapLayer, viewManager, ExternalExportFileType.XML, ExternalExportType.RALLANEX))
            {
                exportForm.ShowDialog(parentForm);
            }
        }

        /// <summary>
        /// Runs the culvert upload mode. It returns the exported table, or null when the dialog
        /// ends without a successful export. The table is read before the using block disposes the
        /// form.
        /// </summary>
        public static DataTable GetUploadCulvertDataForCSS(MapLayer culvertLayer, ViewManager viewManager)
        {
            Form parentForm = ActiveForm;
            using (var uploadForm = new ExportShapefileForm(culvertLayer, viewManager, ExternalExportFileType.XML, ExternalExportType.RALLANEXCulvert))
            {
                if (uploadForm.ShowDialog(parentForm) != DialogResult.OK)
                {
                    return null;
                }

                return uploadForm._ExportDataTable;
            }
        }

        /// <summary>
        /// Collection-area form of the culvert upload. Through the four-argument constructor it
        /// keeps the map selection and hides the filter controls.
        /// </summary>
        public static DataTable GetUploadCulvertCollectionRoadDataForCSS(MapLayer roadLayer, ViewManager viewManager)
        {
            Form parentForm = ActiveForm;
            using (var uploadForm = new ExportShapefileForm(roadLayer, viewManager, ExternalExportFileType.XML, ExternalExportType.RALLANEXCollectArea))
            {
                if (uploadForm.ShowDialog(parentForm) != DialogResult.OK)
                {
                    return null;
                }

                return uploadForm._ExportDataTable;
            }
        }

        /// <summary>
        /// Base constructor shared by every mode. It only sets images, event hooks and state; the
        /// fields, counties and years are loaded later in Load and Shown.
        /// </summary>
        private ExportShapefileForm(MapLayer mapLayer, ViewManager viewManager, ExternalExportFileType exportFileType)
        {
            InitializeComponent();
            _BrowseFolderButton.Image = Properties.Resources.openfolderHS;
            _CancelButton.Image = Shared.Properties.Resources.cancel;
            _ExportButton.Image = Properties.Resources.ExportFromDatabase_16x16;
            _SortUpButton.Image = Properties.Resources.arrow_up;
            _SortDownButton.Image = Properties.Resources.arrow_down;
            _FilterBuilderButton.Image = Properties.Resources.Filter2HS;
            _MoveRightButton.Image = Properties.Resources.movenext;
            _MoveLeftButton.Image = Properties.Resources.moveprevious;
            // Opening the context menu first moves the selection to the row under the pointer,
            // through CellRightClickSelect.
            _CheckContextMenuStrip.Opening += CellRightClickSelect;
            // Hovering over a grid gives it focus. CellRightClickSelect later uses that focus to
            // tell which grid the menu was opened over.
            _ExportFieldsDataGridView.MouseEnter += MouseOverExportGrid;
            _FieldsDataGridView.MouseEnter += MouseOverFieldsGrid;
            _CountyLabel.Font = new Font(_CountyLabel.Font, FontStyle.Bold);
            _YearLabel.Font = new Font(_YearLabel.Font, FontStyle.Bold);
            // Reset here; the four-argument constructor assigns the real mode after this
            // constructor returns.
            _ExportType = ExternalExportType.Standard;
            _MapLayer = mapLayer;
            _UserSettings = UserSettings.Load();
            _ViewManager = viewManager;
            _ExportFileType = exportFileType;
            _RoadPivot = false;
            // A layer whose module lookup is Unspecified counts as a non-module layer. The
            // RALLANEX modes clear this flag again.
            if ((LookupValue)SharedUtils.GetModule(((RSMapLayer)_MapLayer).RSLayerType) == (LookupValue)RoadsoftModuleType.Unspecified)
            {
                _NonModuleMapLayer = true;
            }

            //Confirm the dialog does not exceed the client screen size, adjust if necessary
            var workingArea = Screen.GetWorkingArea(this).Height;
            if (this.Height > workingArea)
            {
                // The form shrinks to 90% of the working area; for example, a 705-pixel form on a
                // 700-pixel working area becomes 630 pixels high.
                this.Height = System.Convert.ToInt32(workingArea * 0.9);
            }

            // 'Exclude Current Year' starts checked from January through June and unchecked from
            // July on. AppendYears reads it for road rating-history fields.
            _ExcludeCurrentYearCheckBox.Checked = DateTime.Now.Month <= 6;
        }

        /// <summary>
        /// Mode constructor used by the RALLANEX entry points. It runs the base constructor first,
        /// then applies the mode.
        /// </summary>
        private ExportShapefileForm(MapLayer mapLayer, ViewManager viewManager, ExternalExportFileType exportFileType, ExternalExportType exportType) : this(mapLayer, viewManager, exportFileType)
        {
            _ExportType = exportType;
            // County-level RALLANEX exports ignore the selection. The collection-area upload always
            // uses it and hides the filter controls.
            if (_ExportType == ExternalExportType.RALLANEX || _ExportType == ExternalExportType.RALLANEXCulvert)
            {
                _SelectionExists = false;
                _NonModuleMapLayer = false;
            }
            else if (_ExportType == ExternalExportType.RALLANEXCollectArea)
            {
                _SelectionExists = true;
                _FilterBuilderButton.Visible = false;
                _NonModuleMapLayer = false;
                _FilterCheckBox.Visible = false;
            }

            // CSS uploads hand data back instead of writing a file for the user. So every path and
            // file name control is hidden, and the button reads Upload.
            _ForCSSUpload = _ExportType == ExternalExportType.RALLANEXCulvert || _ExportType == ExternalExportType.RALLANEXCollectArea;
            if (_ForCSSUpload)
            {
                _ExportButton.Text = "Upload";
                _ExportTypeLabel.Visible = false;
                _LabelPath.Visible = false;
                _FileNameLabel.Visible = false;
                _ExportTypeComboBox.Visible = false;
                _PathComboBox.Visible = false;
                _BrowseFolderButton.Visible = false;
                _FileNameTextBox.Visible = false;
                _InfoLabel.Visible = false;
            }
        }
        #endregion

        #region Delegates (Events)

        private void _SelectedCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            BuildLabel();
        }

        /// <summary>
        /// Checking the box points the queries at the layer's filtered-feature table. Unchecking it
        /// sets the name to null, so no filter join is made.
        /// </summary>
        private void _FilterCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (_FilterCheckBox.Checked)
                {
                    _UserFeatureTable = ((BuiltinMapLayer)_MapLayer).UserFeatureTableName;
                }
                else
                {
                    _UserFeatureTable = null;
                }

                BuildLabel();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Lets the user pick a saved filter, applies it to the layer behind a progress dialog, and
        /// then takes the refreshed filtered-feature table name. BuildLabel runs in finally, so the
        /// label stays current after a cancel or an error.
        /// </summary>
        private void _FilterBuilderButton_Click(object sender, EventArgs e)
        {
            try
            {
                RSMapLayer layer = (RSMapLayer)_MapLayer;
                if (FilterListForm.GetFilterIDAndName(layer.FilterBuilder, true, out short filterID, out string filterName))
                {
                    // If the box was unchecked, checking it raises CheckStateChanged, which sets
                    // _UserFeatureTable before the filter is applied. The name is read again after
                    // the filter runs.
                    _FilterCheckBox.Enabled = true;
                    _FilterCheckBox.Checked = true;

                    // Captured on the UI thread and handed to ApplyFilter, which runs inside the
                    // progress runner.
                    var uiContext = SynchronizationContext.Current;

                    using (var progress = new LongProcessRunnerForm(() =>
                    {
                        layer.FilterBuilder.Clear();
                        layer.FilterBuilder.ApplyFilter(uiContext, filterID);
                    }, "Applying filter..."))
                    {
                        Cursor = Cursors.WaitCursor;
                        progress.ShowDialog(this);
                        Cursor = Cursors.Default;
                    }

                    _UserFeatureTable = ((BuiltinMapLayer)layer).UserFeatureTableName;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
            finally
            {
                BuildLabel();
            }
        }

        /// <summary>
        /// The folder picker starts at the path already typed, or at the user's Documents folder
        /// when the box is empty. Cancel or an empty result leaves the path unchanged.
        /// </summary>
        private void _BrowseFolderButton_Click(object sender, EventArgs e)
        {
            try
            {
                string filePath = string.Empty;
                using (var folderBrowser = new FolderBrowserDialog())
                {
                    folderBrowser.Description = "Select a folder to export the file to:";
                    string selectedPath = _PathComboBox.Text;
                    if (string.IsNullOrEmpty(selectedPath))
                    {
                        selectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }

                    folderBrowser.SelectedPath = selectedPath;
                    folderBrowser.ShowNewFolderButton = true;
                    if (folderBrowser.ShowDialog(this) == DialogResult.Cancel)
                    {
                        return;
                    }

                    filePath = folderBrowser.SelectedPath;
                }

                if (string.IsNullOrEmpty(filePath))
                {
                    return;
                }

                _PathComboBox.Text = filePath;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Closing still goes through ExportShapefileForm_FormClosing, which restores the layer's
        /// original filter.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Runs as the context menu opens. It offsets each row rectangle of the focused grid by the
        /// grid and panel locations, converts it to screen coordinates, and finds the row under the
        /// pointer. If that row has no selected cells, it becomes the only selection. A row already
        /// selected keeps the whole selection, so the menu acts on it.
        /// </summary>
        private void CellRightClickSelect(object sender, EventArgs e)
        {
            Point cPt = Cursor.Position;
            DataGridView datagrid;
            if (_ExportFieldsDataGridView.Focused)
            {
                datagrid = _ExportFieldsDataGridView;
            }
            else
            {
                datagrid = _FieldsDataGridView;
            }

            foreach (DataGridViewRow row in datagrid.Rows)
            {
                Rectangle cellRectangle = datagrid.GetRowDisplayRectangle(row.Index, true);
                if (_ExportFieldsDataGridView.Focused)
                {
                    cellRectangle.X += datagrid.Location.X + _ExportFieldsTableLayoutPanel.Location.X;
                    cellRectangle.Y += datagrid.Location.Y + _ExportFieldsTableLayoutPanel.Location.Y;
                }
                else
                {
                    cellRectangle.X += datagrid.Location.X + _FieldsTableLayoutPanel.Location.X;
                    cellRectangle.Y += datagrid.Location.Y + _FieldsTableLayoutPanel.Location.Y;
                }

                cellRectangle = RectangleToScreen(cellRectangle);
                if (cPt.X > cellRectangle.X && cPt.X < cellRectangle.X + cellRectangle.Width && cPt.Y > cellRectangle.Y && cPt.Y < cellRectangle.Y + cellRectangle.Height)
                {
                    if (!row.HasSelectedCells())
                    {
                        datagrid.ClearSelection();
                        row.Selected = true;
                        datagrid.CurrentCell = row.Cells[2];
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Stays hooked up only in RALLANEX modes; Load detaches it in Standard mode. It builds the
        /// file name from a prefix, the county description with spaces turned into underscores, and
        /// the year. For example, in culvert mode 'Alpha Beta' with year Y gives
        /// 'CulvertAlpha_BetaY'.
        /// </summary>
        private void _CountyComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                _County = (CountyLookupValue)_CountyComboBox.SelectedItem;
                if (_ExportType == ExternalExportType.RALLANEXCulvert)
                {
                    _FileNameTextBox.Text = "Culvert" + _County.Description.Replace(" ", "_") + _Year.ToSafeString();
                }
                else if (_ExportType == ExternalExportType.RALLANEXCollectArea)
                {
                    _FileNameTextBox.Text = "CollectionArea" + _County.Description.Replace(" ", "_") + _Year.ToSafeString();
                }
                else
                {
                    _FileNameTextBox.Text = _County.Description.Replace(" ", "_") + _Year.ToSafeString();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        private void MouseOverExportGrid(object sender, EventArgs e)
        {
            _ExportFieldsDataGridView.Focus();
        }

        private void MouseOverFieldsGrid(object sender, EventArgs e)
        {
            _FieldsDataGridView.Focus();
        }

        /// <summary>
        /// Uses the same naming rule as the county handler, but only once a county is chosen.
        /// PopulateYears runs after PopulateCounties, so this handler replaces the year 0 in the
        /// name the county handler built first.
        /// </summary>
        private void _YearComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                _Year = (int)_YearComboBox.SelectedItem;
                if (_County != null)
                {
                    if (_ExportType == ExternalExportType.RALLANEXCulvert)
                    {
                        _FileNameTextBox.Text = "Culvert" + _County.Description.Replace(" ", "_") + _Year.ToSafeString();
                    }
                    else if (_ExportType == ExternalExportType.RALLANEXCollectArea)
                    {
                        _FileNameTextBox.Text = "CollectionArea" + _County.Description.Replace(" ", "_") + _Year.ToSafeString();
                    }
                    else
                    {
                        _FileNameTextBox.Text = _County.Description.Replace(" ", "_") + _Year.ToSafeString();
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Row index and sort order of the row under the drop point, set by
        /// _ExportFieldsDataGridView_DragDrop.
        /// </summary>
        private int _RowIndexOfItemUnderMouseToDrop;
        private int _SortOrderOfItemUnderMouseToDrop;
        /// <summary>
        /// Reorders the export fields by rewriting UserSortOrder in _FieldsDT; the grid's view
        /// sorts on that column, so the rows move. Dragging order 5 onto 2 gives it 2 and shifts
        /// 2–4 to 3–5. Dragging 2 onto 5 gives it 5 and shifts 3–5 to 2–4. A drop on the same
        /// order, or off every row, changes nothing.
        /// </summary>
        private void _ExportFieldsDataGridView_DragDrop(object sender, DragEventArgs e)
        {
            // The mouse locations are relative to the screen, so they must be 
            // converted to client coordinates.
            Point clientPoint = _ExportFieldsDataGridView.PointToClient(new Point(e.X, e.Y));

            // Get the row index of the item the mouse is below. 
            _RowIndexOfItemUnderMouseToDrop = _ExportFieldsDataGridView.HitTest(clientPoint.X, clientPoint.Y).RowIndex;

            // If the drag operation was a move then remove and insert the row.
            if (_RowIndexOfItemUnderMouseToDrop != -1)
            {
                DataGridViewRow currentRow = _ExportFieldsDataGridView.Rows[_RowIndexOfItemUnderMouseToDrop];
                _SortOrderOfItemUnderMouseToDrop = (int)currentRow.Cells["usersortorderexport"].Value;
                if (e.Effect == DragDropEffects.Move)
                {
                    var rowToMove = e.Data.GetData(typeof(DataGridViewRow)) as DataGridViewRow;
                    string fieldName = rowToMove.Cells["fieldnameexport"].Value.ToString();
                    if (_SortOrderOfItemUnderMouseToDrop == _SortOrderFromMouseDown)
                    {
                        return;
                    }
                    if (_SortOrderOfItemUnderMouseToDrop < _SortOrderFromMouseDown)
                    {
                        for (int i = 0; i < _FieldsDT.Rows.Count; i++)
                        {
                            DataRow row = _FieldsDT.Rows[i];
                            // DataTable column lookup by name ignores case when only one column
                            // matches, so "usersortorder" finds UserSortOrder.
                            if ((int)row["usersortorder"] == _SortOrderFromMouseDown)
                            {
                                row["usersortorder"] = _SortOrderOfItemUnderMouseToDrop;
                            }
                            else if ((int)row["usersortorder"] >= _SortOrderOfItemUnderMouseToDrop &&
                                     (int)row["usersortorder"] < _SortOrderFromMouseDown)
                            {
                                row["usersortorder"] = (int)row["usersortorder"] + 1;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < _FieldsDT.Rows.Count; i++)
                        {
                            DataRow row = _FieldsDT.Rows[i];
                            if ((int)row["usersortorder"] == _SortOrderFromMouseDown)
                            {
                                row["usersortorder"] = _SortOrderOfItemUnderMouseToDrop;
                            }
                            else if ((int)row["usersortorder"] > _SortOrderFromMouseDown && (int)row["usersortorder"] <= _SortOrderOfItemUnderMouseToDrop)
                            {
                                row["usersortorder"] = (int)row["usersortorder"] - 1;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Starts a move drag of the row pressed in MouseDown, once the pointer leaves the drag box
        /// while the left button is held.
        /// </summary>
        private void _ExportFieldsDataGridView_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // If the mouse moves outside the rectangle, start the drag.
                if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    // Proceed with the drag and drop, passing in the list item.                    
                    _ExportFieldsDataGridView.DoDragDrop(_ExportFieldsDataGridView.Rows[_RowIndexFromMouseDown], DragDropEffects.Move);
                }
            }
        }
        /// <summary>
        /// Rectangle the size of the system drag box, centred on the last mouse-down. It is Empty
        /// when the press missed every row, which blocks dragging.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        /// <summary>
        /// Sort order and row index of the pressed row, the source of the drag.
        /// </summary>
        private int _SortOrderFromMouseDown;
        private int _RowIndexFromMouseDown;
        /// <summary>
        /// Records the source row for DragDrop. With a 4×4 drag size and a press at (100, 50), the
        /// box spans from (98, 48), 4 pixels each way.
        /// </summary>
        private void _ExportFieldsDataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            // Get the index of the item the mouse is below.
            _RowIndexFromMouseDown = _ExportFieldsDataGridView.HitTest(e.X, e.Y).RowIndex;
            if (_RowIndexFromMouseDown != -1)
            {
                DataGridViewRow currentRow = _ExportFieldsDataGridView.Rows[_RowIndexFromMouseDown];
                _SortOrderFromMouseDown = (int)currentRow.Cells["usersortorderexport"].Value;
                // Remember the point where the mouse down occurred. 
                // The DragSize indicates the size that the mouse can move 
                // before a drag event should be started.                
                Size dragSize = SystemInformation.DragSize;

                // Create a rectangle using the DragSize, with the mouse position being
                // at the center of the rectangle.
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2),
                                                               e.Y - (dragSize.Height / 2)), dragSize);
            }
            else
                // Reset the rectangle if the mouse is not over an item in the ListBox.
                dragBoxFromMouseDown = Rectangle.Empty;
        }

        /// <summary>
        /// Always allows a move and scrolls the grid during the drag. A pointer no more than 40
        /// pixels below the grid's top scrolls up one row, but never past the first row. A pointer
        /// within 10 pixels of the bottom scrolls down one row. The grid corners are converted with
        /// the form's PointToScreen before they are compared with e.Y.
        /// </summary>
        private void _ExportFieldsDataGridView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
            if (e.Y <= (PointToScreen(new Point(_ExportFieldsDataGridView.Location.X, _ExportFieldsDataGridView.Location.Y))).Y + 40)
            {
                if (_ExportFieldsDataGridView.FirstDisplayedScrollingRowIndex > 0)
                {
                    _ExportFieldsDataGridView.FirstDisplayedScrollingRowIndex = _ExportFieldsDataGridView.FirstDisplayedScrollingRowIndex - 1;
                }
            }

            if (e.Y >= (PointToScreen(new Point(_ExportFieldsDataGridView.Location.X + _ExportFieldsDataGridView.Width, _ExportFieldsDataGridView.Location.Y + _ExportFieldsDataGridView.Height))).Y - 10)
            {
                _ExportFieldsDataGridView.FirstDisplayedScrollingRowIndex = _ExportFieldsDataGridView.FirstDisplayedScrollingRowIndex + 1;
            }
        }

        /// <summary>
        /// Drives one export. Validation, which CSS uploads skip, also sets _DBFinalPath. The
        /// handler then makes a staging folder, saves the field choices on the UI thread, and runs
        /// the invoker on a thread-pool thread through BeginInvoke. On failure the invoker
        /// re-enables the controls; on success the callback moves the files, reports and closes
        /// with OK.
        /// </summary>
        private void _ExportButton_Click(object sender, EventArgs e)
        {
            if (!_ForCSSUpload && !ValidateExportCriteria())
            {
                return;
            }
            _DBStagingPath = ImportExportUtils.CreateTempDirectoryForRoadsoftImportsAndExports("RSExternal", false);

            ProgressHelper progressHelper = new ProgressHelper("Creating Export...", Bottom);
            bool exportSuccess = false;

            // For KML the county combo is bound to the selected field names, so its text is the
            // chosen label field; in RALLANEX modes it is the county name.
            if (_KMLNameField == string.Empty)
                _KMLNameField = _CountyComboBox.Text;

            // Runs before the background work, so the saved rows and the UserSortOrder values
            // match the grid as the user left it.
            if (!_NonModuleMapLayer)
            {
                SaveUserData();
            }

            MethodInvoker invoker = () =>
            {
                try
                {
                    string tableName = null;

                    // tableName receives the custom-field join text, not a table name, and is
                    // passed on as customJoins.
                    string fieldNames = CreateFieldnames(out List<DataRow> selectedRows, out tableName);
                    switch (_ExportFileType)
                    {
                        case ExternalExportFileType.Shapefile:
                        case ExternalExportFileType.KML:
                        case ExternalExportFileType.DBF:
                        case ExternalExportFileType.Geodatabase:

                            if (_NonModuleMapLayer)
                            {
                                exportSuccess = ExportNonModuleToShapefileOrKML();
                            }
                            else
                            {
                                exportSuccess = ExportToShapefileOrKML(fieldNames, selectedRows, tableName);
                            }
                            break;

                        case ExternalExportFileType.CSV:
                        case ExternalExportFileType.TXT:
                        case ExternalExportFileType.XML:
                            // XML takes this path as well: it builds a DataTable first and writes
                            // it with WriteXml.
                            exportSuccess = ExportToCSVorTXT(fieldNames, selectedRows, tableName);
                            break;
                    }

                    // Success leaves the controls disabled; the callback closes the form instead.
                    if (!exportSuccess)
                    {
                        ToggleFormControls(true);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the export methods arrive here. The controls are re-enabled
                    // and the message is shown on the UI thread.
                    this.DoOnUIThread(() =>
                    {
                        ToggleFormControls(true);
                        CommonUtils.DisplayException(ex, this);
                    }, true);
                }
            };

            // Runs on a worker thread when the invoker finishes, whether or not the export
            // succeeded; everything inside is posted to the UI thread.
            AsyncCallback callback = delegate(IAsyncResult ar)
            {
                this.DoOnUIThread(() =>
                {
                    progressHelper.Dispose();

                    if (exportSuccess)
                    {
                        if (!_ForCSSUpload)
                        {
                            // Geodatabase output is written straight to _DBFinalPath, so staging
                            // holds nothing to move.
                            if (_ExportFileType != ExternalExportFileType.Geodatabase)
                            {
                                MoveExport();
                            }

                            // The message title is the enum text, with ' File' added for every
                            // type except Geodatabase.
                            string fileType = _ExportFileType.ToSafeString();
                            if (_ExportFileType != ExternalExportFileType.Geodatabase)
                            {
                                fileType += " File";
                            }

                            // The path is added to the recent list only after a successful file
                            // export, and the settings are saved after the message is dismissed.
                            _UserSettings.AddRecentExportPath(_PathComboBox.Text);
                            string msg = fileType + " created in: " + _DBFinalPath;

                            if (_ExportType == ExternalExportType.RALLANEX)
                            {
                                // RALLANEX summary: each segment adds Emp minus Bmp, with both rounded
                                // to 3 decimals. For example, Bmp 0.1234 and Emp 1.5 add 1.377
                                // miles. The text is also put on the clipboard.
                                int rowCount = _ExportDataTable.Rows.Count;
                                decimal totalmiles = 0;
                                foreach (DataRow row in _ExportDataTable.Rows)
                                {
                                    decimal navd88 = Math.Round(decimal.Parse(row["Bmp"].ToSafeString()), 3);
                                    decimal navd882 = Math.Round(decimal.Parse(row["Emp"].ToSafeString()), 3);
                                    totalmiles += navd882 - navd88;
                                }

                                string stats = (string.Format("# of Segments: {0}{1}Total Miles: {2}{3}County: {4}", rowCount, Environment.NewLine, totalmiles.ToString("0.000"), Environment.NewLine, _County));
                                Clipboard.SetText(stats);
                                msg += Environment.NewLine + Environment.NewLine + stats + Environment.NewLine + Environment.NewLine + "(stats copied to the clipboard)";
                            }
                            MessageBox.Show(this, msg, fileType + " Created", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            _UserSettings.Save();
                        }

                        // Cleared here because the success path never calls
                        // ToggleFormControls(true). Without this line, FormClosing would cancel
                        // the Close below.
                        _isBizzy = false;
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                }, false);
            };
            // Disables the controls and sets _isBizzy before the background work starts.
            ToggleFormControls(false);
            invoker.BeginInvoke(callback, null); // async call
        }

        /// <summary>
        /// A right-click on the export grid shows the menu with Remove visible and Move hidden;
        /// RALLANEX modes get no menu.
        /// </summary>
        private void _ExportFieldsDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right && _ExportType != ExternalExportType.RALLANEX && _ExportType != ExternalExportType.RALLANEXCulvert && _ExportType != ExternalExportType.RALLANEXCollectArea)
                {
                    _RemoveHighlightedToolStripMenuItem.Visible = true;
                    _MoveHighlightedToolStripMenuItem.Visible = false;
                    _CheckContextMenuStrip.Show(Cursor.Position);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Reads the chosen format back from the item's description text. In Standard mode it also
        /// retitles the form and shows the county picker, labelled KML Label, only for KML.
        /// </summary>
        private void _ExportTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                _ExportFileType = PortableUtils.GetEnumValueFromDescription<ExternalExportFileType>(_ExportTypeComboBox.SelectedItem.ToString()).Value;
                if (_ExportType == ExternalExportType.Standard)
                {
                    Text = "Export " + _MapLayer.DisplayName.ToString() + " To " + _ExportFileType.ToSafeString();
                    _CountyLabel.Visible = _ExportFileType == ExternalExportFileType.KML;
                    _CountyComboBox.Visible = _ExportFileType == ExternalExportFileType.KML;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }


        /// <summary>
        /// Mirror of the export grid's handler: the menu shows Move and hides Remove.
        /// </summary>
        private void _FieldsDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right && _ExportType != ExternalExportType.RALLANEX && _ExportType != ExternalExportType.RALLANEXCulvert && _ExportType != ExternalExportType.RALLANEXCollectArea)
                {
                    _RemoveHighlightedToolStripMenuItem.Visible = false;
                    _MoveHighlightedToolStripMenuItem.Visible = true;
                    _CheckContextMenuStrip.Show(Cursor.Position);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Blocks closing while an export runs. For Standard exports of module layers it then
        /// restores the filter the layer had on open. If the current filter ID differs, the filter
        /// is cleared and, unless the original ID was 0, reloaded.
        /// </summary>
        private void ExportShapefileForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_isBizzy)
            {
                e.Cancel = true;
            }
            if (_ExportType != ExternalExportType.RALLANEX && _ExportType != ExternalExportType.RALLANEXCulvert && _ExportType != ExternalExportType.RALLANEXCollectArea && !_NonModuleMapLayer)
            {
                RSMapLayer layer = (RSMapLayer)_MapLayer;
                using (new ProgressHelper("Reverting filter..."))
                {
                    // A null FilterBuilder makes the right-hand side null, which never equals
                    // _FilterIDOnOpen; the inner null check covers that case.
                    if (_FilterIDOnOpen != (int?)layer.FilterBuilder?.ID)
                    {
                        if (layer.FilterBuilder != null)
                        {
                            ((BuiltinMapLayer)layer).ClearFilter();
                            if (_FilterIDOnOpen != 0)
                            {
                                layer.FilterBuilder.Load(_FilterIDOnOpen);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets titles, defaults and control states for the mode before the form shows. The field
        /// lists and combos are filled later, in ExportShapefileForm_Shown.
        /// </summary>
        private void ExportShapefileForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Recent paths fill the combo; when there are none, the box starts at the user's
                // Documents folder.
                _PathComboBox.DataSource = _UserSettings.RecentExportPaths;
                if (_UserSettings.RecentExportPaths.Count == 0)
                    _PathComboBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The default name is the display name without spaces plus 'Export'; RALLANEX
                // modes replace it once a county is selected.
                _FileNameTextBox.Text = _MapLayer.DisplayName.Replace(" ", "") + "Export";
                Text = "Export " + _MapLayer.DisplayName.ToString() + " Data";

                if (_ExportType == ExternalExportType.RALLANEX)
                {
                    Text = "Export RALLANEX Data for Council";
                    _CountyLabel.Text = "County:";
                }
                else if (_ExportType == ExternalExportType.RALLANEXCulvert)
                {
                    Text = "Upload RALLANEX Culvert Data for Council";
                    _CountyLabel.Text = "County:";
                }
                else if (_ExportType == ExternalExportType.RALLANEXCollectArea)
                {
                    Text = "Upload RALLANEX Culvert Collection Area for Council";
                }
                else
                {
                    _CountyLabel.Text = "KML Label:";
                    // In Standard mode the county combo lists field names for the KML label, so
                    // the handler that would write a county name into the file name is detached.
                    _CountyComboBox.SelectedIndexChanged -= _CountyComboBox_SelectedIndexChanged;
                }

                bool IsRALLANEX = false;
                if (_ExportType == ExternalExportType.RALLANEX || _ExportType == ExternalExportType.RALLANEXCulvert || _ExportType == ExternalExportType.RALLANEXCollectArea)
                {
                    IsRALLANEX = true;
                }

                // Module layers offer the selected-only option whenever the map has a selection.
                if (_MapLayer.SelectedUIDs.Count() > 0 && !_NonModuleMapLayer)
                {
                    _SelectionExists = true;
                }

                // RALLANEX and culvert exports always cover the chosen county, never the map
                // selection. Only the collection-area upload keeps the selection.
                if (IsRALLANEX && _ExportType != ExternalExportType.RALLANEXCollectArea)
                {
                    _SelectionExists = false;
                }

                // Layers that are not BuiltinMapLayer yield 0, meaning no filter.
                _FilterIDOnOpen = ((RSMapLayer)_MapLayer as BuiltinMapLayer)?.FilterID ?? 0;
                if (_FilterIDOnOpen != 0 && !_NonModuleMapLayer)
                {
                    _HasFilter = true;
                }

                // The saved-filter button is enabled only when the layer has at least one saved
                // filter; a null anywhere in the chain counts as none.
                int? SavedFiltersCount = ((RSMapLayer)_MapLayer as BuiltinMapLayer)?.FilterBuilder?.GetSavedFilterList(true, false)?.Count;
                if ((SavedFiltersCount ?? 0) <= 0)
                {
                    _FilterBuilderButton.Enabled = false;
                }
                else
                {
                    _FilterBuilderButton.Enabled = true;
                }

                _FileNameTextBox.Enabled = !IsRALLANEX;
                _FieldsDataGridView.Enabled = !IsRALLANEX;
                _SearchTextBox.Enabled = !IsRALLANEX;
                _ExportFieldsDataGridView.Enabled = !IsRALLANEX;
                _ExportTypeComboBox.Enabled = !IsRALLANEX;
                _PathComboBox.Enabled = true;
                _BrowseFolderButton.Enabled = true;
                _ExportButton.Enabled = true;
                _CancelButton.Enabled = true;
                _FileNameTextBox.Enabled = true;
                _SelectedCheckbox.Enabled = true;
                _FilterCheckBox.Enabled = true;
                _CountyComboBox.Enabled = true;
                _YearComboBox.Enabled = true;
                // The final enabled and checked states of both checkboxes come from the flags
                // worked out above.
                _SelectedCheckbox.Enabled = _SelectionExists;
                _SelectedCheckbox.Checked = _SelectionExists;
                _FilterCheckBox.Enabled = _HasFilter;
                _FilterCheckBox.Checked = _HasFilter;

                // RALLANEX modes hide the filter panel and lock the add/remove and up/down panels.
                // The collection-area upload also hides the selected-only box, because it is a CSS
                // upload.
                if (IsRALLANEX)
                {
                    if (_ExportType == ExternalExportType.RALLANEXCollectArea)
                    {
                        _FilterFlowLayoutPanel.Visible = false;
                        _InfoLabel.Visible = false;
                        _SelectedCheckbox.Visible = !_ForCSSUpload;
                        _AddRemoveFlowLayoutPanel.Enabled = false;
                        _UpDownFlowLayoutPanel.Enabled = false;
                    }
                    else
                    {
                        _FilterFlowLayoutPanel.Visible = false;
                        _InfoLabel.Visible = false;
                        _SelectedCheckbox.Visible = false;
                        _AddRemoveFlowLayoutPanel.Enabled = false;
                        _UpDownFlowLayoutPanel.Enabled = false;
                    }
                }
                else if (_NonModuleMapLayer)
                {
                    // Non-module layers have no field list, so both grids and the add/remove panel
                    // are hidden.
                    _FieldsTableLayoutPanel.Visible = false;
                    _ExportFieldsTableLayoutPanel.Visible = false;
                    _AddRemoveFlowLayoutPanel.Visible = false;
                    _InfoLabel.Visible = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Does the database work once the form is visible. For module layers it requires the
        /// per-user export table, closing with an error when it is missing. It then loads the
        /// fields and fills the grids, counties and years in that order. Standard mode binds the
        /// county combo to _FieldsDT, and the year handler finishes the file name.
        /// </summary>
        private void ExportShapefileForm_Shown(object sender, EventArgs e)
        {
            try
            {
                bool IsRALLANEX = false;
                if (_ExportType == ExternalExportType.RALLANEX || _ExportType == ExternalExportType.RALLANEXCulvert || _ExportType == ExternalExportType.RALLANEXCollectArea)
                {
                    IsRALLANEX = true;
                }

                if (!_NonModuleMapLayer)
                {
                    string layerName = string.Empty;
                    RoadsoftLayerType tableName = ((RSMapLayer)_MapLayer).RSLayerType;
                    if ((LookupValue)tableName == (LookupValue)RoadsoftLayerType.External)
                    {
                        layerName = _MapLayer.DisplayName.Replace(" ", "");
                    }
                    else
                    {
                        layerName = tableName.ToString();
                    }
                    // Table holding this user's saved field choices for the layer, e.g.
                    // LYR_Export_Road_User.
                    string exportName = "LYR_Export_" + layerName + "_User";
                    // Layers that are not entity-mirror, plus Sidewalk, use the SQL user tables
                    // and stored procedures; the other entity-mirror layers use their DAL. Every
                    // export path below repeats this split.
                    if (!tableName.IsEntityMirrorModule || tableName == RoadsoftLayerType.Sidewalk)
                    {
                        if (DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                @"SELECT * 
                                                                           FROM INFORMATION_SCHEMA.TABLES
                                                                           WHERE TABLE_SCHEMA = 'dbo'
                                                                           AND TABLE_NAME = @TableName", "@TableName", exportName).Rows.Count <= 0)
                        {
                            MessageBox.Show(layerName + " layer is not exportable to shapefile.", "Invalid layer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Close();
                            return;
                        }

                        PopulateDataTableOfFields();
                    }
                    else
                    {
                        EntityMirrorMapLayer entityLayer = (EntityMirrorMapLayer)_MapLayer;
                        _FieldsDT = entityLayer.ExportToShapeFileDAL.RetrieveExportToFileFields();
                    }

                    PopulateFields();
                    PopulateExportFields();
                    PopulateCounties();
                    PopulateYears();
                }

                // Runs for every layer. Setting the selected index raises
                // _ExportTypeComboBox_SelectedIndexChanged, which re-reads _ExportFileType before
                // the visibility lines below.
                PopulateExportTypes();
                // The county or label picker is shown for KML and for every RALLANEX type. The year
                // picker is shown only for RALLANEX.
                _CountyLabel.Visible = _ExportFileType == ExternalExportFileType.KML || IsRALLANEX ;
                _CountyComboBox.Visible = _ExportFileType == ExternalExportFileType.KML || IsRALLANEX ;
                _YearLabel.Visible = IsRALLANEX;
                _YearComboBox.Visible = IsRALLANEX;

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Marks every field as selected through AddRowToSelected, then refreshes the exclude-year
        /// checkbox.
        /// </summary>
        private void _MoveAllFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataRow drow in _FieldsDT.Rows)
            {
                AddRowToSelected(drow);
            }
            EnableExcludeCurrentyearCheckBox();
        }

        private void _MoveHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                MoveRight();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _MoveRightButton_Click(object sender, EventArgs e)
        {
            try
            {
                MoveRight();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _MoveLeftButton_Click(object sender, EventArgs e)
        {
            try
            {
                MoveLeft();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Clears every field's selection and order in one pass; no renumbering is needed because
        /// nothing stays selected.
        /// </summary>
        private void _RemoveAllFieldsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataRow drow in _FieldsDT.Rows)
            {
                drow["IsSelected"] = false;
                drow["UserSortOrder"] = 0;
            }
            EnableExcludeCurrentyearCheckBox();
        }

        private void _RemoveHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                MoveLeft();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Limits the available-fields view to unselected rows whose description or name contains
        /// the typed text; an empty box shows every unselected row.
        /// </summary>
        private void _SearchTextBox_Search(object sender, EventArgs e)
        {
            try
            {
                DataView dv = _FieldsDataGridView.DataSource as DataView;
                string searchStr = _SearchTextBox.Text.ToSafeString();
                if (searchStr.IsNullOrEmpty())
                {
                    dv.RowFilter = "IsSelected = 0";
                }
                else
                {
                    dv.RowFilter = "IsSelected = 0 AND ([Field Description] LIKE '%" + searchStr + "%' OR [Field Name] LIKE '%" + searchStr + "%') ";
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SortUpButton_Click(object sender, EventArgs e)
        {
            SortField(true);
        }

        private void _SortDownButton_Click(object sender, EventArgs e)
        {
            SortField(false);
        }


        #endregion

        #region Private

        /// <summary>
        /// Appends the row at the end of the export order. The selected count is taken before this
        /// row is marked, so with 3 fields selected the new one gets UserSortOrder 4.
        /// </summary>
        private void AddRowToSelected(DataRow drow)
        {
            int maxOrder = new DataView(_FieldsDT) { RowFilter = "IsSelected=1" }.Count;
            drow["IsSelected"] = true;
            drow["UserSortOrder"] = maxOrder + 1;
        }

        /// <summary>
        /// Unselects the row and closes the gap it leaves: removing order 2 from 1, 2, 3, 4 moves 3
        /// and 4 down to 2 and 3.
        /// </summary>
        private void RemoveRowFromSelected(DataRow drow)
        {
            drow["IsSelected"] = false;
            int sortOrder = (int)drow["UserSortOrder"];
            drow["UserSortOrder"] = 0;
            DataView dv = new DataView(_FieldsDT);
            dv.RowFilter = "IsSelected=1";
            foreach (DataRowView row in dv)
            {
                if ((int)row["UserSortOrder"] > sortOrder)
                {
                    row["UserSortOrder"] = (int)row["UserSortOrder"] - 1;
                }
            }
        }

        /// <summary>
        /// Adds PASER columns from #PivotTable, aliased pt, whose YearK holds the rating K years
        /// back; the local currentYear hides the field. Unchecked, 5 years gives Year0–Year4, named
        /// from this year back. Checked, the loop starts at 1 and runs one step more, giving
        /// Year1–Year5 from last year back, so 5 columns either way. It also sets _RoadPivot.
        /// </summary>
        private string AppendYears(string fieldNames, int years)
        {
            int currentYear = 0;
            int ceiling = 0;
            if (_ExcludeCurrentYearCheckBox.Checked)
            {
                currentYear = DateTime.Now.Year - 1;
                ceiling = 1;
                years++;
            }
            else
            {
                currentYear = DateTime.Now.Year;
            }
            for (int i = ceiling; i < years; i++)
            {
                fieldNames += ", pt.Year" + i + " AS PASER" + currentYear;
                currentYear--;
            }
            _RoadPivot = true;
            return fieldNames;
        }

        /// <summary>
        /// Summarises the export scope. Both boxes give 'Current Filter: name, Selected Features:
        /// n', one box gives its own part alone, and neither gives 'Entire network'.
        /// </summary>
        private void BuildLabel()
        {
            string CountAppend = _SelectedCheckbox.Checked ? "Selected Features: " + _MapLayer.SelectedUIDs.Count().ToString() : "";
            string FilterAppend = _FilterCheckBox.Checked ? "Current Filter: " + ((RSMapLayer)_MapLayer as BuiltinMapLayer).FilterName.Trim() : "";

            _InfoLabel.Text = (_FilterCheckBox.Checked && _SelectedCheckbox.Checked) ? (FilterAppend + ", " + CountAppend) : ((FilterAppend + CountAppend).IsNullOrEmpty() ? "Entire network" : (FilterAppend + CountAppend));
        }

        /// <summary>
        /// Turns the selected rows, in UserSortOrder order, into a SELECT fragment in which each
        /// column starts with ', '. The rows and any custom-field joins come back through the out
        /// parameters. Non-module layers get empty results. The generic-name counters are reset on
        /// every call.
        /// </summary>
        private string CreateFieldnames(out List<DataRow> selectedRows, out string customJoins)
        {
            selectedRows = new List<DataRow>();
            customJoins = string.Empty;
            if (_NonModuleMapLayer)
            {
                return string.Empty;
            }

            string fieldNames = "";
            bool IsRatingHistoryCreated = false;
            _columnNames = new List<string>();
            _columnNamesCount = new List<int>();
            // Names a generic field after its description with spaces and hyphens removed, so a
            // repeated description gets its count as a prefix, e.g. '2_SurfaceType'. For every
            // type except Geodatabase, a name over 10 characters is cut to 9 plus the generic
            // number; 'SurfaceType' with '1' becomes 'SurfaceTy1'.
            Action<DataRow, string, string> AddGenericFieldNameToFieldNames = (row, field, str) =>
            {
                string fieldName = string.Empty;
                if (_columnNames.Contains(row["Field Description"].ToString()))
                {
                    _columnNamesCount[_columnNames.IndexOf(row["Field Description"].ToString())]++;
                    fieldName = _columnNamesCount[_columnNames.IndexOf(row["Field Description"].ToString())].ToString() + "_" + row["Field Description"].ToString().Replace(" ", "").Replace("-", "");
                }
                else
                {
                    _columnNames.Add(row["Field Description"].ToString());
                    _columnNamesCount.Add(1);
                    fieldName = row["Field Description"].ToString().Replace(" ", "").Replace("-", "");
                }
                if (_ExportFileType != ExternalExportFileType.Geodatabase && fieldName.Length > 10)
                {
                    fieldName = fieldName.Substring(0, 9) + str;
                }

                fieldNames += ", v." + field + " AS [" + fieldName + "]";
            };

            DataView dv = new DataView(_FieldsDT);
            dv.RowFilter = "IsSelected=1";
            dv.Sort = "UserSortOrder";

            bool customFieldAdded = false;
            foreach (DataRowView row in dv)
            {
                bool fieldDone = false;
                selectedRows.Add(row.Row);
                string field = row["Field Name"].ToSafeString();
                // A custom field is used only when exactly one fragment contains '[field]';
                // otherwise the field falls through to the normal naming below.
                if (_LayerHasCustomFields)
                {
                    IEnumerable<string> keys = _CustomField_FieldAndTables.Keys.Where(key => key.Contains("[" + field + "]"));
                    if (keys.Count() == 1)
                    {
                        fieldDone = true;
                        fieldNames += keys.First().ToSafeString();

                        // The base custom-field join is added once, ahead of the per-field lookup
                        // joins.
                        if (!customFieldAdded)
                        {
                            customJoins = _CustomField_InnerJoin;
                            customFieldAdded = true;
                        }
                        customJoins += _CustomField_FieldAndTables[keys.First().ToSafeString()];
                    }
                }
                if (!fieldDone)
                {
                    switch (field)
                    {
                        // Both rating-history fields map to the same pivot columns, so only the
                        // first one chosen adds them.
                        case "10YrRtgHst":
                            if (!IsRatingHistoryCreated) fieldNames = AppendYears(fieldNames, 10);
                            IsRatingHistoryCreated = true;
                            break;
                        case "5YrRtgHist":
                            if (!IsRatingHistoryCreated) fieldNames = AppendYears(fieldNames, 5);
                            IsRatingHistoryCreated = true;
                            break;
                        case "RdGeneric1":
                        case "Generic1":
                            AddGenericFieldNameToFieldNames(row.Row, field, "1");
                            break;
                        case "RdGeneric2":
                        case "Generic2":
                            AddGenericFieldNameToFieldNames(row.Row, field, "2");
                            break;
                        case "RdGeneric3":
                        case "Generic3":
                            AddGenericFieldNameToFieldNames(row.Row, field, "3");
                            break;
                        case "RdGeneric4":
                        case "Generic4":
                            AddGenericFieldNameToFieldNames(row.Row, field, "4");
                            break;
                        // The shape and geodatabase formats alias the view column to its
                        // description, stripped of spaces, hyphens, commas and periods. CSV, TXT
                        // and XML keep the raw column name.
                        default:
                            switch (_ExportFileType)
                            {
                                case ExternalExportFileType.Shapefile:
                                case ExternalExportFileType.KML:
                                case ExternalExportFileType.DBF:
                                case ExternalExportFileType.Geodatabase:
                                    field += " AS [" + row["Field Description"].ToString().Replace(" ", string.Empty).Replace("-", string.Empty).Replace(",", string.Empty).Replace(".", string.Empty) + "]";
                                    break;
                            }
                            fieldNames += ", v." + field;

                            break;
                    }
                }
            }

            // The shape exports need a label field; RoadsoftID is the fallback when nothing has
            // set one.
            if (_KMLNameField == string.Empty)
            {
                _KMLNameField = "RoadsoftID";
            }
            return fieldNames;
        }

        /// <summary>
        /// Writes the selected fields as CSV (commas), TXT (tabs) or XML. XML is built in memory as
        /// a DataTable named for the mode and written with its schema. CSV and TXT stream a data
        /// reader into the staging folder. Any exception is wrapped in a CoreException, which the
        /// Export click's invoker shows.
        /// </summary>
        private bool ExportToCSVorTXT(string fieldNames, List<DataRow> selectedRows, string customJoins)
        {
            bool exportSuccessful = false;
            string delimiter = ",";
            string ext = ".csv";
            string filetype = "CSV";

            try
            {
                switch (_ExportFileType)
                {
                    case ExternalExportFileType.TXT:
                        delimiter = "\t";
                        ext = ".txt";
                        filetype = "TXT";
                        break;

                    case ExternalExportFileType.XML:
                        ext = ".xml";
                        filetype = "XML";
                        break;
                }

                using (new ProgressHelper("Exporting to " + filetype + " Data..."))
                {
                    // Output goes to the staging folder, and MoveExport copies it out later.
                    string fileName = Path.Combine(_DBStagingPath, _FileNameTextBox.Text.Trim() + ext);

                    if (_ExportFileType == ExternalExportFileType.XML)
                    {
                        _ExportDataTable = GetDataTableForExport(fieldNames, selectedRows, customJoins);

                        if (_ExportType == ExternalExportType.RALLANEX)
                        {
                            // An empty RALLANEX result shows a message and returns false, so no file
                            // is written and the dialog stays open.
                            if (_ExportDataTable.Rows.Count == 0)
                            {
                                this.DoOnUIThread(() =>
                                {
                                    MessageBox.Show(this, "There is no data available to export for the selected County/Rating Year.", "No Data Available", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }, true);

                                return false;
                            }
                            
                            // WriteXml names each row element after TableName, so RALLANEX rows
                            // appear as PASER_Data elements.
                            _ExportDataTable.TableName = "PASER_Data";
                        }
                        else if (_ExportType == ExternalExportType.RALLANEXCulvert)
                        {
                            _ExportDataTable.TableName = "Culvert_Data";
                            fileName = Path.Combine(_DBStagingPath, _FileNameTextBox.Text.Trim() + ext);

                        }
                        else if (_ExportType == ExternalExportType.RALLANEXCollectArea)
                        {
                            _ExportDataTable.TableName = "Culvert_CollectionArea_Data";
                            fileName = Path.Combine(_DBStagingPath, _FileNameTextBox.Text.Trim() + ext);
                        }
                        else
                        {
                            // Standard XML exports name the table after the file name.
                            _ExportDataTable.TableName = _FileNameTextBox.Text.Trim();
                        }

                        // CSS uploads write under the system temp folder's CSSUpload directory
                        // instead of staging, keeping only the file name.
                        if (_ForCSSUpload)
                        {
                            string cssUploadDir = Path.Combine(Path.GetTempPath(), "CSSUpload");
                            if (!Directory.Exists(cssUploadDir))
                            {
                                Directory.CreateDirectory(cssUploadDir);
                            }

                            fileName = Path.Combine(cssUploadDir, Path.GetFileName(fileName));
                            
                        }
                        
                        // WriteSchema writes the column definitions along with the data.
                        _ExportDataTable.WriteXml(fileName, XmlWriteMode.WriteSchema);
                        exportSuccessful = true;


                    }
                    else
                    {
                        // Same split between the SQL path and the DAL as in
                        // ExportShapefileForm_Shown.
                        RoadsoftLayerType tableName = ((RSMapLayer)_MapLayer).RSLayerType;
                        if (!tableName.IsEntityMirrorModule || tableName == RoadsoftLayerType.Sidewalk)
                        {
                            List<object> argList = GetArgsForGetData(fieldNames, customJoins);
                            using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                            {
                                connection.Open();
                                // The pivot table must be built on the same connection as the
                                // export procedure, because a # table is visible only to the SQL
                                // Server session that created it.
                                using (SqlTransaction trans = connection.BeginTransaction())
                                {
                                    if (_RoadPivot)
                                    {
                                        BuildPivotTempTable(trans);
                                    }
                                    using (DbDataReader reader = DALUtils.Procs.GetDataReader(trans, "dbo.SHAPEFILE_GetDataTableForExport", 900, argList.ToArray()))
                                    {
                                        exportSuccessful = CoreUtils.ExportDataReaderToTxtCSVDelimitedFile(reader, fileName, delimiter, ext, true);
                                    }
                                }
                                connection.Close();
                            }
                        }
                        else
                        {
                            EntityMirrorMapLayer entityLayer = (EntityMirrorMapLayer)_MapLayer;
                            bool isFiltered = _SelectedCheckbox.Checked;
                            using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                            {
                                connection.Open();
                                using (DbDataReader reader = entityLayer.ExportToShapeFileDAL.RetrieveExportToFileDataReader(connection, selectedRows, isFiltered, _UserFeatureTable, CoreUtils.GlobalUserInfo.SessionID))
                                {
                                    exportSuccessful = CoreUtils.ExportDataReaderToTxtCSVDelimitedFile(reader, fileName, delimiter, ext, true);
                                }
                                connection.Close();
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception occurred while exporting to " + filetype + " Data.", ex);
            }

            return exportSuccessful;
        }

        /// <summary>
        /// Stages the features in a uniquely named SQL table and writes the chosen format from it.
        /// SQL-backed layers fill the table with a SHAPEFILE_GetShapes procedure inside a committed
        /// transaction, and entity-mirror layers use their DAL. The table is dropped before it is
        /// filled and again in finally, whatever the outcome.
        /// </summary>
        private bool ExportToShapefileOrKML(string fieldNames, List<DataRow> selectedRows, string customJoins)
        {
            bool exportSuccess = false;

            string exportType = string.Empty;
            switch (_ExportFileType)
            {
                case ExternalExportFileType.Shapefile:
                    exportType = "Shapefile";
                    break;
                case ExternalExportFileType.KML:
                    exportType = "KML";
                    break;
                case ExternalExportFileType.DBF:
                    exportType = "DBF";
                    break;
                case ExternalExportFileType.Geodatabase:
                    exportType = "File Geodatabase";
                    break;
            }

            // Staging table name: the layer name in upper case, an underscore and the UTC file
            // time. Hyphens become underscores, and the result is cut to 44 characters; a layer
            // named Road gives 'ROAD_' followed by the file-time digits.
            string fromName = _MapLayer.Name.ToUpper() + "_" + DateTime.Now.ToFileTimeUtc().ToString();

            fromName = fromName.Replace('-', '_');
            if (fromName.Length > 44)
            {
                fromName = fromName.Substring(0, 44);
            }

            try
            {
                using (new ProgressHelper("Exporting to " + exportType + " for layer: " + _MapLayer.DisplayName))
                {
                    RoadsoftLayerType tableName = ((RSMapLayer)_MapLayer).RSLayerType;
                    if (!tableName.IsEntityMirrorModule || tableName == RoadsoftLayerType.Sidewalk)
                    {
                        //Delete the temp db table before regenerating it.
                        DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "FW_DeleteShapeTables",
                                                                                                        "@ShapeTableName", fromName);


                        object[] args = new object[] { "@layerName", _MapLayer.Name,
                                                       "@isFiltered", _SelectedCheckbox.Checked,
                                                       "@tatukName", fromName,
                                                       "@fieldNames", fieldNames,
                                                       "@sessionID", CoreUtils.GlobalUserInfo.SessionID,
                                                       "@UserFeatureTableName", _UserFeatureTable };

                        // When the layer has custom fields, the same arguments are rebuilt with
                        // @customJoins added.
                        if (_LayerHasCustomFields)
                        {
                            args = new object[] { "@layerName", _MapLayer.Name,
                                                       "@isFiltered", _SelectedCheckbox.Checked,
                                                       "@tatukName", fromName,
                                                       "@fieldNames", fieldNames,
                                                       "@customJoins", customJoins,
                                                       "@sessionID", CoreUtils.GlobalUserInfo.SessionID,
                                                       "@UserFeatureTableName", _UserFeatureTable};
                        }
                        string layerName = "";
                        RoadsoftLayerType RSLayerType = ((RSMapLayer)_MapLayer).RSLayerType;
                        if ((LookupValue)RSLayerType == (LookupValue)RoadsoftLayerType.External)
                        {
                            layerName = _MapLayer.DisplayName.Replace(" ", "");
                        }
                        else
                        {
                            layerName = RSLayerType.ToString();
                        }
                        string procName = "SHAPEFILE_GetShapes_" + layerName;
                        // A rating-history export uses the road pivot procedure, whatever the
                        // layer procedure would be. RALLANEX then overrides both.
                        if (_RoadPivot)
                            procName = "SHAPEFILE_GetShapes_RoadPivot";
                        if (_ExportType == ExternalExportType.RALLANEX)
                        {
                            // The county ID is parsed into a byte; text that is not a number from
                            // 0 to 255 gives 0.
                            byte IDout;
                            byte.TryParse(_County.ID.ToString(), out IDout);
                            procName = "SHAPEFILE_GetShapes_RALLANEX";
                            args = new object[] { "@layerName", _MapLayer.Name,
                                                       "@isFiltered", _SelectedCheckbox.Checked,
                                                       "@tatukName", fromName,
                                                       "@fieldNames", fieldNames,
                                                       "@sessionID", CoreUtils.GlobalUserInfo.SessionID,
                                                       "@countyID", IDout,
                                                       "@UserFeatureTableName", _UserFeatureTable};
                        }

                        // The commit keeps the filled staging table, which SqlMapLayer.Load and
                        // the geodatabase export read later.
                        using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                        {
                            connection.Open();
                            using (SqlTransaction trans = connection.BeginTransaction())
                            {
                                if (_RoadPivot)
                                {
                                    BuildPivotTempTable(trans);
                                }
                                DALUtils.Procs.ExecuteNonQuery(trans, procName, 900, args);
                                trans.Commit();
                            }
                            connection.Close();
                        }
                    }
                    else
                    {
                        ((EntityMirrorMapLayer)_MapLayer).ExportToShapeFileDAL.LoadShapesAndFieldsToShapeFileTable(selectedRows, fromName, _SelectedCheckbox.Checked, CoreUtils.GlobalUserInfo.SessionID, _UserFeatureTable);
                    }


                    // Geodatabase output replaces any existing .gdb folder at the destination. If
                    // that folder cannot be deleted, the method shows a message and returns false,
                    // and finally still drops the staging table.
                    if (_ExportFileType == ExternalExportFileType.Geodatabase)
                    {
                        string destinationPath = Path.Combine(_DBFinalPath, _FileNameTextBox.Text.Trim() + ".gdb");
                        try
                        {
                            if (Directory.Exists(destinationPath))
                            {
                                Directory.Delete(destinationPath, true);
                            }
                        }
                        catch (IOException)
                        {
                            this.DoOnUIThread(() =>
                            {
                                MessageBox.Show(this, "Unable to overwrite existing File Geodatabase. It appears to be in use.", "Cannot Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }, true);
                            return false;
                        }

                        // The geodatabase write is posted to the UI thread and given the viewer's
                        // FullWKT text.
                        this.DoOnUIThread(() =>
                        {
                            exportSuccess = Utils.ExportSqlLayerToFileGeodatabase(CoreUtils.GlobalUserInfo.ConnectionInfo, fromName, _FileNameTextBox.Text.Trim(),
                                                                              destinationPath, _ViewManager.Viewer.CS.FullWKT);
                        }, true);

                    }
                    else
                    {
                        // Other formats load the staging table as a map layer and export it into
                        // the staging folder.
                        SqlMapLayer outLayer = SqlMapLayer.Load(CoreUtils.GlobalUserInfo.ConnectionInfo, fromName);
                        exportSuccess = CoreUtils.ExportSQLLayerAsShapefileOrKML(outLayer, _ExportFileType, _DBStagingPath, _FileNameTextBox.Text.Trim(), _KMLNameField, _ViewManager);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new RSSharedException("An exception occurred while creating " + exportType + " Data.", ex);
            }
            finally
            {
                //Delete the temp db table when finished..
                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "FW_DeleteShapeTables",
                                                                                                        "@ShapeTableName", fromName);
            }
            return exportSuccess;
        }

        /// <summary>
        /// Export path for layers outside the modules, with no field list and no staging table. For
        /// Geodatabase output, basemap and jurisdictional layers are read from SQL by layer name
        /// and other layers from their file path. Other formats export a clone of the layer into
        /// staging.
        /// </summary>
        private bool ExportNonModuleToShapefileOrKML()
        {
            bool exportSuccess = false;

            string exportType = string.Empty;
            switch (_ExportFileType)
            {
                case ExternalExportFileType.Shapefile:
                    exportType = "Shapefile";
                    break;
                case ExternalExportFileType.KML:
                    exportType = "KML";
                    break;
                case ExternalExportFileType.DBF:
                    exportType = "DBF";
                    break;
                case ExternalExportFileType.Geodatabase:
                    exportType = "File Geodatabase";
                    break;
            }
            try
            {
                using (new ProgressHelper("Exporting to " + exportType + " for layer: " + _MapLayer.DisplayName))
                {
                    if (_ExportFileType == ExternalExportFileType.Geodatabase)
                    {
                        string destinationPath = Path.Combine(_DBFinalPath, _FileNameTextBox.Text.Trim() + ".gdb");
                        try
                        {
                            if (Directory.Exists(destinationPath))
                            {
                                Directory.Delete(destinationPath, true);
                            }
                        }
                        catch (IOException)
                        {
                            MessageBox.Show(this, "Unable to overwrite existing File Geodatabase. It appears to be in use.", "Cannot Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }

                        if (((RSMapLayer)_MapLayer).RSLayerType.BasemapLayer || ((RSMapLayer)_MapLayer).RSLayerType.Jurisdictional)
                        {
                            this.DoOnUIThread(() =>
                            {
                                exportSuccess = Utils.ExportSqlLayerToFileGeodatabase(CoreUtils.GlobalUserInfo.ConnectionInfo, _MapLayer.Name, _FileNameTextBox.Text.Trim(),
                                                                                  destinationPath, _ViewManager.Viewer.CS.FullWKT);
                            }, true);
                        }
                        else
                        {
                            exportSuccess = Utils.ExportFileLayertoFileGeodatabase(_MapLayer.DRAROVELLayer.Path, _FileNameTextBox.Text.Trim(), destinationPath);
                        }

                    }
                    else
                    {
                        MapLayer NonModlayer = (MapLayer)_MapLayer.Clone();
                        exportSuccess = CoreUtils.ExportSQLLayerAsShapefileOrKML(NonModlayer, _ExportFileType, _DBStagingPath, _FileNameTextBox.Text.Trim(), _KMLNameField, _ViewManager);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new RSSharedException("An exception occurred while creating " + exportType + " Data.", ex);
            }
            return exportSuccess;
        }

        /// <summary>
        /// RALLANEX types swap in their own procedure layer name, whatever the map layer is.
        /// </summary>
        private List<object> GetArgsForGetData(string fieldNames, string customJoins)
        {
            string layerName = "";
            RoadsoftLayerType RSLayerType = ((RSMapLayer)_MapLayer).RSLayerType;
            if ((LookupValue)RSLayerType == (LookupValue)RoadsoftLayerType.External)
            {
                layerName = _MapLayer.DisplayName.Replace(" ", "");
            }
            else
            {
                layerName = RSLayerType.ToString();
            }
            if (_ExportType == ExternalExportType.RALLANEX)
            {
                layerName = "RALLANEX";
            }
            else if (_ExportType == ExternalExportType.RALLANEXCulvert)
            {
                layerName = "RALLANEXCulvert";
            }
            else if (_ExportType == ExternalExportType.RALLANEXCollectArea)
            {
                layerName = "RALLANEXCollectArea";
            }

            // Arguments are passed as alternating name and value entries.
            List<object> args = new List<object>
            {
                "@layerName", layerName,
                "@isFiltered", _SelectedCheckbox.Checked,
                "@fieldNames", fieldNames,
                "@customJoins", customJoins,
                "@sessionID", CoreUtils.GlobalUserInfo.SessionID,
                "@UserFeatureTableName", _UserFeatureTable
            };

            // Extra WHERE text goes in @xtraExclude. The branches are checked in order, so Crash
            // and Sign layers never get the RALLANEX or culvert arguments.
            if (RSLayerType == RoadsoftLayerType.Crash)
            {
                // Animal crashes are left out while the user's settings hide them.
                if (_UserSettings.AnimalCrashesVisible == false)
                {
                    args.Add("@xtraExclude");
                    args.Add("fea.Animal=0");
                }
            }
            else if (RSLayerType == RoadsoftLayerType.Sign)
            {
                args.Add("@xtraExclude");
                args.Add("fea.Archived=0");
            }
            else if (_ExportType == ExternalExportType.RALLANEX)
            {
                // With year N and county ID 7, the clause below reads v.RALLANEXYear='N' AND
                // (v.CountyL=7 OR v.CountyR=7).
                byte IDout;
                byte.TryParse(_County.ID.ToString(), out IDout);
                args.Add("@xtraExclude");
                // RALLANEX rows are limited to the chosen rating year and to segments with the county
                // on either the left or the right side.
                args.Add("v.RALLANEXYear='" + _Year.ToSafeString() + "' AND (v.CountyL=" + IDout + " OR v.CountyR=" + IDout + ")");
            }
            else if (_ExportType == ExternalExportType.RALLANEXCulvert)
            {
                byte IDout;
                byte.TryParse(_County.ID.ToString(), out IDout);
                // Culvert uploads pass the county ID as @FIPSCO instead of a WHERE clause.
                args.Add("@FIPSCO");
                args.Add(IDout);
            }
            else if (_ExportType == ExternalExportType.RALLANEXCollectArea)
            {
                byte IDout;
                byte.TryParse(_County.ID.ToString(), out IDout);
                args.Add("@FIPSCO");
                args.Add(IDout);
            }

            return args;
        }

        /// <summary>
        /// Creates #PivotTable with one row per road segment that has a latest surface rating:
        /// RoadSoftID plus Year0 to Year10, where YearK is the MAX rating dated K calendar years
        /// before now. Scope follows the export: the filtered-feature table when set, otherwise the
        /// map selection through #sel, dropped at the end, otherwise every segment.
        /// </summary>
        private void BuildPivotTempTable(SqlTransaction trans)
        {
            string selStr = string.Empty;
            string fJoin = string.Empty;
            string fClause = string.Empty;
            string selJoin = string.Empty;
            string dropClause = string.Empty;
            // The filter takes priority over the selection; only one of the two limits is applied.
            if (!_UserFeatureTable.IsNullOrEmpty())
            {
                fJoin = " INNER JOIN " + _UserFeatureTable + " fea ON seg.ID=fea.ID";
                fClause = " AND fea.Filtered=1";
            }
            else if (_SelectedCheckbox.Checked)
            {
                // #sel copies this session's road map selection, so the pivot can join on segment
                // ID.
                selStr = @"CREATE TABLE #sel (ID INT NOT NULL PRIMARY KEY, UID INT NOT NULL);
INSERT INTO #sel
SELECT shp.ID, shp.UID FROM RSUser.TTK_RptSeg_FEA shp INNER JOIN dbo.MapSelection sel ON shp.UID=sel.UID
WHERE sel.UserSessionID=@SessionID AND sel.LayerID=dbo.MapLayerID('Road');";
                selJoin = " INNER JOIN #sel s ON seg.ID=s.ID";
                dropClause = "DROP TABLE #sel";
            }

            selStr += @"
;WITH cte AS ( SELECT * FROM 
		( 
		SELECT seg.ID As RoadSoftID,
			'Year' + cast(YEAR(GetDate()) - YEAR([lhist].[RSMDate]) as varchar(4)) AS 'Year', 
			lhist.Rating AS 'PASER'
		FROM ROAD_Segment seg
" + selJoin + @"
" + fJoin + @"
			LEFT OUTER JOIN ROAD_LatestSurfaceRating_VIEW surfrat ON seg.ID = surfrat.SegmentID 
			LEFT JOIN ROAD_LatestRatingInYear_VIEW lhist ON lhist.SegmentID=Seg.ID 
		WHERE surfrat.SegmentID IS NOT NULL " + fClause + @" 
		) AS st 
	PIVOT ( MAX([PASER]) FOR [Year] IN ([Year0],[Year1],[Year2],[Year3],[Year4],[Year5],[Year6],[Year7],[Year8],[Year9],[Year10]) ) AS pt )
	SELECT * INTO #PivotTable FROM cte;
" + dropClause;

            // @SessionID is the only parameter; the table and join names are built into the query
            // text.
            DALUtils.Inline.ExecuteNonQuery(trans, selStr, 120, "@SessionID", CoreUtils.GlobalUserInfo.SessionID);
        }

        /// <summary>
        /// Loads the whole export into memory for the XML path. SQL-backed layers run
        /// dbo.SHAPEFILE_GetDataTableForExport with GetArgsForGetData, after building #PivotTable
        /// when needed. Entity-mirror layers pass the selected rows to their DAL. The transaction
        /// is never committed because nothing is written.
        /// </summary>
        private DataTable GetDataTableForExport(string fieldNames, List<DataRow> selectedRows, string customJoins)
        {
            RoadsoftLayerType tableName = ((RSMapLayer)_MapLayer).RSLayerType;
            if (!tableName.IsEntityMirrorModule || tableName == RoadsoftLayerType.Sidewalk)
            {
                List<object> argList = GetArgsForGetData(fieldNames, customJoins);
                DataTable dt = null;
                using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    connection.Open();
                    using (SqlTransaction trans = connection.BeginTransaction())
                    {
                        if (_RoadPivot)
                        {
                            BuildPivotTempTable(trans);
                        }

                        dt = DALUtils.Procs.GetDataTable(trans, "dbo.SHAPEFILE_GetDataTableForExport", 900, argList.ToArray());
                    }
                    connection.Close();
                }

                return dt;
            }
            else
            {
                EntityMirrorMapLayer entityLayer = (EntityMirrorMapLayer)_MapLayer;
                bool isFiltered = _SelectedCheckbox.Checked;
                return entityLayer.ExportToShapeFileDAL.RetrieveExportToFileDataTable(selectedRows, isFiltered, _UserFeatureTable, CoreUtils.GlobalUserInfo.SessionID);
            }
        }

        private DbDataReader GetDataReaderForExport(string fieldNames, List<DataRow> selectedRows, string customJoins)
        {
            List<object> argList = GetArgsForGetData(fieldNames, customJoins);
            RoadsoftLayerType tableName = ((RSMapLayer)_MapLayer).RSLayerType;
            if (!tableName.IsEntityMirrorModule || tableName == RoadsoftLayerType.Sidewalk)
            {
                ((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).MultipleActiveResultSets = true;
                using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    connection.Open();
                    using (SqlTransaction trans = connection.BeginTransaction())
                    {
                        if (_RoadPivot)
                        {
                            BuildPivotTempTable(trans);
                        }

                        return DALUtils.Procs.GetDataReader(trans, "dbo.SHAPEFILE_GetDataTableForExport", 900, argList.ToArray());
                    }
                }
            }
            else
            {
                EntityMirrorMapLayer entityLayer = (EntityMirrorMapLayer)_MapLayer;
            }
            return null;
        }

        /// <summary>
        /// Copies the staged output into _DBFinalPath, overwriting files of the same name, then
        /// deletes the staging folder. RALLANEX first zips the county's GPS logs into staging so
        /// they are copied too. Errors are shown to the user and not rethrown.
        /// </summary>
        private void MoveExport()
        {
            try
            {
                if (_ExportType == ExternalExportType.RALLANEX)
                {
                    CopyGPSLogs(_County.Description.Replace(" ", ""));
                }

                string filemask = "*.*";
                // A DBF export copies only .dbf files. The other file types copy everything in the
                // staging folder, which includes the RALLANEX GPS log zip.
                if (_ExportFileType == ExternalExportFileType.DBF)
                {
                    filemask = "*.dbf";
                }

                DirectoryInfo di = new DirectoryInfo(_DBStagingPath);
                FileInfo[] tgsFiles = di.GetFiles(filemask);
                foreach (FileInfo file in tgsFiles)
                {
                    string destinationFile = Path.Combine(_DBFinalPath, file.Name);
                    file.CopyTo(destinationFile, true);
                }

                if (Directory.Exists(_DBStagingPath))
                {
                    Directory.Delete(_DBStagingPath, true);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Removes every highlighted export-grid field, matching names without regard to case.
        /// RemoveRowFromSelected renumbers the remaining fields after each removal.
        /// </summary>
        private void MoveLeft()
        {
            try
            {
                foreach (var selectedItem in _ExportFieldsDataGridView.SelectedRows)
                {
                    string fieldName = ((DataGridViewRow)selectedItem).Cells["fieldnameexport"].Value.ToString();
                    for (int i = 0; i < _FieldsDT.Rows.Count; i++)
                    {
                        DataRow row = _FieldsDT.Rows[i];
                        if (fieldName.ToLower() == row["Field Name"].ToString().ToLower())
                        {
                            RemoveRowFromSelected(row);
                        }
                    }
                }
                EnableExcludeCurrentyearCheckBox();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Adds each highlighted available field to the end of the export order, in the order the
        /// grid reports its selected rows, stopping at the first name match.
        /// </summary>
        private void MoveRight()
        {
            try
            {
                foreach (var selectedItem in _FieldsDataGridView.SelectedRows)
                {
                    string fieldName = ((DataGridViewRow)selectedItem).Cells["fieldname"].Value.ToString();
                    for (int i = 0; i < _FieldsDT.Rows.Count; i++)
                    {
                        DataRow row = _FieldsDT.Rows[i];
                        if (fieldName.ToLower() == row["Field Name"].ToString().ToLower())
                        {
                            AddRowToSelected(row);
                            break;
                        }
                    }
                }
                EnableExcludeCurrentyearCheckBox();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Gathers the county's GPS log files into a zip in staging, named from the county, the
        /// year and 'GPSLogs.zip'. The codes come from the county's FIPSCODE and FIPSCO values plus
        /// the jurisdiction code. A file is copied when its name contains a code in square
        /// brackets; Directory.GetFiles treats only * and ? as wildcards, so the brackets match
        /// literally.
        /// </summary>
        private void CopyGPSLogs(string county)
        {
            try
            {
                // QoL to empty the frontend gps log folder
                string zipPath = Path.Combine(_DBStagingPath, "GPSLogs");
                if (Directory.Exists(zipPath))
                {
                    Directory.Delete(zipPath, true);
                }
                Directory.CreateDirectory(zipPath);

                // get cache folder path
                string fileLoc = Path.Combine(Path.GetTempPath(), "LDC\\GPSLogs");
                // The source cache folder under the temp path is created if missing, so an empty
                // cache still produces a zip.
                if (!Directory.Exists(fileLoc))
                {
                    Directory.CreateDirectory(fileLoc);
                }
                DirectoryInfo di = new DirectoryInfo(fileLoc);

                // get list of every fips associated with the county, as well as jurisdiction code
                foreach (DataRow row in DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                                                   "select FIPSCODE as FIPS from dbo.zlkFW_FIPS where County = @County UNION select distinct FIPSCO as FIPS from dbo.zlkFW_FIPS where County = @County UNION select jurisdictioncode as FIPS from dbo.FW_VersionInfo",
                                                                   "@County", county).Rows)
                {
                    string fipsco = row["FIPS"].ToString();

                    foreach (FileInfo file in di.GetFiles($"*[{fipsco}]*.log.gz"))
                    {
                        string destinationFile = Path.Combine(zipPath, file.Name);
                        file.CopyTo(destinationFile, true);

                    }
                }

                // QoL logic so that the zip folder contains a textfile if no logs are found, instead of being entirely empty
                if (!Directory.EnumerateFileSystemEntries(zipPath).Any())
                {
                    File.WriteAllText(Path.Combine(zipPath, "NoGPSLogs.txt"), "No GPS Logs Available");
                }

                // zip everything
                FastZip fastZip = new FastZip();
                string fileName = Path.Combine(_DBStagingPath, county + _Year.ToSafeString() + "GPSLogs.zip");
                // Zips only the top level of the GPSLogs folder (recurse false), with no file
                // filter.
                fastZip.CreateZip(fileName, zipPath, false, "");

                // delete gps log folder from the frontend
                if (Directory.Exists(zipPath))
                {
                    Directory.Delete(zipPath, true);
                }
            }
            catch (Exception ex)
            {
                // A failure here is only traced, so missing GPS logs never stop the RALLANEX export.
                Trace.WriteLine($"Swallowed exception ({ex.GetType().Name}) Copying GPS Logs: {ex.ToHumanReadableString()}", this.GetType().Name);
            }
        }

        /// <summary>
        /// RALLANEX modes list counties with an ID above 0, showing Description and keyed by ID.
        /// SelectedItem is reassigned on every pass, and each change reruns the county handler.
        /// Until PopulateYears runs, the file name carries year 0.
        /// </summary>
        private void PopulateCounties()
        {
            if (_ExportType == ExternalExportType.RALLANEX || _ExportType == ExternalExportType.RALLANEXCulvert || _ExportType == ExternalExportType.RALLANEXCollectArea)
            {
                _CountyComboBox.DisplayMember = "Description";
                _CountyComboBox.ValueMember = "ID";
                foreach (var cty in CountyLookupValue.GetCounties())
                {
                    if (cty.ID > 0)
                    {
                        _CountyComboBox.Items.Add(cty);
                    }
                    _CountyComboBox.SelectedItem = cty;
  
                }
            }
            else
            {
                // Standard mode binds the combo to the selected fields' names for the KML label
                // choice, so the list follows fields as they are added or removed.
                DataView dataview = new DataView(_FieldsDT);
                dataview.RowFilter = "IsSelected = 1";
                _CountyComboBox.DataSource = dataview;
                _CountyComboBox.DisplayMember = "Field Name";
                _CountyComboBox.ValueMember = "Field Name";
            }
        }

        private void PopulateDataTableOfFields()
        {
            _FieldsDT = new DataTable();
            _FieldsDT.Columns.Add("UserID", typeof(int));
            _FieldsDT.Columns.Add("IsSelected", typeof(bool));
            _FieldsDT.Columns.Add("Field Name", typeof(string));
            _FieldsDT.Columns.Add("Field Description", typeof(string));
            _FieldsDT.Columns.Add("SortOrder", typeof(int));
            _FieldsDT.Columns.Add("UserSortOrder", typeof(int));

            using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                connection.Open();
                using (DbDataReader dr = DALUtils.Procs.GetDataReader(connection,
                                                                                       "dbo.SHAPEFILE_ExportGetUserFields",
                                                                                       "@userID", CoreUtils.GlobalUserInfo.ID,
                                                                                       "@layerName", _ExportType == ExternalExportType.RALLANEXCollectArea ? "CollectArea" : ((RSMapLayer)_MapLayer).RSLayerType.ToString(),
                                                                                       "@isRALLANEX", _ExportType == ExternalExportType.RALLANEX || _ExportType == ExternalExportType.RALLANEXCulvert || _ExportType == ExternalExportType.RALLANEXCollectArea ? 1 : 0))
                {
                    _FieldsDT.Load(dr);
                }
                connection.Close();
            }
            if (_ExportType != ExternalExportType.RALLANEX && _ExportType != ExternalExportType.RALLANEXCulvert && _ExportType != ExternalExportType.RALLANEXCollectArea)
            {
                PopulateCustomFields();
            }
        }

        /// <summary>
        /// Adds a _FieldsDT row for each custom filter field of the layer and records the SQL that
        /// reads it. Fields already saved for the user keep their saved selection and order. New
        /// fields are appended unselected after the highest SortOrder in use. Saved custom rows
        /// that match no current field are deleted from the user table.
        /// </summary>
        private void PopulateCustomFields()
        {
            string layerName = ((RSMapLayer)_MapLayer).RSLayerType.ToString();
            DataTable existingFields = GetExistingCustomFieldsInUserTable(layerName);
            IEnumerable<FilterField> customFilterFields = FilterField.GetCustomFieldFilterFields(((RSMapLayer)_MapLayer).RSLayerType.FilterFieldLookupTable);
            string customFieldsTableName;
            string customFieldsTableName2 = null;
            if (customFilterFields.Any())
            {
                // The custom-field table names chosen here decide whether a field is read through
                // cf1 (main table) or cf2 (the sign table).
                switch (layerName)
                {
                    case "Sign":
                        customFieldsTableName = "SIGN_SupportCustomFields";
                        customFieldsTableName2 = "SIGNCustomFields";
                        _CustomField_InnerJoin = " INNER JOIN " + customFieldsTableName + " cf1 ON v.RoadsoftID=cf1.ID " + " INNER JOIN " + customFieldsTableName2 + " cf2 ON v.RSSignID=cf2.ID ";
                        break;
                    case "Road":
                        customFieldsTableName = "ROAD_SegmentCustomFields";
                        customFieldsTableName2 = "";
                        _CustomField_InnerJoin = " INNER JOIN " + customFieldsTableName + " cf1 ON v.RoadsoftID=cf1.ID ";
                        break;
                    case "Guardrail":
                        customFieldsTableName = "GrailCustomFields";
                        customFieldsTableName2 = "";
                        _CustomField_InnerJoin = " INNER JOIN " + customFieldsTableName + " cf1 ON v.RoadsoftID=cf1.ID ";
                        break;
                    case "PointPavementMarking":
                        customFieldsTableName = "PMARK_PointCustomFields";
                        customFieldsTableName2 = "";
                        _CustomField_InnerJoin = " INNER JOIN " + customFieldsTableName + " cf1 ON v.RoadsoftID=cf1.ID ";
                        break;
                    case "TrafficCount":
                        customFieldsTableName = "TCOUNT_StationCustomFields";
                        customFieldsTableName2 = "";
                        _CustomField_InnerJoin = " INNER JOIN " + customFieldsTableName + " cf1 ON v.RoadsoftID=cf1.ID ";
                        break;
                    default:
                        customFieldsTableName = layerName + "CustomFields";
                        customFieldsTableName2 = "";
                        _CustomField_InnerJoin = " INNER JOIN " + customFieldsTableName + " cf1 ON v.RoadsoftID=cf1.ID ";
                        break;
                }

                _LayerHasCustomFields = true;
                // For example, if the loaded fields top out at SortOrder 40 and the saved custom
                // rows at 45, new fields get 46, 47 and so on.
                string maxSortOrder = _FieldsDT.AsEnumerable().Max(row => row["SortOrder"]).ToString();
                string maxSortOrderExisting = "0";
                if (existingFields.Rows.Count > 0)
                {
                    maxSortOrderExisting = existingFields.AsEnumerable().Max(row => row["SortOrder"]).ToString();
                }
                int.TryParse(maxSortOrder, out int maxOrderOut);
                int.TryParse(maxSortOrderExisting, out int maxOrderExistingOut);
                if (maxOrderExistingOut > maxOrderOut)
                {
                    maxOrderOut = maxOrderExistingOut;
                }

                maxOrderOut++;
                _CustomField_FieldAndTables = new Dictionary<string, string>();
                List<string> abbreviatedFieldNames = new List<string>();
                foreach (FilterField filterField in customFilterFields)
                {
                    // The abbreviated name, kept distinct from the others made in this loop, is
                    // the Field Name used in the grid, the user table and the SQL alias.
                    string fieldName = ModifyFields.GetAbbreviatedName(filterField, abbreviatedFieldNames);
                    DataRow existingRow = existingFields.Rows.Cast<DataRow>().FirstOrDefault(r => r.Field<string>("Field Name") == fieldName);
                    if (existingRow == null)
                    {
                        DataRow newRow = _FieldsDT.NewRow();
                        newRow["UserID"] = CoreUtils.GlobalUserInfo.ID;
                        newRow["Field Name"] = fieldName;
                        var addDesc = (filterField.DisplayGroup + " " + filterField.Description);
                        var addDescTrimmed = addDesc.Length > 50 ? addDesc.Substring(0, 50) : addDesc;
                        newRow["Field Description"] = addDescTrimmed;
                        newRow["IsSelected"] = false;
                        newRow["SortOrder"] = maxOrderOut;
                        newRow["UserSortOrder"] = 0;
                        _FieldsDT.Rows.Add(newRow);
                        maxOrderOut++;
                    }
                    else
                    {
                        DataRow newRow = _FieldsDT.NewRow();
                        newRow["UserID"] = existingRow["UserID"];
                        newRow["Field Name"] = existingRow["Field Name"];
                        string fieldDescription = existingRow["Field Description"].ToString();
                        var newFieldDescription = fieldDescription.Length > 50 ? fieldDescription.Substring(0, 50) : fieldDescription;
                        newRow["Field Description"] = newFieldDescription;
                        newRow["IsSelected"] = existingRow["IsSelected"];
                        newRow["SortOrder"] = existingRow["SortOrder"];
                        newRow["UserSortOrder"] = existingRow["UserSortOrder"];
                        _FieldsDT.Rows.Add(newRow);
                        // Marks the saved row as still in use, so the cleanup loop below keeps it.
                        existingRow["FoundMatch"] = true;
                    }
                    string mainJoin = " ";
                    string fieldNameResult = "";
                    if (filterField.Table == customFieldsTableName)
                    {
                        fieldNameResult = ", cf1." + filterField.Name + " as [" + fieldName + "]";
                    }
                    else if (filterField.Table == customFieldsTableName2)
                    {
                        fieldNameResult = ", cf2." + filterField.Name + " as [" + fieldName + "]";
                    }
                    else
                    {
                        fieldNameResult = ", " + filterField.Table + "." + filterField.Name + " as [" + fieldName + "]";
                        // Lookup tables are named '<custom table>_LK_<column>'. The part before
                        // '_LK_' picks cf1 or cf2, and the part after is the column joined to the
                        // lookup's ID. For example, 'ROAD_SegmentCustomFields_LK_Color' joins on
                        // cf1.Color.
                        string[] words = filterField.Table.Split(new string[] { "_LK_" }, StringSplitOptions.None);
                        var columnName = words[1];
                        if (words[0] == customFieldsTableName)
                        {
                            mainJoin = " INNER JOIN " + filterField.Table + " ON cf1." + columnName + "=" + filterField.Table + ".ID";
                        }
                        else
                        {
                            mainJoin = " INNER JOIN " + filterField.Table + " ON cf2." + columnName + "=" + filterField.Table + ".ID";
                        }
                    }
                    _CustomField_FieldAndTables.Add(fieldNameResult, mainJoin);
                }
            }
            else
            {
                _LayerHasCustomFields = false;
                _CustomField_InnerJoin = "";
            }

            // When the layer has no custom filter fields no row was matched, so every saved custom
            // row is deleted.
            foreach (DataRow existingRow in existingFields.Rows)
            {
                if (!existingRow["FoundMatch"].ToBool())
                {
                    string exportName = "LYR_Export_" + layerName + "_User";
                    string existingFieldName = existingRow["Field Name"].ToString();
                    DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "DELETE FROM " + exportName + " WHERE FieldName=@FieldName AND UserID=@UserID ", new object[] { "@FieldName", existingFieldName, "@UserID", CoreUtils.GlobalUserInfo.ID });
                }
            }
        }

        /// <summary>
        /// Returns this user's saved rows whose field name is missing from the layer's standard
        /// list zlkLYR_Export_&lt;layer&gt;, ordered by SortOrder and description. FoundMatch
        /// starts at 0 and is made writable, so PopulateCustomFields can flag the rows it matches.
        /// </summary>
        private DataTable GetExistingCustomFieldsInUserTable(string layerName)
        {
            DataTable customUserFieldsTable = new DataTable();
            customUserFieldsTable.Columns.Add("UserID", typeof(int));
            customUserFieldsTable.Columns.Add("IsSelected", typeof(bool));
            customUserFieldsTable.Columns.Add("Field Name", typeof(string));
            customUserFieldsTable.Columns.Add("Field Description", typeof(string));
            customUserFieldsTable.Columns.Add("SortOrder", typeof(int));
            customUserFieldsTable.Columns.Add("UserSortOrder", typeof(int));
            customUserFieldsTable.Columns.Add("FoundMatch", typeof(bool));
            string exportName = "zlkLYR_Export_" + layerName;
            string exportUserName = "LYR_Export_" + layerName + "_User";
            string sql = "SELECT t.UserID, t.IsSelected, t.FieldName as [Field Name], t.Description as [Field Description], t.SortOrder, t.UserSortOrder, 0 as FoundMatch " +
                " FROM " + exportUserName + " t" +
                " LEFT JOIN " + exportName + " z ON z.FieldName = t.FieldName" +
                " WHERE z.FieldName Is Null AND t.UserID = @UserID ORDER BY SortOrder, t.Description ";
            DataTable result = DALUtils.Inline.GetDataTable(SharedDAL.OM.ConnectionProvider, sql, "@UserID", CoreUtils.GlobalUserInfo.ID);
            result.Columns["FoundMatch"].ReadOnly = false;
            return result;
        }

        /// <summary>
        /// Road layer only: shows 'Exclude Current Year' while either rating-history field is in
        /// the export grid, read from each row's third cell. The resize call then refreshes the
        /// layout.
        /// </summary>
        private void EnableExcludeCurrentyearCheckBox()
        {
            if ((LookupValue)((RSMapLayer)_MapLayer).RSLayerType != (LookupValue)RoadsoftLayerType.Road)
            {
                return;
            }

            bool found = false;
            foreach (DataGridViewRow row in _ExportFieldsDataGridView.Rows)
            {
                if (!string.IsNullOrEmpty(row.Cells[2].EditedFormattedValue.ToString()))
                {
                    string fieldName = row.Cells[2].EditedFormattedValue.ToString();
                    if (fieldName == "10YrRtgHst" || fieldName == "5YrRtgHist")
                    {
                        found = true;
                    }
                }
            }
            _ExcludeCurrentYearCheckBox.Visible = found;
            OnResize(new EventArgs());
        }

        /// <summary>
        /// Binds the export grid to the selected rows sorted by UserSortOrder and renames the
        /// generated columns to names that other code looks up, such as fieldnameexport and
        /// usersortorderexport. Columns cannot be sorted, so the user's order is the only order
        /// shown.
        /// </summary>
        private void PopulateExportFields()
        {
            DataView removeview = new DataView(_FieldsDT);
            removeview.RowFilter = "IsSelected = 1";
            removeview.Sort = "UserSortOrder";
            _ExportFieldsDataGridView.DataSource = removeview;

            EnableExcludeCurrentyearCheckBox();
            foreach (DataGridViewColumn column in _ExportFieldsDataGridView.Columns)
            {
                if (column.HeaderText.Equals("UserID", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "useridexport";
                    column.Visible = false;
                    column.ValueType = typeof(int);
                }

                if (column.Name.Equals("selectedColumnExport", StringComparison.OrdinalIgnoreCase))
                {
                    column.Visible = false;
                }

                if (column.HeaderText.Equals("Field Name", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "fieldnameexport";
                    column.ReadOnly = true;
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                }

                if (column.HeaderText.Equals("Field Description", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "fielddescexport";
                    column.ReadOnly = true;
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }

                if (column.HeaderText.Equals("SortOrder", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "sortorderexport";
                    column.ValueType = typeof(int);
                    column.Visible = false;
                    column.ReadOnly = true;
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }

                if (column.HeaderText.Equals("UserSortOrder", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "usersortorderexport";
                    column.ValueType = typeof(int);
                    column.Visible = false;
                    column.ReadOnly = true;
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }

                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            _ExportFieldsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _ExportFieldsDataGridView.ReadOnly = false;
        }

        /// <summary>
        /// Lists each format by its description, leaving out XML, CSV and TXT for non-module
        /// layers. It then selects the item whose index equals the current format's enum value.
        /// </summary>
        private void PopulateExportTypes()
        {
            foreach (var ExpType in Enum.GetValues(typeof(ExternalExportFileType)))
            {
                if (_NonModuleMapLayer != true || ((ExpType.ToString() != ExternalExportFileType.XML.ToString()) && (ExpType.ToString() != ExternalExportFileType.CSV.ToString()) && (ExpType.ToString() != ExternalExportFileType.TXT.ToString())))
                    _ExportTypeComboBox.Items.Add(SharedUtils.GetDescription((Enum)ExpType));
            }
            _ExportTypeComboBox.SelectedIndex = (int)_ExportFileType;
        }

        /// <summary>
        /// Binds the available grid to the unselected rows, renames its columns for lookups such as
        /// fieldname in MoveRight, and sorts the rows by their default SortOrder.
        /// </summary>
        private void PopulateFields()
        {
            DataView dataview = new DataView(_FieldsDT);
            dataview.RowFilter = "IsSelected = 0";
            _FieldsDataGridView.DataSource = dataview;
            foreach (DataGridViewColumn column in _FieldsDataGridView.Columns)
            {
                if (column.HeaderText.Equals("UserID", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "userid";
                    column.Visible = false;
                    column.ValueType = typeof(int);
                }

                if (column.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                {
                    column.Visible = false;
                }

                if (column.HeaderText.Equals("Field Name", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "fieldname";
                    column.ReadOnly = true;
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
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
                    column.Visible = false;
                }

                if (column.HeaderText.Equals("UserSortOrder", StringComparison.OrdinalIgnoreCase))
                {
                    column.Name = "usersortorder";
                    column.Visible = false;
                }
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            _FieldsDataGridView.Sort(_FieldsDataGridView.Columns["sortorder"], ListSortDirection.Ascending);
            _FieldsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _FieldsDataGridView.ReadOnly = false;
        }

        /// <summary>
        /// Offers currentYear and the year before it, selecting currentYear, which runs the year
        /// handler.
        /// </summary>
        private void PopulateYears()
        {
            _YearComboBox.Items.Add(currentYear);
            _YearComboBox.Items.Add(currentYear - 1);
            _YearComboBox.SelectedItem = currentYear;
        }

        /// <summary>
        /// Renumbers UserSortOrder from the export grid's row order (first row 1, unselected 0) and
        /// replaces this user's saved rows. SQL-backed layers delete the user's rows and bulk copy
        /// all of _FieldsDT, unselected fields included. Entity-mirror layers hand the table to
        /// their DAL. Errors are shown, and the export carries on.
        /// </summary>
        private void SaveUserData()
        {
            // RALLANEX and culvert exports do not save field choices. Their field lists are fixed and
            // their grids are disabled.
            if (_ExportType == ExternalExportType.RALLANEX || _ExportType == ExternalExportType.RALLANEXCulvert || _ExportType == ExternalExportType.RALLANEXCollectArea || _NonModuleMapLayer)
            {
                return;
            }

            try
            {
                List<string> selectedItemsList = new List<string>();
                foreach (DataGridViewRow selectedItem in _ExportFieldsDataGridView.Rows)
                {
                    selectedItemsList.Add(selectedItem.Cells["fieldnameexport"].Value.ToSafeString());
                }

                foreach (DataRow drow in _FieldsDT.Rows)
                {
                    if ((bool)drow["IsSelected"])
                    {
                        // A selected field missing from the grid gets IndexOf -1 plus 1, which is
                        // 0.
                        drow["UserSortOrder"] = selectedItemsList.IndexOf(drow["Field Name"].ToString()) + 1;
                    }
                    else
                    {
                        drow["UserSortOrder"] = 0;
                    }
                }

                string layerName = "";
                RoadsoftLayerType tableName = ((RSMapLayer)_MapLayer).RSLayerType;
                if ((LookupValue)tableName == (LookupValue)RoadsoftLayerType.External)
                {
                    layerName = _MapLayer.DisplayName.Replace(" ", "");
                }
                else
                {
                    layerName = tableName.ToString();
                }

                if (!tableName.IsEntityMirrorModule || tableName == RoadsoftLayerType.Sidewalk)
                {
                    string exportName = "LYR_Export_" + layerName + "_User";
                    // A layer with no user export table saves nothing.
                    if (DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, @"SELECT * 
                                                FROM INFORMATION_SCHEMA.TABLES
                                                WHERE TABLE_SCHEMA = 'dbo'
                                                AND TABLE_NAME = @TableName", "@TableName", exportName).Rows.Count <= 0)
                    {
                        return;
                    }

                    DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "DELETE FROM " + exportName + " WHERE UserID=@UserID", "@UserID", CoreUtils.GlobalUserInfo.ID);
                    using (SqlBulkCopy bulkSaveData = new SqlBulkCopy(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                    {
                        bulkSaveData.ColumnMappings.Add("IsSelected", "IsSelected");
                        bulkSaveData.ColumnMappings.Add("Field Name", "FieldName");
                        // Field Name fills both the FieldName and UserFieldName columns.
                        bulkSaveData.ColumnMappings.Add("Field Name", "UserFieldName");
                        bulkSaveData.ColumnMappings.Add("Field Description", "Description");
                        bulkSaveData.ColumnMappings.Add("UserID", "UserID");
                        bulkSaveData.ColumnMappings.Add("SortOrder", "SortOrder");
                        bulkSaveData.ColumnMappings.Add("UserSortOrder", "UserSortOrder");
                        bulkSaveData.BulkCopyTimeout = 600;
                        bulkSaveData.DestinationTableName = exportName;
                        bulkSaveData.WriteToServer(_FieldsDT);
                    }
                }
                else
                {
                    EntityMirrorMapLayer entityLayer = (EntityMirrorMapLayer)_MapLayer;
                    entityLayer.ExportToShapeFileDAL.SavedUserData(_FieldsDT);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void SetKMLNameField(string field)
        {
        }

        /// <summary>
        /// Moves the row holding the first selected cell one place up or down by swapping its
        /// UserSortOrder with its neighbour's in _FieldsDT. The first row cannot move up and the
        /// last cannot move down. With rows at orders 3 and 4, moving the second one up gives it 3
        /// and the other 4.
        /// </summary>
        private void SortField(bool moveUp)
        {
            try
            {
                int index = _ExportFieldsDataGridView.SelectedCells[0].OwningRow.Index;
                if (moveUp)
                {
                    if (index == 0)
                    {
                        return;
                    }
                }
                else
                {
                    if (index == _ExportFieldsDataGridView.Rows.Count - 1)
                    {
                        return;
                    }
                }

                int newValue = (int)_ExportFieldsDataGridView.Rows[index].Cells["usersortorderexport"].Value;
                int targetIndex = index + 1;
                if (moveUp)
                {
                    targetIndex = index - 1;
                }
                int oldValue = (int)_ExportFieldsDataGridView.Rows[targetIndex].Cells["usersortorderexport"].Value;
                for (int i = 0; i < _FieldsDT.Rows.Count; i++)
                {
                    DataRow row = _FieldsDT.Rows[i];
                    if ((int)row["usersortorder"] == oldValue)
                    {
                        row["usersortorder"] = newValue;
                    }
                    else if ((int)row["usersortorder"] == newValue)
                    {
                        row["usersortorder"] = oldValue;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Enables or disables the path, browse, export and cancel controls and switches the wait
        /// cursor; _isBizzy is set to the opposite of enabled. Does nothing once the form is
        /// disposed, so calls made after closing have no effect.
        /// </summary>
        private void ToggleFormControls(bool enabled)
        {
            if (IsDisposed || Disposing)
            {
                return;
            }

            this.DoOnUIThread(() =>
            {
                Cursor = (enabled ? Cursors.Default : Cursors.WaitCursor);
                _PathComboBox.Enabled = enabled;
                _BrowseFolderButton.Enabled = enabled;
                _ExportButton.Enabled = enabled;
                _CancelButton.Enabled = enabled;
                _isBizzy = !enabled;
            }, false);
        }

        /// <summary>
        /// RALLANEX and culvert exports need a county before the path checks run.
        /// </summary>
        private bool ValidateExportCriteria()
        {
            if (_ExportType == ExternalExportType.RALLANEX || _ExportType == ExternalExportType.RALLANEXCulvert)
            {
                if (_County == null)
                {
                    MessageBox.Show(this, "You have to choose a County for the file creation.", "Choose County", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }

            if (!ValidateExportCriteria_ExportToPath())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads and trims the destination into _DBFinalPath, requires both it and a file name, and
        /// offers to create a missing folder. If creating the folder throws, the error is shown and
        /// the input counts as invalid.
        /// </summary>
        private bool ValidateExportCriteria_ExportToPath()
        {
            _DBFinalPath = _PathComboBox.Text.Trim();
            if (string.IsNullOrEmpty(_DBFinalPath))
            {
                MessageBox.Show(this, "You must enter/select a valid path to export to.", "Invalid Path", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            if (string.IsNullOrEmpty(_FileNameTextBox.Text.Trim()))
            {
                MessageBox.Show(this, "You must enter a valid filename.", "Invalid Filename", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            try
            {
                if (!Directory.Exists(_DBFinalPath))
                {
                    if (MessageBox.Show(this, "Selected path does not exist.  Create it?", "Export Roadsoft Data", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return false;
                    }

                    Directory.CreateDirectory(_DBFinalPath);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
                return false;
            }
            return true;
        }
        #endregion

        #region Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ToolTip _ToolTip;
        private ContextMenuStrip _CheckContextMenuStrip;
        private ToolStripMenuItem _MoveAllToolStripMenuItem;
        private ToolStripMenuItem _RemoveAllToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem _MoveHighlightedToolStripMenuItem;
        private ToolStripMenuItem _RemoveHighlightedToolStripMenuItem;
        private TableLayoutPanel _TableLayoutPanelMain;
        private FlowLayoutPanel flowLayoutPanel2;
        private Button _ExportButton;
        private Button _CancelButton;
        private Label _LabelPath;
        private Button _BrowseFolderButton;
        private Label _FileNameLabel;
        private TextBox _FileNameTextBox;
        private Label _ExportTypeLabel;
        private ComboBox _ExportTypeComboBox;
        private ComboBox _PathComboBox;
        private FlowLayoutPanel _AddRemoveFlowLayoutPanel;
        private Button _MoveRightButton;
        private Button _MoveLeftButton;
        private Label _AddLabel;
        private Label _RemoveLabel;
        /// <summary>
        /// Shown only by EnableExcludeCurrentyearCheckBox; AppendYears reads it.
        /// </summary>
        private CheckBox _ExcludeCurrentYearCheckBox;
        private ComboBox _YearComboBox;
        private Label _YearLabel;
        /// <summary>
        /// Lists counties in RALLANEX modes and the selected field names for the KML label
        /// otherwise.
        /// </summary>
        private ComboBox _CountyComboBox;
        private Label _CountyLabel;
        private SearchTextBox _SearchTextBox;
        private TableLayoutPanel _FieldsTableLayoutPanel;
        private Label label3;
        private DataGridView _FieldsDataGridView;
        /// <summary>
        /// Bound to IsSelected; PopulateFields hides it.
        /// </summary>
        private DataGridViewCheckBoxColumn selectedColumn;
        private TableLayoutPanel _ExportFieldsTableLayoutPanel;
        private FlowLayoutPanel _UpDownFlowLayoutPanel;
        private Label label4;
        private Button _SortUpButton;
        private Button _SortDownButton;
        private DataGridView _ExportFieldsDataGridView;
        /// <summary>
        /// Bound to IsSelected; PopulateExportFields hides it.
        /// </summary>
        private DataGridViewCheckBoxColumn selectedColumnExport;
        private Label _FieldsToExportLabel;
        private Label _InfoLabel;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel _FilterFlowLayoutPanel;
        private Button _FilterBuilderButton;
        private CheckBox _FilterCheckBox;
        private CheckBox _SelectedCheckbox;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components; the static entry points dispose the form itself
            // through their using blocks.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportShapefileForm));
            _ToolTip = new ToolTip(components);
            _BrowseFolderButton = new Button();
            _CheckContextMenuStrip = new ContextMenuStrip(components);
            _RemoveHighlightedToolStripMenuItem = new ToolStripMenuItem();
            _MoveHighlightedToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            _MoveAllToolStripMenuItem = new ToolStripMenuItem();
            _RemoveAllToolStripMenuItem = new ToolStripMenuItem();
            _YearComboBox = new ComboBox();
            _YearLabel = new Label();
            _CountyComboBox = new ComboBox();
            _CountyLabel = new Label();
            _LabelPath = new Label();
            _ExcludeCurrentYearCheckBox = new CheckBox();
            _FileNameLabel = new Label();
            _FileNameTextBox = new TextBox();
            _ExportTypeLabel = new Label();
            _ExportTypeComboBox = new ComboBox();
            _PathComboBox = new ComboBox();
            flowLayoutPanel2 = new FlowLayoutPanel();
            _CancelButton = new Button();
            _ExportButton = new Button();
            _TableLayoutPanelMain = new TableLayoutPanel();
            _AddRemoveFlowLayoutPanel = new FlowLayoutPanel();
            _AddLabel = new Label();
            _MoveRightButton = new Button();
            _MoveLeftButton = new Button();
            _RemoveLabel = new Label();
            _SearchTextBox = new SearchTextBox();
            _FieldsTableLayoutPanel = new TableLayoutPanel();
            label3 = new Label();
            _FieldsDataGridView = new DataGridView();
            selectedColumn = new DataGridViewCheckBoxColumn();
            _ExportFieldsTableLayoutPanel = new TableLayoutPanel();
            _UpDownFlowLayoutPanel = new FlowLayoutPanel();
            label4 = new Label();
            _SortUpButton = new Button();
            _SortDownButton = new Button();
            _ExportFieldsDataGridView = new DataGridView();
            selectedColumnExport = new DataGridViewCheckBoxColumn();
            _FieldsToExportLabel = new Label();
            tableLayoutPanel1 = new TableLayoutPanel();
            _InfoLabel = new Label();
            _FilterFlowLayoutPanel = new FlowLayoutPanel();
            _FilterBuilderButton = new Button();
            _FilterCheckBox = new CheckBox();
            _SelectedCheckbox = new CheckBox();
            _CheckContextMenuStrip.SuspendLayout();
            flowLayoutPanel2.SuspendLayout();
            _TableLayoutPanelMain.SuspendLayout();
            _AddRemoveFlowLayoutPanel.SuspendLayout();
            _FieldsTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_FieldsDataGridView).BeginInit();
            _ExportFieldsTableLayoutPanel.SuspendLayout();
            _UpDownFlowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)_ExportFieldsDataGridView).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            _FilterFlowLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _BrowseFolderButton
            // 
            _BrowseFolderButton.Anchor = AnchorStyles.Left;
            _BrowseFolderButton.AutoSize = true;
            _BrowseFolderButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _BrowseFolderButton.Enabled = false;
            _BrowseFolderButton.Location = new Point(958, 63);
            _BrowseFolderButton.Margin = new Padding(1);
            _BrowseFolderButton.MinimumSize = new Size(23, 24);
            _BrowseFolderButton.Name = "_BrowseFolderButton";
            _BrowseFolderButton.Size = new Size(23, 24);
            _BrowseFolderButton.TabIndex = 10;
            _BrowseFolderButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _ToolTip.SetToolTip(_BrowseFolderButton, "Browse for a folder to export to.");
            _BrowseFolderButton.UseVisualStyleBackColor = true;
            _BrowseFolderButton.Click += _BrowseFolderButton_Click;
            // 
            // _CheckContextMenuStrip
            // 
            _CheckContextMenuStrip.ImageScalingSize = new Size(20, 20);
            _CheckContextMenuStrip.Items.AddRange(new ToolStripItem[] { _RemoveHighlightedToolStripMenuItem, _MoveHighlightedToolStripMenuItem, toolStripSeparator1, _MoveAllToolStripMenuItem, _RemoveAllToolStripMenuItem });
            _CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
            _CheckContextMenuStrip.Size = new Size(234, 98);
            // 
            // _RemoveHighlightedToolStripMenuItem
            // 
            _RemoveHighlightedToolStripMenuItem.Name = "_RemoveHighlightedToolStripMenuItem";
            _RemoveHighlightedToolStripMenuItem.Size = new Size(233, 22);
            _RemoveHighlightedToolStripMenuItem.Text = "Remove Highlighted Fields";
            _RemoveHighlightedToolStripMenuItem.Click += _RemoveHighlightedToolStripMenuItem_Click;
            // 
            // _MoveHighlightedToolStripMenuItem
            // 
            _MoveHighlightedToolStripMenuItem.Name = "_MoveHighlightedToolStripMenuItem";
            _MoveHighlightedToolStripMenuItem.Size = new Size(233, 22);
            _MoveHighlightedToolStripMenuItem.Text = "Move Highlighted Fields";
            _MoveHighlightedToolStripMenuItem.Click += _MoveHighlightedToolStripMenuItem_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(230, 6);
            // 
            // _MoveAllToolStripMenuItem
            // 
            _MoveAllToolStripMenuItem.Name = "_MoveAllToolStripMenuItem";
            _MoveAllToolStripMenuItem.Size = new Size(233, 22);
            _MoveAllToolStripMenuItem.Text = "Move All Fields for Export";
            _MoveAllToolStripMenuItem.Click += _MoveAllFieldsToolStripMenuItem_Click;
            // 
            // _RemoveAllToolStripMenuItem
            // 
            _RemoveAllToolStripMenuItem.Name = "_RemoveAllToolStripMenuItem";
            _RemoveAllToolStripMenuItem.Size = new Size(233, 22);
            _RemoveAllToolStripMenuItem.Text = "Remove All Fields from Export";
            _RemoveAllToolStripMenuItem.Click += _RemoveAllFieldsToolStripMenuItem_Click;
            // 
            // _YearComboBox
            // 
            _YearComboBox.Anchor = AnchorStyles.Left;
            _YearComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _YearComboBox.FormattingEnabled = true;
            _YearComboBox.Location = new Point(315, 92);
            _YearComboBox.Margin = new Padding(2);
            _YearComboBox.Name = "_YearComboBox";
            _YearComboBox.Size = new Size(97, 21);
            _YearComboBox.TabIndex = 35;
            _YearComboBox.SelectedIndexChanged += _YearComboBox_SelectedIndexChanged;
            // 
            // _YearLabel
            // 
            _YearLabel.Anchor = AnchorStyles.Right;
            _YearLabel.AutoSize = true;
            _YearLabel.Location = new Point(279, 96);
            _YearLabel.Margin = new Padding(2, 0, 2, 0);
            _YearLabel.Name = "_YearLabel";
            _YearLabel.Size = new Size(32, 13);
            _YearLabel.TabIndex = 34;
            _YearLabel.Tag = "";
            _YearLabel.Text = "Year:";
            _YearLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _CountyComboBox
            // 
            _CountyComboBox.Anchor = AnchorStyles.Left;
            _CountyComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _CountyComboBox.Enabled = false;
            _CountyComboBox.FormattingEnabled = true;
            _CountyComboBox.Location = new Point(84, 92);
            _CountyComboBox.Name = "_CountyComboBox";
            _CountyComboBox.Size = new Size(190, 21);
            _CountyComboBox.TabIndex = 32;
            _CountyComboBox.Visible = false;
            _CountyComboBox.SelectedIndexChanged += _CountyComboBox_SelectedIndexChanged;
            // 
            // _CountyLabel
            // 
            _CountyLabel.Anchor = AnchorStyles.Right;
            _CountyLabel.AutoSize = true;
            _CountyLabel.ImageAlign = ContentAlignment.MiddleRight;
            _CountyLabel.Location = new Point(35, 96);
            _CountyLabel.Name = "_CountyLabel";
            _CountyLabel.Size = new Size(43, 13);
            _CountyLabel.TabIndex = 31;
            _CountyLabel.Text = "County:";
            _CountyLabel.TextAlign = ContentAlignment.MiddleRight;
            _CountyLabel.Visible = false;
            // 
            // _LabelPath
            // 
            _LabelPath.Anchor = AnchorStyles.Right;
            _LabelPath.AutoSize = true;
            _LabelPath.Location = new Point(13, 69);
            _LabelPath.Name = "_LabelPath";
            _LabelPath.Size = new Size(65, 13);
            _LabelPath.TabIndex = 5;
            _LabelPath.Text = "Export Path:";
            _LabelPath.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _ExcludeCurrentYearCheckBox
            // 
            _ExcludeCurrentYearCheckBox.Anchor = AnchorStyles.Right;
            _ExcludeCurrentYearCheckBox.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(_ExcludeCurrentYearCheckBox, 2);
            _ExcludeCurrentYearCheckBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _ExcludeCurrentYearCheckBox.Location = new Point(730, 38);
            _ExcludeCurrentYearCheckBox.Name = "_ExcludeCurrentYearCheckBox";
            _ExcludeCurrentYearCheckBox.Padding = new Padding(0, 4, 0, 0);
            _ExcludeCurrentYearCheckBox.Size = new Size(249, 21);
            _ExcludeCurrentYearCheckBox.TabIndex = 37;
            _ExcludeCurrentYearCheckBox.Text = "Exclude Current Year for Rating History";
            _ExcludeCurrentYearCheckBox.UseVisualStyleBackColor = true;
            _ExcludeCurrentYearCheckBox.Visible = false;
            // 
            // _FileNameLabel
            // 
            _FileNameLabel.Anchor = AnchorStyles.Right;
            _FileNameLabel.AutoSize = true;
            _FileNameLabel.Location = new Point(21, 122);
            _FileNameLabel.Name = "_FileNameLabel";
            _FileNameLabel.Size = new Size(57, 13);
            _FileNameLabel.TabIndex = 8;
            _FileNameLabel.Text = "File Name:";
            _FileNameLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _FileNameTextBox
            // 
            _FileNameTextBox.Anchor = AnchorStyles.Left;
            _FileNameTextBox.Enabled = false;
            _FileNameTextBox.Location = new Point(84, 119);
            _FileNameTextBox.Name = "_FileNameTextBox";
            _FileNameTextBox.Size = new Size(188, 20);
            _FileNameTextBox.TabIndex = 11;
            // 
            // _ExportTypeLabel
            // 
            _ExportTypeLabel.Anchor = AnchorStyles.Right;
            _ExportTypeLabel.AutoSize = true;
            _ExportTypeLabel.Location = new Point(11, 42);
            _ExportTypeLabel.Name = "_ExportTypeLabel";
            _ExportTypeLabel.Size = new Size(67, 13);
            _ExportTypeLabel.TabIndex = 10;
            _ExportTypeLabel.Text = "Export Type:";
            _ExportTypeLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // _ExportTypeComboBox
            // 
            _ExportTypeComboBox.Anchor = AnchorStyles.Left;
            _ExportTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            _ExportTypeComboBox.Enabled = false;
            _ExportTypeComboBox.FormattingEnabled = true;
            _ExportTypeComboBox.Location = new Point(84, 38);
            _ExportTypeComboBox.Name = "_ExportTypeComboBox";
            _ExportTypeComboBox.Size = new Size(188, 21);
            _ExportTypeComboBox.TabIndex = 8;
            _ExportTypeComboBox.SelectedIndexChanged += _ExportTypeComboBox_SelectedIndexChanged;
            // 
            // _PathComboBox
            // 
            tableLayoutPanel1.SetColumnSpan(_PathComboBox, 3);
            _PathComboBox.Dock = DockStyle.Fill;
            _PathComboBox.Enabled = false;
            _PathComboBox.FormattingEnabled = true;
            _PathComboBox.Location = new Point(84, 65);
            _PathComboBox.Name = "_PathComboBox";
            _PathComboBox.Size = new Size(870, 21);
            _PathComboBox.TabIndex = 9;
            // 
            // flowLayoutPanel2
            // 
            flowLayoutPanel2.Anchor = AnchorStyles.Right;
            flowLayoutPanel2.AutoSize = true;
            flowLayoutPanel2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel2.BackColor = SystemColors.Control;
            tableLayoutPanel1.SetColumnSpan(flowLayoutPanel2, 2);
            flowLayoutPanel2.Controls.Add(_CancelButton);
            flowLayoutPanel2.Controls.Add(_ExportButton);
            flowLayoutPanel2.FlowDirection = FlowDirection.RightToLeft;
            flowLayoutPanel2.Location = new Point(833, 145);
            flowLayoutPanel2.Name = "flowLayoutPanel2";
            flowLayoutPanel2.Size = new Size(146, 35);
            flowLayoutPanel2.TabIndex = 19;
            flowLayoutPanel2.WrapContents = false;
            // 
            // _CancelButton
            // 
            _CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _CancelButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _CancelButton.Location = new Point(77, 3);
            _CancelButton.Name = "_CancelButton";
            _CancelButton.Size = new Size(66, 29);
            _CancelButton.TabIndex = 13;
            _CancelButton.Text = "&Cancel";
            _CancelButton.TextAlign = ContentAlignment.MiddleRight;
            _CancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _CancelButton.UseVisualStyleBackColor = true;
            _CancelButton.Click += _CancelButton_Click;
            // 
            // _ExportButton
            // 
            _ExportButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _ExportButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _ExportButton.Enabled = false;
            _ExportButton.Location = new Point(3, 3);
            _ExportButton.Name = "_ExportButton";
            _ExportButton.Size = new Size(68, 29);
            _ExportButton.TabIndex = 12;
            _ExportButton.Text = "&Export";
            _ExportButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _ExportButton.UseVisualStyleBackColor = true;
            _ExportButton.Click += _ExportButton_Click;
            // 
            // _TableLayoutPanelMain
            // 
            _TableLayoutPanelMain.AutoSize = true;
            _TableLayoutPanelMain.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _TableLayoutPanelMain.BackColor = SystemColors.Control;
            _TableLayoutPanelMain.ColumnCount = 3;
            _TableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _TableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle());
            _TableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _TableLayoutPanelMain.Controls.Add(_AddRemoveFlowLayoutPanel, 1, 1);
            _TableLayoutPanelMain.Controls.Add(_SearchTextBox, 0, 0);
            _TableLayoutPanelMain.Controls.Add(_FieldsTableLayoutPanel, 0, 1);
            _TableLayoutPanelMain.Controls.Add(_ExportFieldsTableLayoutPanel, 2, 1);
            _TableLayoutPanelMain.Controls.Add(tableLayoutPanel1, 0, 2);
            _TableLayoutPanelMain.Dock = DockStyle.Fill;
            _TableLayoutPanelMain.Location = new Point(0, 0);
            _TableLayoutPanelMain.Name = "_TableLayoutPanelMain";
            _TableLayoutPanelMain.RowCount = 3;
            _TableLayoutPanelMain.RowStyles.Add(new RowStyle());
            _TableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 40F));
            _TableLayoutPanelMain.RowStyles.Add(new RowStyle());
            _TableLayoutPanelMain.Size = new Size(988, 705);
            _TableLayoutPanelMain.TabIndex = 0;
            // 
            // _AddRemoveFlowLayoutPanel
            // 
            _AddRemoveFlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _AddRemoveFlowLayoutPanel.Controls.Add(_AddLabel);
            _AddRemoveFlowLayoutPanel.Controls.Add(_MoveRightButton);
            _AddRemoveFlowLayoutPanel.Controls.Add(_MoveLeftButton);
            _AddRemoveFlowLayoutPanel.Controls.Add(_RemoveLabel);
            _AddRemoveFlowLayoutPanel.Dock = DockStyle.Fill;
            _AddRemoveFlowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            _AddRemoveFlowLayoutPanel.Location = new Point(477, 53);
            _AddRemoveFlowLayoutPanel.Margin = new Padding(1, 25, 1, 1);
            _AddRemoveFlowLayoutPanel.Name = "_AddRemoveFlowLayoutPanel";
            _AddRemoveFlowLayoutPanel.Size = new Size(33, 462);
            _AddRemoveFlowLayoutPanel.TabIndex = 23;
            // 
            // _AddLabel
            // 
            _AddLabel.Anchor = AnchorStyles.Top;
            _AddLabel.AutoSize = true;
            _AddLabel.Font = new Font("Microsoft Sans Serif", 6.25F);
            _AddLabel.Location = new Point(6, 0);
            _AddLabel.Margin = new Padding(0);
            _AddLabel.Name = "_AddLabel";
            _AddLabel.Size = new Size(22, 12);
            _AddLabel.TabIndex = 14;
            _AddLabel.Text = "Add";
            _AddLabel.TextAlign = ContentAlignment.BottomCenter;
            // 
            // _MoveRightButton
            // 
            _MoveRightButton.BackColor = Color.WhiteSmoke;
            _MoveRightButton.FlatAppearance.BorderColor = Color.Silver;
            _MoveRightButton.Location = new Point(1, 13);
            _MoveRightButton.Margin = new Padding(1);
            _MoveRightButton.Name = "_MoveRightButton";
            _MoveRightButton.Size = new Size(32, 32);
            _MoveRightButton.TabIndex = 13;
            _MoveRightButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _MoveRightButton.UseVisualStyleBackColor = false;
            _MoveRightButton.Click += _MoveRightButton_Click;
            // 
            // _MoveLeftButton
            // 
            _MoveLeftButton.BackColor = Color.WhiteSmoke;
            _MoveLeftButton.FlatAppearance.BorderColor = Color.Silver;
            _MoveLeftButton.Location = new Point(1, 47);
            _MoveLeftButton.Margin = new Padding(1);
            _MoveLeftButton.Name = "_MoveLeftButton";
            _MoveLeftButton.Size = new Size(32, 32);
            _MoveLeftButton.TabIndex = 12;
            _MoveLeftButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _MoveLeftButton.UseVisualStyleBackColor = false;
            _MoveLeftButton.Click += _MoveLeftButton_Click;
            // 
            // _RemoveLabel
            // 
            _RemoveLabel.AutoSize = true;
            _RemoveLabel.Font = new Font("Microsoft Sans Serif", 6F);
            _RemoveLabel.Location = new Point(0, 80);
            _RemoveLabel.Margin = new Padding(0);
            _RemoveLabel.Name = "_RemoveLabel";
            _RemoveLabel.Size = new Size(34, 9);
            _RemoveLabel.TabIndex = 15;
            _RemoveLabel.Text = "Remove";
            _RemoveLabel.TextAlign = ContentAlignment.TopCenter;
            // 
            // _SearchTextBox
            // 
            _SearchTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _SearchTextBox.Enabled = false;
            _SearchTextBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            _SearchTextBox.Location = new Point(4, 4);
            _SearchTextBox.Margin = new Padding(4);
            _SearchTextBox.Name = "_SearchTextBox";
            _SearchTextBox.SearchPrompt = "Find field...";
            _SearchTextBox.Size = new Size(468, 20);
            _SearchTextBox.TabIndex = 1;
            _SearchTextBox.Search += _SearchTextBox_Search;
            // 
            // _FieldsTableLayoutPanel
            // 
            _FieldsTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _FieldsTableLayoutPanel.BackColor = SystemColors.Control;
            _FieldsTableLayoutPanel.ColumnCount = 2;
            _FieldsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _FieldsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _FieldsTableLayoutPanel.Controls.Add(label3, 0, 0);
            _FieldsTableLayoutPanel.Controls.Add(_FieldsDataGridView, 0, 1);
            _FieldsTableLayoutPanel.Dock = DockStyle.Fill;
            _FieldsTableLayoutPanel.Location = new Point(3, 31);
            _FieldsTableLayoutPanel.Name = "_FieldsTableLayoutPanel";
            _FieldsTableLayoutPanel.RowCount = 2;
            _FieldsTableLayoutPanel.RowStyles.Add(new RowStyle());
            _FieldsTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _FieldsTableLayoutPanel.Size = new Size(470, 482);
            _FieldsTableLayoutPanel.TabIndex = 22;
            // 
            // label3
            // 
            label3.AutoSize = true;
            _FieldsTableLayoutPanel.SetColumnSpan(label3, 2);
            label3.Dock = DockStyle.Fill;
            label3.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label3.Location = new Point(3, 0);
            label3.Name = "label3";
            label3.Size = new Size(464, 17);
            label3.TabIndex = 29;
            label3.Text = "Available Fields to Export";
            label3.TextAlign = ContentAlignment.BottomCenter;
            // 
            // _FieldsDataGridView
            // 
            _FieldsDataGridView.AllowUserToAddRows = false;
            _FieldsDataGridView.AllowUserToDeleteRows = false;
            _FieldsDataGridView.AllowUserToResizeColumns = false;
            _FieldsDataGridView.AllowUserToResizeRows = false;
            _FieldsDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            _FieldsDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            _FieldsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            _FieldsDataGridView.ColumnHeadersHeight = 21;
            _FieldsDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            _FieldsDataGridView.Columns.AddRange(new DataGridViewColumn[] { selectedColumn });
            _FieldsTableLayoutPanel.SetColumnSpan(_FieldsDataGridView, 2);
            _FieldsDataGridView.Dock = DockStyle.Fill;
            _FieldsDataGridView.Enabled = false;
            _FieldsDataGridView.Location = new Point(3, 20);
            _FieldsDataGridView.Name = "_FieldsDataGridView";
            _FieldsDataGridView.RowHeadersVisible = false;
            _FieldsDataGridView.RowHeadersWidth = 21;
            _FieldsDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            _FieldsDataGridView.RowTemplate.Height = 21;
            _FieldsDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _FieldsDataGridView.Size = new Size(464, 459);
            _FieldsDataGridView.TabIndex = 2;
            _FieldsDataGridView.DoubleClick += _MoveRightButton_Click;
            _FieldsDataGridView.MouseClick += _FieldsDataGridView_MouseClick;
            // 
            // selectedColumn
            // 
            selectedColumn.DataPropertyName = "IsSelected";
            selectedColumn.FalseValue = "false";
            selectedColumn.Frozen = true;
            selectedColumn.HeaderText = "";
            selectedColumn.Name = "selectedColumn";
            selectedColumn.TrueValue = "true";
            selectedColumn.Width = 5;
            // 
            // _ExportFieldsTableLayoutPanel
            // 
            _ExportFieldsTableLayoutPanel.AutoSize = true;
            _ExportFieldsTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _ExportFieldsTableLayoutPanel.BackColor = SystemColors.Control;
            _ExportFieldsTableLayoutPanel.ColumnCount = 5;
            _ExportFieldsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            _ExportFieldsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            _ExportFieldsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            _ExportFieldsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            _ExportFieldsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            _ExportFieldsTableLayoutPanel.Controls.Add(_UpDownFlowLayoutPanel, 4, 3);
            _ExportFieldsTableLayoutPanel.Controls.Add(_ExportFieldsDataGridView, 0, 3);
            _ExportFieldsTableLayoutPanel.Controls.Add(_FieldsToExportLabel, 0, 2);
            _ExportFieldsTableLayoutPanel.Dock = DockStyle.Fill;
            _ExportFieldsTableLayoutPanel.Location = new Point(514, 31);
            _ExportFieldsTableLayoutPanel.MinimumSize = new Size(413, 40);
            _ExportFieldsTableLayoutPanel.Name = "_ExportFieldsTableLayoutPanel";
            _ExportFieldsTableLayoutPanel.RowCount = 4;
            _ExportFieldsTableLayoutPanel.RowStyles.Add(new RowStyle());
            _ExportFieldsTableLayoutPanel.RowStyles.Add(new RowStyle());
            _ExportFieldsTableLayoutPanel.RowStyles.Add(new RowStyle());
            _ExportFieldsTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _ExportFieldsTableLayoutPanel.Size = new Size(471, 482);
            _ExportFieldsTableLayoutPanel.TabIndex = 20;
            // 
            // _UpDownFlowLayoutPanel
            // 
            _UpDownFlowLayoutPanel.AutoSize = true;
            _UpDownFlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _UpDownFlowLayoutPanel.BackgroundImageLayout = ImageLayout.Center;
            _UpDownFlowLayoutPanel.Controls.Add(label4);
            _UpDownFlowLayoutPanel.Controls.Add(_SortUpButton);
            _UpDownFlowLayoutPanel.Controls.Add(_SortDownButton);
            _UpDownFlowLayoutPanel.Dock = DockStyle.Fill;
            _UpDownFlowLayoutPanel.FlowDirection = FlowDirection.TopDown;
            _UpDownFlowLayoutPanel.Location = new Point(433, 18);
            _UpDownFlowLayoutPanel.Margin = new Padding(1);
            _UpDownFlowLayoutPanel.Name = "_UpDownFlowLayoutPanel";
            _UpDownFlowLayoutPanel.Size = new Size(37, 463);
            _UpDownFlowLayoutPanel.TabIndex = 32;
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.Top;
            label4.AutoSize = true;
            label4.Font = new Font("Microsoft Sans Serif", 7.25F);
            label4.Location = new Point(0, 0);
            label4.Margin = new Padding(0);
            label4.Name = "label4";
            label4.Size = new Size(33, 26);
            label4.TabIndex = 14;
            label4.Text = "Field\r\nOrder";
            label4.TextAlign = ContentAlignment.TopCenter;
            // 
            // _SortUpButton
            // 
            _SortUpButton.BackColor = SystemColors.Control;
            _SortUpButton.BackgroundImageLayout = ImageLayout.Center;
            _SortUpButton.FlatAppearance.BorderColor = Color.Silver;
            _SortUpButton.Location = new Point(1, 27);
            _SortUpButton.Margin = new Padding(1);
            _SortUpButton.Name = "_SortUpButton";
            _SortUpButton.Size = new Size(32, 32);
            _SortUpButton.TabIndex = 13;
            _SortUpButton.TextAlign = ContentAlignment.BottomCenter;
            _SortUpButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _SortUpButton.UseVisualStyleBackColor = false;
            _SortUpButton.Click += _SortUpButton_Click;
            // 
            // _SortDownButton
            // 
            _SortDownButton.BackgroundImageLayout = ImageLayout.Center;
            _SortDownButton.FlatAppearance.BorderColor = Color.Silver;
            _SortDownButton.Location = new Point(1, 61);
            _SortDownButton.Margin = new Padding(1);
            _SortDownButton.Name = "_SortDownButton";
            _SortDownButton.Size = new Size(32, 32);
            _SortDownButton.TabIndex = 12;
            _SortDownButton.TextAlign = ContentAlignment.BottomCenter;
            _SortDownButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _SortDownButton.UseVisualStyleBackColor = true;
            _SortDownButton.Click += _SortDownButton_Click;
            // 
            // _ExportFieldsDataGridView
            // 
            _ExportFieldsDataGridView.AllowDrop = true;
            _ExportFieldsDataGridView.AllowUserToAddRows = false;
            _ExportFieldsDataGridView.AllowUserToDeleteRows = false;
            _ExportFieldsDataGridView.AllowUserToResizeColumns = false;
            _ExportFieldsDataGridView.AllowUserToResizeRows = false;
            _ExportFieldsDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            _ExportFieldsDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            _ExportFieldsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            _ExportFieldsDataGridView.ColumnHeadersHeight = 21;
            _ExportFieldsDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            _ExportFieldsDataGridView.Columns.AddRange(new DataGridViewColumn[] { selectedColumnExport });
            _ExportFieldsTableLayoutPanel.SetColumnSpan(_ExportFieldsDataGridView, 4);
            _ExportFieldsDataGridView.Dock = DockStyle.Fill;
            _ExportFieldsDataGridView.Enabled = false;
            _ExportFieldsDataGridView.Location = new Point(3, 20);
            _ExportFieldsDataGridView.Name = "_ExportFieldsDataGridView";
            _ExportFieldsDataGridView.RowHeadersVisible = false;
            _ExportFieldsDataGridView.RowHeadersWidth = 21;
            _ExportFieldsDataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            _ExportFieldsDataGridView.RowTemplate.Height = 21;
            _ExportFieldsDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _ExportFieldsDataGridView.Size = new Size(426, 459);
            _ExportFieldsDataGridView.TabIndex = 7;
            _ExportFieldsDataGridView.DragDrop += _ExportFieldsDataGridView_DragDrop;
            _ExportFieldsDataGridView.DragOver += _ExportFieldsDataGridView_DragOver;
            _ExportFieldsDataGridView.DoubleClick += _MoveLeftButton_Click;
            _ExportFieldsDataGridView.MouseClick += _ExportFieldsDataGridView_MouseClick;
            _ExportFieldsDataGridView.MouseDown += _ExportFieldsDataGridView_MouseDown;
            _ExportFieldsDataGridView.MouseMove += _ExportFieldsDataGridView_MouseMove;
            // 
            // selectedColumnExport
            // 
            selectedColumnExport.DataPropertyName = "IsSelected";
            selectedColumnExport.FalseValue = "false";
            selectedColumnExport.Frozen = true;
            selectedColumnExport.HeaderText = "";
            selectedColumnExport.Name = "selectedColumnExport";
            selectedColumnExport.Resizable = DataGridViewTriState.True;
            selectedColumnExport.TrueValue = "true";
            selectedColumnExport.Width = 5;
            // 
            // _FieldsToExportLabel
            // 
            _FieldsToExportLabel.AutoSize = true;
            _ExportFieldsTableLayoutPanel.SetColumnSpan(_FieldsToExportLabel, 4);
            _FieldsToExportLabel.Dock = DockStyle.Fill;
            _FieldsToExportLabel.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _FieldsToExportLabel.Location = new Point(3, 0);
            _FieldsToExportLabel.Name = "_FieldsToExportLabel";
            _FieldsToExportLabel.Size = new Size(426, 17);
            _FieldsToExportLabel.TabIndex = 28;
            _FieldsToExportLabel.Text = "Fields to Export";
            _FieldsToExportLabel.TextAlign = ContentAlignment.BottomCenter;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 5;
            _TableLayoutPanelMain.SetColumnSpan(tableLayoutPanel1, 3);
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(flowLayoutPanel2, 3, 5);
            tableLayoutPanel1.Controls.Add(_InfoLabel, 0, 5);
            tableLayoutPanel1.Controls.Add(_FilterFlowLayoutPanel, 2, 0);
            tableLayoutPanel1.Controls.Add(_FileNameTextBox, 1, 4);
            tableLayoutPanel1.Controls.Add(_FileNameLabel, 0, 4);
            tableLayoutPanel1.Controls.Add(_YearComboBox, 3, 3);
            tableLayoutPanel1.Controls.Add(_ExportTypeLabel, 0, 1);
            tableLayoutPanel1.Controls.Add(_YearLabel, 2, 3);
            tableLayoutPanel1.Controls.Add(_ExportTypeComboBox, 1, 1);
            tableLayoutPanel1.Controls.Add(_CountyComboBox, 1, 3);
            tableLayoutPanel1.Controls.Add(_ExcludeCurrentYearCheckBox, 3, 1);
            tableLayoutPanel1.Controls.Add(_CountyLabel, 0, 3);
            tableLayoutPanel1.Controls.Add(_LabelPath, 0, 2);
            tableLayoutPanel1.Controls.Add(_BrowseFolderButton, 4, 2);
            tableLayoutPanel1.Controls.Add(_PathComboBox, 1, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(3, 519);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 6;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new Size(982, 183);
            tableLayoutPanel1.TabIndex = 24;
            // 
            // _InfoLabel
            // 
            _InfoLabel.Anchor = AnchorStyles.Left;
            _InfoLabel.AutoSize = true;
            _InfoLabel.Location = new Point(3, 156);
            _InfoLabel.Name = "_InfoLabel";
            _InfoLabel.Size = new Size(75, 13);
            _InfoLabel.TabIndex = 39;
            _InfoLabel.Text = "Entire network";
            _InfoLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _FilterFlowLayoutPanel
            // 
            _FilterFlowLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _FilterFlowLayoutPanel.AutoSize = true;
            _FilterFlowLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.SetColumnSpan(_FilterFlowLayoutPanel, 3);
            _FilterFlowLayoutPanel.Controls.Add(_FilterBuilderButton);
            _FilterFlowLayoutPanel.Controls.Add(_FilterCheckBox);
            _FilterFlowLayoutPanel.Controls.Add(_SelectedCheckbox);
            _FilterFlowLayoutPanel.Location = new Point(605, 3);
            _FilterFlowLayoutPanel.Name = "_FilterFlowLayoutPanel";
            _FilterFlowLayoutPanel.Size = new Size(374, 29);
            _FilterFlowLayoutPanel.TabIndex = 39;
            _FilterFlowLayoutPanel.WrapContents = false;
            // 
            // _FilterBuilderButton
            // 
            _FilterBuilderButton.Anchor = AnchorStyles.Right;
            _FilterBuilderButton.AutoSize = true;
            _FilterBuilderButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            _FilterBuilderButton.ImageAlign = ContentAlignment.MiddleLeft;
            _FilterBuilderButton.Location = new Point(3, 3);
            _FilterBuilderButton.Name = "_FilterBuilderButton";
            _FilterBuilderButton.Size = new Size(78, 23);
            _FilterBuilderButton.TabIndex = 6;
            _FilterBuilderButton.Text = "Saved Filters";
            _FilterBuilderButton.TextImageRelation = TextImageRelation.ImageBeforeText;
            _FilterBuilderButton.UseVisualStyleBackColor = true;
            _FilterBuilderButton.Click += _FilterBuilderButton_Click;
            // 
            // _FilterCheckBox
            // 
            _FilterCheckBox.Anchor = AnchorStyles.Left;
            _FilterCheckBox.AutoSize = true;
            _FilterCheckBox.Enabled = false;
            _FilterCheckBox.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            _FilterCheckBox.Location = new Point(87, 4);
            _FilterCheckBox.Name = "_FilterCheckBox";
            _FilterCheckBox.Padding = new Padding(0, 4, 0, 0);
            _FilterCheckBox.Size = new Size(125, 21);
            _FilterCheckBox.TabIndex = 7;
            _FilterCheckBox.Text = "Use Current Filter";
            _FilterCheckBox.UseVisualStyleBackColor = true;
            _FilterCheckBox.CheckStateChanged += _FilterCheckBox_CheckStateChanged;
            // 
            // _SelectedCheckbox
            // 
            _SelectedCheckbox.Anchor = AnchorStyles.Left;
            _SelectedCheckbox.AutoSize = true;
            _SelectedCheckbox.Enabled = false;
            _SelectedCheckbox.Location = new Point(218, 4);
            _SelectedCheckbox.Name = "_SelectedCheckbox";
            _SelectedCheckbox.Padding = new Padding(0, 4, 0, 0);
            _SelectedCheckbox.Size = new Size(153, 21);
            _SelectedCheckbox.TabIndex = 37;
            _SelectedCheckbox.Text = "Export Only Selected Items";
            _SelectedCheckbox.UseVisualStyleBackColor = true;
            _SelectedCheckbox.CheckedChanged += _SelectedCheckbox_CheckedChanged;
            // 
            // ExportShapefileForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(988, 705);
            Controls.Add(_TableLayoutPanelMain);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MinimizeBox = false;
            Name = "ExportShapefileForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Export Roadsoft Data";
            FormClosing += ExportShapefileForm_FormClosing;
            Load += ExportShapefileForm_Load;
            Shown += ExportShapefileForm_Shown;
            _CheckContextMenuStrip.ResumeLayout(false);
            flowLayoutPanel2.ResumeLayout(false);
            _TableLayoutPanelMain.ResumeLayout(false);
            _TableLayoutPanelMain.PerformLayout();
            _AddRemoveFlowLayoutPanel.ResumeLayout(false);
            _AddRemoveFlowLayoutPanel.PerformLayout();
            _FieldsTableLayoutPanel.ResumeLayout(false);
            _FieldsTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_FieldsDataGridView).EndInit();
            _ExportFieldsTableLayoutPanel.ResumeLayout(false);
            _ExportFieldsTableLayoutPanel.PerformLayout();
            _UpDownFlowLayoutPanel.ResumeLayout(false);
            _UpDownFlowLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)_ExportFieldsDataGridView).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            _FilterFlowLayoutPanel.ResumeLayout(false);
            _FilterFlowLayoutPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #endregion


    }
}
