/*
 * Holds the culvert module's current selection and keeps the mini-map data in step with it.
 * Setting CurrentCulvertData reloads the forward-segment UIDs and the feature table only when the
 * PR number changes or MiniMapRebuildAll is set. It then raises the selection, shape and
 * property-changed events, in that order. UpdateCurrentFeature sends mini-map picks through that
 * same setter, and DeleteCulvert removes the current record, notifies listeners and drops its row
 * from the cached feature table. LoadWaterways first makes sure the hydrography table exists,
 * prompting the user and importing the layer if needed, before loading waterways from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVATEC.Roadsoft.Culvert.OM.PCL;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Common.DB.PCL;
using System.Data;
using DALRINOR.Common.Utils;
using System.ComponentModel;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Culvert
{
    /// <summary>
    /// The selected culvert is the one piece of state that the mini-map lists, the current UID,
    /// CurrentFeatureID and most of the events are derived from.
    /// </summary>
    public class CulvertDataManager
        : DALRINOR.Roadsoft.Shared.PCL.IModuleDataManager,
        INotifyPropertyChanged,
        DALRINOR.Roadsoft.Shared.PCL.IModuleMiniMapInfo
    {
        #region constants
        internal const string NO_CULVERT_SELECTED = "No Culvert Selected";
        internal const string NO_SEG_SELECTION = "No GPS specified segment selected";
        internal const string NO_MAINT = "No maintanence items entered";
        internal const string NO_RATING = "No ratings entered";
        internal const string NO_INSPECTIONS = "No inspections entered";
        internal const string NO_WORKORDERS = "No work orders entered";

        #endregion
        #region fields
        private VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert _CurrentCulvertData = null;
        private CulvertDefault _CulvertDefault;
        private CulvertModuleManager _moduleManager = null;
        /// <summary>
        /// Always an empty array, so this module contributes no mini-map actions.
        /// </summary>
        public MiniMapAction[] MiniMapActions { get; } = new MiniMapAction[0];

        /// <summary>
        /// dtaatable of Feature IDs and corresponding UIDs
        /// </summary>
        public DataTable MiniMapFeatures{get; set;}

        /// <summary>
        /// list of forward segment UIDs associated with the PR Number of the selected culvert
        /// </summary>
        public List<int> MiniMapFWSegUIDs{get; set;}
        #endregion
        /// <summary>
        /// PR number of the last selected culvert, compared by the CurrentCulvertData setter to
        /// decide whether the mini-map lists must be reloaded; starting at 0 means the first
        /// selection with a nonzero PR number always loads them.
        /// </summary>
        private int _CurrentPRNo=0;

        /// <summary>
        /// Gets features along a given foward segment chain based on its PRNo
        /// </summary>
        /// <param name="prno"></param>
        /// <returns></returns>
        public DataTable MiniMapGetFeaturesforPRNo(int prno)
        {
            // query the SQL database for all feature IDs along all fw segments associated with a PR Number
            DataTable dt = new DataTable();

            // Any query failure is shown to the user and swallowed, so callers get an empty
            // DataTable instead of an exception.
            try
            {
                // Joins feature rows to culverts on ID, so each row pairs a map UID with its
                // culvert ID and PR number; DeleteCulvert later finds rows by the ID column.
                string Query = @"SELECT fea.UID, s.ID, s.PRNo FROM RSUser.TTK_Culvert_FEA fea INNER JOIN dbo.CULVERT s ON fea.ID=s.ID
                           WHERE s.PRNO = @PRNo";

                dt = VELVATEC.Common.DB.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, Query,
                    "@PRNo", prno);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }

            return dt;
        }

        /// <summary>
        /// variable to store the current featureID, triggers event on change
        /// </summary>
        public event EventHandler CurrentFeatureIDChanged;

        public event EventHandler CulvertSelectionChanged;
        public event EventHandler ShapeSelectionChanged;
        public event EventHandler SupportGenericsChanged;

        public void OnSupportGenericsChanged()
        {
            // The delegate is copied to a local before the null test so the call uses the same
            // handler list that was tested; the other raisers here follow the same pattern.
            EventHandler handler = SupportGenericsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Raises CurrentFeatureIDChanged before CulvertSelectionChanged, so feature-ID listeners
        /// run first on every selection change, including a change to null.
        /// </summary>
        private void OnCulvertSelectionChanged()
        {
            EventHandler handler = CurrentFeatureIDChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            handler = CulvertSelectionChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Create overall Culvert Data Manager class
        /// </summary>
        /// <param name="culvert"></param>
        /// <param name="ModuleManager"></param>
        public CulvertDataManager(VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert culvert, CulvertModuleManager ModuleManager)
        {
            // The culvert is stored in the field, not through the CurrentCulvertData setter, so no
            // events fire and the mini-map lists stay null until the first assignment.
            this._CurrentCulvertData = culvert;
            _CulvertDefault = new CulvertDefault();
            this._moduleManager = ModuleManager;
        }

        public bool AllowManySelections { get { return true; } }

        public VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert CurrentCulvertData
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _CurrentCulvertData; }
            set
            {
                // Assigned before any reload or event so every handler reads the new culvert.
                _CurrentCulvertData = value;
                if (_CurrentCulvertData != null)
                {
                    // For example, moving between two culverts with PRNo 12 keeps the cached
                    // lists, while moving to one with PRNo 15 queries both again.
                    if (_CurrentPRNo != _CurrentCulvertData.PRNo
                        || MiniMapRebuildAll)
                    {
                        MiniMapFWSegUIDs = CoreUtils.GetFWSegUIDsforPRNo(_CurrentCulvertData.PRNo);
                        MiniMapFeatures = MiniMapGetFeaturesforPRNo(_CurrentCulvertData.PRNo);
                    }
                    // Recorded after the check so the next assignment is compared against this
                    // culvert's PR number.
                    _CurrentPRNo = _CurrentCulvertData.PRNo;
                    // The mini-map highlight follows the culvert's UID, not its ID.
                    MiniMapCurrentUID = _CurrentCulvertData.UID;
                }
                // These run even when the value is null, so listeners can clear their displays.
                OnCulvertSelectionChanged();
                OnShapeSelectionChanged();
                OnPropertyChanged("CurrentCulvertData");
            }
        }

        public CulvertDefault CulvertDefault
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return _CulvertDefault; }
            set
            {
                _CulvertDefault = value;
                OnPropertyChanged("CulvertDefault");
            }
        }

        public VELVATEC.Roadsoft.Core.IModuleManager ModuleManager { get { return this._moduleManager; } }
        /// <summary>
        /// Reads the current culvert directly, so a selection must exist before this is read.
        /// </summary>
        public int CurrentFeatureID { get { return this.CurrentCulvertData.ID; } }
        public RoadsoftModuleType ModuleType { get { return RoadsoftModuleType.Culvert; } }

        public event EventHandler MaintenanceChanged;
        private void OnMaintenanceChanged()
        {
            EventHandler handler = MaintenanceChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnShapeSelectionChanged()
        {
            ShapeSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler RatingChanged;

        protected virtual void OnCurrentFeatureIDChanged()
        {
            CurrentFeatureIDChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnRatingChanged()
        {
            var handler = RatingChanged;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }
        #region deletion methods
        public event EventHandler CulvertDeleted;
        private void OnCulvertDeleted()
        {
            EventHandler handler = CulvertDeleted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
        internal void DeleteCulvert()
        {
            // With no selection there is nothing to delete and no event is raised.
            if (CurrentCulvertData == null)
            {
                return;
            }
            CurrentCulvertData.Delete();
            // Listeners are notified while CurrentCulvertData still refers to the deleted culvert;
            // the row lookup below also relies on its ID.
            OnCulvertDeleted();
            // Delete from minimap features too
            if (MiniMapFeatures != null)
            foreach (DataRow r in MiniMapFeatures.Rows)
            {
                // Only the first row with a matching ID is removed, and the break right after the
                // removal ends the enumeration so it is not continued over the changed row
                // collection.
                if ((int)r["ID"] == CurrentCulvertData.ID)
                {
                    MiniMapFeatures.Rows.Remove(r);
                    break;
                }
            }
        }

        #endregion
        /// <summary>
        /// Lets outside code signal that maintenance data changed; it only raises
        /// MaintenanceChanged.
        /// </summary>
        public void UpdateMaintenance()
        { OnMaintenanceChanged(); }

        public bool HasSelection()
        {
            if (CurrentCulvertData == null) return false;
            else return true;
        }

        /// <summary>
        /// Get the culvert feature ids
        /// </summary>
        /// <param name="UIDs"></param>
        /// <returns></returns>
        public DataTable FeaturesIDfromUIDs(IEnumerable<int> UIDs)
        {
            // Builds the list for the IN clause, so UIDs 3, 7 and 9 become "3,7,9".
            string ids = string.Join<int>(",", UIDs);
            string Query = @"SELECT ID AS 'ID' FROM RSUser.TTK_Culvert_FEA fea
                        WHERE fea.UID IN (" + ids + ")";
            return DALRINOR.Common.DB.PCL.DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, Query);
        }
        /// <summary>
        /// Returns true when the hydrography table already exists or the import created it, and
        /// false when the user cancels or the import did not create it.
        /// </summary>
        public bool LoadHydrographyLayer()
        {
            string Table = "[RSUser].[TTK_FW_Hydro_FEA]";
            if (!VELVATEC.Common.DB.CommonDBUtils.TableExists(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, Table))
            {
                string Message = "Hydrography Layer Not Imported";
                string Body = "The Hydrography Layer must be imported in order to import waterways.";
                System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(
                    System.Windows.Forms.Form.ActiveForm,
                    Body,
                    Message,
                    System.Windows.Forms.MessageBoxButtons.OKCancel,
                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return false;
                }
                // When the layer is absent it is loaded hidden into the current view, because the
                // import below looks it up in MapLayers by layer type.
                VELVATEC.Roadsoft.Core.View csv = _moduleManager.ViewManager.CurrentView;
                if (!csv.IsLayerLoaded(DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Hydrography))
                {
                    ((VELVATEC.Tatuk.MapLayer)VELVATEC.Roadsoft.Core.View.LoadBuiltInLayer(ref csv,
                        DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Hydrography)).Visible = false;
                }
                _moduleManager.ViewManager.ImportDistributionLayer(_moduleManager.ViewManager.CurrentView.MapLayers[DALRINOR.Roadsoft.Shared.PCL.RoadsoftLayerType.Hydrography]);
                // Checked again because the import may not have produced the table.
                if (!VELVATEC.Common.DB.CommonDBUtils.TableExists(VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo, Table))
                {
                    return false;
                }
            }
            return true;
        }
        public void LoadWaterways()
        {
            // Stops without loading anything when the hydrography table is unavailable.
            if (!LoadHydrographyLayer()) { return; }
            VELVATEC.Roadsoft.Culvert.OM.PCL.Waterway.LoadWaterwaysFromHydrographyLayer(
            VELVATEC.Roadsoft.Core.CoreUtils.GlobalUserInfo.ConnectionInfo);
        }

        #region INotifyPropertyChanged methods

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region IModuleMiniMapInfo implementation

        public event EventHandler MiniMapCurrentFeatureSelectionFlagChanged;

        public int MiniMapCurrentUID { get; set; }

        /// <summary>
        /// Mini-map picks go through the CurrentCulvertData setter, so a culvert built from the
        /// feature ID triggers the same reload and events as any other selection.
        /// </summary>
        public void UpdateCurrentFeature(int featureID)
        {
            CurrentCulvertData = new VELVATEC.Roadsoft.Culvert.OM.PCL.Culvert(featureID);
        }

        protected virtual void OnMiniMapCurrentFeatureSelectionFlagChanged()
        {
            MiniMapCurrentFeatureSelectionFlagChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// When true, every assignment to CurrentCulvertData reloads the mini-map lists even if the
        /// PR number is unchanged; nothing shown here resets it.
        /// </summary>
        public bool MiniMapRebuildAll { get; set; }
        #endregion
    }
}
