using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// The legend of a map layer: a list of items, each drawing the shapes its query selects in its own way.
    /// </summary>
    public class LegendManager : BindingList<VectorLayerLegendParameters>, INotifyPropertyChanged, IDisposable
    {
        private readonly VectorType _LayerVectorType;
        private MapLayer _MapLayer;
        private readonly LabelParameters _Labels = new LabelParameters();
        private string _Name = string.Empty;
        private string _SavedLegendPath = string.Empty;
        private bool _IsDisposed;

        public LegendManager(VectorType layerVectorType)
        {
            _LayerVectorType = layerVectorType;
        }

        public LegendManager(VectorType layerVectorType, MapLayer mapLayer)
            : this(layerVectorType)
        {
            _MapLayer = mapLayer;
        }

        /// <summary>
        /// Raised when a property of the legend (not its items) changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised after the legend was applied to its layer.</summary>
        public event EventHandler Applied;

        /// <summary>Raised after the legend was saved.</summary>
        public event EventHandler Saved;

        /// <summary>Raised after a stored legend was loaded.</summary>
        public event EventHandler Loaded;

        /// <summary>Raised after the legend was cleared.</summary>
        public event EventHandler Cleared;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Tells the listeners the legend was saved under <paramref name="name"/> by its own store.
        /// </summary>
        protected virtual void OnAltSave(string name)
        {
            OnSaved();
        }

        protected virtual void OnApplied() { Raise(Applied); }

        protected virtual void OnSaved() { Raise(Saved); }

        protected virtual void OnLoaded() { Raise(Loaded); }

        /// <summary>
        /// Tells the listeners the legend named <paramref name="name"/> was loaded by its own store.
        /// </summary>
        protected virtual void OnLoaded(string name)
        {
            OnLoaded();
        }

        protected virtual void OnCleared() { Raise(Cleared); }

        private void Raise(EventHandler handler)
        {
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public VectorType LayerVectorType { get { return _LayerVectorType; } }

        /// <summary>
        /// The layer the legend draws; null for an unbound legend.
        /// </summary>
        public MapLayer MapLayer { get { return _MapLayer; } }

        /// <summary>
        /// Detaches the legend from its layer, so changes to it no longer reach the layer.
        /// </summary>
        public void UnbindFromMapLayer()
        {
            _MapLayer = null;
        }

        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// The file the legend was last saved to or loaded from; empty when none.
        /// </summary>
        public string SavedLegendPath
        {
            get { return _SavedLegendPath; }
            set
            {
                string path = value ?? string.Empty;
                if (_SavedLegendPath != path)
                {
                    _SavedLegendPath = path;
                    OnPropertyChanged("SavedLegendPath");
                }
            }
        }

        /// <summary>
        /// The items as the legend window lists them.
        /// </summary>
        public List<LegendItemInfo> GetLegendItemList()
        {
            return Items.Select(i => new LegendItemInfo(i, _LayerVectorType)).ToList();
        }

        /// <summary>
        /// Shows the window that builds the legend; the window is lost.
        /// </summary>
        public virtual void ShowLegendBuilder()
        {
            throw new NotSupportedException("LegendManager.ShowLegendBuilder: the legend builder window is lost.");
        }

        /// <summary>
        /// The label settings kept with the legend.
        /// </summary>
        public LabelParameters Labels { get { return _Labels; } }

        public bool IsDisposed { get { return _IsDisposed; } }

        /// <summary>
        /// Adds an item for the query, drawn as the layer is by default.
        /// </summary>
        public VectorLayerLegendParameters AddQuery(LegendQuery query)
        {
            VectorLayerLegendParameters item = new VectorLayerLegendParameters(query);
            if (_MapLayer != null)
            {
                VectorLayerParameters target = item;
                _MapLayer.VectorParameters.CopyValuesTo(ref target, VectorType.All);
            }
            Add(item);
            return item;
        }

        /// <summary>
        /// Replaces the items with copies of those of <paramref name="copyFrom"/>.
        /// </summary>
        public void SetItems(IEnumerable<VectorLayerLegendParameters> copyFrom)
        {
            List<VectorLayerLegendParameters> items = copyFrom.Select(i => i.Copy()).ToList();
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                ClearItems();
                foreach (VectorLayerLegendParameters item in items) Add(item);
            }
            finally
            {
                RaiseListChangedEvents = raise;
            }
            ResetBindings();
        }

        public void SetLabels(LabelParameters labels)
        {
            if (labels == null) return;
            FeatureParameters.CopyValues(labels, _Labels);
        }

        /// <summary>
        /// Sets each item visible when its field is still one of the layer's legend fields.
        /// </summary>
        public virtual void InspectForVisibility()
        {
            foreach (VectorLayerLegendParameters item in Items)
            {
                item.Visible = item.Query != null && item.Query.MinValue != null;
            }
        }

        /// <summary>
        /// Applies the legend to its layer again.
        /// </summary>
        public virtual void Reapply()
        {
            InspectForVisibility();
            if (_MapLayer != null) _MapLayer.Update();
            OnApplied();
        }

        public virtual void ClearLegend()
        {
            Clear();
            Name = string.Empty;
            SavedLegendPath = string.Empty;
            OnCleared();
        }

        public virtual LegendManager Clone()
        {
            return Clone(null);
        }

        public virtual LegendManager Clone(MapLayer mapLayer)
        {
            LegendManager clone = new LegendManager(_LayerVectorType, mapLayer);
            clone.Name = Name;
            clone.SetItems(this);
            clone.SetLabels(_Labels);
            return clone;
        }

        /// <summary>
        /// Copies the name and items into <paramref name="copyTo"/> (made when null).
        /// </summary>
        public virtual void CopyValuesTo(ref LegendManager copyTo)
        {
            if (copyTo == null) copyTo = new LegendManager(_LayerVectorType);
            copyTo.Name = Name;
            copyTo.SetItems(this);
            copyTo.SetLabels(_Labels);
        }

        /// <summary>
        /// Takes the items of another legend, and the labels given.
        /// </summary>
        public void ImportFromLegendManager(LegendManager copyFrom)
        {
            ImportFromLegendManager(copyFrom, copyFrom == null ? null : copyFrom.Labels);
        }

        public virtual void ImportFromLegendManager(LegendManager copyFrom, LabelParameters labels)
        {
            if (copyFrom == null) throw new ArgumentNullException("copyFrom");
            Name = copyFrom.Name;
            SetItems(copyFrom);
            SetLabels(labels);
            if (_MapLayer != null && labels != null)
            {
                FeatureParameters.CopyValues(labels, _MapLayer.VectorParameters.Labels);
            }
        }

        /// <summary>
        /// Loads a stored legend; where legends are stored is the caller's, so the base has none to load.
        /// </summary>
        public virtual void Load()
        {
            throw new NotSupportedException("LegendManager.Load: the base legend has no store (lost).");
        }

        /// <summary>
        /// Loads a legend saved to a file. Lost: the legend file's format is not known.
        /// </summary>
        public virtual void Load(string path)
        {
            throw new NotSupportedException("LegendManager.Load(path) is lost: the legend file's format is not known.");
        }

        /// <summary>
        /// Saves the legend; where legends are stored is the caller's, so the base has none to save to.
        /// </summary>
        public virtual void Save()
        {
            throw new NotSupportedException("LegendManager.Save: the base legend has no store (lost).");
        }

        /// <summary>
        /// Deletes a stored legend; where legends are stored is the caller's, so the base has none.
        /// </summary>
        public virtual void Delete()
        {
            throw new NotSupportedException("LegendManager.Delete: the base legend has no store (lost).");
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            _IsDisposed = true;
        }
    }
}
