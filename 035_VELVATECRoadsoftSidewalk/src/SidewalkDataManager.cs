/*
 * Holds the one selected sidewalk for the sidewalk module and raises events when the selection or
 * a shape changes. Selection is stored through the explicit IShapeDataManager.CurrentShape setter,
 * and the typed CurrentShape property delegates to it. That setter raises selection-changed, then
 * a "CurrentShape" property change, then feature-ID-changed. CreateShape, EditShape and
 * DeleteShape only raise their matching events and touch no shape data. ClearSelection resets the
 * selection without raising any event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;

using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;

namespace VELVATEC.Roadsoft.Sidewalk
{
    public class SidewalkDataManager : INotifyPropertyChanged, IModuleDataManager, IShapeDataManager
    {
        #region Class Fields
        private readonly SidewalkModuleManager _ModuleManager;
        /// <summary>
        /// The selected sidewalk, or null when nothing is selected; every selection property and
        /// HasSelection read this field.
        /// </summary>
        private SidewalkModel _CurrentSidewalk;
        #endregion

        #region Constructor
        public SidewalkDataManager(SidewalkModuleManager moduleManager)
        {
            _ModuleManager = moduleManager;
        }
        #endregion

        #region Event Definitions
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler ShapeCreated;
        public event EventHandler ShapeDeleted;
        public event EventHandler ShapeModified;
        public event EventHandler ShapeSelectionChanged;
        public event EventHandler CurrentFeatureIDChanged;
        #endregion

        #region Public Properties
        /// <summary>
        /// Always false, so callers may select at most one sidewalk at a time.
        /// </summary>
        public bool AllowManySelections
        {
            get { return false; }
        }
        public int CurrentFeatureID
        {
            // Precondition: a sidewalk must be selected; with a null selection this dereference
            // throws, so check HasSelection first.
            get { return _CurrentSidewalk.ID; }
        }
        public SidewalkModel CurrentShape
        {
            get
            {
                return (SidewalkModel) ((IShapeDataManager) this).CurrentShape;
            }
            set
            {
                // Assigning the sidewalk that is already selected does nothing, so no events fire;
                // the explicit setter repeats the same check.
                if (_CurrentSidewalk != value)
                    ((IShapeDataManager) this).CurrentShape = value;
            }
        }
        IShape IShapeDataManager.CurrentShape
        {
            get { return _CurrentSidewalk; }
            set
            {
                // A non-null shape that is not a SidewalkModel makes this cast throw
                // InvalidCastException; null passes through and clears the selection with all
                // three events, unlike ClearSelection.
                if (_CurrentSidewalk != (SidewalkModel) value)
                {
                    _CurrentSidewalk = (SidewalkModel) value;

                    // The field is set before any event fires, so every handler already sees the
                    // new sidewalk and its ID.
                    OnShapeSelectionChanged();
                    OnPropertyChanged("CurrentShape");
                    OnCurrentFeatureIDChanged();
                }
            }
        }

        /// <summary>
        /// Module type of the interface the class is representing (e.g. Sidewalk)
        /// </summary>
        public RoadsoftModuleType ModuleType
        {
            get { return RoadsoftModuleType.Sidewalk; }
        }
        #endregion

        #region Public Methods
        public void ClearSelection()
        {
            // No event is raised here, so listeners bound to CurrentShape or CurrentFeatureID are
            // not told the selection was cleared.
            _CurrentSidewalk = null;
        }

        internal void CreateShape()
        {
            OnShapeCreated();
        }

        internal void EditShape()
        {
            OnShapeModified();
        }

        internal void DeleteShape()
        {
            OnShapeDeleted();
        }
        DataTable IModuleDataManager.FeaturesIDfromUIDs(IEnumerable<int> uids)
        {
            // This manager cannot map UIDs to feature IDs; any call throws.
            throw new NotSupportedException();
        }
        /// <summary>
        /// Determines if there is a currently selected object.
        /// </summary>
        /// <returns>Return true if there is a selected object.</returns>
        public bool HasSelection()
        {
            return _CurrentSidewalk != null;
        }
        #endregion

        #region Event Triggers
        protected virtual void OnCurrentFeatureIDChanged()
        {
            if (CurrentFeatureIDChanged != null)
                CurrentFeatureIDChanged(this, EventArgs.Empty);
        }
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        protected virtual void OnShapeCreated()
        {
            if (ShapeCreated != null)
                ShapeCreated(this, EventArgs.Empty);
        }
        protected virtual void OnShapeDeleted()
        {
            if (ShapeDeleted != null)
                ShapeDeleted(this, EventArgs.Empty);
        }
        protected virtual void OnShapeModified()
        {
            if (ShapeModified != null)
                ShapeModified(this, EventArgs.Empty);
        }

        protected virtual void OnShapeSelectionChanged()
        {
            if (ShapeSelectionChanged != null)
                ShapeSelectionChanged(this, EventArgs.Empty);
        }
        #endregion
    }
}
