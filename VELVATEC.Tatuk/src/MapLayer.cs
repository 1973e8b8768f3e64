using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using DALRINOR.Common.PCL;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A layer of the map: wraps a vector layer of the GIS kernel (<see cref="DRAROVELLayer"/>), carries its
    /// drawing settings, its selection, its labels and its legend, and puts it on a viewer.
    /// </summary>
    public abstract partial class MapLayer : INotifyPropertyChanged, IDisposable, ICloneable, IEquatable<MapLayer>
    {
        /// <summary>
        /// Key to hush with <see cref="HushHelper"/> while many changes are made: <see cref="Update"/> then
        /// leaves the viewer alone.
        /// </summary>
        public static readonly object UpdateHushSync = new object();

        /// <summary>
        /// Key to hush with <see cref="HushHelper"/> while the selection changes: <see cref="SelectionChanged"/>
        /// is then not raised.
        /// </summary>
        public const string IGNORE_SELECTION_CHANGED = "IgnoreSelectionChanged";

        private DRAROVEL_Layer _DRAROVELLayer;
        private int _ID;
        private string _Name = string.Empty;
        private string _DisplayName = string.Empty;
        private bool _Visible = true;
        private int _Transparency = 100;
        private LayerType _Type = LayerType.Vector;
        private VectorType _VectorTypes = VectorType.Unknown;
        private readonly VectorLayerParameters _VectorParameters = new VectorLayerParameters();
        private LabelManager _LabelManager;
        private LegendManager _LegendManager;
        private IGIS_Viewer _Viewer;
        private readonly HashSet<int> _SelectedUIDs = new HashSet<int>();
        private Color _SelectionColor = Color.Yellow;
        private bool _IsLocked;
        private readonly object _SyncRoot = new object();
        private bool _IsDisposed;
        private bool _IsDisposing;

        protected MapLayer()
        {
            _VectorParameters.Point.Changed += (sender, e) => OnVectorParametersChanged(VectorType.Point);
            _VectorParameters.Line.Changed += (sender, e) => OnVectorParametersChanged(VectorType.Line);
            _VectorParameters.Polygon.Changed += (sender, e) => OnVectorParametersChanged(VectorType.Polygon);
            _VectorParameters.Labels.Changed += (sender, e) => OnVectorParametersChanged(VectorType.None);
        }

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when shapes were selected or deselected.
        /// </summary>
        public event EventHandler SelectionChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnSelectionChanged()
        {
            ResetSelectionInfo();
            if (HushHelper.IsKeyHushed(IGNORE_SELECTION_CHANGED)) return;
            EventHandler handler = SelectionChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #endregion

        #region Kernel layer

        /// <summary>
        /// The kernel's layer this layer wraps; null until the layer is opened.
        /// </summary>
        public DRAROVEL_Layer DRAROVELLayer
        {
            get { return _DRAROVELLayer; }
            protected set
            {
                _DRAROVELLayer = value;
                DRAROVEL_Layer layer = value as DRAROVEL_Layer;
                if (layer != null)
                {
                    if (!string.IsNullOrEmpty(_Name)) layer.Name = _Name;
                    if (!string.IsNullOrEmpty(_DisplayName)) layer.Caption = _DisplayName;
                    layer.Active = _Visible;
                    layer.Transparency = _Transparency;
                }
                ApplyScopeFilter();
            }
        }

        /// <summary>
        /// The kernel layer as a layer with a name, extent and viewer; null when there is none.
        /// </summary>
        protected DRAROVEL_Layer KernelLayer
        {
            get { return _DRAROVELLayer as DRAROVEL_Layer; }
        }

        /// <summary>
        /// The kernel layer as a vector layer; null when there is none or it holds no shapes (a raster).
        /// </summary>
        protected DRAROVEL_LayerVector VectorLayer
        {
            get { return _DRAROVELLayer as DRAROVEL_LayerVector; }
        }

        public static implicit operator DRAROVEL_LayerVector(MapLayer mapLayer)
        {
            return mapLayer == null ? null : mapLayer.VectorLayer;
        }

        /// <summary>
        /// The kernel's drawing settings of the layer.
        /// </summary>
        public DRAROVEL_ParamsSectionVector Params
        {
            get { return RequireOpen().Params; }
        }

        public DRAROVEL_CSCoordinateSystem CS
        {
            get { return RequireLayer().CS; }
            set { RequireLayer().CS = value; }
        }

        /// <summary>
        /// The kernel layer; raises when there is none.
        /// </summary>
        protected DRAROVEL_Layer RequireLayer()
        {
            DRAROVEL_Layer layer = KernelLayer;
            if (layer == null) throw new MapLayerException("Layer not open.");
            return layer;
        }

        /// <summary>
        /// The kernel vector layer; raises when there is none.
        /// </summary>
        protected DRAROVEL_LayerVector RequireOpen()
        {
            DRAROVEL_LayerVector layer = VectorLayer;
            if (layer == null) throw new MapLayerException("Layer not open.");
            return layer;
        }

        #endregion

        #region Properties

        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public string Name
        {
            get { return KernelLayer != null ? KernelLayer.Name : _Name; }
            set
            {
                _Name = value;
                if (KernelLayer != null) KernelLayer.Name = value;
                OnPropertyChanged("Name");
            }
        }

        public string DisplayName
        {
            get { return _DisplayName; }
            set
            {
                if (_DisplayName != value)
                {
                    _DisplayName = value;
                    if (KernelLayer != null) KernelLayer.Caption = value;
                    OnPropertyChanged("DisplayName");
                }
            }
        }

        public virtual bool Visible
        {
            get { return _Visible; }
            set
            {
                if (_Visible != value)
                {
                    _Visible = value;
                    if (KernelLayer != null) KernelLayer.Active = value;
                    OnPropertyChanged("Visible");
                }
            }
        }

        /// <summary>
        /// Opacity in percent (100 is opaque), as the kernel takes it.
        /// </summary>
        public int Transparency
        {
            get { return _Transparency; }
            set
            {
                if (_Transparency != value)
                {
                    _Transparency = value;
                    if (KernelLayer != null) KernelLayer.Transparency = value;
                    OnPropertyChanged("Transparency");
                }
            }
        }

        public virtual LayerType Type
        {
            get { return _Type; }
            protected set { _Type = value; }
        }

        public VectorType VectorTypes
        {
            get { return _VectorTypes; }
            set { _VectorTypes = value; }
        }

        public VectorLayerParameters VectorParameters
        {
            get { return _VectorParameters; }
        }

        /// <summary>
        /// Chooses the label field; a plain <see cref="Tatuk.LabelManager"/> is made on first use when none was set.
        /// </summary>
        public virtual LabelManager LabelManager
        {
            get
            {
                if (_LabelManager == null) LabelManager = new LabelManager(this);
                return _LabelManager;
            }
            protected set
            {
                if (ReferenceEquals(_LabelManager, value)) return;
                if (_LabelManager != null) _LabelManager.LabelChanged -= _LabelManager_LabelChanged;
                _LabelManager = value;
                if (_LabelManager != null) _LabelManager.LabelChanged += _LabelManager_LabelChanged;
            }
        }

        /// <summary>
        /// The label manager as it stands, without making one.
        /// </summary>
        protected LabelManager LabelManagerShallow
        {
            get { return _LabelManager; }
        }

        /// <summary>
        /// Keeps the layer's label setting with the field chosen.
        /// </summary>
        protected virtual void _LabelManager_LabelChanged(object sender, LabelManager.LabelChangedEventArgs lcea)
        {
            OnPropertyChanged("LabelManager");
        }

        public virtual LegendManager LegendManager
        {
            get { return _LegendManager; }
            protected set
            {
                if (!ReferenceEquals(_LegendManager, value))
                {
                    _LegendManager = value;
                    OnPropertyChanged("LegendManager");
                }
            }
        }

        /// <summary>
        /// The legend manager as it stands, without making one.
        /// </summary>
        protected LegendManager LegendManagerShallow
        {
            get { return _LegendManager; }
        }

        /// <summary>
        /// The fields the layer's legend can group by: the visible fields of the kernel layer.
        /// </summary>
        public virtual BindingList<LegendField> GetLegendFieldList()
        {
            BindingList<LegendField> list = new BindingList<LegendField>();
            if (VectorLayer != null)
            {
                foreach (DRAROVEL_FieldInfo field in VectorLayer.Fields)
                {
                    if (field.Deleted || field.Hidden) continue;
                    list.Add(new LegendField(DALRINOR.MapComponent.LegendFieldType.Normal, field.NewName, field.NewName));
                }
            }
            return list;
        }

        /// <summary>
        /// The distinct values the field holds in the layer's shapes, in order.
        /// </summary>
        public virtual BindingList<LegendValue> GetLegendFieldValueList(LegendField field)
        {
            if (field == null) throw new ArgumentNullException("field");
            SortedSet<string> values = new SortedSet<string>(StringComparer.CurrentCulture);
            DRAROVEL_LayerVector layer = RequireOpen();
            foreach (DRAROVEL_Shape shape in layer.Loop())
            {
                object value = shape.GetField(field.Name);
                if (value != null && value != DBNull.Value) values.Add(value.ToString());
            }
            return new BindingList<LegendValue>(values.Select(v => new LegendValue(v)).ToList());
        }

        /// <summary>
        /// The label field stored with the layer; the user's choice, if any, is in the <see cref="LabelManager"/>.
        /// </summary>
        public string DefaultLabelFieldName { get; set; }

        public int Brightness { get; set; }
        public int Contrast { get; set; }
        public bool Grayscale { get; set; }
        public bool RedBand { get; set; }
        public bool GreenBand { get; set; }
        public bool BlueBand { get; set; }
        public bool AlphaBand { get; set; }
        public int RedBrightness { get; set; }
        public int GreenBrightness { get; set; }
        public int BlueBrightness { get; set; }

        public Color SelectionColor
        {
            get { return _SelectionColor; }
            set { _SelectionColor = value; }
        }

        public int SelectionColorOle
        {
            get { return ColorTranslator.ToOle(_SelectionColor); }
            set { _SelectionColor = ColorTranslator.FromOle(value); }
        }

        public int SelectionOpacity { get; set; }
        public int SelectionWidth { get; set; }
        public bool SelectionOutlineOnly { get; set; }

        /// <summary>
        /// At most this many selected shapes are listed in the selection info; -1 for no limit.
        /// </summary>
        public virtual int SelectionInfoLimit
        {
            get { return _SelectionInfoLimit; }
            set
            {
                if (_SelectionInfoLimit != value)
                {
                    _SelectionInfoLimit = value;
                    ResetSelectionInfo();
                }
            }
        }

        private int _SelectionInfoLimit = ALL_SELECTION_INFO_RECORDS;

        public bool IsDisposed
        {
            get { return _IsDisposed; }
            protected set { _IsDisposed = value; }
        }

        public bool IsDisposing
        {
            get { return _IsDisposing; }
            protected set { _IsDisposing = value; }
        }

        public bool IsOpen
        {
            get { return KernelLayer != null && KernelLayer.IsOpened; }
        }

        public bool IsLocked { get { return _IsLocked; } }

        #endregion

        #region Open, viewer

        /// <summary>
        /// True when the layer's data can be opened.
        /// </summary>
        public virtual bool CanOpen()
        {
            return _DRAROVELLayer != null;
        }

        /// <summary>
        /// Opens the kernel layer.
        /// </summary>
        public virtual void OpenLayer()
        {
            DRAROVEL_Layer layer = RequireLayer();
            if (!layer.IsOpened) layer.Open();
        }

        /// <summary>
        /// Runs <paramref name="ifOpen"/> when the layer is open, else <paramref name="ifNotOpen"/> (either may
        /// be null).
        /// </summary>
        public void RunOnlyIfOpen(Action ifOpen, Action ifNotOpen)
        {
            if (IsOpen)
            {
                if (ifOpen != null) ifOpen();
            }
            else if (ifNotOpen != null)
            {
                ifNotOpen();
            }
        }

        public IGIS_Viewer Viewer
        {
            get { return _Viewer; }
        }

        public bool IsOnViewer
        {
            get { return _Viewer != null; }
        }

        /// <summary>
        /// Opens the layer if needed and adds it to the viewer.
        /// </summary>
        public void AddLayerToViewer(IGIS_Viewer viewer)
        {
            if (viewer == null) throw new ArgumentNullException("viewer");
            DRAROVEL_Layer layer = RequireLayer();
            if (!layer.IsOpened) OpenLayer();
            if (viewer.Get(layer.Name) == null) viewer.Add(layer);
            _Viewer = viewer;
            RunPendingViewerActions();
            OnAddedToViewer();
        }

        protected virtual void OnAddedToViewer()
        {
            AddedToViewer?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Takes the layer off its viewer.
        /// </summary>
        public void RemoveLayerFromMap()
        {
            DRAROVEL_Layer layer = KernelLayer;
            if (_Viewer != null && layer != null && _Viewer.Get(layer.Name) != null)
            {
                _Viewer.Delete(layer.Name);
            }
            _Viewer = null;
        }

        /// <summary>
        /// Redraws the viewer, unless <see cref="UpdateHushSync"/> is hushed.
        /// </summary>
        public virtual void Update()
        {
            if (HushHelper.IsKeyHushed(UpdateHushSync)) return;
            if (_Viewer != null) _Viewer.InvalidateWholeMap();
        }

        public void Lock()
        {
            _IsLocked = true;
            if (_Viewer != null) _Viewer.Lock();
        }

        public void Unlock()
        {
            _IsLocked = false;
            if (_Viewer != null) _Viewer.Unlock();
        }

        #endregion

        #region Shapes

        public DRAROVEL_Shape CreateShape(DRAROVEL_ShapeType shapeType)
        {
            return RequireOpen().CreateShape(shapeType);
        }

        public DRAROVEL_Shape AddShape(DRAROVEL_Shape shape)
        {
            return RequireOpen().AddShape(shape);
        }

        public void AddField(string name, DRAROVEL_FieldType fieldType, int width, int decimals)
        {
            RequireOpen().AddField(name, fieldType, width, decimals);
        }

        public DRAROVEL_Shape GetShape(long uid)
        {
            return RequireOpen().GetShape(uid);
        }

        public virtual void DeleteShape(int uid, bool saveImmediately)
        {
            DRAROVEL_LayerVector layer = RequireOpen();
            if (_SelectedUIDs.Remove(uid)) OnSelectionChanged();
            layer.Delete(uid);
            if (saveImmediately) layer.SaveAll();
        }

        public void DeleteShape(int uid)
        {
            DeleteShape(uid, false);
        }

        /// <summary>
        /// Deletes the shape while holding the layer, so no other thread works on it at the same time.
        /// </summary>
        public void DeleteShapeSynchronized(int uid, bool saveImmediately)
        {
            lock (_SyncRoot)
            {
                DeleteShape(uid, saveImmediately);
            }
        }

        public void RevertShapes()
        {
            RequireOpen().RevertShapes();
        }

        public void RevertAll()
        {
            RequireOpen().RevertAll();
        }

        public void SaveAll()
        {
            RequireOpen().SaveAll();
        }

        #endregion

        #region Selection

        /// <summary>
        /// The UIDs of the selected shapes: the layer's own set, which callers add to and hush by.
        /// </summary>
        public HashSet<int> SelectedUIDs
        {
            get { return _SelectedUIDs; }
        }

        public bool IsSelectionEmpty
        {
            get { return _SelectedUIDs.Count == 0; }
        }

        public void ClearSelections()
        {
            ClearSelections(true);
        }

        public virtual void ClearSelections(bool updateViewer)
        {
            if (VectorLayer != null)
            {
                foreach (int uid in _SelectedUIDs)
                {
                    DRAROVEL_Shape shape = VectorLayer.GetShape(uid);
                    if (shape != null) shape.IsSelected = false;
                }
            }
            bool changed = _SelectedUIDs.Count > 0;
            _SelectedUIDs.Clear();
            if (changed) OnSelectionChanged();
            if (updateViewer) Update();
        }

        public virtual void SelectShape(DRAROVEL_Shape shape)
        {
            SelectShape(shape, false);
        }

        public virtual void SelectShape(DRAROVEL_Shape shape, bool clearFirst)
        {
            if (shape == null) return;
            if (clearFirst) ClearSelections(false);
            shape.IsSelected = true;
            if (_SelectedUIDs.Add((int)shape.Uid)) OnSelectionChanged();
            Update();
        }

        public void SelectShape(int uid)
        {
            SelectShape(GetShape(uid));
        }

        public virtual void SelectShapes(IEnumerable<int> UIDs, bool clearFirst)
        {
            if (clearFirst) ClearSelections(false);
            bool changed = false;
            foreach (int uid in UIDs)
            {
                DRAROVEL_Shape shape = VectorLayer == null ? null : VectorLayer.GetShape(uid);
                if (shape == null) continue;
                shape.IsSelected = true;
                changed |= _SelectedUIDs.Add(uid);
            }
            if (changed) OnSelectionChanged();
            Update();
        }

        public virtual void DeselectShape(int uid)
        {
            DeselectShape(VectorLayer == null ? null : VectorLayer.GetShape(uid));
        }

        public virtual void DeselectShape(DRAROVEL_Shape shape)
        {
            if (shape == null) return;
            shape.IsSelected = false;
            if (_SelectedUIDs.Remove((int)shape.Uid)) OnSelectionChanged();
            Update();
        }

        #endregion

        #region Copy, dispose, equality

        public abstract object Clone();

        /// <summary>
        /// Copies this layer's settings into <paramref name="newLayer"/>; the legend manager too when asked.
        /// </summary>
        protected virtual void CreateDeepCopy(MapLayer newLayer, bool includeLegendManager)
        {
            if (newLayer == null) throw new ArgumentNullException("newLayer");
            newLayer._ID = _ID;
            newLayer._Name = _Name;
            newLayer.DisplayName = DisplayName;
            newLayer.Visible = Visible;
            newLayer.Transparency = Transparency;
            newLayer._Type = _Type;
            newLayer._VectorTypes = _VectorTypes;
            VectorLayerParameters parameters = newLayer._VectorParameters;
            _VectorParameters.CopyValuesTo(ref parameters, VectorType.All);
            newLayer.DefaultLabelFieldName = DefaultLabelFieldName;
            newLayer.LabelManager.UserLabelFieldName = LabelManager.UserLabelFieldName;
            newLayer.Brightness = Brightness;
            newLayer.Contrast = Contrast;
            newLayer.Grayscale = Grayscale;
            newLayer.RedBand = RedBand;
            newLayer.GreenBand = GreenBand;
            newLayer.BlueBand = BlueBand;
            newLayer.AlphaBand = AlphaBand;
            newLayer.RedBrightness = RedBrightness;
            newLayer.GreenBrightness = GreenBrightness;
            newLayer.BlueBrightness = BlueBrightness;
            newLayer.SelectionColor = SelectionColor;
            newLayer.SelectionOpacity = SelectionOpacity;
            newLayer.SelectionWidth = SelectionWidth;
            newLayer.SelectionOutlineOnly = SelectionOutlineOnly;
            newLayer.SelectionInfoLimit = SelectionInfoLimit;
            if (includeLegendManager && _LegendManager != null)
            {
                newLayer.LegendManager = _LegendManager.Clone(newLayer);
            }
        }

        protected void CreateDeepCopy(MapLayer newLayer)
        {
            CreateDeepCopy(newLayer, true);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_IsDisposed) return;
            _IsDisposing = true;
            try
            {
                OnDisposing();
                if (disposing)
                {
                    RemoveLayerFromMap();
                    if (_LegendManager != null) _LegendManager.Dispose();
                    if (_DRAROVELLayer != null) _DRAROVELLayer.Dispose();
                    _DRAROVELLayer = null;
                }
            }
            finally
            {
                _IsDisposing = false;
                _IsDisposed = true;
            }
        }

        /// <summary>
        /// Raised when the layer starts to be disposed.
        /// </summary>
        public event EventHandler Disposing;

        protected virtual void OnDisposing()
        {
            EventHandler handler = Disposing;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as MapLayer);
        }

        /// <summary>
        /// Layers are equal when their names are (case-sensitive).
        /// </summary>
        public virtual bool Equals(MapLayer other)
        {
            return !ReferenceEquals(other, null) && string.Equals(Name, other.Name);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(DisplayName) ? Name : DisplayName;
        }

        #endregion
    }
}
