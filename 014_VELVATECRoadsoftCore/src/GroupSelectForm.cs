/*
 * A dialog that lists assets of one asset type and lets the user tick the ones a work order should
 * apply to. The ticked IDs are then staged in a session temp table on the caller's connection. On
 * Shown it loads rows from one of two stored procedures, adds an IsSelected column ticked by
 * default, and binds the table to the grid. It then renames the headers from the per-type
 * dictionary and locks rows that already have an open work order. Assign checks that at least one
 * row is ticked, asks for confirmation, rebuilds the temp table, inserts each ticked asset and
 * closes with DialogResult.OK. The caller must read the temp table on the same still-open
 * connection.
 */
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.WinForms.Controls;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;
using System.Linq;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace VELVATEC.Roadsoft.Core
{
    public class GroupSelectForm : RSLDCBaseForm
    {
        #region Private Data

        /// <summary>
        /// Connection supplied by the caller. It is used both to load rows and to write the temp
        /// table, and this form does not close or dispose it.
        /// </summary>
        DbConnection connection;
        /// <summary>
        /// Stored-procedure result plus the added IsSelected column. Save reads the ticks from
        /// here, not from the grid cells.
        /// </summary>
        DataTable _SelectionDataTable;
        Guid _SessionID;
        string _AssetType;
        public List<string> selectedIDs;
        /// <summary>
        /// Chooses the row source in Shown: true reads the filter temp table procedure, false reads
        /// the map selection by session ID.
        /// </summary>
        bool _UseTempTable;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel _SupportTableLayoutPanel;
        private System.Windows.Forms.Label _SelectedSignsLabel;
        private System.Windows.Forms.DataGridView _SelectedSignsDataGridView;
        private System.Windows.Forms.DataGridViewCheckBoxColumn selectedColumn;
        private System.Windows.Forms.FlowLayoutPanel _FlowLayoutPanel;
        private System.Windows.Forms.Button _AssignButton;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.ContextMenuStrip _CheckContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _CheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _CheckHighlightedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _UnCheckHighlightedSupportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Label _ContainsWorkOrderLabel;

        /// <summary>
        /// Enables string replacement of DataGridView column headers.
        /// </summary>
        Dictionary<string, Dictionary<string, string>> ColumnDictionary = new Dictionary<string, Dictionary<string, string>>
        {
            {
                "Culvert",
                new Dictionary<string, string>{
                    {"Rating","Culvert Rating"},
                    {"Channel","Channel Rating"},
                    {"WaterAdequacy","Waterway Adequacy"},
                    {"RateDate","Rating Date"},
                    {"PRNo","PR"},
                    {"PRName","Road Name"},
                    {"IntName","Intersection"},
                    {"MP","MP"},
                    {"RefMiles","Ref. Miles"},
                    {"UserCvrtNo","Culvert No."},
                    {"DateBuilt","Date Built"},
                    {"CulvType","Culvert Type"},
                    {"Shape","Shape"},
                    {"EntrStruct","Entrance Structure"},
                    {"ExitStruct","Exit Structure"},
                    {"Waterway","Waterway"},
                    {"AssetID","Culvert ID"},
                    {"SubAssetID","Culvert Sub Asset ID"},
                    {"WOExists","Current Work Order"},
                    {"selectedColumn",""}
                }
            },
            {
                "Guardrail",
                new Dictionary<string, string>{
                    { "RefPRNo","PR" },
                    { "PRName","Road Name" },
                    { "IntName","Intersection" },
                    { "RefEndMP","Referenced MP" },
                    { "UserID","User Guardrail ID" },
                    { "Purpose","Purpose" },
                    { "UserLength","User Length" },
                    { "DateBuilt","Date Built" },
                    { "SideOfSt","Side Of Street" },
                    { "AppEndType","Approach End Type" },
                    { "DepEndType","Departure End Type" },
                    { "sDesc","Description" },
                    { "TopRailHt","Top Rail Height" },
                    { "Clearance","Clearance" },
                    { "PostSpace","Post Spacing" },
                    { "LatOffset","Lateral Offset"},
                    {"Beam","Beam  [Qty, Mtrl, Size, Desc]" },
                    {"Post","Post  [Qty, Mtrl, Size, Desc]" },
                    {"Block","Block  [Qty, Mtrl, Size, Desc]" },
                    { "WOExists","Guardrail Work Order" },
                    { "AssetID","Guardrail ID" },
                    { "SubAssetID","Guardrail Sub Asset ID" },
                    { "selectedColumn",""}
                }
            },
            {
                "Sign",
                new Dictionary<string, string>{
                    {"Overall","Overall"},
                    {"SignCond","Sign Condition"},
                    {"SignPriority","Sign Priority"},
                    {"SuppCond","Support Condition"},
                    {"SuppPriority","Support Priority"},
                    {"Obstruct","Obstruction"},
                    {"ObstrPriority","Obstr. Priority"},
                    {"NightVis","Night Vision"},
                    {"NightPriority","Night Priority"},
                    {"PRNo","PR"},
                    {"PRName","Road Name"},
                    {"IntName","Intersection"},
                    {"ActualMilepoint","Actual MP"},
                    {"RefMiles","Ref. Miles"},
                    {"UserInvNo","Inventory No."},
                    {"MMUTCD/Type","MUTCD/Type"},
                    {"SignDesc","Sign Description"},
                    {"SupportDesc","Support Description"},
                    {"AssetID","Support ID"},
                    {"SubAssetID","Sign ID"},
                    {"MP","MP"},
                    {"WOExists","Current Work Order"},
                    {"Memo","Memo" },
                    {"selectedColumn",""}
                }
            },
            {
                "TrafficSignal",
                new Dictionary<string, string>{
                    {"Overall","Overall"},
                    {"Device","Signal Description"},
                    {"Category","Category Description"},
                    {"SignalMeterNo","Signal Meter#"},
                    {"TrafCtlOrderNo","Traffic Ctl Order#"},
                    {"DateIntoOpr","Date Into Operation"},
                    {"AgencyID","Agency ID"},
                    {"IntMeterNo","Int Meter#"},
                    {"PRNo","PR"},
                    {"PRName","Road Name"},
                    {"IntName","Intersection"},
                    {"MP","MP"},
                    {"RefMiles","Ref. Miles"},
                    {"AssetID","Signal ID"},
                    {"SubAssetID","Sub Asset ID"},
                    {"WOExists","Current Work Order"},
                    { "selectedColumn",""}
                }
            },

        };
        #endregion

        #region Dispose
        /// <param name="sessionID">SessionID to use for the selected signs stored procedure.</param>
        public GroupSelectForm(DbConnection conn, Guid sessionID, string assetType, string text, bool useTempTable = false)
        {
            // Must run first, because the buttons and the grid assigned below are created here.
            InitializeComponent();

            _CancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
            _AssignButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;

            // Shared grid defaults are applied before any data is bound; binding happens later in
            // Shown.
            DALRINOR.WinForms.Controls.Utilities.SetDataGridViewDefaults(_SelectedSignsDataGridView);

            // Replaces the designer's title with the caller's text.
            this.Text = text;
            connection = conn;
            _SessionID = sessionID;
            _AssetType = assetType;
            _UseTempTable = useTempTable;

        }

        protected override void Dispose(bool disposing)
        {
            // Disposes only the designer container, which owns the context menu. The connection is
            // left to the caller.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Events

        /// <summary>
        /// Any failure from Save, such as a SQL or conversion error, is shown to the user. The form
        /// stays open because DialogResult is set only after every insert succeeds.
        /// </summary>
        private void _AssignButton_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }


        /// <summary>
        /// Closing a modal form without setting DialogResult makes ShowDialog return Cancel, so the
        /// caller stages nothing new.
        /// </summary>
        private void _CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs when Shown assigns DataSource. Before header renaming, it hides the ID columns and
        /// makes every column except the checkbox read-only.
        /// </summary>
        private void _SelectedSupportsDataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            try
            {
                // An empty or null source yields no columns, so there is nothing to configure.
                if (_SelectedSignsDataGridView.Columns.Count <= 0)
                {
                    return;
                }

                foreach (DataGridViewColumn col in _SelectedSignsDataGridView.Columns)
                {
                    if (col.Name.Equals("ID", StringComparison.OrdinalIgnoreCase) ||
                        col.Name.Equals("UID", StringComparison.OrdinalIgnoreCase) ||
                        col.Name.Equals("AssetID", StringComparison.OrdinalIgnoreCase) ||
                        col.Name.Equals("SubAssetID", StringComparison.OrdinalIgnoreCase) ||
                        col.Name.Equals("SupportID", StringComparison.OrdinalIgnoreCase) ||
                        col.Name.Equals("CulvertID", StringComparison.OrdinalIgnoreCase) ||
                        col.Name.Equals("SignID", StringComparison.OrdinalIgnoreCase))
                    {
                        col.DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                        // Hidden ID columns stay in the row, so Save can still read AssetID and
                        // SubAssetID from the table.
                        col.Visible = false;
                    }
                    if (col.Name.Equals("selectedColumn", StringComparison.OrdinalIgnoreCase))
                    {
                        col.ReadOnly = false;
                    }
                    else
                    {
                        col.ReadOnly = true;
                    }
                }

                _SelectedSignsDataGridView.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
                // The grid as a whole must be editable, or the per-column ReadOnly flags above
                // could not leave the checkbox column editable.
                _SelectedSignsDataGridView.ReadOnly = false;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Ticks every row except those OpenWorkOrderExists flags. Rows with an open work order
        /// stay unticked, matching MarkCurrentActiveWorkOrders.
        /// </summary>
        private void _CheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Selection is cleared so the highlighted-rows commands start from no highlight
                // after a bulk change.
                _SelectedSignsDataGridView.ClearSelection();
                foreach (DataGridViewRow row in _SelectedSignsDataGridView.Rows)
                {
                    //only change rows without open wo's
                    if (!OpenWorkOrderExists(row))
                    {
                        row.Cells["selectedColumn"].Value = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Acts only on highlighted rows; with full-row selection these are the rows the user
        /// selected.
        /// </summary>
        private void _CheckHighlightedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in _SelectedSignsDataGridView.SelectedRows)
                {
                    //only change rows without open wo's
                    if (!OpenWorkOrderExists(row))
                    {
                        row.Cells["selectedColumn"].Value = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Unticks every row without an open work order. Locked rows are already unticked, so the
        /// skip leaves them unchanged.
        /// </summary>
        private void _UnCheckAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                _SelectedSignsDataGridView.ClearSelection();
                foreach (DataGridViewRow row in _SelectedSignsDataGridView.Rows)
                {
                    //only change rows without open wo's
                    if (!OpenWorkOrderExists(row))
                    {
                        row.Cells["selectedColumn"].Value = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Unticks only the highlighted rows, skipping rows with an open work order the same way
        /// the other menu commands do.
        /// </summary>
        private void _UnCheckHighlightedSignsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in _SelectedSignsDataGridView.SelectedRows)
                {
                    //only change rows without open wo's
                    if (!OpenWorkOrderExists(row))
                    {
                        row.Cells["selectedColumn"].Value = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Only a right click opens the check menu, placed at the screen cursor position; other
        /// buttons fall through.
        /// </summary>
        private void _SelectedSignsDataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right)
                {
                    return;
                }

                _CheckContextMenuStrip.Show(System.Windows.Forms.Cursor.Position);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }

        }

        private void _SelectedSignsDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header clicks report RowIndex -1 and have no data row to inspect.
                if (e.RowIndex < 0)
                {
                    return;
                }

                DataGridViewRow r = _SelectedSignsDataGridView.Rows[e.RowIndex];
                if (OpenWorkOrderExists(r))
                {
                    // Shows the status for the clicked row only. It is cleared again when a row
                    // without an open work order is clicked.
                    _ContainsWorkOrderLabel.Text = "Has open work order";
                }
                else
                {
                    _ContainsWorkOrderLabel.Text = "";
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// The order matters. Loading must precede binding, and binding fires DataSourceChanged and
        /// creates the columns that renaming and marking need. Marking must come after binding
        /// because it reads grid rows.
        /// </summary>
        private void GroupSelectForm_Shown(object sender, EventArgs e)
        {
            try
            {
                if (_UseTempTable)
                {
                    PopulateSelectionDataTableFromFilterTempTable();
                }
                else
                {
                    PopulateSelectionDataTableFromMapSelection();
                }

                _SelectedSignsDataGridView.DataSource = _SelectionDataTable;
                ChangeColumnNamesToDisplayText(_AssetType, ColumnDictionary);
                MarkCurrentActiveWorkOrders();
                // Hooked here rather than in the designer, so the first marking pass happens
                // before any sort. Sorting a bound grid rebuilds its rows, and the per-row colour
                // and lock must be applied again afterwards.
                this._SelectedSignsDataGridView.Sorted += new System.EventHandler(this.SelectedAssetsDataGridView_Sorted);
                // Clears the padding text the designer gives the label until a row is clicked.
                _ContainsWorkOrderLabel.Text = "";
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void SelectedAssetsDataGridView_Sorted(object sender, EventArgs e)
        {
            try
            {
                // Reapplies the yellow highlight, the untick and the read-only lock that a sort
                // would otherwise drop.
                MarkCurrentActiveWorkOrders();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
        #endregion

        #region Private Methods

        private void PopulateSelectionDataTableFromMapSelection()
        {
            // Parameters are laid out as alternating name and value entries.
            var parms = new[]
            {
                "@sessionID", _SessionID.ToSafeString(),
                "@assetType", _AssetType
            };

            _SelectionDataTable = Procs.GetDataTable(connection, "WorkOrderControl_GroupSelectFromMapSelection", parms);

            // A null result skips column setup, and Shown then binds null.
            if (_SelectionDataTable != null)
            {
                _SelectionDataTable.Columns.Add("IsSelected", typeof(Boolean));

                //Check all that don't have a wo on them
                foreach (var row in _SelectionDataTable.Rows)
                {
                    ((DataRow)row)["IsSelected"] = true;
                }

                // An empty map selection informs the user and closes the dialog without staging
                // anything.
                if (_SelectionDataTable.Rows.Count == 0)
                {
                    MessageBox.Show(this, "No Selections Made. Please select Asset(s) on map to apply the work order to.", "Select Assets On Map", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Stages the ticked assets for the caller; it writes nothing to the temp table until both
        /// checks below pass.
        /// </summary>
        private void Save()
        {
            // Counts ticked rows in the table. For example, with 5 rows of which 2 have open work
            // orders (unticked when marked) and the user unticks the other 3, the count is 0 and
            // the user is prompted instead.
            if (_SelectionDataTable.Rows.Cast<DataRow>().Where(row => (bool)row["IsSelected"]).ToList().Count == 0)
            {
                MessageBox.Show(this, "Please select Asset(s) to Add to Work Order.", "Select Asset", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Answering No returns with the form still open and nothing written.
            if (MessageBox.Show("Apply the Work Order to the selected Assets?", "Add Assets?", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // Creates a session-local temp table that is read after this dialog closes, so it must
            // run on the same open connection the caller keeps. Any table left by an earlier
            // Assign in the same session is dropped first so the staged rows start empty.
            var sql = "IF OBJECT_ID('tempdb..#WorkOrderControlSelectedIDs') IS NOT NULL DROP TABLE #WorkOrderControlSelectedIDs; CREATE TABLE #WorkOrderControlSelectedIDs (AssetID [int], SubAssetID [int])";
            // The returned row count is not needed.
            _ = Inline.ExecuteNonQuery(connection, sql);

            // Inserts one row per ticked asset. For AssetID 42 and SubAssetID 7 the statement ends
            // with VALUES(42, 7). A value Convert.ToInt32 cannot convert throws partway through,
            // leaving earlier inserts in place.
            foreach(DataRow row in _SelectionDataTable.Rows)
            {
                if ((bool)row["IsSelected"])
                {
                    sql = "INSERT INTO #WorkOrderControlSelectedIDs (AssetID, SubAssetID) VALUES(" + Convert.ToInt32(row["AssetID"]) + ", " + Convert.ToInt32(row["SubAssetID"]) + ")";
                    _ = Inline.ExecuteNonQuery(connection, sql);
                }
            }

            // OK tells the caller the temp table now holds the chosen assets.
            DialogResult = DialogResult.OK;
            Close();
        }

        private bool OpenWorkOrderExists(DataGridViewRow r)
        {
            // Compares the WOExists text with yes, ignoring case: Yes and YES match, Y does not.
            // The lookup throws if the grid has no column named WOExists.
            return r.Cells["WOExists"].Value.ToSafeString().ToLower().Equals("Yes".ToLower());
        }

        /// <summary>
        /// Changes the column names of the current data table to reconfigure them to their display text
        /// with the asset type given.
        /// </summary>
        /// <param name="assetType">The asset type or dictionary key coresponding to the asset dictionary</param>
        /// <param name="assetDictionary">The dictionary key value pair that coresponds to the properties that will be displayed</param>
        private void ChangeColumnNamesToDisplayText(string assetType, Dictionary<string, Dictionary<string, string>> assetDictionary, bool allowMissingEntries = false)
        {
            // Looks up the header map for this asset type. For example, a Culvert grid shows
            // AssetID as Culvert ID, while a Sign grid shows it as Support ID.
            Dictionary<string, string> ColumnNamesToReplace;
            if (assetDictionary.TryGetValue(assetType, out ColumnNamesToReplace))
            {
                _SelectedSignsDataGridView.ChangeColumnNamesToDisplayText(ColumnNamesToReplace, false);
            }
            else
            {
                // An asset type with no dictionary entry stops the setup in Shown. That handler
                // reports the exception, and the rows are not marked.
                throw new NotImplementedException("The asset type passed in has not been implemented in the group select form. Asset Type: " + assetType);
            }
        }

        /// <summary>
        /// Runs after the first binding and after every sort. It marks each row whose WOExists is
        /// yes so it cannot be assigned.
        /// </summary>
        private void MarkCurrentActiveWorkOrders()
        {
            foreach (DataGridViewRow row in _SelectedSignsDataGridView.Rows)
            {
                if (OpenWorkOrderExists(row))
                {
                    // The checkbox column is bound to IsSelected, so unticking here keeps Save
                    // from including the row.
                    row.Cells["selectedColumn"].Value = false;
                    // The yellow matches the status label's background, so the colour and the
                    // label message read together.
                    row.DefaultCellStyle.BackColor = System.Drawing.Color.Yellow;
                    // A read-only row cannot be ticked by hand. The menu commands also skip these
                    // rows through OpenWorkOrderExists.
                    row.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Fills the table from the filter temp table procedure, passing only the asset type.
        /// Unlike the map path, an empty result leaves the dialog open with an empty grid.
        /// </summary>
        private void PopulateSelectionDataTableFromFilterTempTable()
        {
            var parms = new[]
            {
                "@assetType", _AssetType
            };

            _SelectionDataTable = Procs.GetDataTable(connection, "WorkOrderControl_GroupSelectFromFilterTempTable", parms);
            // Adds the same default-ticked IsSelected column as the map path, for the grid's
            // checkbox to bind to.
            _SelectionDataTable.Columns.Add("IsSelected", typeof(Boolean));

            //Check all that don't have a wo on them
            foreach (var row in _SelectionDataTable.Rows)
            {
                ((DataRow)row)["IsSelected"] = true;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. It binds the frozen checkbox column to IsSelected and hooks the grid,
        /// button, menu and Shown events. The Sorted event is hooked separately in Shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupSelectForm));
            this._SupportTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._SelectedSignsLabel = new System.Windows.Forms.Label();
            this._SelectedSignsDataGridView = new System.Windows.Forms.DataGridView();
            this.selectedColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._FlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this._CancelButton = new System.Windows.Forms.Button();
            this._AssignButton = new System.Windows.Forms.Button();
            this._ContainsWorkOrderLabel = new System.Windows.Forms.Label();
            this._CheckContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._CheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._CheckHighlightedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._UnCheckHighlightedSupportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SupportTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSignsDataGridView)).BeginInit();
            this._FlowLayoutPanel.SuspendLayout();
            this._CheckContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _SupportTableLayoutPanel
            // 
            this._SupportTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._SupportTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._SupportTableLayoutPanel.ColumnCount = 4;
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 350F));
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75.4717F));
            this._SupportTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.5283F));
            this._SupportTableLayoutPanel.Controls.Add(this._SelectedSignsLabel, 0, 0);
            this._SupportTableLayoutPanel.Controls.Add(this._SelectedSignsDataGridView, 0, 1);
            this._SupportTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._SupportTableLayoutPanel.Name = "_SupportTableLayoutPanel";
            this._SupportTableLayoutPanel.RowCount = 2;
            this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SupportTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._SupportTableLayoutPanel.Size = new System.Drawing.Size(1013, 527);
            this._SupportTableLayoutPanel.TabIndex = 28;
            // 
            // _SelectedSignsLabel
            // 
            this._SelectedSignsLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._SelectedSignsLabel.AutoSize = true;
            this._SupportTableLayoutPanel.SetColumnSpan(this._SelectedSignsLabel, 2);
            this._SelectedSignsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedSignsLabel.Location = new System.Drawing.Point(0, 0);
            this._SelectedSignsLabel.Margin = new System.Windows.Forms.Padding(0);
            this._SelectedSignsLabel.Name = "_SelectedSignsLabel";
            this._SelectedSignsLabel.Size = new System.Drawing.Size(98, 13);
            this._SelectedSignsLabel.TabIndex = 33;
            this._SelectedSignsLabel.Text = "Selected Assets";
            this._SelectedSignsLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _SelectedSignsDataGridView
            // 
            this._SelectedSignsDataGridView.AllowUserToAddRows = false;
            this._SelectedSignsDataGridView.AllowUserToDeleteRows = false;
            this._SelectedSignsDataGridView.AllowUserToResizeRows = false;
            this._SelectedSignsDataGridView.ColumnHeadersHeight = 21;
            this._SelectedSignsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.selectedColumn});
            this._SupportTableLayoutPanel.SetColumnSpan(this._SelectedSignsDataGridView, 4);
            this._SelectedSignsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SelectedSignsDataGridView.Location = new System.Drawing.Point(3, 16);
            this._SelectedSignsDataGridView.Name = "_SelectedSignsDataGridView";
            this._SelectedSignsDataGridView.RowHeadersVisible = false;
            this._SelectedSignsDataGridView.RowHeadersWidth = 21;
            this._SelectedSignsDataGridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this._SelectedSignsDataGridView.RowTemplate.Height = 21;
            this._SelectedSignsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._SelectedSignsDataGridView.Size = new System.Drawing.Size(1007, 508);
            this._SelectedSignsDataGridView.TabIndex = 26;
            this._SelectedSignsDataGridView.DataSourceChanged += new System.EventHandler(this._SelectedSupportsDataGridView_DataSourceChanged);
            this._SelectedSignsDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._SelectedSignsDataGridView_CellClick);
            this._SelectedSignsDataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._SelectedSignsDataGridView_MouseClick);
            // 
            // selectedColumn
            // 
            this.selectedColumn.DataPropertyName = "IsSelected";
            this.selectedColumn.FalseValue = "false";
            this.selectedColumn.Frozen = true;
            this.selectedColumn.HeaderText = "";
            this.selectedColumn.Name = "selectedColumn";
            this.selectedColumn.TrueValue = "true";
            this.selectedColumn.Width = 20;
            // 
            // _FlowLayoutPanel
            // 
            this._FlowLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._FlowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._FlowLayoutPanel.Controls.Add(this._CancelButton);
            this._FlowLayoutPanel.Controls.Add(this._AssignButton);
            this._FlowLayoutPanel.Controls.Add(this._ContainsWorkOrderLabel);
            this._FlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this._FlowLayoutPanel.Location = new System.Drawing.Point(600, 527);
            this._FlowLayoutPanel.Name = "_FlowLayoutPanel";
            this._FlowLayoutPanel.Size = new System.Drawing.Size(410, 34);
            this._FlowLayoutPanel.TabIndex = 29;
            this._FlowLayoutPanel.WrapContents = false;
            // 
            // _CancelButton
            // 
            this._CancelButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._CancelButton.Location = new System.Drawing.Point(338, 3);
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
            // _AssignButton
            // 
            this._AssignButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._AssignButton.Location = new System.Drawing.Point(265, 3);
            this._AssignButton.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this._AssignButton.Name = "_AssignButton";
            this._AssignButton.Size = new System.Drawing.Size(71, 26);
            this._AssignButton.TabIndex = 31;
            this._AssignButton.Text = "&Assign";
            this._AssignButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._AssignButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._AssignButton.UseVisualStyleBackColor = true;
            this._AssignButton.Click += new System.EventHandler(this._AssignButton_Click);
            // 
            // _ContainsWorkOrderLabel
            // 
            this._ContainsWorkOrderLabel.AutoSize = true;
            this._ContainsWorkOrderLabel.BackColor = System.Drawing.Color.Yellow;
            this._ContainsWorkOrderLabel.Dock = System.Windows.Forms.DockStyle.Left;
            this._ContainsWorkOrderLabel.Location = new System.Drawing.Point(245, 0);
            this._ContainsWorkOrderLabel.Name = "_ContainsWorkOrderLabel";
            this._ContainsWorkOrderLabel.Size = new System.Drawing.Size(16, 32);
            this._ContainsWorkOrderLabel.TabIndex = 33;
            this._ContainsWorkOrderLabel.Text = "   ";
            this._ContainsWorkOrderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _CheckContextMenuStrip
            // 
            this._CheckContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._CheckAllToolStripMenuItem,
            this._UnCheckAllToolStripMenuItem,
            this.toolStripSeparator1,
            this._CheckHighlightedToolStripMenuItem,
            this._UnCheckHighlightedSupportsToolStripMenuItem});
            this._CheckContextMenuStrip.Name = "_CheckContextMenuStrip";
            this._CheckContextMenuStrip.Size = new System.Drawing.Size(223, 98);
            // 
            // _CheckAllToolStripMenuItem
            // 
            this._CheckAllToolStripMenuItem.Name = "_CheckAllToolStripMenuItem";
            this._CheckAllToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this._CheckAllToolStripMenuItem.Text = "Check All";
            this._CheckAllToolStripMenuItem.Click += new System.EventHandler(this._CheckAllToolStripMenuItem_Click);
            // 
            // _UnCheckAllToolStripMenuItem
            // 
            this._UnCheckAllToolStripMenuItem.Name = "_UnCheckAllToolStripMenuItem";
            this._UnCheckAllToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this._UnCheckAllToolStripMenuItem.Text = "Uncheck All";
            this._UnCheckAllToolStripMenuItem.Click += new System.EventHandler(this._UnCheckAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(219, 6);
            // 
            // _CheckHighlightedToolStripMenuItem
            // 
            this._CheckHighlightedToolStripMenuItem.Name = "_CheckHighlightedToolStripMenuItem";
            this._CheckHighlightedToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this._CheckHighlightedToolStripMenuItem.Text = "Check Highlighted Assets";
            this._CheckHighlightedToolStripMenuItem.Click += new System.EventHandler(this._CheckHighlightedToolStripMenuItem_Click);
            // 
            // _UnCheckHighlightedSupportsToolStripMenuItem
            // 
            this._UnCheckHighlightedSupportsToolStripMenuItem.Name = "_UnCheckHighlightedSupportsToolStripMenuItem";
            this._UnCheckHighlightedSupportsToolStripMenuItem.Size = new System.Drawing.Size(222, 22);
            this._UnCheckHighlightedSupportsToolStripMenuItem.Text = "Uncheck Highlighted Assets";
            this._UnCheckHighlightedSupportsToolStripMenuItem.Click += new System.EventHandler(this._UnCheckHighlightedSignsToolStripMenuItem_Click);
            // 
            // GroupSelectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1013, 562);
            this.Controls.Add(this._FlowLayoutPanel);
            this.Controls.Add(this._SupportTableLayoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GroupSelectForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Assign Signs to Group";
            this.Shown += new System.EventHandler(this.GroupSelectForm_Shown);
            this._SupportTableLayoutPanel.ResumeLayout(false);
            this._SupportTableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._SelectedSignsDataGridView)).EndInit();
            this._FlowLayoutPanel.ResumeLayout(false);
            this._FlowLayoutPanel.PerformLayout();
            this._CheckContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
