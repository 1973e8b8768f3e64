using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using System.Diagnostics; //used

using VELVATEC.Common.DB.DALUtils; //used
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Sign.PCL.OM;
using VELVATEC.Roadsoft.Sign.Properties;
using System.ComponentModel;

using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;

namespace VELVATEC.Roadsoft.Sign
{
    /// <summary>
	/// This class is a central point for all types of data references required for the Sign Module
	/// </summary>
    public class SignDataManager : INotifyPropertyChanged, IModuleDataManager, IShapeDataManager, IModuleMiniMapInfo
    {
        internal const string NO_SUPPORT_SELECTED = "No Support Selected";
        internal const string NO_SIGN_SELECTED = "No Sign Selected";

        private Support _CurrentSupport;
        private SignDetails _CurrentSign;
        private SupportDetails _CurrentSupportDetails;

        private SignModuleManager _ModuleManager;

        #region Constructor

        /// <summary>
        /// Initializes the data manager with the first support and the module manager.
        /// </summary>
        /// <param name="support"></param>
        /// <param name="ModuleManager"></param>
        public SignDataManager(Support support, SignModuleManager ModuleManager)
        {
            _CurrentSupport = support; //pass the first support here
            _ModuleManager = ModuleManager;
        }

        #endregion 

        /// <summary>
        /// This property is a cached reference to manage supportdetails dataset
        /// </summary>
        public SupportDetails CurrentSupportDetails
        {
            get
            {
                // With no support selected the getter returns null and leaves the cache as it is.
                if (_CurrentSupport == null) return null;
                // When no details are cached, a new SupportDetails is built for the current
                // support ID and stored through the private setter, so the first read raises
                // SupportGenericsChanged and a PropertyChanged for this property. Later reads
                // reuse the cached object.
                SupportDetails ret = CurrentSupportDetails = _CurrentSupportDetails ?? new SupportDetails(_CurrentSupport.ID);
                return ret;
            }
            private set
            {
                // Only a different reference is stored and announced, so assigning the same
                // details again raises no events.
                if (_CurrentSupportDetails != value)
                {
                    _CurrentSupportDetails = value;
                    this.OnSupportGenericsChanged();
                    OnPropertyChanged("CurrentSupportDetails");
                }
            }
        }

        /// <summary>
        /// Indicates whether the module is in multi-select mode
        /// </summary>
        public bool AllowManySelections
        {
            get { return true; }
        }

        /// <summary>
        /// The module manager that owns this data manager.
        /// </summary>
        public VELVATEC.Roadsoft.Core.IModuleManager ModuleManager
        {
            get { return _ModuleManager; }
        }

        public int CurrentFeatureID
        {
            // This throws when no support is selected. Check HasSelection first.
            get { return CurrentSupport.ID; }
        }

        public Support CurrentSupport
        {
            get
            {
                return _CurrentSupport;
            }
            set
            {
                //update the support details here just in case
                CurrentSupportDetails = _CurrentSupport != value ? null : _CurrentSupportDetails;

                _CurrentSupport = value;

                // Minimap
                if (_CurrentSupport != null)
                {
                    // The mini map lists are reloaded only when the PR number changes or
                    // MiniMapRebuildAll is set. Moving between supports on the same PR number
                    // reuses the loaded features and only moves the current UID.
                    if (_CurrentPRNo != _CurrentSupport.PRNo || MiniMapRebuildAll)
                    {
                        MiniMapFWSegUIDs = CoreUtils.GetFWSegUIDsforPRNo(_CurrentSupport.PRNo);
                        MiniMapFeatures = MiniMapGetFeaturesforPRNo(_CurrentSupport.PRNo);
                    }
                    // This is stored after the comparison above, so the next assignment compares
                    // against this support's PR number.
                    _CurrentPRNo = _CurrentSupport.PRNo;
                    MiniMapCurrentUID = _CurrentSupport.UID;
                }

                // Selection events fire on every assignment, even when the value is unchanged or
                // null. Listeners must allow repeated notifications.
                OnSupportSelectionChanged();
                OnShapeSelectionChanged(); //Added for Minimap
                OnPropertyChanged("CurrentSupport");

            }
        }

        public SignDetails CurrentSign
        {
            get
            {
                return _CurrentSign;
            }
            set
            {
                // This is assigned without any equality check, so every set raises
                // SignSelectionChanged and PropertyChanged.
                _CurrentSign = value;
                OnSignSelectionChanged();
                OnPropertyChanged("CurrentSign");
                //no generic sign changes since SignDetails does not keep any cache
            }
        }

        #region Events

        /// <summary>
        /// Occurs when the current support is assigned a different value than previously
        /// </summary>
        public event EventHandler SupportSelectionChanged;

        public event EventHandler CurrentFeatureIDChanged;

        /// <summary>
        /// Private method invokes the CurrentFeatureIDChanged and SupportSelectionChanged events
        /// </summary>
        private void OnSupportSelectionChanged()
        {
            // CurrentFeatureIDChanged is raised before SupportSelectionChanged, so feature-ID
            // listeners run first.
            if (CurrentFeatureIDChanged != null)
                CurrentFeatureIDChanged(this, EventArgs.Empty);

            if (null != this.SupportSelectionChanged) this.SupportSelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the current sign is assigned a different value than previously
        /// </summary>
        public event EventHandler SignSelectionChanged;

        /// <summary>
        /// Private method invokes the SignSelectionChanged event
        /// </summary>
        private void OnSignSelectionChanged()
        {
            if (this.SignSelectionChanged != null)
                this.SignSelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when something generic from support details has changed (calls OnGenericsChanged on selected support)
        /// </summary>
        public event EventHandler SupportGenericsChanged;

        /// <summary>
        /// Method that invokes the SupportGenericsChanged event, allowing clients to reload
        /// the arrays with new data.
        /// </summary>
        public void OnSupportGenericsChanged()
        {
            if (this.SupportGenericsChanged != null)
                this.SupportGenericsChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the current support's maintenance is assigned a different value than previously
        /// </summary>
        public event EventHandler MaintenanceChanged;

        /// <summary>
        /// Invokes the MaintenanceChanged event when the current supports maintenance is assigned
        /// </summary>
        private void OnMaintenanceChanged()
        {
            if (this.MaintenanceChanged != null)
                this.MaintenanceChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the current support's inspection is assigned a different value than previously
        /// </summary>
        public event EventHandler InspectionChanged;

        /// <summary>
        /// Invokes the InspectionChanged event when the current supports inspection is assigned
        /// </summary>
        private void OnInspectionChanged()
        {
            if (this.InspectionChanged != null)
                this.InspectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the current support is deleted from the database.
        /// </summary>
        public event EventHandler SupportDeleted;

        /// <summary>
        /// Private method that invokes the SupportDeleted event
        /// </summary>
        internal void OnSupportDeleted()
        {
            // Module listeners receive SupportDeleted first, and the mini map ShapeDeleted
            // follows.
            if (this.SupportDeleted != null)
                this.SupportDeleted(this, EventArgs.Empty);
            this.OnShapeDeleted(); //Added for minimap

        }

        #endregion

        #region Database Manipulation

        /// <summary>
        /// Updates the current map features maintenance SubForm data.  Use if
        /// the current maintenance if fetched outside of the class.
        /// </summary>
        public void UpdateMaintenance()
        {
            this.OnMaintenanceChanged();
        }

        /// <summary>
        /// Updates the current map features inspection SubForm data.  Use if
        /// the current inspections is fetched outside of the class.
        /// </summary>
        public void UpdateInspections()
        {
            this.OnInspectionChanged();
        }

        /// <summary>
        /// The UIDs are joined straight into the SQL text. An empty sequence produces "IN ()",
        /// which is not valid SQL.
        /// </summary>
        public DataTable FeaturesIDfromUIDs(IEnumerable<int> UIDs)
        {
            string sQuery = @"SELECT ID AS 'ID' FROM RSUser.TTK_Sign_FEA fea
                        WHERE fea.UID IN (" + String.Join(",", UIDs) + @")";
            return DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sQuery);
        }

        #endregion

        /// <summary>
        /// Returns true if a support has been selected; false otherwise.
        /// </summary>
        /// <returns>bool</returns>
        public bool HasSelection()
        {
            if (this.CurrentSupport == null) return false;            
            return true;
        }

        #region INotifyPropertyChanged

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged


        //make this virtual in case we need to override it
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }


        //explicit implementation of INotifyPropertyChanged
        event PropertyChangedEventHandler System.ComponentModel.INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                PropertyChanged += value;
            }
            remove
            {
                PropertyChanged -= value;
            }
        }

        #region ModuleMiniMap

        public void UpdateCurrentFeature(int featureID)
        {
            // The support is created from the ID and goes through the CurrentSupport setter, so
            // the mini map refresh and all selection events run.
            CurrentSupport = Support.Create(featureID);
        }
        /// <summary>
        /// This flag is never reset here, so while it stays true every support assignment reloads
        /// the mini map lists.
        /// </summary>
        public bool MiniMapRebuildAll { get; set; } //If set to true, all minimap objects will be recreated when next set
        public event EventHandler ShapeSelectionChanged;

        public event EventHandler ShapeDeleted;

        public event EventHandler ShapeCreated;

        public event EventHandler ShapeModified;

        IShape IShapeDataManager.CurrentShape
        {
            get
            {
                return CurrentSupport;
            }
            set
            {
                // This cast throws for any IShape that is not a Support. A null value passes
                // through as "no selection".
                CurrentSupport = (Support)value;
            }
        }

        protected virtual void OnShapeSelectionChanged()
        {
            var handler = ShapeSelectionChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnShapeDeleted()
        {
            var handler = ShapeDeleted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnShapeCreated()
        {
            var handler = ShapeCreated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnShapeModified()
        {
            var handler = ShapeModified;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }


        //Minimap
        public event EventHandler MiniMapCurrentFeatureSelectionFlagChanged;


        private int _CurrentPRNo;
        public DataTable MiniMapFeatures { get; set; }
        public List<int> MiniMapFWSegUIDs { get; set; }
        public int MiniMapCurrentUID { get; set; }

        /// <summary>
        /// If the query fails, the exception is shown to the user and an empty DataTable is
        /// returned instead of null.
        /// </summary>
        public DataTable MiniMapGetFeaturesforPRNo(int prno)
        {
            var dataTable = new DataTable();
            try
            {
                string sQuery = @"SELECT fea.UID, s.ID, s.PRNo FROM RSUser.TTK_Sign_FEA fea INNER JOIN dbo.SIGN_Support s ON fea.ID=s.ID
                           WHERE s.PRNO = @PRNo";
                dataTable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sQuery, "@PRNo", prno);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex);
            }
            return dataTable;

        }

        public RoadsoftModuleType ModuleType
        {
            get
            {
                return RoadsoftModuleType.Sign;
            }
        }

        /// <summary>
        /// The Sign module offers no mini map actions. An empty array is returned rather than null.
        /// </summary>
        public MiniMapAction[] MiniMapActions { get; } = Array.Empty<MiniMapAction>();

        #endregion
    }
}
