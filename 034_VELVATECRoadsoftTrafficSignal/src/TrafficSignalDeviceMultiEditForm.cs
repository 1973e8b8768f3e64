/*
 * Lets the user set chosen fields on many traffic signal devices at once. On Load it fetches the
 * session's device selection into a DataTable with an added IsSelected column, builds a property
 * grid bound to one blank Signal object and to this form's IntMemoAction, then binds the table to
 * the checkbox grid. The user checks devices, directly or through the right-click menu, and marks
 * fields in the property grid. Update runs Save, which copies the checked IDs into a temp table on
 * one open connection and calls dbo.SIGNAL_MultiEditSignals, giving a value only to the fields
 * whose manually-disabled flag is set, after a confirmation that lists them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.TrafficSignal.OM;
using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.TrafficSignal
{
    public partial class TrafficSignalDeviceMultiEditForm : RSLDCBaseForm
    {
        #region Managers and DAL
        /// <summary>
        /// Spellings compared against an edited string value in
        /// _SignalFieldsSmartPropertyGrid_PropertyChanged.
        /// </summary>
        private List<string> _SignalList = new List<string>() { "NA", "N/A", "NOT APPLICABLE", "NONE" };
        /// <summary>
        /// Supplied to the constructor but assigned only inside the Load handler;
        /// PopulateSignalGrid reads its CurrentTrafficSignalData, so it must be set before that
        /// call.
        /// </summary>
        private TrafficSignalDataManager _TrafficSignalDataManager;
        /// <summary>
        /// Single edit target shared by PopulateSignalGrid, which binds the grid properties to its
        /// members by name, the button handler, which writes descriptions back into it, and Save,
        /// which reads the values it sends from it.
        /// </summary>
        private Signal _Signal;
        /// <summary>
        /// Rows returned by dbo.SelectionMultiEdit_Signal_Devices plus the added IsSelected column;
        /// it is both the checkbox grid's DataSource and the source of IDs in Save.
        /// </summary>
        private DataTable _SelectionSignalDataTable;
        #endregion
        #region Properties
        public MemoActionType IntMemoAction { get; set; }
        public enum MemoActionType { Append, Insert, Replace }
        #endregion
        #region Constructors
        /// <summary>
        /// The designer file wires the button, menu, mouse and grid events; the grid's
        /// InPlaceCtrlVisible and PropertyButtonClicked handlers are attached only on Load and
        /// detached in Dispose.
        /// </summary>
        public TrafficSignalDeviceMultiEditForm(TrafficSignalDataManager TrafficSignalDataManager)
        {
            InitializeComponent();
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _UpdateButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _SignalFieldsSmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _SignalFieldsSmartPropertyGrid.SetTabStopOnUnits();
            _SelectedSignalsDataGridView.SetDataGridViewDefaults();
            // Data work runs on Load rather than in the constructor, so messages and Close act on
            // a form that is being shown, and any failure is shown by DisplayException instead of
            // escaping the constructor.
            Load += (sender, e) =>
            {
                try
                {
                    PopulateSelectionDataTable();
                    _TrafficSignalDataManager = TrafficSignalDataManager;
                    // An empty selection ends the dialog before the grid handlers are attached or
                    // the property grid is built.
                    if (_SelectionSignalDataTable.Rows.Count == 0)
                    {
                        MessageBox.Show(this, "Please add a traffic signal device. No traffic signal devices found.",
                            "Select Signal", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Close();
                        return;
                    }
                    _SignalFieldsSmartPropertyGrid.InPlaceCtrlVisible += _SignalFieldsSmartPropertyGrid_InPlaceCtrlVisible;
                    _SignalFieldsSmartPropertyGrid.PropertyButtonClicked += _SignalFieldsSmartPropertyGrid_PropertyButtonClicked;
                    // The property grid is built before the DataSource is set, so by the time
                    // DataSourceChanged hides columns every control is ready.
                    PopulateSignalGrid();
                    _SelectedSignalsDataGridView.DataSource = _SelectionSignalDataTable;
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
            };
        }
        #endregion
        #region Event handlers
        /// <summary>
        /// Closes with DialogResult.Cancel and saves nothing.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Writes to the DataTable rather than to grid cells, so every row is checked, including
        /// rows scrolled out of view; the bound checkbox column follows the table.
        /// </summary>
        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataRow drow in _SelectionSignalDataTable.Rows)
                {
                    drow["IsSelected"] = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// With FullRowSelect, SelectedRows holds the highlighted rows; the value is written
        /// through the grid cell bound to IsSelected. Example: rows 2 and 5 highlighted gives
        /// IsSelected true for those two only.
        /// </summary>
        private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in _SelectedSignalsDataGridView.SelectedRows)
                {
                    row.Cells["selectedColumn"].Value = true;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Sets the caption "Edit" on every in-place button the grid shows, which are the Signal
        /// Type and Category properties given the "button" feel.
        /// </summary>
        private void _SignalFieldsSmartPropertyGrid_InPlaceCtrlVisible(object sender, InPlaceCtrlVisibleEventArgs e)
        {
            try
            {
                if (e.InPlaceCtrl is PropInPlaceButton)
                {
                    (e.InPlaceCtrl as PropInPlaceButton).ButtonText = "Edit";
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Both Signal Type and Category carry the Tag "SignalType", so either button opens the
        /// same DeviceCategoryListForm on _Signal.
        /// </summary>
        private void _SignalFieldsSmartPropertyGrid_PropertyButtonClicked(object sender, PropertyButtonClickedEventArgs e)
        {
            try
            {
                string strProperty = "";
                if (e.PropertyEnum.Property.Tag != null)
                    strProperty = e.PropertyEnum.Property.Tag.ToString();
                if (strProperty == "SignalType")
                {
                    using (DeviceCategoryListForm optForm = new DeviceCategoryListForm(_Signal))
                    {
                        // The dialog is modal; the steps below run only after it closes.
                        optForm.ShowDialog(this);
                        // After the refresh, both properties have their manually-disabled flag set
                        // and are enabled, which is the flag Save reads to include a field, and
                        // their display strings are copied back into _Signal so Save sends what
                        // the grid shows.
                        _SignalFieldsSmartPropertyGrid.Refresh();
                        PropertyEnumerator objEnum = _SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.SignalType);
                        _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(objEnum, true);
                        _SignalFieldsSmartPropertyGrid.EnableProperty(objEnum, true);
                        objEnum = _SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.SignalType);
                        _Signal.DeviceDescr = objEnum.Property.Value.DisplayString;
                        objEnum = _SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Category);
                        _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(objEnum, true);
                        _SignalFieldsSmartPropertyGrid.EnableProperty(objEnum, true);
                        objEnum = _SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Category);
                        _Signal.CategoryDescr = objEnum.Property.Value.DisplayString;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Reacts to every edited property value; the body acts only on the property IDs named in
        /// its condition.
        /// </summary>
        private void _SignalFieldsSmartPropertyGrid_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                int intProperty = e.PropertyEnum.Property.Id;
                if (intProperty == (int)PropertyIDs.ID && intProperty == (int)PropertyIDs.Category)
                {
                    string strVal = (string)e.PropertyEnum.Property.Value.GetValue();
                    if (_SignalList.Contains(strVal))
                    {
                        strVal = strVal.Trim().ToUpper();
                        // Set the property value
                        e.PropertyEnum.Property.Value.SetValue(strVal);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// When the property with ID PropertyIDs.ID is enabled, its children are made read-only
        /// through DisableSmartPropertyGridChildren.
        /// </summary>
        private void _SignalFieldsSmartPropertyGrid_PropertyEnabled(object sender, PropertyEnabledEventArgs e)
        {
            try
            {
                if (e.PropertyEnum.Property.Id == (int)PropertyIDs.ID)
                {
                    DisableSmartPropertyGridChildren(e.PropertyEnum, _SignalFieldsSmartPropertyGrid);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Fires when the DataTable is bound in Load; with no columns there is nothing to
        /// configure.
        /// </summary>
        private void _SelectedSignalsDataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            if (_SelectedSignalsDataGridView.Columns.Count <= 0) return;
            try
            {
                //Hide most of the columns
                foreach (DataGridViewColumn column in _SelectedSignalsDataGridView.Columns)
                {
                    // Key and code columns are matched by header text, case-insensitively, and
                    // hidden; they stay in the table for Save and PopulateSignalList.
                    if (column.HeaderText.Equals("ID", StringComparison.OrdinalIgnoreCase) ||
                        column.HeaderText.Equals("UID", StringComparison.OrdinalIgnoreCase) ||
                        column.HeaderText.Equals("SideOfStreetCode", StringComparison.OrdinalIgnoreCase) ||
                        column.HeaderText.Equals("LocationID", StringComparison.OrdinalIgnoreCase) ||
                        column.HeaderText.Equals("Device", StringComparison.OrdinalIgnoreCase))
                    {
                        column.DefaultCellStyle.ForeColor = Color.Red;
                        column.Visible = false;
                    }
                    //Allow the user to edit the selected column
                    if (column.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                    {
                        column.ReadOnly = false;
                    }
                    else
                    {
                        column.ReadOnly = true;
                    }
                }
                // The grid as a whole must be editable for the per-column ReadOnly settings above
                // to let the checkbox through.
                _SelectedSignalsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                _SelectedSignalsDataGridView.ReadOnly = false;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Only a right click opens the check menu; Cursor.Position is in screen coordinates, which
        /// is what ContextMenuStrip.Show(Point) expects.
        /// </summary>
        private void _SelectedSignalsDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right)
                    return;
                _CheckContextMenuStrip.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Mirror of Check All: clears IsSelected on every table row, visible or not.
        /// </summary>
        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataRow drow in _SelectionSignalDataTable.Rows)
                {
                    drow["IsSelected"] = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// Mirror of Check Highlighted: unchecks only the highlighted rows.
        /// </summary>
        private void _UnCheckHighlightedSignalsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in _SelectedSignalsDataGridView.SelectedRows)
                {
                    row.Cells["selectedColumn"].Value = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        /// <summary>
        /// An exception from Save keeps the form open with the error shown. Save's early returns
        /// (nothing checked, no field marked, user answers No) are not exceptions, so the form
        /// still closes with OK after them.
        /// </summary>
        private void _UpdateButton_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Builds one Signal per table row from its ID and LocationID; both columns must hold
        /// non-null ints or the cast throws.
        /// </summary>
        private List<Signal> PopulateSignalList()
        {
            List<Signal> returnList = new List<Signal>();
            foreach (DataRow drow in _SelectionSignalDataTable.Rows)
            {
                returnList.Add(new Signal((int)drow["ID"], (int)drow["LocationID"]));
            }
            return returnList;
        }
        /// <summary>
        /// Walks every descendant of catEnum: RestrictedToThisLevelAndUnder stops the enumerator at
        /// the end of that subtree, which RightBound marks, so nothing outside it is touched.
        /// </summary>
        private void DisableSmartPropertyGridChildren(PropertyEnumerator catEnum, VisualHint.SmartPropertyGrid.PropertyGrid grid)
        {
            PropertyEnumerator childEnum = catEnum.Children;
            childEnum.RestrictedToThisLevelAndUnder = true;
            while (childEnum != childEnum.RightBound)
            {
                childEnum.SetPropertyReadOnly();
                childEnum.MoveNext();
            }
        }
        /// <summary>
        /// The stored procedure picks rows by the current session ID, so the list is the selection
        /// made for this session elsewhere in the program.
        /// </summary>
        private void PopulateSelectionDataTable()
        {
            _SelectionSignalDataTable = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                "dbo.SelectionMultiEdit_Signal_Devices",
                "@sessionID", CoreUtils.GlobalUserInfo.SessionID);
            // Added locally and not stored in the database; the checkbox column binds to it
            // through DataPropertyName "IsSelected".
            _SelectionSignalDataTable.Columns.Add("IsSelected", typeof(bool));
            // Every device starts checked, matching the note on the form that all devices are
            // included and the user unchecks what to skip.
            foreach (DataRow drow in _SelectionSignalDataTable.Rows)
            {
                drow["IsSelected"] = true;
            }
            // The key makes ID unique in this table; a result with two rows sharing an ID makes
            // this line throw, and Load reports it.
            _SelectionSignalDataTable.PrimaryKey = new DataColumn[] { _SelectionSignalDataTable.Columns["ID"] };
        }
        /// <summary>
        /// Clears and rebuilds the grid each call. _Signal takes the current signal's ID and
        /// LocationID; the cast needs CurrentTrafficSignalData to be a SignalLocation, otherwise it
        /// throws and Load reports it.
        /// </summary>
        private void PopulateSignalGrid()
        {
            _SignalFieldsSmartPropertyGrid.Clear();
            _Signal = new Signal(_TrafficSignalDataManager.CurrentTrafficSignalData.ID,
                ((SignalLocation)_TrafficSignalDataManager.CurrentTrafficSignalData).LocationID);
            // Editable fields are reset to empty strings, DateTime.MinValue or the lookups'
            // DefaultID entry, so the grid opens blank instead of showing the current signal's
            // values.
            _Signal.DeviceDescr = string.Empty;
            _Signal.CategoryDescr = string.Empty;
            _Signal.DateIntoOpr = DateTime.MinValue;
            _Signal.SideOfStreet = Lookups.DirFacesLookup.GetByID(EnhancedLookupValue.DefaultID);
            _Signal.SignalMeterNo = string.Empty;
            _Signal.ModelNo = string.Empty;
            _Signal.Manufacturer = Lookups.ManufacturerLookup.GetByID(EnhancedLookupValue.DefaultID);
            _Signal.ModelNo = string.Empty;
            _Signal.TrafCtlOrderNo = string.Empty;
            _Signal.SignalMemo = string.Empty;
            PropertyEnumerator signalCat = _SignalFieldsSmartPropertyGrid.AppendRootCategory(0, "Signal Specifications");
            PropertyEnumerator sideASubCategory = _SignalFieldsSmartPropertyGrid.AppendSubCategory(signalCat, 0, "");
            // Each AppendProperty binds a grid row to a _Signal member by name and tags it with a
            // PropertyIDs value; Save and the handlers find rows again through FindProperty with
            // that same value.
            PropertyEnumerator newRoot = _SignalFieldsSmartPropertyGrid.AppendProperty(signalCat, (int)PropertyIDs.SignalType, "Signal Type", _Signal, "DeviceDescr", "Desciption of the asset");
            newRoot.Property.Feel = _SignalFieldsSmartPropertyGrid.GetRegisteredFeel("button");
            newRoot.Property.Tag = "SignalType";
            // Every field is created with the manually-disabled flag set and the property
            // disabled; Save reads only that flag when choosing fields to send.
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(newRoot, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(newRoot, false);
            newRoot = _SignalFieldsSmartPropertyGrid.AppendProperty(signalCat, (int)PropertyIDs.Category, "Category", _Signal, "CategoryDescr", "Category of the asset");
            newRoot.Property.Feel = _SignalFieldsSmartPropertyGrid.GetRegisteredFeel("button");
            newRoot.Property.Tag = "SignalType";
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(newRoot, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(newRoot, false);
            newRoot = _SignalFieldsSmartPropertyGrid.AppendProperty(signalCat, (int)PropertyIDs.DateIntoOpr, "Date Into Operation", _Signal, "DateIntoOpr", "The date the asset was put into operation");
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(newRoot, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(newRoot, false);
            // The side-of-street choices leave out ID 0 and are ordered by ID, while Save maps the
            // chosen text back to an ID by searching the full lookup.
            DirFacesLookupValue[] objArray = Lookups.DirFacesLookup.ToArray().Where(lv => lv.ID != 0).OrderBy(lv => lv.ID).ToArray();
            newRoot = _SignalFieldsSmartPropertyGrid.AppendProperty(signalCat, (int)PropertyIDs.SideOfStreet, "Side Of Street", _Signal, "SideOfStreet",
                "Direction of pole relative to intersection or side of street, if not at an intersection", new PropertyValueDisplayedAsAttribute(false, objArray));
            newRoot.Property.Feel = _SignalFieldsSmartPropertyGrid.GetRegisteredFeel("editlist");
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(newRoot, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(newRoot, false);
            newRoot = _SignalFieldsSmartPropertyGrid.AppendProperty(signalCat, (int)PropertyIDs.SignalMeter, "Signal Meter", _Signal, "SignalMeterNo", "Meter number specific to the asset, if applicable");
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(newRoot, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(newRoot, false);
            newRoot = _SignalFieldsSmartPropertyGrid.AppendProperty(signalCat, (int)PropertyIDs.ModelNo, "Model Number", _Signal, "ModelNo", "Model number of the asset");
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(newRoot, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(newRoot, false);
            newRoot = _SignalFieldsSmartPropertyGrid.AppendProperty(signalCat, (int)PropertyIDs.Manufacturer, "Manufacturer", _Signal, "Manufacturer",
                "The manufacturing company of the asset", new PropertyValueDisplayedAsAttribute(false, Lookups.ManufacturerLookup.ToArray()));
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(newRoot, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(newRoot, false);
            newRoot = _SignalFieldsSmartPropertyGrid.AppendProperty(signalCat, (int)PropertyIDs.TrafCtl, "Traffic Control Order Number", _Signal, "TrafCtlOrderNo", "");
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(newRoot, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(newRoot, false);
            sideASubCategory = _SignalFieldsSmartPropertyGrid.AppendSubCategory(signalCat, 0, "Misc");
            newRoot = _SignalFieldsSmartPropertyGrid.AppendProperty(sideASubCategory, (int)PropertyIDs.SignalMemo, "Signal Memo", _Signal, "SignalMemo",
                "Additional information for the asset");
            newRoot.Property.Feel = _SignalFieldsSmartPropertyGrid.GetRegisteredFeel("multilineedit");
            // The multiline look and feel with HeightMultiplier 3 show the memo three rows tall.
            newRoot.Property.Look = new PropertyMultilineEditLook();
            newRoot.Property.HeightMultiplier = 3;
            _SignalFieldsSmartPropertyGrid.SetManuallyDisabled(newRoot, true);
            _SignalFieldsSmartPropertyGrid.EnableProperty(newRoot, false);
            // The child is bound to this form's IntMemoAction rather than to _Signal; it is an
            // enum, so the choices are Append, Insert and Replace, explained in the comment text.
            sideASubCategory = _SignalFieldsSmartPropertyGrid.AppendProperty(newRoot, 0, "Memo Update Action", this, "IntMemoAction",
                "Append: Memo will be added to the end of the existing memo.\r\n                Insert: Memo will be added to the beginning of the existing memo.\r\n                Replace: Memo will replace the existing memo.");
            // The memo row is expanded so its Memo Update Action child is visible without a click.
            _SignalFieldsSmartPropertyGrid.ExpandProperty(newRoot, true);
            _SignalFieldsSmartPropertyGrid.AdjustLabelColumn();
            _SignalFieldsSmartPropertyGrid.Refresh();
        }
        /// <summary>
        /// Builds the update on one connection because #SelectedSignals is a local temp table,
        /// visible only to that session, which is also the session that runs the stored procedure.
        /// </summary>
        private void Save()
        {
            PropertyEnumerator objEnum;
            SqlParameter spM;
            string strUpdates = "";

            using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();
                //We need to get the included assets in a temp table and then pass them all to the sproc.
                string tempString = "Create Table #SelectedSignals (ID [int]) ";
                // Stays false when no row is checked, which ends Save before any parameter is
                // built.
                var atLeastOneSelected = false;
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = tempString;
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();
                    // One INSERT per checked row, reusing the command with cleared parameters.
                    // Example: rows with IDs 12 (checked), 15 (unchecked) and 18 (checked) run two
                    // INSERTs, for 12 and 18.
                    foreach (DataRow dataRow in _SelectionSignalDataTable.Rows)
                    {
                        if ((bool)dataRow["IsSelected"])
                        {
                            atLeastOneSelected = true;
                            var strVal = (int)dataRow["ID"];
                            cmd.CommandText = "INSERT INTO #SelectedSignals (ID) VALUES (@ID) ";
                            cmd.CommandType = CommandType.Text;
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@ID", strVal);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    if (!atLeastOneSelected)
                    {
                        conn.Close();
                        MessageBox.Show(this, "Please select Signal(s) to Update.", "Select Signal", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // The same command is switched to the stored procedure; clearing drops the @ID
                    // parameter left by the last INSERT.
                    cmd.Parameters.Clear();
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "dbo.SIGNAL_MultiEditSignals";
                    objEnum = _SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.SignalType);
                    // Every field below follows one pattern: the parameter is always added, but it
                    // gets a value, and a line in strUpdates, only when the property's
                    // manually-disabled flag is set.
                    bool blnDisabled = objEnum.Property.GetManuallyDisabledVariable();
                    spM = new SqlParameter("@SignalType", SqlDbType.VarChar, 50);
                    if (blnDisabled)
                    {
                        strUpdates += Environment.NewLine + "SignalType = " + _Signal.DeviceDescr.ToString();
                        spM.Value = _Signal.DeviceDescr;
                    }
                    cmd.Parameters.Add(spM);
                    objEnum = _SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Category);
                    blnDisabled = objEnum.Property.GetManuallyDisabledVariable();
                    spM = new SqlParameter("@Category", SqlDbType.VarChar, 50);
                    if (blnDisabled)
                    {
                        strUpdates += Environment.NewLine + "Category = " + _Signal.CategoryDescr.ToString();
                        spM.Value = _Signal.CategoryDescr;
                    }
                    cmd.Parameters.Add(spM);
                    objEnum = _SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.DateIntoOpr);
                    // The date is read before the flag is checked, so the property value must be a
                    // DateTime even when the field is not sent.
                    DateTime powerDate = (DateTime)objEnum.Property.Value.GetValue();
                    blnDisabled = objEnum.Property.GetManuallyDisabledVariable();
                    spM = new SqlParameter("@DateIntoOpr", SqlDbType.SmallDateTime);
                    if (blnDisabled)
                    {
                        strUpdates += Environment.NewLine + "Date Into Opr = " + powerDate.ToShortDateString();
                        spM.Value = powerDate;
                    }
                    cmd.Parameters.Add(spM);
                    objEnum = _SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.SideOfStreet);
                    // Maps the displayed text back to a lookup ID by exact Description match; with
                    // no match the ID stays 0. Example: a display string equal to the Description
                    // of the entry with ID 3 sends 3.
                    var intSide = 0;
                    for (int intI = 0; intI < Lookups.DirFacesLookup.Count; intI++)
                    {
                        if (Lookups.DirFacesLookup[intI].Description == objEnum.Property.Value.DisplayString)
                        {
                            intSide = Lookups.DirFacesLookup[intI].ID;
                            break;
                        }
                    }
                    blnDisabled = objEnum.Property.GetManuallyDisabledVariable();
                    spM = new SqlParameter("@SideOfStreet", SqlDbType.TinyInt);
                    if (blnDisabled)
                    {
                        strUpdates += Environment.NewLine + "Side Of Street = " + objEnum.Property.Value.DisplayString;
                        spM.Value = intSide;
                    }
                    cmd.Parameters.Add(spM);
                    objEnum = _SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.SignalMeter);
                    blnDisabled = objEnum.Property.GetManuallyDisabledVariable();
                    spM = new SqlParameter("@SignalMeter", SqlDbType.VarChar, 20);
                    if (blnDisabled)
                    {
                        strUpdates += Environment.NewLine + "Signal Meter = " + _Signal.SignalMeterNo.ToString();
                        spM.Value = _Signal.SignalMeterNo;
                    }
                    cmd.Parameters.Add(spM);
                    objEnum = _SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.ModelNo);
                    blnDisabled = objEnum.Property.GetManuallyDisabledVariable();
                    spM = new SqlParameter("@ModelNo", SqlDbType.VarChar, 20);
                    if (blnDisabled)
                    {
                        strUpdates += Environment.NewLine + "Signal Module Number = " + _Signal.ModelNo.ToString();
                        spM.Value = _Signal.ModelNo;
                    }
                    cmd.Parameters.Add(spM);
                    objEnum = _SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.Manufacturer);
                    // Same text-to-ID search as for side of street, over the manufacturer lookup;
                    // 0 when nothing matches.
                    var intManufacturer = 0;
                    for (int intI = 0; intI < Lookups.ManufacturerLookup.Count; intI++)
                    {
                        if (Lookups.ManufacturerLookup[intI].Description == objEnum.Property.Value.DisplayString)
                        {
                            intManufacturer = Lookups.ManufacturerLookup[intI].ID;
                            break;
                        }
                    }
                    blnDisabled = objEnum.Property.GetManuallyDisabledVariable();
                    spM = new SqlParameter("@Manufacturer", SqlDbType.VarChar, 50);
                    if (blnDisabled)
                    {
                        strUpdates += Environment.NewLine + "Manufacturer = " + objEnum.Property.Value.DisplayString;
                        spM.Value = intManufacturer;
                    }
                    cmd.Parameters.Add(spM);
                    objEnum = _SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.TrafCtl);
                    blnDisabled = objEnum.Property.GetManuallyDisabledVariable();
                    spM = new SqlParameter("@TrafCtl", SqlDbType.VarChar, 15);
                    if (blnDisabled)
                    {
                        strUpdates += Environment.NewLine + "Traffic Control Order Number = " + _Signal.TrafCtlOrderNo.ToString();
                        spM.Value = _Signal.TrafCtlOrderNo;
                    }
                    cmd.Parameters.Add(spM);
                    // Process memo after all the props, due to special properties
                    objEnum = _SignalFieldsSmartPropertyGrid.FindProperty((int)PropertyIDs.SignalMemo);
                    blnDisabled = objEnum.Property.GetManuallyDisabledVariable();
                    spM = new SqlParameter("@SignalMemo", SqlDbType.VarChar);
                    if (blnDisabled)
                    {
                        strUpdates += Environment.NewLine + "Signal Memo = " + _Signal.SignalMemo.ToString();
                        spM.Value = _Signal.SignalMemo;
                    }
                    cmd.Parameters.Add(spM);
                    // blnDisabled still holds the memo's flag here, so the memo action is sent
                    // only together with the memo text.
                    if (blnDisabled)
                    {
                        spM = new SqlParameter("@IntMemoAction", SqlDbType.Text);
                        spM.Value = IntMemoAction.ToString();
                        cmd.Parameters.Add(spM);
                    }
                    //Confirm
                    if (strUpdates.Length > 0)
                    {
                        if (MessageBox.Show("Updates:" + strUpdates + Environment.NewLine + Environment.NewLine + "Apply changes to all selected items?",
                            "Apply Updates", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                        {
                            conn.Close();
                            return;
                        }
                    }
                    else
                    {
                        conn.Close();
                        MessageBox.Show(this, "Please choose at least one Signal Field to Update.", "Choose Signal Field", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // Runs the stored procedure against the IDs in #SelectedSignals; the temp
                    // table lasts until the connection closes below.
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
                // The tooltip is shown over the Update button for 2000 milliseconds.
                _Tooltip.Show("Selected signals successfully edited.", _UpdateButton, 2000);
            }
        }
        /// <summary>
        /// Negative IDs given to AppendProperty in PopulateSignalGrid and looked up again with
        /// FindProperty; a renumbered value must change in both places.
        /// </summary>
        private enum PropertyIDs
        {
            UID = -1,
            ID = -2,
            LocationID = -1,
            Device = 0,
            SignalID = -3,
            RoadName = -4,
            MP = -5,
            SideOfStreetCode = -6,
            SignalType = -7,
            Category = -8,
            DateIntoOpr = -9,
            SideOfStreet = -10,
            SignalMeter = -11,
            ModelNo = -12,
            Manufacturer = -13,
            TrafCtl = -14,
            SignalMemo = -15,
        }
        #endregion

        /// <summary>
        /// Detaches the two grid handlers attached in the Load handler before the components are
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_SignalFieldsSmartPropertyGrid != null)
            {
                _SignalFieldsSmartPropertyGrid.InPlaceCtrlVisible -= _SignalFieldsSmartPropertyGrid_InPlaceCtrlVisible;
                _SignalFieldsSmartPropertyGrid.PropertyButtonClicked -= _SignalFieldsSmartPropertyGrid_PropertyButtonClicked;
            }
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }
    }
}
