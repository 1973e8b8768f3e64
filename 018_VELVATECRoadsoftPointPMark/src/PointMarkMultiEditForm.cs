/*
 * Lets the user apply one set of field values to many point marks at once. The constructor loads
 * the session's point marks into a DataTable with an added IsSelected flag and binds it to the
 * grid on the right. It also builds a property grid on the left whose entries all edit a single
 * shared PointMark instance. When Update is clicked, Save copies the checked IDs into a temporary
 * table on one SQL connection. It then calls the PointMark_MultiEdit procedure on that same
 * connection, giving a value only for each field whose grid flag says it was chosen, and
 * UpdateDataTable reloads the rows and merges them back into the bound table.
 */
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.PointPMark.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Core;
using VisualHint.SmartPropertyGrid;
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared.Forms;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;

namespace VELVATEC.Roadsoft.PointPMark
{
    public partial class PointMarkMultiEditForm : RSLDCBaseForm
    {
        #region field(s)

        /// <summary>
        /// Single instance that every property-grid entry is bound to, so edits in the grid land
        /// here; Save reads its members to fill the stored procedure parameters. It must exist
        /// before PopulatePMarkGrid runs.
        /// </summary>
        internal PointMark _PointMarkDefault;
        /// <summary>
        /// One row per point mark returned by SelectionMultiEdit_PointMark for the current session,
        /// plus the IsSelected column added in PopulateSelectionDataTable. It is the grid's data
        /// source, so checkbox edits and menu actions both change it, and Save reads IsSelected
        /// from it.
        /// </summary>
        private DataTable _SelectionPointMarkDataTable;

        #endregion field(s)

        #region SmartPropertyGrid

        /// <summary>
        /// This contains the PropertyIDs for the PointMarkMultiEdit Form
        /// </summary>
        private enum PropertyIDs
        {
            /// <summary>
            /// Ids passed to AppendProperty when each entry is created and later to FindProperty in
            /// Save and the hyperlink handler, so each entry is found again by the same number. The
            /// root category and the Material hyperlink use 0 instead.
            /// </summary>
            Material = -1,
            LateralOffset = -2,
            LateralOffsetUnit = -3,
            OffsetMeasuredFrom = -4,
            LaneDirection = -5,
            MaterialThickness = -6,
            Color = -7,
            Length = -8,
            LengthUnit = -9,
            Width = -10,
            WidthUnit = -11,
            Recessed = -12,
            BlackContrast = -13,
            ProjectID = -14,
            DateApplied = -15
        }

        #endregion SmartPropertyGrid

        #region constructor(s)

        /// <summary>
        /// Order matters here: the selection table is filled before it becomes the DataSource, and
        /// _PointMarkDefault is created before PopulatePMarkGrid binds entries to its members.
        /// </summary>
        public PointMarkMultiEditForm() : base()
        {
            InitializeComponent();

            _UpdateButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept; 
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;            

            _PMarkSmartPropGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _PMarkSmartPropGrid.SetTabStopOnUnits();
            _SelectedPMarksDataGridView.SetDataGridViewDefaults();

            // Runs the selection query now, but the table is only bound to the grid at the end of
            // the constructor.
            PopulateSelectionDataTable();

            _PointMarkDefault = new PointMark();
            // Color starts at the first entry of ColorLookup; the other members keep whatever the
            // PointMark constructor gives them.
            _PointMarkDefault.Color = VELVATEC.Roadsoft.PointPMark.OM.Lookups.ColorLookup[0];

            PopulatePMarkGrid();

            //HyperLink Properties

            _PMarkSmartPropGrid.HyperLinkPropertyClicked += _SmartPropertyGrid_HyperLinkPropertyClicked;

            // Setting DataSource last raises DataSourceChanged, whose handler hides the ID/UID
            // columns and leaves only the checkbox editable. The designer column selectedColumn
            // has DataPropertyName IsSelected, so it shows the flag column added to the table.
            _SelectedPMarksDataGridView.DataSource = _SelectionPointMarkDataTable;
        }
        #endregion constuctor(s)

        #region event handler(s)

        private void _UpdateButton_Click(object sender, EventArgs e)
        {
            // Save does its own checks and confirmations; the form is not closed afterwards, so
            // several updates can be made before Cancel.
            Save();            
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs whenever the grid gets a new data source and sets up the generated columns; with no
        /// columns there is nothing to configure.
        /// </summary>
        private void _SelectedPMarkDataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            if (_SelectedPMarksDataGridView.Columns.Count > 0)
            {
                try
                {
                    foreach (DataGridViewColumn column in _SelectedPMarksDataGridView.Columns)
                    {
                        // Columns headed ID or UID, in any letter case, are hidden; the red text
                        // only shows if one is made visible again.
                        if (column.HeaderText.Equals("ID", StringComparison.OrdinalIgnoreCase) || column.HeaderText.Equals("UID", StringComparison.OrdinalIgnoreCase))
                        {
                            column.DefaultCellStyle.ForeColor = Color.Red;
                            column.Visible = false;
                        }
                        // Only the checkbox column stays editable and every data column is
                        // read-only, so the user can change which rows are included but no values
                        // in them.
                        if (column.Name.Equals(("selectedColumn"), StringComparison.OrdinalIgnoreCase))
                        {
                            column.ReadOnly = false;
                        }
                        else
                        {
                            column.ReadOnly = true;
                        }
                    }
                    _SelectedPMarksDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                    // Grid-level ReadOnly is cleared so the column-level flags set above decide
                    // what can be edited.
                    _SelectedPMarksDataGridView.ReadOnly = false;
                }
                catch (Exception exception)
                {
                    // Any failure while configuring columns is shown to the user rather than
                    // escaping the event.
                    CommonUtils.DisplayException(exception, this);
                }
            }
        }

        /// <summary>
        /// Writes the flag straight into the table; the bound grid shows the change through data
        /// binding. Every row is checked, including rows scrolled out of view.
        /// </summary>
        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataRow row in _SelectionPointMarkDataTable.Rows)
            {
                row["IsSelected"] = true;
            }
        }

        /// <summary>
        /// Acts on highlighted rows, not checked ones: with FullRowSelect, SelectedRows holds each
        /// highlighted row, and the cell value flows back to IsSelected through the binding.
        /// </summary>
        private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in _SelectedPMarksDataGridView.SelectedRows)
            {
                row.Cells["selectedColumn"].Value = true;
            }
        }

        /// <summary>
        /// Clears the flag on every table row, so Save would then stop at its "select Point Marks"
        /// message unless some rows are checked again.
        /// </summary>
        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataRow row in _SelectionPointMarkDataTable.Rows)
            {
                row["IsSelected"] = false;
            }
        }

        /// <summary>
        /// Unchecks only the highlighted rows, through the bound cell as in the check counterpart.
        /// </summary>
        private void _UnCheckHighlightedPMarksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in _SelectedPMarksDataGridView.SelectedRows)
            {
                row.Cells["selectedColumn"].Value = false;
            }
        }

        /// <summary>
        /// Any right click on the grid opens the check menu at the cursor's screen position.
        /// </summary>
        private void _SelectedPMarksDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                _CheckContextMenuStrip.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Only hyperlinks whose parent entry is Material are handled; the one appended in
        /// PopulatePMarkGrid sits under the Material property.
        /// </summary>
        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // The link under the Material property
                if (e.PropertyEnum.Parent.Property.Id == (int)PropertyIDs.Material)
                {
                    // Opens the lookup editor for the material table modally; after it closes, the
                    // lookup is refreshed and the Material entry's displayed values are reset so
                    // added or renamed materials appear in its list.
                    EnhancedLookupTableEditForm.ShowDialogSingleModule(Lookups.Instance().ModuleType,
                                                 Lookups.MaterialLookup,
                                                 CoreUtils.GlobalUserInfo[RoadsoftModuleType.PointPavementMarking]);
                    Lookups.MaterialLookup.Refresh();
                    _PMarkSmartPropGrid.FindProperty((int)PropertyIDs.Material).Property.Value.ResetDisplayedValues(Lookups.MaterialLookup.ToArray());
                }
            }
            catch (Exception ex)
            {
                // Errors from the editor or the refresh are shown to the user instead of leaving
                // the event.
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion event handler(s)

        #region method(s)

        /// <summary>
        /// Disables every entry below catEnum: RestrictedToThisLevelAndUnder keeps MoveNext inside
        /// that subtree, and the loop ends when the enumerator reaches RightBound, the end of that
        /// range.
        /// </summary>
        private void DisableSmartPropertyGridChildren(PropertyEnumerator catEnum, PropertyGrid grid)
        {
            //disable all property grid children of the material type property
            PropertyEnumerator child = catEnum.Children;
            child.RestrictedToThisLevelAndUnder = true;
            while (child != child.RightBound)
            {
                grid.EnableProperty(child, false);
                child.MoveNext();
            }
        }

        /// <summary>
        /// Fills _SelectionPointMarkDataTable from the SelectionMultiEdit_PointMark procedure for
        /// the current session ID, inside DALBase.ExecuteDbTransaction with the global connection
        /// info.
        /// </summary>
        private void PopulateSelectionDataTable()
        {
            // Gives the field a table before the query runs; the lambda below replaces it with the
            // loaded one.
            _SelectionPointMarkDataTable = new DataTable();

            DALBase.ExecuteDbTransaction(transaction =>
            {
                using (var dbCommand = transaction.CreateCommand())
                {
                    dbCommand.CommandText = "SelectionMultiEdit_PointMark";
                    dbCommand.CommandType = CommandType.StoredProcedure;
                    dbCommand.AddParameterWithValue("@sessionID", CoreUtils.GlobalUserInfo.SessionID);

                    _SelectionPointMarkDataTable = new DataTable();
                    _SelectionPointMarkDataTable.Load(dbCommand.ExecuteReader());
                }
                // IsSelected is not in the query result; it is added after Load and starts as
                // DBNull, so the loop below sets every row to true. Save casts this value straight
                // to bool.
                _SelectionPointMarkDataTable.Columns.Add("IsSelected", typeof(bool));

                //mark everything selected
                foreach (DataRow row in _SelectionPointMarkDataTable.Rows)
                {
                    row["IsSelected"] = true;
                }

                // A primary key on ID is what lets UpdateDataTable's Merge match reloaded rows to
                // these ones; it needs an ID column with unique values in the result.
                _SelectionPointMarkDataTable.PrimaryKey = new DataColumn[] { _SelectionPointMarkDataTable.Columns["ID"] };
            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        /// <summary>
        /// Rebuilds the left grid from scratch: one root category and one entry per editable field,
        /// each bound to a member of _PointMarkDefault. Every entry is created with
        /// SetManuallyDisabled true and EnableProperty false. Save later reads each entry's state
        /// through GetManuallyDisabledVariable and sends a field only where that returns true.
        /// </summary>
        private void PopulatePMarkGrid()
        {
            _PMarkSmartPropGrid.Clear();
            var rc = _PMarkSmartPropGrid;
            var catEnum = rc.AppendRootCategory(0, "Filler");
            PropertyEnumerator pe;

            // Material lists MaterialLookup values; the hyperlink entry appended under it opens
            // the material editor handled in _SmartPropertyGrid_HyperLinkPropertyClicked.
            pe = rc.AppendProperty(catEnum, (int)PropertyIDs.Material, "Material", _PointMarkDefault, "Material", "", new PropertyValueDisplayedAsAttribute(false, Lookups.MaterialLookup.ToArray()));
            rc.SetManuallyDisabled(pe, true);
            rc.EnableProperty(pe, false);
            pe = rc.AppendHyperLinkProperty(pe, 0, "Add/Edit Material...", "Edit existing or create new material.");

            //lateral offset
            Expression<Func<object>> lateralOffset = () => _PointMarkDefault.LateralOffsetString;
            string strLateralOffset, descLatOffset;
            // SmartPropertyGridInformation derives two strings from the lambda. The first is used
            // as the label, and the second fills the slot that holds the member name "Material" in
            // the Material call above. The same pattern repeats for each field below.
            SharedUtils.SmartPropertyGridInformation(out strLateralOffset, out descLatOffset, lateralOffset);
            pe = rc.AppendProperty(catEnum, (int)PropertyIDs.LateralOffset, strLateralOffset, _PointMarkDefault, descLatOffset, "The lateral offset (along with unit of measurement) of the point marking.");
            // Accepts 0 to 9999. The unit is a second value on the same entry, bound to
            // OffsetUnit, and the editunit feel edits number and unit together; this is why Save
            // sends both offset parameters under one flag.
            pe.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 9999);
            pe.Property.AddValue("unit", _PointMarkDefault, "OffsetUnit", null);
            pe.Property.Look = new PropertyUnitLook();
            pe.Property.Feel = rc.GetRegisteredFeel("editunit");
            rc.SetManuallyDisabled(pe, true);
            rc.EnableProperty(pe, false);

            //lateral offset from
            Expression<Func<object>> latOffsetFrom = () => _PointMarkDefault.OffsetSide;
            string strlatOffsetFrom, desclatOffsetFrom;
            SharedUtils.SmartPropertyGridInformation(out strlatOffsetFrom, out desclatOffsetFrom, latOffsetFrom);
            // Offset side is a plain entry with no validator, bound to OffsetSide.
            pe = rc.AppendProperty(catEnum, (int)PropertyIDs.OffsetMeasuredFrom, strlatOffsetFrom, _PointMarkDefault, desclatOffsetFrom, "The location from which the lateral offset was measured.");
            rc.SetManuallyDisabled(pe, true);
            rc.EnableProperty(pe, false);

            //lane direction
            Expression<Func<object>> laneDirection = () => _PointMarkDefault.LaneDirection;
            string strLaneDirection, descLaneDirection;
            SharedUtils.SmartPropertyGridInformation(out strLaneDirection, out descLaneDirection, laneDirection);
            pe = rc.AppendProperty(catEnum, (int)PropertyIDs.LaneDirection, strLaneDirection, _PointMarkDefault, descLaneDirection, "The lane direction of travel where the point marking is located.");
            rc.SetManuallyDisabled(pe, true);
            rc.EnableProperty(pe, false);

            //material thickness
            Expression<Func<object>> materialThickness = () => _PointMarkDefault.MaterialThicknessString;
            string strMatThick, descMatThick;
            SharedUtils.SmartPropertyGridInformation(out strMatThick, out descMatThick, materialThickness);
            pe = rc.AppendProperty(catEnum, (int)PropertyIDs.MaterialThickness, strMatThick, _PointMarkDefault, descMatThick, "The thickness (mils) of the point marking.");
            // Thickness uses the same 0 to 9999 range but has no unit value.
            pe.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 9999);
            rc.SetManuallyDisabled(pe, true);
            rc.EnableProperty(pe, false);

            //Color
            Expression<Func<object>> color = () => _PointMarkDefault.Color;
            string strColor, descColor;
            SharedUtils.SmartPropertyGridInformation(out strColor, out descColor, color);
            // Color offers ColorLookup values as its choices.
            pe = rc.AppendProperty(catEnum, (int)PropertyIDs.Color, strColor, _PointMarkDefault, descColor, "The main color of the point marking.",
                new PropertyValueDisplayedAsAttribute(false, Lookups.ColorLookup.ToArray()));
            rc.SetManuallyDisabled(pe, true);
            rc.EnableProperty(pe, false);

            //Length
            Expression<Func<object>> lengthString = () => _PointMarkDefault.LengthString;
            string strLength, descLength;
            SharedUtils.SmartPropertyGridInformation(out strLength, out descLength, lengthString);
            pe = rc.AppendProperty(catEnum, (int)PropertyIDs.Length, strLength, _PointMarkDefault, descLength, "The length (along with unit of measurement) of the point marking.");
            // Same value-plus-unit layout as the lateral offset, with LengthUnit as the second
            // value.
            pe.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 9999);
            pe.Property.AddValue("unit", _PointMarkDefault, "LengthUnit", null);
            pe.Property.Look = new PropertyUnitLook();
            pe.Property.Feel = rc.GetRegisteredFeel("editunit");
            rc.SetManuallyDisabled(pe, true);
            rc.EnableProperty(pe, false);

            //Width
            Expression<Func<object>> widthString = () => _PointMarkDefault.WidthString;
            string strWidth, descWidth;
            SharedUtils.SmartPropertyGridInformation(out strWidth, out descWidth, widthString);
            pe = rc.AppendProperty(catEnum, (int)PropertyIDs.Width, strWidth, _PointMarkDefault, descWidth, "The Width (along with unit of measurement) of the point marking.");
            // Same value-plus-unit layout again, with WidthUnit as the second value.
            pe.Property.Value.Validator = new PropertyValidatorMinMaxEx(0, 9999);
            pe.Property.AddValue("unit", _PointMarkDefault, "WidthUnit", null);
            pe.Property.Look = new PropertyUnitLook();
            pe.Property.Feel = rc.GetRegisteredFeel("editunit");
            rc.SetManuallyDisabled(pe, true);
            rc.EnableProperty(pe, false);

            //Recessed
            Expression<Func<object>> recessed = () => _PointMarkDefault.Recessed;
            string strRecessed, descRecessed;
            SharedUtils.SmartPropertyGridInformation(out strRecessed, out descRecessed, recessed);
            pe = rc.AppendProperty(catEnum, (int)PropertyIDs.Recessed, strRecessed, _PointMarkDefault, descRecessed, "Is the point marking recessed?");
            // Recessed, like BlackContrast below, is offered as a Yes/No choice.
            pe.Property.Value.ResetDisplayedValues(new String[] { "Yes", "No" });
            rc.SetManuallyDisabled(pe, true);
            rc.EnableProperty(pe, false);

            //Contrast
            Expression<Func<object>> blackContrast = () => _PointMarkDefault.BlackContrast;
            string strBlackContrast, descBlackContrast;
            SharedUtils.SmartPropertyGridInformation(out strBlackContrast, out descBlackContrast, blackContrast);
            pe = rc.AppendProperty(catEnum, (int)PropertyIDs.BlackContrast, strBlackContrast, _PointMarkDefault, descBlackContrast, "Does the point marking contain black contrasting?");
            pe.Property.Value.ResetDisplayedValues(new String[] { "Yes", "No" });
            rc.SetManuallyDisabled(pe, true);
            rc.EnableProperty(pe, false);

            //ProjectID
            Expression<Func<object>> projectID = () => _PointMarkDefault.ProjectID;
            string strProjectID, descProjectID;
            SharedUtils.SmartPropertyGridInformation(out strProjectID, out descProjectID, projectID);
            pe = rc.AppendProperty(catEnum, (int)PropertyIDs.ProjectID, strProjectID, _PointMarkDefault, descProjectID, "A project ID used to link multiple point markings.");
            // ProjectID input is limited to 50 characters.
            pe.Property.Value.Validator = new PropertyValidatorStringLength(50);
            rc.SetManuallyDisabled(pe, true);
            rc.EnableProperty(pe, false);

            //DateApplied
            Expression<Func<object>> dateApplied = () => _PointMarkDefault.DateApplied;
            string strDateApplied, descDateApplied;
            SharedUtils.SmartPropertyGridInformation(out strDateApplied, out descDateApplied, dateApplied);
            pe = rc.AppendProperty(catEnum, (int)PropertyIDs.DateApplied, strDateApplied, _PointMarkDefault, descDateApplied, "The date the point marking was applied.");
            rc.SetManuallyDisabled(pe, true);
            rc.EnableProperty(pe, false);
        }

        private void Save()
        {
            string msgUpdates = "";
            // All commands run on this one connection because #SelectedPMarks is a session
            // temporary table. PointMark_MultiEdit can see it only on the connection that created
            // it, and it goes away when the connection closes.
            using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                conn.Open();
                // temporary table to hold selected point Marks
                string tablesql = "Create Table #SelectedPMarks (ID [int]) ";
                bool SelectedIDExists = false;
                using (SqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = tablesql;
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();

                    // One INSERT per checked row. For example, if rows with IDs 5 and 9 are
                    // checked, two inserts run and #SelectedPMarks holds 5 and 9; the ID column
                    // must hold int values for the cast.
                    foreach (DataRow r in _SelectionPointMarkDataTable.Rows)
                    {
                        if ((bool)r["IsSelected"])
                        {
                            SelectedIDExists = true;
                            int id = (int)r["ID"];
                            cmd.CommandText = "INSERT INTO #SelectedPMarks (ID) VALUES (" + id.ToString() + ") ";
                            cmd.CommandType = CommandType.Text;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // With nothing checked, the procedure is never called and nothing in the
                    // database changes.
                    if (!SelectedIDExists)
                    {
                        conn.Close();
                        MessageBox.Show(this, "Please select Point Marks(s) to Update.", "Select Point Marks", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // The same command object is reused; it had no parameters during the inserts,
                    // so the list built below is the whole parameter set.
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = "PointMark_MultiEdit";

                    //Material
                    bool MaterialPropertyChanged = _PMarkSmartPropGrid.FindProperty((int)PropertyIDs.Material).Property.GetManuallyDisabledVariable();
                    // Every parameter is added whether or not its field was chosen. An unchosen
                    // one keeps no Value, while a chosen one gets the value and adds a line to
                    // msgUpdates.
                    SqlParameter MaterialParameter = new SqlParameter("@Material", SqlDbType.Int);
                    if (MaterialPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Material = " + _PointMarkDefault.Material.ToSafeString();
                        // Material and Color hold lookup objects: their text goes into the summary
                        // and only their ID is sent.
                        MaterialParameter.Value = _PointMarkDefault.Material.ID;
                    }
                    cmd.Parameters.Add(MaterialParameter);

                    //LatOffSet
                    bool LateralOffsetPropertyChanged = _PMarkSmartPropGrid.FindProperty((int)PropertyIDs.LateralOffset).Property.GetManuallyDisabledVariable();
                    SqlParameter LatOffsetParameter = new SqlParameter("@LatOffset", SqlDbType.Int);
                    if (LateralOffsetPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Lateral Offeset = " + _PointMarkDefault.LateralOffsetString.ToSafeString();
                        // The offset and its unit share the LateralOffset flag, since both live on
                        // one grid entry.
                        LatOffsetParameter.Value = _PointMarkDefault.LateralOffset;
                    }
                    cmd.Parameters.Add(LatOffsetParameter);

                    //LatOffsetUnit
                    SqlParameter LatOffsetUnitParameter = new SqlParameter("@LatOffsetUnit", SqlDbType.Int);
                    if (LateralOffsetPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Offset Unit = " + _PointMarkDefault.OffsetUnit.ToSafeString();
                        LatOffsetUnitParameter.Value = _PointMarkDefault.OffsetUnit;
                    }
                    cmd.Parameters.Add(LatOffsetUnitParameter);

                    //OffsetFrom
                    bool LateralOffsetFromPropertyChanged = _PMarkSmartPropGrid.FindProperty((int)PropertyIDs.OffsetMeasuredFrom).Property.GetManuallyDisabledVariable();
                    SqlParameter OffsetFromParameter = new SqlParameter("@OffsetFrom", SqlDbType.Int);
                    if (LateralOffsetFromPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Offset Measured From = " + _PointMarkDefault.OffsetSide.ToSafeString();
                        OffsetFromParameter.Value = _PointMarkDefault.OffsetSide;
                    }
                    cmd.Parameters.Add(OffsetFromParameter);

                    //laneDir
                    bool LaneDirPropertyChanged = _PMarkSmartPropGrid.FindProperty((int)PropertyIDs.LaneDirection).Property.GetManuallyDisabledVariable();
                    SqlParameter LaneDirParameter = new SqlParameter("@LaneDir", SqlDbType.TinyInt);
                    if (LaneDirPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Lane Direction = " + _PointMarkDefault.LaneDirection.ToSafeString();
                        LaneDirParameter.Value = _PointMarkDefault.LaneDirection;
                    }
                    cmd.Parameters.Add(LaneDirParameter);

                    //MatThick
                    bool MaterialThicknessPropertyChanged = _PMarkSmartPropGrid.FindProperty((int)PropertyIDs.MaterialThickness).Property.GetManuallyDisabledVariable();
                    SqlParameter MatThickParameter = new SqlParameter("@MatThick", SqlDbType.SmallInt);
                    if (MaterialThicknessPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Material Thickness = " + _PointMarkDefault.MaterialThickness.ToSafeString();
                        MatThickParameter.Value = _PointMarkDefault.MaterialThickness;
                    }
                    cmd.Parameters.Add(MatThickParameter);

                    //Color
                    bool ColorPropertyChanged = _PMarkSmartPropGrid.FindProperty((int)PropertyIDs.Color).Property.GetManuallyDisabledVariable();
                    SqlParameter ColorThickParameter = new SqlParameter("@Color", SqlDbType.Int);
                    if (ColorPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Color = " + _PointMarkDefault.Color.ToSafeString();
                        ColorThickParameter.Value = _PointMarkDefault.Color.ID;
                    }
                    cmd.Parameters.Add(ColorThickParameter);

                    //Length
                    bool LengthPropertyChanged = _PMarkSmartPropGrid.FindProperty((int)PropertyIDs.Length).Property.GetManuallyDisabledVariable();
                    SqlParameter LengthParameter = new SqlParameter("@Length", SqlDbType.Int);
                    if (LengthPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Length = " + _PointMarkDefault.Length.ToSafeString();
                        LengthParameter.Value = _PointMarkDefault.Length;
                    }
                    cmd.Parameters.Add(LengthParameter);
                    SqlParameter LengthUnitParameter = new SqlParameter("@LengthUnit", SqlDbType.Int);
                    // The length unit follows the Length flag, as the width unit follows the Width
                    // flag.
                    if (LengthPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Length Unit = " + _PointMarkDefault.LengthUnit.ToSafeString();
                        LengthUnitParameter.Value = _PointMarkDefault.LengthUnit;
                    }
                    cmd.Parameters.Add(LengthUnitParameter);

                    //Width
                    bool WidthPropertyChanged = _PMarkSmartPropGrid.FindProperty((int)PropertyIDs.Width).Property.GetManuallyDisabledVariable();
                    SqlParameter WidthParameter = new SqlParameter("@Width", SqlDbType.Int);
                    if (WidthPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Width = " + _PointMarkDefault.Width.ToSafeString();
                        WidthParameter.Value = _PointMarkDefault.Width;
                    }
                    cmd.Parameters.Add(WidthParameter);
                    SqlParameter WidthUnitParameter = new SqlParameter("@WidthUnit", SqlDbType.Int);
                    if (WidthPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Width Unit = " + _PointMarkDefault.WidthUnit.ToSafeString();
                        WidthUnitParameter.Value = _PointMarkDefault.WidthUnit;
                    }
                    cmd.Parameters.Add(WidthUnitParameter);

                    //Recessed
                    bool RecessedPropertyChanged = _PMarkSmartPropGrid.FindProperty((int)PropertyIDs.Recessed).Property.GetManuallyDisabledVariable();
                    SqlParameter RecessedParameter = new SqlParameter("@Recessed", SqlDbType.Bit);
                    if (RecessedPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Recessed = " + _PointMarkDefault.Recessed.ToSafeString();
                        RecessedParameter.Value = _PointMarkDefault.Recessed;
                    }
                    cmd.Parameters.Add(RecessedParameter);

                    //BlackContrast
                    bool BlackContrastPropertyChanged = _PMarkSmartPropGrid.FindProperty((int)PropertyIDs.BlackContrast).Property.GetManuallyDisabledVariable();
                    SqlParameter BlackContrastParameter = new SqlParameter("@BlackContrast", SqlDbType.Bit);
                    if (BlackContrastPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Black Contrast = " + _PointMarkDefault.BlackContrast.ToSafeString();
                        BlackContrastParameter.Value = _PointMarkDefault.BlackContrast;
                    }
                    cmd.Parameters.Add(BlackContrastParameter);

                    //ProjID
                    bool ProjIDPropertyChanged = _PMarkSmartPropGrid.FindProperty((int)PropertyIDs.ProjectID).Property.GetManuallyDisabledVariable();
                    SqlParameter ProjIDParameter = new SqlParameter("@ProjID", SqlDbType.VarChar);
                    if (ProjIDPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Project ID = " + _PointMarkDefault.ProjectID.ToSafeString();
                        ProjIDParameter.Value = _PointMarkDefault.ProjectID;
                    }
                    cmd.Parameters.Add(ProjIDParameter);

                    //DateApplied
                    bool DateAppliedPropertyChanged = _PMarkSmartPropGrid.FindProperty((int)PropertyIDs.DateApplied).Property.GetManuallyDisabledVariable();
                    SqlParameter DateAppliedParameter = new SqlParameter("@DateApplied", SqlDbType.SmallDateTime);
                    if (DateAppliedPropertyChanged)
                    {
                        msgUpdates = msgUpdates + Environment.NewLine + "Date Applied = " + _PointMarkDefault.DateApplied.ToSafeString();
                        DateAppliedParameter.Value = _PointMarkDefault.DateApplied;
                    }
                    cmd.Parameters.Add(DateAppliedParameter);

                    // msgUpdates is non-empty exactly when at least one flag was true, so it
                    // doubles as the "any field chosen" test. For example, if only Color was
                    // chosen, the dialog shows the single line "Color = " plus the color text
                    // before asking to apply.
                    if (msgUpdates.Length > 0)
                    {
                        //give user a chance to abort
                        if (MessageBox.Show("Updates:" + msgUpdates + Environment.NewLine + Environment.NewLine + "Apply changes to all selected items?", "Apply Updates", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                        {
                            conn.Close();
                            return;
                        }

                    }
                    else
                    {
                        conn.Close();
                        MessageBox.Show(this, "Please choose at least one Point Mark Field to Update.", "Choose Point Mark Field", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // Runs the procedure only after the user confirms; up to here only the
                    // temporary table has been written.
                    cmd.ExecuteNonQuery();
                }
                // After closing, UpdateDataTable reloads the rows in its own transaction so the
                // grid shows the new values.
                conn.Close();

                //update the grid we are looking
                UpdateDataTable();
            }
        }

        /// <summary>
        /// Reloads the selection with the same procedure and session ID, then merges it into the
        /// bound table instead of replacing it, so the grid keeps its binding and column setup.
        /// </summary>
        private void UpdateDataTable()
        {
            DataTable _PMarkTable;
            // ReSharper disable once RedundantAssignment
            DALBase.ExecuteDbTransaction(transaction =>
            {
                using (var dbCommand = transaction.CreateCommand())
                {
                    dbCommand.CommandText = "SelectionMultiEdit_PointMark";
                    dbCommand.CommandType = CommandType.StoredProcedure;
                    dbCommand.AddParameterWithValue("@sessionID", CoreUtils.GlobalUserInfo.SessionID);

                    _PMarkTable = new DataTable();
                    _PMarkTable.Load(dbCommand.ExecuteReader());
                }

                // Both tables need ID as primary key for Merge to update matching rows rather than
                // append copies of them.
                _PMarkTable.PrimaryKey = new DataColumn[] { _PMarkTable.Columns["ID"] };
                _SelectionPointMarkDataTable.Merge(_PMarkTable);

            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }
        #endregion method(s)
    }
}
