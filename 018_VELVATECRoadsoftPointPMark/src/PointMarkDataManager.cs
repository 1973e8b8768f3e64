/*
 * Keeps the Roadsoft-side state for point pavement markings selected on the map. It tracks the
 * current view and follows that view's map layer list, so PointMarkMapLayer tracks the
 * point-marking layer as layers are added and removed. It turns that layer's selected UIDs into
 * PRs, each grouped with its point marks. PopulatePRandPointMarkLists needs the layer to be set,
 * and DeletePointMark relies on it to choose the next current mark. Setting CurrentPointMark in
 * the base class raises PointMarkSelectionChanged, which this class passes on as its own
 * CurrentFeatureIDChanged.
 */
using System;

using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;

using DALRINOR.Common.Extensions.PCL;

using DALRINOR.Common.Utils;

using DALRINOR.Common.DB;
using DALRINOR.Common.DB.DALUtils;

using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Common.DB.DALUtils;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.PointPMark.OM;
using static VELVATEC.Roadsoft.PointPMark.OM.DAL;
using VELVATEC.Roadsoft.Shared.OM;
using View = VELVATEC.Roadsoft.Core.View;


namespace VELVATEC.Roadsoft.PointPMark
{
    public class PointMarkDataManager : PointMarkDataManagerBase, IModuleDataManager
    {

        #region Constants

        internal const string NO_WORKORDERS = "No work orders entered";

        #endregion

        #region Class Fields
        private readonly ViewManager _ViewManager;
        /// <summary>
        /// Point pavement marking layer of the current view, or null when that view has none; its
        /// SelectedUIDs feed PopulatePRandPointMarkLists.
        /// </summary>
        private BuiltinMapLayer _PointMarkLayer = null;
        private View _CurrentView;

        private PointPavementMarkingModuleManager _ModuleManager;

        /// <summary>
        /// PRs in the order their first row arrives from PMARK_ListSelectedPointMarks; replaced
        /// with a new list on each populate.
        /// </summary>
        private BindingList<PR> _PRs;
        /// <summary>
        /// Maps each PR in _PRs to the point marks selected on it; also replaced on each populate.
        /// </summary>
        private Dictionary<PR, BindingList<PointMark>> _PointMarksOnPRs;
        #endregion

        #region Events
        /// <summary>
        /// Hides the base class event of the same name. It is raised from the base
        /// PointMarkSelectionChanged event wired in the constructor, so handlers attached through
        /// this type hear each change of the current mark.
        /// </summary>
        public event EventHandler CurrentFeatureIDChanged;

        private void OnCurrentDataChanged()
        {
            this.CurrentFeatureIDChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Class Properties
        public bool AllowManySelections
        {
            get => true;
        }

        /// <summary>
        /// Needs a current mark: CurrentPointMark becomes null when DeletePointMark removes the
        /// last one, and HasSelection tells whether one is set.
        /// </summary>
        public int CurrentFeatureID
        {
            get { return this.CurrentPointMark.ID; }
        }

        private View CurrentView
        {
            get { return _CurrentView; }
            // Switching views unhooks the old view's layer-list handler before hooking the new
            // one, so only one view's changes reach MapLayers_ListChanged. It then looks up
            // PointMarkMapLayer again in the new view.
            set
            {
                if (_CurrentView != value)
                {
                    if (_CurrentView != null)
                    {
                        _CurrentView.MapLayers.ListChanged -= MapLayers_ListChanged;
                        this.PointMarkMapLayer = null;
                    }
                    _CurrentView = value;
                    if (_CurrentView != null)
                    {
                        _CurrentView.MapLayers.ListChanged += MapLayers_ListChanged;
                        this.PointMarkMapLayer = ((BuiltinMapLayer)_CurrentView.MapLayers[RoadsoftLayerType.PointPavementMarking]);
                    }
                }
            }
        }
        public IModuleManager ModuleManager
        {
            get { return _ModuleManager; }
        }
        public RoadsoftModuleType ModuleType
        {
            get
            {
                return RoadsoftModuleType.PointPavementMarking;
            }
        }
        public BuiltinMapLayer PointMarkMapLayer
        {
            get
            {
                return _PointMarkLayer;
            }
            // Private, so only the view-tracking code changes the layer; no change notification is
            // raised.
            private set
            {
                if (_PointMarkLayer != value)
                {
                    _PointMarkLayer = value;
                }
            }
        }
        public Dictionary<PR, BindingList<PointMark>> PointMarksOnPRs
        {
            get { return _PointMarksOnPRs; }
        }
        public BindingList<PR> PRs
        {
            get { return _PRs; }
        }
        public ViewManager ViewManager
        {
            get { return _ViewManager; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// The view is taken once here; no code in this class follows later view switches in the
        /// ViewManager.
        /// </summary>
        public PointMarkDataManager(ViewManager viewManager, PointMark pointMark, PointPavementMarkingModuleManager ModuleManager)
            : base(pointMark, SelectModeEnum.Multiple, SoftwareProductEnum.Roadsoft)
        {
            _ViewManager = viewManager;
            _ModuleManager = ModuleManager;
            this.CurrentView = _ViewManager.CurrentView;

            // Passes the base selection event on as this class's CurrentFeatureIDChanged.
            this.PointMarkSelectionChanged += (sender, e) =>
                OnCurrentDataChanged();
        }
        #endregion

        public override bool HasMinimap { get { return true; } }

        /// <summary>
        /// Deletes the current mark and rebuilds the PR lists from the map selection, then makes
        /// the first mark on the first PR current. If nothing is left, it clears the current mark
        /// and raises PointMarkDeleted instead.
        /// </summary>
        public void DeletePointMark()
        {
            if (this.CurrentPointMark == null) { return; }
            this.CurrentPointMark.Delete();
            this.PopulatePRandPointMarkLists();

            // Each PR is added along with at least one mark, so this checks whether the rebuilt
            // selection is empty.
            if (this.PRs.Count < 1 || this.PointMarksOnPRs[this.PRs[0]].Count < 1)
            {
                this.CurrentPointMark = null;
                OnPointMarkDeleted();
                return;
            }

            // A fresh PointMark is loaded by ID rather than reusing the list instance; assigning
            // it runs the base setter, which refreshes the minimap and raises the selection
            // events.
            this.CurrentPointMark = new PointMark(this.PointMarksOnPRs[this.PRs[0]][0].ID);
        }

        /// <summary>
        /// Called by the base CurrentPointMark setter when the PR changes or MiniMapRebuildAll is
        /// set. It loads the segment UIDs and the PR's point features for the minimap.
        /// </summary>
        public override void GetFWSegUIDsforPRNo(int prNo)
        {
            this.MiniMapFWSegUIDs = CoreUtils.GetFWSegUIDsforPRNo(prNo);
            this.MiniMapFeatures = this.MiniMapGetFeaturesforPRNo(prNo);
        }

        /// <summary>
        /// Requires PointMarkMapLayer to be set, since the selected UIDs come from it. Everything
        /// runs in one transaction, so the temp table and the stored procedure share a connection.
        /// </summary>
        public void PopulatePRandPointMarkLists()
        {
            DALBase.ExecuteDbTransaction(transaction =>
            {
                // #foo is a session temp table; creating it inside the transaction keeps it
                // visible to the later statements on the same connection.
                const string sqlCreateTable = @"Create Table #foo (Uid [int]) ";
                DAL.Inline.ExecuteNonQuery(transaction, sqlCreateTable);
                using (var adap = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateDataAdapter())
                using (var dta = new DataTable())
                {
                    using (var cmd = transaction.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = @"SELECT * FROM #foo";
                        adap.SelectCommand = cmd;
                    }
                    using (var cmd = transaction.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = @"INSERT INTO #foo (Uid) VALUES (@uid)";
                        cmd.AddParameter("@uid", DbType.Int32).SourceColumn = "Uid";
                        adap.InsertCommand = cmd;
                    }

                    // Filling from the empty table loads only the schema, which gives dta the Uid
                    // column used for the rows added below.
                    adap.Fill(dta);

                    // One new row per selected map UID; the adapter's Update sends each one as an
                    // insert.
                    foreach (int currentUID in this._PointMarkLayer.SelectedUIDs)
                    {
                        var dtaRow = dta.NewRow();
                        dtaRow["Uid"] = currentUID;
                        dta.Rows.Add(dtaRow);
                    }

                    // Batching requires UpdatedRowSource None, and a batch size of 0 lets the
                    // adapter send the inserts in the largest batches the server accepts.
                    adap.InsertCommand.UpdatedRowSource = UpdateRowSource.None;
                    adap.UpdateBatchSize = 0;
                    adap.Update(dta);
                }

                this._PRs = new BindingList<PR>();
                this._PointMarksOnPRs = new Dictionary<PR, BindingList<PointMark>>();
                PR pr = null;
                BindingList<PointMark> pointMarks = null;

                // The procedure runs in the same transaction, where #foo now holds the selected
                // UIDs. Each returned row gives a PRNo, the PR's FullName and a point mark ID.
                using (DataTable dtbl = DAL.Procs.GetDataTable(transaction,
                    "PMARK_ListSelectedPointMarks"))
                {
                    foreach (DataRow dr in dtbl.Rows)
                    {
                        int prno = (int)dr["PRNo"];
                        string fullName = dr["FullName"].ToSafeString();
                        int i = (int)dr["ID"];

                        // pr and pointMarks change only when a PRNo not yet listed appears, so
                        // each row joins the most recently started group; rows of one PRNo are
                        // expected to arrive together.
                        if (!this._PRs.Contains((PR)prno))
                        {
                            pr = new PR(prno, fullName);
                            this._PRs.Add(pr);
                        }

                        // A newly created pr has no entry yet, so its list is added here; for a
                        // repeated PRNo the earlier group is reused.
                        if (!this._PointMarksOnPRs.ContainsKey(pr))
                        {
                            pointMarks = new BindingList<PointMark>();
                            this._PointMarksOnPRs.Add(pr, pointMarks);
                        }

                        var pm = new PointMark(i);
                        pointMarks.Add(pm);
                    }
                }
            }, CoreUtils.GlobalUserInfo.ConnectionInfo, null);
        }

        /// <summary>
        /// Splices the UIDs into an IN list: {4, 9} gives WHERE fea.UID IN (4,9). They are ints, so
        /// no quoting is needed, and the result has a single ID column.
        /// </summary>
        public DataTable FeaturesIDfromUIDs(IEnumerable<int> UIDs)
        {
            string sqlFeaTabID = @"SELECT ID AS 'ID' FROM RSUser.TTK_PMarkP_FEA fea
                        WHERE fea.UID IN (" + String.Join(",", UIDs) + ")";

            var dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sqlFeaTabID);

            return dt;
        }

        public bool HasSelection()
        {
            if (this.CurrentPointMark == null)
                return false;
            return true;
        }

        /// <summary>
        /// Keeps PointMarkMapLayer in step with the view. A deletion clears it once no
        /// point-marking layer is left, and an addition adopts the new layer only when none is
        /// held, so a layer already held is not replaced. Errors are shown on the hosting form
        /// rather than rethrown.
        /// </summary>
        private void MapLayers_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                if (e.ListChangedType == ListChangedType.ItemDeleted)
                {
                    if (!this.CurrentView.MapLayers.Contains(RoadsoftLayerType.PointPavementMarking))
                    {
                        this.PointMarkMapLayer = null;
                    }
                }
                else if (e.ListChangedType == ListChangedType.ItemAdded)
                {
                    if ((this.PointMarkMapLayer == null)
                        && (RoadsoftLayerType)(this.CurrentView.MapLayers[e.NewIndex].RSLayerType) == RoadsoftLayerType.PointPavementMarking)
                    {
                        this.PointMarkMapLayer = ((BuiltinMapLayer)this.CurrentView.MapLayers[e.NewIndex]);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this.ViewManager?.HostingForm);
            }
        }
    }
}
