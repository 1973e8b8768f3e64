/*
 * Lists the stations selected on the map's Traffic Count layer, grouped by road (PR), and lets the
 * user pick one. The layer's selected UIDs are sent as XML to a stored procedure, and the rows it
 * returns build a PR list plus one station list per PR. Choosing a PR row binds that PR's stations
 * to the second grid, and choosing a station makes it the data manager's current station and
 * flashes it on the map. The ViewManager, CurrentView and TrafficCountLayer setters form a chain,
 * each unhooking old events and hooking new ones, so setting ViewManager to null in Dispose
 * unwinds every subscription. When the layer's selection changes, the lists are rebuilt and the
 * earlier PR is reselected if it is still present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

using DALRINOR.Common;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.TrafficCount.OM;
using DALRINOR.WinForms.Controls;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Shared;
using View = VELVATEC.Roadsoft.Core.View;


namespace VELVATEC.Roadsoft.TrafficCount
{
	internal class SelectionInfoForm : RSLDCBaseDockableForm
	{
        #region Private Variables
        private StationDataManager _StationDataManager;
        private ViewManager _ViewManager;
        private View _CurrentView;
        private RSMapLayer _TrafficCountLayer;
        private PRSortableBindingList _PRList;
        /// <summary>
        /// Maps each PR to its stations; the keys are the same instances held in _PRList, and both
        /// are replaced together on every rebuild.
        /// </summary>
        private Dictionary<PR, SortableBindingList<Station>> _StationsOnPRs;
        private PR _CurrentPR;
        /// <summary>
        /// True while the form is docked in an auto-hide state; SelectPRinGrid reads it to avoid
        /// scrolling a grid that is not on screen.
        /// </summary>
        private bool _FormHidden;
        #endregion

        #region Public Methods
        /// <summary>
        /// Assigning through the ViewManager property cascades into CurrentView and
        /// TrafficCountLayer, so construction throws if the current view lacks the Traffic Count
        /// layer.
        /// </summary>
        public SelectionInfoForm(StationDataManager dataManager, ViewManager viewManager)
        {
            InitializeComponent();

            _PRsDataGridView.SetDataGridViewDefaults();
            _StationsOnPRDataGridView.SetDataGridViewDefaults();

            // Only the designer columns are shown, each bound to a property through its
            // DataPropertyName.
            _PRsDataGridView.AutoGenerateColumns = false;
            _StationsOnPRDataGridView.AutoGenerateColumns = false;

            _StationDataManager = dataManager;
            this.ViewManager = viewManager;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Clearing the view also clears the layer, which removes the layer's event handlers.
        /// </summary>
        private void _CurrentView_Disposed(object sender, EventArgs e)
        {
            this.CurrentView = null;
        }

        private void SelectionInfoForm_Resize(object sender, EventArgs e)
        {
            try
            {
                // Any of the four auto-hide dock states counts as hidden; every other state counts
                // as visible.
                if ((this.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockTopAutoHide || this.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockLeftAutoHide
                    || this.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockBottomAutoHide || this.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide))
                {
                    _FormHidden = true;
                }
                else
                {
                    _FormHidden = false;
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void SelectionInfoForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // The first population happens here and reads SelectedUIDs, so a Traffic Count
                // layer must already be set.
                this.PopulatePRandStationLists();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SelectedPRGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // SelectionChanged also fires while the grid is being unbound or rebound, so these
                // guards skip those transient states.
                if (_PRsDataGridView.DataSource == null)
                {
                    return;
                }

                if (_PRsDataGridView.SelectedRows.Count < 1)
                {
                    return;
                }

                DataGridViewRow selectedRow = _PRsDataGridView.SelectedRows[0];
                this.SelectedPR = (PR)selectedRow.DataBoundItem;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// A repeat click on the already selected row raises no SelectionChanged, so clicks flash
        /// the station on their own.
        /// </summary>
        private void _StationsOnPRDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                this.FlashSelectedStation();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _StationsOnPRDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                this.SetSelectedStation();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _TrafficCountLayer_Disposed(object sender, EventArgs e)
        {
            this.TrafficCountLayer = null;
        }

        private void _TrafficCountLayer_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                //Save the current PR; set to null
                PR oldPR = _StationDataManager.CurrentStation != null ? new PR((int)_StationDataManager.CurrentStation.PR, _StationDataManager.CurrentStation.PR.Name) : null;
                // Clearing first resets the label and unbinds the station grid, so nothing stays
                // bound to a list from the dictionary about to be replaced.
                SelectedPR = null;

                //Populate list box and dg view with new list
                this.PopulatePRandStationLists();

                //Select the old PR in the dg view if it's still there.
                if (oldPR != null && _PRList.Contains((int)oldPR))
                {
                    // The old PR is matched by number, because oldPR is a new object built from
                    // the current station rather than an entry in the rebuilt list.
                    SelectPRinGrid(oldPR);
                }
                else if (_PRList.Count > 0)
                {
                    if (_PRsDataGridView.Rows.Count > 0)
                    {
                        // Selecting row 0 raises SelectionChanged, which binds that PR's stations.
                        _PRsDataGridView.Rows[0].Selected = true;
                    }

                }
                else
                {
                    // The selection holds no stations, so the active layer is refreshed and the
                    // hosting form is closed.
                    _ViewManager.CurrentView.ActiveLayer.Update();
                    this.ParentForm.Close();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _ViewManager_Disposed(object sender, EventArgs e)
        {
            this.ViewManager = null;
        }
        #endregion

        #region Private Properties
        private PR SelectedPR
        {
            [DebuggerStepThrough]
            get
            {
                return _CurrentPR;
            }
            set
            {
                // Assigning the same PR does nothing, so the station grid is not rebound
                // needlessly.
                if (_CurrentPR != value)
                {
                    if (_CurrentPR != null)
                    {
                        this._SelectedCountersLabel.Text = "Selected Stations on ";
                        _StationsOnPRDataGridView.DataSource = null;
                    }

                    _CurrentPR = value;
                    if (_CurrentPR != null)
                    {
                        // For example, a PR named "Main St" gives "Selected Stations on Main St".
                        this._SelectedCountersLabel.Text = "Selected Stations on " + _CurrentPR.Name.ToString();

                        // A PR not built by the latest PopulatePRandStationLists call has no entry
                        // here and raises TrafficCountException.
                        if (!_StationsOnPRs.ContainsKey(_CurrentPR))
                        {
                            throw new TrafficCountException("No station info list found for selected PR.");
                        }
                        _StationsOnPRDataGridView.DataSource = this._StationsOnPRs[_CurrentPR];
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the grid is unbound or nothing is selected; with MultiSelect off, the
        /// first selected row is the only one.
        /// </summary>
        private Station SelectedStation
        {
            get
            {
                if (_StationsOnPRDataGridView.DataSource == null)
                {
                    return null;
                }

                if (_StationsOnPRDataGridView.SelectedRows.Count < 1)
                {
                    return null;
                }
                return (Station)_StationsOnPRDataGridView.SelectedRows[0].DataBoundItem;
            }
        }

        private View CurrentView
        {
            [DebuggerStepThrough]
            get
            {
                return _CurrentView;
            }
            set
            {
                if (_CurrentView != value)
                {
                    // The old view's Disposed handler and the layer taken from it are released
                    // before the switch.
                    if (this.CurrentView != null)
                    {
                        _CurrentView.Disposed -= new EventHandler(this._CurrentView_Disposed);
                        this.TrafficCountLayer = null;
                    }

                    _CurrentView = value;

                    if (this.CurrentView != null)
                    {
                        _CurrentView.Disposed += new EventHandler(_CurrentView_Disposed);
                        // If this throws, the new view stays assigned with its Disposed handler
                        // hooked, but no layer is set.
                        if (!_CurrentView.MapLayers.Contains(RoadsoftLayerType.TrafficCount))
                        {
                            throw new TrafficCountException("Loaded view '" + _CurrentView.Name + "' doesn't have the Traffic Count layer loaded.");
                        }

                        this.TrafficCountLayer = _CurrentView.MapLayers[RoadsoftLayerType.TrafficCount];
                    }
                }
            }
        }

        private RSMapLayer TrafficCountLayer
        {
            [DebuggerStepThrough]
            get
            {
                return _TrafficCountLayer;
            }
            set
            {
                // Disposed and SelectionChanged are always moved together from the old layer to
                // the new one.
                if (_TrafficCountLayer != value)
                {
                    if (this.TrafficCountLayer != null)
                    {
                        _TrafficCountLayer.Disposed -= new EventHandler(_TrafficCountLayer_Disposed);
                        _TrafficCountLayer.SelectionChanged -= new EventHandler(_TrafficCountLayer_SelectionChanged);
                    }

                    _TrafficCountLayer = value;

                    if (this.TrafficCountLayer != null)
                    {
                        _TrafficCountLayer.Disposed += new EventHandler(_TrafficCountLayer_Disposed);
                        _TrafficCountLayer.SelectionChanged += new EventHandler(_TrafficCountLayer_SelectionChanged);
                    }
                }
            }
        }
                
        private ViewManager ViewManager
        {
            [DebuggerStepThrough]
            get
            {
                return _ViewManager;
            }
            set
            {
                // Setting null clears CurrentView, and that in turn clears TrafficCountLayer.
                if (_ViewManager != value)
                {
                    if (this.ViewManager != null)
                    {
                        _ViewManager.Disposed -= new EventHandler(_ViewManager_Disposed);
                        this.CurrentView = null;
                    }

                    _ViewManager = value;

                    if (this.ViewManager != null)
                    {
                        _ViewManager.Disposed += new EventHandler(_ViewManager_Disposed);
                        // Picks up the manager's view at assignment time only; later changes to
                        // the manager's current view are not followed here.
                        this.CurrentView = _ViewManager.CurrentView;
                    }
                }
            }
        }
        #endregion

        #region Private Helper Methods
        private void FlashSelectedStation()
        {
            string key = "FlashShape";
            // Debounces flashing under one key: a new callback is scheduled only when none is
            // pending for this form and key.
            if (!DelayedEventHandler.DelayedEvent(this, key))
            {
                // The callback reads SelectedStation when it runs, not when it is scheduled, so
                // rapid selection changes flash only the latest station.
                DelayedEventHandler.DelayedEvent(this, key, SynchronizationContext.Current, 100, () =>
                {
                    Station station = this.SelectedStation;
                    if (station != null)
                    {
                        TrafficCountLayer.FlashShape(station.UID);
                    }
                });
            }
        }

        private void PopulatePRandStationLists()
        {
            // Both grids are unbound first so their SelectionChanged handlers see a null
            // DataSource while the lists are rebuilt.
            _PRsDataGridView.DataSource = null;
            _StationsOnPRDataGridView.DataSource = null;

            _StationsOnPRs = new Dictionary<PR, SortableBindingList<Station>>();
            _PRList = new PRSortableBindingList();
            // The selected UIDs become one XML string with a UIDS root and one UID element per id,
            // passed as the @UidsXml parameter.
            string stationsXML = this._TrafficCountLayer.SelectedUIDs.CreateXmlIDString("UIDS", "UID");

            using (DataTable dt = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "TCOUNT_GetSelectedStations", "@UidsXml", stationsXML))
            {
                foreach(DataRow row in dt.Rows)
                {
                    int prNo = row.Field<int>("PRNo");
                    string prName = row.Field<string>("FullName");
                    int sID = row.Field<int>("ID");

                    // Each PR is added once. For example, rows (PR 5, station 10), (PR 5, station
                    // 11), (PR 7, station 12) give two PRs, with PR 5 holding two stations.
                    if (_PRList.Contains(prNo) == false)
                    {
                        _PRList.Add(new PR(prNo, prName));
                    }
                    // The instance from _PRList is used as the dictionary key, so the SelectedPR
                    // setter's lookup finds it when that same object arrives from the grid.
                    PR pr = this._PRList.GetByPR(prNo);

                    if (!_StationsOnPRs.ContainsKey(pr))
                    {
                        _StationsOnPRs.Add(pr, new SortableBindingList<Station>());
                    }
                    _StationsOnPRs[pr].Add(new Station(sID));
                }
            }

            // The PR grid is bound last, after every station list exists.
            _PRsDataGridView.DataSource = this._PRList;
        }

        public void SelectPRinGrid(PR pr)
        {
            if (_PRsDataGridView.Rows.Count > 0)
            {
                if (pr != null)
                {
                    // The row index is taken from the PR's position in _PRList, the grid's data
                    // source.
                    int index = this._PRList.IndexOf(pr);
                    _PRsDataGridView.Rows[index].Selected = true;

                    // Scrolls only when the row is off screen and the form is not auto-hidden.
                    if(!_PRsDataGridView.Rows[index].Displayed && !_FormHidden)
                       _PRsDataGridView.FirstDisplayedScrollingRowIndex = index;

                }
                else
                {
                    // A null PR selects the first row.
                    _PRsDataGridView.Rows[0].Selected = true;
                }
            }
        }

        private void SetSelectedStation()
        {
            Station selected = this.SelectedStation;
            if (selected == null)
            {
                return;
            }

            // Flashes only when the station actually changes; repeat clicks are covered by the
            // CellClick handler.
            if (_StationDataManager.CurrentStation != selected)
            {
                this.FlashSelectedStation();
            }

            _StationDataManager.CurrentStation = selected;
        }             

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                try
                {
                    // Unwinds the ViewManager, view and layer subscriptions so those objects no
                    // longer call into this disposed form.
                    this.ViewManager = null;
                }
                catch (Exception ex)
                {
                    // The exception is traced rather than rethrown, so base.Dispose below still
                    // runs.
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") setting this.ViewManager=null: " + ex.ToHumanReadableString(), this.GetType().Name);
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a split layout: PR number and road name on the left, the chosen PR's stations on
        /// the right, with the PtID and UID columns hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectionInfoForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._PRsDataGridView = new System.Windows.Forms.DataGridView();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._StationsOnPRDataGridView = new System.Windows.Forms.DataGridView();
            this.MilePoint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IntersectionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RefMiles = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.StationID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PtID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._SelectedCountersLabel = new System.Windows.Forms.Label();
            this.PrNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RdName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PRsDataGridView)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._StationsOnPRDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Size = new System.Drawing.Size(924, 262);
            this.splitContainer1.SplitterDistance = 300;
            this.splitContainer1.TabIndex = 3;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._PRsDataGridView, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(300, 262);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(294, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Roads with Selected Stations";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _PRsDataGridView
            // 
            this._PRsDataGridView.AllowUserToAddRows = false;
            this._PRsDataGridView.AllowUserToDeleteRows = false;
            this._PRsDataGridView.AllowUserToResizeRows = false;
            this._PRsDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._PRsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._PRsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PrNo,
            this.RdName});
            this._PRsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PRsDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._PRsDataGridView.Location = new System.Drawing.Point(3, 20);
            this._PRsDataGridView.MultiSelect = false;
            this._PRsDataGridView.Name = "_PRsDataGridView";
            this._PRsDataGridView.ReadOnly = true;
            this._PRsDataGridView.RowHeadersVisible = false;
            this._PRsDataGridView.RowHeadersWidth = 35;
            this._PRsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._PRsDataGridView.Size = new System.Drawing.Size(294, 239);
            this._PRsDataGridView.TabIndex = 0;
            this._PRsDataGridView.SelectionChanged += new System.EventHandler(this._SelectedPRGridView_SelectionChanged);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this._StationsOnPRDataGridView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._SelectedCountersLabel, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(620, 262);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // _StationsOnPRDataGridView
            // 
            this._StationsOnPRDataGridView.AllowUserToAddRows = false;
            this._StationsOnPRDataGridView.AllowUserToDeleteRows = false;
            this._StationsOnPRDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this._StationsOnPRDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._StationsOnPRDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.StationID,
            this.MilePoint,
            this.IntersectionName,
            this.RefMiles,
            this.PtID,
            this.UID});
            this._StationsOnPRDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._StationsOnPRDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this._StationsOnPRDataGridView.Location = new System.Drawing.Point(3, 20);
            this._StationsOnPRDataGridView.MultiSelect = false;
            this._StationsOnPRDataGridView.Name = "_StationsOnPRDataGridView";
            this._StationsOnPRDataGridView.ReadOnly = true;
            this._StationsOnPRDataGridView.RowHeadersVisible = false;
            this._StationsOnPRDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._StationsOnPRDataGridView.ShowEditingIcon = false;
            this._StationsOnPRDataGridView.Size = new System.Drawing.Size(614, 239);
            this._StationsOnPRDataGridView.TabIndex = 1;
            this._StationsOnPRDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this._StationsOnPRDataGridView_CellClick);
            this._StationsOnPRDataGridView.SelectionChanged += new System.EventHandler(this._StationsOnPRDataGridView_SelectionChanged);
            // 
            // MilePoint
            // 
            this.MilePoint.DataPropertyName = "MilePoint";
            this.MilePoint.HeaderText = "Milepoint";
            this.MilePoint.Name = "MilePoint";
            this.MilePoint.ReadOnly = true;
            this.MilePoint.Width = 74;
            // 
            // IntersectionName
            // 
            this.IntersectionName.DataPropertyName = "IntersectionName";
            this.IntersectionName.HeaderText = "Intersection Name";
            this.IntersectionName.Name = "IntersectionName";
            this.IntersectionName.ReadOnly = true;
            this.IntersectionName.Width = 108;
            // 
            // RefMiles
            // 
            this.RefMiles.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RefMiles.DataPropertyName = "RefMiles";
            this.RefMiles.HeaderText = "Reference Distance (Mi.)";
            this.RefMiles.Name = "RefMiles";
            this.RefMiles.ReadOnly = true;
            // 
            // StationID
            // 
            this.StationID.DataPropertyName = "UserStationID";
            this.StationID.HeaderText = "User Station ID";
            this.StationID.Name = "UserStationID";
            this.StationID.ReadOnly = true;
            this.StationID.ToolTipText = "User Station ID";
            this.StationID.Visible = true;
            this.StationID.Width = 93;
            // 
            // PtID
            // 
            this.PtID.DataPropertyName = "PtID";
            this.PtID.HeaderText = "PtID";
            this.PtID.Name = "PtID";
            this.PtID.ReadOnly = true;
            this.PtID.Visible = false;
            this.PtID.Width = 53;
            // 
            // UID
            // 
            this.UID.DataPropertyName = "UID";
            this.UID.HeaderText = "UID";
            this.UID.Name = "UID";
            this.UID.ReadOnly = true;
            this.UID.Visible = false;
            this.UID.Width = 51;
            // 
            // _SelectedCountersLabel
            // 
            this._SelectedCountersLabel.AutoSize = true;
            this._SelectedCountersLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._SelectedCountersLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SelectedCountersLabel.Location = new System.Drawing.Point(3, 4);
            this._SelectedCountersLabel.Name = "_SelectedCountersLabel";
            this._SelectedCountersLabel.Size = new System.Drawing.Size(614, 13);
            this._SelectedCountersLabel.TabIndex = 3;
            this._SelectedCountersLabel.Text = "Selected Stations on PR";
            this._SelectedCountersLabel.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // PrNo
            // 
            this.PrNo.DataPropertyName = "ID";
            this.PrNo.HeaderText = "PR No";
            this.PrNo.Name = "PrNo";
            this.PrNo.ReadOnly = true;
            this.PrNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.PrNo.Width = 64;
            // 
            // RdName
            // 
            this.RdName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.RdName.DataPropertyName = "DisplayName";
            this.RdName.HeaderText = "Road Name";
            this.RdName.Name = "RdName";
            this.RdName.ReadOnly = true;
            // 
            // SelectionInfoForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.ClientSize = new System.Drawing.Size(924, 262);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectionInfoForm";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockTop;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Selected Station / PR Info";
            this.Shown += new System.EventHandler(this.SelectionInfoForm_Shown);
            this.Resize += new System.EventHandler(this.SelectionInfoForm_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._PRsDataGridView)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._StationsOnPRDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Designer container, disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView _PRsDataGridView;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.DataGridView _StationsOnPRDataGridView;
        private System.Windows.Forms.Label _SelectedCountersLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn MilePoint;
        private System.Windows.Forms.DataGridViewTextBoxColumn IntersectionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn RefMiles;
        /// <summary>
        /// This column's Name is "UserStationID" and it binds the UserStationID property, despite
        /// the field name.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn StationID;
        private System.Windows.Forms.DataGridViewTextBoxColumn PtID;
        private System.Windows.Forms.DataGridViewTextBoxColumn UID;
        private System.Windows.Forms.DataGridViewTextBoxColumn PrNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn RdName;
        #endregion
    }
}
