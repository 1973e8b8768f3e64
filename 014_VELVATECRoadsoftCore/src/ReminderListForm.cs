/*
 * Lists reminders in a read-only grid and shows the selected one in a property grid where its
 * raise date and description can be edited, saved, deleted or used to select its assets on the
 * map. When the form is shown, PopulateForm loads and binds the list; each selection change first
 * offers to save pending edits, then points _Reminder at the new row and rebuilds the property
 * grid. An edit turns the Save button red and bold, and that red colour is the unsaved-changes
 * flag that CheckForChanges reads; saving or rebuilding the grid clears it. Hyperlink rows in the
 * property grid are dispatched by their Tag to delete the reminder or to ApplySelection, which
 * depends on the layer details that PopulateSmartPropertyGrid caches from the reminder's first
 * asset.
 */
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.SmartPropertyGrid;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core
{
    public partial class ReminderListForm : RSLDCBaseForm
    {
        /// <summary>
        /// Reminder shown in the property grid; taken from the selected grid row and read by the
        /// save, delete, select and unsaved-changes paths.
        /// </summary>
        Reminder _Reminder;
        /// <summary>
        /// Bound to the grid as its data source and replaced on every PopulateForm call.
        /// </summary>
        SortableBindingList<Reminder> _RequestList;

        /// <summary>
        /// Set to true in Form_Load and cleared in the finally of Form_Shown, so it spans the first
        /// population of the form.
        /// </summary>
        bool _Loading;
        ViewManager _ViewManager;
        String _LayerName;
        /// <summary>
        /// Layer type ID, display name and shape table of the current reminder's first asset,
        /// filled by PopulateSmartPropertyGrid and consumed by ApplySelection.
        /// </summary>
        String _ShapeTable;      
        int _LayerTypeID;

        public ReminderListForm(ViewManager viewManager)
        {
            InitializeComponent();

            _ViewManager = viewManager;

            _CloseButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _SaveButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.disk;
            _AddButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.add;

            DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(_RemindersDataGridView);
            _SmartPropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithComments);


            // With auto-generation off, only the four designer columns appear, each bound through
            // its DataPropertyName.
            _RemindersDataGridView.AutoGenerateColumns = false;
        }

        private void _AddButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The add dialog is modal, and the list is reloaded only when it closes with OK,
                // so a cancelled add leaves the grid untouched.
                using (ReminderAddForm frm = new ReminderAddForm(_ViewManager))
                {
                    if (frm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        PopulateForm();
                    }
                }
            }
            catch (System.Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        void _ChangeRequestsDataGridView_SelectionChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Runs before _Reminder is reassigned, so the save prompt applies to the reminder
                // being left rather than the one being selected.
                CheckForChanges();

                if (_RemindersDataGridView.SelectedRows.Count < 1)
                    return;

                // An empty list leaves _Reminder unchanged, but PopulateSmartPropertyGrid then
                // shows only the "No reminders found" category without touching it.
                if (_RequestList == null) return;
                if (_RequestList.Count > 0)
                {
                    _Reminder = (Reminder)_RemindersDataGridView.SelectedRows[0].DataBoundItem;
                }

                PopulateSmartPropertyGrid(); 
            }
            catch (System.Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        void Form_Load(object sender, System.EventArgs e)
        {
            try
            {
                // The try holds only this flag assignment; loading is done in Form_Shown.
                _Loading = true;

            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }

        }
        void Form_Shown(object sender, System.EventArgs e)
        {
            try
            {               
                // The list is loaded only once the form is visible, and the status label is
                // refreshed after it.
                PopulateForm();

                UpdateActiveLayerStatusLabel();

            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
            finally
            {
                _Loading = false;
            }
        }

        void _SaveButton_Click(object sender, System.EventArgs e)
        {
            // Nothing is selected, so there is nothing to save.
            if (_Reminder == null) return;

            // The red marker is cleared before Save, so CheckForChanges stops prompting for this
            // reminder even if Save throws.
            _SaveButton.ForeColor = SystemColors.ControlText;
            _SaveButton.Font = new Font(_SaveButton.Font, FontStyle.Regular);
            _Reminder.Save();
        }

        private void _SmartPropertyGrid_HyperLinkPropertyClicked(object sender, VisualHint.SmartPropertyGrid.PropertyHyperLinkClickedEventArgs e)
        {
            try
            {
                // The tags "Delete" and "Select" are assigned to the two hyperlink rows in
                // PopulateSmartPropertyGrid; any other tag falls through and does nothing.
                switch (e.PropertyEnum.Property.Tag.ToString())
                {
                    case "Delete":

                        // Answering No returns before anything is deleted.
                        if (MessageBox.Show("Delete reminder from database?", "Delete Reminder", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                            return;

                        _Reminder.Delete();
                        // Reloading rebuilds both the grid and the property panel, so the deleted
                        // reminder disappears from both.
                        PopulateForm();

                        break;
                    case "Select":

                        ApplySelection();
                        break;

                
                }



            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// Any edit in the property grid marks the reminder as unsaved by styling the Save button,
        /// with no separate flag kept.
        /// </summary>
        void _SmartPropertyGrid_PropertyChanged(object sender, VisualHint.SmartPropertyGrid.PropertyChangedEventArgs e)
        {

            _SaveButton.ForeColor = Color.Red;
            _SaveButton.Font = new Font(_SaveButton.Font, FontStyle.Bold);
        }

        void _SmartPropertyGrid_PropertySelected(object sender, VisualHint.SmartPropertyGrid.PropertySelectedEventArgs e)
        {
            // The same call PopulateSmartPropertyGrid makes at its end, repeated for each newly
            // selected property.
            _SmartPropertyGrid.AdjustComments(true);
        }

        void _CloseButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        #region Private Methods

        void ApplySelection()
        {
            DataTable selectedDT;

            //perform a select on the current active layer

            try
            {
                //If the type of the active layer does not match the locates layer, switch layers, after alerting
                //the user
                if (_ViewManager.CurrentView.ActiveLayer.RSLayerType.ID != _LayerTypeID)
                {
                    // If several loaded layers share the target type, the loop keeps overwriting
                    // the match, so the last one in MapLayers becomes active.
                    bool lFound = false;
                    RSMapLayer lLayer = null;

                    //see if the target layer is loaded, or not. if it is, switch the active layer.
                    foreach (RSMapLayer layer in _ViewManager.CurrentView.MapLayers)
                    {
                        if (layer.RSLayerType.ID == _LayerTypeID)
                        {
                            lLayer = layer;
                            lFound = true;
                        }
                    }

                    //If the targer layer is not loaded, tell the user, return.
                    if (!lFound)
                    {
                        // Without a loaded layer of the reminder's type there is no layer to
                        // select shapes on, so the operation stops here.
                        MessageBox.Show("Map layer, " + _LayerName + " is not loaded. Unable to select assets.", "Map Layer Not Loaded", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    else
                    {
                        _ViewManager.CurrentView.ActiveLayer = lLayer;
                    }
                }

                //add ids, from the list of location assets, to the select table
                selectedDT = new DataTable();
                // The primary key on ID makes Rows.Add throw a constraint exception if two
                // reminder assets share an AssetID; the catch below displays it.
                selectedDT.Columns.Add("ID", typeof(int));
                selectedDT.PrimaryKey = new DataColumn[] { selectedDT.Columns["ID"] };
                foreach (ReminderAsset asset in _Reminder.ReminderAssets)
                {
                    selectedDT.Rows.Add(new object[] { asset.AssetID });
                }

                using (LongProcessRunnerForm lprf = new LongProcessRunnerForm(delegate
                {
                    // The temp table, the bulk copy and the join must share this connection and
                    // transaction, because a #-prefixed temp table is visible only to the session
                    // that created it.
                    using (SqlConnection conn = new SqlConnection(((DALRINOR.Entity.Storage.TSQL.SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                    {
                        conn.Open();
                        using (SqlTransaction trans = conn.BeginTransaction())
                        {
                            //create temp table for Location ids. Bulk copy data into temp table. Run query to locate           
                            //corresponding FEAUIDs in _FEA table.
                            String sql =
                            "IF (SELECT OBJECT_ID('tempdb..#sms')) is not null" +
                            " DROP TABLE #sms;" +
                            " Create TABLE #sms (ID int NOT NULL PRIMARY KEY)";

                            // Dropping any existing #sms first lets the CREATE succeed even if the
                            // session already holds a table of that name.
                            DALRINOR.Common.DB.PCL.DALUtils.Inline.ExecuteNonQuery(trans, sql, null);

                            SqlBulkCopy bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, trans);
                            bulkCopy.DestinationTableName = "#sms";

                            // The shape table name is placed in brackets with each closing bracket
                            // doubled, so the name, plus its _FEA suffix, stays a single quoted
                            // identifier in the RSUser schema.
                            sql =
                                "SELECT fea.UID FROM #sms q INNER JOIN RSUser.[" + (_ShapeTable + "_FEA").Replace("]", "]]") + "] fea ON fea.ID = q.ID";

                            //load data into the Selection table
                            bulkCopy.WriteToServer(selectedDT);

                            // Asset IDs are mapped to feature UIDs by the join; Distinct keeps
                            // each UID once even when several asset rows match the same feature.
                            int[] uids = null;
                            //get the feature uids from the query
                            uids = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(trans, sql, 900)
                                .Rows.Cast<DataRow>().Select(row => (int)row["UID"]).Distinct().ToArray();


                            // Selection and zoom run on the now-active layer, which the block
                            // above switched to the reminder's layer type if needed.
                            _ViewManager.CurrentView.ActiveLayer.SelectShapes(uids, true);

                            // ok, let's zoom to selected shapes (more accurately, to the selection extent)
                            _ViewManager.CurrentView.ZoomToSelection();
                        }
                    }
                }, "Applying selection to map..."))
                {
                    // ShowDialog blocks until the runner finishes, so the wait cursor covers the
                    // whole database and map work.
                    Cursor = Cursors.WaitCursor;

                    lprf.ShowDialog(this);
                    Cursor = Cursors.Default;
                }

                //refresh the active layer status label.
                UpdateActiveLayerStatusLabel();

            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }

        }

        //updates _ActiveLayerStatusLabel
        void UpdateActiveLayerStatusLabel()
        {
            // Hidden first, so the label stays hidden unless every check below passes.
            _ActiveLayerStatusLabel.Visible = false;

            if (_ViewManager.CurrentView.ActiveLayer is BuiltinMapLayer)
            {
                // For example, a layer named Roads is checked against the table Roads_FEA.
                String tableName = ((LorlaRel.RENNORIX.DRAROVEL_Layer)_ViewManager.CurrentView.ActiveLayer.DRAROVELLayer).Name + "_FEA";

                if (LayerContainsIDColumn(tableName))
                {
                    DataTable selectedIDs = GetDataTableOfSelectedIDs();
                    // With 4 selected rows the label reads "Active Layer: " plus the layer's
                    // display name, then " ( 4 Selected Asset(s) )".
                    if (selectedIDs != null && selectedIDs.Rows.Count > 0)
                    {
                        _ActiveLayerStatusLabel.Text = "Active Layer: " + _ViewManager.CurrentView.ActiveLayer.DisplayName + " ( " + selectedIDs.Rows.Count.ToString() + " Selected Asset(s) )";
                        _ActiveLayerStatusLabel.Visible = true;
                    }
                }

            }


        }

        #endregion



        #region private methods
        /// <summary>
        /// Prompts to save before the shown reminder is replaced; silent when nothing is selected
        /// or the reminder's ID is below 1.
        /// </summary>
        public void CheckForChanges()
        {
            if (_Reminder == null)
                return;

            if (_Reminder.ID < 1)
                return;

            // Red is the colour set by _SmartPropertyGrid_PropertyChanged and cleared on save or
            // rebuild, so it doubles as the dirty flag.
            if (_SaveButton.ForeColor == Color.Red)
            {
                if (MessageBox.Show(this, "Changes have not been saved. Save changes?", "Unsaved Changes", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Answering No drops nothing explicitly; the red marker is cleared when the
                    // property grid is next rebuilt.
                    _Reminder.Save();
                }
            }
        }


        void PopulateForm()
        {
            try
            {
                _RequestList = Reminder.GetList();
                _RemindersDataGridView.DataSource = _RequestList;

                // Clearing the reminder on an empty list makes Save and CheckForChanges return
                // early instead of acting on a reminder that is no longer listed.
                if (_RequestList.Count == 0)
                    _Reminder = null;

                PopulateSmartPropertyGrid();

            }
            catch (Exception exc)
            {
                CommonUtils.DisplayException(exc, this);
            }
        }

        /// <summary>
        /// Rebuilds the property panel for _Reminder: created-by and created-date are read-only,
        /// the raise date and the multiline description are editable, and hyperlink rows follow for
        /// select and delete.
        /// </summary>
        void PopulateSmartPropertyGrid()
        {
            _SmartPropertyGrid.Clear();

            // An empty list shows only a placeholder category, and none of the reminder's
            // properties are read.
            if (_RequestList.Count == 0)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No reminders found");
                return;
            }

            VisualHint.SmartPropertyGrid.PropertyEnumerator propertyEnum = _SmartPropertyGrid.AppendRootCategory(0, "Reminder Data");
            string label, comments;

            SharedUtils.SmartPropertyGridInformation(out label, out comments, () => _Reminder.CreatedBy);
            // Each AppendProperty binds to the _Reminder instance, so grid edits write straight
            // into that object until Save persists it.
            _SmartPropertyGrid.AppendProperty(propertyEnum, 0, label, _Reminder, comments, "The creator of the reminder.").Property.Value.ReadOnly = true;

            SharedUtils.SmartPropertyGridInformation(out label, out comments, () => _Reminder.CreatedDate);
            _SmartPropertyGrid.AppendProperty(propertyEnum, 0, label, _Reminder, comments, "Date when the reminder was created.").Property.Value.ReadOnly = true;

            SharedUtils.SmartPropertyGridInformation(out label, out comments, () => _Reminder.ScheduledDate);
            _SmartPropertyGrid.AppendProperty(propertyEnum, 0, label, _Reminder, comments, "Date when the reminder is to be raised.");

            SharedUtils.SmartPropertyGridInformation(out label, out comments, () => _Reminder.Description);
            VisualHint.SmartPropertyGrid.PropertyEnumerator rootEnum = _SmartPropertyGrid.AppendProperty(propertyEnum, 0, label, _Reminder, comments, "A description of the reminder.", new Attribute[] { new System.ComponentModel.EditorAttribute(typeof(DALRINOR.SmartPropertyGrid.TextBoxEditor), typeof(System.Drawing.Design.UITypeEditor)) });
            rootEnum.Property.Look = new VisualHint.SmartPropertyGrid.PropertyMultilineEditLook();
            // Makes the description editor ten rows tall for multi-line text.
            rootEnum.Property.HeightMultiplier = 10;


            //get one of the assets:
            if (_Reminder.ReminderAssets.Count > 0)
            {
                // Only the first asset sets the layer; ApplySelection still joins every asset's ID
                // against that layer's table.
                ReminderAsset asset = _Reminder.ReminderAssets[0];

                _LayerTypeID = asset.LayerTypeID;


                DataRow row = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataRow(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT DescriptiveName, ShapeTable FROM dbo.zlkMap_LayerDefaults" +
                                                                                                                        " WHERE ID = @LayerType ", "@LayerType", _LayerTypeID);
                // The query selects exactly two columns, so First is DescriptiveName and Last is
                // ShapeTable.
                _LayerName = row.ItemArray.First().ToString();
                _ShapeTable = row.ItemArray.Last().ToString();

                // With 3 assets the link reads "Select 3 ", then the layer name, then "(s) on
                // map...".
                _SmartPropertyGrid.AppendHyperLinkProperty(_SmartPropertyGrid.LastProperty.Parent, -1, "Select " + _Reminder.ReminderAssets.Count.ToString() + " " + _LayerName + "(s) on map...", "Select the assets on main map.").Property.Tag = "Select";
            }

            _SmartPropertyGrid.AppendHyperLinkProperty(_SmartPropertyGrid.LastProperty.Parent, -1, "Delete Reminder...", "Delete the Reminder from the database.").Property.Tag = "Delete";

            //reset the save button to the no changes state
            _SaveButton.ForeColor = SystemColors.ControlText;
            // Filling the grid is not a user edit, so the unsaved-changes marker is reset after
            // the rebuild.
            _SaveButton.Font = new Font(_SaveButton.Font, FontStyle.Regular);

            // make sure comments are shown since there was a property selected by default
            _SmartPropertyGrid.AdjustComments(true);
        }



        /// <summary>
        /// Asks the stored procedure for the current session's selected IDs on the active layer,
        /// passing parameters as alternating name and value.
        /// </summary>
        private DataTable GetDataTableOfSelectedIDs()
        {
            String layerText = "";
            layerText = _ViewManager.CurrentView.ActiveLayer.RSLayerType.ToString();

            var parms = new System.Collections.Generic.List<object>()
            { "@layerName", layerText,
              "@sessionID", CoreUtils.GlobalUserInfo.SessionID };

            return DALRINOR.Common.DB.PCL.DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.DataInterface_GetSelectedIDs", 900, parms.ToArray());

        }

        /// <summary>
        /// The query returns one row of 1 when the named table has an ID column and no row
        /// otherwise; a null scalar becomes 0 and so false.
        /// </summary>
        private bool LayerContainsIDColumn(string layerName)
        {
            int column_score = 0;
            string sqlUpdate = "SELECT 1 WHERE EXISTS ( SELECT * FROM Information_SCHEMA.columns WHERE Table_name=@tableName" +
                                " AND column_name='" + "ID" + "')";

            object scalar = DALRINOR.Common.DB.PCL.DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlUpdate, "@tableName", layerName);

            column_score = Convert.ToInt32((scalar ?? 0));
            return column_score > 0;
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Releases the components container created by the designer code before the base form
            // disposes itself.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }
}
