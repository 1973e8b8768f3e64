/*
 * Lets the user pick data types, legal systems, function classes, jurisdictions and a target
 * folder, then builds a zipped Roadsoft export. Load fills one DataTable per grid from the
 * database and binds it; the Export button validates the path and runs CreateExport on a
 * background delegate. CreateExport fills the session temp table #FWSegs through EXPORT_GetFWSegs,
 * then writes each selected type's result sets, custom lookup tables and entity-mirror tables as
 * XML files into a temporary staging folder, with attached documents when asked. The completion
 * callback returns to the UI thread, zips the staging folder into an .rsz file in the chosen path
 * and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using ICSharpCode.SharpZipLib.Zip;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using DALRINOR.Roadsoft.Shared.PCL;
using RoadsoftModuleTypeLegacy = DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleTypeLookup.RoadsoftModule;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Core
{
    public partial class ExportRoadsoftDataForm : RSLDCBaseForm
    {
        #region Fields

        /// <summary>
        /// Supplies the hosting form, the current view with its map layers, and the framework and
        /// distribution info used to name the export and to decide whether county choices are
        /// offered.
        /// </summary>
        private ViewManager _ViewManager;
        /// <summary>
        /// Loaded once in the constructor. It holds the recent export paths bound to the path
        /// combo, gets a path added on browse and on success, and is saved only after a successful
        /// export.
        /// </summary>
        private UserSettings _UserSettings;
        /// <summary>
        /// Source of the jurisdiction combo: one row per JurisdictionCombo option, with Value -3 to
        /// 0, followed in region frameworks by one row per county whose Value is its FIPSCO code.
        /// </summary>
        private DataTable _JurisdictionComboDT;
        /// <summary>
        /// Rows bound to the data type grid. DataType holds the enum; for EntityMirror rows the
        /// hidden 'Data Type' column holds the module name that CreateExport later uses to find the
        /// layer.
        /// </summary>
        private DataTable _DataTypeDT;
        /// <summary>
        /// Every city or township with its Code, PC_City and FIPSCO; CreateExport filters it by the
        /// jurisdiction combo value to build the keyed jurisdiction list.
        /// </summary>
        private DataTable _JurisdictionDT;
        /// <summary>
        /// Function class codes, typed short, with their IsSelected flags; the flags are read only
        /// when the combo is on Custom.
        /// </summary>
        private DataTable _FunctionClassDT;
        /// <summary>
        /// Legal system codes, typed short; every row counts while the all-legal-systems box is
        /// checked, otherwise only checked rows.
        /// </summary>
        private DataTable _LegalSystemDT;

        /// <summary>
        /// True while an export runs, and FormClosing cancels any close while it is set.
        /// ToggleFormControls sets it to the inverse of its argument, and the success path clears
        /// it just before closing.
        /// </summary>
        private bool _isBizzy;
        /// <summary>
        /// Passed as the file filter argument of FastZip.CreateZip in ZipExport.
        /// </summary>
        private string _DBName;
        /// <summary>
        /// Base name of the .rsz file, built in CreateExport from the jurisdiction name, the
        /// current time and the database version, with all spaces removed.
        /// </summary>
        private string _DBNameMinusExtension;
        /// <summary>
        /// Temporary folder that receives every XML file and document folder; ZipExport compresses
        /// it recursively and then deletes it.
        /// </summary>
        private string _DBStagingPath;
        /// <summary>
        /// Trimmed target folder taken from the path combo during validation; the .rsz is written
        /// here and the folder is added to the recent paths on success.
        /// </summary>
        private string _DBFinalPath;
        private bool _IncludeDocuments;
        /// <summary>
        /// Names of entity-mirror tables already written in this export. CreateExport resets it
        /// before any module is exported, so a table returned for several modules is written only
        /// once.
        /// </summary>
        private List<string> _ExportedTables;

        #endregion

        #region Enums

        /// <summary>
        /// The function class combo is bound directly to these enum values and has formatting
        /// enabled, so this converter lets it show each Description instead of the member name.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter<ExportRoadsoftDataForm.FunctionClassCombo>))]
        private enum FunctionClassCombo
        {
            /// <summary>
            /// Enum.GetValues returns the members in value order, -3, -2, -1, which is the order
            /// the combo lists them; this option takes every function class row regardless of its
            /// check box.
            /// </summary>
            [Description("All Function Classes")]
            AllFunctionClasses = -3,
            [Description("Federal Aid Only")]
            FederalAidOnly = -2,
            /// <summary>
            /// Only this option enables the function class grid, and only then are the row check
            /// boxes read.
            /// </summary>
            [Description("Custom...")]
            Custom = -1,
        }

        /// <summary>
        /// Values run from -3 to 0 so that CreateExport can read any positive combo value as a
        /// county FIPSCO code.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter<ExportRoadsoftDataForm.JurisdictionCombo>))]
        private enum JurisdictionCombo
        {
            [Description("All Jurisdictions")]
            AllJurisdictions = -3,
            /// <summary>
            /// Takes the jurisdiction rows whose PC_City is 0.
            /// </summary>
            [Description("All Townships")]
            AllTownships = -2,
            /// <summary>
            /// Takes the jurisdiction rows whose PC_City is greater than 0.
            /// </summary>
            [Description("All Cities")]
            AllCities = -1,
            /// <summary>
            /// Value 0 both enables the jurisdiction grid and makes CreateExport read its check
            /// boxes; an empty selection then stops the export with a message.
            /// </summary>
            [Description("Custom...")]
            Custom = 0,
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The only way to open the form, since the constructor is private; it shows the form
        /// modally over the view manager's hosting form and disposes it once it closes.
        /// </summary>
        public static void OpenExportRoadsoftDataForm(ViewManager viewManager)
        {
            using (var frm = new ExportRoadsoftDataForm(viewManager))
            {
                frm.ShowDialog(viewManager.HostingForm);
            }
        }

        #endregion

        #region Ctors

        /// <summary>
        /// Sets the button images, loads user settings and keeps the view manager; no database work
        /// happens here, the grids are filled in Load.
        /// </summary>
        private ExportRoadsoftDataForm(ViewManager viewManager)
        {
            InitializeComponent();

            _BrowseFolderButton.Image = VELVATEC.Roadsoft.Core.Properties.Resources.openfolderHS;
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _ExportButton.Image = VELVATEC.Roadsoft.Core.Properties.Resources.ExportFromDatabase_16x16;

            _UserSettings = UserSettings.Load();
            _ViewManager = viewManager;
            
            // Caps the form at 95% of the screen's working area when its designed height does not
            // fit, e.g. a 700-pixel working area gives a height of 665.
            var maxHeight = Screen.GetWorkingArea(this).Height;
            if (this.Height > maxHeight)
                this.Height = Convert.ToInt32(maxHeight * 0.95);
            
        }

        #endregion

        #region Events

        #region Control Events

        /// <summary>
        /// Checked means every data type row is exported whatever its box says, so the grid is
        /// disabled and repainted grey; unchecked restores the normal colours. Header visual styles
        /// are switched off in the grey state because the header back colour is ignored while they
        /// are on.
        /// </summary>
        private void _AllDataTypesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!_AllDataTypesCheckBox.Checked)
            {
                _DataTypeDataGridView.Enabled = true;
                _DataTypeDataGridView.DefaultCellStyle.BackColor = SystemColors.Window;
                _DataTypeDataGridView.DefaultCellStyle.ForeColor = SystemColors.ControlText;
                _DataTypeDataGridView.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
                _DataTypeDataGridView.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;

                _DataTypeDataGridView.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Window;
                _DataTypeDataGridView.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.ControlText;

                _DataTypeDataGridView.EnableHeadersVisualStyles = true;
            }
            else
            {
                _DataTypeDataGridView.Enabled = false;
                _DataTypeDataGridView.BackgroundColor = Control.DefaultBackColor;
                _DataTypeDataGridView.DefaultCellStyle.BackColor = SystemColors.Control;
                _DataTypeDataGridView.DefaultCellStyle.ForeColor = SystemColors.GrayText;
                _DataTypeDataGridView.DefaultCellStyle.SelectionBackColor = SystemColors.Control;
                _DataTypeDataGridView.DefaultCellStyle.SelectionForeColor = SystemColors.GrayText;

                _DataTypeDataGridView.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
                _DataTypeDataGridView.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.GrayText;

                _DataTypeDataGridView.EnableHeadersVisualStyles = false;
            }
        }

        /// <summary>
        /// Same enable-and-grey logic as the data type box, applied to the legal system grid;
        /// CreateExport takes every legal system row while this box is checked.
        /// </summary>
        private void _AllLegalSystemsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!_AllLegalSystemsCheckBox.Checked)
            {
                _LegalSystemDataGridView.Enabled = true;
                _LegalSystemDataGridView.DefaultCellStyle.BackColor = SystemColors.Window;
                _LegalSystemDataGridView.DefaultCellStyle.ForeColor = SystemColors.ControlText;
                _LegalSystemDataGridView.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
                _LegalSystemDataGridView.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;

                _LegalSystemDataGridView.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Window;
                _LegalSystemDataGridView.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.ControlText;

                _LegalSystemDataGridView.EnableHeadersVisualStyles = true;
            }
            else
            {
                _LegalSystemDataGridView.Enabled = false;
                _LegalSystemDataGridView.BackgroundColor = Control.DefaultBackColor;
                _LegalSystemDataGridView.DefaultCellStyle.BackColor = SystemColors.Control;
                _LegalSystemDataGridView.DefaultCellStyle.ForeColor = SystemColors.GrayText;
                _LegalSystemDataGridView.DefaultCellStyle.SelectionBackColor = SystemColors.Control;
                _LegalSystemDataGridView.DefaultCellStyle.SelectionForeColor = SystemColors.GrayText;

                _LegalSystemDataGridView.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
                _LegalSystemDataGridView.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.GrayText;

                _LegalSystemDataGridView.EnableHeadersVisualStyles = false;
            }
        }

        /// <summary>
        /// Opens the folder browser at the current path text, or at the user's Personal folder when
        /// the text is empty; a cancelled or empty choice changes nothing. A chosen folder is added
        /// to the recent paths and placed in the combo text, where validation later reads it.
        /// </summary>
        private void _BrowseFolderButton_Click(object sender, EventArgs e)
        {
            try
            {
                var SelectedPath = string.Empty;
                using (var fbd = new FolderBrowserDialog())
                {
                    fbd.Description = "Select a folder to save the Roadsoft Export to:";

                    var fPath = this._PathComboBox.Text;
                    if (string.IsNullOrEmpty(fPath))
                        fPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    fbd.SelectedPath = fPath;
                    fbd.ShowNewFolderButton = true;
                    if (fbd.ShowDialog(this) == DialogResult.Cancel)
                        return;
                    SelectedPath = fbd.SelectedPath;
                }

                if (string.IsNullOrEmpty(SelectedPath))
                    return;

                _UserSettings.AddRecentExportPath(SelectedPath);
                _PathComboBox.Text = SelectedPath;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Sets Cancel before closing; while an export runs the button is disabled and FormClosing
        /// would refuse the close anyway.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Validates the path on the UI thread, reads the combo values and the documents flag
        /// there, then runs CreateExport through MethodInvoker.BeginInvoke so the form stays
        /// responsive. The callback fires when the worker ends and returns to the UI thread to
        /// dispose the progress helper and, on success only, zip, record the path, report, save
        /// settings and close.
        /// </summary>
        private void _ExportButton_Click(object sender, EventArgs e)
        {
            if (!ValidateExportCriteria())
                return;

            var ph = new ProgressHelper("Creating Roadsoft Export...", Bottom);
            var exportSuccess = false;
            
            // Both combo values are read here and passed in, so CreateExport gets them as
            // arguments. The jurisdiction value is an int because the combo's ValueMember is the
            // integer Value column.
            var functionClassCombo = (FunctionClassCombo)_FunctionClassComboBox.SelectedItem;
            var jurisdictionCombo = (int)_JurisdictionComboBox.SelectedValue;
            _IncludeDocuments = _IncludeFilesCheckBox.Checked;
            // A false result, from a selection message or a cancelled type, re-enables the
            // controls so the user can change the choice; an exception re-enables them and shows
            // the error on the UI thread.
            var createExport = new MethodInvoker(() =>
                                                    {
                                                        try
                                                        {
                                                            exportSuccess = CreateExport(functionClassCombo, jurisdictionCombo);
                                                            if (!exportSuccess)
                                                                ToggleFormControls(true);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            this.DoOnUIThread(() =>
                                                            {
                                                                ToggleFormControls(true);
                                                                ex.DisplayException(this);
                                                            }, true);
                                                        }
                                                    });

            // Runs after CreateExport has returned or thrown. A failed export leaves the form open
            // with its controls already re-enabled by the worker, so only the progress helper is
            // disposed.
            var doneExporting = new AsyncCallback(delegate(IAsyncResult ar)
                                 {
                                     this.DoOnUIThread(() =>
                                     {
                                         ph.Dispose();
                                         if (exportSuccess)
                                         {
                                             this.DoOnUIThread(() =>
                                                                 {
                                                                     ZipExport();

                                                                     _UserSettings.AddRecentExportPath(_DBFinalPath);
                                                                     MessageBox.Show(this, "Export created in: " + _DBFinalPath, "Export Created", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                                                                 }, false);
                                             // Persists the recent path list that both the browse
                                             // step and the success step add to; it is saved only
                                             // on this path.
                                             _UserSettings.Save();
                                             // Cleared before Close because FormClosing would
                                             // otherwise cancel the close.
                                             _isBizzy = false;
                                             this.Close();
                                         }
                                     },false);
                                 });

            // Disables the path, browse, export and cancel controls and sets _isBizzy before the
            // worker starts, so the form cannot be closed and no second export can start.
            ToggleFormControls(false);
            createExport.BeginInvoke(doneExporting, null);
        }

        /// <summary>
        /// Blocks every close, the window's close box included, while _isBizzy is set.
        /// </summary>
        private void ExportRoadsoftDataForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_isBizzy)
                e.Cancel = true;
        }

        /// <summary>
        /// Binds the recent paths, then fills the jurisdiction, legal system, function class and
        /// data type grids, each of which sets its default all choice; any failure is shown and
        /// leaves the form open.
        /// </summary>
        private void ExportRoadsoftDataForm_Load(object sender, EventArgs e)
        {
            try
            {
                _PathComboBox.DataSource = _UserSettings.RecentExportPaths;

                PopulateJurisdiction();
                PopulateLegalSystem();
                PopulateFunctionClass();
                PopulateDataType();

                // Outside the Renteno framework the legal-system, function-class and jurisdiction
                // panels are hidden. Their defaults, all legal systems, all function classes and
                // all jurisdictions, still apply in CreateExport.
                if(!CoreDBUtils.CurrentFWVersionInfo.IsRenteno)
                {
                    this._LegalSystemTableLayoutPanel.Visible = false;
                    this._LegalSystemTableLayoutPanel.Enabled = false;

                    this._FunctionClassTableLayoutPanel.Visible = false;
                    this._FunctionClassTableLayoutPanel.Enabled = false;

                    this._JurisdictionTableLayoutPanel.Visible = false;
                    this._JurisdictionTableLayoutPanel.Enabled = false;

                    // The hidden panels still sit in 50% column and row styles; switching those
                    // styles to AutoSize gives their space to the data type panel, and the export
                    // path panel then spans only the first column.
                    _TableLayoutPanelMain.ColumnStyles[1].SizeType = SizeType.AutoSize;
                    _TableLayoutPanelMain.RowStyles[1].SizeType = SizeType.AutoSize;

                    _TableLayoutPanelMain.SetColumnSpan(_TableLayoutPanelExportPath, 1);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void ExportRoadsoftDataForm_Shown(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Enables the function class grid only for Custom; for All and Federal Aid the grid is
        /// greyed because CreateExport ignores its check boxes then. It also fires when
        /// PopulateFunctionClass sets the first selection.
        /// </summary>
        private void _FunctionClassComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((FunctionClassCombo)_FunctionClassComboBox.SelectedItem == FunctionClassCombo.Custom)
            {
                _FunctionClassDataGridView.Enabled = true;
                _FunctionClassDataGridView.DefaultCellStyle.BackColor = SystemColors.Window;
                _FunctionClassDataGridView.DefaultCellStyle.ForeColor = SystemColors.ControlText;
                _FunctionClassDataGridView.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
                _FunctionClassDataGridView.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;

                _FunctionClassDataGridView.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Window;
                _FunctionClassDataGridView.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.ControlText;

                _FunctionClassDataGridView.EnableHeadersVisualStyles = true;
            }
            else
            {
                _FunctionClassDataGridView.Enabled = false;
                _FunctionClassDataGridView.BackgroundColor = Control.DefaultBackColor;
                _FunctionClassDataGridView.DefaultCellStyle.BackColor = SystemColors.Control;
                _FunctionClassDataGridView.DefaultCellStyle.ForeColor = SystemColors.GrayText;
                _FunctionClassDataGridView.DefaultCellStyle.SelectionBackColor = SystemColors.Control;
                _FunctionClassDataGridView.DefaultCellStyle.SelectionForeColor = SystemColors.GrayText;

                _FunctionClassDataGridView.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
                _FunctionClassDataGridView.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.GrayText;

                _FunctionClassDataGridView.EnableHeadersVisualStyles = false;
            }
        }

        /// <summary>
        /// Compares the bound integer value with 0, the Custom value; All, Townships, Cities and
        /// every county value grey out the grid because CreateExport ignores its check boxes for
        /// them. SelectedValue is an int here only because ValueMember is set before DataSource;
        /// otherwise it would be the DataRowView and the cast would throw.
        /// </summary>
        private void _JurisdictionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((int)_JurisdictionComboBox.SelectedValue == (int)JurisdictionCombo.Custom)
            {
                _JurisdictionDataGridView.Enabled = true;
                _JurisdictionDataGridView.DefaultCellStyle.BackColor = SystemColors.Window;
                _JurisdictionDataGridView.DefaultCellStyle.ForeColor = SystemColors.ControlText;
                _JurisdictionDataGridView.DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
                _JurisdictionDataGridView.DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;

                _JurisdictionDataGridView.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Window;
                _JurisdictionDataGridView.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.ControlText;

                _JurisdictionDataGridView.EnableHeadersVisualStyles = true;
            }
            else
            {
                _JurisdictionDataGridView.Enabled = false;
                _JurisdictionDataGridView.BackgroundColor = Control.DefaultBackColor;
                _JurisdictionDataGridView.DefaultCellStyle.BackColor = SystemColors.Control;
                _JurisdictionDataGridView.DefaultCellStyle.ForeColor = SystemColors.GrayText;
                _JurisdictionDataGridView.DefaultCellStyle.SelectionBackColor = SystemColors.Control;
                _JurisdictionDataGridView.DefaultCellStyle.SelectionForeColor = SystemColors.GrayText;

                _JurisdictionDataGridView.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
                _JurisdictionDataGridView.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.GrayText;

                _JurisdictionDataGridView.EnableHeadersVisualStyles = false;
            }
        }
        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Decides whether a data type is offered at all: a type with a feature table is listed
        /// only when that table exists and has at least one row, checked with two calls on the
        /// global connection. Types without a case here, such as Road and Map, always count as
        /// having data.
        /// </summary>
        private bool ContainsData(ExportDataType dataType)
        {
            switch (dataType)
            {
                case ExportDataType.TrafficCount:
                    return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_TrafficCount_FEA") &&
                        CommonDBUtils.TableHasRows("RSUser.TTK_TrafficCount_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo);
                    
                case ExportDataType.Culvert:
                    return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_Culvert_FEA") &&
                        CommonDBUtils.TableHasRows("RSUser.TTK_Culvert_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo);
                    
                case ExportDataType.Sign:
                   return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_Sign_FEA") &&
                       CommonDBUtils.TableHasRows("RSUser.TTK_Sign_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo);
                    
                case ExportDataType.Guardrail:
                    return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_Grail_FEA") &&
                        CommonDBUtils.TableHasRows("RSUser.TTK_Grail_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo);
                    
                case ExportDataType.Driveway:
                    return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_Driveway_FEA") &&
                        CommonDBUtils.TableHasRows("RSUser.TTK_Driveway_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo);
                    
                case ExportDataType.PavementMarkingPoint:
                    return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_PMarkP_FEA") &&
                        CommonDBUtils.TableHasRows("RSUser.TTK_PMarkP_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo);
                    
                case ExportDataType.PavementMarkingLinear:
                    return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_PMarkL_FEA") &&
                        CommonDBUtils.TableHasRows("RSUser.TTK_PMarkL_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo);
                    
                case ExportDataType.Sidewalk:
                    return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_Sidewalk_FEA") &&
                        CommonDBUtils.TableHasRows("RSUser.TTK_Sidewalk_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo);
                    
                case ExportDataType.TrafficSignal:
                    return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_TrafficSignal_FEA") &&
                        CommonDBUtils.TableHasRows("RSUser.TTK_TrafficSignal_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo);
                    
                case ExportDataType.Bridge:
                    return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_Bridge_FEA") &&
                        CommonDBUtils.TableHasRows("RSUser.TTK_Bridge_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo);
                    
                // Interchange and Intersection are checked against plain table names rather than
                // an RSUser feature table.
                case ExportDataType.Interchange:
                    return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "Interchanges") &&
                        CommonDBUtils.TableHasRows("Interchanges", CoreUtils.GlobalUserInfo.ConnectionInfo);
                     
                case ExportDataType.Intersection:
                    return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "Intersection") &&
                        CommonDBUtils.TableHasRows("Intersection", CoreUtils.GlobalUserInfo.ConnectionInfo);
                    
                case ExportDataType.Crash:
                    return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_Crash_FEA") &&
                        CommonDBUtils.TableHasRows("RSUser.TTK_Crash_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo);
                    
                case ExportDataType.URCISample:
                    return CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "RSUser.TTK_URCI_FEA") &&
                    CommonDBUtils.TableHasRows("RSUser.TTK_URCI_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo);
                    
                default:
                    return true;
                    
            }
        }

        /// <summary>
        /// Runs on the worker thread. It first turns the captured selections into keyed
        /// dictionaries, returning false after a message when a required list is empty, and only
        /// then opens one connection. That connection stays open for the whole export because
        /// #FWSegs is a session temp table that the segment procedure fills and that the data
        /// procedures and document queries read. Returns true once every file and the _RSExport.xml
        /// manifest are staged; any exception is rethrown wrapped in a CoreException.
        /// </summary>
        private bool CreateExport(FunctionClassCombo functionClassCombo, int jurisdictionCombo)
        {
            try
            {
                var fwVers = DBVersionInfo.Load(CoreUtils.GlobalUserInfo.ConnectionInfo);
                // Version part of the file name: Major 3, Minor 2 and Revision 0 give '3-2', while
                // Revision 1 gives '3-2-1', since only a positive revision is appended.
                var curDbVers = $"{fwVers.CurrentDBVersion.Major}-{fwVers.CurrentDBVersion.Minor}";
                if (fwVers.CurrentDBVersion.Revision > 0)
                {
                    curDbVers += $"-{fwVers.CurrentDBVersion.Revision}";
                }
                // Month, day, hour and minute are padded to two digits by the '0#' format, so
                // month 7 becomes '07'. Spaces, including any in the jurisdiction name, are
                // stripped on the next line.
                _DBNameMinusExtension = 
                    $"RSExport_{_ViewManager.CurrentFrameworkVersionInfo.JurisdictionName}_{DateTime.Now.Year}_{DateTime.Now.Month:0#}_{DateTime.Now.Day:0#}_{DateTime.Now.Hour:0#}_{DateTime.Now.Minute:0#}" +
                    $"_v{curDbVers}";
                _DBNameMinusExtension = _DBNameMinusExtension.Replace(" ", string.Empty);

                // A new staging folder for this run; every XML and document file lands here before
                // zipping.
                _DBStagingPath = ImportExportUtils.CreateTempDirectoryForRoadsoftImportsAndExports("RSExport", false);

                // Keyed collections gathered from the grids; the keys become procedure parameters
                // and the key-description pairs are handed to ExportContents.
                var likeCountyStrings = new Dictionary<int, string>();
                var selectedDataTypes = new List<ExportDataType>();
                var likeLegalStrings = new Dictionary<short, string>();
                var likeFCStrings = new Dictionary<short, string>();
                var entityMirrorModules = new List<string>();

                #region Create SQL LIKE ClausesxeLines

                //DataTypes
                foreach (var row in _DataTypeDT.AsEnumerable().Where(r => (ExportDataType)r["DataType"] != ExportDataType.EntityMirror))
                {
                    // While the all box is checked every listed type is taken whatever its
                    // IsSelected value; EntityMirror rows are split off into module names by the
                    // next loop.
                    if ((bool)row["IsSelected"] || _AllDataTypesCheckBox.Checked)
                    {
                        var dt = (ExportDataType)row["DataType"];
                        selectedDataTypes.Add(dt);
                    }
                }
                foreach (var row in _DataTypeDT.AsEnumerable().Where(r => (ExportDataType)r["DataType"] == ExportDataType.EntityMirror))
                {
                    if ((bool)row["IsSelected"] || _AllDataTypesCheckBox.Checked)
                    {
                        // The hidden 'Data Type' column of an EntityMirror row holds the module
                        // name, which is later matched against RoadsoftLayerType.Modules by Name.
                        entityMirrorModules.Add((string)row["Data Type"]);
                    }
                }
                // The export stops only when both lists are empty; choosing entity-mirror modules
                // alone is enough.
                if (selectedDataTypes.Count == 0 && entityMirrorModules.Count() == 0)
                {
                    MessageBox.Show("Please choose at least one data type to export.", "Choose Data Type");
                    return false;
                }

                //Legal System
                foreach (DataRow row in _LegalSystemDT.Rows)
                {
                    if ((bool)row["IsSelected"] || _AllLegalSystemsCheckBox.Checked)
                    {
                        // Code is a short column, so the unboxing cast must be to short; a
                        // repeated code would make Dictionary.Add throw.
                        short strCode = (short)row["Code"];
                        string strDesc = row["Legal System"].ToString();
                        likeLegalStrings.Add(strCode, strDesc);
                    }
                }
                if (likeLegalStrings.Count == 0)
                {
                    MessageBox.Show("Please choose at least one legal system to export.", "Choose Legal System");
                    return false;
                }

                // Federal Aid Only replaces the function class grid entirely; for All every row is
                // taken, and for Custom only checked rows, with an empty result stopping the
                // export.
                var isFederalAid = false;
                    
                if (functionClassCombo == FunctionClassCombo.FederalAidOnly)
                {
                    isFederalAid = true;
                    likeFCStrings.Add(-2, SharedUtils.GetDescription(FunctionClassCombo.FederalAidOnly));
                }
                else
                {
                    foreach (DataRow row in _FunctionClassDT.Rows)
                    {
                        if ((bool)row["IsSelected"] || functionClassCombo == FunctionClassCombo.AllFunctionClasses)
                        {
                            short strCode = (short)row["Code"];
                            string strDesc = row["Function Class"].ToString();
                            likeFCStrings.Add(strCode, strDesc);
                        }
                    }

                    if (likeFCStrings.Count == 0)
                    {
                        MessageBox.Show("Please choose at least one Function Class to export.", "Choose Function Class");
                        return false;
                    }
                }

                // Set only for All Jurisdictions; the procedure then receives just the function
                // class, legal system and federal-aid arguments, with no jurisdiction list.
                var isComprehensive = false;
                //Jurisdiction
                if (jurisdictionCombo == (int)JurisdictionCombo.AllJurisdictions)
                {
                    isComprehensive = true;
                    foreach (DataRow row in _JurisdictionDT.Rows)
                    {
                        // The ContainsKey guards in these loops keep the first description for a
                        // code that appears in more than one row, because Dictionary.Add throws on
                        // a repeated key.
                        int key = (int)row["Code"];
                        string tdesc = "County: " + row["County"].ToString() + " - City/Twp: " + row["City or Township"].ToString();

                        if (!likeCountyStrings.ContainsKey(key))
                            likeCountyStrings.Add(key, tdesc);
                    }
                }
                else if (jurisdictionCombo == (int)JurisdictionCombo.AllTownships)
                {
                    foreach (DataRow row in _JurisdictionDT.Rows)
                    {
                        // PC_City 0 marks a township row, so only those rows are kept.
                        if ((int)row["PC_City"] == 0)
                        {
                            int key = (int)row["Code"];
                            string tdesc = "County: " + row["County"].ToString() + " - City/Twp: " + row["City or Township"].ToString();

                            if (!likeCountyStrings.ContainsKey(key))
                                likeCountyStrings.Add(key, tdesc);
                        }
                    }
                }
                else if (jurisdictionCombo == (int)JurisdictionCombo.AllCities)
                {
                    foreach (DataRow row in _JurisdictionDT.Rows)
                    {
                        // Any positive PC_City marks a city row.
                        if ((int)row["PC_City"] > 0)
                        {
                            int key = (int)row["Code"];
                            string tdesc = "County: " + row["County"].ToString() + " - City/Twp: " + row["City or Township"].ToString();

                            if (!likeCountyStrings.ContainsKey(key))
                                likeCountyStrings.Add(key, tdesc);
                        }
                    }
                }
                else if (jurisdictionCombo == (int)JurisdictionCombo.Custom)
                {
                    foreach (DataRow row in _JurisdictionDT.Rows)
                    {
                        if ((bool)row["IsSelected"])
                        {
                            int key = (int)row["Code"];
                            var tdesc = $"County: {row["County"]} - City/Twp: {row["City or Township"]}";

                            if (!likeCountyStrings.ContainsKey(key))
                                likeCountyStrings.Add(key, tdesc);
                        }
                    }
                    // Only Custom can leave the list empty through the user's choice, so only here
                    // is an empty list rejected.
                    if (likeCountyStrings.Count == 0)
                    {
                        MessageBox.Show("Please choose at least one Jurisdiction to export.", "Choose Jurisdiction");
                        return false;
                    }
                }
                else if (jurisdictionCombo > 0)
                {
                    //A county exists w/ this jurisdiction code
                    foreach (DataRow row in _JurisdictionDT.Rows)
                    {
                        // A positive combo value is a county FIPSCO from the region list, and
                        // every city or township of that county is taken. A value matching no row
                        // adds nothing.
                        if ((int)row["FIPSCO"] == jurisdictionCombo)
                        {
                            int key = (int)row["Code"];
                            var tdesc = $"County: {row["County"]} - City/Twp: {row["City or Township"]}";

                            if (!likeCountyStrings.ContainsKey(key))
                                likeCountyStrings.Add(key, tdesc);
                        }
                    }
                }
                #endregion

                var ids = string.Empty;
                var ns = string.Empty;
                // Comma-separated legal system codes, e.g. keys 1, 2 and 3 become '1,2,3'; the
                // LINQ projection keeps the keys unchanged.
                var ls = string.Join(",", (from x in likeLegalStrings.Keys.ToList() select x).Select(x => x).ToList());
               
                // With Federal Aid Only the function class string stays empty and the -2 key is
                // never sent.
                if (!isFederalAid)
                {
                    ns = string.Join(",", (from x in likeFCStrings.Keys.ToList() select x).Select(x => x).ToList());
                }

                // Name-value pairs for EXPORT_GetFWSegs. Non-comprehensive exports add
                // @Jurisdictions as an ID string that SharedUtils.CreateXmlIDString builds from
                // the jurisdiction codes.
                var selectedCountyParams = new List<object>();
                if (!isComprehensive)
                {
                    ids = SharedUtils.CreateXmlIDString(likeCountyStrings.Keys.ToList(), "Jurisdictions", "Code");
                    selectedCountyParams.Add("@Jurisdictions");
                    selectedCountyParams.Add(ids);
                }
                selectedCountyParams.Add("@NFC");
                selectedCountyParams.Add(ns);
                selectedCountyParams.Add("@LegalSystem");
                selectedCountyParams.Add(ls);
                selectedCountyParams.Add("@FederalAid");
                selectedCountyParams.Add(isFederalAid);

                // Names handed to ExportContents: each selected type's enum name followed by the
                // entity-mirror module names.
                var exportedTables = new List<string>();
                foreach (var t in selectedDataTypes)
                {
                    exportedTables.Add(t.ToString());
                }

                exportedTables = exportedTables.Concat(entityMirrorModules).ToList();

                var exportContent = new ExportContents(_ViewManager, likeCountyStrings, exportedTables, likeLegalStrings, likeFCStrings, isFederalAid);

                using (new ProgressHelper("Exporting Roadsoft data..."))
                {
                    // Opened once; every query below runs on this one connection, which is what
                    // lets them all see #FWSegs.
                    using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
                    {
                        conn.Open();
                        try
                        {
                            //Create and Populate Temp Table containing Segments that we are exporting
                            DALUtils.Inline.ExecuteNonQuery(conn, "Create TABLE #FWSegs (ID int NOT NULL PRIMARY KEY)", null);
                            // Passes the collected parameters to EXPORT_GetFWSegs on the same
                            // connection, so the procedure can fill the #FWSegs table created just
                            // above; 300 is its timeout argument.
                            DALUtils.Procs.ExecuteNonQuery(conn, "EXPORT_GetFWSegs", 300, selectedCountyParams.ToArray());

                            //Create Table Manifest
                            _ExportedTables = new List<string>();

                            //Entity Mirror objects
                            if (entityMirrorModules.Contains(RoadsoftLayerType.Modules.First(mod => mod.LayerID == 1000).Name) || 
                                entityMirrorModules.Contains(RoadsoftLayerType.Modules.First(mod => mod.LayerID == 2000).Name))
                            {
                                // When a module with LayerID 1000 or 2000 is chosen, the
                                // layer-default and module lookup tables are written once with
                                // their schema and an [ID] primary key, under file names that keep
                                // the bracketed schema and table names.
                                var layerDefaults = DALUtils.Inline.GetDataTable(conn, "SELECT * FROM [dbo].[zlkMAP_LayerDefaults]");
                                layerDefaults.TableName = "[dbo].[zlkMAP_LayerDefaults]";
                                layerDefaults.PrimaryKey = new[] { layerDefaults.Columns["[ID]"] };
                                layerDefaults.WriteXml(Path.Combine(_DBStagingPath, layerDefaults.TableName + ".xml"), XmlWriteMode.WriteSchema);

                                layerDefaults = DALUtils.Inline.GetDataTable(conn, "SELECT * FROM [dbo].[zlk_Modules]");
                                layerDefaults.TableName = "[dbo].[zlk_Modules]";
                                layerDefaults.PrimaryKey = new[] { layerDefaults.Columns["[ID]"] };
                                layerDefaults.WriteXml(Path.Combine(_DBStagingPath, layerDefaults.TableName + ".xml"), XmlWriteMode.WriteSchema);
                            }

                            foreach (var moduleName in entityMirrorModules)
                            {
                                // First throws when no layer module has this name, so the names in
                                // entityMirrorModules must come from RoadsoftLayerType.Modules, as
                                // PopulateDataType supplies them.
                                var layerType = RoadsoftLayerType.Modules.First(mod => mod.Name == moduleName);
                                var modType = SharedUtils.GetModule(layerType);
                                // Starts from the layer's own select statements and adds the
                                // module's FEA and GEO tables, e.g. a layer name 'Foo' adds
                                // RSUser.[Foo_FEA] and RSUser.[Foo_GEO]; a key already present is
                                // replaced by a plain SELECT *.
                                var selects = GetEntityMirrorSelects(layerType);
                                IList<string> tables = new List<string>();
                                tables.Add("FEA");
                                tables.Add("GEO");
                                foreach (var table in tables)
                                {
                                    var name = $"RSUser.[{layerType.TatukLayerName}_{table}]";
                                    selects[name] = $"SELECT * FROM {name}";
                                }
                                if (!ExportEntityMirrorToXML(conn, selects, moduleName))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            // Data types are exported in this fixed order. ExportTablesToXML keeps
                            // the first file written under a given name, so this order decides
                            // which type's copy of a shared file ends up in the export.
                            if (selectedDataTypes.Contains(ExportDataType.Road))
                            {
                                // Lookup tables of custom fields on the road segment table,
                                // appended to the road files; null when there are none.
                                var additionalTables = GetCustomFieldLookupTables(conn, "ROAD_SegmentCustomFields");
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.Road,
                                    "dbo.zlk_ImportExport_Road",
                                    "dbo.EXPORT_GetRoadData",
                                    57,
                                    additionalTables))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.Culvert))
                            {
                                var additionalTables = GetCustomFieldLookupTables(conn, "CulvertCustomFields");
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.Culvert,
                                    "dbo.zlk_ImportExport_Culvert",
                                    "dbo.EXPORT_GetCulvertData",
                                    26,
                                    additionalTables))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.Sign))
                            {
                                // The embedded quote-comma-quote turns the IN list inside
                                // GetCustomFieldLookupTables into two table names, so lookups for
                                // both sign custom-field tables are included.
                                var additionalTables = GetCustomFieldLookupTables(conn, "SIGN_SupportCustomFields','SIGNCustomFields");
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.Sign,
                                    "dbo.zlk_ImportExport_Sign",
                                    "dbo.EXPORT_GetSignData",
                                    39,
                                    additionalTables))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.Guardrail))
                            {
                                var additionalTables = GetCustomFieldLookupTables(conn, "GrailCustomFields");
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.Guardrail,
                                    "dbo.zlk_ImportExport_Guardrail",
                                    "dbo.EXPORT_GetGuardrailData",
                                    29,
                                    additionalTables))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            // Intersection, Map, Crash, Bridge, Traffic Signal, Interchange and
                            // URCI Sample are exported without any custom field lookup tables.
                            if (selectedDataTypes.Contains(ExportDataType.Intersection))
                            {
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.Intersection,
                                    "dbo.zlk_ImportExport_Intersection",
                                    "dbo.EXPORT_GetIntersectionData",
                                    5))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.Map))
                            {
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.Map,
                                    "dbo.zlk_ImportExport_Map",
                                    "dbo.EXPORT_GetMapData",
                                    7))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.Driveway))
                            {
                                var additionalTables = GetCustomFieldLookupTables(conn, "DrivewayCustomFields");
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.Driveway,
                                    "dbo.zlk_ImportExport_Driveway",
                                    "dbo.EXPORT_GetDrivewayData",
                                    12,
                                    additionalTables))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.Sidewalk))
                            {
                                var additionalTables = GetCustomFieldLookupTables(conn, "SidewalkCustomFields");
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.Sidewalk,
                                    "dbo.zlk_ImportExport_Sidewalk",
                                    "dbo.EXPORT_GetSidewalkData",
                                    22,
                                    additionalTables))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.Crash))
                            {
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.Crash,
                                    "dbo.zlk_ImportExport_Crash",
                                    "dbo.EXPORT_GetCrashData",
                                    2))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.Bridge))
                            {
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.Bridge,
                                    "dbo.zlk_ImportExport_Bridge",
                                    "dbo.EXPORT_GetBridgeData",
                                    2))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.TrafficCount))
                            {
                                var additionalTables = GetCustomFieldLookupTables(conn, "TCOUNT_StationCustomFields");
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.TrafficCount,
                                    "dbo.zlk_ImportExport_TrafficCount",
                                    "dbo.EXPORT_GetTrafficCountData",
                                    22,
                                    additionalTables))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.TrafficSignal))
                            {
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.TrafficSignal,
                                    "dbo.zlk_ImportExport_TrafficSignal",
                                    "dbo.EXPORT_GetTrafficSignalData",
                                    24))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.PavementMarkingPoint))
                            {
                                var additionalTables = GetCustomFieldLookupTables(conn, "PMARK_PointCustomFields");
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.PavementMarkingPoint,
                                    "dbo.zlk_ImportExport_PavementMarkingPoint",
                                    "dbo.EXPORT_GetPMarkPointData",
                                    15,
                                    additionalTables))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.PavementMarkingLinear))
                            {
                                var additionalTables = GetCustomFieldLookupTables(conn, "LMARK_LinearCustomFields");
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.PavementMarkingLinear,
                                    "dbo.zlk_ImportExport_PavementMarkingLinear",
                                    "dbo.EXPORT_GetPMarkLinearData",
                                    21,
                                    additionalTables))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.Interchange))
                            {
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.Interchange,
                                    "dbo.zlk_ImportExport_Interchange",
                                    "dbo.EXPORT_GetInterchangeData",
                                    49))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            if (selectedDataTypes.Contains(ExportDataType.URCISample))
                            {
                                if (!ExportDataTypeToXML(conn,
                                    ExportDataType.URCISample,
                                    "dbo.zlk_ImportExport_URCISample",
                                    "dbo.EXPORT_GetURCISampleData",
                                    5))
                                {
                                    // Export was canceled.
                                    return false;
                                }
                            }

                            //Add FWSegs table to exportContent
                            var fwSegsTable = DALUtils.Inline.GetDataTable(conn, "Select ID FROM #FWSegs", null);
                            // Named FWSegs and handed to ExportContents; this read must happen
                            // before the connection closes, while #FWSegs still exists.
                            fwSegsTable.TableName = "FWSegs";
                            exportContent.FWSegs = fwSegsTable;

                            //Export taking into account Custom Lookups (NFC, Legal, etc.)
                            exportContent.Export(Path.Combine(_DBStagingPath, "_RSExport.xml"));
                        }
                        catch (Exception ex)
                        {
                            // Errors inside the connection block are wrapped once here and again
                            // by the outer catch as a CoreException.
                            throw new RSSharedException("An exception occurred while creating the Roadsoft export file.", ex);
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                throw new CoreException("An exception occurred while creating the Roadsoft export file.", ex);
            }
        }

        /// <summary>
        /// Lists the lookup table names of custom columns on the given table whose CustomTypeID is
        /// 1. The argument sits inside IN ('...'), so a value with quote-comma-quote between names
        /// selects several tables. Returns null rather than an empty list when no such column
        /// exists, which ExportDataTypeToXML treats as no extra tables. Only LookupTableName is
        /// kept, so the later SELECT uses the bare name without its schema.
        /// </summary>
        private List<string> GetCustomFieldLookupTables(SqlConnection conn, string customFieldTableName)
        {
            List<string> lookupTables = null;
            try
            {
                var customColumns = DALUtils.Inline.GetDataTable(conn, $@"SELECT LookupTableSchema, LookupTableName 
                                FROM CustomFields.CustomColumn
                                WHERE [Table] IN ('{customFieldTableName}') AND
                                    CustomTypeID = 1");
                if (customColumns.Rows.Count > 0)
                {
                    lookupTables = new List<string>();
                    foreach (var cc in customColumns.Rows.Cast<DataRow>())
                    {
                        lookupTables.Add(cc["LookupTableName"].ToString());
                    }
                }

            }
            catch (Exception ex)
            {
                throw new CoreException("An exception occurred while creating List of Custom Field Lookup tables for: " + customFieldTableName, ex);
            }
            return lookupTables;
        }

        /// <summary>
        /// Writes each select of one entity-mirror module to '&lt;table name&gt;.xml' in staging,
        /// skipping any table already in _ExportedTables, then adds documents when requested.
        /// Returns true once done; any failure surfaces as a CoreException naming the module.
        /// </summary>
        private bool ExportEntityMirrorToXML(SqlConnection conn, Dictionary<string, string> selects, string dataType)
        {
            try
            {
                using (new ProgressHelper($"Exporting {dataType} Data..."))
                {
                    //Obtain table from DB
                    foreach (var tableName in selects.Keys)
                    {
                        if (!_ExportedTables.Contains(tableName))
                        {
                            _ExportedTables.Add(tableName);
                            var _ExportTable = DALUtils.Inline.GetDataTable(conn, selects[tableName]);
                            var xmlFileName = $"{tableName}.xml";
                            _ExportTable.TableName = tableName;
                            // Reduces the key to a bare table name for the INFORMATION_SCHEMA
                            // lookup: 'RSUser.[Foo_FEA]' becomes '[Foo_FEA]' after the first dot,
                            // then 'Foo_FEA' once the first and last characters are dropped.
                            var tN = _ExportTable.TableName;
                            if (tN.Contains('.'))
                            {
                                tN = tN.Substring(tN.IndexOf('.') + 1, tN.Length - tN.IndexOf('.') - 1);
                            }
                            if (tN.Contains('['))
                            {
                                tN = tN.Substring(1, tN.Length - 2);
                            }
                            //Grab PK from DB Schema
                            var pK = DALUtils.Inline.GetDataTable(conn, "SELECT C.COLUMN_NAME" +
                                    "                                               FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS T" +
                                    "                                               JOIN INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE C" +
                                    "                                                 ON C.CONSTRAINT_NAME = T.CONSTRAINT_NAME" +
                                    "                                               WHERE C.TABLE_NAME = @TableName" +
                                    "                                                 and T.CONSTRAINT_TYPE = 'PRIMARY KEY'",
                                    "@TableName", tN);
                            //Apply Primary Key
                            if (pK.Rows.Count > 0)
                            {
                                // Key columns are matched to the result set by name and any that
                                // are absent are skipped, so the applied key can be partial.
                                // Writing with the schema keeps the key in the XML file.
                                var pKs = new List<DataColumn>();
                                foreach (DataRow pKRow in pK.Rows)
                                {
                                    var colIndex = _ExportTable.Columns.IndexOf(pKRow.ItemArray[0].ToString());
                                    if (colIndex >= 0)
                                    {
                                        pKs.Add(_ExportTable.Columns[colIndex]);
                                    }
                                }
                                _ExportTable.PrimaryKey = pKs.ToArray();
                            }
                            _ExportTable.WriteXml(Path.Combine(_DBStagingPath, xmlFileName),
                                XmlWriteMode.WriteSchema);
                        }
                    }
                    // Entity-mirror documents are exported whenever the flag is set, without the
                    // file-store table check used for the other data types.
                    if (_IncludeDocuments)
                    {
                        ExportFileStore(conn, ExportDataType.EntityMirror, dataType);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new CoreException($"An exception occurred while exporting {dataType} Data.", ex);
            }
            return true;
        }

        /// <summary>
        /// Exports one data type: runs its EXPORT procedure with a 900-second timeout and the
        /// include-documents flag, reads the type's manifest of TableName, FileName and
        /// DataTableOrder for rows whose Removed is '0.0.0', and pairs the two by position through
        /// ExportTablesToXML. The manifest rows, ordered by DataTableOrder, must line up with the
        /// procedure's result sets in the same order.
        /// </summary>
        private bool ExportDataTypeToXML(SqlConnection conn, ExportDataType dataType, string tableName, string procedureName, byte expectedTableCount, List<string> additionalTables = null)
        {
            try
            {
                using (new ProgressHelper($"Exporting {SharedUtils.GetDescription(dataType)} Data..."))
                {
                    var selectedData = DALUtils.Procs.GetDataSet(conn,
                        procedureName,
                        expectedTableCount,
                        900,
                        "@IncludeDocAttachments",
                        _IncludeDocuments);
                    string fileStoreTable = string.Empty;
                    var exportTable = DALUtils.Inline.GetDataTable(conn, $"Select TableName, FileName, DataTableOrder FROM {tableName} WHERE Removed='0.0.0' ORDER BY DataTableOrder", null);

                    if (additionalTables != null)
                    {
                        // DataTable enforces MaxLength on string columns, so the limits read from
                        // the database are raised to 100 characters before lookup table names are
                        // appended.
                        exportTable.Columns[0].MaxLength = 100;
                        exportTable.Columns[1].MaxLength = 100;
                        foreach (var additionalTable in additionalTables)
                        {
                            // Each lookup table is appended to the end of both the data set and
                            // the manifest, keeping position i of one matched with row i of the
                            // other; the 0 order value is only stored, not sorted on.
                            var dt = DALUtils.Inline.GetDataTable(conn, $"SELECT * FROM {additionalTable}");
                            selectedData.Tables.Add(dt);
                            exportTable.Rows.Add(new object[] { additionalTable, additionalTable + ".xml", 0 });
                        }
                    }

                    ExportTablesToXML(conn, selectedData, exportTable, out fileStoreTable);

                    // Documents are written only when the manifest named a file-store table and
                    // the user asked for attachments.
                    if (fileStoreTable.Length > 0 && _IncludeDocuments)
                    {
                        ExportFileStore(conn, dataType);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new CoreException($"An exception occurred while exporting {dataType.ToString()} Data.", ex);
            }
            return true;
        }

        /// <summary>
        /// Walks the manifest by index and renames the result set at the same index to the
        /// manifest's TableName before writing it. A manifest with more rows than the data set has
        /// tables throws. A file already present in staging is left as it is, so a table shared
        /// between data types comes from whichever type ran first. Reports through fileStoreTable
        /// the last TableName containing '_filestore' in any letter case, or an empty string.
        /// </summary>
        private void ExportTablesToXML(SqlConnection conn, DataSet selectedData, DataTable exportTable, out string fileStoreTable)
        {
            fileStoreTable = "";

            for (int exportIndex = 0; exportIndex < exportTable.Rows.Count; exportIndex++)
            {
                var expRow = exportTable.Rows[exportIndex];

                string exportFilename = expRow["FileName"].ToString();
                DataTable curTable = selectedData.Tables[exportIndex];

                if (expRow["TableName"].ToString().ToLower().Contains("_filestore"))
                {
                    fileStoreTable = expRow["TableName"].ToString();
                }

                curTable.TableName = expRow["TableName"].ToString();

                if (!File.Exists(Path.Combine(_DBStagingPath, exportFilename)))
                {
                    curTable.WriteXml(Path.Combine(_DBStagingPath, exportFilename),
                        XmlWriteMode.WriteSchema);
                }
            }
        }

        /// <summary>
        /// Selects the file-store IDs of documents linked to the data type, writes each returned
        /// file to '&lt;type&gt;Docs/&lt;Hash&gt;.FSF' in staging, and creates that folder only
        /// when at least one file comes back. For entity mirrors the folder name and the module
        /// match come from the module name.
        /// </summary>
        private void ExportFileStore(SqlConnection conn, ExportDataType dataType, string entityMirrorDataType = null)
        {
            string sql = string.Empty;
            object[] sqlArgs = null;
            string docPath = $"{dataType.ToString()}Docs";
            // e.g. Culvert gives 'CulvertDocs', while an entity-mirror module named 'Foo' gives
            // 'FooDocs'.
            if (dataType == ExportDataType.EntityMirror)
            {
                docPath = $"{entityMirrorDataType}Docs";
            }
            switch (dataType)
            {
                case ExportDataType.Culvert:
                    // Segment-bound types join their feature table to #FWSegs by FWSegID, so only
                    // documents of features on exported segments are taken, and FS_Features is
                    // filtered by module name.
                    sql = @"SELECT DISTINCT fea.FSID 
                       FROM #FWSegs fw 
                           INNER JOIN dbo.CULVERT c ON fw.ID = c.FWSegID 
                           INNER JOIN dbo.FS_Features fea ON c.ID=fea.FeatureID
                           INNER JOIN dbo.zlk_Modules z ON z.ID = fea.ModuleID AND z.Name LIKE 'Culvert'";
                    break;
                case ExportDataType.Driveway:
                    sql = @"SELECT DISTINCT fea.FSID 
                       FROM #FWSegs fw 
                           INNER JOIN dbo.Driveway c ON fw.ID = c.FWSegID 
                           INNER JOIN dbo.FS_Features fea ON c.ID=fea.FeatureID
                           INNER JOIN dbo.zlk_Modules z ON z.ID = fea.ModuleID AND z.Name LIKE 'Driveway'";
                    break;
                case ExportDataType.Guardrail:
                    sql = @"SELECT DISTINCT fea.FSID 
                       FROM #FWSegs fw 
                           INNER JOIN dbo.GRAIL c ON fw.ID = c.FWSegID 
                           INNER JOIN dbo.FS_Features fea ON c.ID=fea.FeatureID
                           INNER JOIN dbo.zlk_Modules z ON z.ID = fea.ModuleID AND z.Name LIKE 'Guardrail'";
                    break;
                case ExportDataType.Interchange:
                    // Interchange is not tied to #FWSegs: documents of every interchange feature
                    // are taken.
                    sql = @"SELECT DISTINCT fea.FSID 
                       FROM dbo.FS_Features fea
                           INNER JOIN dbo.zlk_Modules z ON z.ID = fea.ModuleID AND z.Name LIKE 'Interchange'";
                    break;
                case ExportDataType.Intersection:
                    // An intersection qualifies when its point is the begin or end point of an
                    // exported segment; DISTINCT removes the repeats from intersections shared by
                    // several segments.
                    sql = @"SELECT DISTINCT fea.FSID 
                       FROM #FWSegs fw
                           INNER JOIN FW_FWSegMst M on M.ID = fw.ID
                           INNER JOIN dbo.Intersection i ON i.PtID = M.BPT or i.PtID = M.EPT
                           INNER JOIN dbo.FS_Features fea ON i.ID=fea.FeatureID
                           INNER JOIN dbo.zlk_Modules z ON z.ID = fea.ModuleID AND z.Name LIKE 'Intersection'";
                    break;
                case ExportDataType.PavementMarkingPoint:
                    sql = @"SELECT DISTINCT fea.FSID 
                       FROM #FWSegs fw 
                           INNER JOIN dbo.PMARK_Point c ON fw.ID = c.FWSegID 
                           INNER JOIN dbo.FS_Features fea ON c.ID=fea.FeatureID
                           INNER JOIN dbo.zlk_Modules z ON z.ID = fea.ModuleID AND z.Name LIKE 'PointPavementMarking'";
                    break;
                case ExportDataType.Road:
                    sql = @"SELECT DISTINCT fea.FSID 
                       FROM #FWSegs fw 
                           INNER JOIN dbo.ROAD_Segment c ON fw.ID = c.FWSegID 
                           INNER JOIN dbo.FS_Features fea ON c.ID=fea.FeatureID
                           INNER JOIN dbo.zlk_Modules z ON z.ID = fea.ModuleID AND z.Name LIKE 'Road'";
                    break;
                case ExportDataType.Sign:
                    sql = @"SELECT DISTINCT fea.FSID 
                       FROM #FWSegs fw 
                           INNER JOIN dbo.SIGN_Support c ON fw.ID = c.FWSegID 
                           INNER JOIN dbo.FS_Features fea ON c.ID=fea.FeatureID
                           INNER JOIN dbo.zlk_Modules z ON z.ID = fea.ModuleID AND z.Name LIKE 'Sign'";
                    break;
                case ExportDataType.TrafficCount:
                    sql = @"SELECT DISTINCT fea.FSID 
                       FROM #FWSegs fw 
                           INNER JOIN dbo.TCOUNT_Station c ON fw.ID = c.FWSegID 
                           INNER JOIN dbo.FS_Features fea ON c.ID=fea.FeatureID
                           INNER JOIN dbo.zlk_Modules z ON z.ID = fea.ModuleID AND z.Name LIKE 'TrafficCounter'";
                    break;
                case ExportDataType.TrafficSignal:
                    sql = @"SELECT DISTINCT fea.FSID 
                       FROM #FWSegs fw 
                           INNER JOIN dbo.SIGNAL_Location l ON fw.ID = l.FWSegID 
                           INNER JOIN dbo.FS_Features fea ON l.ID=fea.FeatureID
                           INNER JOIN dbo.zlk_Modules z ON z.ID = fea.ModuleID AND z.Name LIKE 'TrafficSignal'";
                    break;
                case ExportDataType.EntityMirror:
                    // Entity-mirror documents are taken for the whole module, matched through the
                    // @ModuleName parameter rather than by segment.
                    sql = @"SELECT DISTINCT fea.FSID 
                       FROM dbo.FS_Features fea
                           INNER JOIN dbo.zlk_Modules z ON z.ID = fea.ModuleID AND z.Name LIKE @ModuleName";
                    sqlArgs = new object[] { "@ModuleName", entityMirrorDataType };
                    break;
                // These types have no document query and return without writing anything, as do
                // any types not listed.
                case ExportDataType.Map:
                case ExportDataType.PavementMarkingLinear:
                case ExportDataType.Sidewalk:
                case ExportDataType.Bridge:
                case ExportDataType.Crash:
                case ExportDataType.URCISample:
                    return;
                default:
                    return;
            }

            if (sql == string.Empty)
                return;

            using (new ProgressHelper($"Exporting {SharedUtils.GetDescription(dataType)} Documents..."))
            {
                try
                {
                    // The FSID table is passed as @FSIDs to EXPORT_GetFileStoreFile on the same
                    // connection; both calls use a 300-second timeout argument.
                    var fsids = DALUtils.Inline.GetDataTable(conn, sql, 300, sqlArgs);

                    using (var fs = DALUtils.Procs.GetDataReader(conn, "EXPORT_GetFileStoreFile", 300,
                                                          "@FSIDs", fsids))
                    {
                        while (fs.Read())
                        {
                            var fsPath = Path.Combine(_DBStagingPath, docPath);
                            if (!Directory.Exists(fsPath))
                                Directory.CreateDirectory(fsPath);

                            // Files are named by their Hash column, so two documents with the same
                            // hash end up as one file; an existing file is deleted first and then
                            // recreated from the bytes of the File column.
                            var fsFile = Path.Combine(fsPath, $"{fs["Hash"].ToSafeString()}.FSF");

                            if (File.Exists(fsFile))
                                File.Delete(fsFile);

                            var buffer = (byte[])fs["File"];
                            using (var fileStream = File.Create(fsFile))
                            {
                                fileStream.Write(buffer, 0, buffer.Length);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw new RSSharedException("An exception occurred while creating the Roadsoft export file.", ex);
                }

            }
        }

        private void PopulateCountyList()
        {
        }

        /// <summary>
        /// Builds the data type list shown in the grid. An ordinary type is listed when its module,
        /// or failing that its layer's module, is unspecified or the user has some permission on
        /// it, and ContainsData finds data. Entity-mirror modules are listed under the same
        /// permission rule when their map layer has at least one entity, with a display name from
        /// the current view's VIEW_Layers row or else the module name.
        /// </summary>
        private void PopulateDataType()
        {
            _DataTypeDT = new DataTable();
            _DataTypeDT.Columns.Add("IsSelected", typeof(bool));
            _DataTypeDT.Columns.Add("DataType", typeof(ExportDataType));
            _DataTypeDT.Columns.Add("Data Type", typeof(string));
            _DataTypeDT.Columns.Add("DisplayName", typeof(string));

            foreach (ExportDataType dt in Enum.GetValues(typeof(ExportDataType)))
            {
                if (dt != ExportDataType.EntityMirror)
                {
                    var layType = SharedUtils.GetRoadsoftLayerType(dt);
                    var modType = GetModule(dt);

                    // GetModule reads only the enum's ModuleAttribute; when that gives
                    // Unspecified, a known layer type supplies the module instead.
                    if (layType != RoadsoftLayerType.Unknown && modType == RoadsoftModuleType.Unspecified)
                        modType = SharedUtils.GetModule(layType);

                    if (modType == RoadsoftModuleType.Unspecified ||
                        (CoreUtils.GlobalUserInfo[modType] != ModulePermissions.None))
                    {
                        if (ContainsData(dt))
                        {
                            var dr = _DataTypeDT.NewRow();
                            dr["IsSelected"] = false;
                            dr["DataType"] = dt;
                            dr["Data Type"] = dt.GetDescription();
                            dr["DisplayName"] = dt.GetDescription();
                            _DataTypeDT.Rows.Add(dr);
                        }
                    }
                }
            }

            foreach (var mod in RoadsoftLayerType.Modules.Where(mod => mod != RoadsoftLayerType.Unknown && mod.IsEntityMirrorModule))
            {
                RoadsoftModuleType modType = SharedUtils.GetModule(mod);
                // A layer with no module mapping is skipped.
                if (modType == null)
                    continue;

                if (modType == RoadsoftModuleType.Unspecified ||
                    (CoreUtils.GlobalUserInfo[modType] != ModulePermissions.None))
                {
                    if (EntityMirrorHasData(modType, new DataCollectModuleConfiguration(mod)))
                    {
                        // Prepares the module through the generic overload before its row is
                        // added.
                        IncludeEntityMirrorModule(modType, new DataCollectModuleConfiguration(mod));

                        var dr = _DataTypeDT.NewRow();
                        dr["IsSelected"] = false;
                        dr["DataType"] = ExportDataType.EntityMirror;
                        dr["Data Type"] = modType.Name;
                        // Looks up the layer's display name for the current view; when no row is
                        // found the module name is shown.
                        var displayNameRow = DALUtils.Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo,
                        "SELECT [DisplayName] FROM [dbo].[VIEW_Layers] WHERE [LayerType] = @LayerType AND [ViewID] = @ViewID",
                        "@LayerType", mod.LayerID,
                        "ViewID", _ViewManager.CurrentView.ID);
                        dr["DisplayName"] = displayNameRow != null ? displayNameRow.ItemArray.First().ToString() : modType.Name;
                        _DataTypeDT.Rows.Add(dr);
                    }
                }
            }
            
            // 'Data Type' stays in the table for CreateExport but is hidden, and DisplayName fills
            // the remaining width.
            _DataTypeDataGridView.DataSource = _DataTypeDT;
            _DataTypeDataGridView.Columns["Data Type"].Visible = false;
            _DataTypeDataGridView.Columns["DisplayName"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Hides the DataType enum column, keeps the bound check box column editable, and turns
            // sorting off so the rows keep the order they were built in.
            foreach (DataGridViewColumn col in _DataTypeDataGridView.Columns)
            {
                if (col.HeaderText.Equals("DataType", StringComparison.OrdinalIgnoreCase))
                {
                    col.Visible = false;
                }
                if (col.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = false;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                }
                if (col.HeaderText.Equals("Data Type", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = true;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // The grid as a whole is made editable so its check boxes can be toggled with a click,
            // keystroke or F2.
            _DataTypeDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _DataTypeDataGridView.ReadOnly = false;

            // Starts with every type chosen; changing Checked from false raises CheckedChanged,
            // which greys out the grid.
            _AllDataTypesCheckBox.Checked = true;

        }

        /// <summary>
        /// Maps an export type to its module through the ModuleAttribute on its enum field. Without
        /// the attribute the ID -1 is looked up, and First throws when no module has the resulting
        /// ID.
        /// </summary>
        public static RoadsoftModuleType GetModule(ExportDataType value)
        {
            var attribute = (ModuleAttribute)value.GetType().GetField(value.ToString()).GetCustomAttribute(typeof(ModuleAttribute));

            RoadsoftModuleTypeLegacy module = (RoadsoftModuleTypeLegacy)(-1);

            if (attribute != null)
            {
                module = attribute.Module;
            }

            return RoadsoftModuleType.Modules.First(mo => mo.ID == (int)module);
        }

        /// <summary>
        /// Loads function classes ordered by Code, binds them with the Code column hidden, and
        /// binds the mode combo to the FunctionClassCombo values. Selecting All at the end runs the
        /// combo handler, which greys out the grid.
        /// </summary>
        private void PopulateFunctionClass()
        {
            _FunctionClassDT = new DataTable();
            _FunctionClassDT.Columns.Add("IsSelected", typeof(bool));
            _FunctionClassDT.Columns.Add("Function Class", typeof(string));
            _FunctionClassDT.Columns.Add("Code", typeof(short));

            DALBase.ExecuteDbTransaction(
                transaction =>
                    {
                        using (var cmd = transaction.CreateCommand())
                        {
                            cmd.CommandText = @"SELECT 0 as IsSelected, Description as 'Function Class', Code from zlkROAD_FunctionClass ORDER BY Code";

                            cmd.CommandType = CommandType.Text;
                            _FunctionClassDT.Load(cmd.ExecuteReader());
                        }
                    },
                    CoreUtils.GlobalUserInfo.ConnectionInfo);

            _FunctionClassDataGridView.DataSource = _FunctionClassDT;

            foreach (DataGridViewColumn col in _FunctionClassDataGridView.Columns)
            {
                if (col.HeaderText.Equals("Code", StringComparison.OrdinalIgnoreCase))
                {
                    col.Visible = false;
                }
                if (col.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = false;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                }
                if (col.HeaderText.Equals("Function Class", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = true;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            _FunctionClassDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _FunctionClassDataGridView.ReadOnly = false;

            _FunctionClassComboBox.DataSource = Enum.GetValues(typeof(FunctionClassCombo));
            _FunctionClassComboBox.SelectedItem = FunctionClassCombo.AllFunctionClasses;
        }

        /// <summary>
        /// Loads every ownership code above 0 that has a FIPS row, ordered by county and then name,
        /// together with the county, PC_City and FIPSCO values used by CreateExport's filters; the
        /// last three columns are hidden. It then builds the combo that chooses among them.
        /// </summary>
        private void PopulateJurisdiction()
        {
            _JurisdictionDT = new DataTable();
            _JurisdictionDT.Columns.Add("IsSelected", typeof(bool));
            _JurisdictionDT.Columns.Add("City or Township", typeof(string));
            _JurisdictionDT.Columns.Add("County", typeof(string));
            _JurisdictionDT.Columns.Add("Code", typeof(int));
            _JurisdictionDT.Columns.Add("PC_City", typeof(int));
            _JurisdictionDT.Columns.Add("FIPSCO", typeof(int));

            DALBase.ExecuteDbTransaction(
                transaction =>
                {
                    using (var cmd = transaction.CreateCommand())
                    {
                        cmd.CommandText = @"SELECT 0 as IsSelected, o.Description as 'City or Township', f.County, o.Code, f.PC_CITY, f.FIPSCO
	                                          FROM zlkROAD_Ownership o 
	                                          INNER JOIN dbo.zlkFW_FIPS f ON f.FIPSCODE=o.Code
	                                          WHERE o.Code>0
	                                          ORDER BY f.County, o.Description";

                        cmd.CommandType = CommandType.Text;
                        _JurisdictionDT.Load(cmd.ExecuteReader());
                    }
                },
                CoreUtils.GlobalUserInfo.ConnectionInfo);

            _JurisdictionDataGridView.DataSource = _JurisdictionDT;

            foreach (DataGridViewColumn col in _JurisdictionDataGridView.Columns)
            {
                if (col.HeaderText.Equals("Code", StringComparison.OrdinalIgnoreCase) ||
                    col.HeaderText.Equals("PC_City", StringComparison.OrdinalIgnoreCase) ||
                    col.HeaderText.Equals("FIPSCO", StringComparison.OrdinalIgnoreCase))
                {
                    col.Visible = false;
                }
                if (col.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = false;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                }
                if (col.HeaderText.Equals("City or Township", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = true;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                }
                if (col.HeaderText.Equals("County", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = true;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            _JurisdictionDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _JurisdictionDataGridView.ReadOnly = false;
            
            PopulateJurisdictionLoadCounties();
        }

        /// <summary>
        /// Adds the four fixed options first, so their values -3 to 0 come ahead of any county;
        /// county rows are loaded only in region frameworks, from counties that have a JURISDICTION
        /// row, shown as '&lt;County&gt; County'.
        /// </summary>
        private void PopulateJurisdictionLoadCounties()
        {
            _JurisdictionComboDT = new DataTable();
            _JurisdictionComboDT.Columns.Add("Display", typeof(string));
            _JurisdictionComboDT.Columns.Add("Value", typeof(int));

            foreach (JurisdictionCombo jurisdictionComboOption in Enum.GetValues(typeof(JurisdictionCombo)))
            {
                var dr = _JurisdictionComboDT.NewRow();
                dr["Value"] = (int)jurisdictionComboOption;
                dr["Display"] = jurisdictionComboOption.GetDescription();
                _JurisdictionComboDT.Rows.Add(dr);
            }

            if (_ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.IsRegion)
            {
                DALBase.ExecuteDbTransaction(
                transaction =>
                {
                    using (var cmd = transaction.CreateCommand())
                    {
                        cmd.CommandText = @"SELECT DISTINCT cast(zlk_FIPSMDOT.County + ' County' as varchar(100)) as 'Display', zlk_FIPSMDOT.FIPSCO as 'Value'
                                             FROM zlk_FIPSMDOT 
                                                INNER JOIN JURISDICTION ON zlk_FIPSMDOT.FIPSCO=JURISDICTION.FIPSCO 
                                             ORDER BY cast(zlk_FIPSMDOT.County + ' County' as varchar(100))";

                        cmd.CommandType = CommandType.Text;
                        _JurisdictionComboDT.Load(cmd.ExecuteReader());
                    }
                },
                CoreUtils.GlobalUserInfo.ConnectionInfo);
            }

            // DisplayMember and ValueMember are set before DataSource so the SelectedIndexChanged
            // raised during binding already sees an int in SelectedValue.
            _JurisdictionComboBox.DisplayMember = "Display";
            _JurisdictionComboBox.ValueMember = "Value";
            _JurisdictionComboBox.DataSource = _JurisdictionComboDT;
            _JurisdictionComboBox.SelectedValue = (int)JurisdictionCombo.AllJurisdictions;
        }

        /// <summary>
        /// Loads legal systems ordered by Code, hides Code, and checks the all box so every system
        /// is exported by default.
        /// </summary>
        private void PopulateLegalSystem()
        {
            _LegalSystemDT = new DataTable();
            _LegalSystemDT.Columns.Add("IsSelected", typeof(bool));
            _LegalSystemDT.Columns.Add("Legal System", typeof(string));
            _LegalSystemDT.Columns.Add("Code", typeof(short));

            DALBase.ExecuteDbTransaction(
                transaction =>
                {
                    using (var cmd = transaction.CreateCommand())
                    {
                        cmd.CommandText = @"SELECT 0 as IsSelected, Description as 'Legal System', Code from zlkROAD_Act51 ORDER BY Code";

                        cmd.CommandType = CommandType.Text;
                        _LegalSystemDT.Load(cmd.ExecuteReader());
                    }
                },
                CoreUtils.GlobalUserInfo.ConnectionInfo);

            _LegalSystemDataGridView.DataSource = _LegalSystemDT;

            foreach (DataGridViewColumn col in _LegalSystemDataGridView.Columns)
            {
                if (col.HeaderText.Equals("Code", StringComparison.OrdinalIgnoreCase))
                {
                    col.Visible = false;
                }
                if (col.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = false;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                }
                if (col.HeaderText.Equals("Legal System", StringComparison.OrdinalIgnoreCase))
                {
                    col.ReadOnly = true;
                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            _LegalSystemDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            _LegalSystemDataGridView.ReadOnly = false;

            _AllLegalSystemsCheckBox.Checked = true;
        }

        /// <summary>
        /// Does nothing once the form is being torn down. Otherwise the changes, _isBizzy included,
        /// are routed to the UI thread because the worker also calls this method.
        /// </summary>
        private void ToggleFormControls(bool enabled)
        {
            if (IsDisposed || Disposing)
                return;

            this.DoOnUIThread(() =>
            {
                Cursor = enabled ? Cursors.Default : Cursors.WaitCursor;
                _PathComboBox.Enabled = enabled;
                _BrowseFolderButton.Enabled = enabled;
                _ExportButton.Enabled = enabled;
                _CancelButton.Enabled = enabled;
                _isBizzy = !enabled;
            },false);
        }

        /// <summary>
        /// The export path is the only condition checked before the worker starts; the selection
        /// checks happen inside CreateExport.
        /// </summary>
        private bool ValidateExportCriteria()
        {
            if (!ValidateExportCriteria_ExportToPath())
                return false;
            return true;
        }

        /// <summary>
        /// Stores the trimmed path in _DBFinalPath, rejects an empty one and offers to create a
        /// missing folder; a refusal or an IO error returns false and leaves the form as it was.
        /// </summary>
        private bool ValidateExportCriteria_ExportToPath()
        {
            _DBFinalPath = _PathComboBox.Text.Trim();
            if (string.IsNullOrEmpty(_DBFinalPath))
            {
                MessageBox.Show(this, "You must enter/select a valid path to export to.", "Export Roadsoft Data", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            try
            {
                if (!Directory.Exists(_DBFinalPath))
                {
                    if (MessageBox.Show(this, "Selected path does not exist.  Create it?", "Export Roadsoft Data", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return false;

                    Directory.CreateDirectory(_DBFinalPath);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compresses the whole staging folder, subfolders included, into '&lt;base name&gt;.rsz'
        /// in the target folder, then deletes the staging folder. Runs on the UI thread from the
        /// completion callback.
        /// </summary>
        private void ZipExport()
        {
            using (new ProgressHelper("Compressing Export..."))
            {
                var fz = new FastZip();
                var zipFilename = Path.Combine(_DBFinalPath, _DBNameMinusExtension + ".rsz");
                fz.CreateZip(zipFilename, _DBStagingPath, true, _DBName);
                if (Directory.Exists(_DBStagingPath))
                {
                    Directory.Delete(_DBStagingPath, true);
                }
            }
        }

        /// <summary>
        /// True when the current view has a map layer for the module's layer type and that layer
        /// returns a first entity; a missing layer counts as no data.
        /// </summary>
        private bool EntityMirrorHasData(RoadsoftModuleType modType, DataCollectModuleConfiguration config)
        {
            var layer = (EntityMirrorMapLayer)_ViewManager.CurrentView.MapLayers[config.LayerType];
            if (layer == null)
                return false;
            return layer.FindFirst() != null;
        }

        /// <summary>
        /// Opens its own connection and, when the module configuration is filtered, builds the
        /// layer's filter temp table for the configured filter ID on it before closing. Returns
        /// true or throws, wrapping the error with the module name.
        /// </summary>
        private bool PopulateEntityMirrorModule<T>(RoadsoftModuleType modType, DataCollectModuleConfiguration config, EntityMirrorMapLayer<T> mapLayer)
            where T :  class, IMirrorableShapeEntity, new()
        {
            try
            {
                using (new ProgressHelper($"Exporting {modType.Name} Data..."))
                {
                    using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                    {
                        conn.Open();

                        if (config.IsFiltered)
                        {
                            _ViewManager.CurrentView.MapLayers[config.LayerType].FilterBuilder.CreateFilterTempTable(conn, config.FilterID);
                        }

                        conn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception($"An exception occurred while populating {modType.Name} Data.", ex);
            }
            return true;
        }

        /// <summary>
        /// Returns the current view layer's map of table names to SELECT statements; CreateExport
        /// then adds the FEA and GEO tables to it.
        /// </summary>
        private Dictionary<string, string> GetEntityMirrorSelects(RoadsoftLayerType layType)
        {
            var emLayer = (EntityMirrorMapLayer)_ViewManager.CurrentView.MapLayers[layType];
            return emLayer.GetEntityMirrorExportSelectStatements();
        }

        /// <summary>
        /// Bridges from the non-generic layer to the generic overload: it finds the three-parameter
        /// method of this name by reflection, closes it over the layer's RoadsoftShapeDBSetType and
        /// invokes it. Returns false when the current view has no layer for the type.
        /// </summary>
        private bool IncludeEntityMirrorModule(RoadsoftModuleType modType, DataCollectModuleConfiguration config)
        {
            var layer = (EntityMirrorMapLayer)_ViewManager.CurrentView.MapLayers[config.LayerType];
            if (layer == null)
                return false;
            return
                (bool)
                    GetType()
                        .GetRuntimeMethods()
                        .First(me => me.Name == "IncludeEntityMirrorModule" && me.GetParameters().Length == 3)
                        .MakeGenericMethod(layer.RoadsoftShapeDBSetType)
                        .Invoke(this, new object[] { modType, config, layer });
        }

        /// <summary>
        /// Builds the list of export tables from the layer's shape set plus one reference select
        /// chosen by its linear reference type, then prepares the module through
        /// PopulateEntityMirrorModule. Layers without geometry return false, and an unknown
        /// reference type throws ArgumentOutOfRangeException.
        /// </summary>
        private bool IncludeEntityMirrorModule<T>(RoadsoftModuleType modType, DataCollectModuleConfiguration config, EntityMirrorMapLayer<T> mapLayer)
            where T : class, IMirrorableShapeEntity, new()
        {
            var ds = mapLayer.RoadsoftShapeDBSet;

            List<string> tableExpList = new List<string>();

            tableExpList = ds.BuildEntityMirrorExportTableList().Values.ToList();

            switch (ds.ShapeLayer.LinearReferenceType)
            {
                case LinearReferenceType.PointSingleLinkReference:
                case LinearReferenceType.PointLRSReference:
                    tableExpList.Add(SharedDAL.OM.Network.PointReference.SelectString);
                    break;
                case LinearReferenceType.LRSPolygonReference:
                    tableExpList.Add(SharedDAL.OM.Network.PolygonReference.SelectString);
                    break;
                case LinearReferenceType.LRSSingleLinkReference:
                    tableExpList.Add(SharedDAL.OM.Network.LineSingleLinkReference.SelectString);
                    break;
                case LinearReferenceType.NoGeometry:
                    return false;
                case LinearReferenceType.Unknown:
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (!PopulateEntityMirrorModule(modType, config, mapLayer))
            {
                // Export was canceled.
                return false;
            }

            return true;
        }

        #endregion
    }
}
