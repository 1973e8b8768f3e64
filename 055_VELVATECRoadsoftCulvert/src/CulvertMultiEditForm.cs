/*
 * Lets the user apply one set of culvert field values to many culverts at once. On construction it
 * loads the session's culvert selection into a data table with a checkbox column, binds that table
 * to the grid on the right, and builds a property grid on the left whose properties are bound to a
 * single CulvertDefault object. Save copies the checked IDs into a temporary table on one SQL
 * connection, then sends each flagged field from that object to a stored procedure after the user
 * confirms. After a save, the selection is read again and merged into the same table by its ID
 * key, so the grid shows current values.
 */
#region Imports
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.WinForms.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;
#endregion

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// _CulvertDefault is internal, so other code in the assembly can read or replace the object
    /// whose members the property grid edits.
    /// </summary>
    public class CulvertMultiEditForm : RSLDCBaseForm
    {
        #region Variables/Types/Enums/Constants

        /// <summary>
        /// Ids for the grid's properties, which Save looks up again with FindProperty. They are
        /// negative, so none equals the category id 0 that PopulateCulvertGrid gives its one root
        /// category.
        /// </summary>
        private enum PropertyIDs
        {
            MaterialType = -1,
            MaterialSubType = -2,
            ShapeType = -3,
            InstallDate = -4,
            NumberOfBarrels = -5,
            Owner = -6,
            Custodian = -7,
            InspectionFrequencyYrs = -8,
            NextInspectionYear = -9,
            WaterWay = -10
        }

        /// <summary>
        /// Holds the values the user edits in the property grid. Each property appended in
        /// PopulateCulvertGrid is bound by member name to this object, and Save reads the values it
        /// sends from here.
        /// </summary>
        internal CulvertDefault _CulvertDefault;
        /// <summary>
        /// Rows of the session's selection plus a boolean IsSelected column. It is the grid's data
        /// source, and Save reads IsSelected to choose which IDs to update.
        /// </summary>
        private DataTable _SelectionCulvertDataTable;

        #endregion


        public CulvertMultiEditForm()
        {
            InitializeComponent();

            _UpdateButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            // Applies the shared grid style and tab stops before any property is appended.
            _CulvSmartPropGrid.SetStyle(DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);
            _CulvSmartPropGrid.SetTabStopOnUnits();
            _SelectedCulvertsDataGridView.SetDataGridViewDefaults();

            // The table is filled before it is bound at the end of the constructor, so the
            // DataSourceChanged handler finds its columns.
            PopulateSelectionDataTable();
            // Created before PopulateCulvertGrid because each property there binds to a member of
            // this object.
            _CulvertDefault = new CulvertDefault();
            PopulateCulvertGrid();

            // Assigning the source raises DataSourceChanged, which hides the key columns and
            // leaves only the checkbox column editable.
            _SelectedCulvertsDataGridView.DataSource = _SelectionCulvertDataTable;
        }

        private void _UpdateButton_Click(object sender, EventArgs e)
        {
            // All checks, the confirmation and the database call are in Save. The form stays open
            // afterwards so more edits can follow.
            Save();
        }

        private void _CancelButton_Click(object sender, EventArgs e)
        {
            // Closes without writing anything, so values edited into _CulvertDefault are
            // discarded.
            Close();
        }

        /// <summary>
        /// Runs when the table is bound and returns early while the grid has no columns. It hides
        /// the key columns and makes every column read-only except the checkbox column, whose
        /// DataPropertyName binds it to IsSelected.
        /// </summary>
        private void _SelectedCulvertsDataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            if (_SelectedCulvertsDataGridView.Columns.Count <= 0)
            {
                return;
            }

            try
            {
                foreach (DataGridViewColumn dgColumn in _SelectedCulvertsDataGridView.Columns)
                {
                    // Header text is compared without regard to case, so a column headed "id" or
                    // "Uid" is hidden as well.
                    if ((dgColumn.HeaderText.Equals("ID", StringComparison.OrdinalIgnoreCase)) ||
                        (dgColumn.HeaderText.Equals("UID", StringComparison.OrdinalIgnoreCase)))
                    {
                        dgColumn.DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                        dgColumn.Visible = false;
                    }

                    // The designer-created checkbox column is matched by Name rather than header
                    // text, because its header is empty.
                    if (dgColumn.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                    {
                        dgColumn.ReadOnly = false;
                    }
                    else
                    {
                        dgColumn.ReadOnly = true;
                    }
                }

                _SelectedCulvertsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                // The grid itself must not be read-only, or the one editable checkbox column could
                // not be toggled; the per-column ReadOnly flags set above keep the data columns
                // locked.
                _SelectedCulvertsDataGridView.ReadOnly = false;
            }
            catch (Exception ex)
            {
                // An exception while styling columns is shown to the user rather than escaping the
                // binding step in the constructor.
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Writes straight to the data table rows, and the bound grid shows the change. Every row
        /// is marked, whether or not it is highlighted.
        /// </summary>
        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataRow row in _SelectionCulvertDataTable.Rows)
            {
                row["IsSelected"] = true;
            }
        }

        /// <summary>
        /// Acts only on highlighted grid rows; with FullRowSelect, clicking any cell highlights its
        /// whole row. The checkbox cell is bound to IsSelected, which is what Save reads.
        /// </summary>
        private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in _SelectedCulvertsDataGridView.SelectedRows)
            {
                row.Cells["selectedColumn"].Value = true;
            }
        }

        /// <summary>
        /// Clears IsSelected on every row, so Save reports that nothing is selected until some rows
        /// are checked again.
        /// </summary>
        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataRow row in _SelectionCulvertDataTable.Rows)
            {
                row["IsSelected"] = false;
            }
        }

        /// <summary>
        /// Counterpart of Check Highlighted, clearing the checkbox only on highlighted rows.
        /// </summary>
        private void _UnCheckHighlightedCulvertsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in _SelectedCulvertsDataGridView.SelectedRows)
            {
                row.Cells["selectedColumn"].Value = false;
            }
        }

        /// <summary>
        /// Only a right click opens the check menu, placed at the cursor's screen position; left
        /// clicks keep normal row highlighting.
        /// </summary>
        private void _SelectedCulvertsDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;

            _CheckContextMenuStrip.Show(Cursor.Position);
        }

        /// <summary>
        /// Disables every property under one category. RestrictedToThisLevelAndUnder keeps the
        /// enumerator inside that category's subtree, and the loop ends when it reaches RightBound,
        /// the end of that subtree.
        /// </summary>
        private void DisableSmartPropertyGridChildren(PropertyEnumerator catEnum, VisualHint.SmartPropertyGrid.PropertyGrid grid)
        {
            PropertyEnumerator propEnum = catEnum.Children;
            propEnum.RestrictedToThisLevelAndUnder = true;
            while (propEnum != propEnum.RightBound)
            {
                grid.EnableProperty(propEnum, false);
                propEnum.MoveNext();
            }
        }

        #region PopulateSelectionDataTable

        /// <summary>
        /// Loads the current session's rows through the SelectionMultiEdit_Culvert stored procedure
        /// inside a transaction run by DALBase.
        /// </summary>
        private void PopulateSelectionDataTable()
        {
            _SelectionCulvertDataTable = new DataTable();

            DALBase.ExecuteDbTransaction((DbTransaction transaction) =>
            {
                using (DbCommand cmd = transaction.CreateCommand())
                {
                    cmd.CommandText = "SelectionMultiEdit_Culvert";
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.AddParameterWithValue("@sessionID", CoreUtils.GlobalUserInfo.SessionID);
                    _SelectionCulvertDataTable = new DataTable();
                    _SelectionCulvertDataTable.Load(cmd.ExecuteReader());
                }

                // Added after Load because it is not part of the procedure's result. Save casts
                // this value to bool, so each loaded row is given a value in the loop below,
                // starting every culvert as checked.
                _SelectionCulvertDataTable.Columns.Add("IsSelected", typeof(bool));

                foreach (DataRow row in _SelectionCulvertDataTable.Rows)
                {
                    row["IsSelected"] = true;
                }

                // The ID key lets UpdateDataTable merge refreshed rows onto the existing ones
                // instead of appending them again.
                _SelectionCulvertDataTable.PrimaryKey = new DataColumn[] { _SelectionCulvertDataTable.Columns["ID"] };

            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }
        #endregion

        #region PopulateCulvertGrid
        /// <summary>
        /// Builds one root category holding ten properties, each bound by member name to
        /// _CulvertDefault; Material Subtype, Owner, Custodian and Waterway take their choices from
        /// lookup lists. Each property gets its manually-disabled flag set to true and its editor
        /// disabled, and Save reads that flag back to decide which fields to send.
        /// </summary>
        private void PopulateCulvertGrid()
        {
            _CulvSmartPropGrid.Clear();

            PropertyEnumerator culvertsProperty, propID;

            // Category ids count up from 0. Only one category is appended, so it takes id 0.
            int culvID = 0;

            culvertsProperty = _CulvSmartPropGrid.AppendRootCategory(culvID++, "Material Type");
            propID = _CulvSmartPropGrid.AppendProperty(culvertsProperty, (int)PropertyIDs.MaterialType, "Material Type", _CulvertDefault, "Material", "");
            // Each property repeats this pair: the flag that Save tests with
            // GetManuallyDisabledVariable, then the disabled state of its editor.
            _CulvSmartPropGrid.SetManuallyDisabled(propID, true);
            _CulvSmartPropGrid.EnableProperty(propID, false);
            // The subtype's displayed choices come from MaterialSubtypeLookup, and Save sends the
            // chosen item's ID.
            propID = _CulvSmartPropGrid.AppendProperty(culvertsProperty, (int)PropertyIDs.MaterialSubType, "Material Subtype",
                                            _CulvertDefault, "MaterialSubtype", "",
                                            new PropertyValueDisplayedAsAttribute(false,
                                            Lookups.MaterialSubtypeLookup.ToArray()));
            _CulvSmartPropGrid.SetManuallyDisabled(propID, true);
            _CulvSmartPropGrid.EnableProperty(propID, false);
            propID = _CulvSmartPropGrid.AppendProperty(culvertsProperty, (int)PropertyIDs.ShapeType, "Shape Type",
                                            _CulvertDefault, "Shape", "");
            _CulvSmartPropGrid.SetManuallyDisabled(propID, true);
            _CulvSmartPropGrid.EnableProperty(propID, false);
            propID = _CulvSmartPropGrid.AppendProperty(culvertsProperty, (int)PropertyIDs.InstallDate, "Install Date",
                                            _CulvertDefault, "DateBuilt", "");
            _CulvSmartPropGrid.SetManuallyDisabled(propID, true);
            _CulvSmartPropGrid.EnableProperty(propID, false);
            propID = _CulvSmartPropGrid.AppendProperty(culvertsProperty, (int)PropertyIDs.NumberOfBarrels, "Number of Barrels",
                                            _CulvertDefault, "NumberOfCulverts", "");
            _CulvSmartPropGrid.SetManuallyDisabled(propID, true);
            _CulvSmartPropGrid.EnableProperty(propID, false);
            propID = _CulvSmartPropGrid.AppendProperty(culvertsProperty, (int)PropertyIDs.Owner, "Owner",
                                            _CulvertDefault, "Owner", "",
                                            new PropertyValueDisplayedAsAttribute(false,
                                            Lookups.OwnershipLookup.ToArray()));
            _CulvSmartPropGrid.SetManuallyDisabled(propID, true);
            _CulvSmartPropGrid.EnableProperty(propID, false);
            // Custodian uses the same OwnershipLookup list as Owner.
            propID = _CulvSmartPropGrid.AppendProperty(culvertsProperty, (int)PropertyIDs.Custodian, "Custodian",
                                            _CulvertDefault, "Custodian", "",
                                            new PropertyValueDisplayedAsAttribute(false,
                                            Lookups.OwnershipLookup.ToArray()));
            _CulvSmartPropGrid.SetManuallyDisabled(propID, true);
            _CulvSmartPropGrid.EnableProperty(propID, false);
            propID = _CulvSmartPropGrid.AppendProperty(culvertsProperty, (int)PropertyIDs.InspectionFrequencyYrs,
                                            "Inspection Frequency (yrs)",
                                            _CulvertDefault, "InspectionFrequency", "");
            _CulvSmartPropGrid.SetManuallyDisabled(propID, true);
            _CulvSmartPropGrid.EnableProperty(propID, false);
            propID = _CulvSmartPropGrid.AppendProperty(culvertsProperty, (int)PropertyIDs.NextInspectionYear, "Next Inspection Year",
                                            _CulvertDefault, "NextInspectionYear", "");
            _CulvSmartPropGrid.SetManuallyDisabled(propID, true);
            _CulvSmartPropGrid.EnableProperty(propID, false);
            // Waterway choices come from WaterwayLookup, and Save sends the chosen item's ID as a
            // SmallInt.
            propID = _CulvSmartPropGrid.AppendProperty(culvertsProperty, (int)PropertyIDs.WaterWay, "Waterway",
                                            _CulvertDefault, "Waterway", "",
                                            new PropertyValueDisplayedAsAttribute(false,
                                            Lookups.WaterwayLookup.ToArray()));
            _CulvSmartPropGrid.SetManuallyDisabled(propID, true);
            _CulvSmartPropGrid.EnableProperty(propID, false);
        }
        #endregion

        /// <summary>
        /// Uses one connection throughout because #SelectedCulverts is a local temporary table. It
        /// is visible only on the connection that created it and is dropped when that connection
        /// closes. Steps: create the table, insert each checked ID, stop if none; add one parameter
        /// per field; confirm; execute; refresh the table.
        /// </summary>
        private void Save()
        {
            SqlParameter myParameter;

            string updatesToCulvert = "";

            //create SelectedCulverts Temp Table
            string strSQL = "Create Table #SelectedCulverts (ID [int]) ";
            // The cast requires the session's connection info to be a SqlServerConnectionInfo; any
            // other type throws InvalidCastException here.
            SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString);
            try
            {
                //open connection
                conn.Open();

                // Set once any row is inserted. It decides whether the stored procedure is reached
                // at all.
                bool hasSelectedCulvert = false;
                SqlCommand cmd = conn.CreateCommand();

                try
                {
                    cmd.CommandText = strSQL;
                    cmd.CommandType = CommandType.Text;
                    cmd.ExecuteNonQuery();

                    //put the selected IDs in here.
                    foreach (DataRow row in _SelectionCulvertDataTable.Rows)
                    {
                        //If the IsSelected column is true, then it has been selected. add the id to the temp table.
                        if ((bool)row["IsSelected"])
                        {
                            hasSelectedCulvert = true;
                            // Each row's IsSelected was set in PopulateSelectionDataTable, so the
                            // bool cast above reads a value. ID is cast to int to match the temp
                            // table's column.
                            int ID = (int)row["ID"];
                            // One parameterized insert runs per checked row, reusing the same
                            // command, and Parameters is cleared first so only one @ID is
                            // attached. For example, three checked rows give three inserts.
                            cmd.CommandText = "INSERT INTO #SelectedCulverts (ID) VALUES (@ID) ";
                            cmd.CommandType = CommandType.Text;
                            cmd.Parameters.Clear();
                            cmd.Parameters.Add(new SqlParameter("@ID", SqlDbType.Int) { Value = ID });
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // Cleared so the @ID parameter from the last insert is not sent to the stored
                    // procedure.
                    cmd.Parameters.Clear();

                    // With no row checked the temp table is empty, so the user is told and nothing
                    // is written.
                    if (!(hasSelectedCulvert))
                    {
                        conn.Close();
                        MessageBox.Show(this, "Please select Culverts(s) to Update.", "Select Culvert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // From here the same command calls Culvert_MultiEditCulverts. All ten
                    // parameters are added, but only fields flagged in the grid get a value and a
                    // line in the summary.
                    cmd.CommandType = CommandType.StoredProcedure;

                    //Data Callback IDs: matiral type, material subtype, shape, install date, number of barrels, owner, custodian, inspection frequency (yrs), next inspecton year, and waterway

                    //Material type:
                    cmd.CommandText = "Culvert_MultiEditCulverts";
                    // Each block below follows one pattern. If the property's flag is set, it
                    // appends "Name = value" to the summary and puts the value on the parameter;
                    // otherwise the parameter is added with no value.
                    if (_CulvSmartPropGrid.FindProperty((int)PropertyIDs.MaterialType).Property.GetManuallyDisabledVariable())
                    {
                        updatesToCulvert += Environment.NewLine + "Material Type = " + _CulvertDefault.Material.ToSafeString();
                        myParameter = new SqlParameter("@MatType", SqlDbType.TinyInt);
                        myParameter.Value = _CulvertDefault.Material;
                    }
                    else
                        myParameter = new SqlParameter("@MatType", SqlDbType.TinyInt);
                    cmd.Parameters.Add(myParameter);

                    //Material sub type
                    if (_CulvSmartPropGrid.FindProperty((int)PropertyIDs.MaterialSubType).Property.GetManuallyDisabledVariable())
                    {
                        updatesToCulvert += Environment.NewLine + "Material Subtype = " + _CulvertDefault.MaterialSubtype.ToSafeString();
                        myParameter = new SqlParameter("@MatSubType", SqlDbType.TinyInt);
                        // For lookup-backed fields (subtype, owner, custodian, waterway) the
                        // parameter gets the lookup item's ID, while the summary line uses the
                        // item itself through ToSafeString.
                        myParameter.Value = _CulvertDefault.MaterialSubtype.ID;
                    }
                    else
                        myParameter = new SqlParameter("@MatSubType", SqlDbType.TinyInt);
                    cmd.Parameters.Add(myParameter);

                    //Shape type
                    if (_CulvSmartPropGrid.FindProperty((int)PropertyIDs.ShapeType).Property.GetManuallyDisabledVariable())
                    {
                        updatesToCulvert += Environment.NewLine + "Shapetype = " + _CulvertDefault.Shape.ToSafeString();
                        myParameter = new SqlParameter("@ShapeType", SqlDbType.TinyInt);
                        myParameter.Value = _CulvertDefault.Shape;
                    }
                    else
                        myParameter = new SqlParameter("@ShapeType", SqlDbType.TinyInt);
                    cmd.Parameters.Add(myParameter);

                    //Install date
                    if (_CulvSmartPropGrid.FindProperty((int)PropertyIDs.InstallDate).Property.GetManuallyDisabledVariable())
                    {
                        updatesToCulvert += Environment.NewLine + "DateBuilt = " + _CulvertDefault.DateBuilt.ToSafeString();
                        myParameter = new SqlParameter("@DateBuilt", SqlDbType.SmallDateTime);
                        // SmallDateTime has a narrower range than DateTime and stores time only to
                        // the minute, so the value is held to that type when sent.
                        myParameter.Value = _CulvertDefault.DateBuilt;
                    }
                    else
                        myParameter = new SqlParameter("@DateBuilt", SqlDbType.SmallDateTime);
                    cmd.Parameters.Add(myParameter);

                    //Number of barrels
                    if (_CulvSmartPropGrid.FindProperty((int)PropertyIDs.NumberOfBarrels).Property.GetManuallyDisabledVariable())
                    {
                        updatesToCulvert += Environment.NewLine + "NumCulvs = " + _CulvertDefault.NumberOfCulverts.ToSafeString();
                        myParameter = new SqlParameter("@NumCulvs", SqlDbType.SmallInt);
                        myParameter.Value = _CulvertDefault.NumberOfCulverts;
                    }
                    else
                        myParameter = new SqlParameter("@NumCulvs", SqlDbType.SmallInt);
                    cmd.Parameters.Add(myParameter);

                    //Owner
                    if (_CulvSmartPropGrid.FindProperty((int)PropertyIDs.Owner).Property.GetManuallyDisabledVariable())
                    {
                        updatesToCulvert += Environment.NewLine + "Owner = " + _CulvertDefault.Owner.ToSafeString();
                        myParameter = new SqlParameter("@OwnerCode", SqlDbType.Int);
                        // The owner code is sent as Int. For example, an owner item with ID 12
                        // sends @OwnerCode = 12.
                        myParameter.Value = _CulvertDefault.Owner.ID;
                    }
                    else
                        myParameter = new SqlParameter("@OwnerCode", SqlDbType.Int);
                    cmd.Parameters.Add(myParameter);

                    //Custodian
                    if (_CulvSmartPropGrid.FindProperty((int)PropertyIDs.Custodian).Property.GetManuallyDisabledVariable())
                    {
                        updatesToCulvert += Environment.NewLine + "Custodian = " + _CulvertDefault.Custodian.ToSafeString();
                        myParameter = new SqlParameter("@CustodianCode", SqlDbType.Int);
                        myParameter.Value = _CulvertDefault.Custodian.ID;
                    }
                    else
                        myParameter = new SqlParameter("@CustodianCode", SqlDbType.Int);
                    cmd.Parameters.Add(myParameter);

                    //Inspection Frequency
                    if (_CulvSmartPropGrid.FindProperty((int)PropertyIDs.InspectionFrequencyYrs).Property.GetManuallyDisabledVariable())
                    {
                        updatesToCulvert += Environment.NewLine + "Inspection Frequency = " + _CulvertDefault.InspectionFrequency.ToSafeString();
                        myParameter = new SqlParameter("@InspectionFrequency", SqlDbType.TinyInt);
                        myParameter.Value = _CulvertDefault.InspectionFrequency;
                    }
                    else
                        myParameter = new SqlParameter("@InspectionFrequency", SqlDbType.TinyInt);
                    cmd.Parameters.Add(myParameter);

                    //Next Inspection Year
                    if (_CulvSmartPropGrid.FindProperty((int)PropertyIDs.NextInspectionYear).Property.GetManuallyDisabledVariable())
                    {
                        updatesToCulvert += Environment.NewLine + "NextInspectionYear = " + _CulvertDefault.NextInspectionYear.ToSafeString();
                        myParameter = new SqlParameter("@NextInspectionYear", SqlDbType.SmallInt);
                        myParameter.Value = _CulvertDefault.NextInspectionYear;
                    }
                    else
                        myParameter = new SqlParameter("@NextInspectionYear", SqlDbType.SmallInt);
                    cmd.Parameters.Add(myParameter);

                    //WaterWay
                    if (_CulvSmartPropGrid.FindProperty((int)PropertyIDs.WaterWay).Property.GetManuallyDisabledVariable())
                    {
                        updatesToCulvert += Environment.NewLine + "WaterWay = " + _CulvertDefault.Waterway.ToSafeString();
                        myParameter = new SqlParameter("@WaterWay", SqlDbType.SmallInt);
                        myParameter.Value = _CulvertDefault.Waterway.ID;
                    }
                    else
                        myParameter = new SqlParameter("@WaterWay", SqlDbType.SmallInt);
                    cmd.Parameters.Add(myParameter);


                    //confirm the update before saving the changes.
                    if (updatesToCulvert.Length > 0)
                    {
                        if (MessageBox.Show("Updates:" + updatesToCulvert + Environment.NewLine + Environment.NewLine + "Apply changes to all selected items?", "Apply Updates", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                        {
                            conn.Close();
                            return;
                        }
                    }
                    else
                    {
                        conn.Close();
                        MessageBox.Show(this, "Please choose at least one Culvert Field to Update.", "Choose Culvert Field", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Runs the procedure once for all checked IDs, on the connection that still
                    // holds #SelectedCulverts.
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    // Runs on every exit from the inner block, including the early returns above,
                    // so the command is released each time.
                    if (cmd != null)
                        cmd.Dispose();
                }

                conn.Close();
                // Reached only after the procedure has run; every early return above skips the
                // refresh.
                UpdateDataTable();
            }
            finally
            {
                // Releases the connection even when an exception escapes or an early return
                // occurs; an earlier Close does not stop this Dispose.
                if (conn != null)
                    conn.Dispose();
            }
        }

        /// <summary>
        /// Runs the same selection procedure again and merges the result into the bound table. Both
        /// tables are keyed on ID, so rows with matching IDs are updated in place rather than added
        /// again, and the grid shows the saved values.
        /// </summary>
        private void UpdateDataTable()
        {
            DataTable updateCulvertTable;

            DALBase.ExecuteDbTransaction((DbTransaction transaction) =>
            {
                using (DbCommand cmd = transaction.CreateCommand())
                {
                    cmd.CommandText = "SelectionMultiEdit_Culvert";
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.AddParameterWithValue("@sessionID", CoreUtils.GlobalUserInfo.SessionID);
                    updateCulvertTable = new DataTable();
                    updateCulvertTable.Load(cmd.ExecuteReader());
                }

                updateCulvertTable.PrimaryKey = new DataColumn[] { updateCulvertTable.Columns["ID"] };
                _SelectionCulvertDataTable.Merge(updateCulvertTable);

            }, CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Controls created by InitializeComponent. The components container owns the context menu
        /// strip and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel _CulvertTableLayoutPanel;
        private System.Windows.Forms.Label _SelectedCulvertsLabel;
        private System.Windows.Forms.Label _CulvertFieldsLabel;
        private System.Windows.Forms.DataGridView _SelectedCulvertsDataGridView;
        private VisualHint.SmartPropertyGrid.PropertyGrid _CulvSmartPropGrid;
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectedColumn;
        private System.Windows.Forms.Button _UpdateButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.ContextMenuStrip _CheckContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckHighlightedCulvertsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// Disposes the container's components, here the context menu strip, then lets the base
        /// form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is a three-column, three-row table. The property grid sits at column 0, row 1,
        /// and the culvert grid at column 1, row 1, spanning two columns; labels are on row 0, with
        /// Update and Cancel on row 2. selectedColumn is the culvert grid's only predefined column,
        /// and its DataPropertyName IsSelected ties it to the column PopulateSelectionDataTable
        /// adds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this._CulvertTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._UpdateButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._CulvertFieldsLabel = new System.Windows.Forms.Label();
            this._SelectedCulvertsDataGridView = new System.Windows.Forms.DataGridView();
            this.selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._CulvSmartPropGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            this._SelectedCulvertsLabel = new System.Windows.Forms.Label();
            this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckHighlightedCulvertsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._CulvertTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedCulvertsDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._CulvSmartPropGrid)).BeginInit();
            this._CheckContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _CulvertTableLayoutPanel
            // 
            this._CulvertTableLayoutPanel.ColumnCount = 3;
            this._CulvertTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._CulvertTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this._CulvertTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._CulvertTableLayoutPanel.Controls.Add(this._UpdateButton, 1, 2);
            this._CulvertTableLayoutPanel.Controls.Add(this._CancelButton, 2, 2);
            this._CulvertTableLayoutPanel.Controls.Add(this._CulvertFieldsLabel, 0, 0);
            this._CulvertTableLayoutPanel.Controls.Add(this._SelectedCulvertsDataGridView, 1, 1);
            this._CulvertTableLayoutPanel.Controls.Add(this._CulvSmartPropGrid, 0, 1);
            this._CulvertTableLayoutPanel.Controls.Add(this._SelectedCulvertsLabel, 1, 0);
            this._CulvertTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CulvertTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._CulvertTableLayoutPanel.Name = "_CulvertTableLayoutPanel";
            this._CulvertTableLayoutPanel.RowCount = 3;
            this._CulvertTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._CulvertTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._CulvertTableLayoutPanel.Size = new System.Drawing.Size(1008, 553);
            this._CulvertTableLayoutPanel.TabIndex = 28;
            // 
            // _UpdateButton
            // 
            this._UpdateButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._UpdateButton.AutoSize = true;
            this._UpdateButton.Location = new System.Drawing.Point(863, 524);
            this._UpdateButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._UpdateButton.Name = "_UpdateButton";
            this._UpdateButton.Size = new System.Drawing.Size(71, 26);
            this._UpdateButton.TabIndex = 31;
            this._UpdateButton.Text = "&Update";
            this._UpdateButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._UpdateButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._UpdateButton.UseVisualStyleBackColor = true;
            this._UpdateButton.Click += new System.EventHandler(this._UpdateButton_Click);
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.AutoSize = true;
            this._CancelButton.Location = new System.Drawing.Point(936, 524);
            this._CancelButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(71, 26);
            this._CancelButton.TabIndex = 32;
            this._CancelButton.Text = "&Cancel";
            this._CancelButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._CancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._CancelButton.UseVisualStyleBackColor = true;
            this._CancelButton.Click += new System.EventHandler(this._CancelButton_Click);
            // 
            // _CulvertFieldsLabel
            // 
            this._CulvertFieldsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._CulvertFieldsLabel.AutoSize = true;
            this._CulvertFieldsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._CulvertFieldsLabel.Location = new System.Drawing.Point(0, 0);
            this._CulvertFieldsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._CulvertFieldsLabel.Name = "_CulvertFieldsLabel";
            this._CulvertFieldsLabel.Size = new System.Drawing.Size(84, 13);
            this._CulvertFieldsLabel.TabIndex = 32;
            this._CulvertFieldsLabel.Text = "Culvert Fields";
            this._CulvertFieldsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _SelectedCulvertsDataGridView
            // 
            this._SelectedCulvertsDataGridView.AllowUserToAddRows = false;
            this._SelectedCulvertsDataGridView.AllowUserToDeleteRows = false;
            this._SelectedCulvertsDataGridView.AllowUserToResizeColumns = false;
            this._SelectedCulvertsDataGridView.AllowUserToResizeRows = false;
            this._SelectedCulvertsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._SelectedCulvertsDataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._SelectedCulvertsDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this._SelectedCulvertsDataGridView.ColumnHeadersHeight = 21;
            this._SelectedCulvertsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedColumn});
            this._CulvertTableLayoutPanel.SetColumnSpan(this._SelectedCulvertsDataGridView, 2);
            this._SelectedCulvertsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectedCulvertsDataGridView.Location = new System.Drawing.Point(353, 16);
            this._SelectedCulvertsDataGridView.Name = "_SelectedCulvertsDataGridView";
            this._SelectedCulvertsDataGridView.RowHeadersVisible = false;
            this._SelectedCulvertsDataGridView.RowHeadersWidth = 21;
            this._SelectedCulvertsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._SelectedCulvertsDataGridView.RowTemplate.Height = 21;
            this._SelectedCulvertsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SelectedCulvertsDataGridView.Size = new System.Drawing.Size(652, 502);
            this._SelectedCulvertsDataGridView.TabIndex = 26;
            this._SelectedCulvertsDataGridView.DataSourceChanged += new System.EventHandler(this._SelectedCulvertsDataGridView_DataSourceChanged);
            this._SelectedCulvertsDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._SelectedCulvertsDataGridView_MouseClick);
            // 
            // selectedColumn
            // 
            this.selectedColumn.DataPropertyName = "IsSelected";
            this.selectedColumn.FalseValue = "false";
            this.selectedColumn.Frozen = true;
            this.selectedColumn.HeaderText = "";
            this.selectedColumn.Name = "selectedColumn";
            this.selectedColumn.TrueValue = "true";
            this.selectedColumn.Width = 5;
            // 
            // _CulvSmartPropGrid
            // 
            this._CulvSmartPropGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._CulvSmartPropGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
            this._CulvSmartPropGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._CulvSmartPropGrid.GridColor = System.Drawing.Color.LightSteelBlue;
            this._CulvSmartPropGrid.LabelColumnWidthRatio = 0.33D;
            this._CulvSmartPropGrid.Location = new System.Drawing.Point(3, 16);
            this._CulvSmartPropGrid.Name = "_CulvSmartPropGrid";
            this._CulvSmartPropGrid.NavigationKeyMode = VisualHint.SmartPropertyGrid.PropertyGrid.NavigationKeyModes.TabKey;
            this._CulvSmartPropGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
            this._CulvSmartPropGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
            this._CulvSmartPropGrid.ReadOnlyForeColor = System.Drawing.SystemColors.GradientActiveCaption;
            this._CulvSmartPropGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
            this._CulvSmartPropGrid.Size = new System.Drawing.Size(344, 502);
            this._CulvSmartPropGrid.TabIndex = 34;
            this._CulvSmartPropGrid.Text = "propertyGrid1";
            this._CulvSmartPropGrid.ToolTipMode = VisualHint.SmartPropertyGrid.PropertyGrid.ToolTipModes.ToolTipsOnLabelsAndValues;
            // 
            // _SelectedCulvertsLabel
            // 
            this._SelectedCulvertsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SelectedCulvertsLabel.AutoSize = true;
            this._SelectedCulvertsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedCulvertsLabel.Location = new System.Drawing.Point(350, 0);
            this._SelectedCulvertsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SelectedCulvertsLabel.Name = "_SelectedCulvertsLabel";
            this._SelectedCulvertsLabel.Size = new System.Drawing.Size(107, 13);
            this._SelectedCulvertsLabel.TabIndex = 33;
            this._SelectedCulvertsLabel.Text = "Selected Culverts";
            this._SelectedCulvertsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _CheckContextMenuStrip
            // 
            this._CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UnCheckAllToolStripMenuItem,
            this.toolStripSeparator1,
            this._CheckHighlightedToolStripMenuItem,
            this._UnCheckHighlightedCulvertsToolStripMenuItem});
            this._CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._CheckContextMenuStrip.Size = new System.Drawing.Size(235, 98);
            // 
            // _CheckAllToolStripMenuItem
            // 
            this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
            this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this._CheckAllToolStripMenuItem.Text = "Check All";
            this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
            // 
            // _UnCheckAllToolStripMenuItem
            // 
            this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
            this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this._UnCheckAllToolStripMenuItem.Text = "UnCheck All";
            this._UnCheckAllToolStripMenuItem.Click += new System.EventHandler(this._UnCheckAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(231, 6);
            // 
            // _CheckHighlightedToolStripMenuItem
            // 
            this._CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
            this._CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Culverts";
            this._CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
            // 
            // _UnCheckHighlightedCulvertsToolStripMenuItem
            // 
            this._UnCheckHighlightedCulvertsToolStripMenuItem.Name = "_UnCheckHighlightedCulvertsToolStripMenuItem";
            this._UnCheckHighlightedCulvertsToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this._UnCheckHighlightedCulvertsToolStripMenuItem.Text = "UnCheck Highlighted Culverts";
            this._UnCheckHighlightedCulvertsToolStripMenuItem.Click += new System.EventHandler(this._UnCheckHighlightedCulvertsToolStripMenuItem_Click);
            // 
            // CulvertMultiEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 553);
            this.Controls.Add(this._CulvertTableLayoutPanel);
            this.Icon = VELVATEC.Roadsoft.Shared.Properties.Resources.multi_edit_icon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CulvertMultiEditForm";
            this.Text = "Culvert Multi-edit";
            this._CulvertTableLayoutPanel.ResumeLayout(false);
            this._CulvertTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedCulvertsDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._CulvSmartPropGrid)).EndInit();
            this._CheckContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
