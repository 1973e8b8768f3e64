/*
 * Holds the point-mark selection state shared by the point pavement marking data managers: the
 * current point mark, the select mode and product, and minimap data for the current mark's PR.
 * Assigning CurrentPointMark is the central step. When a minimap is present and the PR changes, it
 * calls the virtual GetFWSegUIDsforPRNo and records the mark's UID for the minimap. It then raises
 * the selection and property-changed events. Subclasses turn the minimap on by overriding
 * HasMinimap and GetFWSegUIDsforPRNo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;

using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Roadsoft.PointPMark.OM;
using static VELVATEC.Roadsoft.PointPMark.OM.DAL;

namespace VELVATEC.Roadsoft.PointPMark
{
    public partial class PointMarkDataManagerBase : INotifyPropertyChanged, IModuleMiniMapInfo
    {
        /// <summary>
        /// No minimap actions are offered, so this is an empty array.
        /// </summary>
        public MiniMapAction[] MiniMapActions { get; } = new MiniMapAction[0];
    }
    public partial class PointMarkDataManagerBase
    {
        public enum SelectModeEnum
        {
            Single,
            Multiple
        }

        public enum SoftwareProductEnum
        {
            LDC,
            Roadsoft,
            StandAlone
        }

        public const string NO_POINTMARK_SELECTED = "No Point Mark Selected";
        public const string NO_MAINT = "No maintanence items entered";

        private PointMark _CurrentPointMark;
        /// <summary>
        /// PRNo of the last current mark, used to skip reloading minimap data while staying on the
        /// same PR; starts at 0.
        /// </summary>
        private int _CurrentPRNo;

        private readonly SelectModeEnum _SelectMode;
        private readonly SoftwareProductEnum _SoftwareProduct;

        public PointMarkDataManagerBase(PointMark pointMark, SelectModeEnum selectMode, SoftwareProductEnum softwareProduct)
        {
            this._SelectMode = selectMode;
            this._SoftwareProduct = softwareProduct;
            this._CurrentPointMark = pointMark;
        }

        #region Events

        public event EventHandler CurrentFeatureIDChanged;

        public event EventHandler PointMarkSelectionChanged; //selectedpointmark changed


        public event EventHandler ShapeSelectionChanged;

        /// <summary>
        /// Raises CurrentFeatureIDChanged before PointMarkSelectionChanged.
        /// </summary>
        private void OnPointMarkSelectionChanged()
        {
            this.CurrentFeatureIDChanged?.Invoke(this, EventArgs.Empty);
            this.PointMarkSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler MaintenanceChanged;

        private void OnMaintenanceChanged()
        {
            this.MaintenanceChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShapeSelectionChanged()
        {
            this.ShapeSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler PointMarkDeleted;

        protected void OnPointMarkDeleted()
        {
            this.PointMarkDeleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Empty here; subclasses with a minimap load its segment UIDs and features.
        /// </summary>
        public virtual void GetFWSegUIDsforPRNo(int prNo)
        {
        }

        /// <summary>
        /// Keeps the handler delegate field out of serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The explicit interface event forwards to the public PropertyChanged, so both reach the
        /// same handlers.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { this.PropertyChanged += value; }
            remove { this.PropertyChanged -= value; }
        }
        #endregion

        #region Properties

        public PointMark CurrentPointMark
        {
            get { return _CurrentPointMark; }
            // Moving from a mark on PR 12 to another on PR 12 skips the reload unless
            // MiniMapRebuildAll is true, while moving to PR 15 reloads. The events fire even for a
            // null or unchanged value.
            set
            {
                _CurrentPointMark = value;

                if (_CurrentPointMark != null && this.HasMinimap)
                {
                    if (_CurrentPRNo != _CurrentPointMark.PRNo || MiniMapRebuildAll)
                    {
                        this.GetFWSegUIDsforPRNo(_CurrentPointMark.PRNo);
                    }

                    this._CurrentPRNo = _CurrentPointMark.PRNo;
                    this.MiniMapCurrentUID = _CurrentPointMark.UID;
                }

                this.OnPointMarkSelectionChanged();
                this.OnPropertyChanged("CurrentPointMark");
            }
        }


        public virtual bool HasMinimap { get { return false; } }

        public SelectModeEnum SelectMode
        {
            get { return _SelectMode; }
        }

        public SoftwareProductEnum SoftwareProduct
        {
            get { return _SoftwareProduct; }
        }
        #endregion

        #region MiniMap Implementation

        public void UpdateMaintenance()
        {
            this.OnMaintenanceChanged();
        }

        public event EventHandler MiniMapCurrentFeatureSelectionFlagChanged;

        public DataTable MiniMapFeatures { get; set; }

        public List<int> MiniMapFWSegUIDs { get; set; }

        public int MiniMapCurrentUID { get; set; }

        /// <summary>
        /// Returns the UID, ID and PRNo of each point feature on the PR. On failure the error is
        /// displayed and an empty table is returned.
        /// </summary>
        public DataTable MiniMapGetFeaturesforPRNo(int prno)
        {
            DataTable dtafeatures = new System.Data.DataTable();
            try
            {
                string fulltextsql = @"SELECT fea.UID, s.ID, s.PRNo FROM RSUser.TTK_PMarkP_FEA fea INNER JOIN dbo.PMARK_Point s ON fea.ID=s.ID
                           WHERE s.PRNO = @PRNo";

                dtafeatures = DAL.Inline.GetDataTable(OMDAL.ConnectionProvider, fulltextsql, "@PRNo", prno);
            }
            catch (Exception e)
            {
                e.DisplayException();
            }
            return dtafeatures;
        }

        /// <summary>
        /// Loads the mark by ID and sets it as current, running the full setter chain.
        /// </summary>
        public void UpdateCurrentFeature(int featureID)
        {
            this.CurrentPointMark = new PointMark(featureID);
        }

        protected virtual void OnMiniMapCurrentFeatureSelectionFlagChanged()
        {
            this.MiniMapCurrentFeatureSelectionFlagChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Makes the CurrentPointMark setter reload minimap data even when the PR is unchanged.
        /// </summary>
        public bool MiniMapRebuildAll { get; set; }
        #endregion
    }

}
