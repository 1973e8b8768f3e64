/*
 * Hosts a grid of search results for one map layer and turns the rows a user picks into a
 * selection, deselection or zoom on that layer. InitializeControl must run first: it stores the
 * layer and settings, enables the controls, and builds the list of columns to hide, and every
 * handler and search relies on these. DoSearch runs an inline SQL query or a stored procedure,
 * rewriting inline SQL when the layer has an active filter, then binds the resulting table to the
 * grid and hides internal columns. The selection, zoom and menu handlers read the UID column of
 * the chosen rows and pass those ids to the layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using Enumerable = System.Linq.Enumerable;

namespace VELVATEC.Roadsoft.Core
{
    public partial class FindFeatureControl : UserControl
    {
        /// <summary>
        /// Display texts listed in the same order as the SearchOption members.
        /// </summary>
        public static readonly List<string> ROADNAME_SEARCHOPTION_LIST = new List<string>()
        {
            "Contains",
            "Exact Match",
            "Starts With"
        }; 
        /// <summary>
        /// Columns hidden after every search. Null until InitializeControl builds it, so cell
        /// formatting and UpdateResults need that call first.
        /// </summary>
        private List<string> _HiddenGridColumns;
        private BuiltinMapLayer _MapLayer;
        private FindFeatureSettings _Settings;
        /// <summary>
        /// Qualified feature table name, "RSUser." plus the layer's name plus "_FEA".
        /// FixSQLForFilteredLayer looks for it in the SQL it rewrites.
        /// </summary>
        private string _LayerFEATableName;

        #region Public elements

        #region Nested Classes and Enums

        /// <summary>
        /// Every member except StoredProc is an alias with the same value as Inline, so DoSearch's
        /// Inline case handles all of them.
        /// </summary>
        public enum QueryType { Inline, StoredProc, INLINE = Inline, Location = Inline, HomeSearch = Inline, FromInlineSQL = Inline, Selection = Inline, SQL = Inline, Sql = Inline, InlineSQL = Inline, InlineSQLStatement = Inline, Table = Inline, Search = Inline }
        public enum SearchOption {Contains, ExactMatch, StartsWith } 
        #endregion

        #region Events

        /// <summary>
        /// Raised after this control's own formatting of each grid cell, with the grid as sender,
        /// so a host can add its own styling.
        /// </summary>
        public event DataGridViewCellFormattingEventHandler GridCellFormatting;
        #endregion
       
        #region Properties

        public ContextMenuStrip MenuStrip {get { return _MenuStrip; }}
        public DataGridView ResultsGrid { get { return _ResultsGrid; }}

        #endregion


        #region Event handlers

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed between the null check and
        /// the call cannot cause a null call.
        /// </summary>
        private void OnGrid_CellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewCellFormattingEventHandler handler = GridCellFormatting;
            if (handler != null) handler(_ResultsGrid, e);
        }


        #endregion

        #region Methods


        /// <summary>
        /// Returns null when the column is absent, or when any error occurs, such as a data source
        /// that is not a DataTable or a bad row index. The error is traced rather than thrown.
        /// </summary>
        public object GridCellValue(int rowIndex, string colName)
        {
            object val = null;

            try
            {
                if ((_ResultsGrid.DataSource as DataTable).Columns.Contains(colName))
                {
                    val = _ResultsGrid.Rows[rowIndex].Cells[colName].Value;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") retrieving GridCellValue: " + ex.ToHumanReadableString(), typeof(FindFeatureControl).Name);
            }

            return val;
        }

        #endregion
        #endregion

        #region Constructors/Destructors

        public FindFeatureControl()
        {
            InitializeComponent();

            // Images are set in code here, not by the designer, and come from two different
            // resource sets.
            _SelectButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;
            _SelectAllMenuItem.Image = VELVATEC.Roadsoft.Core.Properties.Resources.check;
            _ClearSelectionMenuItem.Image = VELVATEC.Roadsoft.Core.Properties.Resources.uncheck;
            _ZoomMenuItem.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.zoom_fit;

            Utilities.SetDataGridViewDefaults(_ResultsGrid);


        }
        #endregion

        #region Control Events
        
        private void _ClearSelectionMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridViewSelectedRowCollection selectedRows = _ResultsGrid.SelectedRows;

                // With no full rows selected, nothing is cleared; selected cells that are not part
                // of a whole-row selection stay selected.
                if (selectedRows.Count == 0) return;

                foreach (DataGridViewRow row in selectedRows)
                    row.Selected = false;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ParentForm);
            }
        }
        private void _ResultsGrid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }
        private void _ResultsGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Any cell in a column named in the hide list is drawn with a red foreground before
            // the host's own formatting runs.
            foreach (string colName in _HiddenGridColumns)
                if (_ResultsGrid.Columns[e.ColumnIndex].Name == colName)
                    e.CellStyle.ForeColor = Color.Red;
            OnGrid_CellFormatting(e);
        }
        private void _SelectAllMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // With no bound table there are no rows to mark.
                if (_ResultsGrid.DataSource == null) return;
                foreach(DataGridViewRow row in _ResultsGrid.Rows)
                    row.Selected = true;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ParentForm);
            }
        }
        /// <summary>
        /// Also wired to the grid's double-click. Ids come from whole selected rows when there are
        /// any, otherwise from the rows of the selected cells, parsed and de-duplicated. For
        /// example, cells in rows 2, 2 and 5 give two UIDs.
        /// </summary>
        private void _SelectButton_Click(object sender, EventArgs e)
        {
            try
            {
                List<int> uids = new List<int>();

                DataGridViewSelectedRowCollection selectedRows = _ResultsGrid.SelectedRows;
                if (selectedRows.Count > 0)
                {
                    // Casts the UID cell straight to int, so this path expects the column to hold
                    // integers.
                    foreach (DataGridViewRow row in selectedRows)
                        uids.Add((int)row.Cells["UID"].Value);
                }
                else
                {
                    foreach (DataGridViewCell cell in _ResultsGrid.SelectedCells)
                    {
                        int uid = 0;
                        // Cells whose UID is empty or not numeric fail TryParse and are skipped.
                        if (Int32.TryParse(_ResultsGrid.Rows[cell.RowIndex].Cells["UID"].Value.ToSafeString(), out uid)
                            && !uids.Contains(uid))
                            uids.Add(uid);
                    }
                }
                // No ids, so no map change and no zoom.
                if (uids.Count == 0)
                    return;

                switch (_Settings.SelectionOption)
                {
                    case FindFormSelectionOption.Replace:
                    case FindFormSelectionOption.Append:
                        // The second argument is true only for Replace. Append adds the ids to the
                        // layer's existing selection.
                        _MapLayer.SelectShapes(uids.Distinct(), _Settings.SelectionOption == FindFormSelectionOption.Replace);
                        break;
                    case FindFormSelectionOption.Remove:
                        _MapLayer.DeselectShapes(uids.Distinct());
                        break;

                }


                // Zooms whatever the layer's selection is after the change above, not only the
                // rows taken from the grid.
                if (_ZoomCheckBox.Checked)
                    _MapLayer.ZoomToSelection(20);

            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ParentForm);
            }
        }
        private void _SelectionTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Casting the index relies on the combo items being in the same order as the
            // FindFormSelectionOption values: Replace, Append, Remove.
            _Settings.SelectionOption = (FindFormSelectionOption)_SelectionTypeComboBox.SelectedIndex;
            switch(_Settings.SelectionOption)
            {
                case FindFormSelectionOption.Replace:
                case FindFormSelectionOption.Append:
                    _SelectButton.Text = "Make Selection";
                    _SuperTooltip.SetToolTip(_SelectButton, "Apply the items selected in the grid<br>\r\nas a selection on the map.");
                    break;
                case FindFormSelectionOption.Remove:
                    _SelectButton.Text = "Remove From Selection";
                    _SuperTooltip.SetToolTip(_SelectButton, "Remove the items selected in the grid<br>\r\nfrom the current selection on the map.");
                    break;
            }
        }
        private void _MenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool hasSelection = false;
            try
            {
                // If reading the selection fails, the error is traced and the row-based items stay
                // disabled.
                hasSelection = _ResultsGrid.SelectedRows.Count > 0;
            }
            catch(Exception ex)
            {
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") handling MenuStrip_Opening: " + ex.ToHumanReadableString(), typeof(FindFeatureControl).Name);
            }
            _ZoomMenuItem.Enabled = hasSelection;
            _ClearSelectionMenuItem.Enabled = hasSelection;
            // Select All needs only bound rows; Zoom and Clear need at least one whole selected
            // row.
            _SelectAllMenuItem.Enabled = (_ResultsGrid.DataSource != null 
                                          && _ResultsGrid.Rows.Count > 0);
        }
        private void _ZoomMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DataGridViewSelectedRowCollection selectedRows = _ResultsGrid.SelectedRows;

                if (selectedRows.Count == 0) return;

                List<int> uids = new List<int>(selectedRows.Count);
                foreach(DataGridViewRow row in selectedRows)
                    uids.Add((int)row.Cells["UID"].Value);

                // Zooms to the rows' features without changing the map selection.
                _MapLayer.ZoomTo(uids, 20);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ParentForm);
            }
        }

        #endregion
        #region Event handlers

        #region Methods

        /// <summary>
        /// Call once per control: each call adds another Checked binding and three more combo
        /// items.
        /// </summary>
        public void InitializeControl(BuiltinMapLayer mapLayer, FindFeatureSettings settings)
        {
            _ResultsGrid.Enabled = true;
            _SelectButton.Enabled = true;
            _SelectionTypeComboBox.Enabled = true;
            _ZoomCheckBox.Enabled = true;

            _MapLayer = mapLayer;
            _LayerFEATableName = "RSUser." + mapLayer.RSLayerType.TatukLayerName + "_FEA";
            _Settings = settings;

            _ZoomCheckBox.DataBindings.Add("Checked", _Settings, "ZoomToSelection", false, DataSourceUpdateMode.OnPropertyChanged);
            _SelectionTypeComboBox.Items.Add("Replace Selection");
            _SelectionTypeComboBox.Items.Add("Append to Selection");
            _SelectionTypeComboBox.Items.Add("Remove from Selection");
            // Setting the index raises SelectedIndexChanged, which writes the same option back to
            // the settings and sets the button text and tooltip to match.
            _SelectionTypeComboBox.SelectedIndex = (int)_Settings.SelectionOption;

            _HiddenGridColumns = new List<string>() { "FWSegID", "ID", "UID", "AliasName" };
            // County is hidden unless the current version is a region, and CityTwp is hidden for
            // City and CountyCityTownship jurisdictions.
            if (!CoreDBUtils.CurrentFWVersionInfo.IsRegion)
                _HiddenGridColumns.Add("County");
            if ((CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == DALRINOR.Roadsoft.Shared.PCL.FWJurisdictionType.City)
             || (CoreDBUtils.CurrentFWVersionInfo.JurisdictionType == DALRINOR.Roadsoft.Shared.PCL.FWJurisdictionType.CountyCityTownship))
                _HiddenGridColumns.Add("CityTwp");

            mapLayer.Update();
        }
        /// <summary>
        /// Unbinding the table also removes the generated columns; the status text is left
        /// unchanged.
        /// </summary>
        public void Clear()
        {
            _ResultsGrid.ClearSelection();
            _ResultsGrid.DataSource = null;
        }
        /// <summary>
        /// columnsToHide adds to the fixed hide list for this search only. The wait cursor is set
        /// on the parent form, so the control must be on a form when this runs.
        /// </summary>
        public void DoSearch(QueryType queryType, string sProcOrSQLString, string searchLabel, List<string> columnsToHide, params object[] parameters)
        {
            DataTable resultsTable = null;
            try
            {
                ParentForm.Cursor = Cursors.WaitCursor;

                switch (queryType)
                {
                    case QueryType.Inline:
                        // The SQL is rewritten only when the layer has a filter whose ID is not
                        // zero. Stored procedures are never rewritten.
                        if ((_MapLayer.FilterBuilder != null) && (_MapLayer.FilterBuilder.ID != 0))
                            sProcOrSQLString = FixSQLForFilteredLayer(sProcOrSQLString);
                        resultsTable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sProcOrSQLString, parameters);
                        break;
                    case QueryType.StoredProc:
                        resultsTable = DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sProcOrSQLString, parameters);
                        break;
                }

                UpdateResults(resultsTable, columnsToHide);
                // When the query fails, the exception is shown in a dialog and the status label
                // keeps its previous text.
                _StatusLabel.Text = String.Format("{0} [{1} rows found]", searchLabel, resultsTable.Rows.Count);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, ParentForm);
            }
            finally
            {
                ParentForm.Cursor = Cursors.Default;
                if (resultsTable != null) { resultsTable.Dispose(); }
                resultsTable = null;
            }
        }
        public void DoSearch(QueryType queryType, string sProcOrSQLString, string searchLabel, params object[] parameters)
        {
            DoSearch(queryType, sProcOrSQLString, searchLabel, null, parameters);
        }
        /// <summary>
        /// When the SQL holds the marker --FILTER-- in any case, the marker becomes " AND
        /// Filtered=1". Otherwise that clause goes in front of ORDER BY, and without either text no
        /// filter clause is added. Then "RSUser.Road_FEA " (the trailing space is required) becomes
        /// the layer's user feature table name plus a space. So "FROM RSUser.Road_FEA WHERE X=1
        /// ORDER BY Name" becomes "FROM &lt;user table&gt; WHERE X=1  AND Filtered=1 ORDER BY
        /// Name".
        /// </summary>
        private string FixSQLForFilteredLayer(string originalSQL)
        {
            if (originalSQL.ToUpper().Contains("--FILTER--"))
                return originalSQL.ReplaceCaseInsensitive("--FILTER--", " AND " + "Filtered" + "=1")
                    .ReplaceCaseInsensitive(this._LayerFEATableName + " ", _MapLayer.UserFeatureTableName + " ");
            else
                return originalSQL.ReplaceCaseInsensitive("ORDER BY", " AND " + "Filtered" + "=1 ORDER BY")
                    .ReplaceCaseInsensitive(this._LayerFEATableName + " ", _MapLayer.UserFeatureTableName + " ");

        }

        private void UpdateResults(DataTable resultsTable, List<string> columnsToHide)
        {
            // Setting the source to null first makes the grid rebuild its columns from the new
            // table.
            _ResultsGrid.DataSource = null;
            _ResultsGrid.DataSource = resultsTable;
            // Every column starts visible, so hiding depends only on the lists below.
            foreach (DataGridViewColumn column in _ResultsGrid.Columns)
                column.Visible = true;

            foreach (string colname in _HiddenGridColumns)
            {
                try
                {
                    // A name missing from this result has no column, and the failure is only
                    // traced; a search need not return every hidden column.
                    _ResultsGrid.Columns[colname].Visible = false;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") hiding column [" + colname + "]: " + ex.ToHumanReadableString(), typeof(FindFeatureControl).Name);
                }
            }

            if (columnsToHide != null)
            {
                foreach (string colname in columnsToHide)
                {
                    try
                    {
                        _ResultsGrid.Columns[colname].Visible = false;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") hiding column [" + colname + "]: " + ex.ToHumanReadableString(), typeof(FindFeatureControl).Name);
                    }
                }
            }
        }

        #endregion

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // Passes the new font on to the child controls, which are all created by the designer.
            this.SetFontForAllControls(this.Font);
        } 
        #endregion
    }
}
